/*
 * Loads and saves two groups of settings as string values through the v6 helpers _getini and
 * _putini: fourteen on/off switches for the sale window, and the wholesale preferences. Reads pass
 * each stored string through v6.intValue and replace out-of-range numbers with fixed defaults.
 * Writes store whatever the structs hold, with no check. Switches use 1 for on and 2 for off, both
 * in storage and in the int fields, and the bool properties only translate between that pair and
 * true/false.
 */
namespace telmerel
{
    public class _011_Oroshi
    {
        private _020_db db;
        private _900VB6LIKEMODULES._900_VB6Modules v6;

        public _011_Oroshi(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        /// <summary>
        /// Reads each of the fourteen switches, already normalized to 1 or 2, turns them back into
        /// strings and hands them to wndSaleCursorMoveSet, which parses them again. The value names
        /// here must match the ones wndSaleCursorMovePut writes, or a saved switch is never read
        /// back.
        /// </summary>
        public WNDSALECURSORMOVE wndSaleCursorMoveGet()
        {
            return wndSaleCursorMoveSet(
                wndSaleCursorMoveGetSub("RDATE", false).ToString(),
                wndSaleCursorMoveGetSub("URITAN", false).ToString(),
                wndSaleCursorMoveGetSub("STAFF", false).ToString(),
                wndSaleCursorMoveGetSub("URICLASS", false).ToString(),
                wndSaleCursorMoveGetSub("KUBUN", false).ToString(),
                wndSaleCursorMoveGetSub("BIKOU", false).ToString(),
                wndSaleCursorMoveGetSub("NAME", false).ToString(),
                wndSaleCursorMoveGetSub("IRISU", false).ToString(),
                wndSaleCursorMoveGetSub("HAKOSU", false).ToString(),
                wndSaleCursorMoveGetSub("TANI", false).ToString(),
                wndSaleCursorMoveGetSub("TANKA", false).ToString(),
                wndSaleCursorMoveGetSub("SENPOTANKA", false).ToString(),
                wndSaleCursorMoveGetSub("SSURYO", false).ToString(),
                wndSaleCursorMoveGetSub("STANKA", false).ToString()
                );
        }

        /// <summary>
        /// Returns the stored number for one switch when it is 1 or 2; any other number becomes 1
        /// if def is true and 2 otherwise. Every call in wndSaleCursorMoveGet passes false, so a
        /// stored "7" reads as 2, that is, off.
        /// </summary>
        private int wndSaleCursorMoveGetSub(string value, bool def)
        {
            string REGSKEY = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            string REGSKEY_WNDSALECURSORMOVE = REGSKEY + @"\WNDSALECURSORMOVE";

            int intRet = v6.intValue(v6._getini(REGSKEY_WNDSALECURSORMOVE, value));
            if (intRet < 1 || intRet > 2)
            {
                intRet = def ? 1 : 2;
            }
            return intRet;
        }

        /// <summary>
        /// Parses each string with v6.intValue into the matching int field and does no range check,
        /// so when called directly a value such as "3" is kept and its bool property reads false.
        /// </summary>
        public WNDSALECURSORMOVE wndSaleCursorMoveSet(
            string rDate, string uriTan, string staff, string uriClass, string kubun,
            string bikou, string name, string irisu, string hakosu, string tani,
            string tanka, string senpoTanka, string sSuryo, string sTanka)
        {
            WNDSALECURSORMOVE ret = new WNDSALECURSORMOVE();

            ret.rDateInt = v6.intValue(rDate);
            ret.uriTanInt = v6.intValue(uriTan);
            ret.staffInt = v6.intValue(staff);
            ret.uriClassInt = v6.intValue(uriClass);
            ret.kubunInt = v6.intValue(kubun);
            ret.bikouInt = v6.intValue(bikou);
            ret.nameInt = v6.intValue(name);
            ret.irisuInt = v6.intValue(irisu);
            ret.hakosuInt = v6.intValue(hakosu);
            ret.taniInt = v6.intValue(tani);
            ret.tankaInt = v6.intValue(tanka);
            ret.senpoTankaInt = v6.intValue(senpoTanka);
            ret.sSuryoInt = v6.intValue(sSuryo);
            ret.sTankaInt = v6.intValue(sTanka);
            
            return ret;
        }

        /// <summary>
        /// Writes each int field as a decimal string under the subkey and value names that
        /// wndSaleCursorMoveGetSub reads. Values outside 1..2 are written unchanged and turn into 2
        /// on the next read.
        /// </summary>
        public void wndSaleCursorMovePut(WNDSALECURSORMOVE d)
        {
            string REGSKEY = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            string REGSKEY_WNDSALECURSORMOVE = REGSKEY + @"\WNDSALECURSORMOVE";

            v6._putini(REGSKEY_WNDSALECURSORMOVE, "RDATE", d.rDateInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "URITAN", d.uriTanInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "STAFF", d.staffInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "URICLASS", d.uriClassInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "KUBUN", d.kubunInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "BIKOU", d.bikouInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "NAME", d.nameInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "IRISU", d.irisuInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "HAKOSU", d.hakosuInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "TANI", d.taniInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "TANKA", d.tankaInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "SENPOTANKA", d.senpoTankaInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "SSURYO", d.sSuryoInt.ToString());
            v6._putini(REGSKEY_WNDSALECURSORMOVE, "STANKA", d.sTankaInt.ToString());
        }

        /// <summary>
        /// Holds one 1-or-2 code per switch; the int fields are what gets stored and restored. Each
        /// bool property reads true only for 1 and writes 1 for true and 2 for false. Because this
        /// is a struct, setting a property on a copy leaves the original unchanged.
        /// </summary>
        public struct WNDSALECURSORMOVE
        {
            public int rDateInt;
            public int uriTanInt;
            public int staffInt;
            public int uriClassInt;
            public int kubunInt;
            public int bikouInt;
            public int nameInt;
            public int irisuInt;
            public int hakosuInt;
            public int taniInt;
            public int tankaInt;
            public int senpoTankaInt;
            public int sSuryoInt;
            public int sTankaInt;

            public bool rDate { get { return rDateInt == 1; } set { rDateInt = (value ? 1 : 2); } }
            public bool uriTan { get { return uriTanInt == 1; } set { uriTanInt = (value ? 1 : 2); } }
            public bool staff { get { return staffInt == 1; } set { staffInt = (value ? 1 : 2); } }
            public bool uriClass { get { return uriClassInt == 1; } set { uriClassInt = (value ? 1 : 2); } }
            public bool kubun { get { return kubunInt == 1; } set { kubunInt = (value ? 1 : 2); } }
            public bool bikou { get { return bikouInt == 1; } set { bikouInt = (value ? 1 : 2); } }
            public bool name { get { return nameInt == 1; } set { nameInt = (value ? 1 : 2); } }
            public bool irisu { get { return irisuInt == 1; } set { irisuInt = (value ? 1 : 2); } }
            public bool hakosu { get { return hakosuInt == 1; } set { hakosuInt = (value ? 1 : 2); } }
            public bool tani { get { return taniInt == 1; } set { taniInt = (value ? 1 : 2); } }
            public bool tanka { get { return tankaInt == 1; } set { tankaInt = (value ? 1 : 2); } }
            public bool senpoTanka { get { return senpoTankaInt == 1; } set { senpoTankaInt = (value ? 1 : 2); } }
            public bool sSuryo { get { return sSuryoInt == 1; } set { sSuryoInt = (value ? 1 : 2); } }
            public bool sTanka { get { return sTankaInt == 1; } set { sTankaInt = (value ? 1 : 2); } }
        }

        /// <summary>
        /// Each preference has its own fallback: nouhinPrn becomes 1, either printer code becomes
        /// "1" unless its number is 1..8, genkin becomes 2 and payment becomes 1. The payment class
        /// takes db.PaymentClass.GetDefaultCodeWithOroshi() when EnabledCheck rejects the stored
        /// code.
        /// </summary>
        public PREFERENCEOROSHI PreferenceOroshi_get()
        {
            // ret is declared without new, so the return compiles only because every field below
            // is assigned; a field added to PREFERENCEOROSHI must also be assigned here.
            PREFERENCEOROSHI ret;

            string REGSKEY = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            

            ret.nouhinPrn = v6.intValue(v6._getini(REGSKEY, "OROSHI_NOUHINPRN"));
            if (ret.nouhinPrn < 1 || ret.nouhinPrn > 2)
            {
                ret.nouhinPrn = 1;
            }

            // The code stays as the string that was read; only its numeric value is range-checked,
            // and the whole string is replaced by "1" when that value lies outside 1..8.
            ret.nouhinPrnCode = v6._getini(REGSKEY, "OROSHI_NOUHINPRNCODE");
            if (v6.intValue(ret.nouhinPrnCode) < 1 || v6.intValue(ret.nouhinPrnCode) > 8)
            {
                ret.nouhinPrnCode = "1";
            }

            ret.seikyuPrnCode = v6._getini(REGSKEY, "OROSHI_SEIKYUPRNCODE");
            if (v6.intValue(ret.seikyuPrnCode) < 1 || v6.intValue(ret.seikyuPrnCode) > 8)
            {
                ret.seikyuPrnCode = "1";
            }
            
            ret.genkin = v6.intValue(v6._getini(REGSKEY, "OROSHI_GENKIN"));
            if (ret.genkin < 1 || ret.genkin > 2)
            {
                ret.genkin =  2;
            }

            ret.payment = v6.intValue(v6._getini(REGSKEY, "OROSHI_PAYMENT"));
            if (ret.payment < 1 || ret.payment > 2)
            {
                ret.payment = 1;
            }

            ret.paymentClassCode = v6._getini(REGSKEY, "OROSHI_PAYMENTCLASSCODE");
            if (!db.PaymentClass.EnabledCheck(ret.paymentClassCode))
            {
                ret.paymentClassCode = db.PaymentClass.GetDefaultCodeWithOroshi();
            }

            // Only a stored value of exactly 1 turns this on. Anything else gives false with the
            // companion value 2, so the bool and the int agree when read here.
            ret.senpoUriTanka = false;
            ret.senpoUriTanlkaValue = 2;

            if (v6.intValue(v6._getini(REGSKEY, "OROSHI_SENPOURITANKA")) == 1)
            {
                ret.senpoUriTanka = true;
                ret.senpoUriTanlkaValue = 1;
            }

            
            // The per-customer tax mode is read only when the separate TAXMODEBYTKS value is 1;
            // otherwise it stays 1, whatever OROSHI_TAXMODEBYTKS holds. When it is read, anything
            // outside 1..4 also becomes 1.
            ret.taxmodebyTks = 1;

            if(v6.intValue(v6._getini(REGSKEY, "TAXMODEBYTKS")) == 1)
            {
                ret.taxmodebyTks = v6.intValue(v6._getini(REGSKEY, "OROSHI_TAXMODEBYTKS"));
                if (ret.taxmodebyTks < 1 || ret.taxmodebyTks > 4)
                {
                    ret.taxmodebyTks = 1;
                }
            }

            return ret;
        }

        public struct PREFERENCEOROSHI
        {
            public int nouhinPrn;
            public string nouhinPrnCode;
            public string seikyuPrnCode;
            public int genkin;
            public int payment;
            public string paymentClassCode;
            public bool senpoUriTanka;
            public int senpoUriTanlkaValue;
            public int taxmodebyTks;
        }

        /// <summary>
        /// Writes each preference without range checks; invalid values are corrected only when
        /// PreferenceOroshi_get reads them back.
        /// </summary>
        public void PreferenceOroshi_set(PREFERENCEOROSHI set)
        {
            string REGSKEY = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            v6._putini(REGSKEY, "OROSHI_NOUHINPRN", set.nouhinPrn.ToString());
            v6._putini(REGSKEY, "OROSHI_NOUHINPRNCODE", set.nouhinPrnCode);
            v6._putini(REGSKEY, "OROSHI_SEIKYUPRNCODE", set.seikyuPrnCode);
            v6._putini(REGSKEY, "OROSHI_GENKIN", set.genkin.ToString());
            v6._putini(REGSKEY, "OROSHI_PAYMENT", set.payment.ToString());
            v6._putini(REGSKEY, "OROSHI_PAYMENTCLASSCODE", set.paymentClassCode);

            // Only the bool is stored, as "1" or "2". senpoUriTanlkaValue is not written and is
            // rebuilt from this value on the next read.
            if (set.senpoUriTanka)
            {
                v6._putini(REGSKEY, "OROSHI_SENPOURITANKA", "1");
            }
            else
            {
                v6._putini(REGSKEY, "OROSHI_SENPOURITANKA", "2");
            }

            // Only the per-customer mode is written; the TAXMODEBYTKS switch that decides whether
            // it is read is left as it is.
            v6._putini(REGSKEY, "OROSHI_TAXMODEBYTKS", set.taxmodebyTks.ToString());
        }
    }
}

// 得意先マスタ
using System;
using System.Collections.Generic;
using System.Data;
using MySql.Data;
using MySql.Data.MySqlClient;
namespace telmerel {
    public partial class _020_db_Tks {
        public string REGKEY = "SOFTWARE\\MITEBEX\\QDELI5\\\\TKS";
        public string INDEXKETA = "00000000";
        public string TABLE = "Tks";
        public string TABLELOG = "TksLog";
        public string TABLESTARTUPURIKAKE = "TksStartUpUrikake";

        /// <summary>
        /// Created once per instance at field initialization, unlike the fields below that are
        /// filled from the constructor's argument.
        /// </summary>
        private _900VB6LIKEMODULES._520_Jan jan = new _900VB6LIKEMODULES._520_Jan();
        /// <summary>
        /// The references below are copied once in the constructor, so they must already be set on
        /// the object passed in.
        /// </summary>
        private _020_db db;
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        private _010_Module md;
        private _008_Calc calc;
        
        /// <summary>
        /// Starts empty in the constructor; neither Set overload adds to it, so building a DATA
        /// record does not change this list.
        /// </summary>
        private List<DATA> data;
        /// <summary>
        /// Both flags start false in the constructor; neither Set overload reads or changes them.
        /// </summary>
        private Boolean updatestop;
        private Boolean loadcomplete;

        private List<PRINTDATA> prnlist;

        private _500PRNMODULES._500_Prn pb;
        private _900VB6LIKEMODULES.sxPrintDocument pd;

        /// <summary>
        /// Copies v6, Md and Calc from _db at construction time, so _db must have those set before
        /// this object is built. Because only the references are copied, a later reassignment of
        /// those members on _db is not seen here, while changes made inside the shared objects are.
        /// The print objects are created fresh for each instance.
        /// </summary>
        public _020_db_Tks(_020_db _db) {
            db = _db;
            v6 = _db.v6;
            md = _db.Md;
            calc = _db.Calc;

            data = new List<DATA>();
            updatestop=false;
            loadcomplete=false;

            pb = new _500PRNMODULES._500_Prn();
            pd = new _900VB6LIKEMODULES.sxPrintDocument();

        }



        /// <summary>
        /// Builds one new DATA record from plain values, then derives the sort index strings and
        /// repairs out-of-range settings. It returns the record without storing it, so the caller
        /// owns it and decides whether to keep it. Preconditions: CourseCode must have at most
        /// eight entries, and CourseNum must be at least as long as CourseCode. The derived indexes
        /// are built from the Code, Kana and course arguments. The repairs read the option
        /// switches, the stored common setting and the wholesale preferences on every call.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Kana, string Keisyo, string ShortName, string KFlag,
            string KaiyakuDate, string KDate, string Sex, string BirthYear, string BirthMonth, string BirthDay, string Birth,
            string TksClassCode1, string TksClassCode2, string TksClassCode3, string DeliveryCode, string StaffCode, string PaymentCode,
            string SeikyusakiCode, string PostCode, string Addr1, string Addr2, string Lat, string Lng, string LatLngEnabled, string MapPage,
            string Tel, string TelNumOnly, string TelUnder4,
            string Fax, string FaxNumOnly, string FaxUnder4,
            string HandyPhone, string HandyPhoneNumOnly, string HandyPhoneUnder4,
            string DMResign,
            string PCMail, string PCResign,
            string HPMail, string HPResign,
            string[] CourseCode, string[] CourseNum,
            string HaitatsuMemo1, string HaitatsuMemo2, string HaitatsuMemo3,
            string Emergency1, string Emergency2, string Emergency3,
            string IntroduceSectionCode, string IntroduceCode, string IntroduceTel,
            string UriTanka, string UriTankaCode, string Shimebi, string KaisyuMonth, string Kaisyu,
            string TaxCalc, string TaxHasu,
            string SystemAutoKansan, string SystemHoliday, string PrnSeikyuResign, string ZandakaPrn,
            string BankICode, string BankIType, string BankCode, string BankName, string BankShitenName, string BankType,
            string BankNum, string BankMeigi, string BankTksCode,
            string PointMode, string Point, string TaxModeByTks, string Ketamarume,
            string weeklyPayment, string weeklyPaymentCloseDay,
            string DoublePaymentCloseDay1, string DoublePaymentCloseDay2,
            string OroshiTksCode, string OroshiSMCode, string OroshiBunruiCode, string OroshiDenpyoClassCode,
            string OroshiName1, string OroshiName2, string OroshiPrnName, string OroshiNHS, string OroshiSKS, string Oroshi_NouhinPrn, string Oroshi_Genkin, string Oroshi_Payment, string Oroshi_PaymentClassCode, string Oroshi_SenpoUriTanka,
            string KaiyakuReasonCode, string KaiyakuReason,
            string memo1, string memo2, string memo3,
            Boolean autosendmail,
            int amail1_mode, string amail1_address, string amail1_name, string amail1_keisyo,
            int amail2_mode, string amail2_address, string amail2_name, string amail2_keisyo,
            int amail3_mode, string amail3_address, string amail3_name, string amail3_keisyo,
            int amail4_mode, string amail4_address, string amail4_name, string amail4_keisyo,
            int amail5_mode, string amail5_address, string amail5_name, string amail5_keisyo,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME,
            string autotsukigime, string autotsukigimeitem, string autotsukigimekite, string autotsukigimekata,
            string alert1, string alert2, string alert3, string alert4, string alert5,
            string meyasutskigime,
            string alert1_kingaku, string alert1_shimebi, string alert1_smonth, string alert2_kingaku,
            string alert3_shimebi ,string alert3_kingaku,
            string alert4_L,
            string autoseikyutemode, string autoseikyukimode, 
            string item1_1, string itemname1_1, string items1_1, string item1_2, string itemname1_2, string items1_2, string item1_3, string itemname1_3, string items1_3,
            string item2_1, string itemname2_1, string items2_1, string item2_2, string itemname2_2, string items2_2, string item2_3, string itemname2_3, string items2_3,
            _017_PrintNHS.NOUHINHAKKOMODE nouhinhakkomode,
            int LatLngMode
        ) {
            // A fresh DATA on each call, so records returned by earlier calls are never changed by
            // later ones.
            var a = new DATA();

            a.id = id;
            a.Code = Code;
            a.Name = Name;
            a.Kana = Kana;
            a.Keisyo = Keisyo;
            a.ShortName = ShortName;
            a.KFlag = KFlag;
            a.KaiyakuDate = KaiyakuDate;
            a.KDate = KDate; ;
            a.Sex = Sex;
            a.BirthYear = BirthYear; ;
            a.BirthMonth = BirthMonth;
            a.BirthDay = BirthDay;
            a.Birth = Birth; ;
            a.TksClassCode1 = TksClassCode1;
            a.TksClassCode2 = TksClassCode2;
            a.TksClassCode3 = TksClassCode3;
            a.DeliveryCode = DeliveryCode;
            a.StaffCode = StaffCode;
            a.PaymentCode = PaymentCode;
            a.SeikyusakiCode = SeikyusakiCode;
            a.PostCode = PostCode;
            a.Addr1 = Addr1;
            a.Addr2 = Addr2;
            a.Lat = Lat;
            a.Lng = Lng;
            a.LatLngEnabled = LatLngEnabled;
            a.MapPage = MapPage;
            a.Tel = Tel;
            a.TelNumOnly = TelNumOnly;
            a.TelUnder4 = TelUnder4;
            a.Fax = Fax;
            a.FaxNumOnly = FaxNumOnly;
            a.FaxUnder4 = FaxUnder4;
            a.HandyPhone = HandyPhone;
            a.HandyPhoneNumOnly = HandyPhoneNumOnly;
            a.HandyPhoneUnder4 = HandyPhoneUnder4;
            a.DMResign = DMResign;
            a.PCMail = PCMail;
            a.PCResign = PCResign;
            a.HPMail = HPMail;
            a.HPResign = HPResign;
            // The arrays are stored by reference, not copied, so a caller that edits CourseCode or
            // CourseNum afterwards also changes this record. The sort index below, however, is
            // computed once at this point and does not follow such edits.
            a.CourseCode = CourseCode;
            a.CourseNum = CourseNum;
            a.HaitatsuMemo1 = HaitatsuMemo1;
            a.HaitatsuMemo2 = HaitatsuMemo2;
            a.HaitatsuMemo3 = HaitatsuMemo3;
            a.Emergency1 = Emergency1;
            a.Emergency2 = Emergency2;
            a.Emergency3 = Emergency3 ;
            a.IntroduceSectionCode = IntroduceSectionCode;
            a.IntroduceCode = IntroduceCode;
            a.IntroduceTel = IntroduceTel;
            a.UriTanka = UriTanka;
            a.UriTankaCode = UriTankaCode;
            a.Shimebi = Shimebi;
            a.KaisyuMonth = KaisyuMonth;
            a.Kaisyu = Kaisyu;
            a.TaxCalc = TaxCalc;
            a.TaxHasu = TaxHasu;
            a.SystemAutoKansan = SystemAutoKansan;
            a.SystemHoliday = SystemHoliday;
            a.PrnSeikyuResign = PrnSeikyuResign;
            a.ZandakaPrn = ZandakaPrn;
            a.BankICode = BankICode;
            a.BankIType = BankIType;
            a.BankCode = BankCode;
            a.BankName = BankName;
            a.BankShitenName = BankShitenName;
            a.BankType = BankType;
            a.BankNum = BankNum;
            a.BankMeigi = BankMeigi;
            a.BankTksCode = BankTksCode;
            a.PointMode = PointMode;
            a.Point = Point;
            a.TaxModeByTks = TaxModeByTks;
            a.Ketamarume = Ketamarume;

            a.weeklyPayment = weeklyPayment;
            a.weeklyPaymentCloseDay = weeklyPaymentCloseDay;
            a.DoublePaymentCloseDay1 = DoublePaymentCloseDay1;
            a.DoublePaymentCloseDay2 = DoublePaymentCloseDay2;
            a.OroshiTksCode = OroshiTksCode;
            a.OroshiSMCode = OroshiSMCode;
            a.OroshiBunruiCode = OroshiBunruiCode;
            a.OroshiDenpyoClassCode = OroshiDenpyoClassCode;
            a.OroshiName1 = OroshiName1;
            a.OroshiName2 = OroshiName2;
            a.OroshiPrnName = OroshiPrnName;
            a.OroshiNHS = OroshiNHS;
            a.OroshiSKS = OroshiSKS;
            a.Oroshi_NouhinPrn = Oroshi_NouhinPrn;
            a.Oroshi_Genkin = Oroshi_Genkin;
            a.Oroshi_Payment = Oroshi_Payment;
            a.Oroshi_PaymentClassCode = Oroshi_PaymentClassCode;
            a.Oroshi_SenpoUriTanka = Oroshi_SenpoUriTanka;
            a.KaiyakuReasonCode = KaiyakuReasonCode;
            a.KaiyakuReason = KaiyakuReason;

            // CODEINDEX comes from Code alone. KANAINDEX puts Kana, cut by prnLeftStr at 10, in
            // front of that same code index. Records whose kana prefixes match therefore fall back
            // to the code index as a tie-breaker when sorted.
            a.CODEINDEX = v6.getINDEXKETA(Code);
            a.KANAINDEX = v6.prnLeftStr(Kana, 10) + v6.getINDEXKETA(Code);
            // Always eight slots, whatever the length of CourseCode. When fewer than eight course
            // codes are passed, the slots past the end stay null.
            a.COURSESORTINDEX = new string[8];
            // Each slot joins the index of the course code with the index of its course number, so
            // slot i pairs CourseCode[i] with CourseNum[i]. For example, slot 0 is built from
            // CourseCode[0] followed by CourseNum[0].
            for (int i = 0; i < a.CourseCode.Length; i++) {
                a.COURSESORTINDEX[i] = v6.getINDEXKETA(a.CourseCode[i]) + v6.getINDEXKETA(a.CourseNum[i]);
            }

            a.memo1 = memo1;
            a.memo2 = memo2;
            a.memo3 = memo3;

            a.autosendmail = autosendmail;
            a.amail1_mode = amail1_mode;
            a.amail1_address = amail1_address;
            a.amail1_name = amail1_name;
            a.amail1_keisyo = amail1_keisyo;
            a.amail2_mode = amail2_mode;
            a.amail2_address = amail2_address;
            a.amail2_name = amail2_name;
            a.amail2_keisyo = amail2_keisyo;
            a.amail3_mode = amail3_mode;
            a.amail3_address = amail3_address;
            a.amail3_name = amail3_name;
            a.amail3_keisyo = amail3_keisyo;
            a.amail4_mode = amail4_mode;
            a.amail4_address = amail4_address;
            a.amail4_name = amail4_name;
            a.amail4_keisyo = amail4_keisyo;
            a.amail5_mode = amail5_mode;
            a.amail5_address = amail5_address;
            a.amail5_name = amail5_name;
            a.amail5_keisyo = amail5_keisyo;

            a.ADDCL = ADDCL;
            a.ADDTIME = ADDTIME;
            a.EDITCL = EDITCL;
            a.EDITTIME = EDITTIME;

            //不正な値は初期値にもどす
            if (v6.intValue(a.weeklyPayment) < 1 || v6.intValue(a.weeklyPayment) > 3) a.weeklyPayment = "1";
            // With both options switched off, only 1 is allowed. Otherwise, value 2 survives only
            // while the weekly option is on, and value 3 only while the double option is on. For
            // example, "2" with the weekly option off becomes "1", while "3" is kept if the double
            // option is on.
            if (md.weeklyPaymentOptEnabled() == false && md.doublePaymentOptEnabled() == false) {
                a.weeklyPayment = "1";
            } else {
                // The two checks are independent. With one option on, the value the other option
                // needs is reset to "1", but 1 itself always survives.
                if (md.weeklyPaymentOptEnabled() == false) {
                    if (v6.intValue(a.weeklyPayment) != 1 && v6.intValue(a.weeklyPayment) != 3) {
                        a.weeklyPayment = "1";
                    }
                }
                if (md.doublePaymentOptEnabled() == false) {
                    if (v6.intValue(a.weeklyPayment) != 1 && v6.intValue(a.weeklyPayment) != 2) {
                        a.weeklyPayment = "1";
                    }
                }
            }
            
            // The close day is limited to 1 through 8, and anything else becomes "1". For example,
            // "9" becomes "1".
            if (v6.intValue(a.weeklyPaymentCloseDay) < 1 || v6.intValue(a.weeklyPaymentCloseDay) > 8) a.weeklyPaymentCloseDay = "1";
            // A two-step fallback. A day outside 1 to 31 is first replaced by the common stored
            // setting; if that setting is also outside 1 to 31, the next line sets "15". For
            // example, "0" with a stored "20" gives "20".
            if (v6.intValue(a.DoublePaymentCloseDay1) < 1 || v6.intValue(a.DoublePaymentCloseDay1) > 31) a.DoublePaymentCloseDay1 = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "SHOPCOUBLECLOSEDAY1");
            if (v6.intValue(a.DoublePaymentCloseDay1) < 1 || v6.intValue(a.DoublePaymentCloseDay1) > 31) a.DoublePaymentCloseDay1 = "15";
            // Same first step as above. The last resort, however, is this record's Shimebi, copied
            // as is and not checked against 1 to 31. This depends on Shimebi having been assigned
            // earlier in this method.
            if (v6.intValue(a.DoublePaymentCloseDay2) < 1 || v6.intValue(a.DoublePaymentCloseDay2) > 31) a.DoublePaymentCloseDay2 = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "SHOPCOUBLECLOSEDAY2");
            if (v6.intValue(a.DoublePaymentCloseDay2) < 1 || v6.intValue(a.DoublePaymentCloseDay2) > 31) a.DoublePaymentCloseDay2 = a.Shimebi;

            // Fetched on each call. When many rows are loaded through the reader overload, the
            // preferences are read once per row.
            _011_Oroshi.PREFERENCEOROSHI po = db.Oroshi.PreferenceOroshi_get();
            // Each wholesale setting outside its allowed range falls back to the matching
            // preference value. Nouhin print, cash and payment allow 1 to 2; the NHS and SKS print
            // codes allow 1 to 8. For example, an OroshiNHS of "0" takes po.nouhinPrnCode.
            if (v6.intValue(a.Oroshi_NouhinPrn) < 1 || v6.intValue(a.Oroshi_NouhinPrn) > 2) a.Oroshi_NouhinPrn = po.nouhinPrn.ToString();
            if (v6.intValue(a.OroshiNHS) < 1 || v6.intValue(a.OroshiNHS) > 8) a.OroshiNHS = po.nouhinPrnCode; 
            if (v6.intValue(a.OroshiSKS) < 1 || v6.intValue(a.OroshiSKS) > 8) a.OroshiSKS = po.seikyuPrnCode;
            if (v6.intValue(a.Oroshi_Genkin) < 1 || v6.intValue(a.Oroshi_Genkin) > 2) a.Oroshi_Genkin = po.genkin.ToString();
            if (v6.intValue(a.Oroshi_Payment) < 1 || v6.intValue(a.Oroshi_Payment) > 2) a.Oroshi_Payment = po.payment.ToString();
            // Here the test is not a numeric range. A payment class code that EnabledCheck rejects
            // is replaced by the preferred code.
            if (db.PaymentClass.EnabledCheck(a.Oroshi_PaymentClassCode) == false) a.Oroshi_PaymentClassCode = po.paymentClassCode;
            // The preferred value replaces any setting outside 1 to 2.
            if (v6.intValue(a.Oroshi_SenpoUriTanka) < 1 || v6.intValue(a.Oroshi_SenpoUriTanka) > 2) a.Oroshi_SenpoUriTanka = po.senpoUriTanlkaValue.ToString();
            // These three use fixed defaults rather than preferences: OroshiPrnName falls back to
            // "2" (range 1 to 2), while Ketamarume and TaxModeByTks fall back to "1" (range 1 to
            // 4).
            if (v6.intValue(a.OroshiPrnName) < 1 || v6.intValue(a.OroshiPrnName) > 2) a.OroshiPrnName = "2";
            if (v6.intValue(a.Ketamarume) < 1 || v6.intValue(a.Ketamarume) > 4) a.Ketamarume = "1";
            if (v6.intValue(a.TaxModeByTks) < 1 || v6.intValue(a.TaxModeByTks) > 4) a.TaxModeByTks = "1";


            a.autotsukigime = autotsukigime;
            a.autotsukigimeitem = autotsukigimeitem;
            a.autotsukigimekite = autotsukigimekite;
            a.autotsukigimekata = autotsukigimekata;

            a.alert1 = alert1;
            a.alert2 = alert2;
            a.alert3 = alert3;
            a.alert4 = alert4;
            a.alert5 = alert5;
            a.meyasutskigime = meyasutskigime;

            a.alert1_kingaku = alert1_kingaku;
            a.alert1_shimebi = alert1_shimebi;
            a.alert1_smonth = alert1_smonth;
            a.alert2_kingaku = alert2_kingaku;
            a.alert3_shimebi = alert3_shimebi;
            a.alert3_kingaku = alert3_kingaku;
            a.alert4_L = alert4_L;

            a.autoseikyutemode = autoseikyutemode;
            a.autoseikyukimode = autoseikyukimode;

            a.item1_1 = item1_1;
            a.itemname1_1 = itemname1_1;
            a.items1_1 = items1_1;
            a.item1_2 = item1_2;
            a.itemname1_2 = itemname1_2;
            a.items1_2 = items1_2;
            a.item1_3 = item1_3;
            a.itemname1_3 = itemname1_3;
            a.items1_3 = items1_3;
            a.item2_1 = item2_1;
            a.itemname2_1 = itemname2_1;
            a.items2_1 = items2_1;
            a.item2_2 = item2_2;
            a.itemname2_2 = itemname2_2;
            a.items2_2 = items2_2;
            a.item2_3 = item2_3;
            a.itemname2_3 = itemname2_3;
            a.items2_3 = items2_3;

            a.nouhinhakkomode = nouhinhakkomode;
            // Enum value 0 is treated as unset and becomes AUTO. For example, a row whose
            // nouhinhakkomode column reads 0 ends up as AUTO. Other numbers are kept as given,
            // even if they match no named enum value.
            if ((int)a.nouhinhakkomode == 0) a.nouhinhakkomode = _017_PrintNHS.NOUHINHAKKOMODE.AUTO;

            // LatLngMode is stored without any range check.
            a.LatLngMode = LatLngMode;

            return a;
        }
        /// <summary>
        /// Maps the current row of an open reader into a DATA through the long Set overload, so the
        /// same index building and repair rules apply to loaded rows. The reader must already be on
        /// a row, and every column named here must exist in the result; a missing name fails on
        /// lookup.
        /// </summary>
        public DATA Set(MySql.Data.MySqlClient.MySqlDataReader dr) {
            // The course columns are numbered with two digits, CourseCode01 through CourseCode08
            // and likewise for CourseNum. This always gives arrays of exactly eight, which meets
            // the long overload's length precondition.
            string[] CourseCode = new string[8], CourseNum = new string[8];
            for (int i = 0; i < 8; i++) {
                CourseCode[i] = v6.srTrim(dr["CourseCode" + (i + 1).ToString("00")]);
                CourseNum[i] = v6.srTrim(dr["CourseNum" + (i + 1).ToString("00")]);
            }
            // Text columns pass through srTrim, and numeric ones through intValue. The
            // autosendmail flag is true only when its column reads exactly 1, so 2 or 0 both give
            // false. The nouhinhakkomode column is cast straight to the enum, and the long
            // overload then turns a 0 into AUTO.
            return
            Set(v6.intValue(dr["id"]),
            v6.srTrim(dr["Code"]), v6.srTrim(dr["Name"]), v6.srTrim(dr["Kana"]),
            v6.srTrim(dr["Keisyo"]), v6.srTrim(dr["ShortName"]),
            v6.srTrim(dr["KFlag"]),
            v6.srTrim(dr["KaiyakuDate"]),
             v6.srTrim(dr["KDate"]),
            v6.srTrim(dr["Sex"]),
             v6.srTrim(dr["BirthYear"]),
             v6.srTrim(dr["BirthMonth"]), v6.srTrim(dr["BirthDay"]), v6.srTrim(dr["Birth"]),
            v6.srTrim(dr["TksClassCode1"]), v6.srTrim(dr["TksClassCode2"]), v6.srTrim(dr["TksClassCode3"]), v6.srTrim(dr["DeliveryCode"]), v6.srTrim(dr["StaffCode"]), v6.srTrim(dr["PaymentCode"]), v6.srTrim(dr["SeikyusakiCode"]),
            v6.srTrim(dr["PostCode"]), v6.srTrim(dr["Addr1"]), v6.srTrim(dr["Addr2"]),
            v6.srTrim(dr["Lat"]), v6.srTrim(dr["Lng"]), v6.srTrim(dr["LatLngEnabled"]), v6.srTrim(dr["MapPage"]),
            v6.srTrim(dr["Tel"]), v6.srTrim(dr["TelNumOnly"]), v6.srTrim(dr["TelUnder4"]),
            v6.srTrim(dr["Fax"]), v6.srTrim(dr["FaxNumOnly"]), v6.srTrim(dr["FaxUnder4"]),
            v6.srTrim(dr["HandyPhone"]), v6.srTrim(dr["HandyPhoneNumOnly"]), v6.srTrim(dr["HandyPhoneUnder4"]),
            v6.srTrim(dr["DMResign"]),
            v6.srTrim(dr["PCMail"]), v6.srTrim(dr["PCResign"]),
            v6.srTrim(dr["HPMail"]), v6.srTrim(dr["HPResign"]),
            CourseCode, CourseNum,
            v6.srTrim(dr["HaitatsuMemo1"]), v6.srTrim(dr["HaitatsuMemo2"]), v6.srTrim(dr["HaitatsuMemo3"]),
            v6.srTrim(dr["Emergency1"]), v6.srTrim(dr["Emergency2"]), v6.srTrim(dr["Emergency3"]),
            v6.srTrim(dr["IntroduceSectionCode"]), v6.srTrim(dr["IntroduceCode"]), v6.srTrim(dr["IntroduceTel"]),
            v6.srTrim(dr["UriTanka"]), v6.srTrim(dr["UriTankaCode"]),
            v6.srTrim(dr["Shimebi"]), v6.srTrim(dr["KaisyuMonth"]), v6.srTrim(dr["Kaisyu"]),
            v6.srTrim(dr["TaxCalc"]), v6.srTrim(dr["TaxHasu"]),
            v6.srTrim(dr["SystemAutoKansan"]), v6.srTrim(dr["SystemHoliday"]),
            v6.srTrim(dr["PrnSeikyuResign"]), v6.srTrim(dr["ZandakaPrn"]),
            v6.srTrim(dr["BankICode"]),v6.srTrim(dr["BankIType"]),
            v6.srTrim(dr["BankCode"]), v6.srTrim(dr["BankName"]), v6.srTrim(dr["BankShitenName"]), v6.srTrim(dr["BankType"]), v6.srTrim(dr["BankNum"]), v6.srTrim(dr["BankMeigi"]), v6.srTrim(dr["BankTksCode"]),
            v6.srTrim(dr["PointMode"]), v6.srTrim(dr["Point"]), v6.srTrim(dr["TaxModeByTks"]), v6.srTrim(dr["Ketamarume"]),
            v6.srTrim(dr["weeklyPayment"]), v6.srTrim(dr["weeklyPaymentCloseDay"]), 
            v6.srTrim(dr["DoublePaymentCloseDay1"]), v6.srTrim(dr["DoublePaymentCloseDay2"]),
            v6.srTrim(dr["OroshiTksCode"]), v6.srTrim(dr["OroshiSMCode"]), v6.srTrim(dr["OroshiBunruiCode"]),v6.srTrim(dr["OroshiDenpyoClassCode"]),
            v6.srTrim(dr["OroshiName1"]), v6.srTrim(dr["OroshiName2"]), v6.srTrim(dr["OroshiPrnName"]),v6.srTrim(dr["OroshiNHS"]), v6.srTrim(dr["OroshiSKS"]), v6.srTrim(dr["Oroshi_NouhinPrn"]), v6.srTrim(dr["Oroshi_Genkin"]), v6.srTrim(dr["Oroshi_Payment"]), v6.srTrim(dr["Oroshi_PaymentClassCode"]), v6.srTrim(dr["Oroshi_SenpoUriTanka"]),
            v6.srTrim(dr["KaiyakuReasonCode"]), v6.srTrim(dr["KaiyakuReason"]), 
            v6.srTrim(dr["memo1"]), v6.srTrim(dr["memo2"]) , v6.srTrim(dr["memo3"]) ,
            v6.intValue(dr["autosendmail"])==1,
            v6.intValue(dr["amail1_mode"]),v6.srTrim(dr["amail1_address"]),v6.srTrim(dr["amail1_name"]) , v6.srTrim(dr["amail1_keisyo"]),
            v6.intValue(dr["amail2_mode"]), v6.srTrim(dr["amail2_address"]), v6.srTrim(dr["amail2_name"]), v6.srTrim(dr["amail2_keisyo"]),
            v6.intValue(dr["amail3_mode"]), v6.srTrim(dr["amail3_address"]), v6.srTrim(dr["amail3_name"]), v6.srTrim(dr["amail3_keisyo"]),
            v6.intValue(dr["amail4_mode"]), v6.srTrim(dr["amail4_address"]), v6.srTrim(dr["amail4_name"]), v6.srTrim(dr["amail4_keisyo"]),
            v6.intValue(dr["amail5_mode"]), v6.srTrim(dr["amail5_address"]), v6.srTrim(dr["amail5_name"]), v6.srTrim(dr["amail5_keisyo"]),
            v6.srTrim(dr["ADDCL"]), v6.srTrim(dr["ADDTIME"]), v6.srTrim(dr["EDITCL"]), v6.srTrim(dr["EDITTIME"]),
            v6.srTrim(dr["autotsukigime"]),v6.srTrim(dr["autotsukigimeitem"]), v6.srTrim(dr["autotsukigimekite"]),v6.srTrim(dr["autotsukigimekata"]), 
            v6.srTrim(dr["alert1"]), v6.srTrim(dr["alert2"]), v6.srTrim(dr["alert3"]), v6.srTrim(dr["alert4"]), v6.srTrim(dr["alert5"]), 
            v6.srTrim(dr["meyasutskigime"]),v6.srTrim(dr["alert1_kingaku"]), v6.srTrim(dr["alert1_shimebi"]), v6.srTrim(dr["alert1_smonth"]),
            v6.srTrim(dr["alert2_kingaku"]), v6.srTrim(dr["alert3_shimebi"]), v6.srTrim(dr["alert3_kingaku"]),
            v6.srTrim(dr["alert4_L"]),
            v6.srTrim(dr["autoseikyutemode"]), v6.srTrim(dr["autoseikyukimode"]),
            v6.srTrim(dr["item1_1"]), v6.srTrim(dr["itemname1_1"]), v6.srTrim(dr["items1_1"]), v6.srTrim(dr["item1_2"]), v6.srTrim(dr["itemname1_2"]), v6.srTrim(dr["items1_2"]), v6.srTrim(dr["item1_3"]), v6.srTrim(dr["itemname1_3"]), v6.srTrim(dr["items1_3"]),
            v6.srTrim(dr["item2_1"]), v6.srTrim(dr["itemname2_1"]), v6.srTrim(dr["items2_1"]), v6.srTrim(dr["item2_2"]), v6.srTrim(dr["itemname2_2"]), v6.srTrim(dr["items2_2"]), v6.srTrim(dr["item2_3"]), v6.srTrim(dr["itemname2_3"]), v6.srTrim(dr["items2_3"]),
            (_017_PrintNHS.NOUHINHAKKOMODE)v6.intValue(dr["nouhinhakkomode"]),
            v6.intValue(dr["LatLngMode"])
            ); ;
        }
    }
}

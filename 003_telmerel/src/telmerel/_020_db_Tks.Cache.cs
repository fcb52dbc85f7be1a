// 得意先マスタ（キャッシュ・参照）
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public partial class _020_db_Tks
    {
        /// <summary>
        /// Re-reads the table into the cache the getters read. A change made meanwhile through Add/Put/Remove
        /// (updatestop) keeps the cache as it is until the next pass.
        /// </summary>
        public void Sync(MySqlConnection con)
        {
            updatestop = false;
            List<DATA> x = ListSub(null, con);
            if (updatestop == false) data = x;
            loadcomplete = true;
        }

        // 得意先には初期データがない (no default customer is seeded)
        public void Initialize(MySqlConnection con) { }

        /// <summary>
        /// Empties the customers with their log and opening balances (legacy conversion, before the import).
        /// </summary>
        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE + ";TRUNCATE TABLE " + TABLELOG + ";TRUNCATE TABLE " + TABLESTARTUPURIKAKE + ";", con);
            data = new List<DATA>();
            updatestop = true;
        }

        /// <summary>
        /// Callback of Remove(id, f): deletes the row of obj.id; returns the removed customer, or null when none.
        /// </summary>
        public object RemoveSub(object obj, MySqlConnection con)
        {
            DATA d = GetSub(obj, con);
            if (d != null)
            {
                using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + TABLE + " WHERE id=@id", con))
                {
                    cmd.Parameters.AddWithValue("@id", d.id);
                    cmd.ExecuteNonQuery();
                }
            }
            return d;
        }

        /// <summary>
        /// The cached customers; waits (pumping messages) until the first Sync.
        /// </summary>
        List<DATA> Cache()
        {
            while (loadcomplete == false)
            {
                Application.DoEvents();
                v6.sleep(10);
            }
            return data;
        }

        /// <summary>
        /// Cached customer of the code; null when there is none.
        /// </summary>
        public DATA Get(string code)
        {
            string c = v6.srTrim(code);
            return Cache().FirstOrDefault(x => x.Code.Equals(c));
        }

        public bool EnabledCheck(string code) { return Get(code) != null; }

        /// <summary>
        /// Row id of the customer (wndTks ledger index, contract TksIndex, bill barcode); 0 when there is none.
        /// </summary>
        public int GetIndex(string code) { return Get(code)?.id ?? 0; }

        public string GetName(string code) { return Get(code)?.Name ?? ""; }
        public string GetShortName(string code) { return Get(code)?.ShortName ?? ""; }
        public string GetKeisyo(string code) { return Get(code)?.Keisyo ?? ""; }
        public string GetAddr1(string code) { return Get(code)?.Addr1 ?? ""; }
        public string GetAddr2(string code) { return Get(code)?.Addr2 ?? ""; }
        public string GetAddr(string code) { return GetAddr1(code) + GetAddr2(code); }
        public string GetPaymentClass(string code) { return Get(code)?.PaymentCode ?? ""; }
        public int GetTaxCalc(string code) { return taxSetting(Get(code)?.TaxCalc, "TAXCALCMODE", 4); }
        public int GetTaxHasu(string code) { return taxSetting(Get(code)?.TaxHasu, "TAXROUND", 3); }

        /// <summary>
        /// The customer stores 1 = the shop setting, 2.. = setting 1.. (as _010_module.tksDType_GetData
        /// reads them); the callers (_017_PrintNHS, _008_Calc) read the shop setting's numbering.
        /// </summary>
        int taxSetting(string v, string name, int max)
        {
            int c = v6.intValue(v);
            if (c != 1) return c - 1;
            int s = v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", name));
            return s < 1 || s > max ? 1 : s;
        }
        public int GetPoint(string code) { return v6.intValue(Get(code)?.Point); }

        /// <summary>
        /// 1 monthly close, 2 weekly, 3 twice a month (weeklyPayment); 0 when there is no such customer.
        /// </summary>
        public int GetCloseDayMode(string code) { return v6.intValue(Get(code)?.weeklyPayment); }

        /// <summary>
        /// Close day as the customer list shows it (_010_Module.tksDType_GetData: "末", "15", weekday, "15,末") with 締
        /// appended for the bill, e.g. "末締"; "" when there is none.
        /// </summary>
        public string GetCloseDayString(string code)
        {
            string s = EnabledCheck(code) ? md.tksDType_GetData(v6.srTrim(code)).shimebiStr : "";
            return s.Length > 0 ? s + "締" : "";
        }

        /// <summary>
        /// Points are kept: PointMode 2 yes, 3 no, 1 as the shop setting COMMON\POINT (1 yes) says, as in
        /// _010_Module.tksDType_GetData.
        /// </summary>
        public bool GetPointMode(string code)
        {
            int m = v6.intValue(Get(code)?.PointMode);
            return m == 2 || (m == 1 && v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "POINT")) == 1);
        }

        /// <summary>
        /// The previous balance is printed on the bill: ZandakaPrn 2 yes, 3 no, 1 as the shop setting ZENKAIZANDAKA (1 yes) says.
        /// </summary>
        public bool GetZandakaPrn(string code)
        {
            int m = v6.intValue(Get(code)?.ZandakaPrn);
            return m == 2 || (m == 1 && v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "ZENKAIZANDAKA")) == 1);
        }

        /// <summary>
        /// Wholesale (卸) customer: one of its customer classes bills as 卸 (TksClass.Seikyu 2; the legacy
        /// SeikyuFlag 1, shifted by the conversion; 一般 is seeded with 1).
        /// </summary>
        public bool Oroshi(string code)
        {
            DATA d = Get(code);
            return d != null && Oroshi(d.TksClassCode1, d.TksClassCode2, d.TksClassCode3);
        }

        public bool Oroshi(string tksClassCode1, string tksClassCode2, string tksClassCode3)
        {
            return new[] { tksClassCode1, tksClassCode2, tksClassCode3 }.Any(c => v6.intValue(db.TksClass.Get(c)?.Seikyu) == 2);
        }

        public string GetHaitatsuCourse(string tksCode, string date, HMODE mode, List<_008_Calc.DBBILLINDEX> index, MySqlConnection con)
        {
            return Course(tksCode, date, mode, index, con, _020_db_CourseBase.TYPE.HAITATSU, false);
        }
        public string GetHaitatsuCourseCount(string tksCode, string date, HMODE mode, List<_008_Calc.DBBILLINDEX> index, MySqlConnection con)
        {
            return Course(tksCode, date, mode, index, con, _020_db_CourseBase.TYPE.HAITATSU, true);
        }
        public string GetSyukinCourse(string tksCode, string date, HMODE mode, List<_008_Calc.DBBILLINDEX> index, MySqlConnection con)
        {
            return Course(tksCode, date, mode, index, con, _020_db_CourseBase.TYPE.SYUKIN, false);
        }
        public string GetSyukinCourseCount(string tksCode, string date, HMODE mode, List<_008_Calc.DBBILLINDEX> index, MySqlConnection con)
        {
            return Course(tksCode, date, mode, index, con, _020_db_CourseBase.TYPE.SYUKIN, true);
        }

        /// <summary>
        /// Course code (count: route number) of the customer's delivery/collection course. UNCHECK takes it from
        /// the customer's bill whose period Date1-Date2 holds date ("" = the latest bill), out of index or, when
        /// index is null, Calc.BillDbList(con). JYUNRO, or no such bill: the customer's course slot of that type
        /// (the first slot, as _005_Functions picks the route).
        /// </summary>
        string Course(string tksCode, string date, HMODE mode, List<_008_Calc.DBBILLINDEX> index, MySqlConnection con, _020_db_CourseBase.TYPE type, bool count)
        {
            string c = v6.srTrim(tksCode), dt = v6.srTrim(date);
            bool h = type == _020_db_CourseBase.TYPE.HAITATSU;
            if (mode == HMODE.UNCHECK)
            {
                _008_Calc.DBBILLINDEX b = db.Calc.bills(c, index, con)
                    .Where(x => dt.Length == 0 || (string.CompareOrdinal(x.Date1, dt) <= 0 && string.CompareOrdinal(dt, x.Date2) <= 0))
                    .OrderByDescending(x => x.Date2, System.StringComparer.Ordinal).FirstOrDefault();
                if (b != null) return h ? (count ? b.HCourseCount : b.HCourseCode) : (count ? b.SCourseCount : b.SCourseCode);
            }
            DATA d = Get(c);
            for (int i = 0; d != null && i < 8; i++)
            {
                if (db.CourseBase.CourseTypeGet(i) == type) return count ? d.CourseNum[i] : d.CourseCode[i];
            }
            return "";
        }
    }
}

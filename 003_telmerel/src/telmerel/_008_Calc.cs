// 契約・配達カレンダー・請求の計算
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Contracts (TABLE_CONTRACT), the delivery calendar built from them, bills (TABLE_BILLINDEX /
    /// TABLE_BILLDATA) and the condition records of the report windows. Split by topic: this file
    /// holds the tables and the contract records, .2 the calendar, .3 the bills, .4 the conditions,
    /// .5 the TPW route sheet print.
    /// </summary>
    public partial class _008_Calc
    {
        _020_db db;
        _900_VB6Modules v6;
        public _008_Calc(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public string TABLE_CONTRACT = "Contract";
        public string TABLE_BILLINDEX = "BillIndex";
        public string TABLE_BILLDATA = "BillData";
        const int CONTRACTDSIZE = 36;
        const int BILLDSIZE = 71;

        /// <summary>
        /// Kind of a contract line and of a calendar day. The numbers are the stored TypeStr:
        /// wndMonitorContructListView reads 2 as a day-off record (ignored there) and 3/4 as stops,
        /// as the legacy types the conversion maps (2 CANCEL, 3/4 STOP).
        /// On a calendar day: NONE no delivery, DELIVERY_CHANGE delivered as the contract says,
        /// USER_INPUT delivered by a user-entered line, CANCEL day off (data keeps the quantity not
        /// delivered, the bill prints STR_KYUHAI), STOP paused, STOP_START stopped (bill prints
        /// STR_KAIYAKU), BILL text given by the bill itself.
        /// </summary>
        public enum KEIYAKUDATATYPE { NONE = 0, DELIVERY_BASE = 1, CANCEL = 2, STOP = 3, STOP_START = 4, DELIVERY_CHANGE = 5, USER_INPUT = 6, BILL = 7 }
        /// <summary>BASE = contract line, RINJI = extra sale (sales slip) line</summary>
        public enum KEIYAKUDATAMODE { BASE, RINJI }

        /// <summary>one row of TABLE_CONTRACT; D[1..35] are the pattern slots (D[0] unused)</summary>
        public class DBCONTRACT
        {
            public int id { get; set; }
            public int TksIndex { get; set; }
            public string TksCode { get; set; }
            public string IndexStr { get; set; }
            public string BaseIndexStr { get; set; }
            public string RefIndexStr { get; set; }
            public string ItemIndex { get; set; }
            public string ItemCode { get; set; }
            public string SubCode { get; set; }
            public string ItemName { get; set; }
            public string TypeStr { get; set; }
            public string Mode { get; set; }
            public string Date1 { get; set; }
            public string Date2 { get; set; }
            public string Tanka { get; set; }
            public string STanka { get; set; }
            public string TankaChange { get; set; }
            public string PCode { get; set; }
            public string P { get; set; }
            public string[] D { get; set; }
            public string Comment { get; set; }
        }

        /// <summary>
        /// One contract line while it is edited or saved (keiyakuData_Set / _Copy / _save) and in the
        /// work buffer of takuhaiCalender. Row 0 of a buffer holds base lines (own key baseIndexStr),
        /// row 1 change lines (refIndexStr = the base's baseIndexStr). pd = 35 pattern slots.
        /// </summary>
        public struct K_KEIYAKUTEMPTYPE
        {
            public int id;
            public string baseIndex, baseIndexStr, refIndexStr, indexStr;
            public bool tankaChange;
            public string itemCode, subCode, itemName, date1, date2, pCode, comment;
            public KEIYAKUDATATYPE type;
            public KEIYAKUDATAMODE mode;
            public decimal tanka, stanka;
            public int p;
            public string[] pd;
        }

        #region テーブル
        public string CreateQuery()
        {
            return CreateQueryContract(TABLE_CONTRACT)
                + "CREATE TABLE IF NOT EXISTS " + TABLE_BILLINDEX + " (id int AUTO_INCREMENT,"
                + string.Concat(BillIndexColumns().Select(c => c + (c.StartsWith("Message") && !c.StartsWith("MessageColor") ? " text," : c.Length == 3 && c[0] == 'D' ? " varchar(20)," : " varchar(100),")))
                + "PRIMARY KEY(id));"
                + "CREATE TABLE IF NOT EXISTS " + TABLE_BILLDATA + " (id int AUTO_INCREMENT,refid int,"
                + string.Concat(BillDataColumns().Skip(1).Select(c => c + (c.Length == 3 && c[0] == 'D' ? " varchar(20)," : " varchar(100),")))
                + "PRIMARY KEY(id));";
        }

        /// <summary>
        /// The contract table; _002_BackUpData makes its BACKUP copy from this and copies rows with
        /// SELECT *, so the column order is fixed here.
        /// </summary>
        public string CreateQueryContract(string tableName)
        {
            return "CREATE TABLE IF NOT EXISTS " + tableName + " (id int AUTO_INCREMENT,TksIndex int,"
                + string.Concat(ContractColumns().Skip(1).Select(c => c + (c.Length == 3 && c[0] == 'D' ? " varchar(20)," : c == "Comment" ? " varchar(255)," : " varchar(100),")))
                + "PRIMARY KEY(id));";
        }

        string[] ContractColumns()
        {
            return new[] { "TksIndex", "TksCode", "IndexStr", "BaseIndexStr", "RefIndexStr", "ItemIndex", "ItemCode", "SubCode", "ItemName", "TypeStr", "Mode",
                "Date1", "Date2", "Tanka", "STanka", "TankaChange", "PCode", "P" }
                .Concat(Enumerable.Range(0, CONTRACTDSIZE).Select(i => "D" + i.ToString("00")))
                .Concat(new[] { "Comment", "ADDCL", "ADDTIME", "EDITCL", "EDITTIME" }).ToArray();
        }

        // The columns _020_Mdb_V3 (BillImport) writes.
        string[] BillIndexColumns()
        {
            return new[] { "IndexStr", "BillType", "BillTypeStr", "Year", "Month", "TksCode", "Addr", "Tel", "Name", "HCourseCode", "HCourseCount", "SCourseCode", "SCourseCount",
                "SDate", "Date1", "Date2", "Days", "Shimebi", "PaymentClassCode", "Title", "TitleSub1", "TitleSub2", "S0", "S1", "S2", "S3", "S3A", "S3B", "S4", "S4A", "S4B", "S5",
                "Message1", "MessageColor1", "Message2", "MessageColor2", "Message3", "MessageColor3", "Message4", "MessageColor4", "Message5", "MessageColor5",
                "BankName", "BankShitenName", "BankHikiotoshibi" }
                .Concat(Enumerable.Range(0, BILLDSIZE).Select(i => "D" + i.ToString("00")))
                .Concat(new[] { "P1", "P2", "P3", "P4", "Point", "KaisyuBi", "ADDCL", "ADDTIME", "week" }).ToArray();
        }

        string[] BillDataColumns()
        {
            return new[] { "refid", "IndexStr", "RefIndexStr", "TksCode", "Date1", "Date2", "Days", "ItemCode", "ItemName", "PointMode", "Point", "Tanka", "STanka", "STankaFlag", "Suryo", "Kingaku" }
                .Concat(Enumerable.Range(0, BILLDSIZE).Select(i => "D" + i.ToString("00")))
                .Concat(new[] { "Memo" }).ToArray();
        }

        /// <summary>
        /// Empties the contract and bill tables (the legacy conversion refills them).
        /// </summary>
        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE_CONTRACT + ";TRUNCATE TABLE " + TABLE_BILLINDEX + ";TRUNCATE TABLE " + TABLE_BILLDATA + ";", con);
            billCache = null;
        }

        /// <summary>
        /// True for a delivery holiday of the holiday table (weekday flag or listed date).
        /// </summary>
        public bool chkHoliday(string date)
        {
            return v6.isDate(date) && db.Holiday.chk(date);
        }
        #endregion

        #region 契約
        /// <summary>
        /// All contract rows (read on every call; the reports read it once per run).
        /// </summary>
        public List<DBCONTRACT> ContractDbList(MySqlConnection con)
        {
            List<DBCONTRACT> ret = new List<DBCONTRACT>();
            using (DataTable dt = new DataTable())
            {
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE_CONTRACT + " ORDER BY TksIndex,IndexStr", con))
                {
                    da.Fill(dt);
                }
                foreach (DataRow r in dt.Rows)
                {
                    ret.Add(new DBCONTRACT
                    {
                        id = v6.intValue(r["id"]),
                        TksIndex = v6.intValue(r["TksIndex"]),
                        TksCode = v6.srTrim(r["TksCode"]),
                        IndexStr = v6.srTrim(r["IndexStr"]),
                        BaseIndexStr = v6.srTrim(r["BaseIndexStr"]),
                        RefIndexStr = v6.srTrim(r["RefIndexStr"]),
                        ItemIndex = v6.srTrim(r["ItemIndex"]),
                        ItemCode = v6.srTrim(r["ItemCode"]),
                        SubCode = v6.srTrim(r["SubCode"]),
                        ItemName = v6.srTrim(r["ItemName"]),
                        TypeStr = v6.srTrim(r["TypeStr"]),
                        Mode = v6.srTrim(r["Mode"]),
                        Date1 = v6.srTrim(r["Date1"]),
                        Date2 = v6.srTrim(r["Date2"]),
                        Tanka = v6.srTrim(r["Tanka"]),
                        STanka = v6.srTrim(r["STanka"]),
                        TankaChange = v6.srTrim(r["TankaChange"]),
                        PCode = v6.srTrim(r["PCode"]),
                        P = v6.srTrim(r["P"]),
                        D = Enumerable.Range(0, CONTRACTDSIZE).Select(i => v6.srTrim(r["D" + i.ToString("00")])).ToArray(),
                        Comment = v6.srTrim(r["Comment"])
                    });
                }
            }
            return ret;
        }

        /// <summary>
        /// Fills d with one contract line. baseIndexStr is both the line's own key and its legacy
        /// index (baseIndex); flag3 = the line also changes the unit price (TankaChange); p20 = comment.
        /// p16-p19, p21, p22: the only caller (_020_Mdb_V3) passes constants (-1, 0, 0, false, false,
        /// true) whose meaning nothing shows; they are not kept.
        /// </summary>
        public K_KEIYAKUTEMPTYPE keiyakuData_Set(int id, string baseIndexStr, string refIndexStr, bool flag3, string itemCode, string subCode, string itemName,
            string date1, string date2, KEIYAKUDATATYPE type, decimal tanka, decimal stanka, string pCode, int p, string[] pd, KEIYAKUDATAMODE mode,
            int p16, decimal p17, decimal p18, bool p19, string p20, bool p21, bool p22, K_KEIYAKUTEMPTYPE d)
        {
            d.id = id;
            d.baseIndex = baseIndexStr;
            d.baseIndexStr = baseIndexStr;
            d.refIndexStr = refIndexStr;
            d.indexStr = "";
            d.tankaChange = flag3;
            d.itemCode = itemCode;
            d.subCode = subCode;
            d.itemName = itemName;
            d.date1 = date1;
            d.date2 = date2;
            d.type = type;
            d.tanka = tanka;
            d.stanka = stanka;
            d.pCode = pCode;
            d.p = p;
            d.pd = Enumerable.Range(0, CONTRACTDSIZE - 1).Select(i => pd != null && i < pd.Length ? pd[i] ?? "" : "").ToArray();
            d.mode = mode;
            d.comment = p20 ?? "";
            return d;
        }

        public void keiyakuData_Copy(K_KEIYAKUTEMPTYPE src, ref K_KEIYAKUTEMPTYPE dst)
        {
            dst = src;
            dst.pd = src.pd == null ? null : (string[])src.pd.Clone();
        }

        /// <summary>
        /// Replaces all contract rows of the customer with data[0, 0..dataSize[0]-1] (base lines) and
        /// data[1, 0..dataSize[1]-1] (change lines). A base line without baseIndexStr gets a new key.
        /// A change line's key is its base key + start date + position, so change lines of one base
        /// sort by start date (wndMonitorContructListView applies them in IndexStr order).
        /// </summary>
        public void keiyakuData_save(string tksCode, K_KEIYAKUTEMPTYPE[,] data, int[] dataSize, MySqlConnection con)
        {
            int tksIndex;
            using (MySqlCommand c = new MySqlCommand("SELECT id FROM " + db.Tks.TABLE + " WHERE Code=@Code", con))
            {
                c.Parameters.AddWithValue("@Code", tksCode);
                tksIndex = v6.intValue(c.ExecuteScalar());
            }
            Dictionary<string, string> items = new Dictionary<string, string>();
            using (DataTable dt = new DataTable())
            {
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT id,Code FROM " + db.Item.TABLE, con)) da.Fill(dt);
                foreach (DataRow r in dt.Rows) items[v6.srTrim(r["Code"])] = v6.srTrim(r["id"]);
            }
            string[] cols = ContractColumns();
            string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
            using (MySqlTransaction tran = con.BeginTransaction())
            {
                using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + TABLE_CONTRACT + " WHERE TksIndex=@TksIndex", con, tran))
                {
                    cmd.Parameters.AddWithValue("@TksIndex", tksIndex);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "INSERT INTO " + TABLE_CONTRACT + " (" + string.Join(",", cols) + ") VALUES (" + string.Join(",", cols.Select(x => "@" + x)) + ")";
                    for (int i = 0; i < 2; i++)
                    {
                        for (int j = 0; j < dataSize[i]; j++)
                        {
                            K_KEIYAKUTEMPTYPE k = data[i, j];
                            string baseStr = i == 0 ? (v6.srTrim(k.baseIndexStr).Length > 0 ? k.baseIndexStr : v6.getINDEXKETA(tksIndex) + stamp + j.ToString("0000")) : "";
                            string refStr = i == 0 ? "" : k.refIndexStr ?? "";
                            string itemIndex;
                            items.TryGetValue(k.itemCode ?? "", out itemIndex);
                            object[] v = new object[] { tksIndex, tksCode, i == 0 ? baseStr : refStr + "-" + v6.getNumStr2(k.date1).PadLeft(8, '0') + "-" + j.ToString("0000"), baseStr, refStr,
                                itemIndex ?? "", k.itemCode, k.subCode, k.itemName, ((int)k.type).ToString(), ((int)k.mode).ToString(), k.date1, k.date2,
                                k.tanka.ToString(), k.stanka.ToString(), k.tankaChange ? "1" : "2", k.pCode, k.p.ToString() }
                                .Concat(Enumerable.Range(0, CONTRACTDSIZE).Select(x => (object)(x > 0 && k.pd != null && x - 1 < k.pd.Length ? k.pd[x - 1] : "")))
                                .Concat(new object[] { k.comment, db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow() }).ToArray();
                            cmd.Parameters.Clear();
                            for (int x = 0; x < cols.Length; x++) cmd.Parameters.AddWithValue("@" + cols[x], v[x] ?? "");
                            cmd.ExecuteNonQuery();
                        }
                    }
                }
                tran.Commit();
            }
        }

        // A stored row as an editable line (work buffer of takuhaiCalender).
        K_KEIYAKUTEMPTYPE contractLine(DBCONTRACT c)
        {
            string code = db.Item.GetCodeFromIndex(c.ItemIndex);
            if (code.Length == 0) code = c.ItemCode ?? "";
            K_KEIYAKUTEMPTYPE k = keiyakuData_Set(c.id, c.BaseIndexStr, c.RefIndexStr, v6.intValue(c.TankaChange) == 1, code, c.SubCode, c.ItemName, c.Date1, c.Date2,
                (KEIYAKUDATATYPE)v6.intValue(c.TypeStr), v6.decimalValue(c.Tanka), v6.decimalValue(c.STanka), c.PCode, v6.intValue(c.P),
                c.D == null ? null : c.D.Skip(1).ToArray(), (KEIYAKUDATAMODE)v6.intValue(c.Mode), -1, 0, 0, false, c.Comment, false, true, new K_KEIYAKUTEMPTYPE());
            k.indexStr = c.IndexStr;
            return k;
        }
        #endregion
    }
}

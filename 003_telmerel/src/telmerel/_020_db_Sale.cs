// 売上伝票（テーブル作成・データセット・取得・保存）
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Sales slips: header Sale and lines SaleSub (refid = Sale.id), laid out like Payment /
    /// PaymentSub: each line repeats the slip's Code, Date, TksCode, SaleClassCode and StaffCode, so
    /// the reports read the lines alone (GetSubList, ListSub).
    /// </summary>
    public class _020_db_Sale
    {
        _020_db db;
        _900_VB6Modules v6;

        private string TABLE1 = "Sale";
        private string TABLE2 = "SaleSub";
        static readonly string[] HEAD = { "Code", "Date", "HaccyuDate", "TksCode", "SaleClassCode", "StaffCode", "Genkin", "Delivery", "Memo2", "PrintOut", "CODEINDEX", "ADDCL", "ADDTIME", "EDITCL", "EDITTIME" };
        static readonly string[] LINE = { "Code", "Date", "TksCode", "SaleClassCode", "StaffCode", "ItemCode", "ItemName", "Unit", "TaxMode", "Tanka", "Suryo", "Kingaku", "C", "I", "SenpoItemCode", "SenpoUriTanka", "SenpoUriKingaku" };

        public _020_db_Sale(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
        }

        /// <summary>
        /// Genkin 1 現金 / 2 掛売, PrintOut 1 = print the delivery slip (_017_PrintNHS).
        /// </summary>
        public class DATA
        {
            public int id;
            public string Code, Date, HaccyuDate, TksCode, SaleClassCode, StaffCode, Genkin, Delivery, Memo2, PrintOut;
            public string ADDCL, ADDTIME, EDITCL, EDITTIME;
            public List<DATASUB> sub;
        }

        /// <summary>
        /// TaxMode as Item.Tax (1/2 rate 1/2 added, 3/4 contained); C = cases, I = pieces per case.
        /// </summary>
        public class DATASUB
        {
            public int id, refid;
            public string Code, Date, TksCode, SaleClassCode, StaffCode, ItemCode, ItemName, Unit, TaxMode, Tanka, Suryo, Kingaku, C, I;
            public string SenpoItemCode, SenpoUriTanka, SenpoUriKingaku;
        }

        /// <summary>
        /// Positions as the legacy import passes k_UriageIndex (_020_Mdb_V3.SaleImport). Its comments
        /// name the columns of an older layout; kept are those the program reads: the two unnamed
        /// texts are the order date and the remark, DenPrn the print flag, HrKubun (払区分) 現金/掛売.
        /// The other legacy flags have no reader and are not stored.
        /// </summary>
        public DATA Set(int id, string Code, string Date, string TksCode, string SaleClassCode, string StaffCode, string OroshiCode, string BillingItemCode,
            string YosPrintIndex, string SyohinComment, string Hon, string Basya, string Toku, int Saihakko, string HaccyuDate, string Memo2,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME, int DenFlag, int PrintOut, string InputDate, string InputTime, string Genkin, string AutoTe,
            int JigyojoFlag, string JigyojoCode, List<DATASUB> sub)
        {
            return new DATA
            {
                id = id, Code = Code, Date = Date, HaccyuDate = HaccyuDate, TksCode = TksCode, SaleClassCode = SaleClassCode, StaffCode = StaffCode,
                Genkin = Genkin, Delivery = "", Memo2 = Memo2, PrintOut = PrintOut.ToString(),
                ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME, sub = sub
            };
        }

        /// <summary>
        /// Positions as the legacy import passes k_UriageData: 7 item, 8 name, 10 unit name ("本"),
        /// 11 tax mode, 12 price, 13 amount, 15/16 cases / pieces, 17/18 customer's price / amount,
        /// 19 customer's item code (the legacy C), 20 quantity (the legacy I, as in KansanData).
        /// Flags, memo and bottle columns have no reader and are not stored.
        /// </summary>
        public DATASUB SetSub(int id, int refid, string IndexStr, string RefIndexStr, string DataType, string NoukinCode, string NoukinDate, string ItemCode, string ItemName,
            string SaleClassCode, string Unit, string TaxMode, string Tanka, string Kingaku, string Memo, string C, string I, string SenpoUriTanka, string SenpoUriKingaku,
            string SenpoItemCode, string Suryo, string p21, string SFlag, string ZFlag, string MFlag, string KFlag, string IkiFlag, int MitoriCode, string p28, string p29,
            string p30, string p31, string p32, string p33, string p34, string bottleflag, string bottlename, string bottleindex, string bottleflag2, string bottlename2,
            string bottleindex2, int p41, string p42, string p43)
        {
            return new DATASUB
            {
                id = id, refid = refid, Code = "", Date = "", TksCode = "", SaleClassCode = SaleClassCode, StaffCode = "", ItemCode = ItemCode, ItemName = ItemName,
                Unit = Unit, TaxMode = TaxMode, Tanka = Tanka, Suryo = Suryo, Kingaku = Kingaku, C = C, I = I,
                SenpoItemCode = SenpoItemCode, SenpoUriTanka = SenpoUriTanka, SenpoUriKingaku = SenpoUriKingaku
            };
        }

        static T Read<T>(DataRow r, _900_VB6Modules v6) where T : new()
        {
            T d = new T();
            foreach (var f in typeof(T).GetFields().Where(x => r.Table.Columns.Contains(x.Name)))
            {
                f.SetValue(d, f.FieldType == typeof(int) ? (object)v6.intValue(r[f.Name]) : f.FieldType == typeof(string) ? v6.srTrim(r[f.Name]) : null);
            }
            return d;
        }

        string[] HeadValues(DATA d)
        {
            return new[] { d.Code, d.Date, d.HaccyuDate, d.TksCode, d.SaleClassCode, d.StaffCode, d.Genkin, d.Delivery, d.Memo2, d.PrintOut, v6.getINDEXKETA(d.Code), d.ADDCL, d.ADDTIME, d.EDITCL, d.EDITTIME };
        }

        string[] LineValues(DATA d, DATASUB s)
        {
            return new[] { d.Code, d.Date, d.TksCode, d.SaleClassCode, d.StaffCode, s.ItemCode, s.ItemName, s.Unit, s.TaxMode, s.Tanka, s.Suryo, s.Kingaku, s.C, s.I, s.SenpoItemCode, s.SenpoUriTanka, s.SenpoUriKingaku };
        }

        static string Column(string c)
        {
            return c + " varchar(" + (c.EndsWith("Name") || c == "Delivery" || c == "Memo2" ? 100 : c.EndsWith("TIME") ? 30 : 20) + ")";
        }

        //-------------------------------------------
        // テーブル作成
        //-------------------------------------------
        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE1 + " (id int AUTO_INCREMENT," + string.Join(",", HEAD.Select(Column)) + ",PRIMARY KEY(id));"
                + "CREATE TABLE IF NOT EXISTS " + TABLE2 + " (id int AUTO_INCREMENT,refid int," + string.Join(",", LINE.Select(Column)) + ",PRIMARY KEY(id),KEY(refid),KEY(Date));";
        }

        /// <summary>
        /// A database made before these tables existed gets them here (_020_db.Create runs Alter on every start).
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }

        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE1 + ";TRUNCATE TABLE " + TABLE2 + ";", con);
        }

        /// <summary>
        /// INSERT of the slip header with its own id (the legacy import numbers the slips itself).
        /// </summary>
        public string AddQuery(DATA d)
        {
            return "INSERT INTO " + TABLE1 + " (id," + string.Join(",", HEAD) + ") VALUES (" + d.id + ",'" + string.Join("','", HeadValues(d).Select(x => v6.sqlDD(x))) + "');";
        }

        public string PutSubQuery(int id, DATA d)
        {
            return string.Concat(d.sub.Select(s => "INSERT INTO " + TABLE2 + " (id,refid," + string.Join(",", LINE) + ") VALUES (0," + id + ",'"
                + string.Join("','", LineValues(d, s).Select(x => v6.sqlDD(x))) + "');"));
        }

        //-------------------------------------------
        // データ取得
        //-------------------------------------------
        /// <summary>
        /// The slip with its lines; null when there is no such slip.
        /// </summary>
        public DATA GetSub(int id, MySqlConnection con)
        {
            using (DataTable h = new DataTable())
            using (DataTable l = new DataTable())
            {
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE1 + " WHERE id=@id", con))
                {
                    da.SelectCommand.Parameters.AddWithValue("@id", id);
                    da.Fill(h);
                }
                if (h.Rows.Count == 0) return null;
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE2 + " WHERE refid=@id ORDER BY id", con))
                {
                    da.SelectCommand.Parameters.AddWithValue("@id", id);
                    da.Fill(l);
                }
                DATA d = Read<DATA>(h.Rows[0], v6);
                d.sub = l.Rows.Cast<DataRow>().Select(r => Read<DATASUB>(r, v6)).ToList();
                return d;
            }
        }

        public List<DATASUB> GetSubList(MySqlConnection con)
        {
            return ListSub("", "", "", con);
        }

        public List<DATASUB> GetSubList(string date1, string date2, MySqlConnection con)
        {
            return ListSub("", date1, date2, con);
        }

        /// <summary>
        /// Lines of the customer dated date1..date2 in date order; an empty value drops that condition.
        /// </summary>
        public List<DATASUB> ListSub(string tksCode, string date1, string date2, MySqlConnection con)
        {
            string w = "";
            if (v6.srTrim(tksCode).Length > 0) w = v6.sqlAND(w) + "TksCode=@tks";
            if (v6.srTrim(date1).Length > 0) w = v6.sqlAND(w) + "Date>=@date1";
            if (v6.srTrim(date2).Length > 0) w = v6.sqlAND(w) + "Date<=@date2";
            using (DataTable t = new DataTable())
            using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE2 + (w.Length > 0 ? " WHERE " + w : "") + " ORDER BY Date,refid,id", con))
            {
                da.SelectCommand.Parameters.AddWithValue("@tks", v6.srTrim(tksCode));
                da.SelectCommand.Parameters.AddWithValue("@date1", v6.srTrim(date1));
                da.SelectCommand.Parameters.AddWithValue("@date2", v6.srTrim(date2));
                da.Fill(t);
                return t.Rows.Cast<DataRow>().Select(r => Read<DATASUB>(r, v6)).ToList();
            }
        }

        public DATA Get(int id, IWin32Window f)
        {
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("取得中･･･", null, (object o, MySqlConnection con) => GetSub(id, con), f);
            return r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK ? (DATA)r.Obj : null;
        }

        //-------------------------------------------
        // 新規・保存
        //-------------------------------------------
        /// <summary>
        /// Blank slip of the customer; the code is issued when it is stored.
        /// </summary>
        public DATA Init(string date, string tks)
        {
            string now = v6.timeNow(), cl = db.ClientNo.ToString();
            return new DATA
            {
                Code = "", Date = date, HaccyuDate = date, TksCode = tks, SaleClassCode = db.SaleClass.List().FirstOrDefault(x => x.Default == "1")?.Code ?? "",
                StaffCode = "", Genkin = "2", Delivery = "", Memo2 = "", PrintOut = "1", ADDCL = cl, ADDTIME = now, EDITCL = cl, EDITTIME = now, sub = new List<DATASUB>()
            };
        }

        string NewCode(MySqlConnection con)
        {
            using (MySqlCommand cmd = new MySqlCommand("SELECT max(CODEINDEX) FROM " + TABLE1, con))
            {
                return (v6.intValue(cmd.ExecuteScalar()) + 1).ToString();
            }
        }

        /// <summary>
        /// Stores a new slip (id 0; an empty code gets the next one) or rewrites a stored one with its
        /// lines; returns the slip as stored, or null when it could not be written.
        /// </summary>
        public DATA Put(DATA d, IWin32Window f)
        {
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("登録中･･･", d, PutSub, f);
            return r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK ? (DATA)r.Obj : null;
        }

        public object PutSub(object obj, MySqlConnection con)
        {
            DATA d = (DATA)obj;
            int id0 = d.id;
            string code0 = d.Code;
            try
            {
                PutSlip(d, con);
            }
            catch (Exception)
            {
                d.id = id0;
                d.Code = code0;
                throw;
            }
            return GetSub(d.id, con);
        }

        void PutSlip(DATA d, MySqlConnection con)
        {
            using (MySqlTransaction tr = con.BeginTransaction())
            {
                if (d.id == 0)
                {
                    if (v6.srTrim(d.Code).Length == 0) d.Code = NewCode(con);
                    d.id = (int)Exec("INSERT INTO " + TABLE1 + " (" + string.Join(",", HEAD) + ") VALUES (@" + string.Join(",@", HEAD) + ")", HEAD, HeadValues(d), d.id, con, tr);
                }
                else
                {
                    Exec("UPDATE " + TABLE1 + " SET " + string.Join(",", HEAD.Select(c => c + "=@" + c)) + " WHERE id=@id", HEAD, HeadValues(d), d.id, con, tr);
                    Exec("DELETE FROM " + TABLE2 + " WHERE refid=@id", new string[0], new string[0], d.id, con, tr);
                }
                foreach (DATASUB s in d.sub)
                {
                    Exec("INSERT INTO " + TABLE2 + " (refid," + string.Join(",", LINE) + ") VALUES (@id,@" + string.Join(",@", LINE) + ")", LINE, LineValues(d, s), d.id, con, tr);
                }
                tr.Commit();
            }
        }

        static long Exec(string sql, string[] cols, string[] vals, int id, MySqlConnection con, MySqlTransaction tr)
        {
            using (MySqlCommand cmd = new MySqlCommand(sql, con, tr))
            {
                cmd.Parameters.AddWithValue("@id", id);
                for (int i = 0; i < cols.Length; i++) cmd.Parameters.AddWithValue("@" + cols[i], vals[i] ?? "");
                cmd.ExecuteNonQuery();
                return cmd.LastInsertedId;
            }
        }
    }
}

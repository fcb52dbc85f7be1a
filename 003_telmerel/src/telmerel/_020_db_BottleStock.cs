// 得意先ごとのボトル在庫
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Bottles left at each customer. Only Create/RemoveAll/GetAllTks are called (the route sheet
    /// keeps the list), so the row is the plainest: customer, bottle, count.
    /// </summary>
    public class _020_db_BottleStock
    {
        public const string TABLE = "BottleStock";
        _020_db db;
        _900VB6LIKEMODULES._900_VB6Modules v6;
        /// <summary>
        /// Keeps the shared database object for its MySql helper, and the VB6-style helpers that
        /// trim and convert the column values.
        /// </summary>
        public _020_db_BottleStock(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public class DATA
        {
            public int id { get; set; }
            public string TksCode { get; set; }
            public string BottleCode { get; set; }
            public string Suryo { get; set; }
        }

        /// <summary>
        /// Every column, the count Suryo included, is varchar(255), so counts come back as text; IF
        /// NOT EXISTS makes repeated calls harmless.
        /// </summary>
        public void Create(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT,TksCode varchar(255),BottleCode varchar(255),Suryo varchar(255),ADDCL varchar(255),ADDTIME varchar(255),EDITCL varchar(255),EDITTIME varchar(255),PRIMARY KEY(id));", con);
        }

        /// <summary>
        /// TRUNCATE removes every customer's rows at once, not only one customer's.
        /// </summary>
        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE + ";", con);
        }

        /// <summary>
        /// Every customer's bottle rows (empty list when the read fails).
        /// </summary>
        public List<DATA> GetAllTks(IWin32Window f)
        {
            // Runs GetAllTksSub through the MySql helper with a progress caption, a null argument
            // and f as owner.
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("取得中･･･", null, GetAllTksSub, f);
            // Any status but OK, or a null result object, yields a new empty list, so callers
            // never get null.
            return r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK && r.Obj != null ? (List<DATA>)r.Obj : new List<DATA>();
        }

        public object GetAllTksSub(object obj, MySqlConnection con)
        {
            List<DATA> l = new List<DATA>();
            using (DataTable dt = new DataTable())
            {
                // Sorting by customer, then bottle, keeps each customer's rows together.
                using (MySqlDataAdapter adt = new MySqlDataAdapter("SELECT * FROM " + TABLE + " ORDER BY TksCode,BottleCode", con))
                {
                    adt.Fill(dt);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    // The audit columns are not read, since DATA has no fields for them.
                    l.Add(new DATA { id = v6.intValue(dr["id"]), TksCode = v6.srTrim(dr["TksCode"]), BottleCode = v6.srTrim(dr["BottleCode"]), Suryo = v6.srTrim(dr["Suryo"]) });
                }
            }
            return l;
        }
    }
}

using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using telmerel;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;

namespace AppTests
{
    // The program's database object on a fresh test database (QDELI00000090 on the local MariaDB,
    // or the number in TESTDB_ID for runs beside another),
    // opened and created the way the start does it.
    public static class TestDb
    {
        public const string Server = "127.0.0.1", User = "licenseuser", Password = "DB_PASSWORD_PLACEHOLDER";
        static _020_db db;
        public static readonly int Id = int.TryParse(System.Environment.GetEnvironmentVariable("TESTDB_ID"), out int i) ? i : 90;
        public static readonly string Name = "QDELI" + Id.ToString("00000000");

        public static _020_db Db
        {
            get
            {
                if (db == null)
                {
                    Sql("DROP DATABASE IF EXISTS " + Name);
                    db = _020_db.Instance();
                    db.Open(new _001_License.DATA { mysqlip = Server, mysqlaccount = User, mysqlpassword = Password, mysqlconnectid = Id });
                    db.Create();
                    db.AutoSyncSub();
                }
                return db;
            }
        }

        // Runs SQL on the test server (no database selected unless the text names one; values as @0, @1 …); the first value it reads.
        public static string Sql(string sql, params object[] values)
        {
            using (var con = new MySqlConnection("Server=" + Server + ";Uid=" + User + ";Pwd=" + Password + ";SslMode=None;CharSet=utf8;"))
            {
                con.Open();
                var cmd = new MySqlCommand(sql, con);
                for (int i = 0; i < values.Length; i++) cmd.Parameters.AddWithValue("@" + i, values[i]);
                return System.Convert.ToString(cmd.ExecuteScalar());
            }
        }

        // Runs SQL in the test database, then re-reads the cached tables.
        public static void Seed(string sql)
        {
            Sql("USE " + Name + "; " + sql);
            Db.AutoSyncSub();
        }

        // Back on the test database, after a test opened another one.
        public static void Reopen()
        {
            Db.Open(new _001_License.DATA { mysqlip = Server, mysqlaccount = User, mysqlpassword = Password, mysqlconnectid = Id });
            Db.AutoSyncSub();
        }

        // The first course slot of the delivery (配達) kind.
        public static int DeliverySlot() => Enumerable.Range(0, 8).First(i => Db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.HAITATSU);
    }

    // Contracts stored through _008_Calc.keiyakuData_save, and the delivery calendar _008_Calc.takuhaiCalender makes of them.
    public static class Contracts
    {
        public static readonly string[] MonThu = { "", "1", "", "", "1", "", "" };

        // qty on every day of the week
        public static string[] Daily(string qty) => Enumerable.Repeat(qty, 7).ToArray();

        // A base line (key: its baseIndexStr) of pattern p with the quantities pd (Sunday first), or with refKey a change line of that base.
        public static K Line(string item, string d1, string d2, decimal tanka, int p, string[] pd, string key = "", string refKey = "",
            _008_Calc.KEIYAKUDATATYPE type = _008_Calc.KEIYAKUDATATYPE.DELIVERY_BASE, bool tankaChange = false, string itemName = "") =>
            TestDb.Db.Calc.keiyakuData_Set(0, key, refKey, tankaChange, item, "", itemName, d1, d2, type, tanka, 0, "", p, pd,
                _008_Calc.KEIYAKUDATAMODE.BASE, -1, 0, 0, false, "", false, true, new K());

        // The customer's whole contract: its base lines and change lines.
        public static void Save(string tks, params K[] lines)
        {
            var data = new K[2, 10];
            int[] size = new int[2];
            foreach (K l in lines)
            {
                int r = l.refIndexStr.Length > 0 ? 1 : 0;
                data[r, size[r]++] = l;
            }
            using (var con = TestDb.Db.MySql.Connect()) TestDb.Db.Calc.keiyakuData_save(tks, data, size, con);
        }

        // A weekly contract of item from start: Monday and Thursday 1 each at 500 yen.
        public static void Weekly(string tks, string item, string start) => Save(tks, Line(item, start, "", 500, 1, MonThu, itemName: "テスト弁当"));

        // The customer's delivery lines from d1 to d2 (sales: the sales lines to count, null = those stored).
        public static List<_008_Calc.K_KEIYAKUSDATATYPE> Calendar(string tks, string d1, string d2, List<_020_db_Sale.DATASUB> sales = null)
        {
            K[,] work = null;
            int[] size = null;
            _008_Calc.K_KEIYAKUSDATATYPE[] m = null;
            _020_db db = TestDb.Db;
            using (var con = db.MySql.Connect())
            {
                int n = db.Calc.takuhaiCalender(tks, d1, d2, false, ref work, ref size, ref m, db.Point.getConditions(), null, sales, null, con);
                return m.Take(n).ToList();
            }
        }
    }
}

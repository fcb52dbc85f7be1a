using MySql.Data.MySqlClient;
using telmerel;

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

        // Runs SQL on the test server (no database selected unless the text names one).
        public static void Sql(string sql)
        {
            using (var con = new MySqlConnection("Server=" + Server + ";Uid=" + User + ";Pwd=" + Password + ";SslMode=None;CharSet=utf8;"))
            {
                con.Open();
                new MySqlCommand(sql, con).ExecuteNonQuery();
            }
        }

        // Runs SQL in the test database, then re-reads the cached tables.
        public static void Seed(string sql)
        {
            Sql("USE " + Name + "; " + sql);
            Db.AutoSyncSub();
        }
    }
}

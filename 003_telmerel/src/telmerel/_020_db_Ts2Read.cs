// 操作履歴 (ハンディターミナルの読取データ)
using System.Linq;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public class _020_db_Ts2Read
    {
        public const string TABLE = "Ts2Read";
        // the columns of the legacy table Data (_020_Mdb_V3.Ts2ReadImport), in Set's order; ext1/ext2 are the two the
        // conversion writes empty
        static readonly string[] COLUMNS = { "Index1", "Index2", "Index3", "E", "UIndex", "UCallIndex", "NIndex", "NCallIndex",
            "datetime", "date", "devicename", "action1", "action1name", "action2", "action2name", "action3", "action3name",
            "staffcode", "staffname", "tkscode", "tksname", "coursecode", "coursename", "ext1", "ext2", "barcode",
            "itemcode", "itemname", "suryo", "tanka", "kingaku", "bottleheader", "bottlenumber", "bikou1", "bikou2",
            "f01", "f02", "f03", "f04", "f05", "f06", "f07", "f08", "f09", "f10" };
        _020_db db;
        _900_VB6Modules v6;

        /// <summary>
        /// One history row: the values of COLUMNS in order.
        /// </summary>
        public class DATA
        {
            /// <summary>
            /// AddQuery writes this value as given into the id column, rather than leaving it to
            /// AUTO_INCREMENT.
            /// </summary>
            public int id;
            public string[] v;
        }

        public _020_db_Ts2Read(_020_db _db)
        {
            db = _db;
            // Kept for sqlDD, which AddQuery applies to every value.
            v6 = _db.v6;
        }

        public string CreateQuery()
        {
            // Each of the 45 names becomes a backquoted varchar(100) column followed by a comma,
            // such as "`date` varchar(100),", so the PRIMARY KEY clause closes the list. The
            // backquotes keep names like date and datetime from being read as types.
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," + string.Concat(COLUMNS.Select(c => "`" + c + "` varchar(100),")) + "PRIMARY KEY(id));";
        }

        public void Create(MySqlConnection con)
        {
            // IF NOT EXISTS means a repeated call leaves an existing table and its rows alone.
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }

        public void RemoveAll(MySqlConnection con)
        {
            // Unlike a plain DELETE, TRUNCATE removes every row and also restarts the
            // AUTO_INCREMENT counter.
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE + ";", con);
        }

        /// <summary>
        /// Values go into v in exactly the order of COLUMNS, and AddQuery pairs them by position. A
        /// column that is added or moved must therefore change COLUMNS, this parameter list and the
        /// array together.
        /// </summary>
        public DATA Set(int id, string Index1, string Index2, string Index3, string E, string UIndex, string UCallIndex, string NIndex, string NCallIndex,
            string datetime, string date, string devicename, string action1, string action1name, string action2, string action2name, string action3, string action3name,
            string staffcode, string staffname, string tkscode, string tksname, string coursecode, string coursename, string ext1, string ext2, string barcode,
            string itemcode, string itemname, string suryo, string tanka, string kingaku, string bottleheader, string bottlenumber, string bikou1, string bikou2,
            string f01, string f02, string f03, string f04, string f05, string f06, string f07, string f08, string f09, string f10)
        {
            return new DATA
            {
                id = id,
                v = new[] { Index1, Index2, Index3, E, UIndex, UCallIndex, NIndex, NCallIndex, datetime, date, devicename, action1, action1name,
                    action2, action2name, action3, action3name, staffcode, staffname, tkscode, tksname, coursecode, coursename, ext1, ext2, barcode,
                    itemcode, itemname, suryo, tanka, kingaku, bottleheader, bottlenumber, bikou1, bikou2, f01, f02, f03, f04, f05, f06, f07, f08, f09, f10 }
            };
        }

        /// <summary>
        /// Literal INSERT for the conversion's batches (the caller concatenates the text).
        /// </summary>
        public string AddQuery(DATA d)
        {
            // The id goes in unquoted, and every value of v is passed through v6.sqlDD and wrapped
            // in single quotes. v must hold 45 entries, or MySQL rejects the column count. The
            // trailing semicolon lets callers join several statements into one batch.
            return "INSERT INTO " + TABLE + " (id," + string.Join(",", COLUMNS.Select(c => "`" + c + "`")) + ") VALUES (" + d.id.ToString() + "," +
                string.Join(",", d.v.Select(x => "'" + v6.sqlDD(x) + "'")) + ");";
        }
    }
}

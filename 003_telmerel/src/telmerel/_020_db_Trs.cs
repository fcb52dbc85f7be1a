// Trs
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_Trs
    {
        public const string TABLE = "Trs";
        _020_db db;

        public _020_db_Trs(_020_db _db)
        {
            db = _db;
        }

        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }

        /// <summary>
        /// A database made before this table existed gets it here (_020_db.Create runs Alter on every start).
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }

        // nothing reads these rows, so AutoSync has nothing to keep
        public void Sync(MySqlConnection con) { }

        // 初期データなし (nothing to seed)
        public void Initialize(MySqlConnection con) { }
    }
}

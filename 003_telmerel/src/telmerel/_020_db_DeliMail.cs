// 配達メール
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Ensures the DeliMail table exists, with only an id and the audit stamp columns. This class
    /// keeps no rows in memory.
    /// </summary>
    public class _020_db_DeliMail
    {
        public const string TABLE = "DeliMail";
        _020_db db;

        public _020_db_DeliMail(_020_db _db)
        {
            db = _db;
        }

        public void Create(MySqlConnection con)
        {
            // Runs directly on the given connection. IF NOT EXISTS lets it run again on a database
            // that already has the table.
            db.MySql.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));", con);
        }

        // nothing reads these rows, so AutoSync has nothing to keep
        public void Sync(MySqlConnection con) { }
    }
}

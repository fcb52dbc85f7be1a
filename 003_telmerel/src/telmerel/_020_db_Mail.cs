// メール
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_Mail
    {
        public const string TABLE = "Mail";
        _020_db db;

        public _020_db_Mail(_020_db _db)
        {
            db = _db;
        }

        /// <summary>
        /// The table is not in _020_db.Create's batch, so this (run on every start) makes it when missing.
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));", con);
        }
    }
}

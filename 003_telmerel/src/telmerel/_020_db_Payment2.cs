// 入金伝票2
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Only its table is made (_020_db.Create); nothing in the program reads or writes it.
    /// </summary>
    public class _020_db_Payment2
    {
        _020_db db;
        private string TABLE1 = "Payment2";

        public _020_db_Payment2(_020_db _db)
        {
            db = _db;
        }

        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE1 + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }
    }
}

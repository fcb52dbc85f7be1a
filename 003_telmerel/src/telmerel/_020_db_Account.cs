// Webアカウント
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_Account
    {
        /// <summary>
        /// Level of the logged-in web account (_020_db.WebAccountLevel, kept as its number; 0 = PUBLIC).
        /// </summary>
        public enum ACCOUNTLEVEL { PUBLIC }

        public const string TABLE = "Account";

        public _020_db_Account(_020_db _db) { }

        /// <summary>
        /// One row per web account, the fields the login keeps (_020_db.LoginGet/LoginPut) but the password.
        /// </summary>
        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT,account varchar(50),name varchar(50),level int,clientno int," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }

        // nothing reads these rows, so AutoSync has nothing to keep
        public void Sync(MySqlConnection con) { }

        // アカウントはWebログインで決まる: no default account is seeded
        public void Initialize(MySqlConnection con) { }
    }
}

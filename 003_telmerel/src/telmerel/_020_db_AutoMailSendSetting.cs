// 自動メール送信設定
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_AutoMailSendSetting
    {
        public const string TABLE = "AutoMailSendSetting";

        public _020_db_AutoMailSendSetting(_020_db _db) { }

        /// <summary>
        /// The table holds only the id key and the adding/editing client and time columns; IF NOT
        /// EXISTS lets this query run again on an existing database.
        /// </summary>
        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }

        // nothing reads these rows, so AutoSync has nothing to keep
        public void Sync(MySqlConnection con) { }
    }
}

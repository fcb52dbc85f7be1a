// 自動メール送信設定
using System.Data;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_AutoMailSendSetting
    {
        public const string TABLE = "AutoMailSendSetting";
        _020_db db;
        DataTable data = new DataTable();

        public _020_db_AutoMailSendSetting(_020_db _db)
        {
            db = _db;
        }

        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }

        public void Sync(MySqlConnection con)
        {
            DataTable dt = new DataTable();
            using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE, con)) da.Fill(dt);
            data = dt;
        }
    }
}

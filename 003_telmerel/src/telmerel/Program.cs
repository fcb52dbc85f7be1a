using System;
using System.Windows.Forms;

namespace telmerel
{
    public static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            _020_db db = _020_db.Instance();
            if (Start(db))
            {
                Application.Run(new wndMain(db));
            }
        }

        /// <summary>
        /// 起動: machine id → licence server (this machine's LICENSE row, made on first start) → its database →
        /// tables created / upgraded. A failure shows a message and the program ends.
        /// </summary>
        public static bool Start(_020_db db)
        {
            string ssid = db.License.GetSerialNumber();
            _001_License.DATA lic = db.License.Open() ? db.License.CheckLicense(ssid) : null;
            if (lic == null)
            {
                db.v6.sxMsgBoxCritical("ライセンスサーバーに接続できませんでした\r\n(ネットワークの接続を確認してください)", "起動");
                return false;
            }
            if (!db.Open(lic))
            {
                db.v6.sxMsgBoxCritical("データベースに接続できませんでした", "起動");
                return false;
            }
            if (!db.Create())
            {
                db.v6.sxMsgBoxCritical("データベースの作成に失敗しました", "起動");
                return false;
            }
            return true;
        }
    }
}

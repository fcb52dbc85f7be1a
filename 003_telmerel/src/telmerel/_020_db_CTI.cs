// CTI 着信履歴
using System;
using System.Data;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public class _020_db_CTI
    {
        public const string TABLE = "CTI";
        _020_db db;
        _900_VB6Modules v6;

        public _020_db_CTI(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT,IndexStr varchar(30),tel varchar(50),code varchar(10),msg varchar(250)," +
                "popuped varchar(2),flag varchar(2),ADDCL varchar(10),ADDTIME varchar(30),PRIMARY KEY(id));";
        }

        /// <summary>
        /// Logs one incoming call (_090_tcpservice): msg = the received line, tel = caller number, code = customer
        /// code, "P" (number withheld) or "不明" (no customer has it), time = yyyyMMddHHmmss + line number
        /// (IndexStr). The caller writes once per matching tel/fax/mobile number, so a call is kept once per code.
        /// The open call window is refreshed (db.InvalidateCtiWindow; the caller opens it before writing). With
        /// CTI\TKSPOPUP = 1 a customer's call opens its contract window (db.PopupContructWindow) and is marked popuped.
        /// </summary>
        public void CTIWrite(string msg, string tel, string code, string time)
        {
            bool popup = db.PopupContructWindow != null && v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\CTI", "TKSPOPUP")) == 1 && db.Tks.EnabledCheck(code);
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                using (MySqlCommand cmd = new MySqlCommand("INSERT INTO " + TABLE + " (IndexStr,tel,code,msg,popuped,flag,ADDCL,ADDTIME) " +
                    "SELECT @IndexStr,@tel,@code,@msg,@popuped,'2',@ADDCL,@ADDTIME FROM DUAL " +
                    "WHERE NOT EXISTS (SELECT id FROM " + TABLE + " WHERE IndexStr=@IndexStr AND code=@code)", con))
                {
                    cmd.Parameters.AddWithValue("@IndexStr", time);
                    cmd.Parameters.AddWithValue("@tel", tel);
                    cmd.Parameters.AddWithValue("@code", code);
                    cmd.Parameters.AddWithValue("@msg", v6.leftStr(msg.Replace("\r\n", ""), 250));
                    cmd.Parameters.AddWithValue("@popuped", popup ? "1" : "2");
                    cmd.Parameters.AddWithValue("@ADDCL", db.ClientNo.ToString());
                    cmd.Parameters.AddWithValue("@ADDTIME", v6.timeNow());
                    if (cmd.ExecuteNonQuery() == 0) return;
                }
            }
            catch (Exception)
            {
                return;
            }
            db.InvalidateCtiWindow?.Invoke();
            if (popup) db.PopupContructWindow(code);
        }

        // readers for _570_CTIMODULES.wndCTI's delegates (getData, getID, getTIME, getTEL, getCODE, getNAME, getPOPUPED, getFLAG)

        /// <summary>
        /// The call log, newest first; dt again when the database cannot be read.
        /// </summary>
        public DataTable GetData(DataTable dt)
        {
            try
            {
                DataTable t = new DataTable();
                using (MySqlConnection con = db.MySql.Connect())
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE + " ORDER BY IndexStr DESC,id", con))
                {
                    da.Fill(t);
                }
                return t;
            }
            catch (Exception)
            {
                return dt;
            }
        }

        public string GetID(int index, DataTable dt) { return v6.srTrim(dt.Rows[index]["IndexStr"]); }

        /// <summary>
        /// "yyyy/MM/dd HH:mm" of the call.
        /// </summary>
        public string GetTime(int index, DataTable dt)
        {
            string s = GetID(index, dt);
            return s.Length < 12 ? s : s.Substring(0, 4) + "/" + s.Substring(4, 2) + "/" + s.Substring(6, 2) + " " + s.Substring(8, 2) + ":" + s.Substring(10, 2);
        }

        public string GetTel(int index, DataTable dt) { return v6.srTrim(dt.Rows[index]["tel"]); }
        public string GetCode(int index, DataTable dt) { return v6.srTrim(dt.Rows[index]["code"]); }
        public string GetName(int index, DataTable dt) { return db.Tks.GetName(GetCode(index, dt)); }
        public bool GetPopuped(int index, DataTable dt) { return v6.intValue(dt.Rows[index]["popuped"]) == 1; }
        public bool GetFlag(int index, DataTable dt) { return v6.intValue(dt.Rows[index]["flag"]) == 1; }
    }
}

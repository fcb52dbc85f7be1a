// データベースの自動バックアップ
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Backup of the application database as a SQL dump (DROP/CREATE TABLE + INSERT) that the mysql
    /// client can read back; written through MySql.Data, so no dump tool is needed.
    /// </summary>
    public class _002_BackUpDb
    {
        _020_db db;
        _900_VB6Modules v6;
        string server = "", user = "", password = "", dbName = "";

        public _002_BackUpDb(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public void SetDb(string server, string user, string password, string dbName)
        {
            this.server = server;
            this.user = user;
            this.password = password;
            this.dbName = dbName;
        }

        /// <summary>
        /// Called at every database open: when COMMON/BACKUP is 1 (Sys.Initialize's default) and
        /// BackUpPath is set, writes &lt;db&gt;_yyyyMMdd.sql there (one file a day; a later open the
        /// same day replaces it). Failures are ignored, so the open goes on.
        /// </summary>
        public void AutoBackUp()
        {
            try
            {
                if (v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "BACKUP")) != 1 || v6.srTrim(db.BackUpPath).Length == 0) return;
                v6.mkFolder(db.BackUpPath);
                BackUp(Path.Combine(db.BackUpPath, dbName + "_" + DateTime.Now.ToString("yyyyMMdd") + ".sql"));
            }
            catch (Exception)
            {
            }
        }

        void BackUp(string file)
        {
            string tmp = file + ".tmp";
            using (MySqlConnection con = new MySqlConnection(string.Format("Server={0};Database={1};Uid={2};Pwd={3};SslMode=Preferred;CharSet=UTF8;", server, dbName, user, password)))
            {
                con.Open();
                using (StreamWriter w = new StreamWriter(tmp, false, new UTF8Encoding(false)))
                {
                    w.WriteLine("SET NAMES utf8;");
                    w.WriteLine("SET FOREIGN_KEY_CHECKS=0;");
                    foreach (string t in db.MySql.TableList(con))
                    {
                        using (MySqlCommand cmd = new MySqlCommand("SHOW CREATE TABLE `" + t + "`", con))
                        using (MySqlDataReader r = cmd.ExecuteReader())
                        {
                            if (r.Read()) w.WriteLine("DROP TABLE IF EXISTS `" + t + "`;\n" + r.GetString(1) + ";");
                        }
                        using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM `" + t + "`", con))
                        using (MySqlDataReader r = cmd.ExecuteReader())
                        {
                            int n = 0;
                            while (r.Read())
                            {
                                StringBuilder sb = new StringBuilder(n % 100 == 0 ? "INSERT INTO `" + t + "` VALUES (" : ",(");
                                for (int i = 0; i < r.FieldCount; i++) sb.Append(i > 0 ? "," : "").Append(sqlValue(r.GetValue(i)));
                                w.Write(sb.Append(")").ToString());
                                if (++n % 100 == 0) w.WriteLine(";");
                            }
                            if (n % 100 != 0) w.WriteLine(";");
                        }
                    }
                }
            }
            if (File.Exists(file)) File.Delete(file);
            File.Move(tmp, file);
        }

        static string sqlValue(object o)
        {
            if (o == null || o is DBNull) return "NULL";
            if (o is string) return "'" + MySqlHelper.EscapeString((string)o) + "'";
            if (o is DateTime) return "'" + ((DateTime)o).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
            if (o is byte[]) return ((byte[])o).Length == 0 ? "''" : "0x" + BitConverter.ToString((byte[])o).Replace("-", "");
            if (o is bool) return (bool)o ? "1" : "0";
            if (o is IFormattable) return ((IFormattable)o).ToString(null, CultureInfo.InvariantCulture);
            return "'" + MySqlHelper.EscapeString(o.ToString()) + "'";
        }
    }
}

/*
 * Runs the MySql wrapper against a local MariaDB server. Connect either joins the named database
 * or stays at server level. Execute runs a procedure inside a wait window and hands back a WNDSQL
 * with Status, Message and Obj; the progress overload passes cancel, init and update callbacks.
 * Dispose drops the test database over a separate server-level connection, so each test starts
 * without it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using Xunit;
using _400_MySql;
using Db = _400_MySql.MySql;
using static AppTests.Ui;

namespace AppTests
{
    // Against the local MariaDB with the account of stubs/setup-mariadb.sh; the test database is dropped after each test.
    public class MySqlTests : IDisposable
    {
        const string DB = "QDELITEST";
        /// <summary>
        /// The wrapper under test is built from host, database, account, password and a null last
        /// argument.
        /// </summary>
        readonly Db my = new Db("localhost", DB, "licenseuser", "DB_PASSWORD_PLACEHOLDER", null);

        public void Dispose() { Server("DROP DATABASE IF EXISTS " + DB); }

        /// <summary>
        /// Opens a server-level connection without a database, runs one statement, and returns the
        /// first column of the first row, or null when no row comes back.
        /// </summary>
        static object Server(string sql)
        {
            using (var con = new MySqlConnection("Server=localhost;Uid=licenseuser;Pwd=DB_PASSWORD_PLACEHOLDER;"))
            {
                con.Open();
                return new MySqlCommand(sql, con).ExecuteScalar();
            }
        }

        /// <summary>
        /// SHOW DATABASES LIKE returns no row for a missing database, so Server yields null.
        /// </summary>
        static bool DbExists() { return Server("SHOW DATABASES LIKE '" + DB + "'") != null; }

        [Fact]
        public void Execute_RunsProcsInWaitWindowsOnTheCreatedDatabase()
        {
            // Connect without arguments lands in the named database, creating it on this fresh
            // run.
            using (var con = my.Connect()) Assert.Equal(DB, con.Database);

            // The second argument reaches the procedure as o, so the table gets three names; the
            // count the procedure returns comes back in Obj.
            Db.WNDSQL r = my.Execute("登録中･･･", "山田", (o, con) =>
            {
                new MySqlCommand("CREATE TABLE T (id INT AUTO_INCREMENT PRIMARY KEY, Name VARCHAR(20))", con).ExecuteNonQuery();
                foreach (string n in new[] { (string)o, "佐藤", "鈴木" })
                {
                    var c = new MySqlCommand("INSERT INTO T (Name) VALUES (@n)", con);
                    c.Parameters.AddWithValue("@n", n);
                    c.ExecuteNonQuery();
                }
                return Convert.ToInt32(new MySqlCommand("SELECT COUNT(*) FROM T", con).ExecuteScalar());
            }, null);
            Assert.Equal(Db.WNDSQLSTATUS.OK, r.Status);
            int count = r.Obj;
            Assert.Equal(3, count);

            int barAtEnd = -1;
            // init(3) sets the bar's maximum and each update advances it. DoEvents keeps the
            // window painting so its cancel button could be pressed.
            r = my.Execute("取得中･･･", null, new MySqlWndWithProgress.Proc((o, cancel, init, update, con) =>
            {
                var names = new List<string>();
                using (MySqlDataReader rd = new MySqlCommand("SELECT Name FROM T ORDER BY id", con).ExecuteReader())
                {
                    init(3);
                    while (rd.Read()) { names.Add(rd.GetString(0)); update(); Application.DoEvents(); if (cancel()) break; }
                }
                // Read inside the procedure, while the window still exists: three updates leave
                // the bar at 3.
                barAtEnd = ((ProgressBar)Application.OpenForms.OfType<MySqlWndWithProgress>().Single().Controls["progressBar1"]).Value;
                return names;
            }), null);
            Assert.Equal(Db.WNDSQLSTATUS.OK, r.Status);
            Assert.Equal(new[] { "山田", "佐藤", "鈴木" }, (List<string>)r.Obj);
            Assert.Equal(3, barAtEnd);
        }

        [Fact]
        public void Connect_CreatesTheDatabaseOnlyWhenAsked()
        {
            // false gives a connection with no database selected and must not create it.
            using (var con = my.Connect(false)) Assert.Equal("", con.Database);   // server-level connection
            Assert.False(DbExists());
            using (var con = my.Connect(true)) Assert.Equal(DB, con.Database);
            Assert.True(DbExists());
            // A wrong password gives null rather than an exception.
            Assert.Null(new Db("localhost", DB, "licenseuser", "wrong", null).Connect());
        }

        [Fact]
        public void Execute_ReportsErrorsAndCancel()
        {
            // The exception's message becomes Message, and Obj stays null.
            Db.WNDSQL r = my.Execute("取得中･･･", null, (o, con) => { throw new InvalidOperationException("失敗"); }, null);
            Assert.Equal(Db.WNDSQLSTATUS.ERROR, r.Status);
            Assert.Equal("失敗", r.Message);
            Assert.Null(r.Obj);
            Assert.False(my.ExecuteNonQuery("INSERT INTO NoSuchTable VALUES (1)"));

            r = new Db("localhost", DB, "licenseuser", "wrong", null).Execute("取得中･･･", null,
                (o, con) => new MySqlCommand("SELECT 1", con).ExecuteScalar(), null);
            Assert.Equal(Db.WNDSQLSTATUS.ERROR, r.Status);
            Assert.NotEqual("", r.Message);

            // 中止 makes ProcCancel true; the rows read so far come back with ABORT.
            r = Answer(() => my.Execute("取得中･･･", null, (o, cancel, init, update, con) =>
            {
                // Loops up to 20 seconds in 20 ms steps, counting passes. Answer clicks button1
                // meanwhile, the loop ends on cancel, and its count comes back with ABORT.
                int n = 0;
                for (DateTime end = DateTime.Now.AddSeconds(20); DateTime.Now < end; n++)
                {
                    Application.DoEvents();
                    if (cancel()) break;
                    System.Threading.Thread.Sleep(20);
                }
                return n;
            }, null), f => Click(f, "button1"));
            Assert.Equal(Db.WNDSQLSTATUS.ABORT, r.Status);
            Assert.True((int)r.Obj > 0);

            // No cancel button when the caller asks for none.
            bool visible = true;
            // The trailing false asks for a window without the cancel button.
            my.Execute("取得中･･･", null, (o, cancel, init, update, con) =>
            {
                visible = Application.OpenForms.OfType<MySqlWndWithProgress>().Single().Controls["button1"].Visible;
                return null;
            }, null, false);
            Assert.False(visible);

            // The error window (shown when no network is up) shows both lines and closes on OK.
            string shown = "";
            // The labels are sorted before joining, so their on-screen order does not matter.
            Answer(() => new _400_MySql.MySqlError("インターネットに接続できません。", "(ネットワークを確認してください)", new Point(20, 40)).ShowDialog(),
                f => { shown = string.Join("|", f.Controls.OfType<Label>().Select(l => l.Text).OrderBy(t => t)); Click(f, "button1"); });
            Assert.Equal("(ネットワークを確認してください)|インターネットに接続できません。", shown);
        }
    }
}

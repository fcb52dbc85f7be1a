/*
 * Wraps MySQL access for a WinForms program: opening connections (creating the database on first
 * use), running single commands inside a transaction, counting rows, listing tables and columns,
 * and raising the server packet limit. Connect returns a newly opened connection owned by the
 * caller, or null on failure. Overloads without a connection parameter open one through Connect,
 * pass it to the overload that takes a connection, and dispose it afterwards. Whether the database
 * has been created is remembered per instance in Initialized, so creation is retried on each
 * creating Connect until one succeeds. Long work runs inside the MySqlWnd or MySqlWndWithProgress
 * dialogs, which return a WNDSQL result, and most failures come back as false, -1, empty results,
 * null or a message string instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace _400_MySql
{
    /// <summary>
    /// Holds server settings and one creation flag per instance; each call opens its own connection
    /// unless the caller passes one in.
    /// </summary>
    public class MySql
    {
        /// <summary>
        /// Coarse category derived from the MySQL type text by ColumnsType; any type text it does
        /// not match stays UNKNOWN.
        /// </summary>
        public enum COLUMNTYPE
        {
          UNKNOWN,
          INT,
          BOOL,
          VARCHAR,
        }
        /// <summary>
        /// Outcome of a dialog-run operation; Execute starts from ERROR and keeps it when the
        /// dialog cannot be shown.
        /// </summary>
        public enum WNDSQLSTATUS
        {
            NONE,
            OK,
            ERROR,
            ABORT,
        }
        /// <summary>
        /// Result handed back by Execute; Obj is a dynamic payload whose shape depends on the
        /// procedure the dialog ran.
        /// </summary>
        public class WNDSQL
        {
            public WNDSQLSTATUS Status { get; set; }
            public string Message { get; set; }
            public dynamic Obj { get; set; }
        }
        /// <summary>
        /// One row of SHOW COLUMNS, parsed by Columns.
        /// </summary>
        public class COLUMNS
        {
          public string name { get; set; }
          public string typestring { get; set; }
          public COLUMNTYPE type { get; set; }
          /// <summary>
          /// Number inside the parentheses of the type text, e.g. 255 for "varchar(255)"; 0 when
          /// there are none or the text does not parse.
          /// </summary>
          public int bytecount { get; set; }
          /// <summary>
          /// True only when the Null field of SHOW COLUMNS is exactly "YES".
          /// </summary>
          public bool permissionnull { get; set; }
        }
        /// <summary>
        /// Assigned as CommandTimeout, and substituted for any timeout below 10000 in the timeout
        /// overloads.
        /// </summary>
        public const int DEFAULTTIMEOUT = 180000;
        /// <summary>
        /// Becomes true only after Create succeeds; nothing here resets it apart from the
        /// constructor.
        /// </summary>
        private bool Initialized = false;
        public string Server;
        public string DataBase;
        public string User;
        public string Password;
        public Image AjaxLoader;
        /// <summary>
        /// Close() acts only on this field; methods here that open their own connection hold it in
        /// a local of the same name, which the using block disposes.
        /// </summary>
        public MySqlConnection cn;
        #region "CONSTLUCTOR"
        /// <summary>
        /// Empty server settings and no loader image; the public fields must be filled in before
        /// Connect can reach a server.
        /// </summary>
        public MySql():this("","","","",null){}
        #endregion
        #region "PROCFUNC"
        /// <summary>
        /// Written only by ExecuteNonQuery(string, MySqlConnection): cleared on entry, then set to
        /// the exception message when the command fails.
        /// </summary>
        public string LatestErrorStrings = "";
        public delegate bool ProcCancel();
        public delegate void ProcPbInit(int max);
        public delegate void ProcPbUpdate();
        #endregion
        #region "CONSTLUCTOR"
        /// <summary>
        /// Only stores the settings; no connection is made until Connect.
        /// </summary>
        public MySql(string _server, string _database, string _user, string _password, Image _ajaxloader)
        {
            Server    = _server;
            DataBase  = _database;
            User      = _user;
            Password  = _password;
            AjaxLoader= _ajaxloader;
            Initialized = false;
        }
        #endregion
        #region "DB CREATE"
        /// <summary>
        /// Connects without a Database key, since the database may not exist yet, and runs CREATE
        /// DATABASE IF NOT EXISTS; returns true on the first attempt that completes.
        /// </summary>
        private bool Create(string server, string database, string user, string password)
        {
            bool rc = false;
            // Up to five attempts; an exception from Open or from the command moves straight to
            // the next attempt without a pause.
            for (int i = 0; i < 5; i++)
            {
                string connStr = string.Format("Server={0};Uid={1};Pwd={2};SslMode=Preferred;CharSet=UTF8;", server, user, password);
                try
                {
                    using (MySqlConnection sqlcon = new MySqlConnection(connStr))
                    {
                        try
                        {
                            sqlcon.Open();
                            using (MySqlCommand com = new MySqlCommand("CREATE DATABASE IF NOT EXISTS " + database + " DEFAULT CHARACTER SET utf8 COLLATE utf8_general_ci;", sqlcon))
                            {
                                com.ExecuteNonQuery();
                            }
                            sqlcon.Close();
                            rc = true;
                            // Stops retrying once the database exists.
                            break;
                        }
                        catch (Exception) { }
                    }
                }
                catch (Exception) { }
            }
            return rc;
        }
        #endregion
        #region "DB CONNECT"
        public MySqlConnection Connect()
        {
            // Uses the stored settings and asks for the database to be created if this instance
            // has not done so yet.
            return Connect(Server, DataBase, User, Password,true);
        }
        public MySqlConnection Connect(bool createdb)
        {
            // With false, the creation step is skipped and, before any creation succeeded, the
            // connection goes to the server without a database.
            return Connect(Server, DataBase, User, Password, createdb);
        }
        /// <summary>
        /// Three cases: not yet Initialized with createdb true tries Create and, if it succeeds,
        /// opens a connection bound to the database; already Initialized always opens one bound to
        /// the database; not Initialized with createdb false opens a server-only one. If Create
        /// fails with createdb true, null is returned without any connection attempt.
        /// </summary>
        public MySqlConnection Connect(string server, string database, string user, string password, bool createdb)
        {
            MySqlConnection rc=null;
            // Create runs only while Initialized is false, so after one success later calls go
            // straight to the database connection.
            if (!Initialized & createdb)
            {
                // とりあえず初回は、データベースを作ってみて
                if (Create(server, database, user, password))
                {
                    Initialized = true;
                }
            }
            if (Initialized)
            {
                string connStr = string.Format("Server={0};Database={1};Uid={2};Pwd={3};SslMode=Preferred;CharSet=UTF8;", server, database, user, password);
                try
                {
                    MySqlConnection sqlcon = new MySqlConnection(connStr);
                    sqlcon.Open();
                    // The connection is returned open; the caller must close or dispose it.
                    rc = sqlcon;
                }
                catch (Exception)
                {
                }
            }
            else if(!createdb)
            {
                // No Database key, so this connection has no default database selected.
                string connStr = string.Format("Server={0};Uid={1};Pwd={2};SslMode=Preferred;CharSet=UTF8;", server, user, password);
                try
                {
                    MySqlConnection sqlcon = new MySqlConnection(connStr);
                    sqlcon.Open();
                    rc = sqlcon;
                }
                catch (Exception)
                {
                }
            }
            return rc;
        }
        #endregion
        #region "DB CLOSE"
        /// <summary>
        /// Closes only the cn field, and only when it is open.
        /// </summary>
        public void Close()
        {
            if (cn != null && cn.State == ConnectionState.Open)
            {
                cn.Close();
            }
        }
        #endregion
        #region "EXCUTENONQUERY"
        /// <summary>
        /// Empty text returns true without connecting. A null from Connect makes the inner call
        /// fail inside its own try, so the result is false with the message in LatestErrorStrings.
        /// </summary>
        public bool ExecuteNonQuery(string cmdtxt)
        {
            bool rc = false;
            if (cmdtxt.Length > 0)
            {
                try
                {
                    using (MySqlConnection cn = Connect())
                    {
                        rc = ExecuteNonQuery(cmdtxt, cn);
                        Close();
                    }
                }
                catch (Exception) { }
            }
            else rc = true;
            return rc;
        }
        /// <summary>
        /// Runs the text as one command in its own transaction and commits; on an exception the
        /// transaction is disposed uncommitted, rc stays false, and the message is kept in
        /// LatestErrorStrings. Empty text returns true without touching the connection.
        /// </summary>
        public bool ExecuteNonQuery(string cmdtxt, MySqlConnection con)
        {
            bool rc = false;
            this.LatestErrorStrings = "";
            if (cmdtxt.Length > 0)
            {
                try
                {
                    using (MySqlCommand com = new MySqlCommand(cmdtxt, con))
                    {
                        com.CommandTimeout = DEFAULTTIMEOUT;
                        // トランザクション機能有効化
                        using (MySqlTransaction sqlt = con.BeginTransaction())
                        {
                            com.Transaction = sqlt;
                            com.ExecuteNonQuery();
                            sqlt.Commit();
                        }
                    }
                    rc = true;

                }
                catch (Exception ex)
                {
                    LatestErrorStrings = ex.Message;
                }

            }
            else rc = true;
            return rc;
        }
        /// <summary>
        /// Same transaction flow, but returns "OK" or the exception message, has no empty-text
        /// shortcut and leaves LatestErrorStrings untouched.
        /// </summary>
        public string ExecuteNonQueryWithError(string cmdtxt, MySqlConnection con)
        {
            string rc = "";
            try
            {
                using (MySqlCommand com = new MySqlCommand(cmdtxt, con))
                {
                    com.CommandTimeout = DEFAULTTIMEOUT;
                    // トランザクション機能有効化
                    using (MySqlTransaction sqlt = con.BeginTransaction())
                    {
                        com.Transaction = sqlt;
                        com.ExecuteNonQuery();
                        sqlt.Commit();
                    }
                }
                rc = "OK";

            }
            catch (Exception ex)
            {
                rc = ex.Message;
            }
            return rc;
        }
        /// <summary>
        /// Unlike the overload without a timeout, empty text is sent to the server rather than
        /// short-circuited.
        /// </summary>
        public bool ExecuteNonQuery(string cmdtxt, int timeout)
        {
            bool rc = false;
            try
            {
                using (MySqlConnection cn = Connect())
                {
                    rc = ExecuteNonQuery(cmdtxt, timeout,cn);
                    Close();
                }
            }
            catch (Exception) { }
            return rc;
        }
        /// <summary>
        /// Same transaction flow with a caller timeout; failures only yield false, with no message
        /// kept.
        /// </summary>
        public bool ExecuteNonQuery(string cmdtxt, int timeout, MySqlConnection con)
        {
            bool rc = false;
            try
            {
                using (MySqlCommand com = new MySqlCommand(cmdtxt, con))
                {
                    // Values under 10000 fall back to the default, e.g. 5000 becomes 180000 while
                    // 20000 is kept.
                    if (timeout < 10000) timeout = DEFAULTTIMEOUT;
                    com.CommandTimeout = timeout;
                    // トランザクション機能有効化
                    using (MySqlTransaction sqlt = con.BeginTransaction())
                    {
                        com.Transaction = sqlt;
                        com.ExecuteNonQuery();
                        sqlt.Commit();
                    }
                }
                rc = true;

            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// Timeout variant that returns "OK" or the exception message instead of a bool.
        /// </summary>
        public string ExecuteNonQueryWithError(string cmdtxt, int timeout,MySqlConnection con)
        {
            string rc = "";
            try
            {
                using (MySqlCommand com = new MySqlCommand(cmdtxt, con))
                {
                    if (timeout < 10000) timeout = DEFAULTTIMEOUT;
                    com.CommandTimeout = timeout;
                    // トランザクション機能有効化
                    using (MySqlTransaction sqlt = con.BeginTransaction())
                    {
                        com.Transaction = sqlt;
                        com.ExecuteNonQuery();
                        sqlt.Commit();
                    }
                }
                rc = "OK";

            }
            catch (Exception ex)
            {
                rc=ex.Message;
            }
            return rc;
        }
        #endregion
        #region "LONGTIMEACTION"
        /// <summary>
        /// Shows MySqlWnd modally over f, blocking until it closes, then returns its Result. If
        /// constructing or showing the dialog throws, the ERROR result with empty message and null
        /// Obj built above is returned.
        /// </summary>
        public WNDSQL Execute(string message, object obj, MySqlWnd.Proc _proc, IWin32Window f)
        {
            WNDSQL rc = new WNDSQL();
            rc.Status = WNDSQLSTATUS.ERROR;
            rc.Message = "";
            rc.Obj = null;
            try
            {
                MySqlWnd w = new MySqlWnd(message, AjaxLoader,obj,_proc,this);
                w.ShowDialog(f);
                rc = w.Result;
            }
            catch (Exception)
            {
            }
            return rc;
        }
        #endregion
        #region "LONGTIMEACTION WITH PROGRESS BAR"
        /// <summary>
        /// Shows the cancel button by default.
        /// </summary>
        public WNDSQL Execute(string message, object obj, MySqlWndWithProgress.Proc _proc, IWin32Window f)
        {
            return Execute(message, obj, _proc, f, true);
        }
        /// <summary>
        /// Progress-bar variant; cancelbutton is passed to the dialog, and failure handling matches
        /// the plain Execute.
        /// </summary>
        public WNDSQL Execute(string message, object obj, MySqlWndWithProgress.Proc _proc, IWin32Window f, bool cancelbutton)
        {
            WNDSQL rc = new WNDSQL();
            rc.Status = WNDSQLSTATUS.ERROR;
            rc.Message = "";
            rc.Obj = null;
            try
            {
                MySqlWndWithProgress w = new MySqlWndWithProgress(message, AjaxLoader, obj, _proc, this, cancelbutton);
                w.ShowDialog(f);
                rc = w.Result;
            }
            catch (Exception)
            {
            }
            return rc;
        }
        #endregion
        #region "COMMON"
        /// <summary>
        /// Opens its own connection; -1 means the count could not be obtained, including when
        /// Connect failed.
        /// </summary>
        public int RecordCount(string tablename)
        {
            int rc = -1;
            try
            {
                using (MySqlConnection cn = Connect())
                {
                    rc = RecordCount(tablename, cn);
                    Close();
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// Runs count(*) on the given table name inserted into the SQL as is; any failure leaves
        /// -1.
        /// </summary>
        public int RecordCount(string tablename,MySqlConnection con)
        {
            int rc = -1;
            try
            {
                using (MySqlCommand com = new MySqlCommand("select count(*) from " + tablename, con))
                {
                    rc = Convert.ToInt32(com.ExecuteScalar());
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// Case-sensitive exact match against SHOW TABLES, e.g. "Users" does not match "users"; if
        /// listing fails the empty list gives false.
        /// </summary>
        public bool IsExistTable(string table,MySqlConnection con)
        {
            bool rc = false;
            List<string> list = TableList(con);
            foreach (string s in list)
            {
                if (s.Equals(table))
                {
                    rc = true;
                    break;
                }
            }
            return rc;
        }
        /// <summary>
        /// Collects the first field of each SHOW TABLES row; an error stops reading and returns
        /// whatever was gathered so far.
        /// </summary>
        public List<string> TableList(MySqlConnection con)
        {
            List<string> rc = new List<string>();
            try
            {
                using (MySqlCommand command = new MySqlCommand("SHOW TABLES", con))
                {
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            if (reader.FieldCount > 0)
                            {
                                rc.Add(reader.GetString(0));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// DESCRIBE with a column argument can match more than one name, so only an exact match of
        /// the first row's Field counts; a missing table or any error gives false.
        /// </summary>
        public bool IsExistsColumn(string table,string columnname, MySqlConnection con)
        {
            bool rc = false;
            try
            {
                using (MySqlCommand command = new MySqlCommand("DESCRIBE " + table + " " + columnname, con))
                {
                    using (MySqlDataReader reader = command.ExecuteReader())
                    {
                        if (reader.Read())
                        {
                            rc=((string)reader["Field"]).Equals(columnname);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// Substring tests in a fixed order: "varchar" before "int" before "bool". For example
        /// "tinyint(1)" gives INT, not BOOL, "bigint(20)" gives INT, and "text" gives UNKNOWN.
        /// </summary>
        private COLUMNTYPE ColumnsType(string type)
        {
          COLUMNTYPE rc = COLUMNTYPE.UNKNOWN;
          if (type.Contains("varchar"))
          {
            rc = COLUMNTYPE.VARCHAR;
          }
          else if (type.Contains("int"))
          {
            rc = COLUMNTYPE.INT;
          }
          else if (type.Contains("bool"))
          {
            rc = COLUMNTYPE.BOOL;
          }
          return rc;
        }
        /// <summary>
        /// Parses the text between the first '(' and the first ')': "varchar(255)" gives 255 and
        /// "int(11) unsigned" gives 11. "decimal(10,2)" fails to parse and gives 0, as does text
        /// without '('.
        /// </summary>
        private int ColumnsByteCount(string type)
        {
          int rc = 0;
          int st = type.IndexOf('(');
          if (st >= 0)
          {
            int et = type.IndexOf(')');
            if (et >= 0)
            {
              try
              {
                rc = int.Parse(type.Substring(st + 1, et - st - 1));
              }
              catch (Exception) { }
            }
            else
            {
              // Without a closing ')' the rest of the text after '(' is parsed.
              try
              {
                rc = int.Parse(type.Substring(st + 1));
              }
              catch (Exception) { }
            }

          }
          return rc;
        }
        /// <summary>
        /// Reads the Field, Type and Null fields of each SHOW COLUMNS row by position; a row whose
        /// fields cannot be cast is skipped, and a failed query returns an empty array.
        /// </summary>
        public COLUMNS[] Columns(string table, MySqlConnection con)
        {
          List<COLUMNS> rc = new List<COLUMNS>();
          try
          {
            using (MySqlCommand command = new MySqlCommand("SHOW COLUMNS FROM " + table, con))
            {
              using (MySqlDataReader reader = command.ExecuteReader())
              {
                while (reader.Read())
                {
                  try
                  {
                    string name = (string)reader[0];
                    string typestring = (string)reader[1];
                    COLUMNTYPE type = ColumnsType(typestring);
                    int bytecount = ColumnsByteCount(typestring);

                    // Any value other than "YES" counts as not nullable.
                    bool permissionnull = ((string)reader[2]).Equals("YES");

                    rc.Add(new COLUMNS { name = name, typestring = typestring, type = type, bytecount = bytecount, permissionnull = permissionnull });
                  }catch (Exception) { }
                }
              }
            }
          }
          catch (Exception)
          {
          }
          return rc.ToArray();
        }
        public bool SetMaxPacket(MySqlConnection con)
        {
            // 16777216 is 16 * 1024 * 1024 bytes.
            return SetMaxPacket(con, 16777216);
        }
        /// <summary>
        /// Sets the global max_allowed_packet in a transaction; false when the statement fails or
        /// the commit fails, in which case the transaction is rolled back. Being global, the new
        /// value applies to sessions opened afterwards rather than to con's current session.
        /// </summary>
        public bool SetMaxPacket(MySqlConnection con,int packetsize)
        {
            bool rc = false;
            try
            {
                using (MySqlCommand com = new MySqlCommand())
                {
                    using (MySqlTransaction sqlt = con.BeginTransaction())
                    {
                        com.Transaction = sqlt;
                        com.Connection = con;
                        com.CommandText = "SET GLOBAL max_allowed_packet="+packetsize.ToString()+";";
                        com.ExecuteNonQuery();
                        try
                        {
                            sqlt.Commit();
                            rc = true;
                        }
                        catch (Exception)
                        {
                            sqlt.Rollback();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        #endregion
    }
}

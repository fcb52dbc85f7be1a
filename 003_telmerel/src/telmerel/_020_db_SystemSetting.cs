/*
 * Stores key/value settings in a MySQL table named SystemSetting, each row identified by a keycode
 * (a registry-style path with backslashes turned into hyphens) and a valuename, with the value in
 * v. Writes go through Add, which deletes any row with the same pair before inserting it again,
 * and then mirrors the change into an in-memory list. Sync fills that list from the table and
 * marks loading complete. The parameterless List, Get and GetValue read only from that list and
 * wait, pumping Windows messages, until Sync has run, while GetD and GetValueD query the database
 * directly. Initialize seeds default settings into the table and through v6._putini when no flag
 * is set or when forced, then calls the Initialize methods of the other tables.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using MySql.Data.MySqlClient;
using _400_MySql;
using _900VB6LIKEMODULES;
using _500PRNMODULES;

namespace telmerel
{
    public class _020_db_SystemSetting
    {
        /// <summary>
        /// Supplies the MySql helper, the connection factory, folder paths and the other tables
        /// that Initialize seeds; v6 is taken from it in the constructor.
        /// </summary>
        _020_db db;
        _900_VB6Modules v6;
        public _020_db_SystemSetting(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
            // The cache starts empty with loadcomplete false, so the cache readers below loop
            // until some caller runs Sync.
            data = new List<DATA>();
            updatestop = false;
            loadcomplete = false;
        }

        public const string TABLE = "SystemSetting";
        public string REGKEY = @"SOFTWARE\MITEBEX\QDELI5\\" + TABLE;
        public string INDEXKETA = "00000000";
        /// <summary>
        /// Cached rows, replaced wholesale by Sync and patched by each successful Add. Keycode and
        /// valuename are stored already passed through keycodeconv, so lookups must convert their
        /// arguments the same way.
        /// </summary>
        List<DATA> data;
        /// <summary>
        /// Checked by Sync after its query: if it is true at that point, the freshly read rows are
        /// dropped and the old cache is kept.
        /// </summary>
        bool updatestop;
        /// <summary>
        /// Set by Sync when it finishes. List() and Get(keycode, valuename) loop until it is true.
        /// </summary>
        bool loadcomplete;

        public class DATA
        {
            public int id { get; set; }
            public string keycode { get; set; }
            public string valuename { get; set; }
            public string v { get; set; }
        }

        /// <summary>
        /// Only builds a DATA object; nothing is read from or written to the database.
        /// </summary>
        public DATA Set(int id, string keycode, string valuename, string v)
        {
            return new DATA
            {
                id = id,
                keycode = keycode,
                valuename = valuename,
                v = v
            };
        }

        /// <summary>
        /// Maps the reader's current row, so the caller must already have called Read. Text columns
        /// pass through v6.srTrim and id through v6.intValue.
        /// </summary>
        public DATA Set(MySqlDataReader dr)
        {
            return Set
                (
                v6.intValue(dr["id"]),
                v6.srTrim(dr["keycode"]),
                v6.srTrim(dr["valuename"]),
                v6.srTrim(dr["v"])
            );
        }

        /// <summary>
        /// Applies the same column mapping to a DataTable row; List(con) uses this overload.
        /// </summary>
        public DATA Set(DataRow dr)
        {
            return Set
                (
                v6.intValue(dr["id"]),
                v6.srTrim(dr["keycode"]),
                v6.srTrim(dr["valuename"]),
                v6.srTrim(dr["v"])
            );
        }

        /// <summary>
        /// Because the statement uses IF NOT EXISTS, running it against an existing table leaves
        /// that table and its rows unchanged.
        /// </summary>
        public void Create(MySqlConnection con)
        {
            string query = CreateQuery();
            db.MySql.ExecuteNonQuery(query, con);
        }

        public string CreateQuery()
        {
            string q = "";
            //"id"
            q += "CREATE TABLE IF NOT EXISTS SystemSetting (id int AUTO_INCREMENT";
            //"keycode"
            q += ",keycode varchar(200)";
            //"valuename"
            q += ",valuename varchar(200)";
            //"v"
            q += ",v varchar(200)";
            // id is the only key, and the schema does not make keycode plus valuename unique. One
            // row per pair therefore depends on Add deleting the old pair before each insert.
            q += ",PRIMARY KEY(id));";
            return q;
        }

        /// <summary>
        /// Blank record with id 0 and empty strings.
        /// </summary>
        public DATA Init()
        {
            return Set(
                    0,
                    "",
                    "",
                    ""
            );
        }

        /// <summary>
        /// Reads one row straight from the database, bypassing the cache. Keycode is converted with
        /// keycodeconv here, but valuename is bound as given. No match, or any exception, yields
        /// null; if several rows match, the first one the reader returns wins.
        /// </summary>
        public DATA Get(string keycode, string valuename, MySqlConnection con)
        {
            DATA wkdata = null;
            try
            {
                using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM SystemSetting WHERE keycode=@keycode AND valuename=@valuename", con))
                {
                    cmd.Parameters.AddWithValue("@keycode", keycodeconv(keycode));
                    cmd.Parameters.AddWithValue("@valuename", valuename);
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            wkdata = Set(dr);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return wkdata;
        }

        public bool Add(List<DATA> d, IWin32Window f)
        {
            bool rtn = false;

            // Runs the batch write through db.MySql.Execute, passing the list inside an anonymous
            // object together with the Add(object, con) callback, which unpacks it.
            _400_MySql.MySql.WNDSQL wnd = db.MySql.Execute("登録中･･･", new { d = d }, Add, f);
            // Returns false unless Execute reports OK and a non-null result; that result is the
            // bool from Add(list, con).
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (wnd.Obj != null)
                {
                    rtn = wnd.Obj;
                }
            }
            return rtn;
        }

        public object Add(object obj, MySqlConnection con)
        {
            // obj must carry a member named d that holds a List<DATA>. Otherwise the dynamic
            // access fails at run time.
            List<DATA> data = ((dynamic)obj).d;
            return Add(data, con);
        }

        /// <summary>
        /// Opens and closes its own connection. Any failure, including the connect itself, leaves
        /// the result at -1.
        /// </summary>
        public int Add(DATA d)
        {
            int rtn = -1;
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    rtn = Add(d, con);
                    con.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return rtn;
        }

        /// <summary>
        /// Replaces one setting by sending a DELETE and an INSERT for the converted pair as one
        /// command under one transaction. For example, keycode A\B with valuename X\Y is stored as
        /// A-B and X-Y. Values are embedded in the SQL after v6.sqlDD.
        /// </summary>
        public int Add(DATA d, MySqlConnection con)
        {
            int rtn = -1;
            string kc = keycodeconv(d.keycode);
            string vc = keycodeconv(d.valuename);
            string q = "";
            q += "DELETE FROM SystemSetting WHERE keycode='" + v6.sqlDD(kc) + "' AND valuename='" + v6.sqlDD(vc) + "';";
            q += "INSERT INTO SystemSetting (";
            //"id"
            q += "id,";
            //"keycode"
            q += "keycode,";
            //"valuename"
            q += "valuename,";
            //"v"
            q += "v";
            // Inserting 0 into the AUTO_INCREMENT id lets MySQL assign the next id under its
            // default SQL mode, and LastInsertedId then reports that id.
            q += ") VALUES (";
            //"id"
            q += "0,";
            //"keycode"
            q += "'" + v6.sqlDD(kc) + "',";
            //"valuename"
            q += "'" + v6.sqlDD(vc) + "',";
            //"v"
            q += "'" + v6.sqlDD(d.v) + "'";
            q += ");";
            try
            {
                using (MySqlCommand cmd = new MySqlCommand(q, con))
                {
                    using (MySqlTransaction tran = con.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                        // LastInsertedId is a long, and the cast to int is the value that callers
                        // and the cache receive.
                        rtn = (int)cmd.LastInsertedId;
                        try
                        {
                            // If the commit throws, the rollback undoes both the delete and the
                            // insert, and the result goes back to -1 so the cache is left alone.
                            tran.Commit();
                        }
                        catch (Exception ex)
                        {
                            tran.Rollback();
                            rtn = -1;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            // The cache entry is replaced only after a committed write. rtn is -1 if the
            // statement or the commit failed.
            if (rtn != -1)
            {
                // Removing before adding keeps at most one cached entry per converted pair,
                // matching the table.
                data.RemoveAll(x => x.keycode.Equals(kc) && x.valuename.Equals(vc));
                data.Add(Set(rtn, kc, vc, d.v));
            }
            return rtn;
        }

        /// <summary>
        /// Turns every backslash into a hyphen, so SOFTWARE\X becomes SOFTWARE-X. Applying it twice
        /// gives the same result, so converting an already converted key changes nothing. A null
        /// argument throws.
        /// </summary>
        public string keycodeconv(string keycode)
        {
            return keycode.Replace(@"\", "-");
        }

        /// <summary>
        /// Wraps the batch write in its own connection. A connect failure is swallowed and returns
        /// false.
        /// </summary>
        public bool Add(List<DATA> list)
        {
            bool rtn = false;
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    rtn = Add(list, con);
                    con.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return rtn;
        }

        /// <summary>
        /// Builds one script with a DELETE/INSERT pair per item, in list order, so a later item
        /// with the same pair overwrites an earlier one. No transaction is opened here; the bool
        /// returned by db.MySql.ExecuteNonQuery decides whether the cache is updated. An empty list
        /// sends nothing and returns true.
        /// </summary>
        public bool Add(List<DATA> list, MySqlConnection con)
        {
            bool rtn = true;
            string q = "";
            foreach (DATA d in list)
            {
                string kc = keycodeconv(d.keycode);
                string vc = keycodeconv(d.valuename);
                q += "DELETE FROM SystemSetting WHERE keycode='" + v6.sqlDD(kc) + "' AND valuename='" + v6.sqlDD(vc) + "';";
                q += "INSERT INTO SystemSetting (";
                //"id"
                q += "id,";
                //"keycode"
                q += "keycode,";
                //"valuename"
                q += "valuename,";
                //"v"
                q += "v";
                q += ") VALUES (";
                //"id"
                q += "0,";
                //"keycode"
                q += "'" + v6.sqlDD(kc) + "',";
                //"valuename"
                q += "'" + v6.sqlDD(vc) + "',";
                //"v"
                q += "'" + v6.sqlDD(d.v) + "'";
                q += ");";
            }

            if (q.Length > 0)
            {
                rtn = db.MySql.ExecuteNonQuery(q, con);
            }

            if (rtn)
            {
                foreach (DATA d in list)
                {
                    string kc = keycodeconv(d.keycode);
                    string vc = keycodeconv(d.valuename);
                    data.RemoveAll(x => x.keycode.Equals(kc) && x.valuename.Equals(vc));
                    // Cache entries get id 0 because the batch does not read back the ids
                    // generated by the inserts.
                    data.Add(Set(0, kc, vc, d.v));
                }
            }

            return rtn;
        }

        /// <summary>
        /// Loads every row through db.MySql.Execute with the List(object, con) callback. If the
        /// status is not OK or the result is null, an empty list is returned.
        /// </summary>
        public List<DATA> List(IWin32Window f)
        {
            List<DATA> d = new List<DATA>();

            _400_MySql.MySql.WNDSQL wnd = db.MySql.Execute("取得中･･･", null, List, f);
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (wnd.Obj != null)
                {
                    d = wnd.Obj;
                }
            }
            return d;
        }

        /// <summary>
        /// Callback adapter for Execute; obj is ignored.
        /// </summary>
        public object List(object obj, MySqlConnection con)
        {
            return List(con);
        }

        /// <summary>
        /// Fills a DataTable with the whole table and maps each row. Exceptions are not caught
        /// here, and Initialize relies on that to notice an unreadable table.
        /// </summary>
        public List<DATA> List(MySqlConnection con)
        {
            List<DATA> d = new List<DATA>();
            using (DataTable dt = new DataTable())
            {
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM SystemSetting", con))
                {
                    da.Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        d.Add(Set(dr));
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// Truncates the table and then forces Initialize, so the defaults are written again and
        /// the other tables are initialized again.
        /// </summary>
        public void RemoveAll(MySqlConnection con)
        {
            string query = RemoveAllQuery();
            db.MySql.ExecuteNonQuery(query, con);
            Initialize(true, con);
        }

        public string RemoveAllQuery()
        {
            // In MySQL, TRUNCATE also resets the AUTO_INCREMENT counter, so new ids start over.
            return "TRUNCATE TABLE SystemSetting;";
        }

        /// <summary>
        /// Loads the table and makes it the cache unless updatestop was set while the read was in
        /// progress. It returns the cache either way.
        /// </summary>
        public List<DATA> Sync(MySqlConnection con)
        {
            // Cleared before the query, so only a stop requested from here on can keep the old
            // cache.
            updatestop = false;
            List<DATA> x = List(con);
            if (x != null && updatestop == false)
            {
                data = x;
            }
            // Set even when the read was discarded, which releases every loop waiting on the
            // cache.
            loadcomplete = true;
            return data;
        }

        /// <summary>
        /// Seeds default settings when the table has no INITIALIZED flag of 1 under the converted
        /// common key, or when forceinit is true.
        /// </summary>
        public void Initialize(bool forceinit, MySqlConnection con)
        {
            // The result of this call is not used; the call further down is the one that decides
            // whether seeding runs.
            db.CourseBase.InitializeCheck();

            DATA initflag = null;
            try
            {
                // Matches the converted keycode and the plain valuename INITIALIZED against a
                // fresh read of the whole table.
                initflag = List(con).FirstOrDefault(x => x.keycode.Equals(keycodeconv(@"SOFTWARE\MITEBEX\QDELI5\COMMON")) && x.valuename.Equals("INITIALIZED"));
            }
            catch (Exception ex)
            {
                // If the read fails, a non-forced call stops here, and a forced call carries on as
                // though no flag row existed.
                if (!forceinit)
                {
                    return;
                }
            }
            // A missing flag row is treated as an empty value. Seeding runs when intValue gives 0
            // or when forced.
            if (v6.intValue(initflag == null ? "" : initflag.v) == 0 || forceinit)
            {
                // Even a forced call writes nothing unless db.CourseBase.InitializeCheck() returns
                // true.
                if (db.CourseBase.InitializeCheck())
                {
                    try
                    {
                        string rk = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
                        // A subfolder of the user's Personal folder is created and stored under
                        // PATH.
                        string path = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\Qdeli";
                        v6.mkFolderX(path);
                        v6._putini(rk, "PATH", path);
                        v6.mkFolder(db.dbItemScanPath());
                        v6.mkFolder(db.dbTksRefarencePath());
                        v6._putini(@"SOFTWARE\MITEBEX\QDELI5\DBCOMMON", "BACKUPPATH", "");
                        v6._putini(rk, "DELETEPASSWORD", "99999");
                        v6._putini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC", _500_Prn.fontGothic);
                        v6._putini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "MINCYO", _500_Prn.fontMincyo);
                        v6._putini(rk, "XLFORMAT", "1");
                        v6._putini(rk, "BACKUP", "1");

                        // Collects the rows for one batch Add further down. Some settings, such as
                        // POINT, are written both here and through _putini.
                        List<DATA> wkdata = new List<DATA>();
                        wkdata.Add(Set(0, rk, "KEISYO", "様"));
                        wkdata.Add(Set(0, rk, "ZIPCONV", "2"));
                        wkdata.Add(Set(0, rk, "MAPMODE", "1"));
                        wkdata.Add(Set(0, rk, "AUTOZMODE", "1"));
                        wkdata.Add(Set(0, rk, "AUTOZCODE", "1"));
                        wkdata.Add(Set(0, rk, "CALENDER", "1"));
                        wkdata.Add(Set(0, rk, "STR_KYUHAI", "休"));
                        wkdata.Add(Set(0, rk, "STR_KAIYAKU", "解"));
                        wkdata.Add(Set(0, rk, "FLOATINGMENU", "1"));
                        wkdata.Add(Set(0, rk, "CONTRACTWINDOWMODE", "1"));
                        wkdata.Add(Set(0, rk, "BANKING", "1"));
                        wkdata.Add(Set(0, rk, "AUTOKAIYAKUMODE", "1"));
                        wkdata.Add(Set(0, rk, "SHOPNAME", ""));
                        wkdata.Add(Set(0, rk, "SHOPZIPCODE", ""));
                        wkdata.Add(Set(0, rk, "SHOPADDR1", ""));
                        wkdata.Add(Set(0, rk, "SHOPADDR2", ""));
                        wkdata.Add(Set(0, rk, "SHOPTEL", ""));
                        wkdata.Add(Set(0, rk, "SHOPCEO", ""));
                        wkdata.Add(Set(0, rk, "SHOPCLOSEDAY", "31"));
                        wkdata.Add(Set(0, rk, "SHOPCLOSEDATEMONTH", "12"));
                        wkdata.Add(Set(0, rk, "SHOPCLOSEDATEDAY", "31"));
                        wkdata.Add(Set(0, rk, "TAXMODE", "1"));
                        wkdata.Add(Set(0, rk, "TAXPAR", "8.0"));
                        wkdata.Add(Set(0, rk, "TAXPAR1", "8.0"));
                        wkdata.Add(Set(0, rk, "TAXPAR2", "10.0"));
                        wkdata.Add(Set(0, rk, "TAXROUND", "1"));
                        wkdata.Add(Set(0, rk, "TAXCALCMODE", "3"));
                        wkdata.Add(Set(0, rk, "STAXMODE", "1"));
                        wkdata.Add(Set(0, rk, "POINT", "2"));
                        v6._putini(rk, "POINT", "2");
                        wkdata.Add(Set(0, rk, "JIDOUKANSAN", "1"));
                        wkdata.Add(Set(0, rk, "KYUJITSUHAITATSU", "1"));
                        wkdata.Add(Set(0, rk, "ZENKAIZANDAKA", "1"));
                        wkdata.Add(Set(0, rk, "SHOPFAX", ""));
                        wkdata.Add(Set(0, rk, "WEEKLYPAYMENT", "1"));
                        wkdata.Add(Set(0, rk, "WEEKLYPAYMENTCLOSEDAY", "7"));
                        wkdata.Add(Set(0, rk, "SHOPSCLOSEDAY", "31"));
                        wkdata.Add(Set(0, rk, "SHOPSSHIHARAIDAY", "31"));
                        wkdata.Add(Set(0, rk, "STAXCALCMODE", "3"));
                        wkdata.Add(Set(0, rk, "STAXHASU", "1"));
                        wkdata.Add(Set(0, rk, "LATLNGALLOCATION", "0"));

                        rk = "SOFTWARE\\MITEBEX\\CTI";
                        v6._putini(rk, "MAINPROCESS", "q5");
                        v6._putini(rk, "MAINPROCESSEXE", "q5.exe");
                        v6._putini(rk, "ONOFF", "2");
                        v6._putini(rk, "MACHINE", "NIKKO アロハ(USB,ND3,ND4,PC1)");
                        v6._putini(rk, "PORT", "");
                        v6._putini(rk, "BAUDRATE", "9600");
                        v6._putini(rk, "PARITYBIT", "偶数");
                        v6._putini(rk, "DATABIT", "7");
                        v6._putini(rk, "STOPBIT", "1");
                        v6._putini(rk, "HANDSHAKE", "RTS/CTS");
                        v6._putini(rk, "TKSPOPUP", "1");
                        v6._putini(rk, "NOTIFICATION", "3");
                        v6._putini(rk, "PORTCHECK", "500");

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\WNDTKS\\SEARCH";
                        v6._putini(rk, "SORT", "2");
                        v6._putini(rk, "DATAADR", "1");
                        v6._putini(rk, "DATATEL", "2");
                        v6._putini(rk, "DATAPCM", "2");
                        v6._putini(rk, "DATAHPM", "2");

                        // This flag goes through _putini here, before any table row is written.
                        // The table flag is set separately at the end.
                        v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "INITIALIZED", "1");

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL";
                        v6._putini(rk, "TITLEMAGNIFICATION", "100");
                        v6._putini(rk, "COLOR", "1");
                        wkdata.Add(Set(0, rk, "FORMAT", "1"));
                        v6._putini(rk, "RECEIPT", "1");
                        v6._putini(rk, "RECEIPTSTRING", "上記金額、正に領収いたしました。");
                        wkdata.Add(Set(0, rk, "POINT", "2"));
                        v6._putini(rk, "POINT", "2");
                        wkdata.Add(Set(0, rk, "SHOPNAME", "1"));
                        wkdata.Add(Set(0, rk, "TITLEBILL", "御請求書"));
                        wkdata.Add(Set(0, rk, "TITLEBANK", "銀行口座引落のご案内"));
                        wkdata.Add(Set(0, rk, "TITLEYUCYO", "郵貯口座振替のご案内"));
                        wkdata.Add(Set(0, rk, "TITLEJA", "ＪＡ口座引落のご案内"));
                        wkdata.Add(Set(0, rk, "TITLEFUTO", "御請求書"));
                        wkdata.Add(Set(0, rk, "TITLEOTHER", "御請求書"));
                        wkdata.Add(Set(0, rk, "BANKNAME", "1"));
                        wkdata.Add(Set(0, rk, "HIKIOTOSHI", "1"));
                        wkdata.Add(Set(0, rk, "FUTOPRN", "1"));
                        wkdata.Add(Set(0, rk, "HONSUPRN", "1"));
                        wkdata.Add(Set(0, rk, "TANKAPRN", "1"));
                        wkdata.Add(Set(0, rk, "UNPRINTMODE", "3"));
                        v6._putini(rk, "COLORCODE", "2");
                        v6._putini(rk, "GOTHIC", _500_Prn.fontGothic);
                        v6._putini(rk, "MINCYO", _500_Prn.fontMincyo);
                        wkdata.Add(Set(0, rk, "ITEM0PRN", "2"));
                        wkdata.Add(Set(0, rk, "WHITEPAPERMODE", "1"));
                        v6._putini(rk, "TAXTITLE", "1");

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\FUTO";
                        v6._putini(rk, "LANDSCAPE", "2");
                        v6._putini(rk, "COLORCODE", "1");
                        v6._putini(rk, "GOTHIC", _500_Prn.fontGothic);
                        v6._putini(rk, "MINCYO", _500_Prn.fontMincyo);

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\GPSFUNCTION";
                        wkdata.Add(Set(0, rk, "GPSMAPUSE", "2"));
                        wkdata.Add(Set(0, rk, "GOOGLEACCOUNT", ""));
                        wkdata.Add(Set(0, rk, "GOOGLEPASS", ""));
                        wkdata.Add(Set(0, rk, "GOOGLEAPIKEY", ""));

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\AUTOMAIL";
                        wkdata.Add(Set(0, rk, "AUTOMAIL", "2"));
                        wkdata.Add(Set(0, @"SOFTWARE\MITEBEX\QDELI5\COMMON", "HCOURSECHANGE", "2"));
                        wkdata.Add(Set(0, @"SOFTWARE\MITEBEX\QDELI5\COMMON", "SCOURSECHANGE", "2"));

                        // Tax.InvoiceMode(false) contributes one more row to the same batch.
                        wkdata.Add(db.Tax.InvoiceMode(false));

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\DELIMAIL";
                        wkdata.Add(Set(0, rk, "DISTANCE", "30"));

                        rk = "SOFTWARE\\MITEBEX\\QDELI5\\TERMINAL";
                        wkdata.Add(Set(0, rk, "SALEENABLED", "1"));
                        wkdata.Add(Set(0, rk, "BOTTLEENABLED", "2"));
                        wkdata.Add(Set(0, rk, "PAYMENTENABLED", "2"));
                        wkdata.Add(Set(0, rk, "PRINTERENABLED", "2"));
                        wkdata.Add(Set(0, rk, "BARCODESCANNERENABLED", "2"));

                        // One batch write. Existing pairs are replaced, so values that users
                        // already changed are overwritten on a forced run.
                        Add(wkdata, con);

                        // The other tables are initialized in this order, after the settings rows
                        // have been written.
                        db.TksClass.Initialize(con);
                        db.Unit.Initialize(con);
                        db.TksKeisyo.Initialize(con);
                        db.Tks.Initialize(con);
                        db.SaleClass.Initialize(con);
                        db.PaymentClass.Initialize(con);
                        db.DeliveryClass.Initialize(con);
                        db.CourseBase.Initialize(con);
                        db.Item.Initialize(con);
                        db.PaymentClass2.Initialize(con);
                        db.Trs.Initialize(con);
                        db.Account.Initialize(con);
                    }
                    catch (Exception ex)
                    {
                    }

                    // This sits outside the try, so the table flag becomes 1 even when a step
                    // above threw, and later non-forced calls skip seeding.
                    Add(Set(0, @"SOFTWARE\MITEBEX\QDELI5\COMMON", "INITIALIZED", "1"), con);
                }
            }
        }


        /// <summary>
        /// Returns the cached list object itself, not a copy, once Sync has completed.
        /// </summary>
        public List<DATA> List()
        {
            List<DATA> data = new List<DATA>();

            // DoEvents keeps the window responsive while the loop polls every 10 ms; the wait ends
            // only when Sync sets loadcomplete.
            while (loadcomplete == false)
            {
                Application.DoEvents();
                v6.sleep(10);
            }
            data = this.data;

            return data;
        }


        /// <summary>
        /// Converts both names first, then searches the cache. The wait inside List() returns at
        /// once because loadcomplete is already true. Returns null if no entry matches.
        /// </summary>
        public DATA Get(string keycode, string valuename)
        {
            string kc = keycodeconv(keycode);
            string vc = keycodeconv(valuename);
            while (loadcomplete == false)
            {
                Application.DoEvents();
                v6.sleep(10);
            }
            return List().FirstOrDefault(x => x.keycode.Equals(kc) && x.valuename.Equals(vc));
        }

        /// <summary>
        /// Queries the database on a new connection instead of the cache, and returns null on a
        /// failure or a miss. The keycode is converted again inside Get(..., con), which changes
        /// nothing.
        /// </summary>
        public DATA GetD(string keycode, string valuename)
        {
            DATA rtn = null;
            string kc = keycodeconv(keycode);
            string vc = keycodeconv(valuename);
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    rtn = Get(kc, vc, con);
                    con.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return rtn;
        }

        /// <summary>
        /// Returns an empty string when no entry exists, so a missing setting cannot be told apart
        /// from an empty value.
        /// </summary>
        public string GetValue(string keycode, string valuename)
        {
            string rtn = "";
            DATA w = Get(keycode, valuename);
            if (w != null)
            {
                rtn = w.v;
            }
            return rtn;
        }

        /// <summary>
        /// Same as GetValue, but reads through GetD from the database.
        /// </summary>
        public string GetValueD(string keycode, string valuename)
        {
            string rtn = "";
            DATA w = GetD(keycode, valuename);
            if (w != null)
            {
                rtn = w.v;
            }
            return rtn;
        }

        /// <summary>
        /// dammy1 and dammy2 are ignored; only keycode and valuename select the setting.
        /// </summary>
        public string GetValue(string keycode, string dammy1, string valuename, string dammy2)
        {
            return GetValue(keycode, valuename);
        }

        public string GetValueD(string keycode, string dammy1, string valuename, string dammy2)
        {
            return GetValueD(keycode, valuename);
        }

        /// <summary>
        /// True only when the cached value is exactly "1". A missing row gives an empty string and
        /// so false.
        /// </summary>
        public bool InvoiceEnabled()
        {
            return GetValue(@"SOFTWARE\MITEBEX\QDELI5\INVOICE\LIC", "LICENCEKEY").Equals("1");
        }
    }
}

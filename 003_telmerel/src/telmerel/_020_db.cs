/*
 * Acts as the application's central hub, a single shared object. It builds one instance of every
 * table, print, licence and service helper, handing each a back-reference to itself, and loads
 * local settings and saved login values from the settings store under regKey. Open must run before
 * any database work, because it creates the MySql connection factory that Create, AutoSyncSub and
 * the helpers rely on. Create then builds or upgrades the schema. AutoSync runs a background loop
 * that refreshes every table helper over one connection per pass, with a lock-guarded cancellation
 * source shared with AutoSyncCancel.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

namespace telmerel
{
    public class _020_db
    {
        #region "シングルトン"
        /// <summary>
        /// The constructor is private, so the only instance comes from the static field and
        /// Instance(). v6 is built first because LocalDataGet and LoginGet at the end read through
        /// it. The order of the other helpers only matters where their own constructors use
        /// siblings. MySql is not set here and stays null until Open runs.
        /// </summary>
        private _020_db()
        {
            v6 = new _900VB6LIKEMODULES._900_VB6Modules(Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
            Md = new _010_Module(this);
            Calc = new _008_Calc(this);
            Fn = new _005_Functions(this);
            As = new _007_As(this);
            Oroshi = new _011_Oroshi(this);
            Point = new _012_Point(this);
            Account = new _020_db_Account(this);
            Bank = new _020_db_Bank(this);
            TksClass = new _020_db_TksClass(this);
            TksKeisyo = new _020_db_TksKeisyo(this);
            DeliveryClass = new _020_db_DeliveryClass(this);
            IntroduceSection = new _020_db_IntroduceSection(this);
            Introduce = new _020_db_Introduce(this);
            // Eight Course helpers are created, each given its index 0 through 7. The Sync,
            // CreateQuery and Alter loops below all assume that same count of 8.
            Course = new List<_020_db_Course>();
            for (var i = 0; i < 8; i++)
            {
                Course.Add(new _020_db_Course(this, i));
            }
            CourseBase = new _020_db_CourseBase(this);
            Section = new _020_db_Section(this);
            Tekiyo = new _020_db_Tekiyo(this);
            ItemClass = new _020_db_ItemClass(this);
            SaleClass = new _020_db_SaleClass(this);
            Maker = new _020_db_Maker(this);
            Unit = new _020_db_Unit(this);
            Staff = new _020_db_Staff(this);
            Pattern = new _020_db_Pattern(this);
            Message = new _020_db_Message(this);
            PaymentClass = new _020_db_PaymentClass(this);
            PaymentClass2 = new _020_db_PaymentClass2(this);
            Item = new _020_db_Item(this);
            Tks = new _020_db_Tks(this);
            ItemTanka = new _020_db_ItemTanka(this);
            AsItemTanka = new _020_db_AsItemTanka(this);
            Holiday = new _020_db_Holiday(this);
            PrnBill = new _501_PrnBill(this);
            PrnBillPostOffice = new _502_PrnBillPostOffice(this);
            LongVacation = new _020_db_LongVacation(this);
            TempClose = new _020_db_TempClose(this);
            Payment = new _020_db_Payment(this);
            Sale = new _020_db_Sale(this);
            Cti = new _020_db_CTI(this);
            Sys = new _020_db_SystemSetting(this);
            Tax = new _009_Tax(this);
            PrintNHS = new _017_PrintNHS(this);
            PrintSKS = new _018_PrintSKS(this);
            Invoice = new _020_db_Invoice(this);
            Trs = new _020_db_Trs(this);
            Payment2 = new _020_db_Payment2(this);
            Stock = new _020_db_Stock(this);
            BackUpData = new _002_BackUpData(this);
            License = new _001_License(this);
            AutoMailSetting = new _020_db_AutoMailSendSetting(this);
            Ts2Read = new _020_db_Ts2Read(this);
            Bottle = new _020_db_Bottle(this);
            TksYoubi = new _020_db_TksYoubi(this);
            Tpw = new _001_Licence_TPW(this);
            BackUp = new _002_BackUpDb(this);
            Mail = new _020_db_Mail(this);
            BottleStock = new _020_db_BottleStock(this);
            Map = new _013_Map(this);
            Yamato = new _001_Licence_Yamato(this);
            DeviceLocation = new _020_db_DeviceLocation(this);
            DeliNavi = new _020_db_Navi(this);
            DeliMail = new _020_db_DeliMail(this);
            Terminal = new _020_db_Terminal(this);
            TcpService = new _090_tcpservice(this);

            // Loads LocalDataFolder and the other local settings before anything asks for datapath
            // or the password list.
            LocalDataGet();
            LoginGet();
        }
        /// <summary>
        /// Created when the type is first initialized, so the first touch of _020_db runs the whole
        /// constructor, including the settings-store reads.
        /// </summary>
        private static _020_db _Instance = new _020_db();
        public static _020_db Instance()
        {
            if (_Instance == null)
            {
                _Instance = new _020_db();
            }
            return _Instance;
        }
        #endregion

        #region "デリゲート"
        public delegate void OPENCTIWINDOW(bool active);
        public delegate void OPENCLOSECTIWINDOW(bool stat, bool active);
        public delegate void INVALIDATECTIWINDOW();
        public delegate void MSGCRITICAL(string msg, string title);
        public delegate bool MSGYESNO(string msg, string title);
        public delegate void OPENCONTRUCTWINDOW(string tks);
        public delegate void POPUPCONTRUCTWINDOW(string tks);

        /// <summary>
        /// These UI callbacks stay null until SetDelegateFunctons is called, so callers must not
        /// invoke them before the UI has registered them.
        /// </summary>
        public OPENCTIWINDOW OpenCtiWindow;
        public OPENCLOSECTIWINDOW OpenCloseCtiWindow;
        public INVALIDATECTIWINDOW InvalidateCtiWindow;
        public MSGCRITICAL MsgCritical;
        public MSGYESNO MsgYesno;
        public OPENCONTRUCTWINDOW OpenContructWindow;
        public POPUPCONTRUCTWINDOW PopupContructWindow;

        /// <summary>
        /// Replaces all seven callbacks at once. Any argument passed as null clears that callback.
        /// </summary>
        public void SetDelegateFunctons(
            OPENCTIWINDOW _openctiwindow,
            OPENCLOSECTIWINDOW _openclosectiwindow,
            INVALIDATECTIWINDOW _invalidatectiwindow,
            MSGCRITICAL _msgcritical,
            MSGYESNO _msgyesno,
            OPENCONTRUCTWINDOW _opencontructwindow,
            POPUPCONTRUCTWINDOW _popupcontructwindow
            )
        {
            OpenCtiWindow = _openctiwindow;
            OpenCloseCtiWindow = _openclosectiwindow;
            InvalidateCtiWindow = _invalidatectiwindow;
            MsgCritical = _msgcritical;
            MsgYesno = _msgyesno;
            OpenContructWindow = _opencontructwindow;
            PopupContructWindow = _popupcontructwindow;
        }
        #endregion

        #region "各クラスのオブジェクト"
        /// <summary>
        /// Assigned only by Open, so it is null until Open has run.
        /// </summary>
        public _400_MySql.MySql MySql;
        public _010_Module Md;
        public _005_Functions Fn;
        public _007_As As;
        public _008_Calc Calc;
        public _011_Oroshi Oroshi;
        public _012_Point Point;
        public _020_db_Account Account;
        public _020_db_Bank Bank;
        public _020_db_TksClass TksClass;
        public _020_db_TksKeisyo TksKeisyo;
        public _020_db_DeliveryClass DeliveryClass;
        public _020_db_IntroduceSection IntroduceSection;
        public _020_db_Introduce Introduce;
        public List<_020_db_Course> Course;
        public _020_db_CourseBase CourseBase;
        public _020_db_Section Section;
        public _020_db_Tekiyo Tekiyo;
        public _020_db_ItemClass ItemClass;
        public _020_db_SaleClass SaleClass;
        public _020_db_Maker Maker;
        public _020_db_Unit Unit;
        public _020_db_Staff Staff;
        public _020_db_Pattern Pattern;
        public _020_db_Message Message;
        public _020_db_PaymentClass PaymentClass;
        public _020_db_PaymentClass2 PaymentClass2;
        public _020_db_Item Item;
        public _020_db_Tks Tks;
        public _020_db_ItemTanka ItemTanka;
        public _020_db_AsItemTanka AsItemTanka;
        public _020_db_Holiday Holiday;
        public _501_PrnBill  PrnBill;
        public _502_PrnBillPostOffice PrnBillPostOffice;
        public _020_db_LongVacation LongVacation;
        public _020_db_TempClose TempClose;
        public _020_db_Payment Payment;
        public _020_db_Sale Sale;
        public _020_db_CTI Cti;
        public _020_db_SystemSetting Sys;
        public _900VB6LIKEMODULES._900_VB6Modules v6 { get; set; }
        public _017_PrintNHS PrintNHS;
        public _018_PrintSKS PrintSKS;
        public _020_db_Invoice Invoice;
        public _020_db_Trs Trs;
        public _020_db_Payment2 Payment2;
        public _020_db_Stock Stock;
        public _002_BackUpData BackUpData;
        public _001_License License;
        public _020_db_AutoMailSendSetting AutoMailSetting;
        public _020_db_Ts2Read Ts2Read;
        public _020_db_Bottle Bottle;
        public _001_Licence_TPW Tpw;
        public _001_Licence_Yamato Yamato;
        public _020_db_TksYoubi TksYoubi;
        public _009_Tax Tax;        
        public _002_BackUpDb BackUp;
        public _020_db_Mail Mail;
        public _020_db_BottleStock BottleStock;
        public _013_Map Map;
        public _020_db_DeviceLocation DeviceLocation;
        public _020_db_Navi DeliNavi;
        public _020_db_DeliMail DeliMail;
        public _020_db_Terminal Terminal;
        public _090_tcpservice TcpService;
        #endregion

        #region 各種初期化
        /// <summary>
        /// Works out the database name from the licence data and creates the connection factory. It
        /// reports whether a test connection could be opened and closed, returning false if it
        /// throws.
        /// </summary>
        public bool Open(_001_License.DATA l)
        {
            var ret = false;
            // The database name is "QDELI" followed by whatever v6.getINDEXKETA returns for the
            // licence's connect id. The same text is kept alone in connetdbnumber.
            connectdbname = "QDELI" + v6.getINDEXKETA(l.mysqlconnectid);
            connetdbnumber = v6.getINDEXKETA(l.mysqlconnectid);
            // The backup helper gets the same server, account and database before the connection
            // test, so AutoBackUp below has them even when the test fails.
            BackUp.SetDb(l.mysqlip, l.mysqlaccount, l.mysqlpassword, connectdbname);
            this.MySql = new _400_MySql.MySql(l.mysqlip, connectdbname, l.mysqlaccount, l.mysqlpassword,
               Properties.Resources.loader);
            // Any exception from Connect or Close is swallowed, leaving ret false. Callers only
            // see the boolean.
            try
            {
                using (var con = MySql.Connect())
                {
                    con.Close();   // Connect gives null when the server refuses
                    ret = true;
                }
            }
            catch (Exception)
            {
            }

            // Runs whether or not the test connection succeeded.
            BackUp.AutoBackUp();
            return ret;
        }
        #endregion

        #region "ローカルに保存するデータ"
        /// <summary>
        /// The key in the settings store under which every local value and login value below is
        /// read and written.
        /// </summary>
        private const string regKey = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
        public string RefarenceDataPath { get; set; } = "";
        public string BackUpPath { get; set; } = "";
        public string connectdbname = "";
        public string connetdbnumber = "";
        public string DeletePassword { get; set; } = "";
        public string LocalDataFolder { get; set; } = "";
        /// <summary>
        /// Interval between automatic sync passes, in minutes. LocalDataGet keeps it within 1 to
        /// 3600.
        /// </summary>
        public int SyncInterVal { get; set; } = 0;
        #endregion

        #region "ローカルデータ【取得／保存】"
        /// <summary>
        /// Reloads every local setting from the store, overwriting whatever is held in memory. Any
        /// unsaved in-memory change is lost, so call LocalDataPut first if one was made.
        /// </summary>
        public void LocalDataGet()
        {
            RefarenceDataPath = v6._getini(regKey, "REFARENCEDATAPATH");
            BackUpPath = v6._getini(regKey, "BACKUPPATH");
            DeletePassword = v6._getini(regKey, "DELETEPASSWORD");
            // An empty stored delete password falls back to the default defined on wndDeleteChk.
            if (DeletePassword.Length == 0)
            {
                DeletePassword = _900VB6LIKEMODULES.wndDeleteChk.DEFAULTPASSWORD;
            }
            SyncInterVal = v6.intValue(v6._getini(regKey, "SYNCINTERVAL"));
            // Values outside 1 to 3600 become 10. For example a missing value read as 0, or 5000,
            // becomes 10, while 60 stays 60.
            if (SyncInterVal < 1 || SyncInterVal > 3600)
            {
                SyncInterVal = 10;
            }
            // Unlike the other values, this is not stored. It is always rebuilt under the user's
            // LocalApplicationData folder.
            LocalDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\MITEBEX\QDELI";
        }
        /// <summary>
        /// Writes back the four stored values. LocalDataFolder is derived and never saved.
        /// </summary>
        public void LocalDataPut()
        {

            v6._putini(regKey, "REFARENCEDATAPATH", RefarenceDataPath);
            v6._putini(regKey, "BACKUPPATH", BackUpPath);
            v6._putini(regKey, "DELETEPASSWORD", DeletePassword);
            v6._putini(regKey, "SYNCINTERVAL", SyncInterVal);
        }
        #endregion

        #region "DatabaseFile"
        const string DATABASEFOLDER = "QDeliData";
        const string ITEMIMGFOLDER = "ITEMSCAN";
        const string TKSREFARENCEFOLDER = "TKSREFARENCE";
        public const string ITEMIMAGEFILENAME = "ITEMIMAGE.jpg";
        /// <summary>
        /// Returns the database data folder and creates it if needed. An empty stored PATH, or one
        /// that v6.lenDirFolder rejects, falls back to LocalDataFolder. For example, a stored
        /// "D:\Data" gives "D:\Data\QDeliData".
        /// </summary>
        public string datapath()
        {
            var p = v6._getini(regKey, "PATH");
            if(p.Length == 0)
            {
                p = LocalDataFolder;
            }else
            {
                if (!v6.lenDirFolder(p))
                {
                    p = LocalDataFolder;
                }
            }
            // Adds the separator only when it is missing, so "D:\Data\" and "D:\Data" both end up
            // as "D:\Data\QDeliData".
            if (!p.Substring(p.Length - 1, 1).Equals(@"\"))
            {
                p += @"\";
            }
            p += DATABASEFOLDER;
            v6.mkFolder(p);
            return p;
        }
        /// <summary>
        /// datapath always ends with the folder name, so the separator check always adds a
        /// backslash here.
        /// </summary>
        public string dbItemScanPath()
        {
            var p = datapath();
            if (!p.Substring(p.Length - 1, 1).Equals(@"\"))
            {
                p += @"\";
            }
            return p + ITEMIMGFOLDER;
        }
        /// <summary>
        /// Converts the numeric id to text with v6.getINDEXKETA, then uses the string overload.
        /// </summary>
        public string dbItemGetImagePath(int id)
        {
            return dbItemGetImagePath(v6.getINDEXKETA(id));
        }
        /// <summary>
        /// Groups images into subfolders named after the first four characters of the id. For
        /// example, id "12345678" gives ...\ITEMSCAN\1234\12345678. An id shorter than four
        /// characters makes Substring throw.
        /// </summary>
        string dbItemGetImagePath(string id)
        {
            return dbItemScanPath() + @"\" + id.Substring(0, 4) + @"\" + id;
        }
        public string dbTksRefarencePath()
        {
            var p = datapath();
            if (!p.Substring(p.Length - 1, 1).Equals(@"\"))
            {
                p += @"\";
            }
            return p + TKSREFARENCEFOLDER;
        }
        /// <summary>
        /// Uses the same four-character subfolder layout as the item image path, so id must be at
        /// least four characters long.
        /// </summary>
        public string dbTksGetRefarencePath(string id)
        {
            return dbTksRefarencePath() + @"\" + id.Substring(0, 4) + @"\" + id;
        }
        /// <summary>
        /// The setting value goes straight into the file name. For example, 2 gives
        /// ...\QDeliData\NHSHANKO2.jpg.
        /// </summary>
        public string dbNHSHankoImgPath(int settingValue)
        {
            var p = datapath();
            if (!p.Substring(p.Length - 1, 1).Equals(@"\"))
            {
                p += @"\";
            }
            return p + "NHSHANKO" + settingValue + ".jpg";
        }
        /// <summary>
        /// Same layout as dbNHSHankoImgPath with a different prefix. For example, 1 gives
        /// ...\QDeliData\SKSHANKO1.jpg.
        /// </summary>
        public string dbSKSHankoImgPath(int settingValue)
        {
            var p = datapath();
            if (!p.Substring(p.Length - 1, 1).Equals(@"\"))
            {
                p += @"\";
            }
            return p + "SKSHANKO" + settingValue + ".jpg";
        }
        #endregion

        #region "ログイン"
        public bool RememberMe { get; set; } = false;
        public bool AutoLogin { get; set; } = false;
        public string WebAccount { get; set; } = "";
        public string WebPassword { get; set; } = "";
        public _020_db_Account.ACCOUNTLEVEL WebAccountLevel { get; set; }
        public string WebName { get; set; } = "";
        public int ClientNo { get; set; } = 0;
        /// <summary>
        /// Resets the in-memory login to an empty account at PUBLIC level. It does not touch
        /// RememberMe, AutoLogin or the settings store.
        /// </summary>
        public void LoginInit()
        {
            WebAccount = "";
            WebPassword = "";
            WebAccountLevel = _020_db_Account.ACCOUNTLEVEL.PUBLIC;
            WebName = "";
            ClientNo = 0;
        }
        public void LoginGet()
        {
            WebAccount = v6._getini(regKey, "WEBACCOUNT");
            WebPassword = v6._getini(regKey, "WEBPASSWORD");
            // The stored number is cast straight to the enum, so a missing value is treated as 0
            // by v6.intValue and becomes whatever level has value 0.
            WebAccountLevel = (_020_db_Account.ACCOUNTLEVEL)v6.intValue(v6._getini(regKey, "WEBACCOUNTLEVEL"));
            WebName = v6._getini(regKey, "WEBNAME");
            // Only the exact text "1" counts as true. LoginPut writes "1" or "2", and anything
            // else read back is false.
            RememberMe = v6._getini(regKey, "REMEMBERME").Equals("1");
            AutoLogin = v6._getini(regKey, "AUTOLOGIN").Equals("1");
            ClientNo = v6.intValue(v6._getini(regKey, "CLIENTNO"));
        }
        public void LoginPut()
        {
            v6._putini(regKey, "WEBACCOUNT", WebAccount);
            v6._putini(regKey, "WEBPASSWORD", WebPassword);
            v6._putini(regKey, "WEBACCOUNTLEVEL", ((int)WebAccountLevel).ToString());
            v6._putini(regKey, "WEBNAME", WebName);
            // False is stored as "2", not "0". LoginGet treats anything other than "1" as false.
            v6._putini(regKey, "REMEMBERME", RememberMe ? "1" : "2");
            v6._putini(regKey, "AUTOLOGIN", AutoLogin ? "1" : "2");
            v6._putini(regKey, "CLIENTNO", ClientNo.ToString());
        }
        #endregion

        #region "PasswordList"
        const string PASSWORDLISTFILENAME = "ACCOUNTLIST";
        /// <summary>
        /// Cache flag for PasswordLists. While it is false, the next passwordlistGet reloads the
        /// list from the file.
        /// </summary>
        bool passwordlistIsLoad=false;
        List<PASSWORDLIST> PasswordLists = new List<PASSWORDLIST>();
        public class PASSWORDLIST
        {
            public string account { get; set; }
            public string password { get; set; }
        }
        /// <summary>
        /// Looks up the password for an exact, case-sensitive account match and returns an empty
        /// string when there is none.
        /// </summary>
        public string passwordGet(string account)
        {
            var ret = "";
            var i = passwordlistGet().FirstOrDefault(x => x.account.Equals(account));
            if(i!= null)
            {
                ret = i.password;
            }
            return ret;
        }
        public List<string> passwordAccountListGet()
        {
            var ret = new List<string>();
            foreach(var i in passwordlistGet())
            {
                ret.Add(i.account);
            }
            return ret;
        }
        /// <summary>
        /// Returns the accounts whose name begins with query, keeping file order.
        /// </summary>
        public List<string> passwordAccountListGet(string query)
        {
            var ret = new List<string>();
            foreach (var i in passwordlistGet().Where(x => x.account.StartsWith(query)))
            {
                ret.Add(i.account);
            }
            return ret;
        }
        /// <summary>
        /// Serves the cached list once loaded. Otherwise it reads the file, and passwordlistGetSub
        /// also replaces PasswordLists.
        /// </summary>
        private List<PASSWORDLIST> passwordlistGet()
        {
            var _i = PasswordLists;
            if (!passwordlistIsLoad)
            {
                _i = passwordlistGetSub();
                passwordlistIsLoad = true;
            }
            return _i;
        }
        /// <summary>
        /// Reads and decodes the account file. It calls LocalDataGet first so LocalDataFolder is
        /// set, which also reloads the other local settings.
        /// </summary>
        List<PASSWORDLIST> passwordlistGetSub()
        {
            var ret = new List<PASSWORDLIST>();
            LocalDataGet();
            v6.mkFolderX(LocalDataFolder);
            var v1 = v6.readFile(LocalDataFolder + @"\" + PASSWORDLISTFILENAME);
            // A missing or empty file, or one that decodes to nothing, yields an empty list.
            if (v1.Length > 0)
            {
                var v2 = v6.StringFromBase64Comp(v1);
                if (v2.Length > 0)
                {
                    foreach (var v3 in v2.Split('\n'))
                    {
                        // Strips line-break characters and turns tabs into commas, so both tab-
                        // and comma-separated rows parse. A row is kept only when strSplitCSV
                        // gives exactly two fields.
                        var v4 = v3.Replace("\r", "").Replace("\n", "").Replace("\t", ",");
                        var v0 = v6.strSplitCSV(v4);
                        if (v0.Length == 2)
                        {
                            PASSWORDLIST r = new PASSWORDLIST();
                            r.account = v0[0];
                            r.password = v0[1];
                            ret.Add(r);
                        }
                    }
                }
            }
            PasswordLists = ret;
            return ret;
        }
        /// <summary>
        /// Updates the password of an existing exact account match, or appends a new pair. It then
        /// rewrites the whole file from the full list.
        /// </summary>
        public void passwordlistPut(string account,string password)
        {
            var p = passwordlistGet();
            var i = p.FirstOrDefault(x=>x.account.Equals(account));
            if (i != null)
            {
                i.password = password;
            }else
            {
                PASSWORDLIST q = new PASSWORDLIST();
                q.account = account;
                q.password = password;
                p.Add(q);
            }
            var r = "";
            foreach(var w in p)
            {
                // Each pair is written as "account","password" followed by CRLF, which is the
                // shape passwordlistGetSub splits and parses when reading back.
                r += "\"" + w.account + "\",\"" + w.password + "\"\r\n";
            }
            LocalDataGet();
            v6.mkFolderX(LocalDataFolder);
            var v1 = LocalDataFolder + @"\" + PASSWORDLISTFILENAME;
            // The old file is removed before writing, so the new content replaces it entirely.
            v6.kill(v1);
            v6.txtFileWrite(v1, v6.Base64FromStringComp (r), false);
            // Clearing the flag makes the next read reload from the file just written instead of
            // using the list changed above.
            passwordlistIsLoad = false;
        }
        /// <summary>
        /// Deletes the account file and clears the cache flag, so the next lookup reads an absent
        /// file and gets an empty list.
        /// </summary>
        public void passwordlistRemove()
        {
            passwordlistIsLoad = false;
            LocalDataGet();
            v6.mkFolderX(LocalDataFolder);
            var v1 = LocalDataFolder + @"\" + PASSWORDLISTFILENAME;
            v6.kill(v1);
        }
        public void ForceCacheClear()
        {
            passwordlistRemove();
        }
        #endregion

        #region "顧客名の略名を作る"
        /// <summary>
        /// Builds a short customer name by removing company-form markers and branch or department
        /// words, then narrowing with vbStrNarrow. Two words are abbreviated rather than dropped:
        /// for example, "東西製作所" becomes "東西SS" before narrowing.
        /// </summary>
        public string ShortNameCreate(string name)
        {
            return v6.vbStrNarrow(name.Replace("㈱", "").Replace("(株)", "").Replace("㈲", "").Replace("(有)", "").Replace("株式会社", "").Replace("有限会社", "")
                .Replace("(資)", "").Replace("事業部", "").Replace("営業部", "").Replace("営業所", "").Replace("支店", "").Replace("支社", "").Replace("(財)", "")
                .Replace("製作所", "SS").Replace("鉄工所", "TK"));
        }
        /// <summary>
        /// Keeps the company form but shortens it. For example, "株式会社" becomes "(株)" and "有限会社"
        /// becomes "(有)", then the result is narrowed.
        /// </summary>
        public string ShortNameCreate2(string name)
        {
            return v6.vbStrNarrow(name.Replace("株式会社","(株)").Replace("有限会社","(有)"));
        }
        #endregion

        /// <summary>
        /// Returns the parsed value, or the current time when the text cannot be parsed. For
        /// example, "abc" gives DateTime.Now.
        /// </summary>
        public DateTime DateTimeConvert(string datetime)
        {
            var ret = DateTime.Now;
            DateTime d;
            if (DateTime.TryParse(datetime, out d))
            {
                ret = d;
            }
            return ret;
        }
        /// <summary>
        /// Ignores table and returns true for every input.
        /// </summary>
        public bool KanaModeCheck(string table)
        {
            return true;
        }

        #region "非同期処理をキャンセルする"
        /// <summary>
        /// The source belonging to the loop currently running. It is read and replaced under
        /// cancelSyncLock, and the completion step clears it.
        /// </summary>
        private System.Threading.CancellationTokenSource CancelSync { get; set; }
        public bool Canceled { get; set; }
        bool syncprogress = false;
        bool syncprogressflash = false;
        bool syncprogressflasheasy = false;
        private readonly object cancelSyncLock = new object();
        /// <summary>
        /// Starts a background loop that syncs at once and then every SyncInterVal minutes until
        /// cancelled. Each call makes its own CancellationTokenSource and becomes the one
        /// AutoSyncCancel stops.
        /// </summary>
        public void AutoSync()
        {
            Canceled = false;
            syncprogress = false;
            var cts = new CancellationTokenSource();
            lock (cancelSyncLock)
            {
                CancelSync = cts;
            }
            System.Threading.Tasks.Task.Factory.StartNew((object t) =>
            {
                do {
                    // When SyncProgressCancel is set, the pass is skipped but the loop still waits
                    // and keeps running.
                    if (!SyncProgressCancel)
                    {
                        syncprogress = true;
                        AutoSyncSub();
                        try
                        {
                            cts.Token.ThrowIfCancellationRequested();
                        }
                        catch (Exception)
                        {
                        }
                       
                        syncprogress = false;
                    }
                    // Waits SyncInterVal × 600 × 100 ms, which is SyncInterVal minutes. For
                    // example, 10 gives 6000 sleeps, about ten minutes. On cancel, each remaining
                    // outer step sleeps once for 100 ms before breaking.
                    for (var i = 0; i < SyncInterVal; i++)
                    {
                        for (var d = 0; d < 600; d++)
                        {
                            Thread.Sleep(100);
                            if (cts.IsCancellationRequested)
                            {
                                break;
                            }
                        }
                    }
                } while (!cts.IsCancellationRequested);
            }, cts.Token)
            .ContinueWith((System.Threading.Tasks.Task t) =>
            {
                // Clears the shared state only if no newer AutoSync call has replaced CancelSync,
                // so a stale loop finishing cannot reset a running one. Its own source is disposed
                // either way.
                lock (cancelSyncLock)
                {
                    if (CancelSync == cts)
                    {
                        syncprogress = false;
                        CancelSync = null;
                        Canceled = true;
                    }
                    cts.Dispose();
                }
            });
        }
        /// <summary>
        /// Opens one connection and runs a full sync pass over it. Any exception ends the pass
        /// without being reported.
        /// </summary>
        public void AutoSyncSub()
        {
            try
            {
                using (var con = MySql.Connect())
                {
                    AutoSyncSub(con);
                    con.Close();
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Refreshes the table helpers in a fixed order over the caller's connection. Between
        /// groups it checks the current cancel source and, if cancelled, closes the connection and
        /// returns without syncing the remaining groups.
        /// </summary>
        public void AutoSyncSub(MySqlConnection con)
        {
            Sys.Sync(con);
            Bank.Sync(con);
            Account.Sync(con);
            AsItemTanka.Sync(con);
            for (var i = 0; i < 8; i++)
            {
                Course[i].Sync(con);
            }
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            CourseBase.Sync(con);
            DeliveryClass.Sync(con);
            Holiday.Sync(con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            Introduce.Sync(con);
            IntroduceSection.Sync(con);
            Item.Sync(con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            ItemClass.Sync(con);
            ItemTanka.Sync(con);
            Maker.Sync(con);
            Message.Sync(con);
            Pattern.Sync(con);
            PaymentClass.Sync(con);
            PaymentClass2.Sync(con);
            Section.Sync(con);
            Staff.Sync(con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            Tekiyo.Sync(con);
            Tks.Sync(con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            TksClass.Sync(con);
            TksKeisyo.Sync(con);
            Trs.Sync(con);
            Unit.Sync(con);
            AutoMailSetting.Sync(con);
            Bottle.Sync(con);
            TksYoubi.Sync(con);
            SaleClass.Sync(con);
            DeliMail.Sync(con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
            // Runs after all table helpers have synced, so the bill list is built from freshly
            // refreshed data.
            Calc.BillDbList(true,con);
            if (CancelSync != null && CancelSync.IsCancellationRequested)
            {
                con.Close();
                return;
            }
        }
        /// <summary>
        /// Returns an empty string while no pass is running. During a pass it alternates between
        /// two symbols on each call, so polling it on a timer makes a blinking indicator.
        /// </summary>
        public string AutoSyncString()
        {
            var p = "";
            if (syncprogress)
            {
                if (syncprogressflash)
                {
                    p = "◎";
                }
                else
                {
                    p = "●";
                }
                syncprogressflash = !syncprogressflash;
            }
            return p;
        }
        /// <summary>
        /// Same as AutoSyncString but with its own toggle, so two callers polling at once each
        /// blink independently.
        /// </summary>
        public string AutoSyncStringEasy()
        {
            var p = "";
            if (syncprogress)
            {
                if (syncprogressflasheasy)
                {
                    p = "◎";
                }
                else
                {
                    p = "●";
                }
                syncprogressflasheasy = !syncprogressflasheasy;
            }
            return p;
        }

        /// <summary>
        /// Signals the current loop to stop. The loop finishes its pending checks and the
        /// completion step then clears CancelSync and sets Canceled.
        /// </summary>
        public void AutoSyncCancel()
        {
            lock (cancelSyncLock)
            {
                if (CancelSync != null)
                {
                    CancelSync.Cancel();
                }
            }
                
        }
        #endregion

        #region ｉｍｐ2019
        /// <summary>
        /// Checked at the top of each AutoSync pass. While it is true, passes are skipped without
        /// stopping the loop.
        /// </summary>
        public bool SyncProgressCancel = false;
        #endregion



        #region 帳票に関するサブメソッド
        /// <summary>
        /// Shows the general printer settings dialog modally, stored under its own printer key. The
        /// v6 parameter hides the property of the same name.
        /// </summary>
        public void prn_public(_900VB6LIKEMODULES._900_VB6Modules v6)
        {
            var w = new _500PRNMODULES.wndOutputPrnSetting_Public(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC", "一般帳票プリンタ設定",v6,Properties.Resources.qdeliicon);
            w.ShowDialog();
        }
        /// <summary>
        /// Same dialog as the first overload, but shown modally over the given owner window.
        /// </summary>
        public void prn_public(_900VB6LIKEMODULES._900_VB6Modules v6,IWin32Window wb)
        {
            var w = new _500PRNMODULES.wndOutputPrnSetting_Public(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC", "一般帳票プリンタ設定", v6, Properties.Resources.qdeliicon);
            w.ShowDialog(wb);
        }
        #endregion

        /// <summary>
        /// Prepares the schema. If SystemSetting already exists, it only initializes system
        /// settings. Otherwise it concatenates every helper's CreateQuery text into one batch, runs
        /// it, and initializes settings as new if that succeeds. It returns that outcome.
        /// </summary>
        public bool Create()
        {
            bool ret = false;
            try
            {
                using (var con = MySql.Connect())
                {
                    if (MySql.IsExistTable("SystemSetting", con))
                    {
                        Sys.Initialize(false, con);
                        ret = true;
                    }
                    else
                    {
                        // All CREATE statements go into one string sent in a single
                        // ExecuteNonQuery call, so each helper's query text must end its own
                        // statements.
                        var q = As.CreateQuery();
                        q += Calc.CreateQuery();
                        q += Account.CreateQuery();
                        q += AsItemTanka.CreateQuery();
                        q += Bank.CreateQuery();
                        for (var i = 0; i < 8; i++)
                        {
                            q += Course[i].CreateQuery();
                        }
                        q += CourseBase.CreateQuery();
                        q += Cti.CreateQuery();
                        q += DeliveryClass.CreateQuery();
                        q += Holiday.CreateQuery();
                        q += Introduce.CreateQuery();
                        q += IntroduceSection.CreateQuery();
                        q += Invoice.CreateQuery();
                        q += Item.CreateQuery();
                        q += ItemClass.CreateQuery();
                        q += ItemTanka.CreateQuery();
                        q += LongVacation.CreateQuery();
                        q += Maker.CreateQuery();
                        q += Message.CreateQuery();
                        q += Pattern.CreateQuery();
                        q += Payment.CreateQuery();
                        q += Payment2.CreateQuery();
                        q += PaymentClass.CreateQuery();
                        q += PaymentClass2.CreateQuery();
                        q += Sale.CreateQuery();
                        q += SaleClass.CreateQuery();
                        q += Section.CreateQuery();
                        q += Staff.CreateQuery();
                        q += Stock.CreateQuery();
                        q += Sys.CreateQuery();
                        q += Tekiyo.CreateQuery();
                        q += TempClose.CreateQuery();
                        q += Tks.CreateQuery();
                        q += TksClass.CreateQuery();
                        q += TksKeisyo.CreateQuery();
                        q += Trs.CreateQuery();
                        q += Unit.CreateQuery();
                        q += AutoMailSetting.CreateQuery();
                        q += Ts2Read.CreateQuery();
                        q += Bottle.CreateQuery();
                        ret = MySql.ExecuteNonQuery(q,con);
                        if (ret)
                        {
                            Sys.Initialize(true,con);
                        }
                    }
                    // These Create and Alter steps run on every call, whether the tables already
                    // existed or were just made, and even when the batch above returned false.
                    Ts2Read.Create(con);
                    Item.Alter(con);
                    Tks.Alter(con);
                    Trs.Alter(con);
                    Invoice.Alter(con);
                    TksYoubi.Create(con);
                    Staff.Alter(con);
                    Sale.Alter(con);
                    Payment.Alter(con);
                    Mail.Alter(con);
                    BottleStock.Create(con);
                    for (var i = 0; i < 8; i++)
                    {
                        Course[i].Alter(con);
                    }
                    DeviceLocation.Create(con);
                    DeliNavi.Create(con);
                    DeliNavi.Alter(con);
                    DeliMail.Create(con);
                    con.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return ret;
        }

    }
}

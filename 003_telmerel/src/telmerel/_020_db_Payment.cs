/*
 * Stores payment slips in MySQL as a header table (TABLE1), a line table (TABLE2) whose refid
 * holds the header id, and a separate log table (TABLELOG). The nested DATA, DATASUB and DATALOG
 * classes each carry one row. Each reader and DataRow overload of Set, SetSub and SetLog hands its
 * columns to a single builder, and the Set and SetSub builders also derive CODEINDEX and TKSINDEX.
 * Create builds the three tables and Alter adds the device and EDITTIME columns that the header
 * and line readers expect, so both must run before those rows are read. Init and InitSub prepare a
 * blank slip with the next code, while Get, GetFromCode, List and ListSub read headers and lines
 * back.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO.Ports;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using _400_MySql;
using MySql.Data.MySqlClient;

// *******************************************
// 配送　支払い伝票　テーブル作成（MySql版）
// *******************************************
// 支払い伝票
//  テーブル作成
//  データセット
//  データ取得
//  データ保存

namespace telmerel
{
    public partial class _020_db_Payment
    {
        /// <summary>
        /// Set once by the constructor and then used by every query and row builder in this class.
        /// </summary>
        _020_db           db;
        _900_VB6Modules   v6;

        // 16) レジストリ設定
        public string     REGKEY    = "SOFTWARE\\MITEBEX\\QDELI5\\" + "\\" + "PAYMENT";
        public string     INDEXKETA = "00000000";
        
        /// <summary>
        /// Table names are spliced into every SQL string here, so renaming one changes CreateQuery,
        /// Alter and all queries at once, but not the tables that already exist in a database.
        /// </summary>
        private string    TABLE1 = "Payment";
        /// <summary>
        /// Line table; each row's refid holds the id of its header row in TABLE1.
        /// </summary>
        private string    TABLE2 = "PaymentSub";
        /// <summary>
        /// Log table whose rows map to DATALOG; its IndexStr column is read into DATALOG.Index.
        /// </summary>
        private string    TABLELOG = "PaymentLog";

        // 支払い伝票ライブラリ
        public _020_db_Payment(_020_db _db)
        {
            // Keeps the passed object and its v6 member so that both come from the same instance;
            // a null _db makes this line throw a NullReferenceException.
            db = _db;
            v6 = db.v6;
        }

        //  データ受渡
        public class DATA
        {
            /// <summary>
            /// Header row of TABLE1, with field names matching the column names. CODEINDEX and
            /// TKSINDEX are never taken from the row, because Set recomputes them every time, and
            /// the table's IndexStr column has no field here.
            /// </summary>
            public int id;
            public string Code;
            public string Date;
            public string TksCode;
            public string StaffCode;
            public string BankICode;
            public string BankIType;
            public string BankCode;
            public string BankName;
            public string BankShitenName;
            public string BankType;
            public string BankNum;
            public string BankMeigi;
            public string BankTksCode;
            public string Memo;
            public int saleid;
            public string CODEINDEX;
            public string TKSINDEX;
            public string ADDCL;
            public string ADDTIME;
            public string EDITCL;
            public string EDITTIME;
            /// <summary>
            /// Lines of this slip; GetSub fills it from TABLE2 rows whose refid equals id, while
            /// List leaves it empty.
            /// </summary>
            public List<DATASUB> sub;
            /// <summary>
            /// These two fields exist as columns only after Alter has run on TABLE1.
            /// </summary>
            public string devicessid;
            public int deviceid;
        }
        /// <summary>
        /// Single builder that the other Set overloads call. Every value is copied as given except
        /// the two index fields: CODEINDEX comes from Code alone, and TKSINDEX joins, in this
        /// order, v6.getINDEXKETA(TksCode), Date and v6.getINDEXKETA(id). Because id is part of
        /// TKSINDEX, a slip built before it has a database id, as Init does with id 0, carries the
        /// index for id 0.
        /// </summary>
        public  DATA Set(
            int        id
            , string   Code 
            , string   Date 
            , string   TksCode 
            , string   StaffCode 
            , string   BankICode 
            , string   BankIType 
            , string   BankCode 
            , string   BankName 
            , string   BankShitenName 
            , string   BankType 
            , string   BankNum 
            , string   BankMeigi 
            , string   BankTksCode 
            , string   Memo 
            , int      saleid 
            , string   ADDCL 
            , string   ADDTIME 
            , string   EDITCL 
            , string   EDITTIME
            , int      deviceid
            , string   devicessid
            , List<DATASUB> sub)
        {
            return new DATA
            {
                id               = id               ,
                Code             = Code             ,
                Date             = Date             ,
                TksCode          = TksCode          ,
                StaffCode        = StaffCode        ,
                BankICode        = BankICode        ,
                BankIType        = BankIType        ,
                BankCode         = BankCode         ,
                BankName         = BankName         ,
                BankShitenName   = BankShitenName   ,
                BankType         = BankType         ,
                BankNum          = BankNum          ,
                BankMeigi        = BankMeigi        ,
                BankTksCode      = BankTksCode      ,
                Memo             = Memo             ,
                saleid           = saleid           ,
                CODEINDEX        = v6.getINDEXKETA(Code)          ,
                TKSINDEX         = v6.getINDEXKETA(TksCode) + Date + v6.getINDEXKETA(id)         ,
                ADDCL            = ADDCL            ,
                ADDTIME          = ADDTIME          ,
                EDITCL           = EDITCL           ,
                EDITTIME         = EDITTIME         ,
                deviceid         = deviceid         ,
                devicessid       = devicessid       ,
                sub              = sub
            };
        }
        /// <summary>
        /// Maps a reader row by column name. The indexer throws if a column is missing, so deviceid
        /// and devicessid must already exist (see Alter), and the reader must already sit on a row
        /// after Read().
        /// </summary>
        public DATA Set(MySql.Data.MySqlClient.MySqlDataReader dr, List<DATASUB> sub)
        {
            return Set(
                 v6.intValue(dr["id"])
                , v6.srTrim(dr["Code"])
                , v6.srTrim(dr["Date"])
                , v6.srTrim(dr["TksCode"])
                , v6.srTrim(dr["StaffCode"])
                , v6.srTrim(dr["BankICode"])
                , v6.srTrim(dr["BankIType"])
                , v6.srTrim(dr["BankCode"])
                , v6.srTrim(dr["BankName"])
                , v6.srTrim(dr["BankShitenName"])
                , v6.srTrim(dr["BankType"])
                , v6.srTrim(dr["BankNum"])
                , v6.srTrim(dr["BankMeigi"])
                , v6.srTrim(dr["BankTksCode"])
                , v6.srTrim(dr["Memo"])
                , v6.intValue(dr["saleid"])
                , v6.srTrim(dr["ADDCL"])
                , v6.srTrim(dr["ADDTIME"])
                , v6.srTrim(dr["EDITCL"])
                , v6.srTrim(dr["EDITTIME"])
                , v6.intValue(dr["deviceid"])
                , v6.srTrim(dr["devicessid"])
                , sub);
        }
        /// <summary>
        /// Same mapping as the reader overload, for rows filled by a DataAdapter; keep both column
        /// lists in step whenever a column is added.
        /// </summary>
        public DATA Set(System.Data.DataRow dr, List<DATASUB> sub)
        {
            return Set(
                 v6.intValue(dr["id"])
                , v6.srTrim(dr["Code"])
                , v6.srTrim(dr["Date"])
                , v6.srTrim(dr["TksCode"])
                , v6.srTrim(dr["StaffCode"])
                , v6.srTrim(dr["BankICode"])
                , v6.srTrim(dr["BankIType"])
                , v6.srTrim(dr["BankCode"])
                , v6.srTrim(dr["BankName"])
                , v6.srTrim(dr["BankShitenName"])
                , v6.srTrim(dr["BankType"])
                , v6.srTrim(dr["BankNum"])
                , v6.srTrim(dr["BankMeigi"])
                , v6.srTrim(dr["BankTksCode"])
                , v6.srTrim(dr["Memo"])
                , v6.intValue(dr["saleid"])
                , v6.srTrim(dr["ADDCL"])
                , v6.srTrim(dr["ADDTIME"])
                , v6.srTrim(dr["EDITCL"])
                , v6.srTrim(dr["EDITTIME"])
                , v6.intValue(dr["deviceid"])
                , v6.srTrim(dr["devicessid"])
                , sub);
        }

        /// <summary>
        /// Line row of TABLE2; refid is the id of the owning DATA header, and Kingaku is held as
        /// text, matching its varchar(20) column.
        /// </summary>
        public class DATASUB
        {
            public int id;
            public int refid;
            public string Code;
            public string Date;
            public string TksCode;
            public string StaffCode;
            public string BankICode;
            public string BankIType;
            public string BankCode;
            public string BankName;
            public string BankShitenName;
            public string BankType;
            public string BankNum;
            public string BankMeigi;
            public string BankTksCode;
            public string PaymentClassCode;
            public string Kingaku;
            public string Memo;
            public string CODEINDEX;
            public string TKSINDEX;
            public int deviceid;
            public string devicessid;
            public string EDITTIME;
        }
        /// <summary>
        /// Line builder behind both SetSub overloads; it derives CODEINDEX and TKSINDEX the same
        /// way as Set, but uses the line's own id, and the edittime parameter fills EDITTIME.
        /// </summary>
        public  DATASUB SetSub(
            int        id
            , int      refid
            , string   Code 
            , string   Date 
            , string   TksCode 
            , string   StaffCode 
            , string   BankICode 
            , string   BankIType 
            , string   BankCode 
            , string   BankName 
            , string   BankShitenName 
            , string   BankType 
            , string   BankNum 
            , string   BankMeigi 
            , string   BankTksCode 
            , string   PaymentClassCode 
            , string   Kingaku 
            , string   Memo
            , int      deviceid
            , string   devicessid
            , string   edittime)
        {
            return new DATASUB
            {
                  id                = id
                , refid             = refid
                , Code              = Code 
                , Date              = Date 
                , TksCode           = TksCode 
                , StaffCode         = StaffCode 
                , BankICode         = BankICode 
                , BankIType         = BankIType 
                , BankCode          = BankCode 
                , BankName          = BankName 
                , BankShitenName    = BankShitenName 
                , BankType          = BankType 
                , BankNum           = BankNum 
                , BankMeigi         = BankMeigi 
                , BankTksCode       = BankTksCode 
                , PaymentClassCode  = PaymentClassCode 
                , Kingaku           = Kingaku 
                , Memo              = Memo
                , CODEINDEX         = v6.getINDEXKETA(Code)
                , TKSINDEX          = v6.getINDEXKETA(TksCode) + Date + v6.getINDEXKETA(id)
                , deviceid          = deviceid                       
                , devicessid        = devicessid
                , EDITTIME          = edittime
            };
        }
        /// <summary>
        /// Reads one TABLE2 row; EDITTIME, deviceid and devicessid are columns added by Alter, so
        /// this throws on a table that Alter has not yet updated.
        /// </summary>
        public DATASUB SetSub(MySql.Data.MySqlClient.MySqlDataReader dr)
        {
            return SetSub(
                 v6.intValue(dr["id"])
                , v6.intValue(dr["refid"])
                , v6.srTrim(dr["Code"])
                , v6.srTrim(dr["Date"])
                , v6.srTrim(dr["TksCode"])
                , v6.srTrim(dr["StaffCode"])
                , v6.srTrim(dr["BankICode"])
                , v6.srTrim(dr["BankIType"])
                , v6.srTrim(dr["BankCode"])
                , v6.srTrim(dr["BankName"])
                , v6.srTrim(dr["BankShitenName"])
                , v6.srTrim(dr["BankType"])
                , v6.srTrim(dr["BankNum"])
                , v6.srTrim(dr["BankMeigi"])
                , v6.srTrim(dr["BankTksCode"])
                , v6.srTrim(dr["PaymentClassCode"])
                , v6.srTrim(dr["Kingaku"])
                , v6.srTrim(dr["Memo"])
                , v6.intValue(dr["deviceid"])
                , v6.srTrim(dr["devicessid"])
                , v6.srTrim(dr["EDITTIME"]));
        }
        /// <summary>
        /// DataRow form of the reader overload, used by ListSub.
        /// </summary>
        public DATASUB SetSub(System.Data.DataRow dr)
        {
            return SetSub(
                 v6.intValue(dr["id"])
                , v6.intValue(dr["refid"])
                , v6.srTrim(dr["Code"])
                , v6.srTrim(dr["Date"])
                , v6.srTrim(dr["TksCode"])
                , v6.srTrim(dr["StaffCode"])
                , v6.srTrim(dr["BankICode"])
                , v6.srTrim(dr["BankIType"])
                , v6.srTrim(dr["BankCode"])
                , v6.srTrim(dr["BankName"])
                , v6.srTrim(dr["BankShitenName"])
                , v6.srTrim(dr["BankType"])
                , v6.srTrim(dr["BankNum"])
                , v6.srTrim(dr["BankMeigi"])
                , v6.srTrim(dr["BankTksCode"])
                , v6.srTrim(dr["PaymentClassCode"])
                , v6.srTrim(dr["Kingaku"])
                , v6.srTrim(dr["Memo"])
                , v6.intValue(dr["deviceid"])
                , v6.srTrim(dr["devicessid"])
                , v6.srTrim(dr["EDITTIME"]));
        }


        /// <summary>
        /// Row of TABLELOG; unlike the other two classes it has no derived index fields and no
        /// device fields.
        /// </summary>
        public class DATALOG
        {
            public int id;
            public string Index;
            public string SDate;
            public string Flag;
            public string Date1;
            public string Date2;
            public string Kubun;
            public string Course1Code;
            public string Course1Name;
            public string Course2Code;
            public string Course2Name;
            public string Course3Code;
            public string Course3Name;
            public string Course4Code;
            public string Course4Name;
            public string Tks1Code;
            public string Tks1Name;
            public string Tks2Code;
            public string Tks2Name;
            public string ADDCL;
            public string ADDTIME;
        }
        /// <summary>
        /// Copies every argument unchanged, with no derived values.
        /// </summary>
        public  DATALOG SetLog(
            int id,
            string Index,
            string SDate,
            string Flag,
            string Date1,
            string Date2,
            string Kubun,
            string Course1Code,
            string Course1Name,
            string Course2Code,
            string Course2Name,
            string Course3Code,
            string Course3Name,
            string Course4Code,
            string Course4Name,
            string Tks1Code,
            string Tks1Name,
            string Tks2Code,
            string Tks2Name,
            string ADDCL,
            string ADDTIME)
        {
            return new DATALOG
            {
                id = id,
                Index = Index,
                SDate = SDate,
                Flag = Flag,
                Date1 = Date1,
                Date2 = Date2,
                Kubun = Kubun,
                Course1Code = Course1Code,
                Course1Name = Course1Name,
                Course2Code = Course2Code,
                Course2Name = Course2Name,
                Course3Code = Course3Code,
                Course3Name = Course3Name,
                Course4Code = Course4Code,
                Course4Name = Course4Name,
                Tks1Code = Tks1Code,
                Tks1Name = Tks1Name,
                Tks2Code = Tks2Code,
                Tks2Name = Tks2Name,
                ADDCL = ADDCL,
                ADDTIME = ADDTIME
            };
        }
        /// <summary>
        /// Column IndexStr feeds the Index field; every other column shares its field's name.
        /// </summary>
        public DATALOG SetLog(MySql.Data.MySqlClient.MySqlDataReader dr)
        {
            return SetLog(
                 v6.intValue(dr["id"])
                 , v6.srTrim(dr["IndexStr"])
                 , v6.srTrim(dr["SDate"])
                 , v6.srTrim(dr["Flag"])
                 , v6.srTrim(dr["Date1"])
                 , v6.srTrim(dr["Date2"])
                 , v6.srTrim(dr["Kubun"])
                 , v6.srTrim(dr["Course1Code"])
                 , v6.srTrim(dr["Course1Name"])
                 , v6.srTrim(dr["Course2Code"])
                 , v6.srTrim(dr["Course2Name"])
                 , v6.srTrim(dr["Course3Code"])
                 , v6.srTrim(dr["Course3Name"])
                 , v6.srTrim(dr["Course4Code"])
                 , v6.srTrim(dr["Course4Name"])
                 , v6.srTrim(dr["Tks1Code"])
                 , v6.srTrim(dr["Tks1Name"])
                 , v6.srTrim(dr["Tks2Code"])
                 , v6.srTrim(dr["Tks2Name"])
                 , v6.srTrim(dr["ADDCL"])
                 , v6.srTrim(dr["ADDTIME"]));
        }
        /// <summary>
        /// DataRow form of the same log mapping.
        /// </summary>
        public DATALOG SetLog(System.Data.DataRow dr)
        {
            return SetLog(
                 v6.intValue(dr["id"])
                 , v6.srTrim(dr["IndexStr"])
                 , v6.srTrim(dr["SDate"])
                 , v6.srTrim(dr["Flag"])
                 , v6.srTrim(dr["Date1"])
                 , v6.srTrim(dr["Date2"])
                 , v6.srTrim(dr["Kubun"])
                 , v6.srTrim(dr["Course1Code"])
                 , v6.srTrim(dr["Course1Name"])
                 , v6.srTrim(dr["Course2Code"])
                 , v6.srTrim(dr["Course2Name"])
                 , v6.srTrim(dr["Course3Code"])
                 , v6.srTrim(dr["Course3Name"])
                 , v6.srTrim(dr["Course4Code"])
                 , v6.srTrim(dr["Course4Name"])
                 , v6.srTrim(dr["Tks1Code"])
                 , v6.srTrim(dr["Tks1Name"])
                 , v6.srTrim(dr["Tks2Code"])
                 , v6.srTrim(dr["Tks2Name"])
                 , v6.srTrim(dr["ADDCL"])
                 , v6.srTrim(dr["ADDTIME"]));
        }


        //-------------------------------------------
        // 1. テーブル作成
        //-------------------------------------------
        public void Create(MySql.Data.MySqlClient.MySqlConnection con)
        {
            // Sends all three CREATE statements in one call. IF NOT EXISTS leaves existing tables
            // untouched, but the tables it creates lack the columns that only Alter adds.
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }
        public string CreateQuery()
        {
            // The returned string holds three semicolon-separated statements that Create sends in
            // a single ExecuteNonQuery call.
            string Q = "";
            Q += "CREATE TABLE IF NOT EXISTS " + TABLE1 + " (";
            Q += "id              int AUTO_INCREMENT,"
             + "IndexStr          varchar(50)"
             + ",Code             varchar(10)"
             + ",Date             varchar(20)"
             + ",TksCode          varchar(10)"
             + ",StaffCode        varchar(10)"
             + ",BankICode        varchar(10)"
             + ",BankIType        varchar(2)"
             + ",BankCode         varchar(10)"
             + ",BankName         varchar(50)"
             + ",BankShitenName   varchar(50)"
             + ",BankType         varchar(2)"
             + ",BankNum          varchar(20)"
             + ",BankMeigi        varchar(50)"
             + ",BankTksCode      varchar(50)"
             + ",Memo             varchar(100)"
             + ",saleid           int"
             + ",CODEINDEX        varchar(10)"
             + ",TKSINDEX         varchar(50)"
             + ",ADDCL            varchar(10)"
             + ",ADDTIME          varchar(30)"
             + ",EDITCL           varchar(10)"
             + ",EDITTIME         varchar(30)";
            // id is the auto-increment key, so inserts leave it to the server; the TKSINDEX that
            // Set builds includes this id.
            Q += ",PRIMARY KEY(id));";

            // Lines table; deviceid, devicessid and EDITTIME are absent here and come from Alter.
            Q += "CREATE TABLE IF NOT EXISTS " + TABLE2 + " (";
            Q += "id                  int AUTO_INCREMENT,"
               + "refid               int"
               + ",Code               varchar(10)"
               + ",Date               varchar(20)"
               + ",TksCode            varchar(10)"
               + ",StaffCode          varchar(10)"
               + ",BankICode          varchar(10)"
               + ",BankIType          varchar(2)"
               + ",BankCode           varchar(10)"
               + ",BankName           varchar(50)"
               + ",BankShitenName     varchar(50)"
               + ",BankType           varchar(2)"
               + ",BankNum            varchar(20)"
               + ",BankMeigi          varchar(50)"
               + ",BankTksCode        varchar(50)"
               + ",PaymentClassCode   varchar(10)"
               + ",Kingaku            varchar(20)"
               + ",Memo               varchar(100)"
               + ",CODEINDEX          varchar(10)"
               + ",TKSINDEX           varchar(50)";
            Q += ",PRIMARY KEY(id));";

            // Log table; its IndexStr column is read into DATALOG.Index by SetLog.
            Q += "CREATE TABLE IF NOT EXISTS " + TABLELOG + " (";
            Q += "id              int AUTO_INCREMENT,"
             + "IndexStr          varchar(50)"
             + ",SDate             varchar(30)"
             + ",Flag             varchar(2)"
             + ",Date1            varchar(20)"
             + ",Date2            varchar(20)"
             + ",Kubun            varchar(2)"
             + ",Course1Code      varchar(10)"
             + ",Course1Name      varchar(50)"
             + ",Course2Code      varchar(10)"
             + ",Course2Name      varchar(50)"
             + ",Course3Code      varchar(10)"
             + ",Course3Name      varchar(50)"
             + ",Course4Code      varchar(10)"
             + ",Course4Name      varchar(50)"
             + ",Tks1Code         varchar(10)"
             + ",Tks1Name         varchar(50)"
             + ",Tks2Code         varchar(10)"
             + ",Tks2Name         varchar(50)"
             + ",ADDCL            varchar(10)"
             + ",ADDTIME          varchar(30)";
            Q += ",PRIMARY KEY(id));";

            return Q;
        }

        /// <summary>
        /// Brings tables up to the columns that the Set and SetSub readers expect; call it after
        /// Create. Each step checks before it alters, so running it again does nothing more.
        /// </summary>
        public void Alter(MySql.Data.MySqlClient.MySqlConnection con)
        {
            var sql = "";
            // Only TABLE1 is checked, yet the block adds deviceid and devicessid to both tables,
            // so the two tables are expected to gain these columns together.
            if (db.MySql.IsExistsColumn(TABLE1, "deviceid", con) == false)
            {
                sql = "";
                sql += "ALTER TABLE " + TABLE1 + " ADD deviceid int,ADD devicessid varchar(50);";
                sql += "ALTER TABLE " + TABLE2 + " ADD deviceid int,ADD devicessid varchar(50);";
                db.MySql.ExecuteNonQuery(sql, con);
            }
            // Checked on its own, so a TABLE2 that already has deviceid can still gain EDITTIME
            // later.
            if (db.MySql.IsExistsColumn(TABLE2, "EDITTIME", con) == false)
            {
                sql = "";
                sql += "ALTER TABLE " + TABLE2 + " ADD EDITTIME varchar(30);";
                db.MySql.ExecuteNonQuery(sql, con);
            }
        }


        //-------------------------------------------
        // INIT STRUCT
        //-------------------------------------------
        public DATA Init(string date, string tks)
        {
            // Blank slip: id 0 and an empty Code until InitSub fills it, saleid -1, and both the
            // add and edit client fields set to db.ClientNo. ADDTIME and EDITTIME come from two
            // separate v6.timeNow() calls.
            return Set(
                 0
              , ""        // Code
              , date      // date
              , tks       // tks
              , ""        // StaffCode
              , ""        // BankICode
              , ""        // BankIType
              , ""        // BankCode
              , ""        // BankName
              , ""        // BankShitenName
              , ""        // BankType
              , ""        // BankNum
              , ""        // BankMeigi
              , ""        // BankTksCode

              , ""        // Memo
              , -1        // saleid
              , db.ClientNo.ToString()
              , v6.timeNow()
              , db.ClientNo.ToString()
              , v6.timeNow()
              , 0         // deviceid
              , ""        // devicessid
              , new List<DATASUB>());
        }
        /// <summary>
        /// Has the same (object, connection) shape as GetSub. obj must expose members named date
        /// and tks, which are read here through dynamic binding; an anonymous object built in this
        /// assembly satisfies that.
        /// </summary>
        public object InitSub(object obj, MySql.Data.MySqlClient.MySqlConnection con)
        {
            string date = ((dynamic)obj).date;
            string tks = ((dynamic)obj).tks;
            DATA Res = Init(date, tks);
            // Code is replaced after Set has run, so CODEINDEX must be recomputed for it; TKSINDEX
            // needs no update because it is built from TksCode, Date and id, not from Code.
            Res.Code = NewCode(con);
            Res.CODEINDEX = v6.getINDEXKETA(Res.Code);
            return Res;
        }

        //-------------------------------------------
        // 新しいコード
        //-------------------------------------------
        public string NewCode()
        {
            string newCode = "1";
            try
            {
                // The using disposes the connection even if NewCode(con) throws, after which the
                // catch leaves the result at "1", so a failed connect or query also yields "1".
                using (MySql.Data.MySqlClient.MySqlConnection con = db.MySql.Connect())
                {
                    newCode = NewCode(con);
                    con.Close();
                }
            }
            catch (Exception ex)
            {
            }
            return newCode;
        }
        public string NewCode(MySql.Data.MySqlClient.MySqlConnection con)
        {
            // "1" is the first code of an empty table; a failed query is passed on to the caller.
            string newCode = "1";
            try
            {
                // Takes the largest CODEINDEX in TABLE1 and adds one: if the highest stored value
                // reads as 41 through v6.intValue, the new code is "42".
                using (MySqlCommand cmd = new MySqlCommand("SELECT max(CODEINDEX) as codeindex_max FROM " + TABLE1, con))
                {
                    newCode = (v6.intValue(cmd.ExecuteScalar()) + 1).ToString();
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return newCode;
        }

        //-------------------------------------------
        // データ取得
        //-------------------------------------------
        public  DATA   Get( int id, IWin32Window f )
        {
            // Stays null unless the threaded run ends with status OK and GetSub returns a slip.
            DATA rtn = null;

            // MySqlデータベース
            // 「db.MySql.Execute」にて別スレッド実行
            //  「GetSub」が別スレッド実行メソッド
            //   引数１「id」
            //   引数２「接続」、引数３「メソドのパラメーター」
            //   DataReaderが使用中は別の「SQL文」は実行できないため、
            //   ループ中に「SQL文」いれる場合は、２つ「接続」を開いて実行する
            //
            _400_MySql.MySql.WNDSQL Res = db.MySql.Execute(
                "取得中･･･",
                new { id = id },
                GetSub,
                f
            );
            // Any status other than OK leaves rtn null, so callers test the result for null rather
            // than catching an exception.
            if (Res.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                var obj = Res.Obj;
                if (obj != null)
                {
                    rtn = obj;
                }
            }

            return rtn;
        }
        /// <summary>
        /// Runs inside db.MySql.Execute on the connection it supplies. The lines are read first and
        /// their reader is closed before the header query starts on the same connection. If the
        /// header query finds no row or throws, the result is null even when lines were found; if
        /// the line query throws, the header still returns with whatever lines were added before
        /// the failure.
        /// </summary>
        public dynamic GetSub(object obj, MySql.Data.MySqlClient.MySqlConnection con)
        {
            DATA rtn = null;

            // obj must carry an int member named id, as the anonymous object built in Get does.
            int id = ((dynamic)obj).id;
            List<DATASUB>  sub = new List<DATASUB>();

            // 取得品目
            try
            {
                // id is an int, so its digits go straight into the SQL text; ORDER BY id returns
                // the lines in ascending order of their auto-increment key.
                using (MySqlCommand cmd = new MySqlCommand(
                    "SELECT * FROM " + TABLE2 + " WHERE refid=" + id.ToString() + " ORDER BY id", con))
                {
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        while (dr.Read())
                        {
                            sub.Add(SetSub(dr));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            try
            {
                using (MySqlCommand cmd = new MySqlCommand(
                    "SELECT * FROM " + TABLE1 + " WHERE id=" + id.ToString(), con))
                {
                    using (MySqlDataReader dr = cmd.ExecuteReader())
                    {
                        if (dr.Read())
                        {
                            // The sub list built above becomes this slip's line list.
                            rtn = Set(dr, sub);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }

            return rtn;

        }
        /// <summary>
        /// Looks up the header id for a slip code, returning -1 if the query throws; a null code is
        /// bound as an empty string.
        /// </summary>
        public int GetFromCode(string code, MySql.Data.MySqlClient.MySqlConnection con)
        {
            int id = -1;
            try
            {
                using (MySqlCommand cmd = new MySqlCommand(
                    "SELECT id FROM " + TABLE1 + " WHERE Code=@code", con))
                {
                    cmd.Parameters.AddWithValue("@code", code ?? "");
                    id = v6.intValue(cmd.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
            }
            return id;
        }

        //-------------------------------------------
        // リスト取得
        //-------------------------------------------
        public List<DATASUB> ListSub(string tks, string date1, string date2, MySql.Data.MySqlClient.MySqlConnection con)
        {
            // Each of tks, date1 and date2 adds its filter only when non-empty, joined with AND,
            // and a null argument throws at its Length check. Example: tks "12", an empty date1
            // and date2 "B" give WHERE TksCode=@tks AND Date<=@date2, while three empty strings
            // return every line. There is no ORDER BY, so the row order is whatever the server
            // returns.
            List<DATASUB> rtn = new List<DATASUB>();

            string Q = "";

            Q = "SELECT * FROM " + TABLE2;
            string W = "";
            if (tks.Length > 0)
            {
                if (W.Length > 0)
                {
                    W += " AND ";
                }
                W += "TksCode=@tks";
            }
            // Date is a varchar column, so these are text comparisons and a range holds only for
            // date strings that sort correctly as text.
            if (date1.Length > 0)
            {
                if (W.Length > 0)
                {
                    W += " AND ";
                }
                W += "Date>=@date1";
            }
            if (date2.Length > 0)
            {
                if (W.Length > 0)
                {
                    W += " AND ";
                }
                W += "Date<=@date2";
            }
            if (W.Length > 0)
            {
                Q += " WHERE " + W;
            }

            using (DataTable tmp = new DataTable())
            {

                using (MySqlDataAdapter adapter = new MySqlDataAdapter(Q, con))
                {
                    // All three parameters are bound whatever W holds, so the text of Q alone
                    // decides which filters apply.
                    adapter.SelectCommand.Parameters.AddWithValue("@tks", tks);
                    adapter.SelectCommand.Parameters.AddWithValue("@date1", date1);
                    adapter.SelectCommand.Parameters.AddWithValue("@date2", date2);
                    adapter.Fill(tmp);
                    foreach (DataRow dr in tmp.Rows)
                    {
                        rtn.Add(SetSub(dr));
                    }
                    // Returning inside the usings still disposes the adapter and the table, after
                    // the rows have been copied into DATASUB objects.
                    return rtn;
                }
            }
        }
        /// <summary>
        /// Unlike ListSub, every filter here always applies and headers come back ordered by id. A
        /// null argument becomes an empty string: an empty date1 gives Date&gt;='', which excludes
        /// no non-null date, an empty date2 keeps only rows whose Date is empty, and an empty tks
        /// matches only headers with an empty TksCode.
        /// </summary>
        public List<DATA> List(string tks, string date1, string date2, MySql.Data.MySqlClient.MySqlConnection con)
        {
            List<DATA> rtn = new List<DATA>();

            string Q = "";

            Q = "SELECT * FROM " + TABLE1 + " WHERE TksCode=@tks AND Date>=@date1 AND Date<=@date2 ORDER BY id";
            using (DataTable tmp = new DataTable())
            {
                using (MySqlDataAdapter adapter = new MySqlDataAdapter(Q, con))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@tks", tks ?? "");
                    adapter.SelectCommand.Parameters.AddWithValue("@date1", date1 ?? "");
                    adapter.SelectCommand.Parameters.AddWithValue("@date2", date2 ?? "");
                    // Fill opens a closed connection and closes it again afterwards; a connection
                    // that was already open is left open.
                    adapter.Fill(tmp);
                    foreach (DataRow dr in tmp.Rows)
                    {
                        // Lines are not loaded here, so each header gets an empty list, and Get
                        // must be used to fetch a slip together with its lines.
                        rtn.Add(Set(dr, new List<DATASUB>()));
                    }
                    return rtn;
                }
            }
        }
    }
}

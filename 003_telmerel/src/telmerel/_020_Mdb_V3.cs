/*
 * Moves data from five local Jet database files into a MySQL server. Open connects to each .mdb
 * file in a fixed folder, and Count sums row counts across the source tables. Convert then runs
 * one import method per target in a fixed chain over a single MySqlConnection. Each import reads
 * its source rows, builds target records through the matching table object reached from the
 * injected _020_db, and sends the generated SQL as one string or in batches of about 500
 * statements. The chain's order matters: ItemImport and TksImport read their results back into
 * itemdatalist and tksdatalist, and the later sale, contract and bill imports search those lists
 * by code. Progress goes to a ProgressBar and a status delegate, and a stop delegate is checked
 * around every step.
 */
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Data;
using System.IO;
using System;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// V3切り替え処理(qdeliへ引き継ぎ)
    /// </summary>
    public class _020_Mdb_V3
    {
        /// <summary>
        /// Start of every OleDb connection string that Open builds. Open appends the quoted file
        /// path and a closing semicolon, which gives, for example,
        /// Provider=Microsoft.Jet.OLEDB.4.0;Data Source="C:\MILK3NE2M\Ts2SysW.mdb";. Changing the
        /// provider here changes it for all five connections at once.
        /// </summary>
        private const string CONNECTIONSTRBASE = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=";

        private const string JETTYPE = "Jet OLEDB:Engine Type=5;";

        /// <summary>
        /// These names are joined to DataPath by DbFileName. IsExistsDb requires all five files,
        /// and Open opens one connection per file in the order the constants are listed.
        /// </summary>
        public const string DBNAME_SYSW = "Ts2SysW.mdb";                                        // システムDB
        public const string DBNAME_DAT = "Ts2Data.mdb";                                         // データDB
        public const string DBNAME_DAT3 = "Ts2Data3.mdb";                                       // データDB3
        public const string DBNAME_SEIKYU = "Ts2Seikyu.mdb";                                    // 請求書DB
        public const string DBNAME_READ = "Ts2Read.mdb";                                        // 操作履歴DB

        private _020_db db;
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        /// <summary>
        /// Pairs a source row's Index column with its Code. ItemImport adds one pair per Item row
        /// to itemconvlist, and TksImport adds one pair per Tks row to tksconvlist, in read order.
        /// </summary>
        public class INDEXCODECONV
        {
            public string index { set; get; }
            public string code { set; get; }
        }
        public class TKSMEMO
        {
            public string index { set; get; }
            public string code { set; get; }
            public string str { set; get; }
        }
        /// <summary>
        /// One TksHBikou row held in memory by TksImport. For each customer code, up to three of
        /// these rows, sorted by index, fill the six item code, name and string slots of the
        /// customer record.
        /// </summary>
        private class TKSHBIKOU
        {
            public string index { set; get; }
            public string tkscode { set; get; }
            /// <summary>
            /// The item1 group goes to slot 1, 2 or 3 of the customer record, depending on whether
            /// the row is first, second or third for that customer after sorting.
            /// </summary>
            public string item1 { set; get; }
            public string itemname1 { set; get; }
            public string items1 { set; get; }
            /// <summary>
            /// The item2 group goes to slot 4, 5 or 6, paired with the item1 group of the same row,
            /// so the first row fills slots 1 and 4.
            /// </summary>
            public string item2 { set; get; }
            public string itemname2 { set; get; }
            public string items2 { set; get; }
        }
        /// <summary>
        /// One bill detail line built by BillImportSetSub from a SeikyuData row. BillImport first
        /// matches it to a SeikyuIndex header by customer code and start date, then overwrites its
        /// ids, index strings and dates before writing it as a detail insert.
        /// </summary>
        public class BILLDATA
        {
            /// <summary>
            /// id
            /// </summary>
            public int id { set; get; }
            /// <summary>
            /// 
            /// refid
            /// </summary>
            public int refid { set; get; }
            /// <summary>
            /// rrindex
            /// </summary>
            public string rrindex { set; get; }
            /// <summary>
            /// 
            /// rrrefindex
            /// </summary>
            public string rrrefindex { set; get; }
            /// <summary>
            /// 
            /// IndexStr
            /// </summary>
            public string IndexStr { set; get; }
            /// <summary>
            /// RefIndexStr
            /// </summary>
            public string RefIndexStr { set; get; }
            /// <summary>
            /// TksCode
            /// </summary>
            public string TksCode { set; get; }
            /// <summary>
            /// Date1
            /// </summary>
            public string Date1 { set; get; }
            /// <summary>
            /// Date2
            /// </summary>
            public string Date2 { set; get; }
            /// <summary>
            /// Days
            /// </summary>
            public string Days { set; get; }
            /// <summary>
            /// ItemCode
            /// </summary>
            public string ItemCode { set; get; }
            /// <summary>
            /// ItemName
            /// </summary>
            public string ItemName { set; get; }
            /// <summary>
            /// PointMode
            /// </summary>
            public string PointMode { set; get; }
            /// <summary>
            /// Point
            /// </summary>
            public string Point { set; get; }
            /// <summary>
            /// Tanka
            /// </summary>
            public string Tanka { set; get; }
            /// <summary>
            /// STanka
            /// </summary>
            public string STanka { set; get; }
            /// <summary>
            /// STankaFlag
            /// </summary>
            public string STankaFlag { set; get; }
            /// <summary>
            /// Suryo
            /// </summary>
            public string Suryo { set; get; }
            /// <summary>
            /// Kingaku
            /// </summary>
            public string Kingaku { set; get; }
            /// <summary>
            /// 
            /// d
            /// </summary>
            public string[] d { set; get; }
            /// <summary>
            /// Memo
            /// </summary>
            public string Memo { set; get; }
        }
        public class BILLDATAQUERY
        {
            public string query { set; get; }
            public string index { set; get; }
        }
        public class PAYMENTDATAQUERY
        {
            public string query { set; get; }
            public _020_db_Payment.DATA data { set; get; }
        }
        public class SALEDATAQUERY
        {
            public string query { set; get; }
            public _020_db_Sale.DATA data { set; get; }

        }
        /// <summary>
        /// One connection per source file, created and opened by Open in this order and released by
        /// Close. Most master tables are read through sysw. Sale, payment, contract and count data
        /// come through dat; BaihaiIndex and KansanIndex through dat3; messages and bills through
        /// seikyu; and the Data history table through read.
        /// </summary>
        private OleDbConnection sysw, dat, dat3, seikyu, read;
        /// <summary>
        /// Rebuilt empty by Convert and refilled by ItemImport with one index/code pair per source
        /// Item row, added as each row's insert is appended to the query.
        /// </summary>
        public List<INDEXCODECONV> itemconvlist;
        /// <summary>
        /// Item records read back from the server with ListSub after ItemImport has sent all its
        /// inserts. ContractImport, BillImport and SaleImport search this list by Code, and
        /// ContractImport also by Name or ShortName, so it must be filled before those steps run.
        /// </summary>
        public List<_020_db_Item.DATA> itemdatalist;
        /// <summary>
        /// Rebuilt by Convert and again at the start of TksImport, which adds one pair per Tks row
        /// with the source Index and Code.
        /// </summary>
        public List<INDEXCODECONV> tksconvlist;
        /// <summary>
        /// Customer records read back with ListSub after TksImport has sent all its inserts.
        /// BillImport looks up each bill header's customer here to get KFlag, KDate, KaiyakuDate,
        /// Shimebi, KaisyuMonth, Kaisyu, PaymentCode and BankICode.
        /// </summary>
        public List<_020_db_Tks.DATA> tksdatalist;
        public List<INDEXCODECONV> paymentconvlist;
        public List<INDEXCODECONV> saleconvlist;

        /// <summary>
        /// 変換状況を表すデリゲート
        /// </summary>
        /// <param name="t">状況をテキスト</param>
        public delegate void CONVERTSTATUS(string t);

        /// <summary>
        /// 中止をチェックするデリゲート
        /// </summary>
        public delegate bool CONVERTSTOPCHECK();

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="_db">データベースオブジェクト</param>
        public _020_Mdb_V3(_020_db _db)
        {
            // The constructor only stores the shared object and its v6 helper. No source file is
            // opened until Open is called, so Count and Convert must not run before a successful
            // Open.
            db = _db;
            v6 = _db.v6;
        }

        /// <summary>
        /// データファイル格納パス(フルパス)
        /// </summary>
        /// <returns>パス</returns>
        public string DataPath()
        {
            // Fixed source folder. Every DbFileName method builds on it, and because the string
            // already ends in a backslash, DbFileName adds none.
            return "C:\\MILK3NE2M\\";
        }

        /// <summary>
        /// データベースファイル名(DB_SYSW)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileNameSysw()
        {
            // Resolves to C:\MILK3NE2M\Ts2SysW.mdb; the other four methods below differ only in
            // the file name constant.
            return DbFileName(DataPath(), DBNAME_SYSW);
        }

        /// <summary>
        /// データベースファイル名(DB_DAT)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileNameDat()
        {
            return DbFileName(DataPath(), DBNAME_DAT);
        }

        /// <summary>
        /// データベースファイル名(DB_DAT3)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileNameDat3()
        {
            return DbFileName(DataPath(), DBNAME_DAT3);
        }

        /// <summary>
        /// データベースファイル名(DB_SEIKYU)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileNameSeikyu()
        {
            return DbFileName(DataPath(), DBNAME_SEIKYU);
        }

        /// <summary>
        /// データベースファイル名(DB_READ)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileNameRead()
        {
            return DbFileName(DataPath(), DBNAME_READ);
        }

        /// <summary>
        /// データベースファイル名(パス付)
        /// </summary>
        /// <returns>ファイル名</returns>
        public string DbFileName(string path, string dbname)
        {
            // Adds a separator only when the last character is not a backslash: "C:\A" and "x.mdb"
            // give "C:\A\x.mdb", while "C:\A\" is used as is. An empty path makes Substring throw,
            // because the start index path.Length - 1 is -1.
            if (path.Substring(path.Length - 1, 1).Equals("\\") == false)
            {
                path += "\\";
            }
            return path + dbname;
        }

        /// <summary>
        /// ローカルのデータベースが存在するかどうか
        /// </summary>
        /// <returns>存在すればtrue</returns>
        public bool IsExistsDb()
        {
            // True only when v6.lenDir returns true for all five paths. The && chain stops at the
            // first false, so the later paths are not passed to v6.lenDir once one fails.
            return v6.lenDir(DbFileNameSysw())
                    && v6.lenDir(DbFileNameDat())
                    && v6.lenDir(DbFileNameDat3())
                    && v6.lenDir(DbFileNameSeikyu())
                    && v6.lenDir(DbFileNameRead());
        }

        /// <summary>
        /// ローカルデータベースオープン
        /// </summary>
        /// <returns>成功したらTrue</returns>
        public bool Open()
        {
            // Stays false unless all five connections open. Any failure leaves the connections
            // that opened before it still open, and Close closes them because it checks each one's
            // State.
            bool ret = false;
            // Each connection is created only after the previous one has opened. The nested try
            // blocks make a failure at any level skip every file after it, so a missing
            // Ts2Data.mdb also leaves dat3, seikyu and read null.
            sysw = new OleDbConnection();
            // The path is wrapped in double quotes so that characters such as semicolons in it
            // cannot split the Data Source value of the connection string.
            sysw.ConnectionString = CONNECTIONSTRBASE + "\"" + DbFileNameSysw() + "\";";
            try
            {
                sysw.Open();
                dat = new OleDbConnection();
                dat.ConnectionString = CONNECTIONSTRBASE + "\"" + DbFileNameDat() + "\";";
                try
                {
                    dat.Open();
                    dat3 = new OleDbConnection();
                    dat3.ConnectionString = CONNECTIONSTRBASE + "\"" + DbFileNameDat3() + "\";";
                    try
                    {
                        dat3.Open();
                        seikyu = new OleDbConnection();
                        seikyu.ConnectionString = CONNECTIONSTRBASE + "\"" + DbFileNameSeikyu() + "\";";
                        try
                        {
                            seikyu.Open();
                            read = new OleDbConnection();
                            read.ConnectionString = CONNECTIONSTRBASE + "\"" + DbFileNameRead() + "\";";
                            try
                            {
                                read.Open();
                                ret = true;
                            }
                            catch (Exception)
                            {
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
            catch (Exception)
            {
            }

            // Every exception from creating or opening a connection is caught without a message,
            // so the false result is the only sign of failure and does not say which file failed.
            return ret;
        }

        /// <summary>
        /// ローカルデータベースクローズ
        /// </summary>
        /// <returns>常にTrue</returns>
        public bool Close()
        {
            // Reports true even when a Close or Dispose throws. Each connection has its own try
            // block, so a failure on one does not keep the others from closing.
            bool ret = true;
            // Connections that were never created (null) or are not in the Open state are skipped.
            // This lets Close run after a partly failed Open or twice in a row without touching
            // the null fields.
            if (sysw != null && sysw.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    sysw.Close();
                    sysw.Dispose();
                }
                catch (Exception)
                {
                }
            }
            if (dat != null && dat.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    dat.Close();
                    dat.Dispose();
                }
                catch (Exception)
                {
                }
            }
            if (dat3 != null && dat3.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    dat3.Close();
                    dat3.Dispose();
                }
                catch (Exception)
                {
                }
            }
            if (seikyu != null && seikyu.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    seikyu.Close();
                    seikyu.Dispose();
                }
                catch (Exception)
                {
                }
            }
            if (read != null && read.State == System.Data.ConnectionState.Open)
            {
                try
                {
                    read.Close();
                    read.Dispose();
                }
                catch (Exception)
                {
                }
            }

            return ret;
        }

        /// <summary>
        /// 取り込むレコード数のを取得
        /// </summary>
        /// <returns>レコード数</returns>
        public int Count()
        {
            // Sums the row counts of the listed tables, each asked on the connection that holds
            // it. A table that cannot be counted adds 0, so the total is a lower bound. The import
            // methods advance the ProgressBar by one step per row read, up to its Maximum.
            int ret = 0;
            ret += Count("Bank", sysw);                             // 銀行台帳
            ret += Count("TksBunrui", sysw);                        // 分類台帳
            ret += Count("Bumon", sysw);                            // 部門台帳
            ret += Count("TksKeisyo", sysw);                        // 敬称台帳
            ret += Count("Messeage", seikyu);                       // 摘要台帳
            ret += Count("Bunrui", sysw);                           // 商品分類台帳
            ret += Count("Bunrui2", sysw);                          // 商品分類台帳2
            ret += Count("Maker", sysw);                            // メーカー台帳
            ret += Count("Tanto", sysw);                            // 担当者台帳
            ret += Count("Patturn", sysw);                          // 配達パターン台帳
            ret += Count("Item", sysw);                             // 商品台帳
            ret += Count("Tani", sysw);                             // 単位台帳
            ret += Count("Tks", sysw);                              // 得意先台帳
            ret += Count("Course", sysw);                           // Ｃ１台帳
            ret += Count("Course2", sysw);                          // Ｃ２台帳
            ret += Count("Bottle", sysw);                           // ボトル台帳
            ret += Count("SystemHoliday", sysw);                    // 休日設定
            ret += Count("k_UriageIndex", dat);                     // 売上インデックス
            ret += Count("NyukinIndex", dat);                       // 入金インデックス
            ret += Count("NyukinRereki", dat);                      // 入金履歴
            ret += Count("Tks", sysw);
            ret += Count("TksYoubi", sysw);
            ret += Count("SeikyuIndex", seikyu);
            ret += Count("Data", read);

            return ret;
        }
        /// <summary>
        /// Counts rows in one table through the given connection. Any failure, such as a missing
        /// table or a closed or null connection, returns 0 instead of throwing, so Count() cannot
        /// fail as a whole.
        /// </summary>
        public int Count(string table, OleDbConnection cn)
        {
            int ret = 0;
            try
            {
                // The table name is placed inside square brackets for Jet so that names with
                // spaces or reserved words still parse. A table name cannot be passed as a query
                // parameter, so it is concatenated, and every call in Count passes a literal name.
                using (OleDbCommand cmd = new OleDbCommand("SELECT COUNT(*) FROM ["+table+"]", cn))
                {
                    // ExecuteScalar returns the single COUNT(*) value, and v6.intValue gives the
                    // int that is returned and summed by Count().
                    ret = v6.intValue(cmd.ExecuteScalar());
                }
            }
            catch(Exception)
            {
            }
            return ret;
        }
        /// <summary>
        /// ローカルのデータベースをサーバーに取り込み変換
        /// </summary>
        /// <param name="pb">プログレスバー</param>
        /// <param name="cvstop">停止チェック用デリゲート</param>
        /// <param name="cvstat">進捗表示用デリゲート</param>
        /// <returns></returns>
        public bool Convert(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat)
        {
            // Becomes true only when every step of the chain returns true and no exception escapes
            // before the assignment. A stop request, an ItemImport or TksImport failure, or an
            // early exception leaves it false.
            bool ret = false;
            try
            {
                // One server connection is shared by every import and by the final sync. The using
                // block disposes it even when an exception escapes, which the outer catch then
                // swallows.
                using (MySqlConnection con = db.MySql.Connect())
                {
                    // The lookup lists are recreated so that a second Convert on the same object
                    // starts from empty lists. ItemImport and TksImport refill the item and
                    // customer lists before the later steps that read them.
                    itemconvlist = new List<INDEXCODECONV>();
                    itemdatalist = new List<_020_db_Item.DATA>();
                    tksconvlist = new List<INDEXCODECONV>();
                    tksdatalist = new List<_020_db_Tks.DATA>();
                    paymentconvlist = new List<INDEXCODECONV>();
                    saleconvlist = new List<INDEXCODECONV>();
                    // RemoveAll runs on BottleStock and Calc before any import. Neither has a step
                    // of its own in the chain below, while ContractImport saves contract lines
                    // through db.Calc and BillImport inserts into db.Calc's bill table names.
                    db.BottleStock.RemoveAll(con);
                    db.Calc.RemoveAll(con);
                    // && short-circuits, so the first step that returns false skips every later
                    // one. The order carries data between steps: SystemImport adds the TAXMODE
                    // setting to db.Sys, which SaleImport reads back, and ItemImport and TksImport
                    // fill itemdatalist and tksdatalist for SaleImport, ContractImport and
                    // BillImport. CourseImport runs for numbers 0 to 7, one call per course
                    // object.
                    ret = SystemImport(pb, cvstop, cvstat, con)                     // システム情報
                            && TksClassImport(pb, cvstop, cvstat, con)
                            && BankImport(pb, cvstop, cvstat, con)                  // 銀行
                            && BumonImport(pb, cvstop, cvstat, con)                 // 部門
                            && TksKeisyoImport(pb, cvstop, cvstat, con)             // 敬称台帳
                            && TekiyoImport(pb, cvstop, cvstat, con)                // 摘要
                            && ItemClassImport(pb, cvstop, cvstat, con)             // 商品分類
                            && MakerImport(pb, cvstop, cvstat, con)                 // メーカー
                            && StaffImport(pb, cvstop, cvstat, con)                 // 担当者
                            && PatternImport(pb, cvstop, cvstat, con)               // 配達パターン
                            && ItemImport(pb, cvstop, cvstat, con)                  // 商品
                            && UnitImport(pb, cvstop, cvstat, con)                  // 単位
                            && TksImport(pb, cvstop, cvstat, con)                   // 得意先
                            && CourseImport(0, pb, cvstop, cvstat, con)             // コース
                            && CourseImport(1, pb, cvstop, cvstat, con)             // コース2
                            && CourseImport(2, pb, cvstop, cvstat, con)             // コース3
                            && CourseImport(3, pb, cvstop, cvstat, con)             // コース4
                            && CourseImport(4, pb, cvstop, cvstat, con)             // コース5
                            && CourseImport(5, pb, cvstop, cvstat, con)             // コース6
                            && CourseImport(6, pb, cvstop, cvstat, con)             // コース7
                            && CourseImport(7, pb, cvstop, cvstat, con)             // コース8
                            && BottleImport(pb, cvstop, cvstat, con)                // ボトル台帳
                            && HolidayImport(pb, cvstop, cvstat, con)               // 休日
                            && TksYoubiImport(pb, cvstop, cvstat, con)
                            && Ts2ReadImport(pb, cvstop, cvstat, con)
                            && SaleImport(pb, cvstop, cvstat, con)
                            && PaymentImport(pb, cvstop, cvstat, con)
                            && ContractImport(pb, cvstop, cvstat, con)
                            && BillImport(pb, cvstop, cvstat, con)
                            ;
                    // AutoSyncSub runs only after the full chain has returned true, so a stopped
                    // or failed conversion ends without it. The status text is set first so the
                    // user sees that the sync is running.
                    if (ret)
                    {
                        cvstat("同期中");
                        db.AutoSyncSub(con);
                    }
                    con.Close();
                }
            }
            catch (Exception)
            {
            }
            // An exception from Connect, the RemoveAll calls or the sync is caught here and leaves
            // ret unchanged. A sync that throws after the chain succeeded therefore still returns
            // true, and an exception before the chain returns false.
            return ret;
        }

        /// <summary>
        /// All imports here share one shape. Nothing happens when a stop has already been
        /// requested. Otherwise the target table is cleared, the source table is read whole into a
        /// DataTable, one multi-statement insert is built and run, and the result reports whether
        /// no stop was requested. Errors are swallowed, so a failed import still reports success,
        /// except in ItemImport and TksImport.
        /// </summary>
        public bool BankImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            // The stop check runs before anything is touched, so a stop requested in an earlier
            // step leaves the Bank target without RemoveAll being called.
            if (cvstop() == false)
            {
                try
                {
                    db.Bank.RemoveAll(con);
                    string query = "";
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                // The whole source table is loaded into dt before any statement is
                                // built. There is no ORDER BY, so rows arrive in the order Jet
                                // returns them.
                                cmd.CommandText = "SELECT * FROM [Bank]";
                                ada.Fill(dt);
                                foreach(DataRow r in dt.Rows)
                                {
                                    // pb may be null when no progress display is wanted. The Value
                                    // < Maximum guard matters because a ProgressBar throws when
                                    // Value is set above Maximum; if the total from Count is too
                                    // small, the bar stops at Maximum and the import goes on.
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("銀行台帳");
                                        }
                                    }
                                    // Three flag columns are shifted up by one before being stored
                                    // as text: a source TypeFlag of 0 becomes "1" and 1 becomes
                                    // "2", and the same applies to Flag and InitBankFlag.
                                    int freq = v6.intValue(v6.srTrim(r["TypeFlag"])) + 1;
                                    int kozaflag = v6.intValue(v6.srTrim(r["Flag"])) + 1;
                                    int initflag = v6.intValue(v6.srTrim(r["InitBankFlag"])) + 1;

                                    int hikiotoshibi;
                                    hikiotoshibi = v6.intValue(v6.srTrim(r["HikiotoshiBi"]));
                                    // Any day outside 1..31 is replaced by 31, the month-end
                                    // value. A stored 15 stays 15, while 0 or 40 both become 31,
                                    // so the target always receives a day from 1 to 31.
                                    if (hikiotoshibi < 1 || hikiotoshibi > 31)
                                    {   // 31：月末
                                        hikiotoshibi = 31;
                                    }
                                    // Set takes its values by position, so adding a column means
                                    // checking every argument after it. An empty string and "1"
                                    // fill two fixed slots. The client number and v6.timeNow() are
                                    // passed twice, for the added and the edited stamps.
                                    _020_db_Bank.DATA data =
                                    db.Bank.Set(0, freq.ToString(),
                                                v6.srTrim(r["Code"]),
                                                v6.srTrim(r["Name"]),
                                                v6.srTrim(r["BankIndex50"]),
                                                v6.srTrim(r["ShitenIndex50"]),
                                                v6.srTrim(r["BankCode"]),
                                                v6.srTrim(r["ICode"]),
                                                v6.srTrim(r["NameIndex50"]),
                                                v6.srTrim(r["Type"]),
                                                v6.srTrim(r["Num"]),
                                                v6.srTrim(r["FDFileName1"]),
                                                v6.srTrim(r["FDFileName2"]),
                                                kozaflag.ToString(),
                                                v6.srTrim(r["ICode2"]),
                                                hikiotoshibi.ToString(),
                                                "",
                                                initflag.ToString(),
                                                "1",
                                                db.ClientNo.ToString(),
                                                v6.timeNow(),
                                                db.ClientNo.ToString(),
                                                v6.timeNow());
                                    // Each row's statement is appended to one string, so the whole
                                    // Bank table is sent by a single ExecuteNonQuery after the
                                    // loop.
                                    query += db.Bank.AddQuery(data);
                                }
                            }
                        }
                    }
                    // An empty source table produces an empty string, and ExecuteNonQuery is then
                    // skipped rather than given empty SQL.
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                    // Bank is the only import here that calls Sync, and it runs after the inserts
                    // on the same connection.
                    db.Bank.Sync(con);
                }
                catch (Exception)
                {
                }
            }
            // Checking again after the work lets a stop pressed during this step end Convert's
            // chain, even though this step itself finished.
            return (cvstop() == false);
        }
        public bool BumonImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Section ts = db.Section;
                string table = "Bumon";
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    // seq is "1" for the first row read and "2" for every later row, so only the
                    // first Bumon row gets 1. The same first-row pattern appears in several
                    // imports below under the name skubn.
                    int seq = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                // The table name comes from the local variable and is bracketed
                                // for Jet, as in Count.
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("部門台帳");
                                        }
                                    }
                                    // Code and Name come from the row. The empty string fills a
                                    // slot that has no source column, and seq carries the
                                    // first-row marker described above.
                                    _020_db_Section.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        seq.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    seq = 2;
                                }
                            }
                        }
                    }
                    // The whole department table goes in one ExecuteNonQuery, skipped when no rows
                    // were read.
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool TksYoubiImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_TksYoubi ts = db.TksYoubi;
                try
                {
                    // RemoveAll runs before the source is read, so an error while reading leaves
                    // TksYoubi without the old rows and without new ones.
                    ts.RemoveAll(con);
                    string query = "";
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                // TksYoubi is read from the system file, and only its Code and
                                // Name columns are passed on, together with the two client/time
                                // stamp pairs.
                                cmd.CommandText = "SELECT * FROM [TksYoubi]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("部門台帳");
                                        }
                                    }
                                    _020_db_TksYoubi.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool Ts2ReadImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Ts2Read ts = db.Ts2Read;
                try
                {
                    // Ts2Read is the only target filled from the read connection (Ts2Read.mdb),
                    // through its Data table.
                    ts.RemoveAll(con);
                    string query = "";
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = read.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                // Every row of Data is read into memory at once, with no limit and
                                // no ordering, before any insert string is built.
                                cmd.CommandText = "SELECT * FROM [Data]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("部門台帳");
                                        }
                                    }
                                    // Columns are copied one to one in Set's positional order. Two
                                    // empty strings between coursename and barcode fill slots that
                                    // have no source column, so a new Set parameter must be
                                    // inserted at the matching position.
                                    _020_db_Ts2Read.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Index1"]),
                                        v6.srTrim(r["Index2"]),
                                        v6.srTrim(r["Index3"]),
                                        v6.srTrim(r["E"]),
                                        v6.srTrim(r["UIndex"]),
                                        v6.srTrim(r["UCallIndex"]),
                                        v6.srTrim(r["NIndex"]),
                                        v6.srTrim(r["NCallIndex"]),
                                        v6.srTrim(r["datetime"]),
                                        v6.srTrim(r["date"]),
                                        v6.srTrim(r["devicename"]),
                                        v6.srTrim(r["action1"]),
                                        v6.srTrim(r["action1name"]),
                                        v6.srTrim(r["action2"]),
                                        v6.srTrim(r["action2name"]),
                                        v6.srTrim(r["action3"]),
                                        v6.srTrim(r["action3name"]),
                                        v6.srTrim(r["staffcode"]),
                                        v6.srTrim(r["staffname"]),
                                        v6.srTrim(r["tkscode"]),
                                        v6.srTrim(r["tksname"]),
                                        v6.srTrim(r["coursecode"]),
                                        v6.srTrim(r["coursename"]),
                                        "",
                                        "",
                                        v6.srTrim(r["barcode"]),
                                        v6.srTrim(r["itemcode"]),
                                        v6.srTrim(r["itemname"]),
                                        v6.srTrim(r["suryo"]),
                                        v6.srTrim(r["tanka"]),
                                        v6.srTrim(r["kingaku"]),
                                        v6.srTrim(r["bottleheader"]),
                                        v6.srTrim(r["bottlenumber"]),
                                        v6.srTrim(r["bikou1"]),
                                        v6.srTrim(r["bikou2"]),
                                        v6.srTrim(r["f01"]),
                                        v6.srTrim(r["f02"]),
                                        v6.srTrim(r["f03"]),
                                        v6.srTrim(r["f04"]),
                                        v6.srTrim(r["f05"]),
                                        v6.srTrim(r["f06"]),
                                        v6.srTrim(r["f07"]),
                                        v6.srTrim(r["f08"]),
                                        v6.srTrim(r["f09"]),
                                        v6.srTrim(r["f10"])
                                        );
                                    // Unlike the other statement-building imports, this one passes
                                    // no client or time stamps to Set; all rows are sent together
                                    // after the loop.
                                    query += ts.AddQuery(data);
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool TksClassImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_TksClass ts = db.TksClass;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    // first records whether a default class has already been kept, so that at most
                    // one row stays marked as the default.
                    bool first = false;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [TksBunrui]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("得意先分類台帳");
                                        }
                                    }
                                    // SeikyuFlag goes through v6.srTrim and v6.sqlDD before
                                    // v6.intValue, and is then shifted by one, so 0 becomes 1 and
                                    // 1 becomes 2.
                                    int seikyu = v6.intValue(v6.sqlDD(v6.srTrim(r["SeikyuFlag"]))) + 1;
                                    int def = v6.intValue(v6.sqlDD(v6.srTrim(r["Default"])));
                                    // Only the first row with Default 1 keeps 1; every later row
                                    // with Default 1, and every row with any other value, gets 2.
                                    // Rows read with Default 0, 1, 1 are stored as 2, 1, 2.
                                    if (def == 1)
                                    {
                                        if (first)
                                        {
                                            def = 2;
                                        }
                                        else
                                        {
                                            first = true;
                                        }
                                    }
                                    else
                                    {
                                        def = 2;
                                    }
                                    _020_db_TksClass.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        v6.srTrim(r["ShortName"]),
                                        v6.srTrim(r["DefKeisyo"]),
                                        seikyu.ToString(),
                                        def.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    // All class rows go into one query string, sent after the
                                    // loop.
                                    query += ts.AddQuery(data);
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool HolidayImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Holiday ts = db.Holiday;
                try
                {
                    ts.RemoveAll(con);
                    // All holiday rows become sub-records of one record rather than one insert per
                    // row.
                    List<_020_db_Holiday.DATASUB> datasub = new List<_020_db_Holiday.DATASUB>();
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [SystemHoliday]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("ｼｽﾃﾑ休日設定");
                                        }
                                    }
                                    // Index goes straight to v6.intValue, while Day goes through
                                    // v6.srTrim first; each pair becomes one sub-record in read
                                    // order.
                                    datasub.Add(ts.SetSub(v6.intValue(r["Index"]), v6.srTrim(r["Day"])));
                                }
                            }
                        }
                    }
                    // One record with id 1, seven false flags and every collected day is passed to
                    // Add on the same connection. It is added even when SystemHoliday has no rows,
                    // in which case the sub-record list is empty.
                    _020_db_Holiday.DATA data = ts.Set(1, false, false, false, false, false, false, false, datasub);
                    ts.Add(data, con);
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool ItemClassImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_ItemClass ts = db.ItemClass;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    // skubn is 1 only for the very first row across both tables and 2 afterwards,
                    // because it is not reset before the Bunrui2 loop.
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [Bunrui]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("商品分類台帳");
                                        }
                                    }
                                    // The fourth text is the name passed through v6.srTrim,
                                    // v6.prnLeftStr with 4 and v6.sqlDD, in that order. skubn
                                    // carries the first-row marker.
                                    _020_db_ItemClass.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        v6.sqlDD(v6.prnLeftStr(v6.srTrim(r["Name"]), 4)),
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    // Bunrui2 rows go to the same target and the same query string as Bunrui rows,
                    // so both tables are written by one ExecuteNonQuery and share the first-row
                    // marker.
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [Bunrui2]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("商品分類台帳");
                                        }
                                    }
                                    _020_db_ItemClass.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        v6.sqlDD(v6.prnLeftStr(v6.srTrim(r["Name"]), 4)),
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool MakerImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Maker ts = db.Maker;
                string table = "Maker";
                try
                {
                    // RemoveAll on the Maker target runs before the source table is read.
                    ts.RemoveAll(con);
                    string query = "";
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("ﾒｰｶｰ台帳");
                                        }
                                    }
                                    // Index50Name is copied as the third text. The fourth text is
                                    // built from the name with v6.sqlDD applied before
                                    // v6.prnLeftStr with 4. skubn marks only the first row with 1.
                                    _020_db_Maker.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        v6.srTrim(r["Index50Name"]),
                                        v6.prnLeftStr(v6.sqlDD(v6.srTrim(r["Name"])), 4),
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    // The insert strings accumulate in one query that is sent
                                    // after the loop.
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool TekiyoImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Tekiyo ts = db.Tekiyo;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        // Unlike most master imports, Messeage is read from the seikyu connection
                        // (Ts2Seikyu.mdb), not from the system file.
                        using (OleDbCommand cmd = seikyu.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [Messeage]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("摘要台帳");
                                        }
                                    }
                                    // Code and Name come from the row, an empty string fills a
                                    // slot with no source column, and skubn is "1" for the first
                                    // message only.
                                    _020_db_Tekiyo.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool UnitImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Unit ts = db.Unit;
                try
                {
                    ts.RemoveAll(con);                    ;
                    string query = "";
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                // Units come from the Tani table of the system file, all sent in
                                // one query after the loop.
                                cmd.CommandText = "SELECT * FROM [Tani]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("単位台帳");
                                        }
                                    }
                                    // Same layout as the message and honorific imports: Code,
                                    // Name, an empty slot, the first-row marker, and the two
                                    // client/time stamp pairs.
                                    _020_db_Unit.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool BottleImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Bottle ts = db.Bottle;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [Bottle]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("ボトル台帳");
                                        }
                                    }
                                    // d1 and d2 are passed as integers. The use flag is inverted
                                    // into a bool: a use value of 0 gives true, and any other
                                    // value gives false.
                                    _020_db_Bottle.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["CallCode"]),
                                        v6.srTrim(r["Name"]),
                                        v6.intValue(r["d1"]),
                                        v6.intValue(r["d2"]),
                                        (v6.intValue(r["use"]) == 0),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool PatternImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Pattern ts = db.Pattern;
                string table = "Patturn";
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("配達ﾊﾟﾀｰﾝ台帳");
                                        }
                                    }
                                    // P is shifted by one before being stored as text, so 0
                                    // becomes "1".
                                    int p = v6.intValue(v6.srTrim(r["P"])) + 1;
                                    string js = "";
                                    for (int i = 1; i < 32; i++)
                                    {
                                        js += "'" + v6.sqlDD(v6.srTrim(r["P" + i.ToString()])) + "',";
                                    }
                                    js += "'','','','',";
                                    // d holds 36 slots. P1..P31 fill indexes 0..30 (P1 goes to
                                    // d[0] and P31 to d[30]), and indexes 31..35 are set to empty
                                    // strings so that no slot is left null.
                                    string[] d = new string[36];
                                    for (int i = 0; i < 31; i++)
                                    {
                                        d[i] = v6.srTrim(r["P" + (i + 1).ToString()]);
                                    }
                                    d[31] = "";
                                    d[32] = "";
                                    d[33] = "";
                                    d[34] = "";
                                    d[35] = "";
                                    _020_db_Pattern.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        v6.srTrim(r["Comment1"]),
                                        v6.srTrim(r["Comment2"]),
                                        v6.srTrim(r["Comment3"]),
                                        p.ToString(),
                                        d,
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    // skubn marks only the first pattern row with 1. All rows go
                                    // in one query after the loop.
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                    // PatternEdit(2, 1, con) runs on the same connection after the pattern inserts
                    // have been sent; an exception from it is swallowed by the catch below.
                    db.Pattern.PatternEdit(2, 1, con);
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool TksKeisyoImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_TksKeisyo ts = db.TksKeisyo;
                string table = "TksKeisyo";
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    int skubn = 1;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("敬称台帳");
                                        }
                                    }
                                    // Code, Name, an empty slot, the first-row marker and the
                                    // stamp pairs, in the same order as the unit and message
                                    // imports.
                                    _020_db_TksKeisyo.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        "",
                                        skubn.ToString(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    skubn = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool StaffImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Staff ts = db.Staff;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    int seq = 1;
                    // seq marks the first staff row with 1 and every later one with 2.
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [Tanto]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("担当者台帳");
                                        }
                                    }
                                    // Index50Name is copied as is. The fifth text is the name
                                    // after v6.sqlDD and v6.prnLeftStr with 6. The true flag and
                                    // the Color column fill the slots before the stamp pairs.
                                    _020_db_Staff.DATA data =
                                    ts.Set(0,
                                        v6.srTrim(r["Code"]),
                                        v6.srTrim(r["Name"]),
                                        v6.srTrim(r["Index50Name"]),
                                        v6.prnLeftStr(v6.sqlDD(v6.srTrim(r["Name"])), 6),
                                        true,
                                        seq.ToString(),
                                        v6.srTrim(r["Color"]),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow());
                                    query += ts.AddQuery(data);
                                    seq = 2;
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        /// <summary>
        /// number picks db.Course[number], and Convert calls this method for 0 through 7. The
        /// status text shows number + 1, so number 0 reports ｺｰｽ台帳(1).
        /// </summary>
        public bool CourseImport(int number, ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Course ts = db.Course[number];
                try
                {
                    // RemoveAll runs for every number, but rows are imported only for 0 (the
                    // Course table) and 1 (Course2). For numbers 2 to 7 the call ends after
                    // RemoveAll.
                    ts.RemoveAll(con);
                    if (number == 0 || number == 1)
                    {
                        string table = "Course";
                        if (number == 1)
                        {
                            table = "Course2";
                        }
                        string query = "";
                        // seq is 1 for the first row of this table and 2 afterwards, counted
                        // separately for each table.
                        int seq = 1;
                        using (DataTable dt = new DataTable())
                        {
                            using (OleDbCommand cmd = sysw.CreateCommand())
                            {
                                using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                                {
                                    cmd.CommandText = "SELECT * FROM [" + table + "]";
                                    ada.Fill(dt);
                                    foreach (DataRow r in dt.Rows)
                                    {
                                        if (pb != null)
                                        {
                                            if (pb.Value < pb.Maximum)
                                            {
                                                pb.Value++;
                                                pb.Refresh();
                                                cvstat("ｺｰｽ台帳(" + (number + 1).ToString() + ")");
                                            }
                                        }
                                        // H_Youbi is read only when importing Course (number 0).
                                        // Course2 rows pass an empty string in that slot.
                                        string ab = "";
                                        if (number == 0)
                                        {
                                            ab = v6.srTrim(r["H_Youbi"]);
                                        }
                                        // Name fills both the second and the fourth text slots.
                                        // TantoCode is copied, and the remaining slots are empty
                                        // apart from seq.
                                        _020_db_Course.DATA data =
                                        ts.Set(0,
                                            v6.srTrim(r["Code"]),
                                            v6.srTrim(r["Name"]),
                                            v6.srTrim(r["Index50Name"]),
                                            v6.srTrim(r["Name"]),
                                            v6.srTrim(r["TantoCode"]),
                                            ab,
                                            "",
                                            "",
                                            "",
                                            "",
                                            seq.ToString(),
                                            "",
                                            db.ClientNo.ToString(),
                                            v6.timeNow(),
                                            db.ClientNo.ToString(),
                                            v6.timeNow());
                                        query += ts.AddQuery(data);
                                        seq = 2;
                                    }
                                }
                            }
                        }
                        if (query.Length > 0)
                        {
                            db.MySql.ExecuteNonQuery(query, con);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        public bool SystemImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                // ts is db.Sys, the same object from which SaleImport later reads TAXMODE with
                // GetValue. What is added here is therefore read back by a later step of Convert.
                _020_db_SystemSetting ts = db.Sys;
                string table = "System";
                try
                {
                    ts.RemoveAll(con);
                    // Settings meant for db.Sys are collected in d and added in one Add call after
                    // the loop. Values passed to v6._putini take a separate path and never go into
                    // d.
                    List<_020_db_SystemSetting.DATA> d = new List<_020_db_SystemSetting.DATA>();
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                // Each System row adds the whole set of keys again, so a table
                                // with two rows adds every key twice.
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("ｼｽﾃﾑ設定値");
                                        }
                                    }

                                    // FEPMode 0 keeps 休 as STR_KYUHAI; any other value gives an
                                    // empty string.
                                    string kyu = "休";
                                    if (v6.intValue(v6.srTrim(r["FEPMode"])) != 0)
                                    {
                                        kyu = "";
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KYUHAI", kyu));
                                    string kai = "解";
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KAIYAKU", kai));
                                    // An empty DelPass is replaced with a fixed default before it
                                    // is passed to v6._putini; it is never added to d.
                                    string deletepassword = v6.srTrim(r["DelPass"]);
                                    if (deletepassword.Length == 0) {
                                        deletepassword = "99999";
                                    }
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "DELETEPASSWORD", deletepassword);
                                    // AUTOKAIYAKUMODE is added as "2", and when AutoKFlag is not 1
                                    // it is added again as "1", so d then holds two entries for
                                    // the key in that order.
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "AUTOKAIYAKUMODE", "2"));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "BANKING", "1"));
                                    if(v6.intValue(v6.srTrim(r["AutoKFlag"])) != 1){
                                        d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "AUTOKAIYAKUMODE", "1"));
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "CALENDER", "1"));
                                    // CompanyName is preferred, and Company is used only when
                                    // CompanyName is empty after v6.srTrim.
                                    string shop_name = v6.srTrim(r["CompanyName"]);
                                    if(shop_name.Length == 0){
                                        shop_name = v6.srTrim(r["Company"]);
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPNAME", shop_name));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPNAME", shop_name);
                                    // The shop contact fields are copied as read. Each one is
                                    // added to d and also passed to v6._putini under the same key.
                                    string shop_zip = v6.srTrim(r["PostNum"]);
                                    string shop_ad1 = v6.srTrim(r["Addr1"]);
                                    string shop_ad2 = v6.srTrim(r["Addr2"]);
                                    string shop_tel = v6.srTrim(r["Tel"]);
                                    string shop_fax = v6.srTrim(r["Fax"]);

                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPNAME", shop_name));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPNAME", shop_name);
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPZIPCODE", shop_zip));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPZIPCODE", shop_zip);
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPADDR1", shop_ad1));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPADDR1", shop_ad1);
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPADDR2", shop_ad2));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPADDR2", shop_ad2);
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPTEL", shop_tel));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPTEL", shop_tel);
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPFAX", shop_fax));
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPFAX", shop_fax);

                                    // ItemTaxmode1 1 (内税) becomes 2, 2 (外税) becomes 1 and 3 stays
                                    // 3; any other value keeps the default of 1.
                                    int tax1 = 1;
                                    switch(v6.intValue(v6.srTrim(r["ItemTaxmode1"]))){
                                        case 1:         // System.TaxMode 内税
                                            tax1 = 2;
                                            break;
                                        case 2:         // System.TaxMode 外税
                                            tax1 = 1;
                                            break;
                                        case 3:         // System.TaxMode 非課税
                                            tax1 = 3;
                                            break;
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXMODE", tax1.ToString()));
                                    // TksTaxmode 0 becomes 4, 1 stays 1 and 2 stays 2; anything
                                    // else, 3 included, gives 3.
                                    int tax2 = 3;
                                    switch(v6.intValue(v6.srTrim(r["TksTaxmode"]))){
                                        case 0:         // Tks.TaxMode    非課税
                                            tax2 = 4;
                                            break;
                                        case 1:         // Tks.TaxMode    納品書
                                            tax2 = 1;
                                            break;
                                        case 2:         // Tks.TaxMode    請求書
                                            tax2 = 2;
                                            break;
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXCALCMODE", tax2.ToString()));

                                    // The source rate goes through v6.floatValue and back to text
                                    // as TAXPAR, while TAXPAR1 and TAXPAR2 are fixed at 8.0 and
                                    // 10.0 whatever the source holds.
                                    float tax3 = v6.floatValue(v6.srTrim(r["TaxPar"]));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXPAR", tax3.ToString()));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXPAR1", "8.0"));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXPAR2", "10.0"));

                                    // TksTaxmode3 0 becomes 3 and 2 stays 2; every other value, 1
                                    // included, gives 1.
                                    int tax4 = 1;
                                    switch(v6.intValue(v6.srTrim(r["TksTaxmode3"]))){
                                        case 0:         // Tks.TaxMode
                                            tax4 = 3;
                                            break;
                                        case 2:         // Tks.TaxMode
                                            tax4 = 2;
                                            break;
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXROUND", tax4.ToString()));

                                    // ItemTaxmode2 is mapped the same way as ItemTaxmode1 (1 to 2,
                                    // 2 to 1, 3 to 3, others 1) and stored as STAXMODE.
                                    int tax5 = 1;
                                    switch(v6.intValue(v6.srTrim(r["ItemTaxmode2"]))){
                                        case 1:         // System.TaxMode
                                            tax5 = 2;
                                            break;
                                        case 2:         // System.TaxMode
                                            tax5 = 1;
                                            break;
                                        case 3:         // System.TaxMode
                                            tax5 = 3;
                                            break;
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STAXMODE", tax5.ToString()));

                                    // A close day above 31 is capped at 31, so 40 becomes 31,
                                    // while 0 or negative values pass unchanged. The day is stored
                                    // under both SHOPCLOSEDAY and SHOPCLOSEDATEDAY, and the month
                                    // is stored as read.
                                    int closedate_month = v6.intValue(v6.srTrim(r["KMonth"]));
                                    int closedate_day = v6.intValue(v6.srTrim(r["KDay"]));
                                    if(closedate_day > 31){
                                        closedate_day = 31;
                                    }
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCLOSEDAY", closedate_day.ToString()));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCLOSEDATEMONTH", closedate_month.ToString()));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCLOSEDATEDAY", closedate_day.ToString()));

                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "FUTOPRN", "1"));

                                    // From here on, most values are fixed defaults rather than
                                    // values read from the row. path is reused and reassigned
                                    // section by section.
                                    string path = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
                                    d.Add(ts.Set(0, path, "KEISYO", "様"));
                                    d.Add(ts.Set(0, path, "ZIPCONV", "2"));
                                    d.Add(ts.Set(0, path, "MAPMODE", "1"));
                                    d.Add(ts.Set(0, path, "AUTOZMODE", "1"));
                                    d.Add(ts.Set(0, path, "AUTOZCODE", "1"));
                                    d.Add(ts.Set(0, path, "FLOATINGMENU", "1"));
                                    d.Add(ts.Set(0, path, "CONTRACTWINDOWMODE", "1"));
                                    // The base folder is the user's Documents folder plus a fixed
                                    // subfolder. It is created with v6.mkFolderX and recorded as
                                    // PATH, and the item-scan and reference folders from db are
                                    // created next.
                                    string BASEPATH = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\Qdeli";
                                    v6.mkFolderX(BASEPATH);
                                    v6._putini(path, "PATH", BASEPATH);
                                    v6.mkFolder(db.dbItemScanPath());
                                    v6.mkFolder(db.dbTksRefarencePath());
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\DBCOMMON", "BACKUPPATH", "");
                                    // The two print font names come from _500PRNMODULES._500_Prn
                                    // and are written here for the general printer section, then
                                    // again below for the bill and envelope sections.
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC", _500PRNMODULES._500_Prn.fontGothic);
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "MINCYO", _500PRNMODULES._500_Prn.fontMincyo);
                                    v6._putini(path, "XLFORMAT", "1");
                                    v6._putini(path, "BACKUP", "1");
                                    d.Add(ts.Set(0, path, "POINT", "2"));
                                    d.Add(ts.Set(0, path, "JIDOUKANSAN", "1"));
                                    d.Add(ts.Set(0, path, "KYUJITSUHAITATSU", "1"));
                                    d.Add(ts.Set(0, path, "ZENKAIZANDAKA", "1"));
                                    d.Add(ts.Set(0, path, "WEEKLYPAYMENT", "1"));
                                    d.Add(ts.Set(0, path, "WEEKLYPAYMENTCLOSEDAY", "7"));
                                    d.Add(ts.Set(0, path, "SHOPSCLOSEDAY", "31"));
                                    d.Add(ts.Set(0, path, "SHOPSSHIHARAIDAY", "31"));
                                    d.Add(ts.Set(0, path, "STAXCALCMODE", "3"));
                                    d.Add(ts.Set(0, path, "STAXHASU", "1"));

                                    // The CTI section receives fixed serial-port defaults (9600
                                    // baud, 7 data bits, 1 stop bit, RTS/CTS handshake, an empty
                                    // port) through v6._putini only; none of these values goes
                                    // into d.
                                    path = "SOFTWARE\\MITEBEX\\CTI";
                                    v6._putini(path, "MAINPROCESS", "q5");
                                    v6._putini(path, "MAINPROCESSEXE", "q5.exe");
                                    v6._putini(path, "ONOFF", "2");
                                    v6._putini(path, "MACHINE", "NIKKO アロハ(USB,ND3,ND4,PC1)");
                                    v6._putini(path, "PORT", "");
                                    v6._putini(path, "BAUDRATE", "9600");
                                    v6._putini(path, "PARITYBIT", "偶数");
                                    v6._putini(path, "DATABIT", "7");
                                    v6._putini(path, "STOPBIT", "1");
                                    v6._putini(path, "HANDSHAKE", "RTS/CTS");
                                    v6._putini(path, "TKSPOPUP", "1");
                                    v6._putini(path, "NOTIFICATION", "3");
                                    v6._putini(path, "PORTCHECK", "500");
                                    // Search defaults for the customer window are written through
                                    // v6._putini only.
                                    path = "SOFTWARE\\MITEBEX\\QDELI5\\WNDTKS\\SEARCH";
                                    v6._putini(path, "SORT", "2");
                                    v6._putini(path, "DATAADR", "1");
                                    v6._putini(path, "DATATEL", "2");
                                    v6._putini(path, "DATAPCM", "2");
                                    v6._putini(path, "DATAHPM", "2");

                                    // INITIALIZED is written here inside the loop and again after
                                    // the Initialize calls below, so it is written even when the
                                    // Initialize calls throw after the first write.
                                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "INITIALIZED", "1");

                                    // Bill printer settings: color and title magnification go
                                    // through v6._putini, while the format, receipt text and title
                                    // strings go into d.
                                    path = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL";
                                    v6._putini(path, "TITLEMAGNIFICATION", "100");
                                    v6._putini(path, "COLOR", "1");
                                    d.Add(ts.Set(0, path, "FORMAT", "1"));
                                    d.Add(ts.Set(0, path, "RECEIPT", "1"));
                                    d.Add(ts.Set(0, path, "RECEIPTSTRING", "上記金額、正に領収いたしました。"));
                                    d.Add(ts.Set(0, path, "POINT", "2"));
                                    d.Add(ts.Set(0, path, "SHOPNAME", "1"));
                                    d.Add(ts.Set(0, path, "TITLEBILL", "御請求書"));
                                    d.Add(ts.Set(0, path, "TITLEBANK", "銀行口座引落のご案内"));
                                    d.Add(ts.Set(0, path, "TITLEYUCYO", "郵貯口座振替のご案内"));
                                    d.Add(ts.Set(0, path, "TITLEJA", "ＪＡ口座引落のご案内"));
                                    d.Add(ts.Set(0, path, "TITLEFUTO", "御請求書"));
                                    d.Add(ts.Set(0, path, "TITLEOTHER", "御請求書"));
                                    d.Add(ts.Set(0, path, "BANKNAME", "1"));
                                    d.Add(ts.Set(0, path, "HIKIOTOSHI", "1"));
                                    d.Add(ts.Set(0, path, "FUTOPRN", "1"));
                                    d.Add(ts.Set(0, path, "HONSUPRN", "1"));
                                    d.Add(ts.Set(0, path, "TANKAPRN", "1"));
                                    d.Add(ts.Set(0, path, "UNPRINTMODE", "3"));
                                    v6._putini(path, "COLORCODE", "2");
                                    v6._putini(path, "GOTHIC", _500PRNMODULES._500_Prn.fontGothic);
                                    v6._putini(path, "MINCYO", _500PRNMODULES._500_Prn.fontMincyo);
                                    d.Add(ts.Set(0, path, "ITEM0PRN", "2"));
                                    d.Add(ts.Set(0, path, "WHITEPAPERMODE", "1"));
                                    d.Add(ts.Set(0, path, "TAXTITLE", "1"));

                                    // Envelope printer settings go through v6._putini only and are
                                    // never added to d.
                                    path = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\FUTO";
                                    v6._putini(path, "LANDSCAPE", "2");
                                    v6._putini(path, "COLORCODE", "1");
                                    v6._putini(path, "GOTHIC", _500PRNMODULES._500_Prn.fontGothic);
                                    v6._putini(path, "MINCYO", _500PRNMODULES._500_Prn.fontMincyo);

                                    // The map and mail sections add their keys to d. The account
                                    // and key values are empty strings.
                                    path = "SOFTWARE\\MITEBEX\\QDELI5\\GPSFUNCTION";
                                    d.Add(ts.Set(0, path, "GPSMAPUSE", "2"));
                                    d.Add(ts.Set(0, path, "GOOGLEACCOUNT", ""));
                                    d.Add(ts.Set(0, path, "GOOGLEPASS", ""));
                                    d.Add(ts.Set(0, path, "GOOGLEAPIKEY", ""));

                                    path = "SOFTWARE\\MITEBEX\\QDELI5\\AUTOMAIL";
                                    d.Add(ts.Set(0, path, "AUTOMAIL", "2"));

                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "HCOURSECHANGE", "2"));
                                    d.Add(ts.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SCOURSECHANGE", "2"));
                                    
                                }
                            }
                        }
                    }

                    // d is empty only when System has no rows. Add is then skipped, but the
                    // Initialize calls below still run.
                    if (d.Count > 0)
                    {
                        ts.Add(d, con);
                    }
                    // Initialize runs on twelve table objects after the settings are added. Five
                    // of them (TksClass, Unit, TksKeisyo, Tks and Item) have imports later in
                    // Convert's chain that call RemoveAll on the same objects before writing their
                    // own rows.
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
                    v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "INITIALIZED", "1");
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        /// <summary>
        /// フォルダコピー(再起処理)
        /// </summary>
        /// <param name="sourcePath">コピーするフォルダのパス</param>
        /// <param name="destinationPath">コピー先のパス</param>
        public void DirectoryCopy(string sourcePath, string destinationPath)
        {
            //コピー先のディレクトリがなければ作成する
            DirectoryInfo sourceDirectory = new DirectoryInfo(sourcePath);
            // When the destination folder is missing, it is created and given the source folder's
            // attributes. A destination that already exists keeps its own attributes.
            DirectoryInfo destinationDirectory = new DirectoryInfo(destinationPath);
            if (destinationDirectory.Exists == false)
            {
                destinationDirectory.Create();
                destinationDirectory.Attributes = sourceDirectory.Attributes;
            }
            //ファイルのコピー
            foreach (FileInfo fileInfo in sourceDirectory.GetFiles())
            {
                // Files ending in .mdb or .ldb are skipped. Comparing the ToUpper form makes the
                // check case-insensitive, so data.mdb and DATA.LDB both stay behind.
                if (Path.GetExtension(fileInfo.Name).ToUpper().Equals(".MDB") == false
                 && Path.GetExtension(fileInfo.Name).ToUpper().Equals(".LDB") == false)
                {
                    // overwrite is true, so a file with the same name already in the destination
                    // is replaced.
                    fileInfo.CopyTo(destinationDirectory.FullName + @"\" + fileInfo.Name, true);
                }
            }
            //ディレクトリのコピー（再帰を使う）
            foreach (DirectoryInfo directoryInfo in sourceDirectory.GetDirectories())
            {
                // Recurses into every subfolder and builds the destination path from the
                // subfolder's name, so the same skip rule applies at every depth.
                DirectoryCopy(directoryInfo.FullName, destinationDirectory.FullName + @"\" + directoryInfo.Name);
            }
        }
        public bool ItemImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Item ts = db.Item;
                string table = "Item";
                // itemconvlist is rebuilt on every call. Pairs are added as each row's statement
                // is appended, so they describe the rows read, whether or not the batch sent later
                // succeeds.
                itemconvlist = new List<_020_Mdb_V3.INDEXCODECONV>();
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    // qcns counts statements in the current batch. After the 501st statement the
                    // batch is sent and the string is reset, so 1,200 rows go out as 501, 501 and
                    // a final 198.
                    int qcns = 0;
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("商品台帳");
                                        }
                                    }
                                    // UserIndexに'_____'が入っているものへの対応
                                    string userindex = "";
                                    // A UserIndex equal to the underscore-only string compared
                                    // here is stored as empty; any other value is copied after
                                    // v6.srTrim.
                                    if(v6.srTrim(r["UserIndex"]).Equals("__________") == false){
                                        userindex = v6.srTrim(r["UserIndex"]);
                                    }
                                    // The three print flags are shifted by one before being
                                    // stored: 0 becomes 1 and 1 becomes 2.
                                    int seikyu_prn = v6.intValue(v6.srTrim(r["SeikyuPrn"])) + 1;
                                    int honsu_prn = v6.intValue(v6.srTrim(r["HonsuPrn"])) + 1;
                                    int haitatsu_prn = v6.intValue(v6.srTrim(r["HaitatsuPrn"])) + 1;
                                    // UriageZei 1 becomes 3, 2 stays 2 and 3 becomes 4; any other
                                    // value, 0 included, keeps 1.
                                    int sale_tax_mode = 1;
                                    switch(v6.intValue(v6.srTrim(r["UriageZei"]))){
                                        case 1:     // クイデリ5：外税
                                            sale_tax_mode = 3;
                                            break;
                                        case 2:     // クイデリ5：内税
                                            sale_tax_mode = 2;
                                            break;
                                        case 3:     // クイデリ5：非課税
                                            sale_tax_mode = 4;
                                            break;
                                    }
                                    string path = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
                                    int shiire_tax_mode = 1;
                                    // ShiireZei 0 takes STAXMODE from v6._getini and falls back to
                                    // 1 when that value is outside 1..3. Source 1 becomes 2, 2
                                    // becomes 1 and 3 stays 3, and any other value keeps 1.
                                    switch (v6.intValue(v6.srTrim(r["ShiireZei"]))){
                                        case 0:     // Clsフレックス：システム設定に準ずる
                                            shiire_tax_mode = v6.intValue(v6._getini(path, "STAXMODE"));
                                            if (shiire_tax_mode < 1 || shiire_tax_mode > 3){
                                                shiire_tax_mode = 1;    // N1:外税
                                            }
                                            break;
                                        case 1:     // クイデリ5：外税
                                            shiire_tax_mode = 2;        // N1:内税
                                            break;
                                        case 2:     // クイデリ5：内税
                                            shiire_tax_mode = 1;        // N1:外税
                                            break;
                                        case 3:     // クイデリ5：非課税
                                            shiire_tax_mode = 3;
                                            break;
                                    }
                                    // idx is kept only for the index/code pair added below. code
                                    // is also passed as the first text to Set.
                                    string idx = v6.srTrim(r["Index"]);
                                    string code = v6.srTrim(r["Code"]);

                                    // Set takes a long positional list. Code and ShiireTanka each
                                    // appear twice, fixed "1" values fill the two marked status
                                    // slots, and the lower-case columns near the end are copied as
                                    // read. Adding a parameter to Set means checking every
                                    // position after it.
                                    _020_db_Item.DATA data =
                                    ts.Set(0,
                                        code,
                                        v6.srTrim(r["LongName"]),
                                        v6.srTrim(r["Index50Name"]),
                                        v6.srTrim(r["ShortName"]),
                                        v6.srTrim(r["Tani"]),
                                        v6.srTrim(r["MakerCode"]),
                                        v6.srTrim(r["BunruiCode"]),
                                        v6.srTrim(r["Code"]),
                                        "",
                                        userindex,
                                        seikyu_prn.ToString(),
                                        honsu_prn.ToString(),
                                        haitatsu_prn.ToString(),
                                        sale_tax_mode.ToString(),
                                        v6.srTrim(r["Uri1"]),
                                        v6.srTrim(r["Uri2"]),
                                        v6.srTrim(r["Uri3"]),
                                        v6.srTrim(r["Uri4"]),
                                        v6.srTrim(r["Uri5"]),
                                        "1",                    // Status
                                        shiire_tax_mode.ToString(),
                                        v6.srTrim(r["ShiireTanka"]),
                                        "",
                                        "",
                                        "1",                    // Tanka Status
                                        v6.srTrim(r["ShiireTanka"]),
                                        "",
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        "",
                                        "",
                                        v6.srTrim(r["ItemMode"]),
                                        v6.srTrim(r["defaultvalue"]),
                                        v6.srTrim(r["bottleflag"]),
                                        v6.srTrim(r["kijyunvalue"]),
                                        v6.srTrim(r["suburi1"]),
                                        v6.srTrim(r["suburi2"]),
                                        v6.srTrim(r["suburi3"]),
                                        v6.srTrim(r["suburi4"]),
                                        v6.srTrim(r["suburi5"]),
                                        v6.srTrim(r["serviceflag"]),
                                        v6.srTrim(r["bflag_t"]),
                                        v6.srTrim(r["miniposuse"]),
                                        v6.srTrim(r["pflag"]),
                                        v6.srTrim(r["haitatsute"]),
                                        v6.srTrim(r["bottleheader"]),
                                        v6.srTrim(r["dkihon"]),
                                        v6.srTrim(r["autokiteiryo"]),
                                        v6.srTrim(r["autokiteiryov"]),
                                        v6.srTrim(r["autoconv"]),
                                        "");
                                    query += ts.AddQuery(data);
                                    itemconvlist.Add(new INDEXCODECONV
                                    {
                                        index = idx,
                                        code = code
                                    });
                                    ++qcns;
                                    // The length check keeps an empty string from being sent.
                                    // Batches are cut only on whole rows, so no statement is split
                                    // between two calls.
                                    if(qcns > 500 && query.Length > 0)
                                    {
                                        db.MySql.ExecuteNonQuery(query, con);
                                        qcns = 0;
                                        query = "";
                                    }
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                    // After the last batch, the items are read back from the server with
                    // ListSub(null, con). itemdatalist then holds server-side fields such as id,
                    // STanka and STax, which ContractImport and SaleImport use.
                    itemdatalist = ts.ListSub(null, con);         // 変換用に更新
                }
                catch (Exception)
                {
                    // Returning false makes Convert skip TksImport and every later step, including
                    // the sale, contract and bill imports that depend on itemdatalist.
                    return false;
                }
            }
            return (cvstop() == false);
        }

        public bool TksImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Tks ts = db.Tks;
                string table = "Tks";
                tksconvlist = new List<INDEXCODECONV>();
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    int qcns = 0;
                    // caseq counts customers 1, 2, 3 in read order, including rows whose
                    // statements are later sent in a batch, and fills the third course-order slot.
                    int caseq = 1;
                    // TksHBikou is read in full before the customers, so each customer's rows can
                    // be picked from memory instead of by one query per customer.
                    List<TKSHBIKOU> tkshbikou = new List<TKSHBIKOU>();
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [TksHBikou]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    tkshbikou.Add(new TKSHBIKOU
                                    {
                                        index = v6.srTrim(r["Index"]),
                                        tkscode = v6.srTrim(r["TksCode"]),
                                        item1 = v6.srTrim(r["Item1"]),
                                        itemname1 = v6.srTrim(r["ItemName1"]),
                                        items1 = v6.srTrim(r["ItemS1"]),
                                        item2 = v6.srTrim(r["Item2"]),
                                        itemname2 = v6.srTrim(r["ItemName2"]),
                                        items2 = v6.srTrim(r["ItemS2"])
                                    });
                                }
                            }
                        }
                    }
                    using (DataTable dt = new DataTable())
                    {
                        using (OleDbCommand cmd = sysw.CreateCommand())
                        {
                            using (OleDbDataAdapter ada = new OleDbDataAdapter(cmd))
                            {
                                cmd.CommandText = "SELECT * FROM [" + table + "]";
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("得意先台帳");
                                        }
                                    }

                                    // 備考
                                    string bikou = v6.srTrim(r["B1"]);
                                    // B2 is added on a new line only when it has content, so a
                                    // lone B1 is kept with no trailing break.
                                    if(v6.srTrim(r["B2"]).Length > 0){
                                        bikou += "\r\n" + v6.srTrim(r["B2"]);
                                    }
                                    // When any of Bikou7..Bikou10 has content, all four are
                                    // appended, each after a line break, empty ones included. A
                                    // bikou of "a" with only Bikou7 "x" ends as "a", two CRLFs,
                                    // "x", then three more CRLFs.
                                    if (v6.srTrim(r["Bikou7"]).Length > 0
                                     || v6.srTrim(r["Bikou8"]).Length > 0
                                     || v6.srTrim(r["Bikou9"]).Length > 0
                                     || v6.srTrim(r["Bikou10"]).Length > 0){
                                        if (bikou.Length > 0){
                                            bikou += "\r\n";
                                        }
                                        for(int i = 7; i <= 10; ++i){
                                            if (bikou.Length > 0){
                                                bikou += "\r\n";
                                            }
                                            bikou += v6.srTrim(r["Bikou" + i.ToString()]);
                                        }
                                    }

                                    // 家族情報
                                    string cod = ImportTksGetCodeIndex(v6.srTrim(r["Code"]));
                                    // keizoku collects the text of this customer's family members.
                                    string keizoku = "";
                                    using (OleDbCommand cmd2 = sysw.CreateCommand())
                                    {
                                        // The range runs from the ImportTksGetCodeIndex value
                                        // followed by 00000000 to the same value followed by
                                        // 99999999. As a string range, it selects TksFamily rows
                                        // whose CallIndex starts with that value and continues
                                        // with eight digits.
                                        cmd2.CommandText = "SELECT * FROM [TksFamily]"
                                                        + " WHERE [CallIndex]>=?"
                                                        + " AND [CallIndex]<=?"
                                                        + " ORDER BY [CallIndex]";
                                        // OleDb binds ? placeholders by position, not by name, so
                                        // these two AddWithValue calls must keep this order; the @
                                        // names are only labels.
                                        cmd2.Parameters.AddWithValue("@CallIndexFrom", cod + "00000000");
                                        cmd2.Parameters.AddWithValue("@CallIndexTo", cod + "99999999");
                                        OleDbDataReader oledr = cmd2.ExecuteReader();
                                        while (oledr.Read())
                                        {
                                            string name = v6.srTrim(oledr["Name"]);
                                            int sex = v6.intValue(v6.srTrim(oledr["Sex"]));
                                            string bd = v6.srTrim(oledr["BirthDay"]);
                                            string a = v6.srTrim(oledr["C"]);
                                            // A family row with no name, birthday or C text adds
                                            // nothing. Otherwise the name, a [男] or [女] tag for
                                            // Sex 1 or 2, the birthday followed by 生, and C are
                                            // joined by single spaces.
                                            if (name.Length > 0 || bd.Length > 0 || a.Length > 0)
                                            {
                                                keizoku += name;
                                                switch (sex)
                                                {
                                                    case 1:
                                                        keizoku += "[男]";
                                                        break;
                                                    case 2:
                                                        keizoku += "[女]";
                                                        break;
                                                }
                                                if (bd.Length > 0)
                                                {
                                                    // The space check looks at keizoku as a whole, so a
                                                    // space is never placed before the first text of the
                                                    // first member.
                                                    if (keizoku.Length > 0)
                                                    {
                                                        keizoku += " ";
                                                    }
                                                    keizoku += bd + "生";
                                                }
                                                if (a.Length > 0)
                                                {
                                                    if (keizoku.Length > 0)
                                                    {
                                                        keizoku += " ";
                                                    }
                                                    keizoku += a;
                                                }
                                            }
                                        }
                                        oledr.Close();
                                    }
                                    // The family text goes under a <<家族情報>> heading line, preceded
                                    // by a line break when bikou already holds text.
                                    if (keizoku.Length > 0)
                                    {
                                        if (bikou.Length > 0)
                                        {
                                            bikou += "\r\n";
                                        }
                                        bikou += "<<家族情報>>\r\n" + keizoku;
                                    }
                                    // 家族情報ここまで

                                    string bikou3 = "";
                                    // bikou3 gets Bikou4..Bikou6 only when one of them has
                                    // content. A break is added before a value only when bikou3
                                    // already has text, so Bikou4 "a" and Bikou6 "z" give "a", two
                                    // CRLFs, "z", while a lone Bikou6 "z" gives just "z".
                                    if (v6.srTrim(r["Bikou4"]).Length > 0
                                     || v6.srTrim(r["Bikou5"]).Length > 0
                                     || v6.srTrim(r["Bikou6"]).Length > 0)
                                    {
                                        for (int i = 4; i <= 6; ++i)
                                        {
                                            if (bikou3.Length > 0)
                                            {
                                                bikou3 += "\r\n";
                                            }

                                            bikou3 += v6.srTrim(r["Bikou" + i.ToString()]);
                                        }
                                    }
                                    // PreferenceOroshi_get is called once per customer row, and
                                    // its values fill the print-code and payment slots near the
                                    // end of Set.
                                    _011_Oroshi.PREFERENCEOROSHI pref = db.Oroshi.PreferenceOroshi_get();
                                    string name1 = v6.prnLeftStr(v6.srTrim(r["Index50Name"]), 50);
                                    string keisho = v6.srTrim(r["keisyo"]);
                                    // An empty keisyo column falls back to 様.
                                    if (keisho.Length == 0)
                                    {
                                        keisho = "様";
                                    }
                                    // KFlag 1 gives 2, and every other value gives 1.
                                    int namectrl = 1;
                                    if (v6.intValue(v6.srTrim(r["KFlag"])) == 1)
                                    {
                                        namectrl = 2;
                                    }
                                    // HaitatsuKubun 1 becomes 2 and 2 becomes 3; any other value,
                                    // 0 included, gives 1.
                                    int hkubun = 1;
                                    switch (v6.intValue(v6.srTrim(r["HaitatsuKubun"])))
                                    {
                                        case 1:
                                            hkubun = 2;
                                            break;
                                        case 2:
                                            hkubun = 3;
                                            break;
                                    }
                                    // SyukinType 1 to 4 become 2 to 5; any other value, 0
                                    // included, gives 1.
                                    int staxmode = 1;
                                    switch(v6.intValue(v6.srTrim(r["SyukinType"]))){
                                        case 1:
                                            staxmode = 2;
                                            break;
                                        case 2:
                                            staxmode = 3;
                                            break;
                                        case 3:
                                            staxmode = 4;
                                            break;
                                        case 4:
                                            staxmode = 5;
                                            break;
                                    }
                                    // An empty SCode falls back to the customer's own Code for the
                                    // sale class code.
                                    string saleclasscode = v6.srTrim(r["SCode"]);
                                    if(saleclasscode.Length == 0){
                                        saleclasscode = v6.srTrim(r["Code"]);
                                    }
                                    // A Tel of three or more characters that starts with 080 or
                                    // 090 moves to tel2 and leaves tel empty, so 090-prefixed
                                    // numbers fill the second phone slots. The length check keeps
                                    // Substring(0, 3) in range for shorter values.
                                    string tel = v6.srTrim(r["Tel"]);
                                    string tel2 = "";
                                    if(tel.Length > 2){
                                        if(tel.Substring(0, 3).Equals("080") || tel.Substring(0, 3).Equals("090")){
                                            tel2 = tel;
                                            tel = "";
                                        }
                                    }
                                    // Dm 0 becomes 2, and every other value becomes 1.
                                    int dm = v6.intValue(v6.srTrim(r["Dm"]));
                                    if(dm == 0){
                                        dm = 2;
                                    }
                                    else{
                                        dm = 1;
                                    }
                                    // An address containing either of the two substrings checked
                                    // here moves to mail2 and leaves mail empty. Contains is
                                    // case-sensitive, so the same text in capitals stays in mail.
                                    string mail = v6.srTrim(r["EMail"]);
                                    string mail2 = "";
                                    if(mail.Contains("docomo") || mail.Contains("softbank")){
                                        mail2 = mail;
                                        mail = "";
                                    }
                                    // The two close days outside 1..31 become 31, and SKMonth1 is
                                    // shifted by one. A stored SDay1 of 0 is therefore written as
                                    // 31.
                                    int smd1 = v6.intValue(v6.srTrim(r["SDay1"]));
                                    if(smd1 < 1 || smd1 > 31){
                                        smd1 = 31;
                                    }
                                    int smd2 = v6.intValue(v6.srTrim(r["SKMonth1"])) + 1;
                                    int smd3 = v6.intValue(v6.srTrim(r["SkDay1"]));
                                    if (smd3 < 1 || smd3 > 31){
                                        smd3 = 31;
                                    }
                                    // TaxMode is shifted by one: 0 becomes 1.
                                    int taxmode = v6.intValue(v6.srTrim(r["TaxMode"])) + 1;
                                    int taxround = v6.intValue(v6.srTrim(r["TaxMode3"]));
                                    switch(taxround){
                                        // クイデリ5 : 0: 四捨五入,1:切捨て,2:切上げ
                                        // クイデリV3: 0: 非計算,1:切捨て,2:切上げ,3:四捨五入
                                        case 0:
                                            // The result is 0 to 1, 1 to 4, 2 and 3 keep their
                                            // numbers, and any other value falls back to 1.
                                            taxround = 1;
                                            break;
                                        case 1:
                                            taxround = 4;
                                            break;
                                        case 2:
                                            taxround = 2;
                                            break;
                                        case 3:
                                            taxround = 3;
                                            break;
                                        default:
                                            taxround = 1;
                                            break;
                                    }
                                    // Holiday 1 gives 3, otherwise 1; AutoSystemHoliday 1 gives 3,
                                    // otherwise 1; SMode 0 gives 2, otherwise 1.
                                    int holiday1 = 1;
                                    if(v6.intValue(v6.srTrim(r["Holiday"])) == 1){
                                        holiday1 = 3;
                                    }
                                    int kyu = 1;
                                    if (v6.intValue(v6.srTrim(r["AutoSystemHoliday"])) == 1){
                                        kyu = 3;
                                    }
                                    int smode = 1;
                                    if (v6.intValue(v6.srTrim(r["SMode"])) == 0){
                                        smode = 2;
                                    }
                                    // PrnZenkai is shifted by one.
                                    int idoprn = v6.intValue(v6.srTrim(r["PrnZenkai"])) + 1;
                                    int week_flag = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "WEEKLYPAYMENT"));    // 締日設定を1：通常 2：週払い
                                    // A WEEKLYPAYMENT value outside 1..2 from v6._getini is
                                    // treated as 1. It is read again for every customer row.
                                    if (week_flag < 1 || week_flag > 2)
                                    {
                                        week_flag = 1;
                                    }
                                    int double_closeday1 = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCOUBLECLOSEDAY1"));        // 締日設定を2：二回締め
                                    // The two close days from v6._getini default to 15 and 31 when
                                    // outside 1..31, and the same values are used for every
                                    // customer.
                                    if (double_closeday1 < 1 || double_closeday1 > 31)
                                    {
                                        double_closeday1 = 15;
                                    }
                                    int double_closeday2 = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCOUBLECLOSEDAY2"));        // 締日設定を2：二回締め
                                    if (double_closeday2 < 1 || double_closeday2 > 31)
                                    {
                                        double_closeday2 = 31;
                                    }
                                    // seq holds the source Index, which is used only for the
                                    // tksconvlist pair.
                                    string seq = v6.srTrim(r["Index"]);
                                    string code = v6.srTrim(r["Code"]);
                                    // There are eight course slots. Slots 0 and 1 take the source
                                    // course codes and numbers, slot 2 gets no code but caseq as
                                    // its order, and slots 3 to 7 stay empty.
                                    string[] course = new string[8];
                                    string[] courseseq = new string[8];
                                    course[0] = v6.srTrim(r["CourseCode"]);
                                    courseseq[0] = v6.srTrim(r["CourseNum"]);
                                    course[1] = v6.srTrim(r["Course2Code"]);
                                    courseseq[1] = v6.srTrim(r["Course2Num"]);
                                    course[2] = "";
                                    courseseq[2] = caseq.ToString();
                                    for (int i = 3; i < 8; ++i){
                                        course[i] = "";
                                        courseseq[i] = "";
                                    }
                                    
                                    // The six item slots start empty, so a customer with fewer
                                    // than three TksHBikou rows passes empty strings for the
                                    // unused slots.
                                    string item_1_code = "";
                                    string item_1_name = "";
                                    string item_1_suburi_string = "";
                                    string item_2_code = "";
                                    string item_2_name = "";
                                    string item_2_suburi_string = "";
                                    string item_3_code = "";
                                    string item_3_name = "";
                                    string item_3_suburi_string = "";
                                    string item_4_code = "";
                                    string item_4_name = "";
                                    string item_4_suburi_string = "";
                                    string item_5_code = "";
                                    string item_5_name = "";
                                    string item_5_suburi_string = "";
                                    string item_6_code = "";
                                    string item_6_name = "";
                                    string item_6_suburi_string = "";
                                    // Rows for this code are sorted by index as strings, so "10"
                                    // sorts before "9". The filter is repeated over the whole
                                    // in-memory list for every customer.
                                    List<TKSHBIKOU> tkshb = tkshbikou
                                                    .Where(x => x.tkscode.Equals(code))
                                                    .OrderBy(x => x.index)
                                                    .ToList();
                                    // Row 0 fills slots 1 and 4, row 1 fills slots 2 and 5, and
                                    // row 2 fills slots 3 and 6. A fourth or later row for the
                                    // same code is not used.
                                    if (tkshb.Count > 0){
                                        item_1_code = tkshb[0].item1;
                                        item_1_name = tkshb[0].itemname1;
                                        item_1_suburi_string = tkshb[0].items1;
                                        item_4_code = tkshb[0].item2;
                                        item_4_name = tkshb[0].itemname2;
                                        item_4_suburi_string = tkshb[0].items2;

                                    }
                                    if (tkshb.Count > 1){
                                        item_2_code = tkshb[1].item1;
                                        item_2_name = tkshb[1].itemname1;
                                        item_2_suburi_string = tkshb[1].items1;
                                        item_5_code = tkshb[1].item2;
                                        item_5_name = tkshb[1].itemname2;
                                        item_5_suburi_string = tkshb[1].items2;
                                    }
                                    if (tkshb.Count > 2){
                                        item_3_code = tkshb[2].item1;
                                        item_3_name = tkshb[2].itemname1;
                                        item_3_suburi_string = tkshb[2].items1;
                                        item_6_code = tkshb[2].item2;
                                        item_6_name = tkshb[2].itemname2;
                                        item_6_suburi_string = tkshb[2].items2;
                                    }

                                    // Set takes a very long positional list. The inline markers
                                    // name some slots, and the rest are fixed literals or empty
                                    // strings. BankCode is padded to four digits and BankShiten to
                                    // three, then joined, so 5 and 12 give 0005012. Inserting a
                                    // parameter means rechecking every position after it.
                                    _020_db_Tks.DATA data =
                                    ts.Set(0,
                                        code,
                                        v6.srTrim(r["LongName"]),
                                        name1,
                                        keisho,
                                        v6.srTrim(r["Name"]),
                                        namectrl.ToString(),
                                        "",
                                        v6.srTrim(r["KDate"]),
                                        "3",
                                        "",
                                        "",
                                        "",
                                        "",
                                        v6.srTrim(r["TksBunrui"]),
                                        v6.srTrim(r["TksBunrui2"]),
                                        v6.srTrim(r["TksBunrui3"]),
                                        hkubun.ToString(),
                                        v6.srTrim(r["Tanto3Code"]),
                                        staxmode.ToString(),
                                        // Tks.SaleClassCode
                                        saleclasscode,
                                        v6.srTrim(r["PostNum"]),
                                        v6.srTrim(r["Addr1"]),
                                        v6.srTrim(r["Addr2"]),
                                        "",
                                        "",                     // Tks.Color
                                        "0",                    // Tks.JuchuAdvance
                                        v6.srTrim(r["Map"]),    // Tks.MapJyusyo
                                        // Tks.TelMain
                                        v6.sqlDD(tel),
                                        // Tks.TelMainValue
                                        v6.getNumStr2(tel),
                                        // Tks.TelMainValue5
                                        v6.rightStr(v6.getNumStr2(tel), 4),
                                        // Tks.Fax
                                        v6.srTrim(r["Fax"]),
                                        // Tks.FaxValue
                                        v6.getNumStr2(v6.srTrim(r["Fax"])),
                                        // Tks.Fax5
                                        v6.rightStr(v6.getNumStr2(v6.srTrim(r["Fax"])), 4),
                                        // Tks.PCMain
                                        v6.sqlDD(tel2),
                                        // Tks.PCMainValue
                                        v6.getNumStr2(tel2),
                                        // Tks.PCMainValue5
                                        v6.rightStr(v6.getNumStr2(tel2), 4),
                                        // Tks.DM
                                        dm.ToString(),
                                        // Tks.MailMain
                                        mail,
                                        // Tks.MailMainEnable
                                        "1",
                                        // Tks.MailExt
                                        mail2,
                                        // Tks.MailExtEnable
                                        "1",
                                        // Tks.CourseCode[8]
                                        course,
                                        // Tks.CourseOrder[8]
                                        courseseq,
                                        // Tks.Bikou[3]
                                        v6.srTrim(r["Bikou1"]),
                                        v6.srTrim(r["Bikou2"]),
                                        v6.srTrim(r["Bikou3"]),
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        v6.srTrim(r["uriagetanka"]),
                                        "",
                                        // Tks.SeikyuShimeDay1
                                        smd1.ToString(),
                                        // Tks.SeikyuShimeMonth2
                                        smd2.ToString(),
                                        // Tks.SeikyuShimeDay3
                                        smd3.ToString(),
                                        // Tks.SeikyuTaxMode
                                        taxmode.ToString(),
                                        // Tks.TaxRound
                                        taxround.ToString(),
                                        // Tks.SeikyuHolidayAction
                                        holiday1.ToString(),
                                        // Tks.SeikyuHolidayKoumokuAction
                                        kyu.ToString(),
                                        // Tks.SeikyuSingleDataMode
                                        smode.ToString(),
                                        // Tks.IdoTotalPrnCount
                                        idoprn.ToString(),
                                        // Tks.BankTransferCode
                                        v6.srTrim(r["IBankCode"]),
                                        // Tks.TransferCodeFlag
                                        v6.srTrim(r["BankFlag"]),
                                        // Tks.BankCode5 + Tks.BankShitenCode3
                                        v6.intValue(v6.srTrim(r["BankCode"])).ToString("0000") + v6.intValue(v6.srTrim(r["BankShiten"])).ToString("000"),
                                        // Tks.BankName
                                        v6.srTrim(r["BankName"]),
                                        // Tks.BankShitenName
                                        v6.srTrim(r["BankShitenName"]),
                                        // Tks.BankType
                                        v6.srTrim(r["BankType"]),
                                        // Tks.BankNum
                                        v6.srTrim(r["BankNum"]),
                                        // Tks.BankMeigi
                                        v6.srTrim(r["BankKouzaMeigi"]),
                                        // Tks.IBankTksCode
                                        v6.srTrim(r["IBankTksCode"]),
                                        "1",
                                        "",
                                        "1",
                                        "1",
                                        week_flag.ToString(),
                                        "1",
                                        double_closeday1.ToString(),
                                        double_closeday2.ToString(),
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "",
                                        "2",
                                        pref.nouhinPrnCode,
                                        pref.seikyuPrnCode,
                                        pref.nouhinPrn.ToString(),
                                        pref.genkin.ToString(),
                                        pref.payment.ToString(),
                                        pref.paymentClassCode.ToString(),
                                        pref.senpoUriTanlkaValue.ToString(),
                                        "",
                                        "",
                                        bikou,
                                        bikou3,
                                        "",
                                        false,
                                        3,
                                        "",
                                        "",
                                        "",
                                        3,
                                        "",
                                        "",
                                        "",
                                        3,
                                        "",
                                        "",
                                        "",
                                        3,
                                        "",
                                        "",
                                        "",
                                        3,
                                        "",
                                        "",
                                        "",
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        db.ClientNo.ToString(),
                                        v6.timeNow(),
                                        v6.srTrim(r["autotsukigime"]),
                                        v6.srTrim(r["autotsukigimeitem"]),
                                        v6.srTrim(r["autotsukigimekitei"]),
                                        v6.srTrim(r["autotsukigimekakaku"]),
                                        v6.srTrim(r["alert1"]),
                                        v6.srTrim(r["alert2"]),
                                        v6.srTrim(r["alert3"]),
                                        v6.srTrim(r["alert4"]),
                                        v6.srTrim(r["alert5"]),
                                        v6.srTrim(r["meyasutsukigime"]),
                                        v6.srTrim(r["alert1_kingaku"]),
                                        v6.srTrim(r["alert1_shimebi"]),
                                        v6.srTrim(r["alert1_smonth"]),
                                        v6.srTrim(r["alert2_kingaku"]),
                                        v6.srTrim(r["alert3_shimebi"]),
                                        v6.srTrim(r["alert3_kingaku"]),
                                        v6.srTrim(r["alert4_L"]),
                                        v6.srTrim(r["autoseikyutemode"]),
                                        v6.srTrim(r["autoseikyukimode"]),
                                        item_1_code,
                                        item_1_name,
                                        item_1_suburi_string,
                                        item_2_code,
                                        item_2_name,
                                        item_2_suburi_string,
                                        item_3_code,
                                        item_3_name,
                                        item_3_suburi_string,
                                        item_4_code,
                                        item_4_name,
                                        item_4_suburi_string,
                                        item_5_code,
                                        item_5_name,
                                        item_5_suburi_string,
                                        item_6_code,
                                        item_6_name,
                                        item_6_suburi_string,
                                        _017_PrintNHS.NOUHINHAKKOMODE.AUTO,     // Tks.PrintNhsMode
                                        1);
                                    query += ts.AddQuery(data);
                                    // caseq advances only after it has been used in this row's
                                    // course-order slot.
                                    caseq++;
                                    tksconvlist.Add(new INDEXCODECONV
                                    {
                                        index = seq,
                                        code = code
                                    });
                                    ++qcns;
                                    // The batch is sent after 501 statements, as in ItemImport,
                                    // and cut only between customers.
                                    if(qcns > 500 && query.Length > 0)
                                    {
                                        db.MySql.ExecuteNonQuery(query, con);
                                        qcns = 0;
                                        query = "";
                                    }
                                }
                            }
                        }
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                    // tksdatalist is read back from the server after the last batch. BillImport
                    // uses it to look up customer dates, payment code and bank code.
                    tksdatalist = ts.ListSub(null, con);         // 変換用に更新
                }
                catch (Exception)
                {
                    // An exception here returns false, so Convert skips the contract, bill, sale
                    // and payment steps that follow.
                    return false;
                }
            }
            return (cvstop() == false);
        }

        /// <summary>
        /// Prefixes the code with a run of underscores and passes the result to v6.rightStr with
        /// 50. TksImport uses the value as the start of the TksFamily CallIndex range.
        /// </summary>
        private string ImportTksGetCodeIndex(string code)
        {
            string cim = "____________________________________________________________________________________________________" + code;
            return v6.rightStr(cim, 50);
        }

        public bool ContractImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _008_Calc tc = db.Calc;
                try
                {
                    using (DataTable dt = new DataTable())
                    {
                        // Customers are read back from the server Tks table, not from the source
                        // file, so only customers that TksImport wrote are processed. id is read,
                        // but contracts are looked up and saved by Code.
                        using (MySqlCommand cmd = new MySqlCommand("SELECT id,Code FROM Tks", con))
                        {
                            using (MySqlDataAdapter ada = new MySqlDataAdapter(cmd))
                            {
                                ada.Fill(dt);
                                foreach (DataRow r in dt.Rows)
                                {
                                    if (pb != null)
                                    {
                                        if (pb.Value < pb.Maximum)
                                        {
                                            pb.Value++;
                                            pb.Refresh();
                                            cvstat("契約情報");
                                        }
                                    }
                                    string Code = v6.srTrim(r["Code"]);
                                    int id = v6.intValue(r["id"]);
                                    // Two fixed buffers of 10000 entries are allocated per
                                    // customer. Row 0 collects lines that keep a base index and
                                    // row 1 the other lines, and k_cnt holds how many of each are
                                    // used. A 10001st line of one kind throws, and the inner catch
                                    // ends this customer's reading with what was collected.
                                    _008_Calc.K_KEIYAKUTEMPTYPE[,] k_datax = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
                                    int[] k_cnt = new int[2];
                                    try
                                    {
                                        using (DataTable dtt = new DataTable())
                                        {
                                            using (OleDbCommand cmdd = dat.CreateCommand())
                                            {
                                                using (OleDbDataAdapter adaa = new OleDbDataAdapter(cmdd))
                                                {
                                                    // Lines are ordered by StartDate, Type, P and Code,
                                                    // so when merging, earlier periods of the same item
                                                    // are seen first.
                                                    cmdd.CommandText = "SELECT * FROM [k_keiyaku] WHERE [TksCode]=? ORDER BY [StartDate],[Type],[P],[Code]";
                                                    cmdd.Parameters.AddWithValue("@TksCode", Code);
                                                    adaa.Fill(dtt);
                                                    foreach (DataRow rr in dtt.Rows)
                                                    {                                               // 契約データ変換
                                                        // Lines whose StartDate sorts after EndDate as text
                                                        // are dropped. Dates are compared as strings
                                                        // throughout, which depends on a fixed-width form in
                                                        // which string order is date order, as with the
                                                        // 0000/00/00 and 9999/99/99 bounds used below.
                                                        if (v6.srTrim(rr["StartDate"]).CompareTo(v6.srTrim(rr["EndDate"])) > 0)
                                                        {
                                                            continue;
                                                        }
                                                        bool hitflag = false;
                                                        int index = 0;
                                                        string itemcode = v6.srTrim(rr["ItemCode"]);
                                                        string subcode = "";
                                                        string itemname = "";
                                                        string stanka = "";
                                                        // Items are looked up by Code first. A hit gives
                                                        // index the server item id, and only lines with
                                                        // index above 0 are kept further down.
                                                        _020_db_Item.DATA dataitem = itemdatalist.FirstOrDefault(x => x.Code.Equals(itemcode));
                                                        if (dataitem != null)
                                                        {
                                                            index = dataitem.id;
                                                            hitflag = true;
                                                            subcode = dataitem.USERCODEINDEX;
                                                            itemname = dataitem.Name;
                                                            stanka = dataitem.STanka;
                                                            // When the item's STax is 2, STanka is multiplied by
                                                            // 100 and divided by 108, so 108 becomes 100 and 216
                                                            // becomes 200.
                                                            if (v6.intValue(dataitem.STax) == 2)
                                                            {
                                                                decimal x1 = v6.decimalValue(stanka);
                                                                decimal x2 = x1 * 100.0m / 108.0m;
                                                                stanka = x2.ToString();
                                                            }
                                                        }
                                                        // When the code finds no item, the source ItemName
                                                        // is matched against Name or ShortName. A hit
                                                        // replaces itemcode with the server item's Code, and
                                                        // a lookup error leaves the line unmatched.
                                                        if (hitflag == false && itemcode.Length > 0)
                                                        {
                                                            try
                                                            {
                                                                string itemname1 = v6.srTrim(rr["ItemName"]);
                                                                if (itemname1.Length > 0)
                                                                {
                                                                    _020_db_Item.DATA drow = itemdatalist.FirstOrDefault(x => (x.Name.Equals(itemname1) || x.ShortName.Equals(itemname1)));
                                                                    if (drow != null)
                                                                    {
                                                                        index = drow.id;
                                                                        itemcode = drow.Code;
                                                                        subcode = drow.USERCODEINDEX;
                                                                        itemname = drow.Name;
                                                                        stanka = drow.STanka;
                                                                        if (v6.intValue(drow.STax) == 2)
                                                                        {
                                                                            decimal x1 = v6.decimalValue(stanka);
                                                                            decimal x2 = x1 * 100.0m / 108.0m;
                                                                            stanka = x2.ToString();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            catch (Exception)
                                                            {
                                                            }
                                                        }
                                                        string date1 = v6.srTrim(rr["StartDate"]);
                                                        string date2 = v6.srTrim(rr["EndDate"]);
                                                        // An end date of 9999/99/99 is stored as empty.
                                                        // Below, an empty end is treated as 9999/99/99
                                                        // again.
                                                        if (date2.Equals("9999/99/99"))
                                                        {
                                                            date2 = "";
                                                        }
                                                        string line_type = v6.srTrim(rr["Type"]);
                                                        string line_tanka = v6.srTrim(rr["Tanka"]);
                                                        string line_pcode = v6.srTrim(rr["PCode"]);

                                                        // P is shifted by one. line_p2 values 1, 2 and 5
                                                        // come from a stored P of 0, 1 and 4.
                                                        int line_p2 = v6.intValue(v6.srTrim(rr["P"])) + 1;
                                                        // line_p has 35 slots: P1..P31 fill indexes 0..30,
                                                        // and indexes 31..34 are set to *.
                                                        string[] line_p = new string[35];
                                                        for (int xy = 1; xy < 32; xy++)
                                                        {
                                                            line_p[xy - 1] = v6.srTrim(rr["P" + xy.ToString()]);
                                                        }
                                                        for (int xy = 31; xy < 35; xy++)
                                                        {
                                                            line_p[xy] = "*";
                                                        }
                                                        // For those three line_p2 values, the 35 slots are
                                                        // read as five groups of seven, and each group is
                                                        // rotated right by one, so the seventh entry moves
                                                        // to the front: A B C D E F G becomes G A B C D E F.
                                                        if(line_p2 == 1 || line_p2 == 2 || line_p2 == 5){
                                                            for(int xy = 0; xy < 5; ++xy){
                                                                string s1 = line_p[xy * 7 + 6];
                                                                for(int i = 5; i >= 0; --i){
                                                                    line_p[xy * 7 + i + 1] = line_p[xy * 7 + i];
                                                                }
                                                                line_p[xy * 7] = s1;
                                                            }
                                                        }
                                                        string pstring = "";
                                                        for (int xy = 0; xy < 35; xy++)
                                                        {
                                                            pstring += "'" + v6.sqlDD(line_p[xy]) + "',";
                                                        }
                                                        // baseIndex and linkIndex start from the source
                                                        // Index and RefIndex. The switch below keeps only
                                                        // one of them, depending on the line kind.
                                                        string baseIndex = v6.srTrim(rr["Index"]);
                                                        string linkIndex = v6.srTrim(rr["RefIndex"]);
                                                        // The last character of the source Code picks the
                                                        // kind. 1 (基本) drops the link and sets line_type to
                                                        // 0, 2 (一時) drops the own index, and any other value
                                                        // clears itemcode but keeps both indexes.
                                                        switch (v6.intValue(v6.rightStr(v6.srTrim(rr["Code"]), 1)))
                                                        {
                                                            case 1:     // 基本
                                                                linkIndex = "";
                                                                line_type = "0";
                                                                break;
                                                            case 2:     // 一時
                                                                baseIndex = "";
                                                                break;
                                                            default:
                                                                itemcode = "";
                                                                break;
                                                        }
                                                        // Lines whose item was not matched (index 0) are
                                                        // skipped. Lines that still have a baseIndex go to
                                                        // buffer 0 as DELIVERY_BASE with subcode prefixed by
                                                        // 0; all others go to buffer 1.
                                                        if (index > 0)
                                                        {
                                                            if (baseIndex.Length > 0)
                                                            {
                                                                k_datax[0, k_cnt[0]] =
                                                                tc.keiyakuData_Set(0,
                                                                                baseIndex,
                                                                                "",
                                                                                false,
                                                                                itemcode,
                                                                                "0" + subcode,
                                                                                itemname,
                                                                                date1,
                                                                                date2,
                                                                                _008_Calc.KEIYAKUDATATYPE.DELIVERY_BASE,
                                                                                v6.decimalValue(line_tanka),
                                                                                v6.decimalValue(stanka),
                                                                                line_pcode,
                                                                                line_p2,
                                                                                line_p,
                                                                                _008_Calc.KEIYAKUDATAMODE.BASE,
                                                                                -1,
                                                                                Decimal.Zero,
                                                                                Decimal.Zero,
                                                                                false,
                                                                                "",
                                                                                false,
                                                                                true,
                                                                                k_datax[0, k_cnt[0]]);
                                                                k_cnt[0]++;
                                                            }
                                                            else
                                                            {
                                                                string comment = "";
                                                                _008_Calc.KEIYAKUDATATYPE td = _008_Calc.KEIYAKUDATATYPE.DELIVERY_BASE;
                                                                // line_type 2 gives CANCEL, 3 gives STOP, and 4
                                                                // gives STOP with Comment1 as the comment; every
                                                                // other value keeps DELIVERY_BASE.
                                                                switch (v6.intValue(line_type))
                                                                {
                                                                    case 2:
                                                                        td = _008_Calc.KEIYAKUDATATYPE.CANCEL;
                                                                        break;
                                                                    case 3:
                                                                        td = _008_Calc.KEIYAKUDATATYPE.STOP;
                                                                        break;
                                                                    case 4:
                                                                        td = _008_Calc.KEIYAKUDATATYPE.STOP;
                                                                        comment = v6.srTrim(rr["Comment1"]);
                                                                        break;
                                                                }
                                                                bool base_found = true;
                                                                for (int j = 0; j < k_cnt[0]; j++)
                                                                {
                                                                    if (linkIndex.Equals(k_datax[0, j].baseIndex))
                                                                    {
                                                                        base_found = false;
                                                                        break;
                                                                    }
                                                                }
                                                                k_datax[1, k_cnt[1]] =
                                                                tc.keiyakuData_Set(0,
                                                                                "",
                                                                                linkIndex,
                                                                                false,
                                                                                itemcode,
                                                                                "",
                                                                                itemname,
                                                                                date1,
                                                                                date2,
                                                                                td,
                                                                                v6.decimalValue(line_tanka),
                                                                                v6.decimalValue(stanka),
                                                                                line_pcode,
                                                                                line_p2,
                                                                                line_p,
                                                                                _008_Calc.KEIYAKUDATAMODE.BASE,
                                                                                -1,
                                                                                Decimal.Zero,
                                                                                Decimal.Zero,
                                                                                false,
                                                                                comment,
                                                                                false,
                                                                                true,
                                                                                k_datax[1, k_cnt[1]]);
                                                                k_cnt[1]++;
                                                            }
                                                        }

                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    // Merging and saving run only for customers with at least one
                                    // base line, so a customer whose lines all landed in buffer 1
                                    // saves nothing.
                                    if (k_cnt[0] > 0)
                                    {
                                        // k_datas holds the merged result, with row 0 for base
                                        // lines and row 1 for linked lines, and k_cnts counts each
                                        // row. Row 0 of k_datax is processed completely before row
                                        // 1, because linked lines search the merged base lines.
                                        _008_Calc.K_KEIYAKUTEMPTYPE[,] k_datas = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
                                        int[] k_cnts = new int[2];
                                        for (int i = 0; i < 2; i++)
                                        {
                                            for (int j = 0; j < k_cnt[i]; j++)
                                            {
                                                int findid = -1;
                                                // A new base line is compared only with the first
                                                // merged base line that has the same item code. If
                                                // their periods do not overlap, the new line becomes
                                                // another base line. If they overlap, it becomes a
                                                // linked line in row 1 that points at that base.
                                                if (i == 0)
                                                {       // 基本
                                                    try
                                                    {
                                                        for (int x = 0; x < k_cnts[i]; x++)
                                                        {
                                                            if (k_datas[i, x].itemCode.Equals(k_datax[i, j].itemCode))
                                                            {
                                                                string d1x = k_datas[i, x].date1;
                                                                if (d1x.Length == 0)
                                                                {
                                                                    d1x = "0000/00/00";
                                                                }
                                                                string d2x = k_datas[i, x].date2;
                                                                if (d2x.Length == 0)
                                                                {
                                                                    d2x = "9999/99/99";
                                                                }
                                                                string d1n = k_datax[i, j].date1;
                                                                if (d1n.Length == 0)
                                                                {
                                                                    d1n = "0000/00/00";
                                                                }
                                                                string d2n = k_datax[i, j].date2;
                                                                if (d2n.Length == 0)
                                                                {
                                                                    d2n = "9999/99/99";
                                                                }
                                                                // Empty dates act as open bounds: an empty start
                                                                // compares as 0000/00/00 and an empty end as
                                                                // 9999/99/99. Two periods overlap unless one starts
                                                                // after the other ends.
                                                                if (d1x.CompareTo(d2n) > 0 || d2x.CompareTo(d1n) < 0)
                                                                {
                                                                    break;
                                                                }
                                                                findid = x;
                                                                // The overlapping base line keeps the earlier of the
                                                                // two starts.
                                                                if (d1x.CompareTo(d1n) > 0)
                                                                {
                                                                    k_datas[i, x].date1 = d1n;
                                                                }
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    catch (Exception)
                                                    {
                                                    }
                                                    if (findid >= 0)
                                                    {
                                                        // The new line is copied into row 1 as a linked
                                                        // line. Its refIndexStr points at the base line's
                                                        // baseIndexStr, and its own baseIndexStr is cleared.
                                                        tc.keiyakuData_Copy(k_datax[i, j], ref k_datas[1, k_cnts[1]]);
                                                        k_datas[1, k_cnts[1]].refIndexStr = k_datas[i, findid].baseIndexStr;
                                                        k_datas[1, k_cnts[1]].baseIndexStr = "";
                                                        string d1x = k_datas[i, findid].date1;
                                                        if (d1x.Length == 0)
                                                        {
                                                            d1x = "0000/00/00";
                                                        }
                                                        string d1n = k_datas[1, k_cnts[1]].date1;
                                                        if (d1n.Length == 0)
                                                        {
                                                            d1n = "0000/00/00";
                                                        }
                                                        // When the base starts no later than the new line,
                                                        // the base takes the new line's tanka. So a base
                                                        // open from an earlier start that overlaps a
                                                        // later-starting line takes the later unit price.
                                                        if (d1x.CompareTo(d1n) <= 0)
                                                        {
                                                            k_datas[i, findid].tanka = k_datas[1, k_cnts[1]].tanka;
                                                        }
                                                        string d2x = k_datas[i, findid].date2;
                                                        if (d2x.Length == 0)
                                                        {
                                                            d2x = "9999/99/99";
                                                        }
                                                        string d2n = k_datas[1, k_cnts[1]].date2;
                                                        if (d2n.Length == 0)
                                                        {
                                                            d2n = "9999/99/99";
                                                        }
                                                        // When the base ends earlier than the new line, the
                                                        // base takes the new line's end, which can be empty
                                                        // and so open-ended.
                                                        if (d2x.CompareTo(d2n) < 0)
                                                        {
                                                            k_datas[i, findid].date2 = k_datas[1, k_cnts[1]].date2;
                                                        }
                                                        k_cnts[1]++;
                                                    }
                                                    else
                                                    {
                                                        // With no overlapping base of the same item, the
                                                        // line is copied as a new base line.
                                                        tc.keiyakuData_Copy(k_datax[i, j], ref k_datas[i, k_cnts[i]]);
                                                        k_cnts[i]++;
                                                    }
                                                }
                                                else
                                                {       // 一時
                                                    // 存在チェック
                                                    for (int x = 0; x < k_cnts[0]; x++)
                                                    {
                                                        string d1x = k_datas[0, x].date1;
                                                        if (d1x.Length == 0)
                                                        {
                                                            d1x = "0000/00/00";
                                                        }
                                                        string d2x = k_datas[0, x].date2;
                                                        if (d2x.Length == 0)
                                                        {
                                                            d2x = "9999/99/99";
                                                        }
                                                        string d1n = k_datax[i, j].date1;
                                                        if (d1n.Length == 0)
                                                        {
                                                            d1n = "0000/00/00";
                                                        }
                                                        string d2n = k_datax[i, j].date2;
                                                        if (d2n.Length == 0)
                                                        {
                                                            d2n = "9999/99/99";
                                                        }
                                                        // A linked line attaches to the first merged base
                                                        // line with the same item code whose period overlaps
                                                        // its own.
                                                        if (k_datas[0, x].itemCode.Equals(k_datax[i, j].itemCode) && d1x.CompareTo(d2n) <= 0 && d2x.CompareTo(d1n) >= 0)
                                                        {
                                                            findid = x;
                                                            break;
                                                        }
                                                    }
                                                    if (findid >= 0)
                                                    {   // 存在するものと合成
                                                        string d1n = k_datax[i, j].date1;
                                                        if (d1n.Length == 0)
                                                        {
                                                            d1n = "0000/00/00";
                                                        }
                                                        string d2n = k_datax[i, j].date2;
                                                        if (d2n.Length == 0)
                                                        {
                                                            d2n = "9999/99/99";
                                                        }
                                                        // A line whose start sorts after its end is
                                                        // collapsed by setting its end to its start before
                                                        // it is copied.
                                                        if (d1n.CompareTo(d2n) > 0)
                                                        {   // 開始＞終了
                                                            k_datax[i, j].date2 = k_datax[i, j].date1;
                                                        }
                                                        tc.keiyakuData_Copy(k_datax[i, j], ref k_datas[i, k_cnts[i]]);
                                                        // The copy points at the matched base through that
                                                        // base's baseIndexStr.
                                                        k_datas[i, k_cnts[i]].refIndexStr = k_datas[0, findid].baseIndexStr;
                                                        k_cnts[i]++;
                                                    }
                                                    else
                                                    {
                                                        // Without an overlap, the base lines are searched
                                                        // from the last one back for one with the same item
                                                        // that ends no earlier than this line and starts in
                                                        // the same first seven characters of the date, that
                                                        // is the same year and month.
                                                        for (int x = k_cnts[0] - 1; x >= 0; x--)
                                                        {   // 基本の最後を探す
                                                            string d1x = k_datas[0, x].date1;
                                                            if (d1x.Length == 0)
                                                            {
                                                                d1x = "0000/00/00";
                                                            }
                                                            string d2x = k_datas[0, x].date2;
                                                            if (d2x.Length == 0)
                                                            {
                                                                d2x = "9999/99/99";
                                                            }
                                                            string d1n = k_datax[i, j].date1;
                                                            if (d1n.Length == 0)
                                                            {
                                                                d1n = "0000/00/00";
                                                            }
                                                            string d2n = k_datax[i, j].date2;
                                                            if (d2n.Length == 0)
                                                            {
                                                                d2n = "9999/99/99";
                                                            }
                                                            if (k_datas[0, x].itemCode.Equals(k_datax[i, j].itemCode) && d2x.CompareTo(d2n) >= 0 && d1x.Substring(0, 7).Equals(d1n.Substring(0, 7)))
                                                            {
                                                                findid = x;
                                                                break;
                                                            }
                                                        }
                                                        if (findid >= 0)
                                                        {   // イメージに新規を追加
                                                            string d1n = k_datax[i, j].date1;
                                                            if (d1n.Length == 0)
                                                            {
                                                                d1n = "0000/00/00";
                                                            }
                                                            string d2n = k_datax[i, j].date2;
                                                            if (d2n.Length == 0)
                                                            {
                                                                d2n = "9999/99/99";
                                                            }
                                                            if (d1n.CompareTo(d2n) > 0)
                                                            {   // 開始＞終了
                                                                k_datax[i, j].date2 = k_datax[i, j].date1;
                                                            }
                                                            tc.keiyakuData_Copy(k_datax[i, j], ref k_datas[i, k_cnts[i]]);
                                                            k_datas[i, k_cnts[i]].refIndexStr = k_datas[0, findid].baseIndexStr;
                                                            k_cnts[i]++;
                                                            // When such a base is found, its start is moved to
                                                            // this line's start, so the two periods then
                                                            // overlap. A linked line that finds no base by
                                                            // either search is not saved.
                                                            k_datas[0, findid].date1 = k_datax[i, j].date1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // All merged lines of this customer are saved in one call,
                                        // together with both counts.
                                        tc.keiyakuData_save(Code, k_datas, k_cnts, con);
                                        // DoEvents lets the window repaint and take the stop click
                                        // during this long loop. A stop breaks out after the
                                        // current customer has been saved, and the final return
                                        // then reports the stop.
                                        Application.DoEvents(); //コントロールが再描画されるようにする
                                        if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        public bool TemporaryCloseImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_TempClose ts = db.TempClose;
                try
                {
                    ts.RemoveAll(con);
                    string query = "";
                    try
                    {
                        // BaihaiIndex is read row by row with a data reader, and the statements
                        // are sent after the loop. A stop breaks the loop, but the rows read up to
                        // then are still sent.
                        using (OleDbCommand cmd = dat3.CreateCommand())
                        {
                            cmd.CommandText = "SELECT * FROM [BaihaiIndex]";
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                if (pb != null)
                                {
                                    if (pb.Value < pb.Maximum)
                                    {
                                        pb.Value++;
                                        pb.Refresh();
                                        cvstat("臨時休業");
                                    }
                                }
                                string idx = v6.srTrim(oledr["Index"]);
                                string num = v6.srTrim(oledr["Num"]);
                                // The message is a fixed label with the source Num in parentheses,
                                // so Num 12 gives 旧Verｲﾝﾎﾟｰﾄ(12).
                                string msg = "旧Verｲﾝﾎﾟｰﾄ(" + num + ")";
                                string dat1 = v6.srTrim(oledr["Date1"]);
                                string dat2 = v6.srTrim(oledr["Date2"]);
                                string hdatx = v6.srTrim(oledr["HDate"]);
                                string cou1 = v6.srTrim(oledr["Course1"]);
                                string cou2 = v6.srTrim(oledr["Course2"]);
                                // Flag1 is shifted by one, so 0 becomes 1.
                                int f1 = v6.intValue(v6.srTrim(oledr["Flag1"])) + 1;
                                query += ts.AddQuery(ts.Set(0,
                                    num,
                                    msg,
                                    dat1,
                                    dat2,
                                    hdatx,
                                    cou1,
                                    cou2,
                                    f1.ToString(),
                                    db.ClientNo.ToString(),
                                    v6.timeNow(),
                                    db.ClientNo.ToString(),
                                    v6.timeNow()));
                                Application.DoEvents(); //コントロールが再描画されるようにする
                                if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                            }
                            oledr.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    // The inner catch keeps a read error from skipping this block, so the
                    // statements built before the error are still sent.
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        public bool LongVacationImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_LongVacation ts = db.LongVacation;
                try
                {
                    ts.RemoveAll(con);
                    try
                    {
                        using (OleDbCommand cmd = dat3.CreateCommand())
                        {
                            cmd.CommandText = "SELECT * FROM [KansanIndex]";
                            // KansanIndex headers are read one by one, and each header is written
                            // on its own with Add rather than batched.
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                if (pb != null)
                                {
                                    if (pb.Value < pb.Maximum)
                                    {
                                        pb.Value++;
                                        pb.Refresh();
                                        cvstat("長期休暇代替");
                                    }
                                }
                                string idx = v6.srTrim(oledr["Index"]);
                                string num = v6.srTrim(oledr["Num"]);
                                string msg = "旧Verｲﾝﾎﾟｰﾄ(" + num + ")";
                                string dat1 = v6.srTrim(oledr["Date1"]);
                                string dat2 = v6.srTrim(oledr["Date2"]);
                                string hdatx = v6.srTrim(oledr["HDate"]);
                                string cou1 = v6.srTrim(oledr["Course1"]);
                                string cou2 = v6.srTrim(oledr["Course2"]);
                                List<_020_db_LongVacation.DATASUB> datasub = new List<_020_db_LongVacation.DATASUB>();
                                int j = 0;
                                using (OleDbCommand cmd2 = dat3.CreateCommand())
                                {
                                    // The second reader is opened on dat3 while the outer reader
                                    // on the same connection is still being read.
                                    cmd2.CommandText = "SELECT * FROM [KansanData] WHERE [Index]=? ORDER BY [CallIndex]";
                                    cmd2.Parameters.AddWithValue("@Index", idx);
                                    OleDbDataReader oledr2 = cmd2.ExecuteReader();
                                    while (oledr2.Read())
                                    {
                                        string x1 = v6.srTrim(oledr2["C1"]);
                                        string x2 = v6.srTrim(oledr2["N1"]);
                                        string x3 = v6.srTrim(oledr2["I1"]);
                                        string x4 = v6.srTrim(oledr2["C2"]);
                                        string x5 = v6.srTrim(oledr2["N2"]);
                                        string x6 = v6.srTrim(oledr2["I2"]);
                                        datasub.Add(ts.SetSub(0,
                                                            0,
                                                             num,
                                                             dat1,
                                                             dat2,
                                                             hdatx,
                                                             cou1,
                                                             cou2,
                                                             x1,
                                                             x2,
                                                             x3,
                                                             x4,
                                                             x5,
                                                             x6));
                                        j++;
                                    }
                                    oledr2.Close();
                                }
                                // The header gets the same fixed 旧Verｲﾝﾎﾟｰﾄ(Num) message as
                                // TemporaryCloseImport and carries all its sub-records.
                                _020_db_LongVacation.DATA data = ts.Set(0,
                                                         num,
                                                         msg,
                                                         dat1,
                                                         dat2,
                                                         hdatx,
                                                         cou1,
                                                         cou2,
                                                         db.ClientNo.ToString(),
                                                         v6.timeNow(),
                                                         db.ClientNo.ToString(),
                                                         v6.timeNow(),
                                                         datasub);
                                ts.Add(data, con);
                                Application.DoEvents(); //コントロールが再描画されるようにする
                                // A stop breaks out after the current header has been added, and
                                // the outer reader is closed after the loop.
                                if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                            }
                            oledr.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }
        /// <summary>
        /// Copies every argument into a new BILLDATA. d is copied element by element into a new
        /// 72-slot array, so later changes to the caller's array do not reach the record. An array
        /// with fewer than 72 entries makes the copy throw.
        /// </summary>
        public BILLDATA BillImportSetSub(int id,
                                int refid,
                                string rrindex,
                                string rrrefindex,
                                string IndexStr,
                                string RefIndexStr,
                                string TksCode,
                                string Date1,
                                string Date2,
                                string Days,
                                string ItemCode,
                                string ItemName,
                                string PointMode,
                                string Point,
                                string Tanka,
                                string STanka,
                                string STankaFlag,
                                string Suryo,
                                string Kingaku,
                                string[] d,
                                string Memo)
        {
            BILLDATA ret = new BILLDATA();
            ret.id = id;
            ret.refid = refid;
            ret.rrindex = rrindex;
            ret.rrrefindex = rrrefindex;
            ret.IndexStr = IndexStr;
            ret.RefIndexStr = RefIndexStr;
            ret.TksCode = TksCode;
            ret.Date1 = Date1;
            ret.Date2 = Date2;
            ret.Days = Days;
            ret.ItemCode = ItemCode;
            ret.ItemName = ItemName;
            ret.PointMode = PointMode;
            ret.Point = Point;
            ret.Tanka = Tanka;
            ret.STanka = STanka;
            ret.STankaFlag = STankaFlag;
            ret.Suryo = Suryo;
            ret.Kingaku = Kingaku;
            ret.d = new string[72];
            for(int i = 0; i < 72; ++i){
                ret.d[i] = d[i];
            }
            ret.Memo = Memo;
            return ret;
        }
        public bool BillImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_LongVacation ts = db.LongVacation;
                try
                {
                    // No RemoveAll runs here. Convert called db.Calc.RemoveAll before the chain,
                    // and the inserts below go to db.Calc's bill index and bill data tables. All
                    // SeikyuData detail rows are loaded first so that each header can take its
                    // lines from memory.
                    List<BILLDATA> billdata = new List<BILLDATA>();
                    using (OleDbCommand cmd = seikyu.CreateCommand())
                    {
                        cmd.CommandText = "SELECT * FROM [SeikyuData] ORDER BY [CallIndex2]";
                        OleDbDataReader oledr = cmd.ExecuteReader();
                        while (oledr.Read())
                        {
                            string itemcode = v6.srTrim(oledr["ItemCode"]);
                            string itemname = v6.srTrim(oledr["ItemName"]);
                            string point_mode = "1";
                            string point = "";
                            string tanka = v6.srTrim(oledr["Tanka"]);
                            string stanka = "";
                            // STanka comes from the server item with the same Code, and an unknown
                            // code leaves it empty.
                            _020_db_Item.DATA dataitem = itemdatalist.FirstOrDefault(x => x.Code.Equals(itemcode));
                            if (dataitem != null)
                            {
                                stanka = dataitem.STanka;
                            }
                            string honsu = v6.srTrim(oledr["Honsu"]);
                            string kingaku = v6.srTrim(oledr["Kingaku"]);
                            // d slot 0 is empty, slots 1..62 come from Day1..Day62, and slots
                            // 63..71 are empty.
                            string[] d = new string[72];
                            d[0] = "";
                            for (int i = 1; i < 72; ++i)
                            {
                                if (i < 63)
                                {
                                    d[i] = v6.srTrim(oledr["Day" + i.ToString()]);
                                }
                                else
                                {
                                    d[i] = "";
                                }
                            }
                            // The ids, index strings and days are left at 0 or empty here. They
                            // are filled in when the line is attached to its header below, and
                            // CallIndex2 is kept as rrindex for ordering.
                            billdata.Add(BillImportSetSub(
                                0,                                      // id
                                0,                                      // refid
                                v6.srTrim(oledr["CallIndex2"]),             // rrindex
                                "",                                         // rrrefindex
                                "",                                         // IndexStr
                                "",                                         // RefIndexStr
                                v6.srTrim(oledr["TksCode"]),                // TksCode
                                v6.srTrim(oledr["Date1"]),                  // Date1
                                v6.srTrim(oledr["Date2"]),                  // Date2
                                "",                                         // Days
                                itemcode,                                   // ItemCode
                                itemname,                                   // ItemName
                                point_mode,                                 // PointMode
                                point,                                      // Point
                                tanka,                                      // Tanka
                                stanka,                                     // STanka
                                "*",                                        // STankaFlag
                                honsu,                                      // Suryo
                                kingaku,                                    // Kingaku
                                d,                                          // d
                                ""));                                       // Memo
                        }

                        oledr.Close();
                    }
                    // i2 is the header id written in the bill index insert and the refid of its
                    // lines. It starts at 1 and grows only for headers that pass the Date2 check.
                    // k2 counts the statements added since the last send.
                    int i2 = 1;
                    int k2 = 0;
                    string query = "";
                    using (OleDbCommand cmd = seikyu.CreateCommand())
                    {
                        cmd.CommandText = "SELECT * FROM [SeikyuIndex] ORDER BY [CallIndex1]";
                        OleDbDataReader oledr = cmd.ExecuteReader();
                        while (oledr.Read())
                        {
                            if (pb != null)
                            {
                                if (pb.Value < pb.Maximum)
                                {
                                    pb.Value++;
                                    pb.Refresh();
                                    cvstat("請求書");
                                }
                            }
                            // Only headers whose Date2 is exactly 10 characters long are imported.
                            // This also keeps the Substring calls on Date2 below in range.
                            if (v6.srTrim(oledr["Date2"]).Length == 10)
                            {
                                string timcd3 = v6.srTrim(oledr["TksCode"]);
                                bool first = true;
                                string kaisi = "";
                                string taikyo = "";
                                string jimewb = "31";
                                string koshin = "";
                                string kigbn = "";
                                _020_db_Tks.DATA datatks = tksdatalist.FirstOrDefault(x => x.Code.Equals(timcd3));
                                if (datatks != null)
                                {
                                    // first is true unless the customer's KFlag is 2, and a false
                                    // value is one of the conditions for the Tks update further
                                    // down.
                                    first = (v6.intValue(datatks.KFlag) != 2);
                                    kaisi = datatks.KDate;
                                    taikyo = datatks.KaiyakuDate;
                                    jimewb = datatks.Shimebi;
                                    int weky = v6.intValue(datatks.KaisyuMonth);
                                    int _rkai100 = v6.intValue(datatks.Kaisyu);
                                    int nendseiq = v6.intValue(v6.srTrim(oledr["Date2"]).Substring(0, 4));
                                    int tsukiseiq = v6.intValue(v6.srTrim(oledr["Date2"]).Substring(5, 2));
                                    int hiseiq = v6.intValue(v6.srTrim(oledr["Date2"]).Substring(8, 2));
                                    // KaisyuMonth minus one gives the number of months to add to
                                    // Date2's month, with a year carry past 12. For month 11 and
                                    // KaisyuMonth 3, two months are added, giving month 1 of the
                                    // next year. A KaisyuMonth of 0 or less leaves koshin empty.
                                    weky--;
                                    if ((weky >= 0))
                                    {       // 回収月が0以上なら回収月を得る
                                        for (int j = 0; j < weky; j++)
                                        {
                                            tsukiseiq++;
                                            if (tsukiseiq > 12)
                                            {
                                                tsukiseiq = 1;
                                                nendseiq++;
                                            }
                                        }
                                        try
                                        {
                                            // With Kaisyu 31 or more, the day becomes the last day
                                            // of the resulting month, for example 28 or 29 for
                                            // month 2. Otherwise Date2's own day is kept.
                                            if ((_rkai100 >= 31))
                                            {
                                                hiseiq = DateTime.DaysInMonth(nendseiq, tsukiseiq);
                                            }
                                        }
                                        catch (Exception)
                                        {
                                        }
                                        koshin = nendseiq.ToString("0000") + "/" + tsukiseiq.ToString("00") + "/" + hiseiq.ToString("00");
                                    }
                                    // PaymentCode 5 looks up the withdrawal day from the
                                    // customer's BankICode through GetHikiotoshiBi. Any other code
                                    // leaves it empty.
                                    if (v6.intValue(datatks.PaymentCode) == 5)
                                    {
                                        kigbn = db.Bank.GetHikiotoshiBi(datatks.BankICode);
                                    }
                                }
                                string sDate = v6.srTrim(oledr["Date1"]);
                                // ccd is built from v6.getINDEXKETA of the customer code and
                                // v6.getNumStr2 of Date1. It becomes the header's IndexStr and the
                                // prefix of every line index.
                                string ccd = v6.getINDEXKETA(timcd3) + v6.getNumStr2(sDate);
                                string bask4 = v6.srTrim(oledr["Addr"]);
                                string bask5 = v6.srTrim(oledr["Tel"]);
                                string bask6 = v6.srTrim(oledr["Name"]);
                                string bask7 = "";
                                string bask8 = "";
                                try
                                {
                                    // SDate is read by character position: the first two
                                    // characters are prefixed with 20 for the year, and characters
                                    // 3 and 4 give the month. Too short a value throws inside the
                                    // try and leaves whichever part was not yet set empty.
                                    bask7 = "20" + v6.srTrim(oledr["SDate"]).Substring(0, 2);
                                    bask8 = v6.srTrim(oledr["SDate"]).Substring(3, 2);
                                }
                                catch (Exception)
                                {

                                }
                                string bask9 = v6.srTrim(oledr["CourseCode"]);
                                string bask10 = v6.srTrim(oledr["CourseCount"]);
                                string bask11 = v6.srTrim(oledr["Course2Code"]);
                                string bask12 = v6.srTrim(oledr["Course2Course"]);
                                string bask13 = v6.srTrim(oledr["Date2"]);
                                string bask14 = v6.srTrim(oledr["Date1"]);
                                string bask15 = v6.srTrim(oledr["Days"]);
                                string bask16 = "1";
                                // Type 0..4 become "1".."5", and anything else becomes "6".
                                switch (v6.intValue(v6.srTrim(oledr["Type"])))
                                {
                                    case 0:
                                        bask16 = "1";
                                        break;
                                    case 1:
                                        bask16 = "2";
                                        break;
                                    case 2:
                                        bask16 = "3";
                                        break;
                                    case 3:
                                        bask16 = "4";
                                        break;
                                    case 4:
                                        bask16 = "5";
                                        break;
                                    default:
                                        bask16 = "6";
                                        break;
                                }
                                string bask17 = v6.srTrim(oledr["Title"]);
                                string bask18 = v6.srTrim(oledr["TitleSub1"]);
                                string bask19 = v6.srTrim(oledr["TitleSub2"]);
                                string bask20 = v6.srTrim(oledr["S0"]);
                                string bask21 = v6.srTrim(oledr["S1"]);
                                string bask22 = v6.srTrim(oledr["S2"]);
                                string bask23 = v6.srTrim(oledr["S3"]);
                                string bask24 = v6.srTrim(oledr["S4"]);
                                string bask25 = v6.srTrim(oledr["S5"]);
                                string bask26 = v6.srTrim(oledr["Mes1"]);
                                // Each color value is stored with a # in front of the source C
                                // value.
                                string bask27 = '#' + v6.srTrim(oledr["C11"]);
                                string bask28 = v6.srTrim(oledr["Mes2"]);
                                string bask29 = '#' + v6.srTrim(oledr["C21"]);
                                string bask30 = v6.srTrim(oledr["Mes3"]);
                                string bask31 = '#' + v6.srTrim(oledr["C31"]);
                                string bask32 = v6.srTrim(oledr["Mes4"]);
                                string bask33 = '#' + v6.srTrim(oledr["C41"]);
                                string bask34 = v6.srTrim(oledr["Mes5"]);
                                string bask35 = '#' + v6.srTrim(oledr["C51"]);
                                string bask36 = v6.srTrim(oledr["BankName"]);
                                string bask37 = v6.srTrim(oledr["BankShitenName"]);
                                string bask39 = v6.srTrim(oledr["KonkaiPoint"]);
                                int suryo = 0;
                                decimal kingaku = 0;
                                // The lines for this header are the loaded details with the same
                                // Date1 and customer code, ordered by rrindex, which holds the
                                // source CallIndex2.
                                List<BILLDATA> billdatas = billdata
                                                .Where(x => ((x.Date1.Equals(sDate)) && (x.TksCode.Equals(timcd3))))
                                                .OrderBy(x => x.rrindex)
                                                .ToList();
                                // Each line's refid becomes i2, its index strings become ccd plus
                                // its position, and its Date1 and Date2 take the header's Date2
                                // and Date1, matching the order in which the header insert below
                                // stores them.
                                for (int j = 0; j < billdatas.Count; j++)
                                {
                                    billdatas[j].id = 0;
                                    billdatas[j].refid = i2;
                                    billdatas[j].rrindex = ccd + j.ToString(v6.INDEXKETA());
                                    billdatas[j].rrrefindex = ccd;
                                    billdatas[j].IndexStr = ccd + j.ToString(v6.INDEXKETA());
                                    billdatas[j].RefIndexStr = ccd;
                                    billdatas[j].TksCode = timcd3;
                                    billdatas[j].Date1 = bask13;
                                    billdatas[j].Date2 = bask14;
                                    billdatas[j].Days = bask15;
                                    // suryo totals the lines' quantities. A zero total is one
                                    // condition for the Tks update below.
                                    suryo += v6.intValue(billdatas[j].Suryo);
                                    kingaku += v6.decimalValue(billdatas[j].Kingaku);
                                }
                                string indexseiq = v6.srTrim(oledr["Index"]);
                                // query2 lists the columns D00..D70 and bask40 the matching
                                // values: D00 is empty, D01..D62 come from Day1..Day62 and
                                // D63..D70 are empty. Each value ends with a comma that the P1
                                // value list then continues.
                                string query2 = "D00,";
                                string bask40 = "'',";
                                for (int j = 1; j < 71; ++j)
                                {
                                    query2 += "D" + j.ToString("00") + ",";
                                    if (j < 63)
                                    {
                                        bask40 += "'" + v6.sqlDD(v6.srTrim(oledr["Day" + j.ToString()])) + "',";
                                    }
                                    else
                                    {
                                        bask40 += "'',";
                                    }
                                }
                                // The header INSERT is built by concatenation, with each text
                                // passed through v6.sqlDD. The column list and the VALUES list
                                // must stay in the same order, and the inline markers name each
                                // value's column.
                                string query3 = "INSERT INTO " + db.Calc.TABLE_BILLINDEX + "(id,IndexStr,BillType,BillTypeStr,Year,Month,TksCode,Addr,Tel,Name,HCourseCode,HCourseCount,SCourseCode,SCourseCount,SDate,Date1,Date2,Days,Shimebi,PaymentClassCode,Title,TitleSub1,TitleSub2,S0,S1,S2,S3,S3A,S3B,S4,S4A,S4B,S5,Message1,MessageColor1,Message2,MessageColor2,Message3,MessageColor3,Message4,MessageColor4,Message5,MessageColor5,BankName,BankShitenName,BankHikiotoshibi,"
                                + query2
                                + "P1,P2,P3,P4,Point,KaisyuBi,ADDCL,ADDTIME,week) VALUES ("
                                + i2
                                + ",'" + v6.sqlDD(ccd) + "',"
                                + "'1',"                                    // BillType
                                + "'TAKUHAI',"                              // BillTypeStr
                                + "'" + v6.sqlDD(bask7) + "',"              // Year
                                + "'" + v6.sqlDD(bask8) + "',"              // Month
                                + "'" + v6.sqlDD(timcd3) + "',"             // TksCode
                                + "'" + v6.sqlDD(bask4) + "',"              // Addr
                                + "'" + v6.sqlDD(bask5) + "',"              // Tel
                                + "'" + v6.sqlDD(bask6) + "',"              // Name
                                + "'" + v6.sqlDD(bask9) + "',"              // HCourseCode
                                + "'" + v6.sqlDD(bask10) + "',"             // HCourseCount
                                + "'" + v6.sqlDD(bask11) + "',"             // SCourseCode
                                + "'" + v6.sqlDD(bask12) + "',"             // SCourseCount
                                + "'" + v6.sqlDD(sDate) + "',"              // SDate
                                + "'" + v6.sqlDD(bask13) + "',"             // Date1
                                + "'" + v6.sqlDD(bask14) + "',"             // Date2
                                + "'" + v6.sqlDD(bask15) + "',"             // Days
                                + "'" + v6.sqlDD(jimewb) + "',"             // Shimebi
                                + "'" + bask16 + "',"                       // PaymentClassCode
                                + "'" + v6.sqlDD(bask17) + "',"             // Title
                                + "'" + v6.sqlDD(bask18) + "',"             // TitleSub1
                                + "'" + v6.sqlDD(bask19) + "',"             // TitleSub2
                                + "'" + v6.sqlDD(bask20) + "',"             // S0
                                + "'" + v6.sqlDD(bask21) + "',"             // S1
                                + "'" + v6.sqlDD(bask22) + "',"             // S2
                                + "'" + v6.sqlDD(bask23) + "',"             // S3
                                + "'" + v6.sqlDD(bask23) + "',"             // S3A
                                + "'',"                                     // S3B
                                + "'" + v6.sqlDD(bask24) + "',"             // S4
                                + "'" + v6.sqlDD(bask24) + "',"             // S4A
                                + "'',"                                     // S4B
                                + "'" + v6.sqlDD(bask25) + "',"             // S5
                                + "'" + v6.sqlDD(bask26) + "',"             // Message1
                                + "'" + v6.sqlDD(bask27) + "',"             // MessageColor1
                                + "'" + v6.sqlDD(bask28) + "',"             // Message2
                                + "'" + v6.sqlDD(bask29) + "',"             // MessageColor2
                                + "'" + v6.sqlDD(bask30) + "',"             // Message3
                                + "'" + v6.sqlDD(bask31) + "',"             // MessageColor3
                                + "'" + v6.sqlDD(bask32) + "',"             // Message4
                                + "'" + v6.sqlDD(bask33) + "',"             // MessageColor4
                                + "'" + v6.sqlDD(bask34) + "',"             // Message5
                                + "'" + v6.sqlDD(bask35) + "',"             // MessageColor5
                                + "'" + v6.sqlDD(bask36) + "',"             // BankName
                                + "'" + v6.sqlDD(bask37) + "',"             // BankShitenName
                                + "'" + v6.sqlDD(kigbn) + "'," + bask40     // BankHikiotoshibi
                                + "'','','','','"                           // P1,P2,P3,P4
                                + v6.sqlDD(bask39) + "',"                   // Point
                                + "'" + v6.sqlDD(koshin) + "',"             // KaishuBi
                                + "'" + db.ClientNo
                                + "','" + v6.timeNow() + "','');";

                                // ci numbers this header's lines from 0, and each line's IndexStr
                                // is ccd plus ci formatted with v6.INDEXKETA().
                                int ci = 0;
                                foreach (BILLDATA x1 in billdatas)
                                {
                                    string query5 = "D00,";
                                    string query6 = "'',";
                                    // Each detail row writes D00 as empty and D01..D70 from
                                    // d[1]..d[70], so d[71] is never written.
                                    for (int xy = 1; xy < 71; xy++)
                                    {
                                        query5 += "D" + xy.ToString("00") + ",";
                                        query6 += "'" + v6.sqlDD(x1.d[xy]) + "',";
                                    }
                                    query3 += "INSERT INTO " + db.Calc.TABLE_BILLDATA
                                    + "(id,refid,IndexStr,RefIndexStr,TksCode,Date1,Date2,Days,ItemCode,ItemName,PointMode,Point,Tanka,STanka,STankaFlag,Suryo,Kingaku,"
                                    + query5
                                    + "Memo) VALUES ("
                                    + "0,"                                  // id
                                    + i2.ToString() + ","                   // refid
                                    + "'" + v6.sqlDD(ccd + ci.ToString(v6.INDEXKETA())) + "',"   // IndexStr
                                    + "'" + v6.sqlDD(ccd) + "',"            // RefIndexStr
                                    + "'" + v6.sqlDD(x1.TksCode) + "',"     // TksCode
                                    + "'" + v6.sqlDD(x1.Date1) + "',"       // Date1
                                    + "'" + v6.sqlDD(x1.Date2) + "',"       // Date2
                                    + "'" + v6.sqlDD(x1.Days) + "',"        // Days
                                    + "'" + v6.sqlDD(x1.ItemCode) + "',"    // ItemCode
                                    + "'" + v6.sqlDD(x1.ItemName) + "',"    // ItemName
                                    + "'" + v6.sqlDD(x1.PointMode) + "',"   // PointMode
                                    + "'" + v6.sqlDD(x1.Point) + "',"       // Point
                                    + "'" + v6.sqlDD(x1.Tanka) + "',"       // Tanka
                                    + "'" + v6.sqlDD(x1.STanka) + "',"      // STanka
                                    + "'" + v6.sqlDD(x1.STankaFlag) + "',"  // STankaFlag
                                    + "'" + v6.sqlDD(x1.Suryo) + "',"       // Suryo
                                    + "'" + v6.sqlDD(x1.Kingaku) + "'," + query6
                                    + "'');";
                                    ci++;
                                }
                                query += query3;
                                // k2 adds one statement for the header, one per line, and one more
                                // when the Tks update is added.
                                k2 += 1 + billdatas.Count;
                                // The update runs when the customer is not first, has no
                                // KaiyakuDate, has a bill start after KDate and has lines
                                // totalling zero. Tks.KaiyakuDate is then set to the latest
                                // earlier Date1 among this customer's loaded lines, or to this
                                // bill's Date1 when there is none.
                                if (first == false && taikyo.Length == 0 && sDate.CompareTo(kaisi) > 0 && suryo == 0)
                                {   // 集計可能開始日より最終集配日が大きなもの
                                    string d1 = sDate;
                                    List<BILLDATA> d2 = billdata
                                                    .Where(x => (x.Date1.CompareTo(sDate) < 0 && x.TksCode.Equals(timcd3)))
                                                    .OrderByDescending(x => x.Date1)
                                                    .ToList();
                                    if (d2.Count > 0)
                                    {
                                        d1 = d2[0].Date1;
                                    }
                                    query += "UPDATE Tks SET KaiyakuDate='" + v6.sqlDD(d1) + "',KaiyakuReasonCode='',KaiyakuReason='' WHERE Code='" + v6.sqlDD(timcd3) + "';";
                                    k2 += 1;
                                }
                                // Batches are sent once more than 500 statements have accumulated,
                                // but only at a header boundary, so a header, its lines and its
                                // Tks update always go in the same call.
                                if (k2 > 500 && query.Length > 0)
                                {
                                    db.MySql.ExecuteNonQuery(query, con);
                                    query = "";
                                    k2 = 0;
                                }
                                Application.DoEvents(); //コントロールが再描画されるようにする
                                // A stop breaks the loop before i2 advances, and the statements
                                // gathered so far are still sent after the loop.
                                if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                                i2++;
                            }
                        }
                        oledr.Close();
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        public bool PaymentImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Payment ts = db.Payment;
                try
                {
                    ts.RemoveAll(con);
                    try
                    {
                        // nyuid numbers headers 1, 2, 3 in read order and becomes the new refid of
                        // their lines. k2 counts the statements since the last send.
                        int nyuid = 1;
                        int k2 = 0;
                        string query = "";
                        List<_020_db_Payment.DATASUB> datasub = new List<_020_db_Payment.DATASUB>();
                        int j = 0;
                        using (OleDbCommand cmd = dat.CreateCommand())
                        {
                            // NyukinData lines are loaded first. Each one keeps the source Index
                            // as refid so that it can be matched to its header.
                            cmd.CommandText = "SELECT * FROM [NyukinData]";
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                string baslfg = "1";
                                // C 0..4 become "1".."5", and anything else becomes "6".
                                switch (v6.intValue(v6.srTrim(oledr["C"])))
                                {
                                    case 0:
                                        baslfg = "1";
                                        break;
                                    case 1:
                                        baslfg = "2";
                                        break;
                                    case 2:
                                        baslfg = "3";
                                        break;
                                    case 3:
                                        baslfg = "4";
                                        break;
                                    case 4:
                                        baslfg = "5";
                                        break;
                                    default:
                                        baslfg = "6";
                                        break;
                                }
                                string kingaku = v6.srTrim(oledr["Kingaku"]);
                                datasub.Add(ts.SetSub(0,
                                    v6.intValue(oledr["Index"]),
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    "",
                                    baslfg,
                                    kingaku,
                                    "",
                                    0,
                                    "",
                                    ""));
                                j++;
                            }
                            oledr.Close();
                        }
                        using (OleDbCommand cmd = dat.CreateCommand())
                        {
                            cmd.CommandText = "SELECT * FROM [NyukinIndex]";
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                if (pb != null)
                                {
                                    if (pb.Value < pb.Maximum)
                                    {
                                        pb.Value++;
                                        pb.Refresh();
                                        cvstat("入金伝票");
                                    }
                                }
                                string idx = v6.srTrim(oledr["Index"]);
                                int refid = v6.intValue(idx);
                                string number = v6.srTrim(oledr["Num"]);
                                string dat1 = v6.srTrim(oledr["Date"]);
                                string tkic = v6.srTrim(oledr["TksCode"]);
                                string tanto = "";
                                string ibank_code = v6.srTrim(oledr["IBankCode"]);
                                // BankFlag is shifted by one, and BankCode and BankShiten are
                                // joined as read, with no padding.
                                int i1 = v6.intValue(v6.srTrim(oledr["BankFlag"])) + 1;
                                string code2 = v6.srTrim(oledr["BankCode"]) + v6.srTrim(oledr["BankShiten"]);
                                string bank_name = v6.srTrim(oledr["BankName"]);
                                string shiten_name = v6.srTrim(oledr["BankShitenName"]);
                                string ibank_itype_flag = v6.srTrim(oledr["BankType"]);
                                string bank_num = v6.srTrim(oledr["BankNum"]);
                                string bank_meigi = v6.srTrim(oledr["BankKouzaMeigi"]);
                                string ibank_tks_code = v6.srTrim(oledr["IBankTksCode"]);

                                string memo1 = v6.srTrim(oledr["Bikou1"]);
                                // The lines whose refid equals this header's numeric Index are
                                // taken. Each one is then given the header's new id and a copy of
                                // the header's number, date, customer and bank fields.
                                List<_020_db_Payment.DATASUB> datasub2 = datasub
                                                                        .Where(x => (x.refid == refid)).ToList();
                                for (int j2 = 0; j2 < datasub2.Count; ++j2)
                                {
                                    datasub2[j2].refid = nyuid;
                                    datasub2[j2].Code = number;
                                    datasub2[j2].Date = dat1;
                                    datasub2[j2].TksCode = tkic;
                                    datasub2[j2].StaffCode = tanto;
                                    datasub2[j2].BankICode = ibank_code;
                                    datasub2[j2].BankIType = i1.ToString();
                                    datasub2[j2].BankCode = code2;
                                    datasub2[j2].BankName = bank_name;
                                    datasub2[j2].BankShitenName = shiten_name;
                                    datasub2[j2].BankType = ibank_itype_flag;
                                    datasub2[j2].BankNum = bank_num;
                                    datasub2[j2].BankMeigi = bank_meigi;
                                    datasub2[j2].BankTksCode = ibank_tks_code;
                                }
                                _020_db_Payment.DATA data =
                                ts.Set(0,
                                    number,
                                    dat1,
                                    tkic,
                                    tanto,
                                    ibank_code,                                 // IBankCode
                                    i1.ToString(),                              // BankFlag
                                    code2,                                      // BankCode
                                    bank_name,                                  // BankName
                                    shiten_name,                                // BankShitenName
                                    ibank_itype_flag,                           // BankType
                                    bank_num,                                   // BankNum
                                    bank_meigi,                                 // BankMeigi
                                    ibank_tks_code,                             // BankTksCode
                                    memo1,
                                    -1,
                                    db.ClientNo.ToString(),                     // ADDCL
                                    v6.timeNow(),                               // ADDTIME
                                    db.ClientNo.ToString(),                     // EDTCL
                                    v6.timeNow(),                               // EDTDATE
                                    0,                                          // PrintFlag
                                    "",                                         // PrintNum
                                    datasub2);
                                // The header statement and its line statements from PutSubQuery,
                                // keyed by nyuid, are appended together.
                                query += ts.AddQuery(data) + ts.PutSubQuery(nyuid, data);
                                k2 += 1 + datasub2.Count;
                                // Sending only after a whole header keeps a header and its lines
                                // in the same ExecuteNonQuery.
                                if (k2 > 500 && query.Length > 0)
                                {
                                    db.MySql.ExecuteNonQuery(query, con);
                                    query = "";
                                    k2 = 0;
                                }
                                nyuid++;
                                Application.DoEvents(); //コントロールが再描画されるようにする
                                // A stop breaks out after the current header has been appended,
                                // and what was gathered is still sent.
                                if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                            }
                            oledr.Close();
                        }
                        if (query.Length > 0)
                        {
                            db.MySql.ExecuteNonQuery(query, con);
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

        public bool SaleImport(ProgressBar pb, CONVERTSTOPCHECK cvstop, CONVERTSTATUS cvstat, MySqlConnection con)
        {
            if (cvstop() == false)
            {
                _020_db_Sale ts = db.Sale;
                try
                {
                    ts.RemoveAll(con);
                    // k1 numbers sale headers 1, 2, 3 in read order. It is passed to Set as the
                    // header id and to PutSubQuery, and it becomes the refid of the header's
                    // lines.
                    int k1 = 1;
                    int k2 = 0;
                    string query = "";
                    try
                    {
                        List<_020_db_Sale.DATASUB> datasub = new List<_020_db_Sale.DATASUB>();
                        using (OleDbCommand cmd = dat.CreateCommand())
                        {
                            // k_UriageData lines are loaded first. Each one keeps the source Index
                            // as refid for matching to its header.
                            cmd.CommandText = "SELECT * FROM [k_UriageData]";
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                string itemCode = v6.srTrim(oledr["C"]);
                                string itemName = v6.srTrim(oledr["N"]);
                                string sct1 = v6.srTrim(oledr["CT"]);
                                // Every line gets 本 as its class name.
                                string sctname = "本";
                                // TAXMODE is read from db.Sys, where SystemImport added it, once
                                // for every line. A value outside 1..3 becomes "1", and the item's
                                // own Tax replaces it when the code is found in itemdatalist.
                                string taxmode = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXMODE");
                                if (v6.intValue(taxmode) < 1 || v6.intValue(taxmode) > 3)
                                {
                                    taxmode = "1";
                                }
                                _020_db_Item.DATA dataitem = itemdatalist.FirstOrDefault(x => x.Code.Equals(itemCode));
                                if (dataitem != null)
                                {
                                    taxmode = dataitem.Tax;
                                }
                                string tanka = v6.srTrim(oledr["TANKA"]);
                                string kingaku = v6.srTrim(oledr["KINGAKU"]);
                                string memo1 = v6.srTrim(oledr["Bikou"]);
                                datasub.Add(ts.SetSub(0,
                                                  v6.intValue(oledr["Index"]),
                                                  "",       // IndexStr
                                                  "",       // RefIndexStr
                                                  "",       // DataType
                                                  "",       // NoukinCode
                                                  "",       // NoukinDate
                                                  itemCode, // ItemCode
                                                  itemName, // ItemName
                                    sct1,  // SaleClassCode1
                                    sctname,  // SaleClassName1
                                                  taxmode,  // Tax
                                                  tanka,    // Tanka
                                                  kingaku,  // Kingaku
                                                  memo1,    // Memo
                                                  "",
                                                  "",
                                                  "",
                                                  "",
                                                  v6.srTrim(oledr["C"]),
                                                  v6.srTrim(oledr["I"]),
                                                  "",
                                                  "1",      // SFlag
                                                  "",       // ZFlag
                                                  "2",      // MFlag
                                                  "2",      // KFlag
                                                  "2",      // IkiFlag
                                                  -1,       // MitoriCode
                                                  "",
                                                  "",
                                                  "",
                                                  "",
                                                  "",
                                                  "1",
                                                  "1",
                                                  v6.srTrim(oledr["bottleflag"]),
                                                  v6.srTrim(oledr["bottlename"]),
                                                  v6.srTrim(oledr["bottleindex"]),
                                                  v6.srTrim(oledr["bottleflag2"]),
                                                  v6.srTrim(oledr["bottlename2"]),
                                                  v6.srTrim(oledr["bottleindex2"]),
                                                  0,
                                                  "",
                                                  "")
                                            );
                            }
                            oledr.Close();
                        }
                        using (OleDbCommand cmd = dat.CreateCommand())
                        {
                            cmd.CommandText = "SELECT * FROM [k_UriageIndex]";
                            OleDbDataReader oledr = cmd.ExecuteReader();
                            while (oledr.Read())
                            {
                                if (pb != null)
                                {
                                    if (pb.Value < pb.Maximum)
                                    {
                                        pb.Value++;
                                        pb.Refresh();
                                        cvstat("売上伝票");
                                    }
                                }
                                string idx = v6.srTrim(oledr["Index"]);
                                int refid = v6.intValue(idx);
                                string number = v6.srTrim(oledr["Num"]);
                                string dat1 = v6.srTrim(oledr["Date"]);
                                string tkic = v6.srTrim(oledr["TksCode"]);
                                // Every sale header gets sale class code "1".
                                string saleclasscode = "1";
                                string tanto = "";
                                // TantoCode is read inside a try, so a source table without that
                                // column leaves the staff code empty instead of ending the import.
                                try
                                {
                                    tanto = v6.srTrim(oledr["TantoCode"]);
                                }
                                catch (Exception)
                                {

                                }
                                // The lines whose refid equals this header's numeric Index are
                                // taken, and each is given k1 and the header's number, date,
                                // customer, class and staff.
                                List<_020_db_Sale.DATASUB> datasub2 = datasub
                                                                        .Where(x => (x.refid == refid)).ToList();
                                for (int j = 0; j < datasub2.Count; ++j)
                                {
                                    datasub2[j].refid = k1;
                                    datasub2[j].Code = number;
                                    datasub2[j].Date = dat1;
                                    datasub2[j].TksCode = tkic;
                                    datasub2[j].SaleClassCode = saleclasscode;
                                    datasub2[j].StaffCode = tanto;
                                }
                                // Unlike the other imports, the header is set with k1 instead of 0
                                // as its first argument. DenFlag, DenPrn, the input date and time,
                                // HrKubun and AutoTe are copied from the source.
                                _020_db_Sale.DATA data =
                                ts.Set(k1,
                                    number,
                                    dat1,
                                    tkic,
                                    saleclasscode,
                                    tanto,
                                    "",         // OroshiCode
                                    "",         // BillingItemCode
                                    "1",        // YosPrintIndex
                                    "",         // SyohinComment
                                    "2",        // Hon
                                    "2",        // Basya
                                    "2",        // Toku
                                    -1,         // Saihakko
                                    "",
                                    "",
                                    db.ClientNo.ToString(), // ADDCL
                                    v6.timeNow(), // ADDTIME
                                    db.ClientNo.ToString(), // EDTCL
                                    v6.timeNow(), // EDTDATE
                                    v6.intValue(oledr["DenFlag"]),                      // DenFlag
                                    v6.intValue(oledr["DenPrn"]),                       // DenPrn
                                    v6.srTrim(oledr["InputDate"]),                      // Inputdate
                                    v6.srTrim(oledr["InputDD"]),                        // InputTime
                                    v6.srTrim(oledr["HrKubun"]),                        // HrKubun
                                    v6.srTrim(oledr["AutoTe"]),                         // AutoTe
                                    0,          // JigyojoFlag
                                    "",         // JigyojoCode
                                    datasub2);
                                query += ts.AddQuery(data) + ts.PutSubQuery(k1, data);
                                k2 += 1 + datasub2.Count;
                                // As in PaymentImport, a batch is sent only after a whole header
                                // and its lines, once more than 500 statements have built up.
                                if (k2 > 500 && query.Length > 0)
                                {
                                    db.MySql.ExecuteNonQuery(query, con);
                                    query = "";
                                    k2 = 0;
                                }
                                Application.DoEvents(); //コントロールが再描画されるようにする
                                // A stop breaks out before k1 advances, and the statements
                                // gathered so far are sent after the loop.
                                if (cvstop()) { break; } //キャンセルボタンが押されたか調べる
                                k1++;
                            }
                            oledr.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    if (query.Length > 0)
                    {
                        db.MySql.ExecuteNonQuery(query, con);
                    }
                }
                catch (Exception)
                {
                }
            }
            return (cvstop() == false);
        }

    }
}

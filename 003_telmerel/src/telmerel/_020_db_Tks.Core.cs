/*
 * Converts database rows into DATA, LOG and STARTUPURIKAKE objects. It creates and extends the
 * three tables behind them, builds a default DATA record for a new entry, and issues the next
 * code. The row-based overloads trim text with v6.srTrim and read integers with v6.intValue, then
 * pass everything on to a positional setter. Column names here must therefore stay in step with
 * CreateQuery, Alter and those setter signatures. Alter issues ALTER TABLE against TABLE, so it
 * needs the table that Create makes. InitSub takes Init's defaults and adds a fresh code from
 * NewCode, and Get fetches one record through db.MySql.Execute with GetSub as the worker.
 */
using System;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using System.Web.Script.Serialization;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public partial class _020_db_Tks
    {
        /// <summary>
        /// Passes every column of one TABLE row, in the exact order the positional Set overload
        /// expects, so a new field means editing both this argument list and that signature. The
        /// row must contain every name listed, or the DataRow indexer throws. The item*,
        /// nouhinhakkomode and LatLngMode columns are not in CreateQuery and exist only after Alter
        /// has added them.
        /// </summary>
        public DATA Set(DataRow dr)
        {
            // The size 8 matches the eight CourseCode/CourseNum column pairs that CreateQuery
            // generates with the same loop bound.
            string[] CourseCode = new string[8];
            string[] CourseNum = new string[8];
            for (int i = 0; i < 8; i++)
            {
                // The "00" format gives two-digit suffixes: i=0 reads CourseCode01 and
                // CourseNum01, and i=7 reads CourseCode08 and CourseNum08.
                CourseCode[i] = v6.srTrim(dr["CourseCode" + (i + 1).ToString("00")]);
                CourseNum[i] = v6.srTrim(dr["CourseNum" + (i + 1).ToString("00")]);
            }

            // autosendmail becomes a bool by comparing with 1, so any other stored value reads as
            // false. nouhinhakkomode is cast straight to the enum, and C# accepts an integer with
            // no named member, so no range check happens on that value here.
            return Set(v6.intValue(dr["id"]), v6.srTrim(dr["Code"]), v6.srTrim(dr["Name"]), v6.srTrim(dr["Kana"]), v6.srTrim(dr["Keisyo"]), v6.srTrim(dr["ShortName"]), v6.srTrim(dr["KFlag"]), v6.srTrim(dr["KaiyakuDate"]), v6.srTrim(dr["KDate"]), v6.srTrim(dr["Sex"]), v6.srTrim(dr["BirthYear"]), v6.srTrim(dr["BirthMonth"]), v6.srTrim(dr["BirthDay"]), v6.srTrim(dr["Birth"]), v6.srTrim(dr["TksClassCode1"]), v6.srTrim(dr["TksClassCode2"]), v6.srTrim(dr["TksClassCode3"]), v6.srTrim(dr["DeliveryCode"]), v6.srTrim(dr["StaffCode"]), v6.srTrim(dr["PaymentCode"]), v6.srTrim(dr["SeikyusakiCode"]), v6.srTrim(dr["PostCode"]), v6.srTrim(dr["Addr1"]), v6.srTrim(dr["Addr2"]), v6.srTrim(dr["Lat"]), v6.srTrim(dr["Lng"]), v6.srTrim(dr["LatLngEnabled"]), v6.srTrim(dr["MapPage"]), v6.srTrim(dr["Tel"]), v6.srTrim(dr["TelNumOnly"]), v6.srTrim(dr["TelUnder4"]), v6.srTrim(dr["Fax"]), v6.srTrim(dr["FaxNumOnly"]), v6.srTrim(dr["FaxUnder4"]), v6.srTrim(dr["HandyPhone"]), v6.srTrim(dr["HandyPhoneNumOnly"]), v6.srTrim(dr["HandyPhoneUnder4"]), v6.srTrim(dr["DMResign"]), v6.srTrim(dr["PCMail"]), v6.srTrim(dr["PCResign"]), v6.srTrim(dr["HPMail"]), v6.srTrim(dr["HPResign"]), CourseCode, CourseNum, v6.srTrim(dr["HaitatsuMemo1"]), v6.srTrim(dr["HaitatsuMemo2"]), v6.srTrim(dr["HaitatsuMemo3"]), v6.srTrim(dr["Emergency1"]), v6.srTrim(dr["Emergency2"]), v6.srTrim(dr["Emergency3"]), v6.srTrim(dr["IntroduceSectionCode"]), v6.srTrim(dr["IntroduceCode"]), v6.srTrim(dr["IntroduceTel"]), v6.srTrim(dr["UriTanka"]), v6.srTrim(dr["UriTankaCode"]), v6.srTrim(dr["Shimebi"]), v6.srTrim(dr["KaisyuMonth"]), v6.srTrim(dr["Kaisyu"]), v6.srTrim(dr["TaxCalc"]), v6.srTrim(dr["TaxHasu"]), v6.srTrim(dr["SystemAutoKansan"]), v6.srTrim(dr["SystemHoliday"]), v6.srTrim(dr["PrnSeikyuResign"]), v6.srTrim(dr["ZandakaPrn"]), v6.srTrim(dr["BankICode"]), v6.srTrim(dr["BankIType"]), v6.srTrim(dr["BankCode"]), v6.srTrim(dr["BankName"]), v6.srTrim(dr["BankShitenName"]), v6.srTrim(dr["BankType"]), v6.srTrim(dr["BankNum"]), v6.srTrim(dr["BankMeigi"]), v6.srTrim(dr["BankTksCode"]), v6.srTrim(dr["PointMode"]), v6.srTrim(dr["Point"]), v6.srTrim(dr["TaxModeByTks"]), v6.srTrim(dr["Ketamarume"]), v6.srTrim(dr["weeklyPayment"]), v6.srTrim(dr["weeklyPaymentCloseDay"]), v6.srTrim(dr["DoublePaymentCloseDay1"]), v6.srTrim(dr["DoublePaymentCloseDay2"]), v6.srTrim(dr["OroshiTksCode"]), v6.srTrim(dr["OroshiSMCode"]), v6.srTrim(dr["OroshiBunruiCode"]), v6.srTrim(dr["OroshiDenpyoClassCode"]), v6.srTrim(dr["OroshiName1"]), v6.srTrim(dr["OroshiName2"]), v6.srTrim(dr["OroshiPrnName"]), v6.srTrim(dr["OroshiNHS"]), v6.srTrim(dr["OroshiSKS"]), v6.srTrim(dr["Oroshi_NouhinPrn"]), v6.srTrim(dr["Oroshi_Genkin"]), v6.srTrim(dr["Oroshi_Payment"]), v6.srTrim(dr["Oroshi_PaymentClassCode"]), v6.srTrim(dr["Oroshi_SenpoUriTanka"]), v6.srTrim(dr["KaiyakuReasonCode"]), v6.srTrim(dr["KaiyakuReason"]), v6.srTrim(dr["memo1"]), v6.srTrim(dr["memo2"]), v6.srTrim(dr["memo3"]), v6.intValue(dr["autosendmail"]) == 1, v6.intValue(dr["amail1_mode"]), v6.srTrim(dr["amail1_address"]), v6.srTrim(dr["amail1_name"]), v6.srTrim(dr["amail1_keisyo"]), v6.intValue(dr["amail2_mode"]), v6.srTrim(dr["amail2_address"]), v6.srTrim(dr["amail2_name"]), v6.srTrim(dr["amail2_keisyo"]), v6.intValue(dr["amail3_mode"]), v6.srTrim(dr["amail3_address"]), v6.srTrim(dr["amail3_name"]), v6.srTrim(dr["amail3_keisyo"]), v6.intValue(dr["amail4_mode"]), v6.srTrim(dr["amail4_address"]), v6.srTrim(dr["amail4_name"]), v6.srTrim(dr["amail4_keisyo"]), v6.intValue(dr["amail5_mode"]), v6.srTrim(dr["amail5_address"]), v6.srTrim(dr["amail5_name"]), v6.srTrim(dr["amail5_keisyo"]), v6.srTrim(dr["ADDCL"]), v6.srTrim(dr["ADDTIME"]), v6.srTrim(dr["EDITCL"]), v6.srTrim(dr["EDITTIME"]), v6.srTrim(dr["autotsukigime"]), v6.srTrim(dr["autotsukigimeitem"]), v6.srTrim(dr["autotsukigimekite"]), v6.srTrim(dr["autotsukigimekata"]), v6.srTrim(dr["alert1"]), v6.srTrim(dr["alert2"]), v6.srTrim(dr["alert3"]), v6.srTrim(dr["alert4"]), v6.srTrim(dr["alert5"]), v6.srTrim(dr["meyasutskigime"]), v6.srTrim(dr["alert1_kingaku"]), v6.srTrim(dr["alert1_shimebi"]), v6.srTrim(dr["alert1_smonth"]), v6.srTrim(dr["alert2_kingaku"]), v6.srTrim(dr["alert3_shimebi"]), v6.srTrim(dr["alert3_kingaku"]), v6.srTrim(dr["alert4_L"]), v6.srTrim(dr["autoseikyutemode"]), v6.srTrim(dr["autoseikyukimode"]), v6.srTrim(dr["item1_1"]), v6.srTrim(dr["itemname1_1"]), v6.srTrim(dr["items1_1"]), v6.srTrim(dr["item1_2"]), v6.srTrim(dr["itemname1_2"]), v6.srTrim(dr["items1_2"]), v6.srTrim(dr["item1_3"]), v6.srTrim(dr["itemname1_3"]), v6.srTrim(dr["items1_3"]), v6.srTrim(dr["item2_1"]), v6.srTrim(dr["itemname2_1"]), v6.srTrim(dr["items2_1"]), v6.srTrim(dr["item2_2"]), v6.srTrim(dr["itemname2_2"]), v6.srTrim(dr["items2_2"]), v6.srTrim(dr["item2_3"]), v6.srTrim(dr["itemname2_3"]), v6.srTrim(dr["items2_3"]), (_017_PrintNHS.NOUHINHAKKOMODE)v6.intValue(dr["nouhinhakkomode"]), v6.intValue(dr["LatLngMode"]));
        }
        /// <summary>
        /// Copies each argument into a new LOG unchanged, and the two row overloads below feed it.
        /// </summary>
        public LOG SetLog(int id, string indexstr, int refid, string refindexstr, string code, string datetime, string type, string typestr, string str, string refstr, string addcl, string adddatetime)
        {
            return new LOG()
            {
                id = id,
                indexstr = indexstr,
                refid = refid,
                refindexstr = refindexstr,
                code = code,
                datetime = datetime,
                type = type,
                typestr = typestr,
                str = str,
                refstr = refstr,
                addcl = addcl,
                adddatetime = adddatetime
            };
        }
        /// <summary>
        /// The row's type1 and type1str columns land in the LOG fields type and typestr; the other
        /// column names match their fields.
        /// </summary>
        public LOG SetLog(DataRow dr)
        {
            return SetLog(v6.intValue(dr["id"]), v6.srTrim(dr["indexstr"]), v6.intValue(dr["refid"]), v6.srTrim(dr["refindexstr"]), v6.srTrim(dr["code"]), v6.srTrim(dr["datetime"]), v6.srTrim(dr["type1"]), v6.srTrim(dr["type1str"]), v6.srTrim(dr["str"]), v6.srTrim(dr["refstr"]), v6.srTrim(dr["addcl"]), v6.srTrim(dr["adddatetime"]));
        }
        /// <summary>
        /// Reads the reader's current row, so the caller must already have advanced it with Read;
        /// the column mapping is the same as in the DataRow overload.
        /// </summary>
        public LOG SetLog(MySqlDataReader dr)
        {
            return SetLog(v6.intValue(dr["id"]), v6.srTrim(dr["indexstr"]), v6.intValue(dr["refid"]), v6.srTrim(dr["refindexstr"]), v6.srTrim(dr["code"]), v6.srTrim(dr["datetime"]), v6.srTrim(dr["type1"]), v6.srTrim(dr["type1str"]), v6.srTrim(dr["str"]), v6.srTrim(dr["refstr"]), v6.srTrim(dr["addcl"]), v6.srTrim(dr["adddatetime"]));
        }
        /// <summary>
        /// zandaka stays a string here, just as the table stores it in a varchar column.
        /// </summary>
        public STARTUPURIKAKE SetStartupUrikake(int id, int tksid, string indexstr, string tkscode, string zandaka)
        {
            return new STARTUPURIKAKE()
            {
                id = id,
                tksid = tksid,
                indexstr = indexstr,
                tkscode = tkscode,
                zandaka = zandaka
            };
        }
        /// <summary>
        /// Same conversion as the reader overload below, taken from a filled DataTable row.
        /// </summary>
        public STARTUPURIKAKE SetStartupUrikake(DataRow dr)
        {
            return SetStartupUrikake(v6.intValue(dr["id"]), v6.intValue(dr["tksid"]), v6.srTrim(dr["indexstr"]), v6.srTrim(dr["tkscode"]), v6.srTrim(dr["zandaka"]));
        }
        /// <summary>
        /// Reads the reader's current row, so Read must have returned true before this call.
        /// </summary>
        public STARTUPURIKAKE SetStartupUrikake(MySqlDataReader dr)
        {
            return SetStartupUrikake(v6.intValue(dr["id"]), v6.intValue(dr["tksid"]), v6.srTrim(dr["indexstr"]), v6.srTrim(dr["tkscode"]), v6.srTrim(dr["zandaka"]));
        }

        /// <summary>
        /// Runs the three CREATE TABLE statements from CreateQuery as one batch. IF NOT EXISTS
        /// leaves tables that already exist untouched, so columns added later have to come from
        /// Alter.
        /// </summary>
        public void Create(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }

        public string CreateQuery()
        {
            // Each generated fragment ends with a comma, so the pieces can be spliced between the
            // literal column lists without further punctuation.
            string courseCodes = "";
            string courseNums = "";
            string courseNames = "";
            for (int i = 0; i < 8; i++)
            {
                // With i=0 the three lines add "CourseCode01 varchar(10),", "CourseNum01
                // varchar(10)," and "COURSESORT01INDEX varchar(40),".
                courseCodes += "CourseCode" + (i + 1).ToString("00") + " varchar(10),";
                courseNums += "CourseNum" + (i + 1).ToString("00") + " varchar(10),";
                courseNames += "COURSESORT" + (i + 1).ToString("00") + "INDEX varchar(40),";
            }
            // Only TABLE has an AUTO_INCREMENT id. The log table and the startup table declare id
            // as a plain int primary key, so inserts into them must supply a unique id themselves.
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (" +
                "id int AUTO_INCREMENT," +
                "Code varchar(10),Name varchar(50),Kana varchar(50),keisyo varchar(20),ShortName varchar(20),KFlag varchar(2),KaiyakuDate varchar(20),KDate varchar(20),Sex varchar(2),BirthYear varchar(10),BirthMonth varchar(10),BirthDay varchar(10),Birth varchar(30)," +
                "TksClassCode1 varchar(10),TksClassCode2 varchar(10),TksClassCode3 varchar(10),DeliveryCode varchar(10),StaffCode varchar(10),PaymentCode varchar(10),SeikyusakiCode varchar(10)," +
                "PostCode varchar(20),Addr1 varchar(100),Addr2 varchar(100),Lat varchar(30),Lng varchar(30),LatLngEnabled varchar(2),MapPage varchar(10),Tel varchar(30),TelNumOnly varchar(30),TelUnder4 varchar(30),Fax varchar(30),FaxNumOnly varchar(30),FaxUnder4 varchar(30),HandyPhone varchar(30),HandyPhoneNumOnly varchar(30),HandyPhoneUnder4 varchar(30),DMResign varchar(2),PCMail varchar(50),PCResign varchar(2),HPMail varchar(50),HPResign varchar(2)," +
                courseCodes + courseNums +
                "HaitatsuMemo1 varchar(100),HaitatsuMemo2 varchar(100),HaitatsuMemo3 varchar(100),Emergency1 varchar(50),Emergency2 varchar(50),Emergency3 varchar(50),IntroduceSectionCode varchar(10),IntroduceCode varchar(10),IntroduceTel varchar(50)," +
                "UriTanka varchar(2),UriTankaCode varchar(10),Shimebi varchar(10),KaisyuMonth varchar(2),Kaisyu varchar(2)," +
                "TaxCalc varchar(2),TaxHasu varchar(2)," +
                "SystemAutoKansan varchar(2),SystemHoliday varchar(2),PrnSeikyuResign varchar(2),ZandakaPrn varchar(2)," +
                "BankICode varchar(10),BankIType varchar(2),BankCode varchar(10),BankName varchar(50),BankShitenName varchar(50),BankType varchar(2),BankNum varchar(20),BankMeigi varchar(50),BankTksCode varchar(50)," +
                "PointMode varchar(2),Point varchar(20),TaxModeByTks varchar(2),Ketamarume varchar(2),weeklyPayment varchar(2),weeklyPaymentCloseDay varchar(2),DoublePaymentCloseDay1 varchar(10),DoublePaymentCloseDay2 varchar(10)," +
                "OroshiTksCode varchar(20),OroshiSMCode varchar(20),OroshiBunruiCode varchar(20),OroshiDenpyoClassCode varchar(20),OroshiName1 varchar(50),OroshiName2 varchar(50),OroshiPrnName varchar(2),OroshiNHS varchar(10),OroshiSKS varchar(10)," +
                "Oroshi_NouhinPrn varchar(2),Oroshi_Genkin varchar(2),Oroshi_Payment varchar(2),Oroshi_PaymentClassCode varchar(10),Oroshi_SenpoUriTanka varchar(2)," +
                "KaiyakuReasonCode varchar(10),KaiyakuReason varchar(100),CODEINDEX varchar(10),KANAINDEX varchar(40)," +
                courseNames +
                "memo1 varchar(200),memo2 varchar(200),memo3 varchar(200)," +
                "autosendmail int,amail1_mode int,amail1_address varchar(128),amail1_name varchar(30),amail1_keisyo varchar(20),amail2_mode int,amail2_address varchar(128),amail2_name varchar(30),amail2_keisyo varchar(20),amail3_mode int,amail3_address varchar(128),amail3_name varchar(30),amail3_keisyo varchar(20),amail4_mode int,amail4_address varchar(128),amail4_name varchar(30),amail4_keisyo varchar(20),amail5_mode int,amail5_address varchar(128),amail5_name varchar(30),amail5_keisyo varchar(20),ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),autotsukigime varchar(2),autotsukigimeitem varchar(10),autotsukigimekite varchar(10),autotsukigimekata varchar(20),alert1 varchar(10),alert2 varchar(2),alert3 varchar(2),alert4 varchar(2),alert5 varchar(2),meyasutskigime varchar(10)," +
                "alert1_kingaku varchar(20),alert1_shimebi varchar(20),alert1_smonth varchar(5),alert2_kingaku varchar(20),alert3_shimebi varchar(20),alert3_kingaku varchar(20)," +
                "alert4_L varchar(10),autoseikyutemode varchar(2),autoseikyukimode varchar(2)," +
                "PRIMARY KEY(id));" +
                "CREATE TABLE IF NOT EXISTS " + TABLELOG + " (" +
                "id int,indexstr varchar(50),refid int,refindexstr varchar(10),code varchar(10),datetime varchar(50),type1 varchar(10),type1str varchar(50),str varchar(250),refstr varchar(250),addcl varchar(10),adddatetime varchar(30),"+
                "PRIMARY KEY(id));" +
                "CREATE TABLE IF NOT EXISTS " + TABLESTARTUPURIKAKE + " (" +
                "id int,tksid int,indexstr varchar(20),tkscode varchar(10),zandaka varchar(20),"
                 + "PRIMARY KEY(id));";
        }

        /// <summary>
        /// Brings an existing TABLE up to the column set that Set reads. Each block tests one
        /// marker column and adds its whole group only when that marker is missing, so running
        /// Alter again on an up-to-date table changes nothing. The blocks must stay in this order,
        /// because the last block calls Set, and Set needs every column the earlier blocks add.
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            // autotsukigime stands in for the whole list below. If it exists, the block is
            // skipped, even when some other column in the list is absent.
            if (!db.MySql.IsExistsColumn(TABLE, "autotsukigime", con))
            {
                string sql = "ALTER TABLE " + TABLE + " " +
                  "ADD autotsukigime varchar(2)," +
                  "ADD autotsukigimeitem varchar(10)," +
                  "ADD autotsukigimekite varchar(10)," +
                  "ADD autotsukigimekata varchar(20)," +
                  "ADD alert1 varchar(10)," +
                  "ADD alert2 varchar(2)," +
                  "ADD alert3 varchar(2)," +
                  "ADD alert4 varchar(2)," +
                  "ADD alert5 varchar(2)," +
                  "ADD meyasutskigime varchar(10)," +
                  "ADD alert1_kingaku varchar(20)," +
                  "ADD alert1_shimebi varchar(20)," +
                  "ADD alert1_smonth varchar(5)," +
                  "ADD alert2_kingaku varchar(20)," +
                  "ADD alert3_shimebi varchar(20)," +
                  "ADD alert3_kingaku varchar(20)," +
                  "ADD alert4_L varchar(10)," +
                  "ADD autoseikyutemode varchar(2)," +
                  "ADD autoseikyukimode varchar(2)," +
                  "ADD item1_1 varchar(10)," +
                  "ADD itemname1_1 varchar(10)," +
                  "ADD items1_1 varchar(10)," +
                  "ADD item1_2 varchar(10)," +
                  "ADD itemname1_2 varchar(10)," +
                  "ADD items1_2 varchar(10)," +
                  "ADD item1_3 varchar(10)," +
                  "ADD itemname1_3 varchar(10)," +
                  "ADD items1_3 varchar(10)," +
                  "ADD item2_1 varchar(10)," +
                  "ADD itemname2_1 varchar(10)," +
                  "ADD items2_1 varchar(10)," +
                  "ADD item2_2 varchar(10)," +
                  "ADD itemname2_2 varchar(10)," +
                  "ADD items2_2 varchar(10)," +
                  "ADD item2_3 varchar(10)," +
                  "ADD itemname2_3 varchar(10)," +
                  "ADD items2_3 varchar(10);";
                db.MySql.ExecuteNonQuery(sql, con);
            }
            // This runs only if autotsukigime is still missing after the block above.
            if (!db.MySql.IsExistsColumn(TABLE, "autotsukigime", con))
            {
                string sql = "ALTER TABLE " + TABLE + " " +
                    "ADD autotsukigime varchar(2)," +
                    "ADD autotsukigimeitem varchar(10)," +
                    "ADD autotsukigimekite varchar(10)," +
                    "ADD autotsukigimekata varchar(20)," +
                    "ADD alert1 varchar(10)," +
                    "ADD alert2 varchar(2)," +
                    "ADD alert3 varchar(2)," +
                    "ADD alert4 varchar(2)," +
                    "ADD alert5 varchar(2)," +
                    "ADD meyasutskigime varchar(10)," +
                    "ADD alert1_kingaku varchar(20)," +
                    "ADD alert1_shimebi varchar(20)," +
                    "ADD alert1_smonth varchar(5)," +
                    "ADD alert2_kingaku varchar(20)," +
                    "ADD alert3_shimebi varchar(20)," +
                    "ADD alert3_kingaku varchar(20)," +
                    "ADD alert4_L varchar(10)," +
                    "ADD autoseikyutemode varchar(2)," +
                    "ADD autoseikyukimode varchar(2)," +
                    "ADD item1_1 varchar(10)," +
                    "ADD itemname1_1 varchar(10)," +
                    "ADD items1_1 varchar(10)," +
                    "ADD item1_2 varchar(10)," +
                    "ADD itemname1_2 varchar(10)," +
                    "ADD items1_2 varchar(10)," +
                    "ADD item1_3 varchar(10)," +
                    "ADD itemname1_3 varchar(10)," +
                    "ADD items1_3 varchar(10)," +
                    "ADD item2_1 varchar(10)," +
                    "ADD itemname2_1 varchar(10)," +
                    "ADD items2_1 varchar(10)," +
                    "ADD item2_2 varchar(10)," +
                    "ADD itemname2_2 varchar(10)," +
                    "ADD items2_2 varchar(10)," +
                    "ADD item2_3 varchar(10)," +
                    "ADD itemname2_3 varchar(10)," +
                    "ADD items2_3 varchar(10);";
                db.MySql.ExecuteNonQuery(sql, con);
            }
            // This covers a table that has autotsukigime but lacks the item group. The blocks
            // above are then skipped, and this block adds those 18 columns: six
            // item/itemname/items triples from 1_1 to 2_3.
            if (!db.MySql.IsExistsColumn(TABLE, "item1_1", con))
            {
                string sql = "ALTER TABLE " + TABLE + " " +
                    "ADD item1_1 varchar(10)," +
                    "ADD itemname1_1 varchar(10)," +
                    "ADD items1_1 varchar(10)," +
                    "ADD item1_2 varchar(10)," +
                    "ADD itemname1_2 varchar(10)," +
                    "ADD items1_2 varchar(10)," +
                    "ADD item1_3 varchar(10)," +
                    "ADD itemname1_3 varchar(10)," +
                    "ADD items1_3 varchar(10)," +
                    "ADD item2_1 varchar(10)," +
                    "ADD itemname2_1 varchar(10)," +
                    "ADD items2_1 varchar(10)," +
                    "ADD item2_2 varchar(10)," +
                    "ADD itemname2_2 varchar(10)," +
                    "ADD items2_2 varchar(10)," +
                    "ADD item2_3 varchar(10)," +
                    "ADD itemname2_3 varchar(10)," +
                    "ADD items2_3 varchar(10);";

                db.MySql.ExecuteNonQuery(sql, con);
            }
            // Rows that existed before this statement get NULL in the new int column.
            if (!db.MySql.IsExistsColumn(TABLE, "nouhinhakkomode", con))
            {
                string sql = "ALTER TABLE " + TABLE + " ADD " +
                    "nouhinhakkomode int;";

                db.MySql.ExecuteNonQuery(sql, con);
            }

            // The column is added and the coordinates are converted in the same branch. On later
            // runs the existence check fails, so the conversion and the Sync call do not happen a
            // second time.
            if(!db.MySql.IsExistsColumn(TABLE, "LatLngMode", con))
            {
                string q = "ALTER TABLE " + TABLE + " ADD " + "LatLngMode int;";
                db.MySql.ExecuteNonQuery(q, con);

                // This sits inside the one-time branch, so it runs only on the pass that adds
                // LatLngMode.
                db.PaymentClass.Sync(con);

                //世界測地系に変換できるものは変換しておく
                string SQL = "";
                // LatLngMode was just added, so every row holds NULL in it here. Every row with
                // LatLngEnabled=1 is therefore selected.
                using (DataTable dt = new DataTable())
                using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM " + TABLE + " WHERE LatLngEnabled=1 AND ( LatLngMode<>1 OR LatLngMode IS NULL)", con))
                {
                    da.Fill(dt);
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Set reads the item, nouhinhakkomode and LatLngMode columns, which is why
                        // this block must follow the ones that add them.
                        DATA cDATA = Set(dr);
                        // Each row's stored Lat/Lng strings go through the conversion, and the
                        // returned lat and lng are written back below.
                        _020_db_Navi.LATLNG LatLngWGS84 = db.DeliNavi.toJGD2000(cDATA.Lat, cDATA.Lng);
                        // One UPDATE per selected row is appended to a single batch keyed by id.
                        // Setting LatLngMode=1 takes the row out of the selection filter above.
                        SQL += "UPDATE " + TABLE +
                                " SET Lat='" + LatLngWGS84.lat + "',Lng='" + LatLngWGS84.lng + "',LatLngMode=1 "+
                                "WHERE id=" + cDATA.id.ToString() + ";";
                    }
                }

                // クエリ実行（SQL文が空の場合はエラーになります）
                if (SQL.Length > 0)
                {
                    // All the UPDATEs run as one batch on the same connection.
                    db.MySql.ExecuteNonQuery(SQL, con);
                }
            }
           
        }

        /// <summary>
        /// Builds the default DATA for a new record. Shop settings, default codes from other db
        /// helpers and wholesale preferences fill the fields, and out-of-range settings fall back
        /// to fixed values. Code, SeikyusakiCode and BankTksCode are left empty here for InitSub to
        /// fill.
        /// </summary>
        public DATA Init()
        {
            // A setting outside 1..31 becomes 31. For example, 0 or 40 both give 31.
            int closeday = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCLOSEDAY"));
            if (closeday < 1 || closeday > 31)
            {
                closeday = 31;
            }
            string bankcode = db.Bank.GetDefaultCode();
            int weeklyPayment = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "WEEKLYPAYMENT"));
            // Only 1, 2 and 3 are kept; any other value becomes 1.
            if (weeklyPayment < 1 || weeklyPayment > 3)
            {
                weeklyPayment = 1;
            }
            // Value 2 needs the weekly option and value 3 needs the double option. For example, a
            // stored 3 while doublePaymentOptEnabled() is false becomes 1.
            if (!db.Md.weeklyPaymentOptEnabled() && weeklyPayment == 2)
            {
                weeklyPayment = 1;
            }
            if (!db.Md.doublePaymentOptEnabled() && weeklyPayment == 3)
            {
                weeklyPayment = 1;
            }
            int DoublePaymentCloseDay1 = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCOUBLECLOSEDAY1"));
            // This falls back to 15 when the setting is outside 1..31.
            if (DoublePaymentCloseDay1 < 1 || DoublePaymentCloseDay1 > 31)
            {
                DoublePaymentCloseDay1 = 15;
            }
            int DoublePaymentCloseDay2 = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPCOUBLECLOSEDAY2"));
            if (DoublePaymentCloseDay2 < 1 || DoublePaymentCloseDay2 > 31)
            {
                // This falls back to the already clamped closeday. For example, a missing setting
                // with a shop close day of 20 gives 20.
                DoublePaymentCloseDay2 = closeday;
            }

            // These preferences fill the OroshiNHS, OroshiSKS and Oroshi_* arguments further down.
            _011_Oroshi.PREFERENCEOROSHI oroshipref = db.Oroshi.PreferenceOroshi_get();

            // The arrays are filled with empty strings rather than nulls, so all eight course
            // slots exist as strings on a new record.
            string[] CourseCode = new string[8];
            string[] CourseNum = new string[8];
            for (int i = 0; i < 8; i++)
            {
                CourseCode[i] = "";
                CourseNum[i] = "";
            }

            // The arguments are positional and must follow Set's parameter order; the inline notes
            // mark some of the slots. Shimebi and Kaisyu both receive closeday. ADDCL and EDITCL
            // both get the client number, and ADDTIME and EDITTIME both get the current time. The
            // five mail slots start with mode 3 and empty text. LatLngMode starts at 1, the value
            // Alter writes after converting, so the conversion query does not select new records.
            return Set(0, //id
                "",
                "",
                "",
                db.TksKeisyo.GetDefault(), //keisyo
                "",
                "1", //KFlag
                "", //KaiyakuDate
                v6.timeToDay(), //KDate
                "3",
                "","","","",
                db.TksClass.GetDefaultCode(), //TksClassCode1
                "", // TksClassCode2
                "",
                db.DeliveryClass.GetDefaultCode(), //DeliveryCode
                db.Staff.GetDefaultCode(), //StaffCode
                db.PaymentClass.GetDefaultCode(), //PaymentCode
                "",
                "",
                "", "", // Addr1 Addr2
                "", "", // Lat Lng
                "0", // LatLngEnabled
                "", // MapPage
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "",
                "1", // DMResign
                "",
                "1", // PCResign
                "",
                "1", // HPResign
                CourseCode,
                CourseNum,
                "",
                "",
                "",
                "", "", "",
                db.IntroduceSection.GetDefaultCode(),
                db.Introduce.GetDefaultCode(),
                db.Introduce.GetDefaultTel(),
                "1", // UriTanka
                "", // UriTankaCode
                closeday.ToString(),
                "2",
                closeday.ToString(),
                "1",
                "1",
                "1", // SystemAutoKansan
                "1", // SystemHoliday
                "1", // PrnSeikyuResign
                "1", // ZandakaPrn
                bankcode, db.Bank.GetTypeFlag(bankcode), db.Bank.GetBankCode(bankcode), db.Bank.GetBankKana(bankcode), db.Bank.GetShitenKana(bankcode), "1", "", "", "",
                "1", "", "1",
                "1", weeklyPayment.ToString(), "1", DoublePaymentCloseDay1.ToString(), DoublePaymentCloseDay2.ToString(),
                "", "", "", "", "", "", "2",
                oroshipref.nouhinPrnCode,
                oroshipref.seikyuPrnCode,
                oroshipref.nouhinPrn.ToString(),
                oroshipref.genkin.ToString(),
                oroshipref.payment.ToString(),
                oroshipref.paymentClassCode,
                oroshipref.senpoUriTanlkaValue.ToString(),
                "","","","","",
                false,3,"","","",3,"","","",3,"","","",3,"","","",3,"","","",
                db.ClientNo.ToString(), v6.timeNow(), db.ClientNo.ToString(), v6.timeNow(),
                "0",
                "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "",
                "0","0",
                "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "",
                _017_PrintNHS.NOUHINHAKKOMODE.AUTO,1);
        }
        /// <summary>
        /// Returns Init's defaults with a fresh code. The same code is copied into SeikyusakiCode
        /// and BankTksCode, and CODEINDEX is derived from it with getINDEXKETA, so a maximum
        /// CODEINDEX of 41 gives "42" in all three code fields. Any error from NewCode(con) reaches
        /// the caller.
        /// </summary>
        public object InitSub(object obj, MySqlConnection con)
        {
            DATA data = Init();
            data.Code = NewCode(con);
            data.SeikyusakiCode = data.Code;
            data.BankTksCode = data.Code;
            data.CODEINDEX = v6.getINDEXKETA(data.Code);
            return data;
        }
        /// <summary>
        /// Opens its own connection and catches any exception, so a failure to connect or to query
        /// leaves the result at "1".
        /// </summary>
        public string NewCode()
        {
            string newCode = "1";
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    newCode = NewCode(con);
                    con.Close();
                }
            }
            catch (Exception) { }
            return newCode;
        }
        /// <summary>
        /// The next code is the highest CODEINDEX plus one. If the maximum reads as 41, the result
        /// is "42". CODEINDEX is varchar, so MAX compares strings, and the order depends on how
        /// getINDEXKETA formats it. Any error propagates to the caller.
        /// </summary>
        public string NewCode(MySqlConnection con)
        {
            string newCode = "1";
            try
            {
                // The query reads CODEINDEX rather than Code. Numbering therefore relies on every
                // saved record having its CODEINDEX filled, as InitSub does for new ones.
                using (MySqlCommand com = new MySqlCommand("SELECT max(CODEINDEX) as codeindex_max " +
                "FROM " + TABLE,
                    con))
                {
                    newCode = (v6.intValue(com.ExecuteScalar()) + 1).ToString();
                }
            }
            catch (Exception) { throw; }
            return newCode;
        }
        /// <summary>
        /// Runs GetSub through db.MySql.Execute with an anonymous object carrying id, the owner
        /// window f and the caption "取得中･･･". The result is null unless the status is OK and Obj is
        /// not null. Obj is dynamic, so assigning it to a DATA variable converts at run time, and
        /// an Obj of another type throws there.
        /// </summary>
        public DATA Get(int id, IWin32Window f)
        {
            DATA ret = null;
            _400_MySql.MySql.WNDSQL dt = db.MySql.Execute("取得中･･･", new
            {
                id
            }, GetSub, f);
            if (dt.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = dt.Obj;
                if (obj != null)
                {
                    ret = obj;
                }
            }
            return ret;
        }
    }
}

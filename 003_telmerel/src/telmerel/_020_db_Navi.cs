/*
 * Moves delivery-navigation data between three MySQL tables and in-memory objects. The tables hold
 * stop rows per date and course, a terminal assignment per stop, and a send log. Schema upkeep
 * runs as Create and then Alter, because CREATE TABLE IF NOT EXISTS never changes a table that
 * already exists. Reads go through the Set* builders, which turn raw row values into DATA, SETTING
 * or LOG objects. The settings screen calls InitSetting and PutSetting, and each of these hands
 * its worker overload to db.MySql.Execute with an anonymous argument object that the worker
 * unpacks through dynamic. Feature flags live in db.Sys, and two plain linear formulas convert
 * coordinates.
 */
using static telmerel._001_License;
using _400_MySql;
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    public class _020_db_Navi
    {
        /// <summary>
        /// Table of stop rows, one per delivery point per date, course type (hskubun) and course
        /// number.
        /// </summary>
        public const string TABLE1 = "DELINAVI";
        /// <summary>
        /// Table of per-stop terminal assignments, written by PutSetting and read by ListSetting.
        /// </summary>
        public const string TABLE2 = "DELINAVISETTING";
        /// <summary>
        /// Log table. CreateQuery gives it only three columns, and Alter adds datestr, sectioncode
        /// and hskubun, which SetLog and GetLog depend on.
        /// </summary>
        public const string TABLE3 = "DELINAVISENDLOG";

        /// <summary>
        /// Shared database facade; it supplies MySql, Sys, Course and License used throughout this
        /// class.
        /// </summary>
        private _020_db db;
        /// <summary>
        /// Conversion helper taken from db in the constructor; every row value is read through its
        /// intValue or srTrim.
        /// </summary>
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        public string REGKEY = @"SOFTWARE\MITEBEX\QDELI5\\DELINAVI";
        public string INDEXKETA = "00000000";

        /// <summary>
        /// Stores the facade and borrows its v6 helper, so both must be ready on db before this
        /// object is built.
        /// </summary>
        public _020_db_Navi(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
        }

        /// <summary>
        /// Builds a DATA by copying each argument into the property of the same name. The arguments
        /// are positional, so SetData must pass them in exactly this order.
        /// </summary>
        public DATA Set(
            int id
            , string date
            , int hskubun
            , int courseno
            , string coursecode
            , string coursename
            , int coursenum
            , string tkscode
            , string tksname
            , string tksshortname
            , string tkspostcode
            , string tksaddr1
            , string tksaddr2
            , string tkstel1
            , string tkstel2
            , string tkstel3
            , string tkshaitatsumemo1
            , string tkshaitatsumemo2
            , string tkshaitatsumemo3
            , string tksemargency1
            , string tksemargency2
            , string tksemargency3
            , string tkslat
            , string tkslon
            , int tkslatlonenabled
            , bool tksautosendmail
            , int tksamail1_mode
            , string tksamail1_address
            , string tksamail1_name
            , string tksamail1_keisyo
            , int tksamail2_mode
            , string tksamail2_address
            , string tksamail2_name
            , string tksamail2_keisyo
            , int tksamail3_mode
            , string tksamail3_address
            , string tksamail3_name
            , string tksamail3_keisyo
            , int tksamail4_mode
            , string tksamail4_address
            , string tksamail4_name
            , string tksamail4_keisyo
            , int tksamail5_mode
            , string tksamail5_address
            , string tksamail5_name
            , string tksamail5_keisyo
            , string itemcode
            , string itemname
            , string itemshortname
            , string suryo
            , string syukincode
            , string syukinname
            , string syukinkingaku
            , string lat
            , string lon
            , string kanryodatetime
            , int kanryo
            , string ssid
            )
        {
            // The id copied here is ignored by AddDataQuery, which always inserts 0 so the table
            // assigns a new key.
            return new DATA
            {
                id = id
                , date = date
                , hskubun = hskubun
                , courseno = courseno
                , coursecode = coursecode
                , coursename = coursename
                , coursenum = coursenum
                , tkscode = tkscode
                , tksname = tksname
                , tksshortname = tksshortname
                , tkspostcode = tkspostcode
                , tksaddr1 = tksaddr1
                , tksaddr2 = tksaddr2
                , tkstel1 = tkstel1
                , tkstel2 = tkstel2
                , tkstel3 = tkstel3
                , tkshaitatsumemo1 = tkshaitatsumemo1
                , tkshaitatsumemo2 = tkshaitatsumemo2
                , tkshaitatsumemo3 = tkshaitatsumemo3
                , tksemargency1 = tksemargency1
                , tksemargency2 = tksemargency2
                , tksemargency3 = tksemargency3
                , tkslat = tkslat
                , tkslon = tkslon
                , tkslatlonenabled = tkslatlonenabled
                , tksautosendmail = tksautosendmail
                , tksamail1_mode = tksamail1_mode
                , tksamail1_address = tksamail1_address
                , tksamail1_name = tksamail1_name
                , tksamail1_keisyo = tksamail1_keisyo
                , tksamail2_mode = tksamail2_mode
                , tksamail2_address = tksamail2_address
                , tksamail2_name = tksamail2_name
                , tksamail2_keisyo = tksamail2_keisyo
                , tksamail3_mode = tksamail3_mode
                , tksamail3_address = tksamail3_address
                , tksamail3_name = tksamail3_name
                , tksamail3_keisyo = tksamail3_keisyo
                , tksamail4_mode = tksamail4_mode
                , tksamail4_address = tksamail4_address
                , tksamail4_name = tksamail4_name
                , tksamail4_keisyo = tksamail4_keisyo
                , tksamail5_mode = tksamail5_mode
                , tksamail5_address = tksamail5_address
                , tksamail5_name = tksamail5_name
                , tksamail5_keisyo = tksamail5_keisyo
                , itemcode = itemcode
                , itemname = itemname
                , itemshortname = itemshortname
                , suryo = suryo
                , syukincode = syukincode
                , syukinname = syukinname
                , syukinkingaku = syukinkingaku
                , lat = lat
                , lon = lon
                , kanryodatetime = kanryodatetime
                , kanryo = kanryo
                , ssid = ssid
            };
        }
        /// <summary>
        /// Integer columns go through v6.intValue and text columns through v6.srTrim. The row must
        /// carry every named column, including ssid, so Alter must have run before rows are read.
        /// Indexing a DataRow by a column it lacks throws.
        /// </summary>
        public DATA SetData(DataRow dr)
        {
            // tksautosendmail becomes true only when the stored value is 1. AddDataQuery writes 1
            // for true and 2 for false, so the value survives a save and reload.
            return Set(
                v6.intValue(dr["id"])
                , v6.srTrim(dr["date"])
                , v6.intValue(dr["hskubun"])
                , v6.intValue(dr["courseno"])
                , v6.srTrim(dr["coursecode"])
                , v6.srTrim(dr["coursename"])
                , v6.intValue(dr["coursenum"])
                , v6.srTrim(dr["tkscode"])
                , v6.srTrim(dr["tksname"])
                , v6.srTrim(dr["tksshortname"])
                , v6.srTrim(dr["tkspostcode"])
                , v6.srTrim(dr["tksaddr1"])
                , v6.srTrim(dr["tksaddr2"])
                , v6.srTrim(dr["tkstel1"])
                , v6.srTrim(dr["tkstel2"])
                , v6.srTrim(dr["tkstel3"])
                , v6.srTrim(dr["tkshaitatsumemo1"])
                , v6.srTrim(dr["tkshaitatsumemo2"])
                , v6.srTrim(dr["tkshaitatsumemo3"])
                , v6.srTrim(dr["tksemargency1"])
                , v6.srTrim(dr["tksemargency2"])
                , v6.srTrim(dr["tksemargency3"])
                , v6.srTrim(dr["tkslat"])
                , v6.srTrim(dr["tkslon"])
                , v6.intValue(dr["tkslatlonenabled"])
                , v6.intValue(dr["tksautosendmail"]) == 1
                , v6.intValue(dr["tksamail1_mode"])
                , v6.srTrim(dr["tksamail1_address"])
                , v6.srTrim(dr["tksamail1_name"])
                , v6.srTrim(dr["tksamail1_keisyo"])
                , v6.intValue(dr["tksamail2_mode"])
                , v6.srTrim(dr["tksamail2_address"])
                , v6.srTrim(dr["tksamail2_name"])
                , v6.srTrim(dr["tksamail2_keisyo"])
                , v6.intValue(dr["tksamail3_mode"])
                , v6.srTrim(dr["tksamail3_address"])
                , v6.srTrim(dr["tksamail3_name"])
                , v6.srTrim(dr["tksamail3_keisyo"])
                , v6.intValue(dr["tksamail4_mode"])
                , v6.srTrim(dr["tksamail4_address"])
                , v6.srTrim(dr["tksamail4_name"])
                , v6.srTrim(dr["tksamail4_keisyo"])
                , v6.intValue(dr["tksamail5_mode"])
                , v6.srTrim(dr["tksamail5_address"])
                , v6.srTrim(dr["tksamail5_name"])
                , v6.srTrim(dr["tksamail5_keisyo"])
                , v6.srTrim(dr["itemcode"])
                , v6.srTrim(dr["itemname"])
                , v6.srTrim(dr["itemshortname"])
                , v6.srTrim(dr["suryo"])
                , v6.srTrim(dr["syukincode"])
                , v6.srTrim(dr["syukinname"])
                , v6.srTrim(dr["syukinkingaku"])
                , v6.srTrim(dr["lat"])
                , v6.srTrim(dr["lon"])
                , v6.srTrim(dr["kanryodatetime"])
                , v6.intValue(dr["kanryo"])
                , v6.srTrim(dr["ssid"])
                );
        }
        /// <summary>
        /// Builds a SETTING from positional values. tarminalid 0 with empty ssid and name is the
        /// form InitSetting and PutSetting use for a stop with no terminal.
        /// </summary>
        public SETTING SetSetting(
              int id
            , int hskubun
            , int courseno
            , string coursecode
            , string defaulttanto
            , int tarminalid
            , string tarminalssid
            , string tarminalname
            )
        {
            return new SETTING
            {
                id = id
                , hskubun = hskubun
                , courseno = courseno
                , coursecode = coursecode
                , defaulttanto = defaulttanto
                , tarminalid = tarminalid
                , tarminalssid = tarminalssid
                , tarminalname = tarminalname
            };
        }
        /// <summary>
        /// Same column mapping as the DataRow overload below, for callers reading through a
        /// MySqlDataReader.
        /// </summary>
        public SETTING SetSetting(MySqlDataReader dr)
        {
            return SetSetting(
                v6.intValue(dr["id"])
                , v6.intValue(dr["hskubun"])
                , v6.intValue(dr["courseno"])
                , v6.srTrim(dr["coursecode"])
                , v6.srTrim(dr["defaulttanto"])
                , v6.intValue(dr["tarminalid"])
                , v6.srTrim(dr["tarminalssid"])
                , v6.srTrim(dr["tarminalname"])
                );
        }
        /// <summary>
        /// Used by ListSetting; the column names match those written by PutSetting's INSERT.
        /// </summary>
        public SETTING SetSetting(DataRow dr)
        {
            return SetSetting(
                v6.intValue(dr["id"])
                , v6.intValue(dr["hskubun"])
                , v6.intValue(dr["courseno"])
                , v6.srTrim(dr["coursecode"])
                , v6.srTrim(dr["defaulttanto"])
                , v6.intValue(dr["tarminalid"])
                , v6.srTrim(dr["tarminalssid"])
                , v6.srTrim(dr["tarminalname"])
                );
        }
        /// <summary>
        /// Builds a LOG from positional values; the property names differ from the column names
        /// that the reader overloads map from.
        /// </summary>
        public LOG SetLog(
            int id
            , string datetime
            , string date
            , string section
            , int hskubun
            , int courseno
            )
        {
            return new LOG
            {
                id = id
                , datetime = datetime
                , date = date
                , section = section
                , hskubun = hskubun
                , courseno = courseno
            };
        }
        /// <summary>
        /// Maps datetimestr, datestr and sectioncode to datetime, date and section. The last three
        /// columns exist only after Alter has run.
        /// </summary>
        public LOG SetLog(MySqlDataReader dr)
        {
            return SetLog(
                v6.intValue(dr["id"])
                , v6.srTrim(dr["datetimestr"])
                , v6.srTrim(dr["datestr"])
                , v6.srTrim(dr["sectioncode"])
                , v6.intValue(dr["hskubun"])
                , v6.intValue(dr["courseno"])
                );
        }
        /// <summary>
        /// DataRow version of the mapping above, used by GetLog.
        /// </summary>
        public LOG SetLog(DataRow dr)
        {
            return SetLog(
                v6.intValue(dr["id"])
                , v6.srTrim(dr["datetimestr"])
                , v6.srTrim(dr["datestr"])
                , v6.srTrim(dr["sectioncode"])
                , v6.intValue(dr["hskubun"])
                , v6.intValue(dr["courseno"])
                );
        }
        /// <summary>
        /// In-memory mirror of one TABLE1 row. Coordinates, quantities and amounts stay strings
        /// exactly as stored. kanryo is compared with 1 by the delete and select queries.
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            public string date { get; set; }
            public int hskubun { get; set; }
            public int courseno { get; set; }
            public string coursecode { get; set; }
            public string coursename { get; set; }
            public int coursenum { get; set; }
            public string tkscode { get; set; }
            public string tksname { get; set; }
            public string tksshortname { get; set; }
            public string tkspostcode { get; set; }
            public string tksaddr1 { get; set; }
            public string tksaddr2 { get; set; }
            public string tkstel1 { get; set; }
            public string tkstel2 { get; set; }
            public string tkstel3 { get; set; }
            public string tkshaitatsumemo1 { get; set; }
            public string tkshaitatsumemo2 { get; set; }
            public string tkshaitatsumemo3 { get; set; }
            public string tksemargency1 { get; set; }
            public string tksemargency2 { get; set; }
            public string tksemargency3 { get; set; }
            public string tkslat { get; set; }
            public string tkslon { get; set; }
            public int tkslatlonenabled { get; set; }
            public bool tksautosendmail { get; set; }
            public int tksamail1_mode { get; set; }
            public string tksamail1_address { get; set; }
            public string tksamail1_name { get; set; }
            public string tksamail1_keisyo { get; set; }
            public int tksamail2_mode { get; set; }
            public string tksamail2_address { get; set; }
            public string tksamail2_name { get; set; }
            public string tksamail2_keisyo { get; set; }
            public int tksamail3_mode { get; set; }
            public string tksamail3_address { get; set; }
            public string tksamail3_name { get; set; }
            public string tksamail3_keisyo { get; set; }
            public int tksamail4_mode { get; set; }
            public string tksamail4_address { get; set; }
            public string tksamail4_name { get; set; }
            public string tksamail4_keisyo { get; set; }
            public int tksamail5_mode { get; set; }
            public string tksamail5_address { get; set; }
            public string tksamail5_name { get; set; }
            public string tksamail5_keisyo { get; set; }
            public string itemcode { get; set; }
            public string itemname { get; set; }
            public string itemshortname { get; set; }
            public string suryo { get; set; }
            public string syukincode { get; set; }
            public string syukinname { get; set; }
            public string syukinkingaku { get; set; }
            public string lat { get; set; }
            public string lon { get; set; }
            public string kanryodatetime { get; set; }
            public int kanryo { get; set; }
            public string ssid { get; set; }
        }
        /// <summary>
        /// In-memory mirror of one TABLE2 row. It links a stop code within a course and course type
        /// to a terminal by id, serial number (tarminalssid) and display name.
        /// </summary>
        public class SETTING
        {
            public int id { get; set; }
            public int hskubun { get; set; }
            public int courseno { get; set; }
            public string coursecode { get; set; }
            public string defaulttanto { get; set; }
            public int tarminalid { get; set; }
            public string tarminalssid { get; set; }
            public string tarminalname { get; set; }
        }
        /// <summary>
        /// In-memory mirror of one TABLE3 row as mapped by SetLog.
        /// </summary>
        public class LOG
        {
            public int id { get; set; }
            public string datetime { get; set; }
            public string date { get; set; }
            public string section { get; set; }
            public int hskubun { get; set; }
            public int courseno { get; set; }
        }
        /// <summary>
        /// Sends all three CREATE statements in one ExecuteNonQuery call, so the connection must
        /// accept several statements in one command.
        /// </summary>
        public void Create(MySqlConnection con)
        {

            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }
        /// <summary>
        /// Builds the creation script. The empty appends add nothing. The later columns
        /// (TABLE1.ssid, and TABLE3's datestr, sectioncode and hskubun) are missing here and come
        /// only from Alter.
        /// </summary>
        public string CreateQuery()
        {
            string sql = "";
            sql += $"";
            sql += $"CREATE TABLE IF NOT EXISTS {TABLE1} (id int AUTO_INCREMENT,date varchar(12),hskubun int,courseno int,coursecode varchar(20),coursename varchar(50),coursenum int,tkscode varchar(20),tksname varchar(50),tksshortname varchar(50),tkspostcode varchar(20),tksaddr1 varchar(50),tksaddr2 varchar(50),tkstel1 varchar(30),tkstel2 varchar(30),tkstel3 varchar(30),tkshaitatsumemo1 varchar(60),tkshaitatsumemo2 varchar(60),tkshaitatsumemo3 varchar(60),tksemargency1 varchar(60),tksemargency2 varchar(60),tksemargency3 varchar(60),tkslat varchar(100),tkslon varchar(100),tkslatlonenabled int,tksautosendmail int,tksamail1_mode int,tksamail1_address varchar(128),tksamail1_name varchar(30),tksamail1_keisyo varchar(20),tksamail2_mode int,tksamail2_address varchar(128),tksamail2_name varchar(30),tksamail2_keisyo varchar(20),tksamail3_mode int,tksamail3_address varchar(128),tksamail3_name varchar(30),tksamail3_keisyo varchar(20),tksamail4_mode int,tksamail4_address varchar(128),tksamail4_name varchar(30),tksamail4_keisyo varchar(20),tksamail5_mode int,tksamail5_address varchar(128),tksamail5_name varchar(30),tksamail5_keisyo varchar(20),itemcode varchar(20),itemname varchar(50),itemshortname varchar(50),suryo varchar(20),syukincode varchar(20),syukinname varchar(50),syukinkingaku varchar(20),lat varchar(100),lon varchar(100),kanryodatetime varchar(30),kanryo int,PRIMARY KEY(id));";
            sql += $"";
            sql += $"CREATE TABLE IF NOT EXISTS {TABLE2} (id int AUTO_INCREMENT,hskubun int,courseno int,coursecode varchar(20),defaulttanto varchar(20),tarminalid int,tarminalssid varchar(100),tarminalname varchar(100),PRIMARY KEY(id));";
            sql += $"";
            sql += $"CREATE TABLE IF NOT EXISTS {TABLE3} (id int AUTO_INCREMENT,datetimestr varchar(30),courseno int,PRIMARY KEY(id));";
            sql += $"";
            return sql;
        }
        /// <summary>
        /// Must run after Create on the same database. Each block checks for one column and adds
        /// what is missing, so running it again is harmless.
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            // Only datestr is tested. If it exists, sectioncode and hskubun are taken to exist as
            // well, since one statement adds all three.
            if (!db.MySql.IsExistsColumn(TABLE3, "datestr", con))
            {
                string sql = "";
                sql += $"";
                sql += $"ALTER TABLE {TABLE3} ADD datestr varchar(12),ADD sectioncode varchar(10),ADD hskubun int;";
                sql += $"";
                db.MySql.ExecuteNonQuery(sql, con);
            }
            // Adds the ssid column that SetData and AddDataQuery both use.
            if (!db.MySql.IsExistsColumn(TABLE1, "ssid", con))
            {
                string sql = "";
                sql += $"";
                sql += $"ALTER TABLE {TABLE1} ADD ssid varchar(50);";
                sql += $"";
                db.MySql.ExecuteNonQuery(sql, con);
            }
        }


        /// <summary>
        /// True only when the stored value parses to 1. The setter below writes "2" for false, so
        /// any other value also reads as false.
        /// </summary>
        public bool Enabled()
        {
            return v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSE", "ENABLED")) == 1;
        }
        /// <summary>
        /// Stores "1" or "2" under the same key and name that the getter reads.
        /// </summary>
        public void Enabled(bool value)
        {
            db.Sys.Add(db.Sys.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSE", "ENABLED", value ? "1" : "2"));
        }
        /// <summary>
        /// Returns the stored number as is, with no default or range applied.
        /// </summary>
        public int Distance()
        {
            return v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSE", "DISTANCE"));
        }
        /// <summary>
        /// Stores the integer as its decimal text under the DISTANCE name.
        /// </summary>
        public void Distance(int value)
        {
            db.Sys.Add(db.Sys.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSE", "DISTANCE", value.ToString()));
        }
        /// <summary>
        /// Separate flag under its own key, with the same 1-means-true rule as Enabled.
        /// </summary>
        public bool SimpleNaviEnabled()
        {
            return v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSESIMPLE", "ENABLED")) == 1;
        }
        /// <summary>
        /// Writes "1" or "2", matching the getter's test for 1.
        /// </summary>
        public void SimpleNaviEnabled(bool value)
        {
            db.Sys.Add(db.Sys.Set(0, "SOFTWARE\\MITEBEX\\QDELI5\\DELINAVIUSESIMPLE", "ENABLED", value ? "1" : "2"));
        }


        /// <summary>
        /// Returns SQL only; the caller runs it. Rows with kanryo=1 are kept, so completed stops
        /// for that date and course are never cleared by this delete.
        /// </summary>
        public string RemoveDataQuery(string date, int hskubun, int courseno)
        {
            return $"DELETE FROM {TABLE1} WHERE date='{v6.sqlDD(date)}' AND hskubun={hskubun} AND courseno={courseno} AND kanryo<>1;";
        }
        /// <summary>
        /// Returns one INSERT statement for the caller to run. It always sends id 0 so
        /// AUTO_INCREMENT assigns the key. Each text value passes through v6.sqlDD and is then
        /// single-quoted. Numbers are inlined, and the boolean is written as 1 or 2.
        /// </summary>
        public string AddDataQuery(DATA d)
        {
            return $"INSERT INTO {TABLE1} (id,date,hskubun,courseno,coursecode,coursename,coursenum,tkscode,tksname,tksshortname,tkspostcode,tksaddr1,tksaddr2,tkstel1,tkstel2,tkstel3,tkshaitatsumemo1,tkshaitatsumemo2,tkshaitatsumemo3,tksemargency1,tksemargency2,tksemargency3,tkslat,tkslon,tkslatlonenabled,tksautosendmail,tksamail1_mode,tksamail1_address,tksamail1_name,tksamail1_keisyo,tksamail2_mode,tksamail2_address,tksamail2_name,tksamail2_keisyo,tksamail3_mode,tksamail3_address,tksamail3_name,tksamail3_keisyo,tksamail4_mode,tksamail4_address,tksamail4_name,tksamail4_keisyo,tksamail5_mode,tksamail5_address,tksamail5_name,tksamail5_keisyo,itemcode,itemname,itemshortname,suryo,syukincode,syukinname,syukinkingaku,lat,lon,kanryodatetime,kanryo,ssid) VALUES (0,'{v6.sqlDD(d.date)}',{d.hskubun},{d.courseno},'{v6.sqlDD(d.coursecode)}','{v6.sqlDD(d.coursename)}',{d.coursenum},'{v6.sqlDD(d.tkscode)}','{v6.sqlDD(d.tksname)}','{v6.sqlDD(d.tksshortname)}','{v6.sqlDD(d.tkspostcode)}','{v6.sqlDD(d.tksaddr1)}','{v6.sqlDD(d.tksaddr2)}','{v6.sqlDD(d.tkstel1)}','{v6.sqlDD(d.tkstel2)}','{v6.sqlDD(d.tkstel3)}','{v6.sqlDD(d.tkshaitatsumemo1)}','{v6.sqlDD(d.tkshaitatsumemo2)}','{v6.sqlDD(d.tkshaitatsumemo3)}','{v6.sqlDD(d.tksemargency1)}','{v6.sqlDD(d.tksemargency2)}','{v6.sqlDD(d.tksemargency3)}','{v6.sqlDD(d.tkslat)}','{v6.sqlDD(d.tkslon)}',{d.tkslatlonenabled},{(d.tksautosendmail ? 1 : 2)},{d.tksamail1_mode},'{v6.sqlDD(d.tksamail1_address)}','{v6.sqlDD(d.tksamail1_name)}','{v6.sqlDD(d.tksamail1_keisyo)}',{d.tksamail2_mode},'{v6.sqlDD(d.tksamail2_address)}','{v6.sqlDD(d.tksamail2_name)}','{v6.sqlDD(d.tksamail2_keisyo)}',{d.tksamail3_mode},'{v6.sqlDD(d.tksamail3_address)}','{v6.sqlDD(d.tksamail3_name)}','{v6.sqlDD(d.tksamail3_keisyo)}',{d.tksamail4_mode},'{v6.sqlDD(d.tksamail4_address)}','{v6.sqlDD(d.tksamail4_name)}','{v6.sqlDD(d.tksamail4_keisyo)}',{d.tksamail5_mode},'{v6.sqlDD(d.tksamail5_address)}','{v6.sqlDD(d.tksamail5_name)}','{v6.sqlDD(d.tksamail5_keisyo)}','{v6.sqlDD(d.itemcode)}','{v6.sqlDD(d.itemname)}','{v6.sqlDD(d.itemshortname)}','{v6.sqlDD(d.suryo)}','{v6.sqlDD(d.syukincode)}','{v6.sqlDD(d.syukinname)}','{v6.sqlDD(d.syukinkingaku)}','{v6.sqlDD(d.lat)}','{v6.sqlDD(d.lon)}','{v6.sqlDD(d.kanryodatetime)}',{d.kanryo},'{ v6.sqlDD( d.ssid )}');";
        }
        /// <summary>
        /// Returns only completed stops (kanryo=1) for one date, course type and course. Any
        /// exception is passed on to the caller.
        /// </summary>
        public List<DATA> GetDataListDeliveried(string date, _020_db_CourseBase.TYPE coursebasetype, int courseno, MySqlConnection con)
        {
            // The caller owns con and it stays open for further use; only the table and adapter
            // are disposed here.
            List<DATA> list = new List<DATA>();
            try
            {
                using (DataTable tb = new DataTable())
                {
                    // The course type enum is compared with the hskubun column by its integer
                    // value. There is no ORDER BY, so row order is whatever the server returns.
                    using (MySqlDataAdapter da = new MySqlDataAdapter($"SELECT * FROM {TABLE1} WHERE date='{v6.sqlDD(date)}' AND hskubun={(int)coursebasetype} AND courseno={courseno} AND kanryo=1", con))
                    {
                        da.Fill(tb);
                        foreach (DataRow dr in tb.Rows)
                        {
                            list.Add(SetData(dr));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // A bare throw keeps the original stack trace.
                throw;
            }
            return list;
        }
        /// <summary>
        /// UI entry point. It runs the worker overload below through db.MySql.Execute, with a
        /// caption and owner window f. The result holds two empty lists unless the run reports OK
        /// and returns an object, so a failed run looks the same as a course with no stops.
        /// </summary>
        public RETSETTING InitSetting(int courseno, string sectioncode, _020_db_CourseBase.TYPE coursebasetype, List<DEVICEDATA> devicelist, IWin32Window f)
        {
            RETSETTING ret = new RETSETTING
            {
                SettingList = new List<SETTING>()
                ,
                terminallist = new List<DEVICEDATA>()
            };
            // The anonymous object's property names must match the names the worker reads through
            // dynamic. Renaming either side only fails at run time.
            var wsql = db.MySql.Execute("取得中･･･", new { courseno, sectioncode, coursebasetype, devicelist }, InitSetting, f);
            if (wsql.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = wsql.Obj;
                if (obj != null)
                {
                    ret = (RETSETTING)obj;
                }
            }
            return ret;
        }
        /// <summary>
        /// Worker run by db.MySql.Execute on its connection. For each stop on the course, it yields
        /// a SETTING that carries the saved row id and terminal when one exists, and defaults
        /// otherwise.
        /// </summary>
        public dynamic InitSetting(object obj, MySqlConnection con)
        {

            RETSETTING ret = new RETSETTING
            {
                SettingList = new List<SETTING>()
                ,
                terminallist = new List<DEVICEDATA>()
            };

            int courseno = ((dynamic)obj).courseno;
            string sectioncode = ((dynamic)obj).sectioncode;
            _020_db_CourseBase.TYPE coursebasetype = ((dynamic)obj).coursebasetype;
            // Set before the courseno check, so with a negative courseno the result has an empty
            // SettingList and the passed devicelist, which may be null.
            ret.terminallist = ((dynamic)obj).devicelist;

            // A negative course number skips all reads.
            if (courseno >= 0)
            {
                //該当設定を全部取得
                List<SETTING> settinglist = ListSetting(courseno, con);
                if (ret.terminallist is null)
                {
                    // Loads the device list only when the caller passed none, using the current
                    // database number.
                    ret.terminallist = db.License.GetDeviceList(v6.intValue(db.connetdbnumber));
                }

                // コースに書かれた配送先から取得
                List<_020_db_Course.DATA> codelist = db.Course[courseno].List()
                    .Where(x => x.Memo5.Length == 0 || x.Memo5.Equals(sectioncode))
                    .OrderBy(x => x.CODEINDEX)
                    .ToList();

                foreach (var item in codelist)
                {
                    // Default for a stop with no saved row: id 0, staff from the course stop, and
                    // no terminal.
                    SETTING m = SetSetting(
                        0
                        , (int)coursebasetype
                        , courseno
                        , item.Code
                        , item.StaffCode
                        , 0, "", "");

                    // The match is on hskubun and coursecode. ListSetting filters by courseno only,
                    // and on duplicates the first row read wins.
                    SETTING st = settinglist.FirstOrDefault(x => x.hskubun == (int)coursebasetype && x.coursecode.Equals(item.Code));
                    if (!(st is null))
                    {
                        // The saved terminal is looked up again by serial number, not by id, in
                        // the current device list.
                        int tarminalid = st.tarminalid;
                        string tarminalssid = st.tarminalssid;
                        string tarminalname = st.tarminalname;
                        DEVICEDATA d = ret.terminallist.FirstOrDefault(x => x.serialnumber.Equals(tarminalssid));
                        if (!(d is null))
                        {
                            // Id and name are refreshed from the device list. Example: a saved row
                            // with id 3 and serial "A", where the list now has serial "A" as id 5,
                            // comes back as id 5.
                            tarminalid = d.id;
                            tarminalssid = d.serialnumber;
                            tarminalname = d.name;
                        }
                        else
                        {
                            // A saved serial no longer in the device list clears the assignment,
                            // so the screen never shows a terminal that cannot be chosen.
                            tarminalid = 0;
                            tarminalssid = "";
                            tarminalname = "";
                        }
                        // Keeps the saved row id, but hskubun, course, code and staff come from
                        // the default built from the current course, not from the saved row.
                        m = SetSetting(
                            st.id
                            , m.hskubun
                            , m.courseno
                            , m.coursecode
                            , m.defaulttanto
                            , tarminalid
                            , tarminalssid
                            , tarminalname);
                    }
                    ret.SettingList.Add(m);
                }
            }
            return ret;
        }
        /// <summary>
        /// Errors are passed on to the caller, so InitSetting fails instead of treating unread
        /// points as unlinked.
        /// </summary>
        private List<SETTING> ListSetting(int courseno, MySqlConnection con)
        {
            // Reads every TABLE2 row for the course, whatever its hskubun. InitSetting filters by
            // course type afterwards.
            List<SETTING> list = new List<SETTING>();
            try
            {
                using (DataTable tb = new DataTable())
                {
                    using (MySqlDataAdapter da = new MySqlDataAdapter($"SELECT * FROM {TABLE2} WHERE courseno={courseno}", con))
                    {
                        da.Fill(tb);
                        foreach (DataRow dr in tb.Rows)
                        {
                            list.Add(SetSetting(dr));
                        }
                    }
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return list;
        }



        /// <summary>
        /// UI entry point for saving. It returns false unless the Execute run reports OK and hands
        /// back a result, in which case the worker's bool is returned.
        /// </summary>
        public bool PutSetting(List<SETTING> itemlist, List<DEVICEDATA> devicelist, int courseno, _020_db_CourseBase.TYPE coursebasetype, IWin32Window f)
        {
            bool ret = false;
            var wsql = db.MySql.Execute("登録中･･･", new { itemlist, devicelist, courseno, coursebasetype }, PutSetting, f);
            if (wsql.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = wsql.Obj;
                if (obj != null)
                {
                    ret = obj;
                }
            }
            return ret;
        }
        /// <summary>
        /// Worker that rewrites TABLE2 for each given stop in one batch. ret starts true, so an
        /// empty list or a negative course number reports success without touching the database.
        /// </summary>
        public object PutSetting(object obj, MySqlConnection con)
        {
            bool ret = true;
            List<_020_db_Navi.SETTING> itemlist = ((dynamic)obj).itemlist;
            List<_001_License.DEVICEDATA> devicelist = ((dynamic)obj).devicelist;
            int courseno = ((dynamic)obj).courseno;
            _020_db_CourseBase.TYPE coursebasetype = ((dynamic)obj).coursebasetype;
            if (courseno >= 0)
            {
                string sql = "";

                foreach (SETTING m in itemlist)
                {
                    // Only the terminal id from the screen is trusted; the serial and name are
                    // rebuilt from devicelist below.
                    int tarminalid = m.tarminalid;
                    string tarminalssid = "";
                    string tarminalname = "";
                    if (!(devicelist is null))
                    {
                        // An id missing from devicelist, or a null devicelist, saves the stop with
                        // tarminalid 0 and empty serial and name.
                        DEVICEDATA d = devicelist.FirstOrDefault(x => x.id == tarminalid);
                        if (!(d is null))
                        {
                            tarminalssid = d.serialnumber;
                            tarminalname = d.name;
                        }
                        else
                        {
                            tarminalid = 0;
                        }
                    }
                    else
                    {
                        tarminalid = 0;
                    }
                    // Delete then insert per stop leaves at most one row for each course type,
                    // course and code. The row gets a fresh AUTO_INCREMENT id on every save, so
                    // ids read by InitSetting do not survive. Stops absent from itemlist keep
                    // their rows.
                    sql += $"DELETE FROM {TABLE2} WHERE hskubun={(int)coursebasetype} AND courseno={courseno} AND coursecode='{v6.sqlDD(m.coursecode)}';";
                    sql += $"INSERT INTO {TABLE2}(";
                    sql += $" id";
                    sql += $",hskubun";
                    sql += $",courseno";
                    sql += $",coursecode";
                    sql += $",defaulttanto";
                    sql += $",tarminalid";
                    sql += $",tarminalssid";
                    sql += $",tarminalname";
                    sql += $") VALUES (";
                    sql += $"0";
                    // hskubun and courseno come from the parameters, not from each SETTING.
                    sql += $",{(int)coursebasetype}";
                    sql += $",{courseno}";
                    sql += $",'{v6.sqlDD(m.coursecode)}'";
                    // defaulttanto is read again from the course's staff for that code; the value
                    // in the SETTING is not used.
                    sql += $",'{v6.sqlDD(db.Course[courseno].GetStaff(m.coursecode))}'";
                    sql += $",{tarminalid}";
                    sql += $",'{v6.sqlDD(tarminalssid)}'";
                    sql += $",'{v6.sqlDD(tarminalname)}'";
                    sql += $");";
                }
                if (sql.Length > 0)
                {
                    // All DELETE and INSERT pairs go in one ExecuteNonQuery call, and its bool
                    // becomes the result.
                    ret = db.MySql.ExecuteNonQuery(sql, con);
                }
            }
            return ret;
        }








        /// <summary>
        /// Opens and closes its own connection, so it needs no caller connection.
        /// </summary>
        public List<LOG> GetLog(int hskubun)
        {
            List<LOG> list = new List<LOG>();
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    using (DataTable tb = new DataTable())
                    {
                        // datetimestr is a varchar, so DESC sorts it as text. That is newest first
                        // only if v6.timeNow produces text that sorts in time order.
                        using (MySqlDataAdapter da = new MySqlDataAdapter($"SELECT * FROM {TABLE3} WHERE hskubun={hskubun} ORDER BY datetimestr DESC", con))
                        {
                            da.Fill(tb);
                            foreach (DataRow dr in tb.Rows)
                            {
                                list.Add(SetLog(dr));
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception e)
            {

            }
            // Any exception is caught above, so a failed read returns whatever was added before
            // it, often an empty list, and is indistinguishable from an empty log.
            return list;
        }
        /// <summary>
        /// Adds one log row whose timestamp is this machine's v6.timeNow, not the server clock.
        /// </summary>
        public bool AddLog(string date, string section, int courseno, int hskubun)
        {

            string sql = "";
            sql += $"INSERT INTO {TABLE3}(";
            sql += $" id";
            sql += $",datetimestr";
            sql += $",datestr";
            sql += $",sectioncode";
            sql += $",hskubun";
            sql += $",courseno";
            sql += $") VALUES (";
            sql += $"0";
            sql += $",'{v6.timeNow()}'";
            sql += $",'{v6.sqlDD(date)}'";
            sql += $",'{v6.sqlDD(section)}'";
            sql += $",{hskubun}";
            sql += $",{courseno}";
            sql += $");";

            // Uses the ExecuteNonQuery overload without a connection argument, so it does not join
            // any caller's connection or batch.
            return db.MySql.ExecuteNonQuery(sql);
        }
        /// <summary>
        /// Runs the worker below through db.MySql.Execute with a caption and owner window. It
        /// passes no argument object and discards the result.
        /// </summary>
        public void RemoveAllLog(IWin32Window f)
        {
            db.MySql.Execute("削除中･･･", null, RemoveAllLog, f);
        }
        public object RemoveAllLog(object obj, MySqlConnection con)
        {
            // Deletes every log row for all course types, not just one hskubun.
            return db.MySql.ExecuteNonQuery($"DELETE FROM {TABLE3}", con);
        }
        /// <summary>
        /// Shifts a coordinate with fixed linear formulas in latitude and longitude. Example: lat
        /// 35 and lng 139 give about 35.0032859 and 138.9968857. Results are formatted with
        /// double.ToString.
        /// </summary>
        public LATLNG toJGD2000(string _lat, string _lng)
        {
            double lat = v6.doubleValue(_lat);
            double lng = v6.doubleValue(_lng);
            double conv_lat = lat - 0.00010695 * lat + 0.000017464 * lng + 0.0046017;
            double conv_lng = lng - 0.000046038 * lat - 0.000083043 * lng + 0.010040;
            return new LATLNG
            {
                lat = conv_lat.ToString()
                ,
                lng = conv_lng.ToString()
            };
        }
        /// <summary>
        /// Uses the same form as toJGD2000 with the signs reversed and nearly equal coefficients.
        /// Feeding it the output of toJGD2000 returns close to the starting values, but not exactly
        /// the same.
        /// </summary>
        public LATLNG toNihon(string _lat, string _lng)
        {
            double lat = v6.doubleValue(_lat);
            double lng = v6.doubleValue(_lng);
            double conv_lat = lat + 0.00010696 * lat - 0.000017467 * lng - 0.0046020;
            double conv_lng = lng + 0.000046047* lat + 0.000083043 * lng - 0.010040;
            return new LATLNG
            {
                lat = conv_lat.ToString()
                ,
                lng = conv_lng.ToString()
            };
        }
        /// <summary>
        /// Result of InitSetting: one SETTING per stop, plus the device list used to resolve
        /// terminals, which may have been loaded from the license store.
        /// </summary>
        public class RETSETTING
        {
            public List<SETTING> SettingList { get; set; }
            public List<DEVICEDATA> terminallist { get; set; }
        }
        /// <summary>
        /// Coordinate pair returned by the two conversions, kept as strings like the coordinate
        /// columns in TABLE1.
        /// </summary>
        public class LATLNG
        {
            public string lat { get; set; }
            public string lng { get; set; }
        }
    }
}

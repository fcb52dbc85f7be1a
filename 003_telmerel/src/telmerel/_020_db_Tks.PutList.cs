/*
 * Writes customer records back to their table and reads the whole table, keeping the in-memory
 * `data` list in step with what was written. Put, the list overload of Put, and List each hand a
 * callback (PutSub, PutSubJyunro, ListSub) to db.MySql.Execute with a progress caption and the
 * owner window. The callback runs against a MySqlConnection and its return value comes back as
 * ret.Obj. Only when Status is OK and Obj is non-null do the public methods patch cached entries
 * and set updatestop. PutSubLatLng instead takes a connection directly and patches the cache
 * itself after a successful statement.
 */
#define TKSGYOUSYU6

using _400_MySql;
using _900VB6LIKEMODULES;
using Microsoft.CSharp.RuntimeBinder;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web.UI;
using System.Windows.Forms;

namespace telmerel
{
    public partial class _020_db_Tks
    {
        /// <summary>
        /// Returns the caller's d on success and null otherwise. The cache slot gets ret.Obj, which
        /// is the DATA that PutSub read from the anonymous object.
        /// </summary>
        public DATA Put(DATA d, IWin32Window f)
        {
            DATA d1 = d;

            // The value is wrapped as an anonymous object so that PutSub can read it back by name
            // as `.d` through dynamic.
            _400_MySql.MySql.WNDSQL ret = db.MySql.Execute("更新中･･･", new { d }, this.PutSub, f);
            if (ret.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (ret.Obj != null)
                {
                    // The cache entry is matched by id. If no entry has that id, the cache and
                    // updatestop are left alone, but d is still returned.
                    int w1 = data.FindIndex(x => x.id == d1.id);
                    if (w1 >= 0) { data[w1] = ret.Obj; updatestop = true; }
                }
            }

            // PutSub returns null whenever the update throws, so a failed write yields null here
            // even though Execute reports OK.
            return (ret.Status == _400_MySql.MySql.WNDSQLSTATUS.OK && ret.Obj != null) ? d : null;
        }
        public object PutSub(object obj, MySqlConnection con)
        {
            // The same DATA instance the caller passed to Put.
            DATA d = ((dynamic)obj).d;

            string CourseCode = "";
            string CourseNum = "";
            string CourseSortIndex = "";
            // Builds the eight course slots. For example, j=0 gives "CourseCode01='…',",
            // "CourseNum01='…'," and "COURSESORT01INDEX='…',". Each array must hold at least 8
            // elements. This loop sits outside the try below, so an index error propagates to
            // Execute instead of becoming null.
            for (int j = 0; j < 8; j++)
            {
                CourseCode += "CourseCode" + (j + 1).ToString("00") + "='" + v6.sqlDD(d.CourseCode[j]) + "',";
                CourseNum += "CourseNum" + (j + 1).ToString("00") + "='" + v6.sqlDD(d.CourseNum[j]) + "',";
                // The sort index is the two getINDEXKETA results concatenated, code first and then
                // number. Put(List<DATAJYUNRO>) uses the same formula, so both paths write
                // comparable values.
                CourseSortIndex += "COURSESORT" + (j + 1).ToString("00") + "INDEX='" + v6.sqlDD(v6.getINDEXKETA(d.CourseCode[j]) + v6.getINDEXKETA(d.CourseNum[j])) + "',";
            }
            // One UPDATE on the row with d.id. Text values are quoted and passed through v6.sqlDD.
            // The course fragments keep their trailing commas because further assignments always
            // follow them. Only LatLngMode has no comma, and it is followed by WHERE. ADDCL and
            // ADDTIME are not set, so they keep their stored values. CODEINDEX, KANAINDEX and
            // COURSESORTnnINDEX are recomputed from Code, Kana and the course fields rather than
            // taken from d. autosendmail is written as 1 for true and 2 for false. nouhinhakkomode
            // is written as its integer value.
            string tmp = "UPDATE " + TABLE + " SET " +
                "Code='" + v6.sqlDD(d.Code) + "'," +
                "Name='" + v6.sqlDD(d.Name) + "'," +
                "Kana='" + v6.sqlDD(d.Kana) + "'," +
                "Keisyo='" + v6.sqlDD(d.Keisyo) + "'," +
                "ShortName='" + v6.sqlDD(d.ShortName) + "'," +
                "KFlag='" + v6.sqlDD(d.KFlag) + "'," +
                "KaiyakuDate='" + v6.sqlDD(d.KaiyakuDate) + "'," +
                "KDate='" + v6.sqlDD(d.KDate) + "'," +
                "Sex='" + v6.sqlDD(d.Sex) + "'," +
                "BirthYear='" + v6.sqlDD(d.BirthYear) + "'," +
                "BirthMonth='" + v6.sqlDD(d.BirthMonth) + "'," +
                "BirthDay='" + v6.sqlDD(d.BirthDay) + "'," +
                "Birth='" + v6.sqlDD(d.Birth) + "'," +

                "TksClassCode1='" + v6.sqlDD(d.TksClassCode1) + "'," +
                "TksClassCode2='" + v6.sqlDD(d.TksClassCode2) + "'," +
                "TksClassCode3='" + v6.sqlDD(d.TksClassCode3) + "'," +
                "DeliveryCode='" + v6.sqlDD(d.DeliveryCode) + "'," +
                "StaffCode='" + v6.sqlDD(d.StaffCode) + "'," +
                "PaymentCode='" + v6.sqlDD(d.PaymentCode) + "'," +
                "SeikyusakiCode='" + v6.sqlDD(d.SeikyusakiCode) + "'," +


                "PostCode='" + v6.sqlDD(d.PostCode) + "'," +
                "Addr1='" + v6.sqlDD(d.Addr1) + "'," +
                "Addr2='" + v6.sqlDD(d.Addr2) + "'," +

                "Lat='" + v6.sqlDD(d.Lat) + "'," +
                "Lng='" + v6.sqlDD(d.Lng) + "'," +
                "LatLngEnabled='" + v6.sqlDD(d.LatLngEnabled) + "'," +
                "MapPage='" + v6.sqlDD(d.MapPage) + "'," +

                "Tel='" + v6.sqlDD(d.Tel) + "'," +
                "TelNumOnly='" + v6.sqlDD(d.TelNumOnly) + "'," +
                "TelUnder4='" + v6.sqlDD(d.TelUnder4) + "'," +

                "Fax='" + v6.sqlDD(d.Fax) + "'," +
                "FaxNumOnly='" + v6.sqlDD(d.FaxNumOnly) + "'," +
                "FaxUnder4='" + v6.sqlDD(d.FaxUnder4) + "'," +
                "HandyPhone='" + v6.sqlDD(d.HandyPhone) + "'," +
                "HandyPhoneNumOnly='" + v6.sqlDD(d.HandyPhoneNumOnly) + "'," +
                "HandyPhoneUnder4='" + v6.sqlDD(d.HandyPhoneUnder4) + "'," +

                "DMResign='" + v6.sqlDD(d.DMResign) + "'," +
                "PCMail='" + v6.sqlDD(d.PCMail) + "'," +
                "PCResign='" + v6.sqlDD(d.PCResign) + "'," +
                "HPMail='" + v6.sqlDD(d.HPMail) + "'," +
                "HPResign='" + v6.sqlDD(d.HPResign) + "'," +
                CourseCode +
                CourseNum +
                "HaitatsuMemo1='" + v6.sqlDD(d.HaitatsuMemo1) + "'," +
                "HaitatsuMemo2='" + v6.sqlDD(d.HaitatsuMemo2) + "'," +
                "HaitatsuMemo3='" + v6.sqlDD(d.HaitatsuMemo3) + "'," +
                "Emergency1='" + v6.sqlDD(d.Emergency1) + "'," +
                "Emergency2='" + v6.sqlDD(d.Emergency2) + "'," +
                "Emergency3='" + v6.sqlDD(d.Emergency3) + "'," +
                "IntroduceSectionCode='" + v6.sqlDD(d.IntroduceSectionCode) + "'," +
                "IntroduceCode='" + v6.sqlDD(d.IntroduceCode) + "'," +
                "IntroduceTel='" + v6.sqlDD(d.IntroduceTel) + "'," +
                "UriTanka='" + v6.sqlDD(d.UriTanka) + "'," +
                "UriTankaCode='" + v6.sqlDD(d.UriTankaCode) + "'," +
                "Shimebi='" + v6.sqlDD(d.Shimebi) + "'," +
                "KaisyuMonth='" + v6.sqlDD(d.KaisyuMonth) + "'," +
                "Kaisyu='" + v6.sqlDD(d.Kaisyu) + "'," +
                "TaxCalc='" + v6.sqlDD(d.TaxCalc) + "'," +
                "TaxHasu='" + v6.sqlDD(d.TaxHasu) + "'," +
                "SystemAutoKansan='" + v6.sqlDD(d.SystemAutoKansan) + "'," +
                "SystemHoliday='" + v6.sqlDD(d.SystemHoliday) + "'," +
                "PrnSeikyuResign='" + v6.sqlDD(d.PrnSeikyuResign) + "'," +
                "ZandakaPrn='" + v6.sqlDD(d.ZandakaPrn) + "'," +
                "BankICode='" + v6.sqlDD(d.BankICode) + "'," +
                "BankIType='" + v6.sqlDD(d.BankIType) + "'," +
                "BankCode='" + v6.sqlDD(d.BankCode) + "'," +
                "BankName='" + v6.sqlDD(d.BankName) + "'," +
                "BankShitenName='" + v6.sqlDD(d.BankShitenName) + "'," +
                "BankType='" + v6.sqlDD(d.BankType) + "'," +
                "BankNum='" + v6.sqlDD(d.BankNum) + "'," +
                "BankMeigi='" + v6.sqlDD(d.BankMeigi) + "'," +
                "BankTksCode='" + v6.sqlDD(d.BankTksCode) + "'," +
                "PointMode='" + v6.sqlDD(d.PointMode) + "'," +
                "Point='" + v6.sqlDD(d.Point) + "'," +
                "TaxModeByTks='" + v6.sqlDD(d.TaxModeByTks) + "'," +
                "Ketamarume='" + v6.sqlDD(d.Ketamarume) + "'," +
                "weeklyPayment='" + v6.sqlDD(d.weeklyPayment) + "'," +
                "weeklyPaymentCloseDay='" + v6.sqlDD(d.weeklyPaymentCloseDay) + "'," +
                "DoublePaymentCloseDay1='" + v6.sqlDD(d.DoublePaymentCloseDay1) + "'," +
                "DoublePaymentCloseDay2='" + v6.sqlDD(d.DoublePaymentCloseDay2) + "'," +


                "OroshiTksCode='" + v6.sqlDD(d.OroshiTksCode) + "'," +
                "OroshiSMCode='" + v6.sqlDD(d.OroshiSMCode) + "'," +
                "OroshiBunruiCode='" + v6.sqlDD(d.OroshiBunruiCode) + "'," +
                "OroshiDenpyoClassCode='" + v6.sqlDD(d.OroshiDenpyoClassCode) + "'," +
                "OroshiName1='" + v6.sqlDD(d.OroshiName1) + "'," +
                "OroshiName2='" + v6.sqlDD(d.OroshiName2) + "'," +
                "OroshiPrnName='" + v6.sqlDD(d.OroshiPrnName) + "'," +
                "OroshiNHS='" + v6.sqlDD(d.OroshiNHS) + "'," +
                "OroshiSKS='" + v6.sqlDD(d.OroshiSKS) + "'," +
                "Oroshi_NouhinPrn='" + v6.sqlDD(d.Oroshi_NouhinPrn) + "'," +
                "Oroshi_Genkin='" + v6.sqlDD(d.Oroshi_Genkin) + "'," +
                "Oroshi_Payment='" + v6.sqlDD(d.Oroshi_Payment) + "'," +
                "Oroshi_PaymentClassCode='" + v6.sqlDD(d.Oroshi_PaymentClassCode) + "'," +
                "Oroshi_SenpoUriTanka='" + v6.sqlDD(d.Oroshi_SenpoUriTanka) + "'," +

                "KaiyakuReasonCode='" + v6.sqlDD(d.KaiyakuReasonCode) + "'," +
                "KaiyakuReason='" + v6.sqlDD(d.KaiyakuReason) + "'," +

                "CODEINDEX='" + v6.sqlDD(v6.getINDEXKETA(d.Code)) + "'," +
                "KANAINDEX='" + v6.sqlDD(v6.prnLeftStr(d.Kana, 10) + v6.getINDEXKETA(d.Code)) + "'," +
                CourseSortIndex +


















                "memo1='" + v6.sqlDD(d.memo1) + "'," +
                "memo2='" + v6.sqlDD(d.memo2) + "'," +
                "memo3='" + v6.sqlDD(d.memo3) + "'," +
                "autosendmail=" + (d.autosendmail == true ? "1" : "2") + "," +
                "amail1_mode=" + d.amail1_mode.ToString() + "," +
                "amail1_address='" + v6.sqlDD(d.amail1_address) + "'," +
                "amail1_name='" + v6.sqlDD(d.amail1_name) + "'," +
                "amail1_keisyo='" + v6.sqlDD(d.amail1_keisyo) + "'," +
                "amail2_mode=" + d.amail2_mode.ToString() + "," +
                "amail2_address='" + v6.sqlDD(d.amail2_address) + "'," +
                "amail2_name='" + v6.sqlDD(d.amail2_name) + "'," +
                "amail2_keisyo='" + v6.sqlDD(d.amail2_keisyo) + "'," +
                "amail3_mode=" + d.amail3_mode.ToString() + "," +
                "amail3_address='" + v6.sqlDD(d.amail3_address) + "'," +
                "amail3_name='" + v6.sqlDD(d.amail3_name) + "'," +
                "amail3_keisyo='" + v6.sqlDD(d.amail3_keisyo) + "'," +
                "amail4_mode=" + d.amail4_mode.ToString() + "," +
                "amail4_address='" + v6.sqlDD(d.amail4_address) + "'," +
                "amail4_name='" + v6.sqlDD(d.amail4_name) + "'," +
                "amail4_keisyo='" + v6.sqlDD(d.amail4_keisyo) + "'," +
                "amail5_mode=" + d.amail5_mode.ToString() + "," +
                "amail5_address='" + v6.sqlDD(d.amail5_address) + "'," +
                "amail5_name='" + v6.sqlDD(d.amail5_name) + "'," +
                "amail5_keisyo='" + v6.sqlDD(d.amail5_keisyo) + "'," +

                "EDITCL='" + v6.sqlDD(d.EDITCL) + "'," +
                "EDITTIME='" + v6.sqlDD(d.EDITTIME) + "'," +
                "autotsukigime='" + v6.sqlDD(d.autotsukigime) + "'," +
                "autotsukigimeitem='" + v6.sqlDD(d.autotsukigimeitem) + "'," +
                "autotsukigimekite='" + v6.sqlDD(d.autotsukigimekite) + "'," +
                "autotsukigimekata='" + v6.sqlDD(d.autotsukigimekata) + "'," +
                "alert1='" + v6.sqlDD(d.alert1) + "'," +
                "alert2='" + v6.sqlDD(d.alert2) + "'," +
                "alert3='" + v6.sqlDD(d.alert3) + "'," +
                "alert4='" + v6.sqlDD(d.alert4) + "'," +
                "alert5='" + v6.sqlDD(d.alert5) + "'," +
                "meyasutskigime='" + v6.sqlDD(d.meyasutskigime) + "'," +
                "alert1_kingaku='" + v6.sqlDD(d.alert1_kingaku) + "'," +
                "alert1_shimebi='" + v6.sqlDD(d.alert1_shimebi) + "'," +
                "alert1_smonth='" + v6.sqlDD(d.alert1_smonth) + "'," +
                "alert2_kingaku='" + v6.sqlDD(d.alert2_kingaku) + "'," +
                "alert3_shimebi='" + v6.sqlDD(d.alert3_shimebi) + "'," +
                "alert3_kingaku='" + v6.sqlDD(d.alert3_kingaku) + "'," +
                "alert4_L='" + v6.sqlDD(d.alert4_L) + "'," +
                "autoseikyutemode='" + v6.sqlDD(d.autoseikyutemode) + "'," +
                "autoseikyukimode='" + v6.sqlDD(d.autoseikyukimode) + "'," +
                "item1_1='" + v6.sqlDD(d.item1_1) + "'," +
                "itemname1_1='" + v6.sqlDD(d.itemname1_1) + "'," +
                "items1_1='" + v6.sqlDD(d.items1_1) + "'," +
                "item1_2='" + v6.sqlDD(d.item1_2) + "'," +
                "itemname1_2='" + v6.sqlDD(d.itemname1_2) + "'," +
                "items1_2='" + v6.sqlDD(d.items1_2) + "'," +
                "item1_3='" + v6.sqlDD(d.item1_3) + "'," +
                "itemname1_3='" + v6.sqlDD(d.itemname1_3) + "'," +
                "items1_3='" + v6.sqlDD(d.items1_3) + "'," +
                "item2_1='" + v6.sqlDD(d.item2_1) + "'," +
                "itemname2_1='" + v6.sqlDD(d.itemname2_1) + "'," +
                "items2_1='" + v6.sqlDD(d.items2_1) + "'," +
                "item2_2='" + v6.sqlDD(d.item2_2) + "'," +
                "itemname2_2='" + v6.sqlDD(d.itemname2_2) + "'," +
                "items2_2='" + v6.sqlDD(d.items2_2) + "'," +
                "item2_3='" + v6.sqlDD(d.item2_3) + "'," +
                "itemname2_3='" + v6.sqlDD(d.itemname2_3) + "'," +
                "items2_3='" + v6.sqlDD(d.items2_3) + "'," +
                "nouhinhakkomode=" + ((int)d.nouhinhakkomode).ToString() + "," +
                "LatLngMode=" + d.LatLngMode.ToString() + " " +
                "WHERE id=" + d.id.ToString();

            // Any exception from creating, executing or committing the command is swallowed and
            // turned into a null return, which Put reads as failure.
            try
            {
                using (MySqlCommand cm = new MySqlCommand(tmp, con))
                {
                    // The single statement runs inside its own transaction. If ExecuteNonQuery
                    // throws, tran is disposed without Commit being called.
                    using (MySqlTransaction tran = con.BeginTransaction())
                    {
                        cm.Transaction = tran;
                        cm.ExecuteNonQuery();
                        // A failed commit is explicitly rolled back and rethrown, and the outer
                        // catch then converts it to null.
                        try { tran.Commit(); } catch (Exception) { tran.Rollback(); throw; }
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
            return d;
        }

        /// <summary>
        /// Returns true only if Execute ends OK and PutSubJyunro reports that every batch
        /// succeeded. Otherwise it returns false and the cache is left unchanged.
        /// </summary>
        public bool Put(List<DATAJYUNRO> list, IWin32Window f)
        {
            bool ret2 = false;
            _400_MySql.MySql.WNDSQL ret = db.MySql.Execute("登録中･･･", new { list }, this.PutSubJyunro, f);
            if (ret.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (ret.Obj != null)
                {
                    // ret.Obj is dynamic. PutSubJyunro returns a bool, so this assignment converts
                    // it directly.
                    ret2 = ret.Obj;
                    if (ret2)
                    {

                        // Cached entries are matched by Code, not id. Entries whose code is not
                        // cached are skipped. The cache is only patched after the whole database
                        // write succeeded.
                        foreach (DATAJYUNRO da1 in list)
                        {
                            DATA d = data.FirstOrDefault(x => x.Code.Equals(da1.code));
                            if (d != null)
                            {
                                // cno indexes the course arrays directly, 0-based. For example,
                                // cno 2 updates CourseCode[2], which PutSubJyunro wrote to column
                                // CourseCode03.
                                d.CourseCode[da1.cno] = da1.coursecode;
                                d.CourseNum[da1.cno] = da1.coursenum.ToString();
                                // Same formula as PutSub and PutSubJyunro, so the cached sort
                                // index matches the stored one.
                                d.COURSESORTINDEX[da1.cno] = v6.getINDEXKETA(da1.coursecode) + v6.getINDEXKETA(da1.coursenum.ToString());
                            }
                        }
                        updatestop = true;

                    }
                }
            }

            return ret2;
        }
        /// <summary>
        /// Concatenates one UPDATE per entry, separated by ';', and sends them in batches over the
        /// given connection. Rows are selected by Code, so every row with that code is updated.
        /// coursenum is an int and is inserted without sqlDD.
        /// </summary>
        public object PutSubJyunro(object obj, MySqlConnection con)
        {
            List<DATAJYUNRO> DJ = ((dynamic)obj).list;
            string tmp = "";
            int count = 0;
            bool failed = false;
            foreach (DATAJYUNRO d in DJ)
            {
                tmp += "UPDATE " + TABLE + " SET " +
                "CourseCode" + (d.cno + 1).ToString("00") + "='" + v6.sqlDD(d.coursecode) + "'," +
                "CourseNum" + (d.cno + 1).ToString("00") + "='" + d.coursenum.ToString() + "'," +
                "COURSESORT" + (d.cno + 1).ToString("00") + "INDEX='" + v6.sqlDD(v6.getINDEXKETA(d.coursecode) + v6.getINDEXKETA(d.coursenum.ToString())) + "' " +
                "WHERE Code='" + v6.sqlDD(d.code) + "';";
                count += 1;
                // A batch is sent once it holds 1001 statements. For example, 2500 entries go out
                // as 1001 + 1001, and the remaining 498 are sent after the loop.
                if (count > 1000)
                {
                    // The first failing batch stops the loop. Batches already sent are not undone
                    // in this method.
                    failed = !db.MySql.ExecuteNonQuery(tmp, con);
                    if (failed) { break; }
                    tmp = ""; count = 0;
                }
            }
            // With an empty list, tmp stays empty, no SQL is sent, and the result is true.
            if (!failed && tmp.Length > 0)
            {
                failed = !db.MySql.ExecuteNonQuery(tmp, con);
            }
            return !failed;
        }
        /// <summary>
        /// Sets the coordinates for every row with d.Code and forces LatLngEnabled to '1' and
        /// LatLngMode to 1. The cached entry with that code gets the same values only if
        /// ExecuteNonQuery returns true. updatestop is not set here.
        /// </summary>
        public void PutSubLatLng(DATA d, string lat, string lng, MySqlConnection con)
        {
            string tmp = "UPDATE " + TABLE + " SET " +
            "Lat='" + v6.sqlDD(lat) + "'," +
            "Lng='" + v6.sqlDD(lng) + "'," +
            "LatLngEnabled='1',LatLngMode=1 " +
            "WHERE Code='" + v6.sqlDD(d.Code) + "'";

            if (db.MySql.ExecuteNonQuery(tmp, con))
            {
                int w1 = data.FindIndex(x => x.Code.Equals(d.Code));
                if (w1 >= 0) { data[w1].Lat = lat; data[w1].Lng = lng; data[w1].LatLngEnabled = "1"; data[w1].LatLngMode = 1; }
            }
        }

        /// <summary>
        /// Never returns null. A failed call, or a null result from ListSub, gives an empty list.
        /// </summary>
        public List<DATA> List(IWin32Window f = null)
        {
            List<DATA> ret2 = new List<DATA>();
            _400_MySql.MySql.WNDSQL ret = db.MySql.Execute("取得中･･･", null, this.ListSub, f);
            if (ret.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (ret.Obj != null)
                {
                    ret2 = ret.Obj;
                }
            }
            return ret2;
        }

        /// <summary>
        /// Ignores obj, because List passes null. Reads every row, converts each with Set, and
        /// returns the rows ordered by id ascending.
        /// </summary>
        public dynamic ListSub(object obj, MySqlConnection con)
        {
            List<DATA> ret = new List<DATA>();
            using (DataTable dtA = new DataTable())
            {
                using (MySqlDataAdapter adt = new MySqlDataAdapter("SELECT * FROM " + TABLE, con))
                {
                    adt.Fill(dtA); foreach (DataRow dr in dtA.Rows) { ret.Add(Set(dr)); }
                }
            }
            return ret.OrderBy(x => x.id).ToList();
        }
    }
}

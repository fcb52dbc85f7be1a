/*
 * Reads and writes a log table and builds a per-customer list of payments against billed amounts.
 * LogList loads every log row in IndexStr order, LogAdd inserts one row with names looked up at
 * insert time, and LogAddQuery returns the same INSERT text for a DATALOG without running it.
 * PaymentList1_1 and PaymentList1_2 each run a worker through db.MySql.Execute with a progress
 * window. The PaymentList1_1 worker reads payment rows from TABLE2 and keeps those that pass the
 * filters. It groups them per customer code, each entry holding billed amounts (ssub) and
 * individual payments (nsub).
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using static _400_MySql.MySql;
using static _900VB6LIKEMODULES._900_VB6Modules;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        //収納一覧---------------------------------------------------------
        public List<DATALOG> LogList()
        {
            // Any exception is swallowed. A failed connection or Fill returns an empty list, and a
            // SetLog failure midway returns the rows converted so far.
            var ret = new List<DATALOG>();

            try
            {
                using (var con = db.MySql.Connect())
                {
                    using (var dt = new DataTable())
                    {
                        // LogAdd fills IndexStr from v6.getNumStr2 of the current time, so rows
                        // come back ordered by that value.
                        string sql = "SELECT * FROM " + TABLELOG + " ORDER BY IndexStr";
                        using (var da = new MySqlDataAdapter(sql, con))
                        {
                            da.Fill(dt);
                            foreach (DataRow dr in dt.Rows)
                            {
                                ret.Add(SetLog(dr));
                            }
                        }
                    }

                    con.Close();
                }
            }
            catch (Exception ex)
            {
            }

            return ret;
        }

        /// <summary>
        /// Returns true only when the commit succeeds. A connection or insert failure shows its
        /// message and returns false. A failed commit is rolled back and returns false with no
        /// message.
        /// </summary>
        public bool LogAdd(string date1, string date2, string kubun
                           , string hcourse1, string hcourse2
                           , string scourse1, string scourse2
                           , string tks1, string tks2, int sCourseNo
            )
        {

            bool ret = false;

            // The SQL is built before the try block, so an exception here, such as an out-of-range
            // sCourseNo, reaches the caller instead of the message box. Every value is passed
            // through v6.sqlDD and quoted. Course and customer names are resolved now and stored
            // beside the codes. Flag is always "0", and v6.timeNow() is called three separate
            // times, so IndexStr, SDate and ADDTIME can differ if the clock moves between calls.
            string sql = "INSERT INTO " + TABLELOG + " " +
                        "(id,IndexStr,SDate,Flag,Date1,Date2,Kubun,Course1Code,Course1Name,Course2Code,Course2Name,Course3Code" +
                        ",Course3Name,Course4Code,Course4Name,Tks1Code,Tks1Name,Tks2Code,Tks2Name,ADDCL,ADDTIME) VALUES " +
                        "(0" + ",'" + v6.sqlDD(v6.getNumStr2(v6.timeNow())) + "'" +
                        ",'" + v6.sqlDD(v6.timeNow()) + "'" +
                        ",'" + v6.sqlDD("0") + "'" +
                        ",'" + v6.sqlDD(date1) + "'" +
                        ",'" + v6.sqlDD(date2) + "'" +
                        ",'" + v6.sqlDD(kubun) + "'" +
                        ",'" + v6.sqlDD(hcourse1) + "'" +
                        ",'" + v6.sqlDD(db.Course[sCourseNo].GetName(hcourse1)) + "'" +
                        ",'" + v6.sqlDD(hcourse2) + "'" +
                        ",'" + v6.sqlDD(db.Course[sCourseNo].GetName(hcourse2)) + "'" +
                        ",'" + v6.sqlDD(scourse1) + "'" +
                        ",'" + v6.sqlDD(db.Course[sCourseNo].GetName(scourse1)) + "'" +
                        ",'" + v6.sqlDD(scourse2) + "'" +
                        ",'" + v6.sqlDD(db.Course[sCourseNo].GetName(scourse2)) + "'" +
                        ",'" + v6.sqlDD(tks1) + "'" +
                        ",'" + v6.sqlDD(db.Tks.GetShortName(tks1)) + "'" +
                        ",'" + v6.sqlDD(tks2) + "'" +
                        ",'" + v6.sqlDD(db.Tks.GetShortName(tks2)) + "'" +
                        ",'" + v6.sqlDD(db.ClientNo.ToString()) + "'" +
                        ",'" + v6.sqlDD(v6.timeNow()) + "'" +
                        ");"
                        ;


            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    using (MySqlCommand cmd = new MySqlCommand(sql, con))
                    {
                        // The command must be given the transaction explicitly, because the
                        // connector runs it on the connection's open transaction.
                        using (MySqlTransaction tran = con.BeginTransaction())
                        {
                            cmd.Transaction = tran;
                            // If this throws, the commit is never reached and the uncommitted
                            // transaction is discarded with the using block. The outer catch then
                            // shows the message.
                            cmd.ExecuteNonQuery();

                            try { tran.Commit(); ret = true; }
                            catch (Exception ex) { tran.Rollback(); }
                        }
                    }

                    con.Close();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            return ret;
        }

        /// <summary>
        /// Uses the same column list and order as LogAdd but takes every value, including Index,
        /// SDate and Flag, from the DATALOG as given. A row read by LogList can therefore be
        /// written back unchanged. Only the text is returned, and the caller decides when to
        /// execute it. Keep both column lists in step.
        /// </summary>
        public string LogAddQuery(DATALOG d)
        {
            string sql = "INSERT INTO " + TABLELOG + " " +
                        "(id,IndexStr,SDate,Flag,Date1,Date2,Kubun,Course1Code,Course1Name,Course2Code,Course2Name,Course3Code" +
                        ",Course3Name,Course4Code,Course4Name,Tks1Code,Tks1Name,Tks2Code,Tks2Name,ADDCL,ADDTIME) VALUES " +
                        "(0" +
                        ",'" + v6.sqlDD(d.Index) + "'" +
                        ",'" + v6.sqlDD(d.SDate) + "'" +
                        ",'" + v6.sqlDD(d.Flag) + "'" +
                        ",'" + v6.sqlDD(d.Date1) + "'" +
                        ",'" + v6.sqlDD(d.Date2) + "'" +
                        ",'" + v6.sqlDD(d.Kubun) + "'" +
                        ",'" + v6.sqlDD(d.Course1Code) + "'" +
                        ",'" + v6.sqlDD(d.Course1Name) + "'" +
                        ",'" + v6.sqlDD(d.Course2Code) + "'" +
                        ",'" + v6.sqlDD(d.Course2Name) + "'" +
                        ",'" + v6.sqlDD(d.Course3Code) + "'" +
                        ",'" + v6.sqlDD(d.Course3Name) + "'" +
                        ",'" + v6.sqlDD(d.Course4Code) + "'" +
                        ",'" + v6.sqlDD(d.Course4Name) + "'" +
                        ",'" + v6.sqlDD(d.Tks1Code) + "'" +
                        ",'" + v6.sqlDD(d.Tks1Name) + "'" +
                        ",'" + v6.sqlDD(d.Tks2Code) + "'" +
                        ",'" + v6.sqlDD(d.Tks2Name) + "'" +
                        ",'" + v6.sqlDD(d.ADDCL) + "'" +
                        ",'" + v6.sqlDD(d.ADDTIME) + "'" +
                        ");"
                        ;


            return sql;
        }

        //収納集計
        public PaymentListDSubStype SetPaymentListDSubSType(string tkscode, string date, decimal kingaku)
        {
            PaymentListDSubStype ret = new PaymentListDSubStype() { tksCode = tkscode, Date = date, Kingaku = kingaku };
            return ret;
        }

        public PaymentListDSubNtype SetPaymetListDSubNType(string date, decimal kingaku, string memo)
        {
            PaymentListDSubNtype ret = new PaymentListDSubNtype() { Date = date, Kingaku = kingaku, memo = memo };
            return ret;
        }

        /// <summary>
        /// Plain factory; linemode, the sort keys and both sub-lists are stored exactly as passed.
        /// </summary>
        public PaymentListDType SetPaymentListDType(int linemode, string tksCode, string tksName, string paymentClassCode, string paymentClassName
                            , string hCourse, string hCourseIndex, string sCourse, string sCourseIndex
                            , List<PaymentListDSubStype> ssub, List<PaymentListDSubNtype> nsub, string[] sortIndex)
        {
            PaymentListDType ret = new PaymentListDType()
            {
                linemode = linemode,
                tksCode = tksCode,
                tksName = tksName,
                paymentClassCode = paymentClassCode,
                paymentClassName = paymentClassName,
                hCourse = hCourse,
                hCourseIndex = hCourseIndex,
                sCourse = sCourse,
                sCourseIndex = sCourseIndex,
                ssub = ssub,
                nsub = nsub,
                sortIndex = sortIndex
            };

            return ret;
        }

        ///-------------------------
        ///集金管理
        ///PaymentClass.Settingを参照しないバージョン
        ///収納区分以下順番優先17/02/02
        ///-------------------------
        public List<PaymentListDType> PaymentList1_1(_008_Calc.PAYMENTMONITORWHERE dSet, IWin32Window f = null)
        {
            // Returns an empty list unless the progress runner reports OK and gives back a
            // non-null object. The runner receives the worker overload below, and the anonymous
            // object carrying dSet is what that worker reads.
            var ret = new List<PaymentListDType>();

            var ret2 = db.MySql.Execute("取得中･･･", new { dSet = dSet }, new _400_MySql.MySqlWndWithProgress.Proc(PaymentList1_1), f);

            if (ret2.Status == WNDSQLSTATUS.OK)
            {
                dynamic obj = ret2.Obj;
                if (obj != null)
                {
                    // The worker returns a List<PaymentListDType> typed as object; the dynamic
                    // assignment converts it back at runtime.
                    ret = obj;
                }
            }

            return ret;
        }

        public object PaymentList1_1(object obj, ProcCancel pcancel, ProcPbInit pinit, ProcPbUpdate pupdate, MySqlConnection con)
        {
            var ret1 = new List<PaymentListDType>();

            // The property name dSet must match the anonymous object built by the wrapper.
            _008_Calc.PAYMENTMONITORWHERE dSet2 = ((dynamic)obj).dSet;

            // Billing index rows are loaded once per run and reused by every course and billing
            // lookup below.
            List<_008_Calc.DBBILLINDEX> billdb = db.Calc.BillDbList(con);

            string whr = "";

            // Only non-empty filters become conditions, each joined to the earlier ones through
            // v6.sqlAND. With only date1 set, the clause is " WHERE Date>=@date1"; with none set,
            // every row is read.
            if (dSet2.date1.Length > 0)
            {
                whr = v6.sqlAND(whr) + "Date>=@date1";
            }
            if (dSet2.date2.Length > 0)
            {
                whr = v6.sqlAND(whr) + "Date<=@date2";
            }
            if (dSet2.tksCode.Length > 0)
            {
                whr = v6.sqlAND(whr) + "TksCode=@tksCode";
            }
            if (whr.Length > 0)
            {
                whr = " WHERE " + whr;
            }
            using (var dt = new DataTable())
            {
                string sql = "SELECT * FROM " + TABLE2 + whr + " ORDER BY Date,id";
                using (var da = new MySqlDataAdapter(sql, con))
                {
                    // All three parameters are always added. Ones whose placeholder is absent from
                    // the WHERE clause go unused.
                    da.SelectCommand.Parameters.AddWithValue("@date1", dSet2.date1);
                    da.SelectCommand.Parameters.AddWithValue("@date2", dSet2.date2);
                    da.SelectCommand.Parameters.AddWithValue("@tksCode", dSet2.tksCode);
                    da.Fill(dt);
                    if (dt.Rows.Count > 0)
                    {
                        // The progress bar is sized to the full row count. pupdate runs once per
                        // row before any filtering, so the bar advances for skipped rows too.
                        if (pinit != null)
                        {
                            pinit(dt.Rows.Count);
                        }

                        foreach (DataRow rs in dt.Rows)
                        {
                            if (pupdate != null)
                            {
                                pupdate();
                            }

                            bool datafind = false;

                            string tksCode = v6.srTrim(rs["TksCode"]);
                            string Date = v6.srTrim(rs["Date"]);

                            // The customer's payment class decides which method flag must be on.
                            // Bank settings 1 to 5 map to syukin, futo, jisan, furikomi and
                            // hikiotoshi, and any other value depends on hoka.
                            string paymentClassCode = db.Tks.GetPaymentClass(tksCode);

                            switch (v6.intValue(db.PaymentClass.GetBankSetting(paymentClassCode)))
                            {
                                case 1: { if (dSet2.syukin) { datafind = true; } break; }
                                case 2: { if (dSet2.futo) { datafind = true; } break; }
                                case 3: { if (dSet2.jisan) { datafind = true; } break; }
                                case 4: { if (dSet2.furikomi) { datafind = true; } break; }
                                case 5: { if (dSet2.hikiotoshi) { datafind = true; } break; }
                                default: { if (dSet2.hoka) { datafind = true; } break; }
                            }
                            if (datafind)
                            {
                                // Course bounds are inclusive and compared as numbers through
                                // v6.intValue, and an empty bound is ignored. With hCourse1 "3"
                                // and hCourse2 "5", a customer on course 7 is dropped because 7 >
                                // 5.
                                if (dSet2.hCourse1.Length > 0 || dSet2.hCourse2.Length > 0)
                                {
                                    string ss = db.Tks.GetHaitatsuCourse(tksCode, Date, _020_db_Tks.HMODE.UNCHECK, billdb, con);
                                    if (dSet2.hCourse1.Length > 0 && v6.intValue(ss) < v6.intValue(dSet2.hCourse1))
                                    {
                                        datafind = false;
                                    }
                                    if (dSet2.hCourse2.Length > 0 && v6.intValue(ss) > v6.intValue(dSet2.hCourse2))
                                    {
                                        datafind = false;
                                    }
                                }
                                if (dSet2.sCourse1.Length > 0 || dSet2.sCourse2.Length > 0)
                                {
                                    string ss = db.Tks.GetSyukinCourse(tksCode, Date, _020_db_Tks.HMODE.UNCHECK, billdb, con);
                                    if (dSet2.sCourse1.Length > 0 && v6.intValue(ss) < v6.intValue(dSet2.sCourse1))
                                    {
                                        datafind = false;
                                    }
                                    if (dSet2.sCourse2.Length > 0 && v6.intValue(ss) > v6.intValue(dSet2.sCourse2))
                                    {
                                        datafind = false;
                                    }
                                }
                                if (datafind)
                                {
                                    // Each customer gets one entry, created from its first
                                    // matching row. Rows are read in Date,id order, so courses and
                                    // sort keys reflect the customer's earliest matching payment
                                    // date in the range.
                                    var dSeek = ret1.FirstOrDefault(x => (x.tksCode.Equals(tksCode)));
                                    if (dSeek == null)
                                    {
                                        var hmode1 = _020_db_Tks.HMODE.UNCHECK;
                                        var hCourse = db.Tks.GetHaitatsuCourse(tksCode, Date, hmode1, billdb, con);
                                        // The index is the customer's course followed by their
                                        // position count within it, both put through
                                        // v6.getINDEXKETA. It is stored as a sort key, not shown
                                        // as text.
                                        var hCourseIndex = v6.getINDEXKETA(hCourse) + v6.getINDEXKETA(db.Tks.GetHaitatsuCourseCount(tksCode, Date, hmode1, billdb, con));
                                        var sCourse = db.Tks.GetSyukinCourse(tksCode, Date, hmode1, billdb, con);
                                        var sCourseIndex = v6.getINDEXKETA(sCourse) + v6.getINDEXKETA(db.Tks.GetSyukinCourseCount(tksCode, Date, hmode1, billdb, con));

                                        // The sort keys are, in order: payment date then customer,
                                        // delivery course order, collection course order, and
                                        // customer alone.
                                        string[] sortIndex = new string[4]
                                        {
                                            v6.getNumStr2(Date) + v6.getINDEXKETA(tksCode),
                                            hCourseIndex,
                                            sCourseIndex,
                                            v6.getINDEXKETA(tksCode)
                                        };

                                        // Line mode is 0 and the payment class code and name are
                                        // left empty for these entries.
                                        ret1.Add(SetPaymentListDType(0, tksCode, db.Tks.GetShortName(tksCode), "", "", hCourse, hCourseIndex, sCourse, sCourseIndex
                                                    , new List<PaymentListDSubStype>(), new List<PaymentListDSubNtype>(), sortIndex));

                                    }
                                    // Looked up again so that dSeek is set whether the entry
                                    // already existed or was just added.
                                    dSeek = ret1.FirstOrDefault(x => (x.tksCode.Equals(tksCode)));
                                    if (dSeek != null)
                                    {
                                        //収納日ごとに請求書を参照しない（未請求）17/02/02
                                        string lastDate = db.Calc.seikyu_getLastDate(tksCode, Date, billdb, con);
                                        decimal seikyugaku = db.Calc.seikyu_getSeikyugaku_x(tksCode, lastDate, billdb, null, con);

                                        // A billed amount is added once per billing date. If
                                        // payments on 3rd and 20th both resolve to the same
                                        // lastDate, ssub gets one entry and nsub gets two.
                                        bool addData = true;
                                        foreach (var d1 in dSeek.ssub)
                                        {
                                            if (d1.Date.Equals(lastDate))
                                            {
                                                addData = false;
                                                break;
                                            }
                                        }
                                        if (addData)
                                        {
                                            dSeek.ssub.Add(SetPaymentListDSubSType(dSeek.tksCode, lastDate, seikyugaku));
                                        }
                                        //入金額を足し算
                                        dSeek.nsub.Add(SetPaymetListDSubNType(Date, v6.decimalValue(v6.srTrim(rs["Kingaku"])), v6.srTrim(rs["Memo"])));

                                    }
                                }
                            }
                            // DoEvents keeps the progress window responsive. Cancel is checked
                            // after each row, and breaking out returns the entries gathered so
                            // far.
                            Application.DoEvents();
                            if (pcancel.Invoke()) break;
                        }
                    }
                }
            }

            // Entries are in first-seen order; callers use sortIndex to reorder them.
            return ret1;
        }

        ///-------------------------
        ///集金管理
        ///PaymentClass.Settingを参照するバージョン
        ///17/02/02
        ///-------------------------
        public List<PaymentListDType> PaymentList1_2(_008_Calc.PAYMENTMONITORWHERE dSet, IWin32Window f = null)
        {
            // Same pattern as PaymentList1_1, but the progress runner calls the PaymentList1_2
            // worker overload. The result is an empty list unless the status is OK and the object
            // is non-null.
            var ret = new List<PaymentListDType>();

            var ret2 = db.MySql.Execute("取得中･･･", new { dSet = dSet }, new _400_MySql.MySqlWndWithProgress.Proc(PaymentList1_2), f);

            if (ret2.Status == WNDSQLSTATUS.OK)
            {
                dynamic obj = ret2.Obj;
                if (obj != null)
                {
                    ret = obj;
                }
            }

            return ret;
        }
    }
}

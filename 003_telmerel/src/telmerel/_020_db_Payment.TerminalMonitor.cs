/*
 * Reads payment records from two MySQL tables, a header table in TABLE1 and a detail table in
 * TABLE2 whose rows point back to a header through refid, and shapes them into list and monitor
 * row types. Each query builds its WHERE clause only from the filter strings that are non-empty
 * and binds matching parameters under the same conditions, so every placeholder in the SQL gets a
 * value. Rows are mapped through Set and SetSub. Some methods open their own connection; others
 * run on the connection the caller passes in. The terminal monitor goes through db.MySql.Execute,
 * which calls the worker overload back with the conditions and returns its list in ws.Obj.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        public class CANCELDType
        {
            public int id { get; set; }
            public int refid { get; set; }
            public string date { get; set; }
            public string tksCode { get; set; }
            public string tksName { get; set; }
            public bool oroshi { get; set; }
            public string oroshiStr { get; set; }
            public string paymentClassCode { get; set; }
            public string paymentClassName { get; set; }
            public decimal kingaku { get; set; }
        }
        public class PaymentListDSubStype
        {
            public string tksCode { get; set; }
            public string Date { get; set; }
            public decimal Kingaku { get; set; }
        }

        public class PaymentListDSubNtype
        {
            public string Date { get; set; }
            public decimal Kingaku { get; set; }
            public string memo { get; set; }
        }

        /// <summary>
        /// One customer line of a payment list, with billed amounts in ssub and received amounts in
        /// nsub. The methods below derive totals and text from those two lists, so both lists must
        /// be set before any of them is called.
        /// </summary>
        public class PaymentListDType
        {
            public int linemode { get; set; }   //0:得意先　1,:請求計　2:入金計　3:消込合計　4:請求単月　5:入金単月　6:月次セッション
            public string tksCode { get; set; }
            public string tksName { get; set; }
            public string paymentClassCode { get; set; }
            public string paymentClassName { get; set; }
            public string hCourse { get; set; }
            public string hCourseIndex { get; set; }
            public string sCourse { get; set; }
            public string sCourseIndex { get; set; }
            public List<PaymentListDSubStype> ssub { get; set; }
            /// <summary>
            /// Sums Kingaku over ssub. An empty list gives 0, and a null list throws.
            /// </summary>
            public decimal seikyukingaku()
            {
                decimal kng = 0;
                foreach (PaymentListDSubStype rec in this.ssub)
                {
                    kng += rec.Kingaku;
                }
                return kng;
            }
            public List<PaymentListDSubNtype> nsub { get; set; }
            /// <summary>
            /// Sums Kingaku over nsub in the same way, giving 0 when the list is empty.
            /// </summary>
            public decimal nyukinKingaku()
            {
                decimal kng = 0;
                foreach (PaymentListDSubNtype rec in this.nsub)
                {
                    kng += rec.Kingaku;
                }
                return kng;
            }
            /// <summary>
            /// Joins the nsub memos, putting a comma only before a non-empty memo that follows text
            /// already collected. For example, memos "A", "" and "B" give "A,B", with no doubled or
            /// leading comma. A null memo throws.
            /// </summary>
            public string memo()
            {
                string tmp = "";
                foreach (PaymentListDSubNtype rec in this.nsub)
                {
                    if (rec.memo.Length > 0 && tmp.Length > 0) tmp += ",";
                    tmp += rec.memo;
                }
                return tmp;
            }
            /// <summary>
            /// Gives billed minus received, so a positive result is the amount still open. For
            /// example, 10000 billed and 7000 received give 3000.
            /// </summary>
            public decimal sagaku()
            {
                return (seikyukingaku() - nyukinKingaku());
            }
            public string[] sortIndex { get; set; }

        }
        public class PaymentListDType2
        {
            public List<PaymentListDType> data { get; set; }
            public List<PaymentListDSubStype> tksCheck { get; set; }
        }

        public class MONITORDType
        {
            public int refid { get; set; }
            public string date { get; set; }
            public string tksCode { get; set; }
            public string tksName { get; set; }
            public string paymentClassCode { get; set; }
            public string paymentClassName { get; set; }
            public decimal nyukinKingaku { get; set; }
            public string memo { get; set; }
        }

        /// <summary>
        /// Monitor row that adds the device id stored on the detail row and the device name looked
        /// up from the license device list.
        /// </summary>
        public class TERMINALMONITORDType
        {
            public int refid { get; set; }
            public string date { get; set; }
            public string tksCode { get; set; }
            public string tksName { get; set; }
            public string paymentClassCode { get; set; }
            public string paymentClassName { get; set; }
            public decimal nyukinKingaku { get; set; }
            public string memo { get; set; }
            public int deviceid { get; set; }
            public string devicename { get; set; }
        }

        /// <summary>
        /// Loads detail rows from TABLE2 on the caller's connection, filtered by customer and an
        /// inclusive Date range. With all three arguments empty, every row is returned.
        /// </summary>
        public List<DATASUB> GetSubList(
              string tksCode
            , string startDate
            , string endDate
            , MySqlConnection con
        )
        {
            List<DATASUB> lst = new List<DATASUB>();
            try
            {
                using (DataTable dt = new DataTable())
                {
                    String SqlStat = "";
                    SqlStat = "SELECT * FROM " + this.TABLE2;

                    string where = "";
                    // An empty string leaves its filter out. A null argument throws.
                    if (tksCode.Length > 0)
                    {
                        if (where.Length > 0)
                        {
                            where += " AND ";
                        }
                        where += "TksCode=@TksCode";
                    }
                    if (startDate.Length > 0)
                    {
                        if (where.Length > 0)
                        {
                            where += " AND ";
                        }
                        where += "Date>=@StartDate";
                    }
                    if (endDate.Length > 0)
                    {
                        if (where.Length > 0)
                        {
                            where += " AND ";
                        }
                        where += "Date<=@EndDate";
                    }
                    if (where.Length > 0)
                    {
                        SqlStat += " WHERE " + where;
                    }

                    using (MySqlCommand SqlCmd = new MySqlCommand(SqlStat, con))
                    {
                        // MySqlCommand.CommandTimeout is in seconds, so this allows a very
                        // long-running query.
                        SqlCmd.CommandTimeout = 600000;
                        // Parameters are added under exactly the same checks that added their
                        // placeholders above. Adding one without its placeholder, or the reverse,
                        // would break the query.
                        if (tksCode.Length > 0) SqlCmd.Parameters.AddWithValue("@TksCode", tksCode);
                        if (startDate.Length > 0) SqlCmd.Parameters.AddWithValue("@StartDate", startDate);
                        if (endDate.Length > 0) SqlCmd.Parameters.AddWithValue("@EndDate", endDate);
                        using (var msda = new MySqlDataAdapter(SqlCmd))
                        {
                            msda.Fill(dt);
                            foreach (DataRow row in dt.Rows)
                            {
                                lst.Add(SetSub(row));
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Rethrows the original exception unchanged, so the caller sees the database error
                // with its stack trace.
                throw;
            }

            // Sorts in memory by the key that v6.getINDEXKETA derives from the customer code, then
            // by Date, then by id. The order therefore does not depend on how the database returns
            // rows.
            return lst.OrderBy(x => v6.getINDEXKETA(x.TksCode)).ThenBy(x => x.Date).ThenBy(x => x.id).ToList(); 
        }

        /// <summary>
        /// Opens its own connection and returns the trimmed Memo of the customer's newest header
        /// row. "Newest" means the latest date, with the highest id breaking ties. It returns ""
        /// when there is no row or when any exception occurs, because the catch swallows it. An
        /// empty code picks the newest row across all customers.
        /// </summary>
        public string GetLatestBikou(string tkscode)
        {
            string memo = "";
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    using (DataTable dt = new DataTable())
                    {
                        String SqlStat = "";
                        SqlStat = "SELECT * FROM " + this.TABLE1;
                        string where = "";
                        if (tkscode.Length > 0)
                        {
                            if (where.Length > 0)
                            {
                                where += " AND ";
                            }
                            where += "TksCode=@TksCode";
                        }
                        if (where.Length > 0)
                        {
                            SqlStat += " WHERE " + where;
                        }
                        // ORDER BY date DESC, id DESC with LIMIT 1 leaves at most one row, so the
                        // loop below assigns memo at most once.
                        using (var msda = new MySqlDataAdapter(SqlStat + " ORDER BY date DESC,id DESC LIMIT 1", con))
                        {
                            if (tkscode.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@TksCode", tkscode);
                            msda.Fill(dt);
                            foreach (DataRow row in dt.Rows)
                            {
                                memo = v6.srTrim(row["Memo"]);
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception)
            {
            }

            return memo;
        }

        /// <summary>
        /// Works like GetLatestBikou but on the caller's connection, and returns the trimmed Date
        /// of the newest header row. Errors are swallowed, so "" stands for both no row and
        /// failure.
        /// </summary>
        public string GetLatestDate(string tkscode,MySqlConnection con)
        {
            string datestr = "";
            try
            {
                using (DataTable dt = new DataTable())
                {
                    String SqlStat = "";
                    SqlStat = "SELECT * FROM " + this.TABLE1;
                    string where = "";
                    if (tkscode.Length > 0)
                    {
                        if (where.Length > 0)
                        {
                            where += " AND ";
                        }
                        where += "TksCode=@TksCode";
                    }
                    if (where.Length > 0)
                    {
                        SqlStat += " WHERE " + where;
                    }
                    // The connection is the caller's and is not closed here, so the caller keeps
                    // ownership of it.
                    using (var msda = new MySqlDataAdapter(SqlStat + " ORDER BY date DESC,id DESC LIMIT 1", con))
                    {
                        if (tkscode.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@TksCode", tkscode);
                        msda.Fill(dt);
                        foreach (DataRow row in dt.Rows)
                        {
                            datestr = v6.srTrim(row["Date"]);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return datestr;
        }

        /// <summary>
        /// Returns up to 12 of the customer's newest header rows, newest first. Each header carries
        /// the detail rows whose refid equals its id. Unlike the two methods above, errors are
        /// rethrown to the caller.
        /// </summary>
        public List<DATA> GetBikouKingakuList(string tkscode)
        {
            List<DATA> lst = new List<DATA>();
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    using (DataTable dt = new DataTable())
                    {
                        String SqlStat = "";
                        SqlStat = "SELECT * FROM " + this.TABLE1;
                        string where = "";
                        if (tkscode.Length > 0)
                        {
                            if (where.Length > 0)
                            {
                                where += " AND ";
                            }
                            where += "TksCode=@TksCode";
                        }
                        if (where.Length > 0)
                        {
                            SqlStat += " WHERE " + where;
                        }
                        // LIMIT 12 caps the result, so it holds at most twelve headers even when
                        // more exist.
                        using (var msda = new MySqlDataAdapter(SqlStat + " ORDER BY date DESC,id DESC LIMIT 12", con))
                        {
                            if (tkscode.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@TksCode", tkscode);
                            msda.Fill(dt);
                            foreach (DataRow row in dt.Rows)
                            {
                                // Set receives an empty detail list, which the nested query below
                                // fills in for this header.
                                DATA wdata = Set(row, new List<DATASUB>());
                                using (DataTable dt2 = new DataTable())
                                {
                                    // One extra query runs per header, so twelve headers make
                                    // thirteen queries in total. The id is an int, so only digits
                                    // are joined into the SQL text.
                                    using (var msda2 = new MySqlDataAdapter("SELECT * FROM " + this.TABLE2 + " WHERE refid=" + wdata.id.ToString(), con))
                                    {
                                        msda2.Fill(dt2);
                                        foreach (DataRow row2 in dt2.Rows)
                                        {
                                            wdata.sub.Add(SetSub(row2));
                                        }
                                    }
                                }
                                lst.Add(wdata);
                            }
                        }
                    }
                    con.Close();
                }
            }
            catch (Exception)
            {
                throw;
            }

            return lst;
        }
        public TERMINALMONITORDType SetTerminalMonitorDType(
        int refid,
        string date,
        string tksCode,
        string tksName,
        string paymentClassCode,
        string paymentClassName,
        decimal nyukinKingaku,
        string memo,
        int deviceid,
        string devicename
        )
        {
            return new TERMINALMONITORDType
            {
                refid = refid,
                date = date,
                tksCode = tksCode,
                tksName = tksName,
                paymentClassCode = paymentClassCode,
                paymentClassName = paymentClassName,
                nyukinKingaku = nyukinKingaku,
                memo = memo,
                deviceid = deviceid,
                devicename = devicename
            };
        }
        /// <summary>
        /// UI entry point. It hands the conditions, wrapped in an anonymous object, and the worker
        /// overload to db.MySql.Execute along with the owner window and a caption. It returns an
        /// empty list unless the status is OK and a result came back.
        /// </summary>
        public List<TERMINALMONITORDType> TerminalMonitor(
            _008_Calc.PAYMENTTERMINALMONITORCONDITIONS dset
            , IWin32Window f
            )
        {
            List<TERMINALMONITORDType> lst = new List<TERMINALMONITORDType>();
            var ws = db.MySql.Execute("取得中･･･", new { dset }, TerminalMonitor, f);
            if (ws.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic sqlResult = ws.Obj;
                if (sqlResult != null)
                {
                    // The assignment converts the dynamic result at runtime, so it relies on the
                    // worker returning a List<TERMINALMONITORDType>.
                    lst = sqlResult;
                }
            }
            return lst;
        }

        /// <summary>
        /// Worker run by db.MySql.Execute on its connection. It filters TABLE2 rows by the
        /// condition set, then keeps a row only if the flag for its payment class's bank setting is
        /// on. It reports progress through pinit and pupdate and stops early when pcancel returns
        /// true.
        /// </summary>
        public object TerminalMonitor(
            object obj,
            _400_MySql.MySql.ProcCancel pcancel,
            _400_MySql.MySql.ProcPbInit pinit,
            _400_MySql.MySql.ProcPbUpdate pupdate,
            MySqlConnection con
        )
        {
            List<TERMINALMONITORDType> lst = new List<TERMINALMONITORDType>();

            // Reads the property named dset from the anonymous object, so that name must match the
            // one used in the call to Execute.
            _008_Calc.PAYMENTTERMINALMONITORCONDITIONS dSet = ((dynamic)obj).dset;
            // The device list is loaded once per run and used for the name lookups inside the
            // loop, so no query is made per row.
            List<_001_License.DEVICEDATA> dlst = db.License.GetDeviceList(v6.intValue(db.connetdbnumber));

            String where = "";

            // Each non-empty condition appends its own clause through v6.sqlAND, and the matching
            // parameter is bound further down under the same check.
            if (dSet.date1.Length > 0) where = v6.sqlAND(where) + "Date>=@Date1";
            if (dSet.date2.Length > 0) where = v6.sqlAND(where) + "Date<=@Date2";
            if (dSet.tkscode.Length > 0) where = v6.sqlAND(where) + "TksCode=@TksCode";
            if (dSet.tkscode.Length > 0) where = v6.sqlAND(where) + "TksCode=@TksCode";
            if (dSet.inputdate1.Length > 0) where = v6.sqlAND(where) + "EDITTIME>=@InputDate1";
            if (dSet.inputdate2.Length > 0) where = v6.sqlAND(where) + "EDITTIME<=@InputDate2";
            // The device filter is written into the SQL as a number rather than bound as a
            // parameter. It applies only when deviceid is above 0, so 0 means all devices.
            if (dSet.deviceid > 0) where = v6.sqlAND(where) + "deviceid=" + dSet.deviceid.ToString();

            if (where.Length > 0) where = " WHERE " + where;

            using (var dt0 = new DataTable())
            {
                var sql = "SELECT * FROM " + this.TABLE2 + where + " ORDER BY Date,id";
                using (var msda = new MySqlDataAdapter(sql, con))
                {
                    if (dSet.date1.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@Date1", dSet.date1);
                    if (dSet.date2.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@Date2", dSet.date2);
                    if (dSet.tkscode.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@TksCode", dSet.tkscode);
                    // Whole-day input dates are widened to times so the EDITTIME range covers both
                    // end days fully. For example, a day D becomes D 00:00:00 through D 23:59:59.
                    if (dSet.inputdate1.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@InputDate1", dSet.inputdate1 + " 00:00:00");
                    if (dSet.inputdate2.Length > 0) msda.SelectCommand.Parameters.AddWithValue("@InputDate2", dSet.inputdate2 + " 23:59:59");
                    msda.Fill(dt0);
                    if (dt0.Rows.Count > 0)
                    {
                        // pinit receives the row count only when rows exist, and pupdate then
                        // fires once per row. The progress therefore counts up to exactly that
                        // total, unless the run is cancelled first.
                        if (pinit != null) pinit(dt0.Rows.Count);

                        foreach (DataRow row in dt0.Rows)
                        {
                            if (pupdate != null) pupdate();

                            bool ok = false;

                            string tkscode = v6.srTrim(row["TksCode"]);
                            string date1 = v6.srTrim(row["Date"]);
                            string paymentClassCode = v6.srTrim(row["PaymentClassCode"]);
                            string paymentClassName = db.PaymentClass.GetName(paymentClassCode);
                            decimal nyukinKingaku = v6.decimalValue(v6.srTrim(row["Kingaku"]));
                            string memo = v6.srTrim(row["Memo"]);
                            int deviceid = v6.intValue(row["deviceid"]);
                            string devicename = "";

                            // A device id with no match in the list leaves devicename empty rather
                            // than failing.
                            var dev = dlst.FirstOrDefault(x => x.id == deviceid);
                            if (dev != null) devicename = dev.name;

                            // Bank settings 1 through 5 are gated by the flags syukin, futo,
                            // jisan, furikomi and hikiotoshi respectively. Every other value falls
                            // to the hoka flag.
                            switch (v6.intValue(db.PaymentClass.GetBankSetting(paymentClassCode)))
                            {
                                case 1://Std.入金区分(集金)
                                    if (dSet.syukin)
                                    {
                                        ok = true;
                                    }
                                    break;
                                case 2://Std.入金区分(振込)
                                    if (dSet.futo)
                                    {
                                        ok = true;
                                    }
                                    break;
                                case 3://Std.入金区分(自振)
                                    if (dSet.jisan)
                                    {
                                        ok = true;
                                    }
                                    break;
                                case 4://Std.入金区分(振込手数料)
                                    if (dSet.furikomi)
                                    {
                                        ok = true;
                                    }
                                    break;
                                case 5://Std.入金区分(引落手数料)
                                    if (dSet.hikiotoshi)
                                    {
                                        ok = true;
                                    }
                                    break;
                                default:
                                    if (dSet.hoka)
                                    {
                                        ok = true;
                                    }
                                    break;
                            }
                            if (ok)
                            {
                                // The customer's short name is looked up for each kept row. The
                                // refid comes straight from the detail row.
                                lst.Add(SetTerminalMonitorDType(v6.intValue(row["refid"]), date1, tkscode, db.Tks.GetShortName(tkscode), paymentClassCode, paymentClassName, nyukinKingaku, memo, deviceid, devicename));
                            }
                            // Application.DoEvents processes pending window messages between rows,
                            // so the UI stays responsive during a long run.
                            Application.DoEvents();
                            // pcancel is called without a null check, so callers must supply it.
                            // On cancel the loop breaks and the rows gathered so far are still
                            // returned.
                            if (pcancel()) break;
                        }
                    }
                }
            }

            return lst;
        }
    }
}

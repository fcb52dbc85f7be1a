/*
 * Builds the lists behind the payment monitoring screens from MySQL customer and payment records.
 * Each public lookup hands its filter to db.MySql.Execute together with a worker method of the
 * callback shape. The worker gets a connection and cancel and progress delegates, runs one
 * parameterised SELECT, reports the row count to pinit, calls pupdate per row, pumps the UI with
 * Application.DoEvents and stops early when pcancel returns true. PaymentList2_2 groups customers
 * that have an unpaid balance by payment class, and optionally by course, attaching balance and
 * payment lines to each group. Monitor and MonitorSearch return payment rows filtered by date,
 * customer, payment class or payment method.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;
using static telmerel._008_Calc;
using _400_MySql;
using _900VB6LIKEMODULES;
using System.Windows.Forms;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        #region ここからはPBO専用

        /// <summary>
        /// Worker callback: obj must expose a dSet property holding a PAYMENTMONITORWHERE, and the
        /// result is a List&lt;PaymentListDType&gt; returned as object.
        /// </summary>
        public object PaymentList2_2(dynamic obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
        {
            List<PaymentListDType> dataSource = new List<PaymentListDType>();

            PAYMENTMONITORWHERE dSet = obj.dSet;//条件データ
            // The bill list is read once here and passed to every per-customer balance and course
            // lookup below, so it is not reloaded for each row.
            List<DBBILLINDEX> billdb = db.Calc.BillDbList(con);//請求書原本
            string str = "";
            // Only the customer code filters the SQL here; the date range and the payment method
            // and course checks are applied per customer inside the loop.
            if (dSet.tksCode.Length > 0) str = v6.sqlAND(str) + "Code=@tksCode";//得意先で絞り込み
            if (str.Length > 0) str = " WHERE " + str;

            using (DataTable tbl = new DataTable())
            {
                // The table name is concatenated into the SQL, while the customer code value is
                // bound through the @tksCode parameter added just below.
                using (MySqlDataAdapter adp = new MySqlDataAdapter("SELECT * FROM " + db.Tks.TABLE + str + " ORDER BY id", con))
                {
                    if (dSet.tksCode.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@tksCode", dSet.tksCode);
                    adp.Fill(tbl);
                    if (tbl.Rows.Count > 0)
                    {
                        // pinit receives the customer count so the progress total matches the
                        // number of pupdate calls in the loop.
                        if (pinit != null) pinit(tbl.Rows.Count);
                        foreach (DataRow r in tbl.Rows)
                        {
                            if (pupdate != null) pupdate();
                            string code = v6.srTrim(r["Code"]);//得意先コードを取得する
                            // An empty start date becomes the lowest date-shaped string and an
                            // empty end date the highest, so an unset bound does not limit the
                            // range.
                            string date1 = dSet.date1; if (date1.Length == 0) date1 = "0000/00/00";//月締基準日
                            string date2 = dSet.date2; if (date2.Length == 0) date2 = "9999/99/99";//月締基準日
                            // An empty closing date means the customer has nothing to list and is
                            // skipped entirely.
                            string seikyuDate = db.Calc.seikyu_getLastDate(code, date1, billdb, con);//締日
                            if (seikyuDate.Length > 0)
                            {
                                decimal seikyugaku = db.Calc.seikyu_getSeikyugaku_x(code, seikyuDate, billdb, null, con);//売掛金残高
                                // Only exactly zero is dropped, so a negative balance such as an
                                // overpayment is still listed.
                                if (seikyugaku != 0)//売掛金残高がゼロの場合はこれまでのリストとして扱うため除外する
                                {
                                    bool flag = false;
                                    string payClassCode = v6.srTrim(r["PaymentCode"]);//入金区分コードを取得する
                                    // Values 1 to 5 each map to one method checkbox in dSet, and
                                    // any other value falls to the hoka checkbox.
                                    int bankSetting = v6.intValue(db.PaymentClass.GetBankSetting(payClassCode));//入金区分決済手段を取得する
                                    //入金決済手段が選択されているかどうか
                                    switch (bankSetting)
                                    {
                                        case 1: if (dSet.syukin) flag = true; break;
                                        case 2: if (dSet.futo) flag = true; break;
                                        case 3: if (dSet.jisan) flag = true; break;
                                        case 4: if (dSet.furikomi) flag = true; break;
                                        case 5: if (dSet.hikiotoshi) flag = true; break;
                                        default: if (dSet.hoka) flag = true; break;
                                    }
                                    if (flag)
                                    {
                                        // Each course bound is optional and inclusive: with
                                        // hCourse1 "3" and hCourse2 "5", a customer on course "4"
                                        // or "5" stays, while "2" or "6" clears flag.
                                        if (dSet.hCourse1.Length > 0 || dSet.hCourse2.Length > 0)
                                        {
                                            string hCourse = db.Tks.GetHaitatsuCourse(code, seikyuDate, _020_db_Tks.HMODE.UNCHECK, billdb, con);
                                            if (dSet.hCourse1.Length > 0) if (v6.intValue(hCourse) < v6.intValue(dSet.hCourse1)) flag = false;
                                            if (dSet.hCourse2.Length > 0) if (v6.intValue(hCourse) > v6.intValue(dSet.hCourse2)) flag = false;
                                        }
                                        //１回目と２回目のこうす設定の範囲内かどうかを確かめる
                                        if (dSet.sCourse1.Length > 0 || dSet.sCourse2.Length > 0)
                                        {
                                            string sCourse = db.Tks.GetSyukinCourse(code, seikyuDate, _020_db_Tks.HMODE.UNCHECK, billdb, con);
                                            if (dSet.sCourse1.Length > 0) if (v6.intValue(sCourse) < v6.intValue(dSet.sCourse1)) flag = false;
                                            if (dSet.sCourse2.Length > 0) if (v6.intValue(sCourse) > v6.intValue(dSet.sCourse2)) flag = false;
                                        }
                                        //チェック内容に一致した得意先かどうか
                                        if (flag)
                                        {
                                            _020_db_Tks.HMODE hMode = _020_db_Tks.HMODE.UNCHECK;//配達コース情報はすべて含める
                                            int replaceSeq = -1;//合算先の行
                                            //集計基準が「配達コース単位」の場合は入金区分と配達コースが同じ場合は同じ行に合算する
                                            //集計基準が「集金コース単位」の場合は入金区分と集金コースが同じ場合は同じ行に合算する
                                            //集計基準が「入金区分単位」の場合は入金区分が同じ場合は同じ行に合算する
                                            for (int ix = 0; ix < dataSource.Count; ix++)
                                            {
                                                // The scan keeps the index of the last matching
                                                // group. New groups are only added when nothing
                                                // matches, so for a fixed sort value each key
                                                // appears once and at most one index matches.
                                                switch (dSet.sort)
                                                {
                                                    case 2://集計基準が「配達コース単位」の場合
                                                        // The course is looked up again for every group
                                                        // compared, with the same arguments each time, and
                                                        // is matched against the course stored on that
                                                        // group.
                                                        if (payClassCode.Equals(dataSource[ix].paymentClassCode) && db.Tks.GetHaitatsuCourse(code, seikyuDate, hMode, billdb, con).Equals(dataSource[ix].hCourse))
                                                            replaceSeq = ix;
                                                        break;
                                                    case 3://集計基準が「集金コース単位」の場合
                                                        if(payClassCode.Equals(dataSource[ix].paymentClassCode) && db.Tks.GetSyukinCourse(code, seikyuDate, hMode, billdb, con).Equals(dataSource[ix].sCourse))
                                                            replaceSeq = ix;
                                                        break; 
                                                    // Any sort value other than 2 or 3 groups by payment
                                                    // class alone.
                                                    default://集計基準が「入金区分単位」の場合
                                                        if(payClassCode.Equals(dataSource[ix].paymentClassCode))
                                                            replaceSeq = ix;
                                                        break;
                                                }
                                            }
                                            //見つからない場合は新規に登録
                                            if (replaceSeq == -1)
                                            {
                                                string hCourse = db.Tks.GetHaitatsuCourse(code, seikyuDate, hMode, billdb, con);
                                                // Sort keys are built by joining the course key and
                                                // the payment class key from v6.getINDEXKETA.
                                                string hCourseIndex = v6.getINDEXKETA(hCourse) + v6.getINDEXKETA(payClassCode);
                                                string sCourse = db.Tks.GetSyukinCourse(code, seikyuDate, hMode, billdb, con);
                                                string sCourseIndex = v6.getINDEXKETA(sCourse) + v6.getINDEXKETA(payClassCode);
                                                // The array holds the payment class key in its first
                                                // and last slots, with the delivery course key and
                                                // the collection course key between them.
                                                string[] sAry = {v6.getINDEXKETA(payClassCode),hCourseIndex, sCourseIndex, v6.getINDEXKETA(payClassCode)//ソート用の配列をセットする
                                                };
                                                // A new group starts with empty balance and payment
                                                // lists; they are filled after the match is known,
                                                // so new and existing groups take the same path.
                                                dataSource.Add(SetPaymentListDType(0, code, v6.srTrim(r["ShortName"]), payClassCode, db.PaymentClass.GetName(payClassCode), hCourse, hCourseIndex, sCourse, sCourseIndex, new List<PaymentListDSubStype>(), new List<PaymentListDSubNtype>(), sAry));
                                                // Points replaceSeq at the group just added so the
                                                // appends below target it.
                                                replaceSeq = dataSource.Count - 1;
                                            }
                                            //売掛金ののこりをセットする
                                            List<PaymentListDSubStype> ssub = new List<PaymentListDSubStype>();
                                            // Each customer adds exactly one balance line, holding
                                            // its code, closing date and balance, to the group it
                                            // joins.
                                            ssub.Add(SetPaymentListDSubSType(code, seikyuDate, seikyugaku));//売掛金残
                                            //入金ファイルから入金額を取得してプロパティにセットする
                                            List<PaymentListDSubNtype> nsub = new List<PaymentListDSubNtype>();
                                            // dateMax is overwritten by each payment row, so after
                                            // the loop it holds the date of the last payment read,
                                            // or this upper bound if there were none.
                                            string dateMax = "9999/99/99";//月締基準日　（最終行）
                                            try
                                            {
                                                using (DataTable tbl2 = new DataTable())
                                                {
                                                    // Payments are fetched per customer within the same
                                                    // date bounds used for the closing date, and Date,id
                                                    // ordering keeps nsub chronological.
                                                    using (MySqlDataAdapter adp2 = new MySqlDataAdapter("SELECT * FROM " + TABLE2 + " WHERE TksCode=@tksCode AND Date>=@date1 AND Date<=@date2 ORDER BY Date,id", con))
                                                    {
                                                        adp2.SelectCommand.Parameters.AddWithValue("@tksCode", code);
                                                        adp2.SelectCommand.Parameters.AddWithValue("@date1", date1);
                                                        adp2.SelectCommand.Parameters.AddWithValue("@date2", date2);
                                                        adp2.Fill(tbl2);
                                                        if (tbl2.Rows.Count > 0)
                                                        {
                                                            foreach (DataRow r2 in tbl2.Rows)
                                                            {
                                                                dateMax = v6.srTrim(r2["Date"]);
                                                                // Each payment row becomes a line of date, amount
                                                                // parsed to decimal, and memo.
                                                                nsub.Add(SetPaymetListDSubNType(dateMax, v6.decimalValue(v6.srTrim(r2["Kingaku"])), v6.srTrim(r2["Memo"])));
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                            catch (Exception) { throw; }
                                            //最後に集計行に売掛金行と入金行を追加する
                                            dataSource[replaceSeq].ssub.AddRange(ssub);
                                            // Appending rather than replacing lets a group gather
                                            // the balance and payment lines of every customer
                                            // merged into it.
                                            dataSource[replaceSeq].nsub.AddRange(nsub);
                                        }
                                    }
                                }
                            }
                            
                            // DoEvents keeps the window responsive during the long loop; a true
                            // result from pcancel stops it, and the groups built so far are
                            // returned.
                            Application.DoEvents();
                            if (pcancel()) break;
                        }
                    }
                }
            }
            
            
            
            
            // On cancel this holds only the customers processed before the break.
            return dataSource;
        }
        #endregion
        #region 入金データ(25)
        /// <summary>
        /// Packs one payment row's values into a MONITORDType for the monitor list.
        /// </summary>
        public MONITORDType SetMonitorDType(int refid, string date, string tksCode, string tksName, string paymentClassCode, string paymentClassName, decimal nyukinKingaku, string memo) { return new MONITORDType() { refid = refid, date = date, tksCode = tksCode, tksName = tksName, paymentClassCode = paymentClassCode, paymentClassName = paymentClassName, nyukinKingaku = nyukinKingaku, memo = memo }; }
        /// <summary>
        /// Runs the Monitor worker through db.MySql.Execute with a progress caption. An empty list
        /// comes back unless the status is OK and a non-null object is returned.
        /// </summary>
        public List<MONITORDType> Monitor(PAYMENTMONITORWHERE dSet, IWin32Window f)
        {
            List<MONITORDType> dataSource = new List<MONITORDType>();
            // The method group Monitor binds to the five-parameter worker overload, since that is
            // the one matching the callback delegate.
            var result = db.MySql.Execute("取得中･･･", new { dSet = dSet }, Monitor, f);
            if (result.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic z = result.Obj;
                // The dynamic assignment converts the returned object to List<MONITORDType> at
                // runtime, and fails there if it holds another type.
                if (z != null) dataSource = z;
            }
            return dataSource;
        }
        /// <summary>
        /// Worker for the payment monitor: date and customer filters run in SQL, and the payment
        /// method checkboxes are applied to each row in memory.
        /// </summary>
        public object Monitor(dynamic obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
        {
            List<MONITORDType> dataSource = new List<MONITORDType>();
            PAYMENTMONITORWHERE dSet = obj.dSet;//条件データ
            string str = "";
            // Each condition is added only when its field is non-empty; with only tksCode set the
            // clause becomes " WHERE TksCode=@tksCode", and with none set every payment row is
            // read.
            if (dSet.date1.Length > 0) str = v6.sqlAND(str) + "Date>=@date1";
            if (dSet.date2.Length > 0) str = v6.sqlAND(str) + "Date<=@date2";
            if (dSet.tksCode.Length > 0) str = v6.sqlAND(str) + "TksCode=@tksCode";
            if (str.Length > 0) str = " WHERE " + str;
            using (DataTable tbl = new DataTable())
            {
                using (MySqlDataAdapter adp = new MySqlDataAdapter("SELECT * FROM " + TABLE2 + str + " ORDER BY Date,id", con))
                {
                    // Parameters are added under the same conditions as the WHERE parts, so every
                    // placeholder in the SQL has a value.
                    if (dSet.date1.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@date1", dSet.date1);
                    if (dSet.date2.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@date2", dSet.date2);
                    if (dSet.tksCode.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@tksCode", dSet.tksCode);
                    adp.Fill(tbl);
                    if (tbl.Rows.Count > 0)
                    {
                        if (pinit != null) pinit(tbl.Rows.Count);
                        foreach (DataRow r in tbl.Rows)
                        {
                            if (pupdate != null) pupdate();
                            bool flag = false;//該当メニューならばtrueになる
                            //入金関連データの取OR得をする
                            string tksCode = v6.srTrim(r["TksCode"]);//得意先コードの取得
                            string date = v6.srTrim(r["Date"]);//入金日付
                            string payClassCode = v6.srTrim(r["PaymentClassCode"]);//支払区分
                            // The payment class name is looked up once per row, before the method
                            // filter, so rows later dropped are also looked up.
                            string payClassName = db.PaymentClass.GetName(payClassCode);//支払区分
                            decimal nyukinKingaku = v6.decimalValue(v6.srTrim(r["Kingaku"]));//入金額
                            string memo = v6.srTrim(r["Memo"]);//メモ
                            //入金決済手段が選択されているかどうか
                            int bankSetting = v6.intValue(db.PaymentClass.GetBankSetting(payClassCode));//入金区分決済手段を取得する
                            // The same method-to-checkbox mapping as in PaymentList2_2: codes 1 to
                            // 5 use their own flag, and every other code depends on hoka.
                            switch (bankSetting)
                            {
                                case 1: if (dSet.syukin) flag = true; break;
                                case 2: if (dSet.futo) flag = true; break;
                                case 3: if (dSet.jisan) flag = true; break;
                                case 4: if (dSet.furikomi) flag = true; break;
                                case 5: if (dSet.hikiotoshi) flag = true; break;
                                default: if (dSet.hoka) flag = true; break;
                            }
                            // A row is kept only when the checkbox for its payment method is on;
                            // refid comes from the row, and the customer short name comes from a
                            // separate lookup.
                            if (flag) dataSource.Add(SetMonitorDType(v6.intValue(r["refid"]), date, tksCode, db.Tks.GetShortName(tksCode), payClassCode, payClassName, nyukinKingaku, memo));//該当メニューで見つかった場合は検索対象に加える
                            Application.DoEvents();
                            // Cancelling returns the rows matched before the break.
                            if (pcancel()) break;
                        }
                    }
                }
            }
            return dataSource;
        }
        #endregion



        #region 入金データ内訳　※請求書内訳ファイル用
        /// <summary>
        /// The anonymous object's property names become obj.tks, obj.date1, obj.date2 and
        /// obj.paymentcode inside MonitorSearch.
        /// </summary>
        public List<DATASUB> Monitor(string tks, string date1, string date2, string paymentcode, IWin32Window f)
        {
            List<DATASUB> dataSource = new List<DATASUB>();
            var result = db.MySql.Execute("取得中･･･", new { tks, date1, date2, paymentcode }, MonitorSearch, f);
            if (result.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic z = result.Obj;
                if (z != null) dataSource = z;
            }
            return dataSource;
        }
        /// <summary>
        /// All four filters are optional strings that must be non-null, since each one's Length is
        /// read; empty strings select the whole payment table in Date,id order.
        /// </summary>
        public object MonitorSearch(dynamic obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
        {
            List<DATASUB> dataSource = new List<DATASUB>();
            string tks = obj.tks;
            string date1 = obj.date1;
            string date2 = obj.date2;
            string paymentcode = obj.paymentcode;
            string str = "";
            if (tks.Length > 0) str = v6.sqlAND(str) + "TksCode=@tksCode";
            if (date1.Length > 0) str = v6.sqlAND(str) + "Date>=@date1";
            if (date2.Length > 0) str = v6.sqlAND(str) + "Date<=@date2";
            // The payment class filter matches the code exactly, unlike Monitor, which filters by
            // the class's payment method.
            if (paymentcode.Length > 0) str = v6.sqlAND(str) + "PaymentClassCode=@paymentcode";
            if(str.Length>0) str = " WHERE " + str;
            
            using (DataTable tbl = new DataTable())
            {
                using (MySqlDataAdapter adp = new MySqlDataAdapter("SELECT * FROM " + TABLE2 + str + " ORDER BY Date,id", con))
                {
                    if (tks.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@tksCode", tks);
                    if (date1.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@date1", date1);
                    if (date2.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@date2", date2);
                    if (paymentcode.Length > 0) adp.SelectCommand.Parameters.AddWithValue("@paymentcode", paymentcode);
                    adp.Fill(tbl);
                    if (tbl.Rows.Count > 0)
                    {
                        if (pinit != null) pinit(tbl.Rows.Count);
                        foreach (DataRow r in tbl.Rows)
                        {
                            if (pupdate != null) pupdate();

                            // Every fetched row is converted by SetSub with no further filtering.
                            dataSource.Add(SetSub(r));

                            Application.DoEvents();
                            // On cancel the rows already converted are returned.
                            if (pcancel()) break;
                        }
                    }
                }
            }
            return dataSource;
        }
        #endregion
        #region Sub
        public List<DATASUB> GetSubList(MySqlConnection con)
        {
            // Passes empty strings for the customer and both dates to the four-argument overload.
            return GetSubList("", "", "", con);
        }
        public List<DATASUB> GetSubList(string startDate, string endDate, MySqlConnection con)
        {
            // Passes an empty customer code, leaving only the date range to the four-argument
            // overload.
            return GetSubList("", startDate, endDate, con);
        }
        #endregion

    }
}

/*
 * Builds a list of payment rows read from TABLE2 through the given MySQL connection, narrowed by
 * optional date and TksCode filters in SQL and then by further checks per row. A row is kept only
 * if its Date is later than the last billing date for its TksCode, it has no sale index, and it
 * passes the active course, bank-setting and oroshi filters. The bill index list is loaded once
 * and reused for every per-row lookup. Any exception stops the work silently, and whatever was
 * collected is returned.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.Remoting;
 using System.Data;
namespace telmerel
{
    public partial class _020_db_Payment
    {
        /// <summary>
        /// The dynamic obj must expose string members date1, date2, sTks1, hCourse1, hCourse2,
        /// sCourse1 and sCourse2, plus hikiotoshimode and oroshimode. An empty string disables that
        /// filter. The result is a List&lt;CANCELDType&gt; returned as object.
        /// </summary>
        public object GetCancelList(dynamic obj, MySql.Data.MySqlClient.MySqlConnection con)
        {
            // Loaded once before the row loop because seikyu_getLastDate and both course lookups
            // need it for every row.
            List<_008_Calc.DBBILLINDEX> idx = db.Calc.BillDbList(con);
            var result = new List<CANCELDType>();
            string where;

            // If obj lacks a member or a string is null, the exception is caught here, and the
            // list holds only the rows added before the failure.
            try
            {


                using (var d_1 = new DataTable())
                {
                    where = "";
                    // Each non-empty filter adds one condition, joined through v6.sqlAND, so any
                    // mix of the three filters gives a valid clause.
                    if (obj.date1.Length > 0)
                    {
                        where = v6.sqlAND(where) + "Date>=@date1";
                    }

                    if (obj.date2.Length > 0)
                    {
                        where = v6.sqlAND(where) + "Date<=@date2";
                    }

                    if (obj.sTks1.Length > 0)
                    {
                        where = v6.sqlAND(where) + "TksCode=@sTks1";
                    }

                    // The WHERE keyword is added only when at least one condition exists, so with
                    // no filters every row of TABLE2 is read.
                    if (where.Length > 0)
                    {
                        where = " WHERE " + where;
                    }

                    // Only the table name and the fixed clause text are concatenated, and the
                    // filter values are bound as parameters. Ordering by Date then id makes the
                    // output order stable.
                    using (var da_1 = new MySql.Data.MySqlClient.MySqlDataAdapter("SELECT * FROM " + TABLE2 + where + " ORDER BY Date,id", con))
                    {
                        // Each parameter is added under the same condition as its clause, so every
                        // placeholder in the SQL gets exactly one value.
                        if (obj.date1.Length > 0)
                        {
                            da_1.SelectCommand.Parameters.AddWithValue("@date1", obj.date1);
                        }

                        if (obj.date2.Length > 0)
                        {
                            da_1.SelectCommand.Parameters.AddWithValue("@date2", obj.date2);
                        }

                        if (obj.sTks1.Length > 0)
                        {
                            da_1.SelectCommand.Parameters.AddWithValue("@sTks1", obj.sTks1);
                        }

                        da_1.Fill(d_1);
                        if (d_1.Rows.Count > 0)
                        {
                            foreach (DataRow dr1 in d_1.Rows)
                            {
                                DATASUB ds = SetSub((dr1));
                                string tksCode = ds.TksCode;
                                string DATE1 = ds.Date;

                                // This is a string comparison, so it is correct only when both
                                // values share a format that sorts in date order. A row dated on
                                // the last billing date itself compares as 0 and is skipped.
                                if (db.Calc.seikyu_getLastDate(tksCode, idx, con).CompareTo(DATE1) < 0)
                                {
                                    string paymentClass = ds.PaymentClassCode;
                                    bool flOroshi = db.Tks.Oroshi(tksCode);
                                    int saleIndex = db.Payment.GetSaleIndex(ds.refid);

                                    // bankflag
                                    int bankflag = v6.intValue(db.PaymentClass.GetBankSetting(paymentClass));

                                    // The flag starts true and each later check can only clear it,
                                    // so a row is added only if every active filter passes.
                                    var flg1 = true;
                                    if (saleIndex >= 0)
                                    {
                                        flg1 = false;
                                    }

                                    // 配達コースの確認 
                                    if ((obj.hCourse1.Length > 0) || (obj.hCourse2.Length > 0))
                                    {
                                        string haitatsuCourse = db.Tks.GetHaitatsuCourse(tksCode, "", _020_db_Tks.HMODE.UNCHECK, idx, con); // 配達コースリストを文字列で取得

                                        if (obj.hCourse1.Length > 0)
                                        {
                                            // The bounds are inclusive: with hCourse1 "3" and
                                            // hCourse2 "7", a course of 3 through 7 passes, and 8
                                            // fails.
                                            if (v6.intValue(haitatsuCourse) < v6.intValue(obj.hCourse1))
                                            {
                                                flg1 = false;
                                            }
                                        }

                                        if (obj.hCourse2.Length > 0)
                                        {
                                            if (v6.intValue(haitatsuCourse) > v6.intValue(obj.hCourse2))
                                            {
                                                flg1 = false;
                                            }
                                        }
                                    }

                                    // 集金コースの確認 
                                    if ((obj.sCourse1.Length > 0) || (obj.sCourse2.Length > 0))
                                    {
                                        string syukinCourse = db.Tks.GetSyukinCourse(tksCode, "", _020_db_Tks.HMODE.UNCHECK, idx, con); // 集金コースリストを文字列で取得

                                        if (obj.sCourse1.Length > 0)
                                        {
                                            // This uses the same inclusive range logic as the
                                            // delivery course check, applied to sCourse1 and
                                            // sCourse2.
                                            if (v6.intValue(syukinCourse) < v6.intValue(obj.sCourse1))
                                            {
                                                flg1 = false;
                                            }
                                        }

                                        if (obj.sCourse2.Length > 0)
                                        {
                                            if (v6.intValue(syukinCourse) > v6.intValue(obj.sCourse2))
                                            {
                                                flg1 = false;
                                            }
                                        }
                                    }

                                    // Mode 2 keeps only rows whose bank setting is 5, and mode 3
                                    // drops them. Any other mode applies no bank filter.
                                    switch (obj.hikiotoshimode)
                                    {
                                        case 2:
                                            if (bankflag != 5)
                                            {
                                                flg1 = false;
                                            }
                                            break;
                                        case 3:
                                            if (bankflag == 5)
                                            {
                                                flg1 = false;
                                            }
                                            break;
                                    }

                                    // Mode 2 drops rows flagged by db.Tks.Oroshi, and mode 3 keeps
                                    // only those rows. Other values apply no filter.
                                    switch (obj.oroshimode)
                                    {
                                        case 2:
                                            if (flOroshi)
                                            {
                                                flg1 = false;
                                            }
                                            break;
                                        case 3:
                                            if (!flOroshi)
                                            {
                                                flg1 = false;
                                            }
                                            break;
                                    }

                                    if (flg1)
                                    {
                                        // flOroshi is passed as a flag and also as the "(卸)"
                                        // label. The amount is converted with v6.decimalValue.
                                        result.Add(SetCancelDType(ds.id, ds.refid, DATE1, tksCode, db.Tks.GetShortName(tksCode), flOroshi, (flOroshi != false ? "(卸)" : ""), paymentClass, db.PaymentClass.GetName(paymentClass), v6.decimalValue(ds.Kingaku)));
                                    }
                                }

                                // This pumps the Windows message queue once per row, so the UI
                                // keeps processing events during a long scan.
                                Application.DoEvents();
                            }
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }

            // The list is returned even when an exception occurred, so an empty or partial list
            // does not mean the query matched nothing.
            return result;

        }
    }
}

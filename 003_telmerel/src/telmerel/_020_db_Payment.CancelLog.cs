/*
 * Removes cancellation rows, empties the log table and starts a log check, each by handing a
 * worker method to db.MySql.Execute together with a status message and the owner window. The
 * public method packs its arguments into an anonymous object, the worker reads them back through
 * dynamic, and the worker's return value reaches the caller through rec.Obj only when the status
 * is OK. GetIndex is a separate lookup of an id by code in an in-memory list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;
using System.Windows.Forms;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        //キャンセル削除
        public int CancelRemove(List<CANCELDType> list, IWin32Window f)
        {
            // Stays 0 when Execute does not report OK or the worker returns null, so callers
            // cannot tell a failure from zero rows.
            int rtn = 0;

            var rec = db.MySql.Execute("取消中･･･", new { list = list }, CancelRemoveSub, f);
            if (rec.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                Object obj = rec.Obj;
                if (obj != null)
                {
                    rtn = (int)obj;
                }
            }

            return rtn;
        }

        /// <summary>
        /// Worker for CancelRemove; pinit and pupdate are optional progress hooks.
        /// </summary>
        public Object CancelRemoveSub(Object obj, _400_MySql.MySql.ProcCancel pcancel, _400_MySql.MySql.ProcPbInit pinit, _400_MySql.MySql.ProcPbUpdate pupdate, MySqlConnection con)
        {
            int cnt = 0;
            var list = (List<CANCELDType>)((dynamic)obj).list;

            if (pinit != null)
            {
                // Sizes the progress display to the list before any row is touched.
                pinit(list.Count);
            }

            foreach (var x in list)
            {
                if (pupdate != null)
                {
                    pupdate();
                }
                // Collects a follow-up delete for the parent row; it stays empty when other
                // children remain.
                string sql = "";
                string sql1 = "DELETE FROM " + TABLE2 + " WHERE id=" + x.id.ToString();
                using (MySqlCommand cmd = new MySqlCommand(sql1, con))
                {
                    using (var tran = con.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                        try
                        {
                            tran.Commit();
                            // Runs after the child delete is committed, so the deleted row is no
                            // longer counted among rows sharing this refid.
                            string sql4 = "SELECT * FROM " + TABLE2 + " WHERE refid=" + x.refid.ToString();
                            using (MySqlCommand cmd2 = new MySqlCommand(sql4, con))
                            {
                                using (MySqlDataReader reader2 = cmd2.ExecuteReader())
                                {
                                    // No remaining child for this refid means the TABLE1 row with
                                    // id equal to refid is deleted as well.
                                    if (!reader2.Read())
                                    {
                                        sql  += "DELETE FROM "+ TABLE1 + " WHERE id=" + x.refid.ToString() + ";";
                                    }
                                    reader2.Close();
                                }
                            }
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                        }
                    }
                }
                // The parent delete runs outside the transaction, after it has been disposed.
                if (sql.Length > 0)
                {
                    db.MySql.ExecuteNonQuery(sql, con);
                }
                // Counts every item reached, including one whose parent row was kept.
                cnt++;
                // Lets the window process messages, such as a cancel click, between items.
                Application.DoEvents();
                // Checked after the item is done, so with three items and a cancel after the
                // first, 1 is returned.
                if (pcancel())
                {
                    break;
                }
            }

            return cnt;
        }

        /// <summary>
        /// Returns the id of the first entry whose Code equals code, or 0 for a null or empty list
        /// or no match; a real id of 0 looks the same as not found.
        /// </summary>
        public int GetIndex(string code, List<DATA> list)
        {
            int rtn = 0;
            if (list != null && list.Count > 0)
            {
                var data = list.FirstOrDefault(x => x.Code.Equals(code));
                if (data != null)
                {
                    rtn = data.id;
                }
            }
            return rtn;
        }

        //ログ全削除
        public bool Log_Delete(IWin32Window f)
        {
            // True only when Execute reports OK and the worker returned true.
            bool rtn = false;

            // Passes null because the worker needs no parameters.
            var rec = db.MySql.Execute("削除中･･･", null, Log_DeleteSub, f);
            if (rec.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                Object obj = rec.Obj;
                if (obj != null)
                {
                    rtn = (bool)obj;
                }
            }

            return rtn;
        }

        //ログ全削除
        public Object Log_DeleteSub(Object obj, MySqlConnection con)
        {
            bool rtn = false;

            // The outer catch turns any failure, including one from ExecuteNonQuery outside the
            // inner try, into a false result.
            try
            {
                string sql1 = "TRUNCATE TABLE " + TABLELOG + ";";
                using (MySqlCommand cmd = new MySqlCommand(sql1, con))
                {
                    using (var tran = con.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                        try
                        {
                            tran.Commit();
                            // Set only after a successful commit.
                            rtn = true;
                        }
                        catch (Exception)
                        {
                            tran.Rollback();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return rtn;
        }

        //ログチェック
        public bool LogCheck(string date1, string date2, string flag, string course1, string course2, string tks1, string tks2, IWin32Window f)
        {
            bool rtn = false;

            // The seven filter strings travel to LogCheckSub as one anonymous object, under the
            // same names.
            var rec = db.MySql.Execute("チェック中･･･", new
            {
                date1 = date1,
                date2 = date2,
                flag = flag,
                course1 = course1,
                course2 = course2,
                tks1 = tks1,
                tks2 = tks2

            }, LogCheckSub, f);
            if (rec.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                Object obj = rec.Obj;
                if (obj != null)
                {
                    rtn = (bool)obj;
                }
            }

            // False when Execute does not report OK or no result comes back.
            return rtn;
        }
    }
}

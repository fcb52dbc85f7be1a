using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Collections.Generic;
using _400_MySql;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        public _020_db_Payment.DATA Add(_020_db_Payment.DATA d, IWin32Window f)
        {
            _020_db_Payment.DATA ret = (_020_db_Payment.DATA)d;
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("登録中･･･", new { d }, AddSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (r.Obj != null)
                {
                    ret = r.Obj;
                }
            }
            return ret;
        }
        public object AddSub(object obj, MySqlConnection con)
        {
            _020_db_Payment.DATA d = ((dynamic)obj).d;
            int id = Add(d, con);
            return GetSub(new { id }, con);
        }
        public int Add(_020_db_Payment.DATA d, MySqlConnection con)
        {
            int ret = -1;

            try
            {
                string str = AddQuery(d);

                using (MySqlCommand cmdsel = new MySqlCommand(str, con))
                {
                    using (MySqlTransaction tsql = con.BeginTransaction())
                    {
                        cmdsel.Transaction = tsql;
                        cmdsel.ExecuteNonQuery();
                        try
                        {
                            PutSub((int)cmdsel.LastInsertedId, d, con);
                            tsql.Commit();

                            ret = (int)cmdsel.LastInsertedId;

                            string str2 = "UPDATE " + this.TABLE1 + " SET TKSINDEX='" + this.v6.sqlDD(this.v6.getINDEXKETA(d.TksCode) + d.Date + this.v6.getINDEXKETA(ret)) + "' WHERE id=" + ret.ToString();
                            try
                            {
                                using (MySqlCommand cmdsel2 = new MySqlCommand(str2, con))
                                {
                                    using (MySqlTransaction tsql2 = con.BeginTransaction())
                                    {
                                        cmdsel2.Transaction = tsql2;
                                        cmdsel2.ExecuteNonQuery();
                                        try
                                        {
                                            tsql2.Commit();
                                        }
                                        catch (Exception ex2)
                                        {
                                            tsql2.Rollback();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex2)
                            {
                            }
                        }
                        catch (Exception ex2)
                        {
                            tsql.Rollback();
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
            }

            return ret;
        }
        public string AddQuery(_020_db_Payment.DATA d)
        {
            return "INSERT INTO " + this.TABLE1 + " (id,Code,Date,TksCode,StaffCode,BankICode,BankIType,BankCode,BankName,BankShitenName,BankType,BankNum,BankMeigi,BankTksCode,Memo,saleid,CODEINDEX,TKSINDEX,ADDCL,ADDTIME,EDITCL,EDITTIME,deviceid,devicessid) VALUES (" + d.id.ToString() + ",'" + this.v6.sqlDD(d.Code) + "','" + this.v6.sqlDD(d.Date) + "','" + this.v6.sqlDD(d.TksCode) + "','" + this.v6.sqlDD(d.StaffCode) + "','" + this.v6.sqlDD(d.BankICode) + "','" + this.v6.sqlDD(d.BankIType) + "','" + this.v6.sqlDD(d.BankCode) + "','" + this.v6.sqlDD(d.BankName) + "','" + this.v6.sqlDD(d.BankShitenName) + "','" + this.v6.sqlDD(d.BankType) + "','" + this.v6.sqlDD(d.BankNum) + "','" + this.v6.sqlDD(d.BankMeigi) + "','" + this.v6.sqlDD(d.BankTksCode) + "','" + this.v6.sqlDD(d.Memo) + "'," + d.saleid.ToString() + ",'" + this.v6.sqlDD(this.v6.getINDEXKETA(d.Code)) + "','" + this.v6.sqlDD(this.v6.getINDEXKETA(d.TksCode) + d.Date + this.v6.getINDEXKETA(0)) + "','" + this.v6.sqlDD(d.ADDCL) + "','" + this.v6.sqlDD(d.ADDTIME) + "','" + this.v6.sqlDD(d.EDITCL) + "','" + this.v6.sqlDD(d.EDITTIME) + "'," + d.deviceid.ToString() + ",'" + this.v6.sqlDD(d.devicessid) + "');";
        }
        public bool Add(List<_020_db_Payment.DATA> d, IWin32Window f)
        {
            bool ret = false;
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("登録中･･･", new { d }, AddListSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (r.Obj != null)
                {
                    ret = r.Obj;
                }
            }
            return ret;
        }
        public object AddListSub(object obj, MySqlConnection con)
        {
            bool ret = true;
            List<_020_db_Payment.DATA> obj2 = ((dynamic)obj).d;
            foreach (_020_db_Payment.DATA d in obj2)
            {
                if (Add(d, con) < 0)
                {
                    ret = false;
                }
            }
            return ret;
        }
        public _020_db_Payment.DATA Init(string date, string tks, IWin32Window f)
        {
            _020_db_Payment.DATA ret = Init(date, tks);
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("準備中･･･", new { date, tks, db.ClientNo }, InitSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (r.Obj != null)
                {
                    ret = (_020_db_Payment.DATA)r.Obj;
                }
            }
            return ret;
        }
        public _020_db_Payment.DATA Put(_020_db_Payment.DATA d, IWin32Window f)
        {
            _020_db_Payment.DATA ret = null;
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("更新中･･･", new { d }, PutSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (r.Obj != null)
                {
                    ret = r.Obj;
                }
            }
            return ret;
        }
        public object PutSub(object obj, MySqlConnection con)
        {
            _020_db_Payment.DATA d = ((dynamic)obj).d;

            #region "テーブル1"
            string str = "UPDATE " + this.TABLE1 + " SET Code='" + this.v6.sqlDD(d.Code) + "',Date='" + this.v6.sqlDD(d.Date) + "',TksCode='" + this.v6.sqlDD(d.TksCode) + "',StaffCode='" + this.v6.sqlDD(d.StaffCode) + "',BankICode='" + this.v6.sqlDD(d.BankICode) + "',BankIType='" + this.v6.sqlDD(d.BankIType) + "',BankCode='" + this.v6.sqlDD(d.BankCode) + "',BankName='" + this.v6.sqlDD(d.BankName) + "',BankShitenName='" + this.v6.sqlDD(d.BankShitenName) + "',BankType='" + this.v6.sqlDD(d.BankType) + "',BankNum='" + this.v6.sqlDD(d.BankNum) + "',BankMeigi='" + this.v6.sqlDD(d.BankMeigi) + "',BankTksCode='" + this.v6.sqlDD(d.BankTksCode) + "',Memo='" + this.v6.sqlDD(d.Memo) + "',saleid=" + d.saleid.ToString() + ",CODEINDEX='" + this.v6.sqlDD(this.v6.getINDEXKETA(d.Code)) + "',TKSINDEX='" + this.v6.sqlDD(this.v6.getINDEXKETA(d.TksCode) + d.Date + this.v6.getINDEXKETA(d.id)) + "',EDITCL='" + this.v6.sqlDD(d.EDITCL) + "',EDITTIME='" + this.v6.sqlDD(d.EDITTIME) + "',deviceid=" + d.deviceid.ToString() + ",devicessid='" + this.v6.sqlDD(d.devicessid) + "'" + " WHERE id=" + d.id.ToString();
            try
            {
                using (MySqlCommand cmdsel = new MySqlCommand(str, con))
                {
                    using (MySqlTransaction tsql = con.BeginTransaction())
                    {
                        cmdsel.Transaction = tsql;
                        cmdsel.ExecuteNonQuery();
                        try
                        {
                            RemoveSub(d.id, con);
                            PutSub(d.id, d, con);
                            tsql.Commit();
                        }
                        catch (Exception ex2)
                        {
                            tsql.Rollback();
                            throw;
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
                throw;
            }
            #endregion

            return d;
        }
        public bool PutSaleId(int nyukinid,int uriid, MySqlConnection con)
        {
            bool ret = false;

            try
            {
                if (nyukinid > 0)
                {
                    string str = PutSaleIdQuery(nyukinid, uriid);

                    using (MySqlCommand cmdsel = new MySqlCommand(str, con))
                    {
                        using (MySqlTransaction tsql = con.BeginTransaction())
                        {
                            cmdsel.Transaction = tsql;

                            cmdsel.ExecuteNonQuery();

                            try
                            {
                                tsql.Commit();
                                ret = true;
                            }
                            catch (Exception ex2)
                            {
                                tsql.Rollback();
                            }
                        }
                    }
                }
            }
            catch (Exception ex2)
            {
            }

            return ret;
        }
        public string PutSaleIdQuery(int nyukinid, int uriid)
        {
            return "UPDATE " + this.TABLE1 + " SET saleid=" + uriid.ToString() + " WHERE id=" + nyukinid.ToString()+";";
        }
        private void PutSub(int id, _020_db_Payment.DATA d, MySqlConnection con)
        {
            string str = PutSubQuery(id, d);

            if (str.Length > 0)
            {
                using (MySqlCommand cmd = new MySqlCommand(str, con))
                {
                    cmd.ExecuteNonQuery();
                }
            }
        }
        public string PutSubQuery(int id, _020_db_Payment.DATA d)
        {
            string str = "";
            foreach (_020_db_Payment.DATASUB item in d.sub)
            {
                str += "INSERT INTO " + this.TABLE2 + " (id,refid,Code,Date,TksCode,StaffCode,BankICode,BankIType,BankCode,BankName,BankShitenName,BankType,BankNum,BankMeigi,BankTksCode,PaymentClassCode,Kingaku,Memo,CODEINDEX,TKSINDEX,deviceid,devicessid,EDITTIME) VALUES (0," + id.ToString() + ",'" + this.v6.sqlDD(d.Code) + "','" + this.v6.sqlDD(d.Date) + "','" + this.v6.sqlDD(d.TksCode) + "','" + this.v6.sqlDD(d.StaffCode) + "','" + this.v6.sqlDD(d.BankICode) + "','" + this.v6.sqlDD(d.BankIType) + "','" + this.v6.sqlDD(d.BankCode) + "','" + this.v6.sqlDD(d.BankName) + "','" + this.v6.sqlDD(d.BankShitenName) + "','" + this.v6.sqlDD(d.BankType) + "','" + this.v6.sqlDD(d.BankNum) + "','" + this.v6.sqlDD(d.BankMeigi) + "','" + this.v6.sqlDD(d.BankTksCode) + "','" + this.v6.sqlDD(item.PaymentClassCode) + "','" + this.v6.sqlDD(item.Kingaku) + "','" + this.v6.sqlDD(item.Memo) + "','" + this.v6.sqlDD(this.v6.getINDEXKETA(d.Code)) + "','" + this.v6.sqlDD(this.v6.getINDEXKETA(d.TksCode) + d.Date + this.v6.getINDEXKETA(id)) + "'," + d.deviceid.ToString() + ",'" + this.v6.sqlDD(d.devicessid) + "','" + this.v6.sqlDD(this.v6.timeNow()) + "');";
            }
            return str;
        }
    }
}

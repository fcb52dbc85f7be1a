using System;
using System.Collections.Generic;
using MySql.Data.MySqlClient;
using System.Windows.Forms;
using _400_MySql;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _020_db_Tks
    {
        public dynamic GetSub(object obj, MySqlConnection con)
        {
            _020_db_Tks.DATA d = null;

            try
            {
                using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM " + this.TABLE + " WHERE id=@id", con))
                {
                    cmd.Parameters.AddWithValue("@id", (object)((dynamic)obj).id);
                    using (MySqlDataReader r = cmd.ExecuteReader())
                    {
                        if (r.Read())
                        {
                            d = this.Set(r);
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return d;
        }

        public DATA Add(DATA d, IWin32Window f)
        {
            DATA d2 = d;

            var rc = this.db.MySql.Execute("登録中･･･", new { d }, this.AddSub, f);
            if (rc.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (rc.Obj != null)
                {
                    d2 = rc.Obj;
                    this.data.Add(d2);
                    this.updatestop = true;
                }
            }

            return d2;
        }

        public object AddSub(object obj, MySqlConnection con)
        {
            object id = this.Add((DATA)((dynamic)obj).d, con);
            return this.GetSub(new { id = id }, con);
        }

        public int Add(DATA d, MySqlConnection con)
        {
            int b = -1;

            try
            {
                using (MySqlCommand cmd = new MySqlCommand(this.AddQuery(d), con))
                {
                    using (MySqlTransaction tran = con.BeginTransaction())
                    {
                        cmd.Transaction = tran;
                        cmd.ExecuteNonQuery();
                        b = (int)cmd.LastInsertedId;

                        try
                        {
                            tran.Commit();
                        }
                        catch (Exception)
                        {
                            b = -1;
                            tran.Rollback();
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }

            return b;
        }


        public DATA Init(IWin32Window f)
        {
            DATA d = this.Init();

            var rc = this.db.MySql.Execute("準備中･･･", new { ClientNo = this.db.ClientNo }, this.InitSub, f);
            if (rc.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if (rc.Obj != null)
                {
                    d = rc.Obj;
                }
            }

            return d;
        }

        public string AddQuery(DATA d)
        {
            string RetStr = "";
            string F = "";
            string F2 = "";
            string F3 = "";
            string D = "";
            string D2 = "";
            string D3 = "";

            for (int i = 0; i < 8; i++)
            {
                F += "CourseCode" + (i + 1).ToString("00") + ",";
                F2 += "CourseNum" + (i + 1).ToString("00") + ",";
                F3 += "COURSESORT" + (i + 1).ToString("00") + "INDEX,";
                D += "'" + this.v6.sqlDD(d.CourseCode[i]) + "',";
                D2 += "'" + this.v6.sqlDD(d.CourseNum[i]) + "',";
                D3 += "'" + v6.sqlDD(this.v6.getINDEXKETA(d.CourseCode[i]) + this.v6.getINDEXKETA(d.CourseNum[i])) + "',";
            }

            RetStr = "" +
                "INSERT INTO " + this.TABLE +
                " (id,Code,Name,Kana,Keisyo,ShortName,KFlag,KaiyakuDate,KDate,Sex,BirthYear,BirthMonth,BirthDay,Birth,TksClassCode1,TksClassCode2,TksClassCode3,DeliveryCode,StaffCode,PaymentCode,SeikyusakiCode,PostCode,Addr1,Addr2,Lat,Lng,LatLngEnabled,MapPage,Tel,TelNumOnly,TelUnder4,Fax,FaxNumOnly,FaxUnder4,HandyPhone,HandyPhoneNumOnly,HandyPhoneUnder4,DMResign,PCMail,PCResign,HPMail,HPResign," + F + F2 + "HaitatsuMemo1,HaitatsuMemo2,HaitatsuMemo3,Emergency1,Emergency2,Emergency3,IntroduceSectionCode,IntroduceCode,IntroduceTel,UriTanka,UriTankaCode,Shimebi,KaisyuMonth,Kaisyu,TaxCalc,TaxHasu,SystemAutoKansan,SystemHoliday,PrnSeikyuResign,ZandakaPrn,BankICode,BankIType,BankCode,BankName,BankShitenName,BankType,BankNum,BankMeigi,BankTksCode,PointMode,Point,TaxModeByTks,Ketamarume,weeklyPayment,weeklyPaymentCloseDay,DoublePaymentCloseDay1,DoublePaymentCloseDay2,OroshiTksCode,OroshiSMCode,OroshiBunruiCode,OroshiDenpyoClassCode,OroshiName1,OroshiName2,OroshiPrnName,OroshiNHS,OroshiSKS,Oroshi_NouhinPrn,Oroshi_Genkin,Oroshi_Payment,Oroshi_PaymentClassCode,Oroshi_SenpoUriTanka,KaiyakuReasonCode,KaiyakuReason,CODEINDEX,KANAINDEX," + F3 + "memo1,memo2,memo3,autosendmail,amail1_mode,amail1_address,amail1_name,amail1_keisyo,amail2_mode,amail2_address,amail2_name,amail2_keisyo,amail3_mode,amail3_address,amail3_name,amail3_keisyo,amail4_mode,amail4_address,amail4_name,amail4_keisyo,amail5_mode,amail5_address,amail5_name,amail5_keisyo,ADDCL,ADDTIME,EDITCL,EDITTIME,autotsukigime,autotsukigimeitem,autotsukigimekite,autotsukigimekata,alert1,alert2,alert3,alert4,alert5,meyasutskigime,alert1_kingaku,alert1_shimebi,alert1_smonth,alert2_kingaku,alert3_shimebi,alert3_kingaku,alert4_L,autoseikyutemode,autoseikyukimode,item1_1,itemname1_1,items1_1,item1_2,itemname1_2,items1_2,item1_3,itemname1_3,items1_3,item2_1,itemname2_1,items2_1,item2_2,itemname2_2,items2_2,item2_3,itemname2_3,items2_3,nouhinhakkomode,LatLngMode) VALUES (" +
                "" + d.id.ToString() + "" +
                ",'" + this.v6.sqlDD(d.Code) + "'" +
                ",'" + this.v6.sqlDD(d.Name) + "'" +
                ",'" + this.v6.sqlDD(d.Kana) + "'" +
                ",'" + this.v6.sqlDD(d.Keisyo) + "'" +
                ",'" + this.v6.sqlDD(d.ShortName) + "'" +
                ",'" + this.v6.sqlDD(d.KFlag) + "'" +
                ",'" + this.v6.sqlDD(d.KaiyakuDate) + "'" +
                ",'" + this.v6.sqlDD(d.KDate) + "'" +
                ",'" + this.v6.sqlDD(d.Sex) + "'" +
                ",'" + this.v6.sqlDD(d.BirthYear) + "'" +
                ",'" + this.v6.sqlDD(d.BirthMonth) + "'" +
                ",'" + this.v6.sqlDD(d.BirthDay) + "'" +
                ",'" + this.v6.sqlDD(d.Birth) + "'" +
                ",'" + this.v6.sqlDD(d.TksClassCode1) + "'" +
                ",'" + this.v6.sqlDD(d.TksClassCode2) + "'" +
                ",'" + this.v6.sqlDD(d.TksClassCode3) + "'" +
                ",'" + this.v6.sqlDD(d.DeliveryCode) + "'" +
                ",'" + this.v6.sqlDD(d.StaffCode) + "'" +
                ",'" + this.v6.sqlDD(d.PaymentCode) + "'" +
                ",'" + this.v6.sqlDD(d.SeikyusakiCode) + "'" +
                ",'" + this.v6.sqlDD(d.PostCode) + "'" +
                ",'" + this.v6.sqlDD(d.Addr1) + "'" +
                ",'" + this.v6.sqlDD(d.Addr2) + "'" +
                ",'" + this.v6.sqlDD(d.Lat) + "'" +
                ",'" + this.v6.sqlDD(d.Lng) + "'" +
                ",'" + this.v6.sqlDD(d.LatLngEnabled) + "'" +
                ",'" + this.v6.sqlDD(d.MapPage) + "'" +
                ",'" + this.v6.sqlDD(d.Tel) + "'" +
                ",'" + this.v6.sqlDD(d.TelNumOnly) + "'" +
                ",'" + this.v6.sqlDD(d.TelUnder4) + "'" +
                ",'" + this.v6.sqlDD(d.Fax) + "'" +
                ",'" + this.v6.sqlDD(d.FaxNumOnly) + "'" +
                ",'" + this.v6.sqlDD(d.FaxUnder4) + "'" +
                ",'" + this.v6.sqlDD(d.HandyPhone) + "'" +
                ",'" + this.v6.sqlDD(d.HandyPhoneNumOnly) + "'" +
                ",'" + this.v6.sqlDD(d.HandyPhoneUnder4) + "'" +
                ",'" + this.v6.sqlDD(d.DMResign) + "'" +
                ",'" + this.v6.sqlDD(d.PCMail) + "'" +
                ",'" + this.v6.sqlDD(d.PCResign) + "'" +
                ",'" + this.v6.sqlDD(d.HPMail) + "'" +
                ",'" + this.v6.sqlDD(d.HPResign) + "'" +
                "," + D + D2 + "" +
                "'" + this.v6.sqlDD(d.HaitatsuMemo1) + "'" +
                ",'" + this.v6.sqlDD(d.HaitatsuMemo2) + "'" +
                ",'" + this.v6.sqlDD(d.HaitatsuMemo3) + "'" +
                ",'" + this.v6.sqlDD(d.Emergency1) + "'" +
                ",'" + this.v6.sqlDD(d.Emergency2) + "'" +
                ",'" + this.v6.sqlDD(d.Emergency3) + "'" +
                ",'" + this.v6.sqlDD(d.IntroduceSectionCode) + "'" +
                ",'" + this.v6.sqlDD(d.IntroduceCode) + "'" +
                ",'" + this.v6.sqlDD(d.IntroduceTel) + "'" +
                ",'" + this.v6.sqlDD(d.UriTanka) + "'" +
                ",'" + this.v6.sqlDD(d.UriTankaCode) + "'" +
                ",'" + this.v6.sqlDD(d.Shimebi) + "'" +
                ",'" + this.v6.sqlDD(d.KaisyuMonth) + "'" +
                ",'" + this.v6.sqlDD(d.Kaisyu) + "'" +
                ",'" + this.v6.sqlDD(d.TaxCalc) + "'" +
                ",'" + this.v6.sqlDD(d.TaxHasu) + "'" +
                ",'" + this.v6.sqlDD(d.SystemAutoKansan) + "'" +
                ",'" + this.v6.sqlDD(d.SystemHoliday) + "'" +
                ",'" + this.v6.sqlDD(d.PrnSeikyuResign) + "'" +
                ",'" + this.v6.sqlDD(d.ZandakaPrn) + "'" +
                ",'" + this.v6.sqlDD(d.BankICode) + "'" +
                ",'" + this.v6.sqlDD(d.BankIType) + "'" +
                ",'" + this.v6.sqlDD(d.BankCode) + "'" +
                ",'" + this.v6.sqlDD(d.BankName) + "'" +
                ",'" + this.v6.sqlDD(d.BankShitenName) + "'" +
                ",'" + this.v6.sqlDD(d.BankType) + "'" +
                ",'" + this.v6.sqlDD(d.BankNum) + "'" +
                ",'" + this.v6.sqlDD(d.BankMeigi) + "'" +
                ",'" + this.v6.sqlDD(d.BankTksCode) + "'" +
                ",'" + this.v6.sqlDD(d.PointMode) + "'" +
                ",'" + this.v6.sqlDD(d.Point) + "'" +
                ",'" + this.v6.sqlDD(d.TaxModeByTks) + "'" +
                ",'" + this.v6.sqlDD(d.Ketamarume) + "'" +
                ",'" + this.v6.sqlDD(d.weeklyPayment) + "'" +
                ",'" + this.v6.sqlDD(d.weeklyPaymentCloseDay) + "'" +
                ",'" + this.v6.sqlDD(d.DoublePaymentCloseDay1) + "'" +
                ",'" + this.v6.sqlDD(d.DoublePaymentCloseDay2) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiTksCode) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiSMCode) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiBunruiCode) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiDenpyoClassCode) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiName1) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiName2) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiPrnName) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiNHS) + "'" +
                ",'" + this.v6.sqlDD(d.OroshiSKS) + "'" +
                ",'" + this.v6.sqlDD(d.Oroshi_NouhinPrn) + "'" +
                ",'" + this.v6.sqlDD(d.Oroshi_Genkin) + "'" +
                ",'" + this.v6.sqlDD(d.Oroshi_Payment) + "'" +
                ",'" + this.v6.sqlDD(d.Oroshi_PaymentClassCode) + "'" +
                ",'" + this.v6.sqlDD(d.Oroshi_SenpoUriTanka) + "'" +
                ",'" + this.v6.sqlDD(d.KaiyakuReasonCode) + "'" +
                ",'" + this.v6.sqlDD(d.KaiyakuReason) + "'" +
                ",'" + this.v6.sqlDD(this.v6.getINDEXKETA(d.Code)) + "'" +
                ",'" + this.v6.sqlDD(this.v6.prnLeftStr(d.Kana, 10) + this.v6.getINDEXKETA(d.Code)) + "'" +
                "," + D3 + "" +
                "'" + this.v6.sqlDD(d.memo1) + "'" +
                ",'" + this.v6.sqlDD(d.memo2) + "'" +
                ",'" + this.v6.sqlDD(d.memo3) + "'" +
                "," + (d.autosendmail ? "1" : "2") + "" +
                "," + d.amail1_mode.ToString() + "" +
                ",'" + this.v6.sqlDD(d.amail1_address) + "'" +
                ",'" + this.v6.sqlDD(d.amail1_name) + "'" +
                ",'" + this.v6.sqlDD(d.amail1_keisyo) + "'" +
                "," + d.amail2_mode.ToString() + "" +
                ",'" + this.v6.sqlDD(d.amail2_address) + "'" +
                ",'" + this.v6.sqlDD(d.amail2_name) + "'" +
                ",'" + this.v6.sqlDD(d.amail2_keisyo) + "'" +
                "," + d.amail3_mode.ToString() + "" +
                ",'" + this.v6.sqlDD(d.amail3_address) + "'" +
                ",'" + this.v6.sqlDD(d.amail3_name) + "'" +
                ",'" + this.v6.sqlDD(d.amail3_keisyo) + "'" +
                "," + d.amail4_mode.ToString() + "" +
                ",'" + this.v6.sqlDD(d.amail4_address) + "'" +
                ",'" + this.v6.sqlDD(d.amail4_name) + "'" +
                ",'" + this.v6.sqlDD(d.amail4_keisyo) + "'" +
                "," + d.amail5_mode.ToString() + "" +
                ",'" + this.v6.sqlDD(d.amail5_address) + "'" +
                ",'" + this.v6.sqlDD(d.amail5_name) + "'" +
                ",'" + this.v6.sqlDD(d.amail5_keisyo) + "'" +
                ",'" + this.v6.sqlDD(d.ADDCL) + "'" +
                ",'" + this.v6.sqlDD(d.ADDTIME) + "'" +
                ",'" + this.v6.sqlDD(d.EDITCL) + "'" +
                ",'" + this.v6.sqlDD(d.EDITTIME) + "'" +
                ",'" + this.v6.sqlDD(d.autotsukigime) + "'" +
                ",'" + this.v6.sqlDD(d.autotsukigimeitem) + "'" +
                ",'" + this.v6.sqlDD(d.autotsukigimekite) + "'" +
                ",'" + this.v6.sqlDD(d.autotsukigimekata) + "'" +
                ",'" + this.v6.sqlDD(d.alert1) + "'" +
                ",'" + this.v6.sqlDD(d.alert2) + "'" +
                ",'" + this.v6.sqlDD(d.alert3) + "'" +
                ",'" + this.v6.sqlDD(d.alert4) + "'" +
                ",'" + this.v6.sqlDD(d.alert5) + "'" +
                ",'" + this.v6.sqlDD(d.meyasutskigime) + "'" +
                ",'" + this.v6.sqlDD(d.alert1_kingaku) + "'" +
                ",'" + this.v6.sqlDD(d.alert1_shimebi) + "'" +
                ",'" + this.v6.sqlDD(d.alert1_smonth) + "'" +
                ",'" + this.v6.sqlDD(d.alert2_kingaku) + "'" +
                ",'" + this.v6.sqlDD(d.alert3_shimebi) + "'" +
                ",'" + this.v6.sqlDD(d.alert3_kingaku) + "'" +
                ",'" + this.v6.sqlDD(d.alert4_L) + "'" +
                ",'" + this.v6.sqlDD(d.autoseikyutemode) + "'" +
                ",'" + this.v6.sqlDD(d.autoseikyukimode) + "'" +
                ",'" + this.v6.sqlDD(d.item1_1) + "'" +
                ",'" + this.v6.sqlDD(d.itemname1_1) + "'" +
                ",'" + this.v6.sqlDD(d.items1_1) + "'" +
                ",'" + this.v6.sqlDD(d.item1_2) + "'" +
                ",'" + this.v6.sqlDD(d.itemname1_2) + "'" +
                ",'" + this.v6.sqlDD(d.items1_2) + "'" +
                ",'" + this.v6.sqlDD(d.item1_3) + "'" +
                ",'" + this.v6.sqlDD(d.itemname1_3) + "'" +
                ",'" + this.v6.sqlDD(d.items1_3) + "'" +
                ",'" + this.v6.sqlDD(d.item2_1) + "'" +
                ",'" + this.v6.sqlDD(d.itemname2_1) + "'" +
                ",'" + this.v6.sqlDD(d.items2_1) + "'" +
                ",'" + this.v6.sqlDD(d.item2_2) + "'" +
                ",'" + this.v6.sqlDD(d.itemname2_2) + "'" +
                ",'" + this.v6.sqlDD(d.items2_2) + "'" +
                ",'" + this.v6.sqlDD(d.item2_3) + "'" +
                ",'" + this.v6.sqlDD(d.itemname2_3) + "'" +
                ",'" + this.v6.sqlDD(d.items2_3) + "'" +
                "," + ((int)d.nouhinhakkomode).ToString() + "" +
                "," + d.LatLngMode.ToString() + "" +
                ");";
            return RetStr;
        }

        public bool Add(List<DATA> list, MySqlConnection con)
        {
            string s = "";
            int i = 0;
            foreach (DATA d in list)
            {
                s += this.AddQuery(d);
                if (++i > 1000)
                {
                    if (s.Length > 0)
                    {
                        this.db.MySql.ExecuteNonQuery(s);
                        s = "";
                        i = 0;
                    }
                }
            }
            if (s.Length > 0)
            {
                this.db.MySql.ExecuteNonQuery(s);
            }

            return true;
        }
    }
}

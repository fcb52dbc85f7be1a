// 得意先マスタ（レコード型）
namespace telmerel
{
    public partial class _020_db_Tks
    {
        /// <summary>
        /// Which course GetHaitatsuCourse/GetSyukinCourse give: UNCHECK = the one on the customer's bill for the
        /// date (the customer's current course when no bill covers it), JYUNRO = the current route (Tks row).
        /// </summary>
        public enum HMODE { UNCHECK, JYUNRO }

        /// <summary>
        /// One customer row held as plain public fields. PutSub writes most of them into columns of
        /// the same name. CourseCode, CourseNum and COURSESORTINDEX are indexed by course slot, and
        /// PutSub reads slots 0 to 7, so the first two arrays need at least 8 elements. ADDCL and
        /// ADDTIME are carried but never written by PutSub.
        /// </summary>
        public class DATA
        {
            /// <summary>
            /// The key used by Put, MovePrevious, MoveNext and Remove, and the sort key of List.
            /// </summary>
            public int id;
            public string Code, Name, Kana, Keisyo, ShortName, KFlag, KaiyakuDate, KDate;
            public string Sex, BirthYear, BirthMonth, BirthDay, Birth, TksClassCode1, TksClassCode2, TksClassCode3;
            public string DeliveryCode, StaffCode, PaymentCode, SeikyusakiCode, PostCode, Addr1, Addr2, Lat;
            public string Lng, LatLngEnabled, MapPage, Tel, TelNumOnly, TelUnder4, Fax, FaxNumOnly;
            public string FaxUnder4, HandyPhone, HandyPhoneNumOnly, HandyPhoneUnder4, DMResign, PCMail, PCResign, HPMail;
            public string HPResign;
            /// <summary>
            /// Slot j maps to column CourseCodeNN or CourseNumNN with NN = j+1, so slot 0 is
            /// CourseCode01.
            /// </summary>
            public string[] CourseCode, CourseNum;
            public string HaitatsuMemo1, HaitatsuMemo2, HaitatsuMemo3, Emergency1, Emergency2, Emergency3, IntroduceSectionCode, IntroduceCode;
            public string IntroduceTel, UriTanka, UriTankaCode, Shimebi, KaisyuMonth, Kaisyu, TaxCalc, TaxHasu;
            public string SystemAutoKansan, SystemHoliday, PrnSeikyuResign, ZandakaPrn, BankICode, BankIType, BankCode, BankName;
            public string BankShitenName, BankType, BankNum, BankMeigi, BankTksCode, PointMode, Point, TaxModeByTks;
            public string Ketamarume, weeklyPayment, weeklyPaymentCloseDay, DoublePaymentCloseDay1, DoublePaymentCloseDay2, OroshiTksCode, OroshiSMCode, OroshiBunruiCode;
            public string OroshiDenpyoClassCode, OroshiName1, OroshiName2, OroshiPrnName, OroshiNHS, OroshiSKS, Oroshi_NouhinPrn, Oroshi_Genkin;
            public string Oroshi_Payment, Oroshi_PaymentClassCode, Oroshi_SenpoUriTanka, KaiyakuReasonCode, KaiyakuReason, CODEINDEX, KANAINDEX;
            /// <summary>
            /// Refreshed in the cache by Put(List&lt;DATAJYUNRO&gt;). PutSub does not read it and
            /// recomputes the stored index from CourseCode and CourseNum.
            /// </summary>
            public string[] COURSESORTINDEX;
            public string memo1, memo2, memo3;
            /// <summary>
            /// Stored as 1 for true and 2 for false.
            /// </summary>
            public bool autosendmail;
            public int amail1_mode;
            public string amail1_address, amail1_name, amail1_keisyo;
            public int amail2_mode;
            public string amail2_address, amail2_name, amail2_keisyo;
            public int amail3_mode;
            public string amail3_address, amail3_name, amail3_keisyo;
            public int amail4_mode;
            public string amail4_address, amail4_name, amail4_keisyo;
            public int amail5_mode;
            public string amail5_address, amail5_name, amail5_keisyo, ADDCL, ADDTIME, EDITCL, EDITTIME, autotsukigime;
            public string autotsukigimeitem, autotsukigimekite, autotsukigimekata, alert1, alert2, alert3, alert4, alert5;
            public string meyasutskigime, alert1_kingaku, alert1_shimebi, alert1_smonth, alert2_kingaku, alert3_shimebi, alert3_kingaku, alert4_L;
            public string autoseikyutemode, autoseikyukimode, item1_1, itemname1_1, items1_1, item1_2, itemname1_2, items1_2;
            public string item1_3, itemname1_3, items1_3, item2_1, itemname2_1, items2_1, item2_2, itemname2_2;
            public string items2_2, item2_3, itemname2_3, items2_3;
            /// <summary>
            /// Written to the table as its integer value.
            /// </summary>
            public _017_PrintNHS.NOUHINHAKKOMODE nouhinhakkomode;
            /// <summary>
            /// Written unquoted. PutSubLatLng sets it to 1 together with LatLngEnabled "1".
            /// </summary>
            public int LatLngMode;
        }

        public class LOG
        {
            public int id, refid;
            public string indexstr, refindexstr, code, datetime, type, typestr, str, refstr, addcl, adddatetime;
        }

        public class STARTUPURIKAKE
        {
            public int id, tksid;
            public string indexstr, tkscode, zandaka;
        }

        public class PRINTDATA { }

        /// <summary>
        /// One route position for Put(List&lt;DATAJYUNRO&gt;, f): customer code, course slot cno (0-7), course code, order number.
        /// </summary>
        public class DATAJYUNRO
        {
            public string code, coursecode;
            /// <summary>
            /// coursenum is an int here, but is kept as text in DATA.CourseNum after
            /// Put(List&lt;DATAJYUNRO&gt;) runs.
            /// </summary>
            public int cno, coursenum;
        }
    }
}

/*
 * Builds display-ready customer records and opens the printer-setting and print dialogs for the
 * customer list screens. tksDType_GetData reads one customer through db.Tks, looks up related
 * names through the other db tables and turns coded values into Japanese labels. When a customer
 * field says to follow the system setting, it reads that setting under the COMMON key and writes
 * the concrete code back into the record. Printing methods read an INITIALIZE or detail flag first
 * and open the matching setting dialog when the flag is not 1. The small boolean methods report
 * option switches from settings or fixed values, and InvoiceClose shuts down an external process
 * by name, first politely and then by force.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Windows.Forms;
using _500PRNMODULES;
using _570_CTIMODULES;
using _600SENDMAILMODULES;
using _900VB6LIKEMODULES;
using telmerel.Properties;

namespace telmerel
{
    /// <summary>
    /// Every method reads its settings through db.Sys.GetValue or v6._getini under fixed key paths,
    /// so the instance holds no state of its own beyond the references set up at construction.
    /// </summary>
    public class _010_Module
    {
        // *******************************
        // クラス・コンストラクタ
        // *******************************
        // データベース
        private _020_db db;

        //  VB6互換ライブラリー
        private _900_VB6Modules v6;

        /// <summary>
        /// Created once per instance; the label and postcard preference get/set methods below hand
        /// their file work to this object.
        /// </summary>
        private _500_Prn pd = new _500_Prn();

        private _600_SendMail sm = _600_SendMail.getInstance();

        private _570_CTI cti = new _570_CTI();

        /// <summary>
        /// The caller's db must not be null: v6 is taken from _db.v6 straight away, so a null
        /// argument throws NullReferenceException here. Both fields then refer to the same objects
        /// the caller holds.
        /// </summary>
        public _010_Module(_020_db _db)
        {
            db = _db;

            v6 = _db.v6;
        }

        /// <summary>
        /// Each member has an explicit value on a uint base, so inserting or reordering members
        /// leaves the numbers 0 to 3 unchanged.
        /// </summary>
        public enum intTKSDMLISTFlags : uint
        {
            INIT_START = 0,
            INIT_RESTART = 1,
            ADD = 2,
            SQUEEZE = 3,
        };

        /// <summary>
        /// Returns filter criteria with every field empty except dmResignMode. Because o is a local
        /// struct declared without new, C# requires every field to be assigned before return o. Any
        /// field added to TKSDMLISTWHERE must get an assignment here or the method will not
        /// compile.
        /// </summary>
        public TKSDMLISTWHERE tksdmListWhere()
        {
            TKSDMLISTWHERE o;

            // 初期化
            o.kana1 = "";
            o.kana2 = "";

            o.yearsOld1 = "";
            o.yearsOld2 = "";

            o.birthMonth1 = "";
            o.birthMonth2 = "";

            o.sex = "";

            o.code1 = "";
            o.code2 = "";

            o.tksClass = "";
            o.staff = "";
            o.delivery = "";
            o.payment = "";
            o.memoStr = "";
            // "2" is the DMResign code that tksDType_GetData labels 送らない, so the default criteria
            // start from that value rather than from empty.
            o.dmResignMode = "2";
            o.kFlag = "";
            o.keiyakuDate1 = "";
            o.keiyakuDate2 = "";

            o.kaiyakuDate1 = "";
            o.kaiyakuDate2 = "";
            o.IntroduceSection = "";
            o.intoroduce = "";

            o.hCourse = "";
            o.sCourse = "";

            o.uriTanka = "";
            o.uriTankaCode = "";
            o.closeDay = "";

            return o;
        }

        /// <summary>
        /// Returns a fully populated TKSLISTDType for the given customer code. Every field is first
        /// set to empty, with id at -1 and selection false. The record is filled only when code is
        /// non-empty and db.Tks.Get finds a row. An empty or unknown code therefore yields a
        /// placeholder with id -1, and a null code throws at code.Length.
        /// </summary>
        public TKSLISTDType tksDType_GetData(string code)
        {
            TKSLISTDType o = new TKSLISTDType();

            // 初期化
            o.selection = false;

            o.id = -1;
            o.code = "";
            o.name = "";
            o.keisyo = "";
            o.kana = "";
            o.shortName = "";
            o.KFlag = "";
            o.KFlagStr = "";
            o.keiyakuDate = "";
            o.kaiyakuDate = "";

            o.sex = "";
            o.sexStr = "";

            o.birthYear = "";
            o.birthMonth = "";
            o.birthDay = "";
            o.birth = "";
            o.birthExp = "";
            o.yearsOld = "";

            o.tksClass1 = "";
            o.tksClass1name = "";
            o.tksClass2 = "";
            o.tksClass2name = "";
            o.tksClass3 = "";
            o.tksClass3name = "";

            o.deliveryClass = "";
            o.deliveryClassName = "";

            o.staff = "";
            o.staffname = "";

            o.paymentClass = "";
            o.paymentClassName = "";

            o.seikyusakiCode = "";
            o.seikyusakiName = "";

            o.postCode = "";
            o.addr1 = "";
            o.addr2 = "";
            o.mapMage = "";

            o.tel = "";
            o.telnumonly = "";
            o.telunder4 = "";
            o.fax = "";
            o.faxnumonly = "";
            o.faxunder4 = "";
            o.handyPhone = "";
            o.handyPhonenumonly = "";
            o.handyPhoneunder4 = "";

            o.DMResign = "";
            o.DMResignStr = "";
            o.PCMail = "";
            o.PCMailResign = "";
            o.PCMailResignStr = "";
            o.HPMail = "";
            o.HPMailResign = "";
            o.HPMailResignStr = "";

            o.HCourse = "";
            o.HCourseName = "";
            o.HCourseNum = "";
            o.SCourse = "";
            o.SCourseName = "";
            o.SCourseNum = "";

            o.Course01 = "";
            o.Course01Name = "";
            o.CourseNum01 = "";
            o.Course02 = "";
            o.Course02Name = "";
            o.CourseNum02 = "";
            o.Course03 = "";
            o.Course03Name = "";
            o.CourseNum03 = "";
            o.Course04 = "";
            o.Course04Name = "";
            o.CourseNum04 = "";
            o.Course05 = "";
            o.Course05Name = "";
            o.CourseNum05 = "";
            o.Course06 = "";
            o.Course06Name = "";
            o.CourseNum06 = "";
            o.Course07 = "";
            o.Course07Name = "";
            o.CourseNum07 = "";
            o.Course08 = "";
            o.Course08Name = "";
            o.CourseNum08 = "";

            o.HaitatsuMemo1 = "";
            o.HaitatsuMemo2 = "";
            o.HaitatsuMemo3 = "";

            o.Emergency1 = "";
            o.Emergency2 = "";
            o.Emergency3 = "";

            o.IntroduceSection = "";
            o.IntroduceSectionName = "";
            o.intoroduce = "";
            o.intoroduceName = "";
            o.intoroduceTel = "";

            o.uriTanka = "";
            o.uriTankaStr = "";
            o.uriTankaCode = "";
            o.uriTankaName = "";
            o.shimebi = "";
            o.shimebiStr = "";
            o.kaisyuMonth = "";
            o.kaisyuMonthStr = "";
            o.kaisyubi = "";
            o.kaisyubiStr = "";

            o.taxCalc = "";
            o.taxCalcStr = "";
            o.taxHasu = "";
            o.taxHasuStr = "";
            o.systemAutoKansan = "";
            o.systemAutoKansanStr = "";
            o.systemAutoHoliday = "";
            o.systemAutoHolidayStr = "";
            o.prnSeikyu = "";
            o.prnSeikyuStr = "";

            o.zandakaPrn = "";
            o.zandakaPrnStr = "";

            o.bankICode = "";
            o.bankIName = "";
            o.bankIType = "";
            o.bankITypeStr = "";
            o.bankCode = "";
            o.bankName = "";
            o.bankShitenName = "";
            o.bankType = "";
            o.bankTypeStr = "";
            o.bankNum = "";
            o.bankMeigi = "";
            o.banktksCode = "";

            o.pointMode = "";
            o.pointModeStr = "";
            o.point = "";

            o.bikou = "";

            // Ten sort keys, filled at the end from the loaded record. For a placeholder record
            // they stay empty strings, never null.
            o.sortIndex = new string[10] { "", "", "", "", "", "", "", "", "", "" };

            // An empty code skips the lookup entirely and returns the initialized placeholder.
            if (code.Length > 0)
            {
                _020_db_Tks.DATA x = db.Tks.Get(code);
                // A null result from db.Tks.Get leaves every field at its initial value, including
                // id -1, which callers can test to detect a missing customer.
                if (x != null)
                {
                    o.id = x.id;
                    o.code = code;
                    o.name = x.Name;

                    o.keisyo = x.Keisyo;
                    // The honorific falls back in two steps: the customer's own value, then KEISYO
                    // under the COMMON key, then the literal 様 if both are empty.
                    if (o.keisyo.Length == 0)
                    {
                        o.keisyo = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "KEISYO");
                        if (o.keisyo.Length == 0)
                        {
                            o.keisyo = "様";
                        }
                    }

                    o.kana = x.Kana;
                    o.shortName = x.ShortName;
                    o.KFlag = x.KFlag;
                    o.KFlagStr = "";
                    o.keiyakuDate = x.KDate;
                    o.kaiyakuDate = "";
                    // Any contract flag whose intValue is not 1 marks the customer as 解約中 and
                    // copies the cancellation date. When the flag is 1, KFlagStr and kaiyakuDate
                    // stay empty.
                    if (v6.intValue(o.KFlag) != 1)
                    {
                        o.KFlagStr = "解約中";
                        o.kaiyakuDate = x.KaiyakuDate;
                    }

                    o.sex = x.Sex;
                    o.sexStr = "";
                    // Only 1 and 2 get a label (男 and 女). Every other value leaves sexStr empty.
                    switch (v6.intValue(o.sex))
                    {
                        case 1:
                            o.sexStr = "男";
                            break;

                        case 2:
                            o.sexStr = "女";
                            break;

                        default:
                            break;
                    };
                    o.birthYear = x.BirthYear;
                    o.birthMonth = x.BirthMonth;
                    o.birthDay = x.BirthDay;
                    o.birth = "";
                    // Joins only the birth parts that are present, adding "/" only when something
                    // already precedes the part. For example, year 1980, empty month and day 5
                    // give "1980", then the day branch sees a non-empty birth and appends "/5", so
                    // the result is "1980/5".
                    if (o.birthYear.Length > 0)
                    {
                        o.birth += o.birthYear;
                    }

                    if (o.birthMonth.Length > 0)
                    {
                        if (o.birth.Length > 0)
                        {
                            o.birth += "/";
                        }
                        o.birth += o.birthMonth;
                    }

                    if (o.birthDay.Length > 0)
                    {
                        if (o.birth.Length > 0)
                        {
                            o.birth += "/";
                        }
                        o.birth += o.birthDay;
                    }

                    // Unlike birth, this passes all three parts joined with slashes whether or not
                    // they are empty, so an entirely blank birth date sends "//". birthExp also
                    // leads sort key 4.
                    o.birthExp = v6.getYYMMDD(o.birthYear + "/" + o.birthMonth + "/" + o.birthDay);
                    o.yearsOld = v6.getYearsOld(o.birthYear, o.birthMonth, o.birthDay);

                    o.tksClass1 = x.TksClassCode1;
                    // The three customer-class codes use the AsDefaultEmpty lookup. Delivery,
                    // staff and payment below use other lookup methods.
                    o.tksClass1name = db.TksClass.GetShortNameAsDefaultEmpty(o.tksClass1);
                    o.tksClass2 = x.TksClassCode2;
                    o.tksClass2name = db.TksClass.GetShortNameAsDefaultEmpty(o.tksClass2);
                    o.tksClass3 = x.TksClassCode3;
                    o.tksClass3name = db.TksClass.GetShortNameAsDefaultEmpty(o.tksClass3);

                    o.deliveryClass = x.DeliveryCode;
                    o.deliveryClassName = db.DeliveryClass.GetShortNameAsDefaultEmpty(o.deliveryClass);

                    o.staff = x.StaffCode;
                    o.staffname = db.Staff.GetShortName(o.staff);

                    o.paymentClass = x.PaymentCode;
                    o.paymentClassName = db.PaymentClass.GetName(o.paymentClass);

                    o.seikyusakiCode = x.SeikyusakiCode;
                    // The billing-party name is looked up only when the billing code is set and
                    // differs from the customer's own code. A customer billed to itself keeps
                    // seikyusakiName as the empty initial value.
                    if ((!o.code.Equals(o.seikyusakiCode)) && (o.seikyusakiCode.Length > 0))
                    {
                        o.seikyusakiName = db.Tks.GetShortName(o.seikyusakiCode);
                    }

                    o.postCode = x.PostCode;
                    o.addr1 = x.Addr1;
                    o.addr2 = x.Addr2;
                    o.mapMage = x.MapPage;

                    o.tel = x.Tel;
                    // Each phone number is kept three ways: as stored, through getNumStr2, and the
                    // rightStr of that result with length 4. Fax and mobile follow the same
                    // pattern.
                    o.telnumonly = v6.getNumStr2(o.tel);
                    o.telunder4 = v6.rightStr(v6.getNumStr2(o.tel), 4);

                    o.fax = x.Fax;
                    o.faxnumonly = v6.getNumStr2(o.fax);
                    o.faxunder4 = v6.rightStr(v6.getNumStr2(o.fax), 4);

                    o.handyPhone = x.HandyPhone;
                    o.handyPhonenumonly = v6.getNumStr2(o.handyPhone);
                    o.handyPhoneunder4 = v6.rightStr(v6.getNumStr2(o.handyPhone), 4);

                    o.DMResign = x.DMResign;
                    // The default label is 送る, and only the value 2 switches it to 送らない. So empty
                    // or unexpected values display as 送る. PC and mobile mail use the same rule.
                    o.DMResignStr = "送る";
                    if (v6.intValue(o.DMResign) == 2)
                    {
                        o.DMResignStr = "送らない";
                    }

                    o.PCMail = x.PCMail;
                    o.PCMailResign = x.PCResign;
                    o.PCMailResignStr = "送る";
                    if (v6.intValue(o.PCMailResign) == 2)
                    {
                        o.PCMailResignStr = "送らない";
                    }

                    o.HPMail = x.HPMail;
                    o.HPMailResign = x.HPResign;
                    o.HPMailResignStr = "送る";
                    if (v6.intValue(o.HPMailResign) == 2)
                    {
                        o.HPMailResignStr = "送らない";
                    }

                    // Scans all eight course slots and uses db.CourseBase.CourseTypeGet to find
                    // which slot is the delivery course (HAITATSU) and which is the collection
                    // course (SYUKIN). If several slots share a type, the highest index wins
                    // because later iterations overwrite. If no slot has a type, the H and S
                    // fields stay empty. x.CourseCode, x.CourseNum and db.Course must each accept
                    // indexes 0 to 7.
                    for (int i = 0; i < 8; i++)
                    {
                        _020_db_CourseBase.TYPE v;
                        string s = db.CourseBase.NameGet(i);
                        v = db.CourseBase.CourseTypeGet(i);
                        switch (v)
                        {
                            case _020_db_CourseBase.TYPE.HAITATSU:
                                o.HCourse = x.CourseCode[i];
                                o.HCourseName = db.Course[i].GetShortName(o.HCourse);
                                o.HCourseNum = x.CourseNum[i];
                                break;
                            case _020_db_CourseBase.TYPE.SYUKIN:
                                o.SCourse = x.CourseCode[i];
                                o.SCourseName = db.Course[i].GetShortName(o.SCourse);
                                o.SCourseNum = x.CourseNum[i];
                                break;
                            default:
                                break;
                        };
                    }
                    // Independently of slot type, all eight slots are also copied into fixed
                    // fields so every course code, name and number is available by position.
                    o.Course01 = x.CourseCode[0];
                    o.Course01Name = db.Course[0].GetShortName(o.Course01);
                    o.CourseNum01 = x.CourseNum[0];
                    o.Course02 = x.CourseCode[1];
                    o.Course02Name = db.Course[1].GetShortName(o.Course02);
                    o.CourseNum02 = x.CourseNum[1];
                    o.Course03 = x.CourseCode[2];
                    o.Course03Name = db.Course[2].GetShortName(o.Course03);
                    o.CourseNum03 = x.CourseNum[2];
                    o.Course04 = x.CourseCode[3];
                    o.Course04Name = db.Course[3].GetShortName(o.Course04);
                    o.CourseNum04 = x.CourseNum[3];
                    o.Course05 = x.CourseCode[4];
                    o.Course05Name = db.Course[4].GetShortName(o.Course05);
                    o.CourseNum05 = x.CourseNum[4];
                    o.Course06 = x.CourseCode[5];
                    o.Course06Name = db.Course[5].GetShortName(o.Course06);
                    o.CourseNum06 = x.CourseNum[5];
                    o.Course07 = x.CourseCode[6];
                    o.Course07Name = db.Course[6].GetShortName(o.Course07);
                    o.CourseNum07 = x.CourseNum[6];
                    o.Course08 = x.CourseCode[7];
                    o.Course08Name = db.Course[7].GetShortName(o.Course08);
                    o.CourseNum08 = x.CourseNum[7];

                    o.HaitatsuMemo1 = x.HaitatsuMemo1;
                    o.HaitatsuMemo2 = x.HaitatsuMemo2;
                    o.HaitatsuMemo3 = x.HaitatsuMemo3;

                    o.Emergency1 = x.Emergency1;
                    o.Emergency2 = x.Emergency2;
                    o.Emergency3 = x.Emergency3;

                    o.IntroduceSection = x.IntroduceSectionCode;
                    o.IntroduceSectionName = db.IntroduceSection.GetName(o.IntroduceSection);
                    o.intoroduce = x.IntroduceCode;
                    o.intoroduceName = db.Introduce.GetName(o.intoroduce);
                    // The introducer's name and phone come from two separate db.Introduce lookups
                    // on the same code.
                    o.intoroduceTel = db.Introduce.GetTel(o.intoroduce);

                    o.uriTanka = x.UriTanka;
                    // Cleared before the switch so that only price type 6 carries a price-list
                    // code and name.
                    o.uriTankaCode = "";
                    o.uriTankaName = "";
                    // Values 1 to 5 map to fixed labels 単価１ to 単価５. Value 6 looks up the
                    // price-list code in db.ItemTanka and shows its name. Any other value leaves
                    // uriTankaStr at the empty initial value.
                    switch (v6.intValue(o.uriTanka))
                    {
                        case 1:
                            o.uriTankaStr = "単価１";
                            break;

                        case 2:
                            o.uriTankaStr = "単価２";
                            break;

                        case 3:
                            o.uriTankaStr = "単価３";
                            break;

                        case 4:
                            o.uriTankaStr = "単価４";
                            break;

                        case 5:
                            o.uriTankaStr = "単価５";
                            break;

                        case 6:
                            o.uriTankaCode = x.UriTankaCode;
                            o.uriTankaName = db.ItemTanka.GetName(o.uriTankaCode);
                            o.uriTankaStr = o.uriTankaName;
                            break;

                        default:
                            break;
                    };
                    o.shimebi = x.Shimebi;
                    o.shimebiStr = o.shimebi;
                    // A closing day of 31 is shown as 末 (month end). Other days are shown as
                    // stored.
                    if (v6.intValue(o.shimebi) == 31)
                    {
                        o.shimebiStr = "末";
                    }

                    // A payment type of 2 selects the weekly branches and 3 selects the
                    // double-closing branches. Both option checks return true, so only this value
                    // decides which applies, and the two cases cannot both hold.
                    int x_paymentType = v6.intValue(x.weeklyPayment);
                    if (weeklyPaymentOptEnabled() && (x_paymentType == 2))
                    {
                        // 締日：週次支払い
                        var p = v6.intValue(x.weeklyPaymentCloseDay);
                        // The customer's weekly closing day is stored as 2 to 8 and shifted down
                        // to the system's 1 to 7 scale. Outside that range the system
                        // WEEKLYPAYMENTCLOSEDAY is used unchanged. For example, a stored 4 becomes
                        // p=3, which the switch shows as 火.
                        if ((p < 2)
                            || (p > 8))
                        {
                            // 得意先側に締日がないときはシステム設定を参照
                            p = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "WEEKLYPAYMENTCLOSEDAY"));
                        }
                        else
                        {
                            // 得意先側は1スタートなのでシステム側と同じ設定に・・・
                            p--;
                        }

                        // If the system value is also outside 1 to 7, p becomes 7, which the
                        // switch below shows as 土. After this guard the default case cannot be
                        // reached.
                        if ((p < 1)
                            || (p > 7))
                        {
                            // 存在しないときは日曜にしておく
                            p = 7;
                        }
                        // Weekly customers get a weekday label that replaces the numeric or 末
                        // label set just above.
                        switch (p)
                        {
                            case 1:
                                o.shimebiStr = "日";
                                break;
                            case 2:
                                o.shimebiStr = "月";
                                break;
                            case 3:
                                o.shimebiStr = "火";
                                break;
                            case 4:
                                o.shimebiStr = "水";
                                break;
                            case 5:
                                o.shimebiStr = "木";
                                break;
                            case 6:
                                o.shimebiStr = "金";
                                break;
                            case 7:
                                o.shimebiStr = "土";
                                break;
                            default:
                                Debug.Assert(false);
                                break;
                        }
                    }
                    // Builds a comma-separated pair of closing days, each 31 shown as 末. For
                    // example, days 15 and 31 give "15", then a comma because the text is
                    // non-empty, then "末", so "15,末". If the first day is empty, no comma is added
                    // and only the second day appears.
                    if (doublePaymentOptEnabled() && (x_paymentType == 3)) {
                        // 締日：ダブル支払い
                        o.shimebiStr = "";
                        string sa;
                        sa = x.DoublePaymentCloseDay1;
                        if (v6.intValue(sa) == 31)
                        {
                            sa = "末";
                        }
                        o.shimebiStr += sa;
                        sa = x.DoublePaymentCloseDay2;
                        if (v6.intValue(sa) == 31)
                        {
                            sa = "末";
                        }
                        if (o.shimebiStr.Length > 0)
                        {
                            o.shimebiStr += ",";
                        }
                        o.shimebiStr += sa;
                    }

                    o.kaisyuMonth = x.KaisyuMonth;
                    // 1, 2 and 3 get 当月, 翌月 and 翌々月. Any other value is shown as value minus one
                    // followed by ケ月後, so 5 gives "4ケ月後".
                    switch (v6.intValue(o.kaisyuMonth))
                    {
                        case 1:
                            o.kaisyuMonthStr = "当月";
                            break;

                        case 2:
                            o.kaisyuMonthStr = "翌月";
                            break;

                        case 3:
                            o.kaisyuMonthStr = "翌々月";
                            break;

                        default:
                            o.kaisyuMonthStr = (v6.intValue(o.kaisyuMonth) - 1).ToString() + "ケ月後";
                            break;
                    };
                    o.kaisyubi = x.Kaisyu;
                    o.kaisyubiStr = o.kaisyubi;
                    if (v6.intValue(o.kaisyubi) == 31)
                    {
                        o.kaisyubiStr = "末";
                    }
                    // Runs after the monthly labels so it can overwrite them. The same numbers are
                    // relabeled as weeks: 1 当週, 2 翌週, 3 翌々週, otherwise value minus one plus 週後, so
                    // 4 gives "3週後". The collection-day label is blanked, but the raw kaisyubi is
                    // kept.
                    if (weeklyPaymentOptEnabled() && (x_paymentType == 2))
                    {
                        // 回収月
                        switch (v6.intValue(o.kaisyuMonth))
                        {
                            case 1:
                                o.kaisyuMonthStr = "当週";
                                break;
                            case 2:
                                o.kaisyuMonthStr = "翌週";
                                break;
                            case 3:
                                o.kaisyuMonthStr = "翌々週";
                                break;
                            default:
                                o.kaisyuMonthStr = (v6.intValue(o.kaisyuMonth) - 1).ToString() + "週後";
                                break;
                        };

                        // 回収日
                        o.kaisyubiStr = "";
                    }
                    // Double-closing customers get both collection labels blanked. Unlike the
                    // weekly case, the raw kaisyubi value is cleared as well.
                    if (doublePaymentOptEnabled() && (x_paymentType == 3))
                    {
                        // 締日：ダブル支払い
                        // 以下を表示しない
                        // 回収月
                        // 回収日
                        o.kaisyubi = "";
                        o.kaisyuMonthStr = "";
                        o.kaisyubiStr = "";
                    }

                    o.taxCalc = x.TaxCalc;
                    // Code 1 means follow the system. TAXCALCMODE is read and clamped to 1–4, with
                    // out-of-range values becoming 1. The record's own code is then rewritten to
                    // the concrete value plus one, so callers never see 1 here. For example, a
                    // system value of 3 sets taxCalc to "4" and the label 一括. Codes 2 to 5 are
                    // shown directly, and any other code leaves the label empty.
                    switch (v6.intValue(o.taxCalc))
                    {
                        case 1:
                            {
                                var s = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXCALCMODE"));
                                if ((s < 1)
                                    || (s > 4))
                                {
                                    s = 1;
                                }

                                switch (s)
                                {
                                    case 1:
                                        o.taxCalc = "2";
                                        o.taxCalcStr = "明細";
                                        break;
                                    case 2:
                                        o.taxCalc = "3";
                                        o.taxCalcStr = "伝票";
                                        break;
                                    case 3:
                                        o.taxCalc = "4";
                                        o.taxCalcStr = "一括";
                                        break;
                                    case 4:
                                        o.taxCalc = "5";
                                        o.taxCalcStr = "なし";
                                        break;
                                    default:
                                        Debug.Assert(false);
                                        break;
                                }
                            }
                            break;

                        case 2:
                            o.taxCalcStr = "明細";
                            break;

                        case 3:
                            o.taxCalcStr = "伝票";
                            break;

                        case 4:
                            o.taxCalcStr = "一括";
                            break;

                        case 5:
                            o.taxCalcStr = "なし";
                            break;

                        default:
                            break;
                    };
                    o.taxHasu = x.TaxHasu;
                    // Same follow-the-system pattern as the tax method: code 1 reads TAXROUND,
                    // clamps it to 1–3 with 1 as fallback, and stores system value plus one. So a
                    // system value of 2 becomes "3", 切上. Codes 2 to 4 are labeled directly.
                    switch (v6.intValue(o.taxHasu))
                    {
                        case 1:
                            {
                                var s = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "TAXROUND"));
                                if ((s < 1)
                                    || (s > 3))
                                {
                                    s = 1;
                                }
                                switch (s)
                                {
                                    case 1:
                                        o.taxHasu = "2";
                                        o.taxHasuStr = "切捨";
                                        break;

                                    case 2:
                                        o.taxHasu = "3";
                                        o.taxHasuStr = "切上";
                                        break;

                                    case 3:
                                        o.taxHasu = "4";
                                        o.taxHasuStr = "四捨五入";
                                        break;

                                    default:
                                        Debug.Assert(false);
                                        break;
                                };
                            }
                            break;

                        case 2:
                            o.taxHasuStr = "切捨";
                            break;

                        case 3:
                            o.taxHasuStr = "切上";
                            break;

                        case 4:
                            o.taxHasuStr = "四捨五入";
                            break;

                        default:
                            break;
                    };
                    o.systemAutoKansan = x.SystemAutoKansan;
                    // Code 1 resolves through JIDOUKANSAN, where 1 means する and 2 means しない, with
                    // out-of-range values treated as 1. The code is rewritten to 2 or 3 to match
                    // the direct codes below.
                    switch (v6.intValue(o.systemAutoKansan))
                    {
                        case 1:
                            {
                                var s = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "JIDOUKANSAN"));
                                if ((s < 1)
                                    || (s > 2))
                                {
                                    s = 1;
                                }
                                switch (s)
                                {
                                    case 1:
                                        o.systemAutoKansan = "2";
                                        o.systemAutoKansanStr = "する";
                                        break;

                                    case 2:
                                        o.systemAutoKansan = "3";
                                        o.systemAutoKansanStr = "しない";
                                        break;

                                    default:
                                        Debug.Assert(false);
                                        break;
                                };
                            }
                            break;

                        case 2:
                            o.systemAutoKansanStr = "する";
                            break;

                        case 3:
                            o.systemAutoKansanStr = "しない";
                            break;

                        default:
                            break;
                    };
                    o.systemAutoHoliday = x.SystemHoliday;
                    // Same pattern for holiday delivery, resolved through KYUJITSUHAITATSU with 1
                    // as the fallback and the result rewritten to 2 or 3.
                    switch (v6.intValue(o.systemAutoHoliday))
                    {
                        case 1:
                            {
                                var s = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "KYUJITSUHAITATSU"));
                                if ((s < 1)
                                    || (s > 2))
                                {
                                    s = 1;
                                }
                                switch (s)
                                {
                                    case 1:
                                        o.systemAutoHoliday = "2";
                                        o.systemAutoHolidayStr = "する";
                                        break;

                                    case 2:
                                        o.systemAutoHoliday = "3";
                                        o.systemAutoHolidayStr = "しない";
                                        break;

                                    default:
                                        Debug.Assert(false);
                                        break;
                                };
                            }
                            break;

                        case 2:
                            o.systemAutoHolidayStr = "する";
                            break;

                        case 3:
                            o.systemAutoHolidayStr = "しない";
                            break;

                        default:
                            break;
                    };
                    o.prnSeikyu = x.PrnSeikyuResign;
                    // Unlike the neighbouring settings, there is no follow-the-system code here. 1
                    // is する and 2 is しない, and the raw value is kept as read.
                    switch (v6.intValue(o.prnSeikyu))
                    {
                        case 1:
                            o.prnSeikyuStr = "する";
                            break;

                        case 2:
                            o.prnSeikyuStr = "しない";
                            break;

                        default:
                            break;
                    };

                    o.zandakaPrn = x.ZandakaPrn;
                    // Code 1 resolves through ZENKAIZANDAKA. Here an out-of-range system value
                    // falls back to 2, しない, not to 1 as in the tax and auto settings. The result
                    // is rewritten to "2" or "3".
                    switch (v6.intValue(o.zandakaPrn))
                    {
                        case 1:
                            {
                                var s = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "ZENKAIZANDAKA"));
                                if ((s < 1)
                                    || (s > 2))
                                {
                                    s = 2;
                                }
                                switch (s)
                                {
                                    case 1:
                                        o.zandakaPrn = "2";
                                        o.zandakaPrnStr = "する";
                                        break;

                                    case 2:
                                        o.zandakaPrn = "3";
                                        o.zandakaPrnStr = "しない";
                                        break;

                                    default:
                                        Debug.Assert(false);
                                        break;
                                };
                            }
                            break;

                        case 2:
                            o.zandakaPrnStr = "する";
                            break;

                        case 3:
                            o.zandakaPrnStr = "しない";
                            break;

                        default:
                            break;
                    };

                    o.bankICode = x.BankICode;
                    o.bankIName = db.Bank.GetName(o.bankICode);
                    o.bankIType = x.BankIType;
                    // 1 銀行, 2 郵貯 and 3 ＪＡ are labeled. Every other value, including anything
                    // unrecognised, is shown as ほか rather than empty.
                    switch (v6.intValue(o.bankIType))
                    {
                        case 1:
                            o.bankITypeStr = "銀行";
                            break;

                        case 2:
                            o.bankITypeStr = "郵貯";
                            break;

                        case 3:
                            o.bankITypeStr = "ＪＡ";
                            break;

                        default:
                            o.bankITypeStr = "ほか";
                            break;
                    };
                    o.bankCode = x.BankICode;
                    o.bankName = x.BankName;
                    o.bankShitenName = x.BankShitenName;
                    o.bankType = x.BankType;
                    // Only 1 普通 and 2 当座 get labels. Any other value sets an explicit empty
                    // string.
                    switch (v6.intValue(o.bankType))
                    {
                        case 1:
                            o.bankTypeStr = "普通";
                            break;

                        case 2:
                            o.bankTypeStr = "当座";
                            break;

                        default:
                            o.bankTypeStr = "";
                            break;
                    };

                    o.bankNum = x.BankNum;
                    o.bankMeigi = x.BankMeigi;
                    o.banktksCode = x.BankTksCode;

                    o.pointMode = x.PointMode;
                    // Code 1 resolves through POINT, read with v6._getini. An out-of-range value
                    // falls back to 2, しない, and the code is rewritten to "2" or "3" like the other
                    // follow-the-system fields.
                    switch (v6.intValue(o.pointMode))
                    {
                        case 1:
                            {
                                var s = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "POINT"));
                                if ((s < 1)
                                    || (s > 2))
                                {
                                    s = 2;
                                }

                                switch (s)
                                {
                                    case 1:
                                        o.pointMode = "2";
                                        o.pointModeStr = "する";
                                        break;

                                    case 2:
                                        o.pointMode = "3";
                                        o.pointModeStr = "しない";
                                        break;

                                    default:
                                        Debug.Assert(false);
                                        break;
                                };
                            }
                            break;

                        case 2:
                            o.pointModeStr = "する";
                            break;

                        case 3:
                            o.pointModeStr = "しない";
                            break;

                        default:
                            break;
                    };
                    o.point = x.Point;
                    o.bikou = x.memo1;

                    // Ten sort keys in fixed slots: 0 id, 1 code, 2 the stored kana index, 3
                    // postcode, 4 birthExp, 5 delivery course and number, 6 collection course and
                    // number, 7 introduce section and introducer, 8 contract date, 9 contract flag
                    // and cancellation date. Every compound key except 5 and 6 ends with
                    // getINDEXKETA of the code, so records equal in the leading part are ordered
                    // by customer code. Slots 5 and 6 use the values chosen by the course-type
                    // scan.
                    o.sortIndex[0] = v6.getINDEXKETA(o.id.ToString());
                    o.sortIndex[1] = v6.getINDEXKETA(o.code);
                    o.sortIndex[2] = x.KANAINDEX;
                    o.sortIndex[3] = o.postCode + v6.getINDEXKETA(o.code);
                    o.sortIndex[4] = o.birthExp + v6.getINDEXKETA(o.code);
                    o.sortIndex[5] = v6.getINDEXKETA(o.HCourse) + v6.getINDEXKETA(o.HCourseNum);
                    o.sortIndex[6] = v6.getINDEXKETA(o.SCourse) + v6.getINDEXKETA(o.SCourseNum);
                    o.sortIndex[7] = v6.getINDEXKETA(o.IntroduceSection) + v6.getINDEXKETA(o.intoroduce) + v6.getINDEXKETA(o.code);
                    o.sortIndex[8] = o.keiyakuDate + v6.getINDEXKETA(o.code);
                    o.sortIndex[9] = o.KFlag + o.kaiyakuDate + v6.getINDEXKETA(o.code);
                }
            }
            return o;
        }

        // *******************************
        // プリンタ設定（請求書印刷）
        // *******************************
        public void prnSetting_bill()
        {
            // The two follow-up checks run only when this dialog returns OK. Each compares a
            // setting read from db.Sys, where 1 means printing is on, with a detail-done flag read
            // through v6._getini. The prompt and sub-dialog appear only when printing is on and
            // the flag is not yet 1. Cancelling the sub-dialog leaves the flag unset, so the
            // prompt returns after the next OK.
            wndOutputPrnSetting_Bill w = new wndOutputPrnSetting_Bill(db);
            if (w.ShowDialog() == DialogResult.OK)
            {
                // 店名印刷設定
                int syuryou = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "SHOPNAME"));
                int seitei = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "SHOPNAMESET"));
                // The shop-name check comes first, so when both follow-ups are needed the user
                // sees the shop-name dialog before the envelope dialog.
                if ((syuryou == 1)
                    && (seitei != 1))
                {
                    // 店名印刷が「する」で詳細設定が済んでいない
                    v6.sxMsgBoxInfo("店名印刷の詳細設定を行って下さい。", "請求書の印刷設定");
                    prnSetting_bill_ShopName();
                }

                // 封筒印刷設定
                syuryou = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "FUTOPRN"));
                seitei = v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "FUTOPRNSET"));
                if ((syuryou == 1)
                    && (seitei != 1))
                {
                    // 封筒印刷が「する」で詳細設定が済んでいない
                    v6.sxMsgBoxInfo("封筒印刷の詳細設定を行って下さい。", "請求書の印刷設定");
                    prnSetting_bill_Futo();
                }
            }
            // Disposed whether or not the user pressed OK, because ShowDialog does not dispose the
            // form it shows.
            w.Dispose();
        }

        // *******************************
        // プリンタ設定（請求書印刷・店名印刷）
        // *******************************
        public void prnSetting_bill_ShopName()
        {
            wndOutputPrnSetting_BillShop s = new wndOutputPrnSetting_BillShop(db);
            // The SHOPNAMESET flag is written only on OK. This flag is what prnSetting_bill
            // checks, so cancelling keeps the reminder active.
            if (s.ShowDialog() == DialogResult.OK)
            {
                // 詳細設定が成功したらフラグを立てる
                v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "SHOPNAMESET", "1");
            }
            s.Dispose();
        }

        // *******************************
        // プリンタ設定（請求書印刷・封筒印刷）
        // *******************************
        public void prnSetting_bill_Futo()
        {
            wndOutputPrnSetting_Futo f = new wndOutputPrnSetting_Futo(db);
            // On OK, writes FUTOPRNSET as "1", which stops prnSetting_bill from asking again.
            if (f.ShowDialog() == DialogResult.OK)
            {
                // 詳細設定が成功したらフラグを立てる
                v6._putini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "FUTOPRNSET", "1");
            }
            f.Dispose();
        }

        // *******************************
        // プリンタ設定（NHS・SKS）
        // *******************************
        public void prnSetting_invoice(int left, int top)
        {
            // professionalEnabled returns true, so the selection dialog opens here and the message
            // box in the else branch is not reached.
            if (professionalEnabled())
            {
                wndOutputPrnSetting_NSSel w = new wndOutputPrnSetting_NSSel(left, top, db);
                if (w.ShowDialog() == DialogResult.OK)
                {
                    // result 1 opens the list of NHS printer slots and 2 the SKS slots. Any other
                    // result does nothing. The chosen slot code goes through intValue and becomes
                    // the slot number for the setting dialog.
                    switch (w.result)
                    {
                        case 1:
                            wndOutputPrnSetting_NHSSearch s1 = new wndOutputPrnSetting_NHSSearch(8, null, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\NHS", Resources.qdeliicon, v6);
                            if (s1.ShowDialog() == DialogResult.OK)
                            {
                                prnSetting_invoice_nhs(v6.intValue(s1.SelectedCode));
                            }
                            s1.Dispose();
                            break;

                        case 2:
                            // zandakaZeroMode_for_pwb is called here and again on OK. Each call
                            // re-reads the three ZENKAIZANDAKA flags, so both dialogs see the
                            // current stored values.
                            wndOutputPrnSetting_SKSSearch s2 = new wndOutputPrnSetting_SKSSearch(8, null, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\SKS", zandakaZeroMode_for_pwb(), Resources.qdeliicon, v6);
                            if (s2.ShowDialog() == DialogResult.OK)
                            {
                                prnSetting_invoice_sks(v6.intValue(s2.SelectedCode), zandakaZeroMode_for_pwb());
                            }
                            s2.Dispose();
                            break;
                    }
                }
                w.Dispose();
            }
            else
            {
                v6.sxMsgBoxCritical("この機能はオプション用の機能です\n(設定できません)", "プリンタ設定");
            }
        }

        // *******************************
        // プリンタ設定（納品伝票）
        // *******************************
        public void prnSetting_invoice_nhs(int number)
        {
            // Runs the shared initializer first, which prepares the slot's printer settings under
            // PRINTER\NHS plus the number and returns the tax mode passed to the dialog. For
            // number 3, both the initializer and this dialog use the key ending in NHS3, so they
            // address the same slot.
            int taxMode = prnSetting_invoice_nhs_sks_init("NHS", number);

            var s = new wndOutputPrnSetting_NHS(number, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\NHS" + number.ToString(), db.dbNHSHankoImgPath(number), db.Unit.GetDefault(), taxMode, NhsExtraFormat, Resources.qdeliicon, v6);
            s.ShowDialog();
            s.Dispose();
        }

        // *******************************
        // プリンタ設定（卸し伝票）
        // *******************************
        public void prnSetting_invoice_sks(int number, _504_PrnWholeSaleBill.ZANDAKAZEROMODE z)
        {
            // Same order as the NHS setter: initialize the SKS slot, then open its dialog with the
            // same slot key, the tax mode and the balance-zero flags z.
            int taxMode = prnSetting_invoice_nhs_sks_init("SKS", number);

            var s = new wndOutputPrnSetting_SKS(number, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\SKS" + number.ToString(), db.dbSKSHankoImgPath(number), db.Unit.GetDefault(), taxMode, z, Resources.qdeliicon, v6);
            s.ShowDialog();
            s.Dispose();
        }

        // *******************************
        // 納品伝票・卸し伝票初期化
        // *******************************
        public int prnSetting_invoice_nhs_sks_init(string r, int number)
        {
            // Shop address, name and phone are read through v6._getini under the COMMON key. An
            // empty shop name falls back to USERNAME under the LIC key. The phone line always
            // starts with "TEL:", even when SHOPTEL is empty.
            string d = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
            int taxMode = db.Tax.TaxMode();
            string s1 = v6._getini(d, "SHOPADDR1");
            string s2 = v6._getini(d, "SHOPADDR2");
            string s3 = v6._getini(d, "SHOPNAME");
            if (s3.Length == 0)
            {
                s3 = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\LIC", "USERNAME");
            }
            string s4 = "TEL:" + v6._getini(d, "SHOPTEL");

            // The slot key is the printer root plus r plus the number, for example "SKS" and 2
            // give a key ending in SKS2.
            string folder = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\" + r + number.ToString();
            // 初期化
            if (r.Equals("SKS"))
            {
                string o1 = v6._getini(d, "SHOPZIPCODE");
                string o2 = "";
                string o3 = "";

                _504_PrnWholeSaleBill p = new _504_PrnWholeSaleBill(v6, "2019/10/01", db.Tax.InvoiceMode());
                p.settingReadreg(number, folder, o1, s1, s2, s3, s4, o2, o3);
                return taxMode;
            }
            else
            {
                _503_PrnWholeSaleInvoice p = new _503_PrnWholeSaleInvoice(v6, "2019/10/01", db.Tax.InvoiceMode());
                p.settingReadreg(number, folder, s1, s2, s3, s4);
                return taxMode;
            }
        }

        // *******************************
        // プリンタ設定（一般帳票）
        // *******************************
        public void prnSetting_public()
        {
            // Opens the general-report printer dialog on its own PUBLIC key. Nothing is checked
            // before or after.
            wndOutputPrnSetting_Public s = new wndOutputPrnSetting_Public("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC", "一般帳票プリンタ設定", v6, Resources.qdeliicon);
            s.ShowDialog();
            s.Dispose();
        }

        // *******************************
        // プリンタ設定（宛名ラベル印刷）
        // *******************************
        public void prnSetting_label()
        {
            // The label layout file is LABELPREFERENCE.TXT inside db.datapath(). prn_label and
            // this dialog must use the same path to share layouts.
            wndOutputPrnSetting_Label s = new wndOutputPrnSetting_Label("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\LABEL", db.datapath() + "\\LABELPREFERENCE.TXT", "ラベル印刷プリンタ設定", "得意先", v6, Resources.qdeliicon);
            s.ShowDialog();
            s.Dispose();
        }

        public void prnSetting_Delivery()
        {
            // Modal delivery-print setting dialog, disposed as soon as it closes.
            wndOutputPrnSetting_Delivery d = new wndOutputPrnSetting_Delivery(db);
            d.ShowDialog();
            d.Dispose();
        }

        public void prnSetting_Honsu()
        {
            // Modal count-print setting dialog, disposed as soon as it closes.
            wndOutputPrnSetting_Count h = new wndOutputPrnSetting_Count(db);
            h.ShowDialog();
            h.Dispose();
        }

        public void prnSetting_BillPostOffice()
        {
            // postofficePaymentEnabled returns true, so the dialog always opens here.
            if (postofficePaymentEnabled())
            {
                wndOutputPrnSetting_BillPostOffice p = new wndOutputPrnSetting_BillPostOffice(db);
                p.ShowDialog();
                p.Dispose();
            }
        }
        public void prnSetting_PartTimeJob()
        {
            // partTimejobEnabled returns true, so the dialog always opens here.
            if (partTimejobEnabled())
            {
                wndOutputPrnSetting_As w = new wndOutputPrnSetting_As(db);
                w.ShowDialog();
                w.Dispose();
            }
        }

        /// <summary>
        /// INITIALIZE is read twice on purpose. When it is not 1, the user is prompted and the
        /// setting dialog opens. The second read decides whether printing proceeds, so if the
        /// dialog is closed without completing setup, the method returns without printing and
        /// without a further message. data and dataSize go to the print dialog unchanged.
        /// </summary>
        public void prn_label(List<TKSLISTDType> data, int dataSize)
        {
            // 初期化チェック
            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\LABEL", "INITIALIZE")) != 1)
            {
                // ラベル印刷設定
                v6.sxMsgBoxInfo("ラベル印刷を行うため設定を行って下さい。", "ラベル印刷");
                prnSetting_label();
            }

            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\LABEL", "INITIALIZE")) == 1)
            {
                wndTksDMListOutputLabelPrn s = new wndTksDMListOutputLabelPrn(data, dataSize, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\LABEL", db.datapath() + "\\LABELPREFERENCE.TXT", db);
                s.ShowDialog();
                s.Dispose();
            }
        }

        /// <summary>
        /// Returns 0 without touching data when v6.lenDir(path) is false. Otherwise returns the
        /// count reported by pd.label_preference_get. data is passed by ref, so the callee may
        /// replace the caller's array, and max is passed through as the limit.
        /// </summary>
        public int prnSetting_label_preference_get(string path, ref _500_Prn.SEALTMPLATETYPE[] data, int max)
        {
            int r = 0;
            if (v6.lenDir(path))
            {
                r = pd.label_preference_get(path, ref data, max);
            }

            return r;
        }

        /// <summary>
        /// v6.kill runs on the file before pd writes it, so the new content replaces the old file
        /// rather than being added to it.
        /// </summary>
        public void prnSetting_label_preference_set(string path, _500_Prn.SEALTMPLATETYPE[] data, int size)
        {
            v6.kill(path);

            pd.label_preference_set(path, data, size);
        }

        public void prnSetting_hagaki()
        {
            // The postcard dialog receives prnSetting_hagaki_preferenceShop as a callback, so it
            // can open the shop settings dialog itself. It also gets the COMMON key and the names
            // of the shop fields it should read there.
            wndOutputPrnSetting_Hagaki.preferenceShop ps = new wndOutputPrnSetting_Hagaki.preferenceShop(prnSetting_hagaki_preferenceShop);
            wndOutputPrnSetting_Hagaki hg = new wndOutputPrnSetting_Hagaki("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\HAGAKI", db.datapath() + "\\HAGAKIPREFERENCE.TXT", "ハガキ宛名印刷プリンタ設定", ps, Resources.fututate, Resources.futuyoko, Resources.nengatate, Resources.nengayoko, Resources.whitetate, Resources.whiteyoko, "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPZIPCODE", "SHOPADDR1", "SHOPADDR2", "SHOPNAME", "SHOPTEL", "SHOPFAX", v6, Resources.qdeliicon);
            hg.ShowDialog();
            hg.Dispose();
        }

        /// <summary>
        /// Same two-read pattern as prn_label: prompt and open the postcard settings when
        /// INITIALIZE is not 1, then print only if the second read finds 1. The postcard print
        /// dialog gets the same shop-field key names as the setting dialog.
        /// </summary>
        public void prn_hagaki(List<TKSLISTDType> data, int dataSize)
        {
            // 初期化チェック
            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\HAGAKI", "INITIALIZE")) != 1)
            {
                // ハガキ宛名印刷設定
                v6.sxMsgBoxInfo("ハガキ宛名印刷を行うため設定を行って下さい。", "ハガキ宛名印刷");
                prnSetting_hagaki();
            }

            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\HAGAKI", "INITIALIZE")) == 1)
            {
                wndTksDMListOutputHagakiPrn s = new wndTksDMListOutputHagakiPrn(data, dataSize, "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\HAGAKI", db.datapath() + "\\HAGAKIPREFERENCE.TXT", "SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SHOPZIPCODE", "SHOPADDR1", "SHOPADDR2", "SHOPNAME", "SHOPTEL", "SHOPFAX", db);
                s.ShowDialog();
                s.Dispose();
            }
        }

        /// <summary>
        /// Opened both directly and through the postcard dialog's callback, and always disposed
        /// after it closes.
        /// </summary>
        public void prnSetting_hagaki_preferenceShop()
        {
            wndPreference_Shop w = new wndPreference_Shop(db);
            w.ShowDialog();
            w.Dispose();
        }

        /// <summary>
        /// Same contract as the label reader: 0 when v6.lenDir(path) fails, otherwise the count
        /// from pd, with data passed by ref and bounded by max.
        /// </summary>
        public int prnSetting_hagaki_preference_get(string path, ref _500_Prn.HAGAKITMPLATETYPE[] data, int max)
        {
            int r = 0;
            if (v6.lenDir(path))
            {
                r = pd.hagaki_preference_get(path, ref data, max);
            }

            return r;
        }

        /// <summary>
        /// Deletes the existing file before pd writes it, as the label writer does.
        /// </summary>
        public void prnSetting_hagaki_preference_set(string path, _500_Prn.HAGAKITMPLATETYPE[] data, int size)
        {
            v6.kill(path);

            pd.hagaki_preference_set(path, data, size);
        }

        /// <summary>
        /// Each flag is stored as an int, where 1 means true and 2 means false. The getters treat
        /// every value except 1 as false, so 0 from an unset setting reads as false. The setters
        /// only ever write 1 or 2.
        /// </summary>
        public struct ZANDAKAZEROMODE
        {
            public int S0Int;
            public int S1Int;
            public int S2Int;

            public bool S0
            {
                get { return (S0Int == 1); }
                set { S0Int = (value ? 1 : 2); }
            }

            public bool S1
            {
                get { return (S1Int == 1); }
                set { S1Int = (value ? 1 : 2); }
            }

            public bool S2
            {
                get { return (S2Int == 1); }
                set { S2Int = (value ? 1 : 2); }
            }
        }

        /// <summary>
        /// Reads ZENKAIZANDAKA_1 to _3 under COMMON into S0 to S2. o is declared without new, so
        /// all three fields must be assigned before it is returned.
        /// </summary>
        public ZANDAKAZEROMODE zandakaZeroMode()
        {
            ZANDAKAZEROMODE o;
            string d = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
            o.S0Int = v6.intValue(v6._getini(d, "ZENKAIZANDAKA_1"));
            o.S1Int = v6.intValue(v6._getini(d, "ZENKAIZANDAKA_2"));
            o.S2Int = v6.intValue(v6._getini(d, "ZENKAIZANDAKA_3"));
            return o;
        }

        /// <summary>
        /// Copies the three raw ints field by field into the printer library's own ZANDAKAZEROMODE,
        /// so both types keep the 1/2 meaning.
        /// </summary>
        public _504_PrnWholeSaleBill.ZANDAKAZEROMODE zandakaZeroMode_for_pwb()
        {
            _504_PrnWholeSaleBill.ZANDAKAZEROMODE o;

            ZANDAKAZEROMODE o2 = zandakaZeroMode();
            o.S0Int = o2.S0Int;
            o.S1Int = o2.S1Int;
            o.S2Int = o2.S2Int;

            return o;
        }

        /// <summary>
        /// Plain holder for the shop details printed on bills.
        /// </summary>
        public struct ASCOMPANY
        {
            public string addr1;
            public string addr2;
            public string name;
            public string predident;
            public string tel;
        }

        // *******************************
        // 請求書上の配達店情報を出力
        // *******************************
        public ASCOMPANY asCompany()
        {
            // Starts from the shop settings under COMMON, with the same USERNAME fallback for an
            // empty name as the slip initializer. When SET under the PRINTER\AS key in db.Sys is
            // 1, all five fields are replaced by the values stored there as read, with no USERNAME
            // fallback for the name.
            ASCOMPANY o;
            string d = "SOFTWARE\\MITEBEX\\QDELI5\\COMMON";
            o.addr1 = v6._getini(d, "SHOPADDR1");
            o.addr2 = v6._getini(d, "SHOPADDR2");
            o.name = v6._getini(d, "SHOPNAME");
            if (o.name.Length == 0)
            {
                o.name = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\LIC", "USERNAME");
            }

            o.predident = v6._getini(d, "SHOPCEO");
            o.tel = v6._getini(d, "SHOPTEL");

            string d2 = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\AS";
            if (v6.intValue(db.Sys.GetValue(d2, "SET")) == 1)
            {
                o.addr1 = db.Sys.GetValue(d2, "ADDR1");
                o.addr2 = db.Sys.GetValue(d2, "ADDR2");
                o.name = db.Sys.GetValue(d2, "NAME");
                o.predident = db.Sys.GetValue(d2, "CEO");
                o.tel = db.Sys.GetValue(d2, "TEL");
            }

            return o;
        }

        /// <summary>
        /// True when the LICENCEKEY under this option's key is non-empty. The key's content is not
        /// checked further.
        /// </summary>
        public bool zalvenoroptEnabled()
        {
            bool r = false;

            if (v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\OPTION\\ZALVENOR", "LICENCEKEY").Length > 0)
            {
                r = true;
            }

            return r;
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public bool zalvenoropt_font_large_Enabled()
        {
            return true;
        }

        /// <summary>
        /// Same test as the option above: any non-empty LICENCEKEY under the BRANEZA option key
        /// turns it on.
        /// </summary>
        public bool branezaoptEnabled()
        {
            bool r = false;

            if (v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\OPTION\\BRANEZA", "LICENCEKEY").Length > 0)
            {
                r = true;
            }

            return r;
        }

        /// <summary>
        /// Returns true, so tksDType_GetData's weekly closing and collection labels depend only on
        /// the customer's payment type.
        /// </summary>
        public bool weeklyPaymentOptEnabled()
        {
            return true;
        }

        /// <summary>
        /// Returns true, so the double-closing labels in tksDType_GetData apply to every customer
        /// with payment type 3.
        /// </summary>
        public bool doublePaymentOptEnabled()
        {
            return true;
        }

        // ハイフン伝票の入力モード設定
        public bool hChangeMode()
        {
            // HCOURSECHANGE of 1 gives true. 2, and any value outside 1 to 2 after clamping, gives
            // false. So an unset setting reads as false.
            bool r = true;
            int i = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "HCOURSECHANGE"));
            if ((i < 1)
                || (i > 2))
            {
                i = 2;
            }

            if (i == 2)
            {
                r = false;
            }

            return r;
        }

        /// <summary>
        /// Same rule for SCOURSECHANGE: only 1 gives true, and unset or out-of-range values give
        /// false.
        /// </summary>
        public bool sChangeMode()
        {
            bool r = true;
            int i = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "SCOURSECHANGE"));
            if ((i < 1)
                || (i > 2))
            {
                i = 2;
            }

            if (i == 2)
            {
                r = false;
            }

            return r;
        }

        public bool postofficePaymentEnabled()
        {
            // Returns true, which lets prnSetting_BillPostOffice always open its dialog.
            return true;
        }

        public bool barcodePaymentEnabled()
        {
            // True only when BERCODEPAYMENTINPUT under COMMON has intValue exactly 1.
            return v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "BERCODEPAYMENTINPUT")) == 1;
        }

        public bool partTimejobEnabled()
        {
            // Returns true, which lets prnSetting_PartTimeJob always open its dialog.
            return true;
        }

        // ポイント
        public bool pointEnabled()
        {
            // Delegates to the point table's current conditions. Unlike the fixed switches, this
            // can change with stored data.
            return db.Point.getConditions().enabled;
        }

        public bool professionalEnabled()
        {
            // Returns true, which lets prnSetting_invoice open the slip selection dialog.
            return true;
        }

        // 納品伝票の項目数設定
        public bool NhsExtraFormat()
        {
            // Returns true. The method itself is passed as a delegate to the NHS setting dialog,
            // so the dialog can call it when it needs the value.
            return true;
        }

        /// <summary>
        /// db.Tpw.Enabled() chooses between the two sale windows, which both receive the same four
        /// arguments. Show is modeless, so this returns at once. A WinForms form shown with Show is
        /// disposed when it closes, so no Dispose call is needed here.
        /// </summary>
        public void wndSaleOpen(int mode, int id, string date, string tks)
        {
            if (db.Tpw.Enabled())
            {
                wndSale2Tpw s = new wndSale2Tpw(mode, id, date, tks, db);
                s.Show();
            }
            else
            {
                wndSale2 s = new wndSale2(mode, id, date, tks, db);
                s.Show();
            }
        }

        public bool InvoiceEnabled()
        {
            return db.Sys.InvoiceEnabled();
        }

        public void InvoiceClose()
        {
            int i;

            // Phase one asks each matching process to close its main window, waiting 500 ms after
            // each request and 100 ms between rounds. It stops in the first round that finds no
            // match, and gives up after 100 rounds. A process that never closes keeps this loop
            // busy for at least 60 seconds, since each round takes at least 500 plus 100 ms.
            for (i = 0; i < 100; i++)
            {
                bool e = true;
                foreach (Process proc in Process.GetProcesses())
                {
                    if (proc.ProcessName.Equals("q5invoice"))
                    {
                        e = false;
                        proc.CloseMainWindow();
                        v6.sleep(500);
                    }
                }
                if (e)
                {
                    break;
                }
                v6.sleep(100);
            }

            // Phase two repeats the same scan but calls Kill on any process still running. It has
            // the same 100-round limit and the same pauses, and stops as soon as a round finds
            // none.
            for(i=0; i<100; i++){
                bool e = true;
                foreach (Process proc in Process.GetProcesses())
                {
                    if (proc.ProcessName.Equals("q5invoice"))
                    {
                        e = false;
                        proc.Kill();
                        v6.sleep(500);
                    }
                }

                if (e)
                {
                    break;
                }
                v6.sleep(100);
            }
        }

        /// <summary>
        /// A reference type, so a List of these holds shared instances: changing selection through
        /// one list entry changes the same object everywhere it is referenced. tksDType_GetData
        /// assigns every field before returning.
        /// </summary>
        public class TKSLISTDType
        {
            /// <summary>
            /// Set to false by tksDType_GetData and not changed by it afterwards. It is free for
            /// list screens to toggle.
            /// </summary>
            public bool selection;

            /// <summary>
            /// -1 means no customer was found for the requested code. Otherwise it holds the
            /// database id, which also feeds sort key 0.
            /// </summary>
            public int id;
            public string code;
            public string name;
            public string keisyo;
            public string kana;
            public string shortName;
            public string KFlag;
            public string KFlagStr;
            public string keiyakuDate;
            public string kaiyakuDate;

            public string sex;
            public string sexStr;

            public string birthYear;
            public string birthMonth;
            public string birthDay;
            public string birth;
            public string birthExp;
            public string yearsOld;

            public string tksClass1;
            public string tksClass1name;
            public string tksClass2;
            public string tksClass2name;
            public string tksClass3;
            public string tksClass3name;

            public string deliveryClass;
            public string deliveryClassName;

            public string staff;
            public string staffname;

            public string paymentClass;
            public string paymentClassName;

            public string seikyusakiCode;
            public string seikyusakiName;

            public string postCode;
            public string addr1;
            public string addr2;
            public string mapMage;

            public string tel;
            public string telnumonly;
            public string telunder4;
            public string fax;
            public string faxnumonly;
            public string faxunder4;
            public string handyPhone;
            public string handyPhonenumonly;
            public string handyPhoneunder4;

            public string DMResign;
            public string DMResignStr;
            public string PCMail;
            public string PCMailResign;
            public string PCMailResignStr;
            public string HPMail;
            public string HPMailResign;
            public string HPMailResignStr;

            public string HCourse;
            public string HCourseName;
            public string HCourseNum;
            public string SCourse;
            public string SCourseName;
            public string SCourseNum;

            public string Course01;
            public string Course01Name;
            public string CourseNum01;
            public string Course02;
            public string Course02Name;
            public string CourseNum02;
            public string Course03;
            public string Course03Name;
            public string CourseNum03;
            public string Course04;
            public string Course04Name;
            public string CourseNum04;
            public string Course05;
            public string Course05Name;
            public string CourseNum05;
            public string Course06;
            public string Course06Name;
            public string CourseNum06;
            public string Course07;
            public string Course07Name;
            public string CourseNum07;
            public string Course08;
            public string Course08Name;
            public string CourseNum08;

            public string HaitatsuMemo1;
            public string HaitatsuMemo2;
            public string HaitatsuMemo3;

            public string Emergency1;
            public string Emergency2;
            public string Emergency3;

            public string IntroduceSection;
            public string IntroduceSectionName;
            public string intoroduce;
            public string intoroduceName;
            public string intoroduceTel;

            public string uriTanka;
            public string uriTankaStr;
            public string uriTankaCode;
            public string uriTankaName;
            public string shimebi;
            public string shimebiStr;
            public string kaisyuMonth;
            public string kaisyuMonthStr;
            public string kaisyubi;
            public string kaisyubiStr;

            public string taxCalc;
            public string taxCalcStr;
            public string taxHasu;
            public string taxHasuStr;
            public string systemAutoKansan;
            public string systemAutoKansanStr;
            public string systemAutoHoliday;
            public string systemAutoHolidayStr;
            public string prnSeikyu;
            public string prnSeikyuStr;

            public string zandakaPrn;
            public string zandakaPrnStr;

            public string bankICode;
            public string bankIName;
            public string bankIType;
            public string bankITypeStr;
            public string bankCode;
            public string bankName;
            public string bankShitenName;
            public string bankType;
            public string bankTypeStr;
            public string bankNum;
            public string bankMeigi;
            public string banktksCode;

            public string pointMode;
            public string pointModeStr;
            public string point;

            public string bikou;

            /// <summary>
            /// Always length 10 when built by tksDType_GetData. The slot meanings are fixed by the
            /// assignments at the end of that method.
            /// </summary>
            public string[] sortIndex;
        }

        /// <summary>
        /// A struct whose string fields are null under default or new. tksdmListWhere returns an
        /// instance with every field set, empty except dmResignMode. Several criteria come in pairs
        /// ending in 1 and 2.
        /// </summary>
        public struct TKSDMLISTWHERE {
            public string kana1;
            public string kana2;

            public string yearsOld1;
            public string yearsOld2;

            public string birthMonth1;
            public string birthMonth2;

            public string sex;

            public string code1;
            public string code2;

            public string tksClass;
            public string staff;
            public string delivery;
            public string payment;
            public string memoStr;
            public string dmResignMode;
            public string kFlag;
            public string keiyakuDate1;
            public string keiyakuDate2;

            public string kaiyakuDate1;
            public string kaiyakuDate2;
            public string IntroduceSection;
            public string intoroduce;

            public string hCourse;
            public string sCourse;

            public string uriTanka;
            public string uriTankaCode;
            public string closeDay;
        }
    }
}

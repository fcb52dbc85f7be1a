/*
 * Turns a numeric function code into the screen or action it stands for, so menu handlers can
 * request a feature by number alone. The constructor copies the database context and the three
 * helpers it carries into fields. Every overload fills in defaults and forwards to the
 * six-argument dispatcher, whose switch builds one window per code. Most windows are shown
 * modelessly and receive the shared database object. Report windows first get a conditions object
 * from the calculation helper, mostly computed for today's date. The bill menu code shows a
 * selection dialog and then calls the dispatcher again with the chosen bill code.
 */
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    // 各プロジェクト固有の処理
    public class _005_Functions
    {

        /// <summary>
        /// Shared context passed to every window; the module, calculation and VB6-style helper
        /// fields below are taken from it, so all of them refer to the instances this object holds.
        /// </summary>
        _020_db db;
        _010_Module md;
        _008_Calc calc;
        _900_VB6Modules v6;

        /// <summary>
        /// All four fields come from the same object, so any helper swapped inside _db after
        /// construction is not seen here. _db must be non-null because its members are read at
        /// once.
        /// </summary>
        public _005_Functions(_020_db _db)
        {
            db = _db;
            md = _db.Md;
            calc = _db.Calc;
            v6 = _db.v6;
        }


        /// <summary>
        /// Used by the bill selection branch to forward the chosen customer code and date to the
        /// bill screens. The course number becomes -1 and the list is null.
        /// </summary>
        public void functionExec(int functionNo, string tksCode, string date2)
        {
            functionExec(functionNo, -1, 0, null, tksCode, date2);
        }
        /// <summary>
        /// Only the function code is given. Cases that read the course get -1, and cases that read
        /// the customer code or date get empty strings.
        /// </summary>
        public void functionExec(int functionNo)
        {
            functionExec(functionNo, -1, 0, null, "", "");
        }
        /// <summary>
        /// Passes a course number through to the course-aware report and route windows; customer
        /// code and date stay empty.
        /// </summary>
        public void functionExec(int functionNo, int courseNo)
        {
            functionExec(functionNo, courseNo, 0, null, "", "");
        }
        /// <summary>
        /// Initialization mode and customer list are read only by the M_TAKUHAI2 case. Other codes
        /// ignore them.
        /// </summary>
        public void functionExec(int functionNo, int courseNo, int initializeMode, string[] tksList)
        {
            functionExec(functionNo, courseNo, initializeMode, tksList, "", "");
        }
        /// <summary>
        /// Full dispatcher; every other overload ends here. A code that matches no case falls out
        /// of the switch with no action and no message, because there is no default branch.
        /// </summary>
        public void functionExec(int functionNo, int courseNo, int initializeMode, string[] tksList, string tksCode, string date2)
        {
            // The case labels are constants from _000_qdeli, apart from two literal numbers
            // further down. Each branch builds its window and ends with break, so only one action
            // runs per call.
            switch (functionNo)
            {
                // 得意先
                case _000_qdeli.F_TkNo:
                    // Customer search is modal. The using block disposes the dialog after its
                    // result is read. Only an OK result sends the selected code to
                    // db.OpenContructWindow; any other result does nothing.
                    using (wndTksSearch wtks = new wndTksSearch("", true, "", "", "", "", db))
                    if (wtks.ShowDialog() == DialogResult.OK)
                    {
                        db.OpenContructWindow(wtks.SelectedCode);
                    }
                    break;


                case _000_qdeli.F_TkJuro:
                    // Scans course slots 0 to 7 and keeps the first whose type is HAITATSU. For
                    // example, if slot 0 is SYUKIN and slot 2 is HAITATSU, the route window opens
                    // for course 2. If no slot matches, the value stays -1.
                    int jyuroCouse = -1;
                    for (int i = 0; i < 8; i++)
                    {
                        if (db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.HAITATSU)
                        {
                            jyuroCouse = i;
                            break;
                        }
                    }

                    // A negative value means no delivery-type course was found, so an error box is
                    // shown instead of the route window.
                    if (jyuroCouse >= 0)
                    {
                        wndJyuro wJyuro = new wndJyuro(jyuroCouse, db);
                        wJyuro.Show();
                    }
                    else
                    {
                        v6.sxMsgBoxCritical("配達コースが設定されていません", "配達順路設定");
                    }
                    break;


                case _000_qdeli.F_SyCJuro:
                    // Same first-match scan as the delivery route, but for SYUKIN courses. The
                    // same route window class is used, and only the course index passed to it
                    // differs.
                    int syucouse = -1;
                    for (int i = 0; i < 8; i++)
                    {
                        if (db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.SYUKIN)
                        {
                            syucouse = i;
                            break;
                        }
                    }

                    // With no collection-type course in slots 0 to 7, the user gets the
                    // "collection course not set" error instead.
                    if (syucouse >= 0)
                    {
                        wndJyuro wJyuro = new wndJyuro(syucouse, db);
                        wJyuro.Show();
                    }
                    else
                    {
                        v6.sxMsgBoxCritical("集金コースが設定されていません", "集金順路設定");
                    }
                    break;

                case _000_qdeli.MC_Delivery:
                    // Which delivery screen opens depends on db.Tpw.Enabled(). When it is on, the
                    // Tpw route screen opens with an empty first argument. Otherwise the delivery
                    // monitor opens for the caller's course.
                    if (db.Tpw.Enabled())
                    {
                        wndJyunro_Tpw wJyunro_Tpw = new wndJyunro_Tpw("", db);
                        wJyunro_Tpw.Show();
                    }
                    else
                    {
                        // Delivery monitor conditions are built from v6.timeToDay(), so the
                        // monitor opens on today's date each time.
                        _008_Calc.MONITORDELIVERYCONDITIONS dConditions = calc.monitorDelivery_conditions(v6.timeToDay());
                        wndMontiorDelivery wMontiorDelivery = new wndMontiorDelivery(courseNo, dConditions, db);
                        wMontiorDelivery.Show();
                    }
                    break;

                case _000_qdeli.MC_CotructProducts:

                    // The mass-change, mass-cancel, mass-stop and mass-price windows below need
                    // only db. They are shown modelessly, so this method returns before the user
                    // finishes and cannot report an outcome.
                    wndContruct_MassChangeProducts wContruct_MassChangeProducts = new wndContruct_MassChangeProducts(db);
                    wContruct_MassChangeProducts.Show();
                    break;

                case _000_qdeli.MC_CotructCancel:
                    wndContruct_MassCancel wContruct_MassCancel = new wndContruct_MassCancel(db);
                    wContruct_MassCancel.Show();
                    // 配食契約大量解除
                    break;

                case _000_qdeli.MC_ConstractStop:
                    wndContruct_MassStop wContruct_MassStop = new wndContruct_MassStop(db);
                    wContruct_MassStop.Show();
                    // 配食契約大量停止
                    break;

                case _000_qdeli.F_mass:
                    wndContruct_MassChangeTanka wContruct_MassChangeTanka = new wndContruct_MassChangeTanka(db);
                    wContruct_MassChangeTanka.Show();
                    //配食契約大量単価変更
                    break;


                case _000_qdeli.M_DELIVERY:
                    // The course index comes straight from the caller, not from a type scan as in
                    // the route cases above. Callers that use an overload without a course pass -1
                    // here.
                    wndJyuro wJyuro2 = new wndJyuro(courseNo, db);

                    wJyuro2.Show();

                    break;

                //長期休み情報	長期休み情報		
                case _000_qdeli.MC_LongVacation:
                    // The long-vacation and temporary-close editors are created with zeros for
                    // their first two arguments and with db.
                    wndLongVacation wLongVacation = new wndLongVacation(0, 0, db);
                    wLongVacation.Show();
                    break;

                //仮休業情報	仮休業情報入力	
                case _000_qdeli.MC_TempClose:
                    wndTempClose wTempClose = new wndTempClose(0, 0, db);
                    wTempClose.Show();
                    break;

                case _000_qdeli.MC_OpenSale:
                    // Opening a sale is left to the module helper. It receives the caller's date
                    // and customer code, which are empty when an overload without them was used.
                    md.wndSaleOpen(0, 0, date2, tksCode);
                    break;

                case _000_qdeli.MC_MonitorSale:

                    // The sale monitor gets conditions built for the MONITOR type of the
                    // calculation helper's sale monitor enum.
                    wndMonitorSale wMonitorSale = new wndMonitorSale(calc.monitorSale_conditions(_008_Calc.MONITORSALETYPE.MONITOR), db);

                    wMonitorSale.Show();
                    break;

                case _000_qdeli.M_SEIKYU:

                    // Reads FUTOPRN from the printer bill key through db.Sys and converts it with
                    // v6.intValue. Any result outside 1 to 2 is forced to 1. For example, 0 or 5
                    // becomes 1, and only 2 stays 2.
                    int futoprn = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "FUTOPRN"));
                    if (futoprn < 1 || futoprn > 2)
                    {
                        futoprn = 1;
                    }
                    // The selection dialog appears when the value is 1 or post-office payment is
                    // enabled. Only a value of 2 with post-office payment off skips the dialog and
                    // goes straight to the plain bill.
                    if (futoprn == 1 || md.postofficePaymentEnabled())
                    {
                        // The modal dialog is disposed by the using block after its result has
                        // been read.
                        using (wndBillSelect1 wBillSelect1 = new wndBillSelect1(db))
                        if (wBillSelect1.ShowDialog() == DialogResult.OK)
                        {
                            // Result 1 opens the plain bill, 2 the bill with the flag set, and 3
                            // the post-office payment bill. Any other value does nothing. Each
                            // choice re-enters this dispatcher with the same customer code and
                            // date.
                            switch (wBillSelect1.result)
                            {
                                case 1:
                                    functionExec(_000_qdeli.L_SEIKYU, tksCode, date2);
                                    break;
                                case 2:
                                    functionExec(_000_qdeli.L_F_SEIKYU, tksCode, date2);
                                    break;
                                case 3:
                                    functionExec(_000_qdeli.L_FUTO_SEIKYU, tksCode, date2);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Without the dialog, the plain bill is opened directly through the same
                        // recursive call.
                        functionExec(_000_qdeli.L_SEIKYU, tksCode, date2);
                    }
                    break;

                case _000_qdeli.M_ZANDAKA:
                    // The outstanding-balance monitor is opened with default bill conditions from
                    // the calculation helper.
                    wndMonitorBill wMonitorBill = new wndMonitorBill(calc.monitorBill_Conditions(), db);
                    wMonitorBill.Show();
                    // 未収一覧表
                    break;

                    // 入金・振分処理		
                case _000_qdeli.M_NYUKIN:
                    // Payment list and payment monitor below both start from
                    // calc.paymentMonitorWhere() but open different windows.
                    wndPaymentList wPaymentList = new wndPaymentList(calc.paymentMonitorWhere(), db);
                    wPaymentList.Show();
                    break;
                case _000_qdeli.MC_NYUKIN:
                    // Payment entry is created with zeros and two empty strings, so no customer is
                    // preselected.
                    wndPayment wPayment = new wndPayment(0, 0, "", "", db);
                    wPayment.Show();
                    break;

                case _000_qdeli.MN_NYUKIN:
                    // Bulk payment entry needs only db.
                    wndPaymentBulk wPaymentBulk = new wndPaymentBulk(db);
                    wPaymentBulk.Show();
                    break;




                case _000_qdeli.M_FDCARD_ENT:
                    // ﾌｧｰﾑﾀﾞｲﾚｯﾄｴﾝﾄﾘｰ
                    wndFD wFD = new wndFD(db);
                    // The FD and FD2 entry windows below take only db.
                    wFD.Show();
                    break;

                case _000_qdeli.M_FDCARD_ENT2:
                    wndFD2 wFD2 = new wndFD2(db);
                    wFD2.Show();
                    break;

                case _000_qdeli.M_NYUKIN_SYBT:
                    //各種入金種別一覧表
                    wndPaymentClassList wPaymentClassList = new wndPaymentClassList(calc.paymentClassListConditions(), db);
                    wPaymentClassList.Show();
                    break;

                case _000_qdeli.MC_SEIKYU_CANCEL:
                    // Bill cancellation receives the caller's customer code. It is empty when the
                    // function was requested without one.
                    wndBillCancel wBillCancel = new wndBillCancel(tksCode, db);
                    wBillCancel.Show();
                    // 納品書請求の取消
                    break;

                case _000_qdeli.MC_NYUKIN_CANCEL:
                    // Payment cancellation takes no customer code; only db is passed.
                    wndPaymentCancel wPaymentCancel = new wndPaymentCancel(db);
                    wPaymentCancel.Show();
                    // 入金の取消
                    break;

                case _000_qdeli.M_NYUKIN_MONITOR:
                    // Uses the same where-condition as the payment list, plus a zero argument.
                    wndPaymentMonitor wPaymentMonitor = new wndPaymentMonitor(calc.paymentMonitorWhere(), 0, db);
                    wPaymentMonitor.Show();
                    break;



                case _000_qdeli.L_SEIKYU:
                    // The plain bill and the next case open the same wndBill class. They differ
                    // only in the boolean: false here, true for L_F_SEIKYU.
                    wndBill wBill1 = new wndBill(tksCode, date2, false, db);
                    wBill1.Show();
                    break;

                case _000_qdeli.L_F_SEIKYU:
                    wndBill wBill2 = new wndBill(tksCode, date2, true, db);
                    wBill2.Show();
                    break;


                case _000_qdeli.L_FUTO_SEIKYU:
                    // The post-office payment bill takes the same customer code and date as the
                    // other bill screens.
                    wndBillPostOfficePayment wBillPostOfficePayment = new wndBillPostOfficePayment(tksCode, date2, db);
                    wBillPostOfficePayment.Show();
                    break;



                case _000_qdeli.MC_NYBAR:
                    // Barcode payment entry starts with two empty strings.
                    wndPaymentBarcode wPaymentBarcode = new wndPaymentBarcode("", "", db);
                    wPaymentBarcode.Show();
                    break;



                // 配食集計表
                case _000_qdeli.M_HAISYOKU_SYUKEI:
                    // The report cases from here follow one pattern. The calculation helper builds
                    // a conditions object for today's date, then the report window gets the
                    // caller's course and those conditions.
                    _008_Calc.MONITORCOUNTCONDITIONS cMonitorCount_conditions = calc.monitorCount_conditions(v6.timeToDay());
                    wndMonitorCount wMonitorCount = new wndMonitorCount(courseNo, cMonitorCount_conditions, db);
                    wMonitorCount.Show();
                    break;

                // 売上報告書
                case _000_qdeli.M_URIAGEHOKOKUSHO:
                    // The sales report takes conditions only, with no course number.
                    wndMonitorBillSaleList wMonitorBillSaleList = new wndMonitorBillSaleList(calc.monitorBillSaleList_conditions(v6.timeToDay()), db);
                    wMonitorBillSaleList.Show();
                    break;

                // 商品配食集計表
                case _000_qdeli.M_SYOHINHAISYOKUSYUKEI:
                    // Product delivery totals take a course and conditions dated today.
                    _008_Calc.MONITORITEMTKSLISTCONDITIONS cMonitorItemTksList_conditions = calc.monitorItemTksList_conditions(v6.timeToDay());
                    wndMonitorItemTksList wMonitorItemTksList = new wndMonitorItemTksList(courseNo, cMonitorItemTksList_conditions, db);
                    wMonitorItemTksList.Show();
                    break;

                // 商品配食一覧
                case _000_qdeli.M_SYOHINHAISYOKU_ITIRAN:
                    // The product delivery list follows the same pattern with its own conditions
                    // type.
                    _008_Calc.MONITORCONTRUCTLISTCONDITIONS cMonitorContructList_conditions = calc.monitorContructList_conditions(v6.timeToDay());
                    wndMonitorContructList wMonitorContructList = new wndMonitorContructList(courseNo, cMonitorContructList_conditions, db);
                    wMonitorContructList.Show();
                    break;

                // 商品配食クロス配食
                case _000_qdeli.M_SYOUHINHAISYOKU_CROSS:
                    // The cross-tabulated product report gets its own conditions type, also dated
                    // today.
                    _008_Calc.MONITORITEMCROSSLISTCONDITIONS cMonitorItemCrossList_conditions = calc.monitorItemCrossList_conditions(v6.timeToDay());
                    wndMonitorItemCrossList wMonitorItemCrossList = new wndMonitorItemCrossList(courseNo, cMonitorItemCrossList_conditions, db);
                    wMonitorItemCrossList.Show();
                    break;

                // 契約増減一覧
                case _000_qdeli.M_KEIYAKU_ZOUGENITIRAN:
                    // The contract increase and decrease list is built the same way.
                    _008_Calc.MONITORCONTRUCTCHANGECONDITIONS cMonitorContructChange_conditions = calc.monitorContructChange_conditions(v6.timeToDay());
                    wndMonitorContructChange wMonitorContructChange = new wndMonitorContructChange(courseNo, cMonitorContructChange_conditions, db);
                    wMonitorContructChange.Show();
                    break;

                // 配食集計・製造用紙
                case _000_qdeli.M_SYOUHINHAISYOKU_PAPER:
                    // The production sheet report also takes the course and today's conditions.
                    _008_Calc.MONITORITEMSALELISTCONDITIONS cMonitorItemSaleList_conditions = calc.monitorItemSaleList_conditions(v6.timeToDay());
                    wndMonitorItemSaleList wMonitorItemSaleList = new wndMonitorItemSaleList(courseNo, cMonitorItemSaleList_conditions, db);
                    wMonitorItemSaleList.Show();
                    break;
                case _000_qdeli.M_KORYO_CK:
                    // Like the sales report above, this variant passes no course, only conditions
                    // dated today.
                    wndMonitorBillSaleList2 wMonitorBillSaleList2 = new wndMonitorBillSaleList2(calc.monitorBillSaleList2_conditions(v6.timeToDay()), db);
                    wMonitorBillSaleList2.Show();
                    break;
                case _000_qdeli.M_SYOUHINHAISYOKURANK:
                    // The product ranking report takes a course and its own conditions type.
                    _008_Calc.MONITORITEMRANKLISTCONDITIONS cMonitorItemRankList_conditions = calc.monitorItemRankList_conditions(v6.timeToDay());
                    wndMonitorItemRankList wMonitorItemRankList = new wndMonitorItemRankList(courseNo, cMonitorItemRankList_conditions, db);
                    wMonitorItemRankList.Show();
                    break;

                // カレンダー型売上推移表
                case _000_qdeli.M_KARENDA_GATA:
                    // The calendar sales report gets conditions built without a date argument.
                    wndMonitorCalender wMonitorCalender = new wndMonitorCalender(calc.monitorCalenderConditions(), db);
                    wMonitorCalender.Show();
                    break;

                // 商品停止別一覧
                //商品開始別一覧
                //契約停止一覧
                //契約開始一覧
                case _000_qdeli.M_KEIYAKU_TEISI:
                    // The four stop and start reports below each have their own conditions type
                    // and window. All are dated today and receive the caller's course.
                    _008_Calc.MONITORITEMSTOPCONDITIONS cMonitorItemStop_conditions = calc.monitorItemStop_conditions(v6.timeToDay());
                    wndMonitorItemStop wMonitorItemStop = new wndMonitorItemStop(courseNo, cMonitorItemStop_conditions, db);
                    wMonitorItemStop.Show();
                    break;
                case _000_qdeli.M_KEIYAKU_TEISI_KAISI:
                    _008_Calc.MONITORITEMSTARTCONDITIONS cMonitorItemStart_conditions = calc.monitorItemStart_conditions(v6.timeToDay());
                    wndMonitorItemStart wMonitorItemStart = new wndMonitorItemStart(courseNo, cMonitorItemStart_conditions, db);
                    wMonitorItemStart.Show();
                    break;
                case _000_qdeli.M_KEIYAKU_KEIYAKU_TEISI:
                    _008_Calc.MONITORCONTRUCTSTOPCONDITIONS cMonitorContructStop_conditions = calc.monitorContructStop_conditions(v6.timeToDay());
                    wndMonitorContructStop wMonitorContructStop = new wndMonitorContructStop(courseNo, cMonitorContructStop_conditions, db);
                    wMonitorContructStop.Show();
                    break;
                case _000_qdeli.M_KEIYAKU_TEISI_KAISI2:
                    _008_Calc.MONITORCONTRUCTSTARTCONDITIONS cMonitorContructStart_conditions = calc.monitorContructStart_conditions(v6.timeToDay());
                    wndMonitorContructStart wMonitorContructStart = new wndMonitorContructStart(courseNo, cMonitorContructStart_conditions, db);
                    wMonitorContructStart.Show();
                    break;


                case _000_qdeli.M_TAKUHAI:
                    // Both customer DM list cases use md.tksdmListWhere() and the INIT_START flag.
                    // The second one also forwards the initialization mode and customer list,
                    // which only the four- and six-argument overloads supply.
                    wndTksDMList wTksDMList1 = new wndTksDMList(md.tksdmListWhere(), _010_Module.intTKSDMLISTFlags.INIT_START, db);
                    wTksDMList1.Show();
                    break;
                case _000_qdeli.M_TAKUHAI2:
                    wndTksDMListView wTksDMListView = new wndTksDMListView(md.tksdmListWhere(), _010_Module.intTKSDMLISTFlags.INIT_START, initializeMode, tksList, db);
                    wTksDMListView.Show();
                    break;


                // 商品メーカー件名
                case _000_qdeli.MC_M_S_MAKER_ENT:
                    wndMaker wMaker = new wndMaker(0, 0, db);
                    wMaker.Show();
                    break;

                // 商品分類
                case _000_qdeli.MC_M_S_BUNRUI_ENT:
                    wndItemClass wItemClass = new wndItemClass(0, 0, db);
                    wItemClass.Show();
                    break;

                // 商品基本
                case _000_qdeli.MC_M_S_KIHON_ENT:
                    // The product editor is opened with zeros and false.
                    wndItem wItem = new wndItem(0, 0, false, db);
                    wItem.Show();
                    break;

                // 営業者登録
                case _000_qdeli.MC_M_S_OPERATOR_ENT:
                    wndStaff wStaff = new wndStaff(0, 0, db);
                    wStaff.Show();
                    break;

                // ｺｰｽ
                case _000_qdeli.MC_M_S_COURSE_ENT:
                    // The course editor receives the caller's course shifted down by one. For
                    // example, course 3 arrives as 2.
                    wndCourse wCourse = new wndCourse(0, 0, courseNo - 1, db);
                    wCourse.Show();
                    break;

                case _000_qdeli.MC_M_S_TKS_BUNRUI1_ENT:
                    wndTksClass wTksClass = new wndTksClass(0, 0, db);
                    wTksClass.Show();
                    break;

                // 得意先登録
                case _000_qdeli.MC_M_S_TOKUI_ENT:
                    wndTks wTks = new wndTks(0, 0, "", "", "", db);
                    wTks.Show();
                    break;

                // 口座登録
                case _000_qdeli.MC_M_S_BANK_ENT:
                    wndBank wBank = new wndBank(0, 0, db);
                    wBank.Show();
                    break;

                // 単価ファイル
                case _000_qdeli.MC_M_S_TANKA_ENT:
                    // The price-file screen depends on md.professionalEnabled(): wndItemTanka2
                    // when it is on, wndItemTanka otherwise.
                    if (md.professionalEnabled())
                    {
                        wndItemTanka2 wItemTanka2 = new wndItemTanka2(0, 0, db);
                        wItemTanka2.Show();
                    }
                    else
                    {
                        wndItemTanka wItemTanka = new wndItemTanka(0, 0, db);
                        wItemTanka.Show();
                    }
                    break;

                // 傾向登録
                case _000_qdeli.MC_M_S_KEISHOU_ENT:
                    wndTksKeisyo wTksKeisyo = new wndTksKeisyo(0, 0, db);
                    wTksKeisyo.Show();
                    break;

                // 行事登録
                case _000_qdeli.MC_M_S_GYOMU_ENT:
                    wndMessage wMessage = new wndMessage(0, 0, db);
                    wMessage.Show();
                    break;

                // 配食休日登録
                case _000_qdeli.MC_HAISYOKU_KYUUSIYA_ENT:
                    // The holiday editor is modal, and its result is ignored. Dispose is called
                    // explicitly because a form shown with ShowDialog is not disposed when it
                    // closes.
                    wndHoliday wHoliday = new wndHoliday(db);
                    wHoliday.ShowDialog();
                    wHoliday.Dispose();
                    break;

                case _000_qdeli.MC_M_S_SHUBETSU_ENT:
                    wndSaleClass wSaleClass = new wndSaleClass(0, 0, db);
                    wSaleClass.Show();
                    break;

                // 人財単価情報		
                case _000_qdeli.MC_M_RUNTIMEHOURRATE:
                    // The hourly-rate screen opens only when md.partTimejobEnabled() is true.
                    // Otherwise the case ends silently with no message.
                    if (md.partTimejobEnabled())
                    {
                        wndAsItemTanka wAsItemTanka = new wndAsItemTanka(0, 0, db);
                        wAsItemTanka.Show();
                    }
                    break;

                // 製造場所登録
                case _000_qdeli.MC_M_S_SEIZOU_ENT:
                    wndSection wSection = new wndSection(0, 0, db);
                    wSection.Show();
                    break;

                // パターン登録
                case _000_qdeli.MC_M_S_PATTAN_ENT:
                    wndPattern wPattern = new wndPattern(0, 0, db);
                    wPattern.Show();
                    break;

                // 単位登録
                case _000_qdeli.MC_M_S_TANNI_ENT:
                    wndUnit wUnit = new wndUnit(0, 0, db);
                    wUnit.Show();
                    break;

                // 入金種別登録
                case _000_qdeli.MC_M_S_NYUKIN_ENT:
                    wndPaymentClass wPaymentClass = new wndPaymentClass(0, 0, db);
                    wPaymentClass.Show();
                    break;

                // 配送種別登録
                case _000_qdeli.MC_M_S_HAISO_ENT:
                    wndDeliveryClass wDeliveryClass = new wndDeliveryClass(0, 0, db);
                    wDeliveryClass.Show();
                    break;

                case _000_qdeli.MC_M_TEKIYO_ENT:
                    wndTekiyo wTekiyo = new wndTekiyo(0, 0, db);
                    wTekiyo.Show();
                    break;

                case _000_qdeli.MC_M_S_SOUKYAKU_ENT:
                    wndIntoroduce wIntoroduce = new wndIntoroduce(0, 0, db);
                    wIntoroduce.Show();
                    break;

                //すべての送客形態登録済み得意先を		
                case _000_qdeli.F_M_S_SOUKYAKU:
                    // Lists the customers registered with a referral form; only db is passed.
                    wndMonitorIntoroduce wMonitorIntoroduce = new wndMonitorIntoroduce(db);
                    wMonitorIntoroduce.Show();
                    break;

                case _000_qdeli.MC_M_S_SOUKYAKU_KEITAI_ENT:
                    wndIntroduceSection wIntroduceSection = new wndIntroduceSection(0, 0, db);
                    wIntroduceSection.Show();
                    break;

                case _000_qdeli.M_TAKU:
                    // The two delivery-record cases share one window class and one conditions
                    // method. They differ only in the boolean and the label string passed in, and
                    // both are dated today.
                    _008_Calc.MONITOREXTDELIVERYCONDITIONS cMonitorExtDelivery_conditions1 = calc.monitorExtDelivery_conditions(v6.timeToDay(), false, "配食実績表");
                    wndMontiorExtDelivery wMontiorExtDelivery1 = new wndMontiorExtDelivery(courseNo, cMonitorExtDelivery_conditions1, db);
                    wMontiorExtDelivery1.Show();
                    break;

                case _000_qdeli.M_NOHIN_COUNT:
                    _008_Calc.MONITOREXTDELIVERYCONDITIONS cMonitorExtDelivery_conditions2 = calc.monitorExtDelivery_conditions(v6.timeToDay(), true, "宅配実績表");
                    wndMontiorExtDelivery wMontiorExtDelivery2 = new wndMontiorExtDelivery(courseNo, cMonitorExtDelivery_conditions2, db);
                    wMontiorExtDelivery2.Show();
                    break;

                // 得意先ｵﾘｼﾞﾅﾙポイント管理
                case _000_qdeli.MC_TOKUI_ORIGINAL_POINT:
                    // Customer point management takes only db.
                    wndTksPoint wTksPoint = new wndTksPoint(db);
                    wTksPoint.Show();
                    break;

                // 継続率集計（楽々アトカウくん）
                case _000_qdeli.M_ATOKAU_KACYURITU:
                    // The retention-rate screen is created with zeros and db.
                    wndAs wAs = new wndAs(0, 0, db);
                    wAs.Show();
                    break;

                case 6506:
                    // These two fixed numeric codes each open a fixed web address with the
                    // system's default handler through Process.Start.
                    System.Diagnostics.Process.Start("http://shop.example/?pid=60122511");
                    break;

                case 6507:
                    System.Diagnostics.Process.Start("http://shop.example/?pid=60122673");
                    break;

                // 取扱い説明書（ダウンロード）
                case _000_qdeli.HELP_MANUAL_ONLINE:
                    // Opening the online manual is wrapped so that any exception from
                    // Process.Start is swallowed. If no handler can open the address, nothing is
                    // shown and the application keeps running.
                    try
                    {
                        System.Diagnostics.Process.Start(_000_qdeli.manualURL);
                    }
                    catch
                    {
                    }
                    break;

                case _000_qdeli.M_HAISOUKOSUUKEISAN:
                    break;
            }
        }



    }
}

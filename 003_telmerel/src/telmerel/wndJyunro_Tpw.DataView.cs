// 配達順路表（TPW）: コントロールと状態の宣言、データの読込・表示、入力欄の処理
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class wndJyunro_Tpw : Form
    {
        private System.ComponentModel.IContainer components;
        internal Timer Timer1;
        internal Panel cmdPanel, Panel1, Panel2, Panel3, Panel4, Panel5, Panel6, Panel7, Panel8, Panel9, Panel10, Panel11, Panel12;
        internal Button Button1, Button2, Button3, Button4, Button5, Button6, Button7, Button8, Button9, Button10, Button11, Button12, Button13, Button14;
        internal Button Button15, Button16, Button17, Button18, Button19, Button20, Button21, Button22, Button23, Button24, Button25, Button26, Button27, Button28;
        internal Button Button29, Button30, Button31, Button32, Button33, Button34, Button35, Button36, Button37, Button38, Button39;
        internal CheckBox CheckBox1;
        internal ProgressBar PB1;
        internal VScrollBar VScrollBar1;
        internal TextBox RefTxt1, RefTxt2, RefTxt3, RefTxt4, rTxt0, rTxt1, rTxt2, rTxt3, rTxt4, rTxt5, rTxt6, rTxt7, rTxt8, rTxt9;
        internal TextBox rTxt10, TextBox1, TextBox2, TextBox3, TextBox4, TextBox5, TextBox6, TextBox7, TextBox8, TextBox9, TextBox10, TextBox11, TextBox12, TextBox13;
        internal TextBox TextBox14, TextBox15, TextBox16, TextBox17, TextBox18, TextBox19, TextBox20, TextBox21, TextBox22, TextBox23, TextBox24, TextBox25, TextBox26, TextBox27;
        internal TextBox TextBox28, TextBox29, TextBox30, TextBox31, TextBox32, TextBox33, TextBox34, TextBox35, TextBox36, TextBox37, TextBox38, TextBox39, TextBox40, TextBox41;
        internal TextBox TextBox42, TextBox43, TextBox44, TextBox45, TextBox46, TextBox47, TextBox48, TextBox49, TextBox56, TextBox57, TextBox58, TextBox59, TextBox60, TextBox61;
        internal TextBox TextBox62, TextBox63, TextBox64, TextBox65, TextBox66, TextBox67, TextBox71, TextBox72, TextBox73, TextBox74, TextBox75, TextBox76, TextBox77, TextBox78;
        internal TextBox TextBox79, TextBox80, TextBox81, TextBox82, TextBox86, TextBox87, TextBox88, TextBox89, TextBox90, TextBox91, TextBox92, TextBox93, TextBox94, TextBox95;
        internal TextBox TextBox96, TextBox97, TextBox101, TextBox102, TextBox103, TextBox104, TextBox105, TextBox106, TextBox107, TextBox108, TextBox109, TextBox110, TextBox111, TextBox112;
        internal TextBox TextBox116, TextBox117, TextBox118, TextBox119, TextBox120, TextBox121, TextBox122, TextBox123, TextBox124, TextBox125, TextBox126, TextBox127, TextBox131, TextBox132;
        internal TextBox TextBox133, TextBox134, TextBox135, TextBox136, TextBox137, TextBox138, TextBox139, TextBox140, TextBox141, TextBox142, TextBox146, TextBox147, TextBox148, TextBox149;
        internal TextBox TextBox150, TextBox151, TextBox152, TextBox153, TextBox154, TextBox155, TextBox156, TextBox157, TextBox161, TextBox162, TextBox163, TextBox164, TextBox165, TextBox166;
        internal TextBox TextBox167, TextBox168, TextBox169, TextBox170, TextBox171, TextBox172, TextBox176, TextBox177, TextBox178, TextBox179, TextBox180, TextBox181, TextBox182, TextBox183;
        internal TextBox TextBox184, TextBox185, TextBox186, TextBox187, TextBox191, TextBox192, TextBox193, TextBox194, TextBox195, TextBox196, TextBox197, TextBox198, TextBox199, TextBox200;
        internal TextBox TextBox201, TextBox202;
        internal Label Label1, Label2, Label3, Label4, Label5, Label6, Label7, Label8, Label9, Label10, Label11, Label12, Label13, Label14;
        internal Label Label15, Label16, Label17, Label18, Label19, Label20, Label21, Label22, Label23, Label24, Label25, Label26, Label27, Label28;
        internal Label Label29, Label30, Label31, Label32, Label33, Label34, Label35, Label36, Label37, Label38, Label39, Label40, Label41, Label42;
        internal Label Label43, Label44, Label45, Label46, Label47, Label48, Label49, Label50, Label51, Label52, Label53, Label54, Label55, Label56;
        internal Label Label57, Label58, Label59, Label60, Label61, Label62, Label63, Label64, Label65, Label66, Label67, Label68, Label69, Label70;
        internal Label Label71, Label72, Label73, Label74, Label75, Label76, Label77, Label78, Label79, Label80, Label81, Label82, Label83, Label84;
        internal Label Label85, Label86, Label87, Label88, Label89, Label90, Label91, Label92, Label93, Label94, Label95, Label96, Label97, Label98;
        internal Label Label99, Label100, Label101, Label102, Label103, Label104, Label105, Label106, Label107, Label108, Label109, Label110, Label111, Label112;
        internal Label Label113, Label114, Label115, Label116, Label117, Label118, Label119, Label120, Label121, Label122, Label123, Label124, Label125, Label126;
        internal Label Label127, Label128, Label129, Label130, Label131, Label132, Label133, Label134, Label135, Label136, Label137, Label138, Label139, Label140;
        internal Label Label141, Label142, Label143, Label144, Label145, Label146, Label147, Label148, Label149, Label150, Label151, Label152, Label153, Label154;
        internal Label Label155, Label156, Label157, Label158, Label159, Label160, Label161, Label162, Label163, Label164, Label165, Label166, Label167, Label168;
        internal Label Label169, Label170, Label171, Label172, Label173, Label174, Label175, Label176, Label177, Label178, Label179, Label180, Label181, Label182;
        internal Label Label183, Label184, Label185, Label186, Label187, Label188, Label189, Label190, Label191, Label192, Label193, Label194, Label195, Label196;
        internal Label Label197, Label198, Label199, Label200, Label201, Label202, Label203, Label204, Label205, Label206, Label207, Label208, Label209, Label210;
        internal Label Label211, Label212, Label213, Label214, Label215, Label216, Label217, Label218, Label219, Label220, Label221, Label222, Label223, Label224;
        internal Label Label225, Label226, Label227, Label228, Label229, Label230, Label231, Label232, Label233, Label234, Label235, Label236, Label237, Label238;
        internal Label Label239, Label240, Label241, Label242, Label243, Label244, Label245, Label246, Label247, Label248, Label249, Label250, Label251, Label252;
        internal Label Label253, Label254, Label255, Label256, Label257, Label258, Label259, Label260, Label261, Label262, Label263, Label264, Label265, Label266;
        internal Label Label267, Label268, Label269, Label270, Label271, Label272, Label273, Label274, Label275, Label276, Label277, Label278, Label279, Label280;
        internal Label Label281, Label282, Label283, Label284, Label285, Label286, Label287, Label288, Label289, Label290, Label291, Label292, Label293, Label294;
        internal Label Label295, Label296, Label297, Label298, Label299, Label300, Label301, Label302, Label303, Label304, Label305, Label306, Label307, Label308;
        internal Label Label309, Label310, Label311, Label312, Label313, Label314, Label315, Label316, Label317, Label318, Label319, Label320, Label321, Label322;
        internal Label Label323, Label324, Label325, Label326, Label327, Label328, Label329, Label330, Label331, Label332, Label333, Label334, Label335, Label336;
        internal Label label337, label338;

        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// Settings path under which CheckBox1_CheckedChanged stores the 金額・入金情報 check as the value
        /// CHK through v6._putini.
        /// </summary>
        string H_Regkey = @"SOFTWARE\MITEBEX\QDELI5\WNDJYUNRO_TPW";
        string setCourse;
        /// <summary>
        /// dSet off means code is writing the boxes: textBox_textChangedSub then skips the bottle
        /// call-code lookup. calcnow is true from MoneyGet until MoneyEnd.
        /// </summary>
        bool dSet, _callExt2, timertick, calcnow;
        /// <summary>
        /// St is the index of the focused box, Pt the row of D shown on the first display line,
        /// DSize the number of loaded rows in D, DataLineMax the rows that fit on screen; EditFlag
        /// is set to -1 by an edit and back to 0 by DataGet; for the two IME modes 0 means
        /// half-width kana.
        /// </summary>
        int St = 1, Pt, DSize, DataLineMax, EditFlag, BunsekiStop, TksImeMode, ItemImeMode;
        /// <summary>
        /// Text of box St when it got focus or when DataView last redrew it.
        /// </summary>
        string TxtBeforeStr = "";
        /// <summary>
        /// Cached lists: MoneyGet reads billdblist when it is set and fetches the bills otherwise;
        /// DataGet fills saledblist and reads bottlestocklist; MoneyGet fills paymentdblist from
        /// its worker thread.
        /// </summary>
        List<_008_Calc.DBCONTRACT> contractdblist;
        List<_008_Calc.DBBILLINDEX> billdblist;
        List<_020_db_Sale.DATASUB> saledblist;
        List<_020_db_Payment.DATASUB> paymentdblist;
        List<_020_db_BottleStock.DATA> bottlestocklist;
        // per row of D: 順No, customer name, delivered this month, bottle stock 1-3
        string[][] V = new string[0][];
        // per row of D: bill, unpaid, last payment (金額・入金情報); a newer moneyRun drops a running calculation
        string[][] money;
        /// <summary>
        /// volatile so the worker loop in MoneyGet sees an increment made on the UI thread at its
        /// next iteration.
        /// </summary>
        volatile int moneyRun;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Bumping the generation makes a running MoneyGet leave its loop, and its final UI
                // callback return without touching the disposed form.
                moneyRun++;
                timer.Dispose();
                components?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Reads into D the customers of the delivery course slot (courseno) whose course code lies within
        /// boxes 1-2 and whose code lies within boxes 3-4 (an empty box leaves that end open), in route
        /// order; then shows them from the top and, with 金額・入金情報 on, starts the money calculation.
        /// </summary>
        private void DataGet()
        {
            // Shows the progress panel and hides the command panel; Refresh and DoEvents let it
            // paint before the blocking database reads.
            Label1.Text = "取得中・・・";
            Label1.Visible = true;
            PB1.Visible = false;
            Panel1.Visible = true;
            cmdPanel.Visible = false;
            Refresh();
            Application.DoEvents();

            DSize = 0;
            List<string[]> view = new List<string[]>();
            try
            {
                List<_020_db_Tks.DATA> list;
                // The first eight characters of today followed by 01 give the 1st of this month,
                // the start of the sales range.
                string today = v6.timeToDay();
                // One connection serves both reads and is closed before any filtering starts.
                using (MySqlConnection con = db.MySql.Connect())
                {
                    list = db.Tks.ListSub(null, con);
                    saledblist = db.Sale.GetSubList(today.Substring(0, 8) + "01", today, con);
                }
                // True when v lies between a and b as integers; a blank or all-space bound leaves
                // that end open, so with a = "10" and b = "" the value "12" passes and "9" fails.
                Func<string, string, string, bool> within = (v, a, b) => (v6.srTrim(a).Length == 0 || v6.intValue(v) >= v6.intValue(a)) && (v6.srTrim(b).Length == 0 || v6.intValue(v) <= v6.intValue(b));
                // Boxes 1-2 bound the course code and boxes 3-4 bound the customer code.
                string c1 = textBox(1).Text, c2 = textBox(2).Text, t1 = textBox(3).Text, t2 = textBox(4).Text;
                // 当月配達済: quantities sold to the customer from the 1st of this month to today; the
                // monthly (月極) plan lines are the plan itself, not deliveries
                ILookup<string, _020_db_Sale.DATASUB> sold = saledblist.Where(x => !db.Item.TsukiGime(x.ItemCode)).ToLookup(x => x.TksCode);
                // With no stock list every customer gets an empty lookup and so three blank bottle
                // columns.
                ILookup<string, _020_db_BottleStock.DATA> stock = (bottlestocklist ?? new List<_020_db_BottleStock.DATA>()).ToLookup(x => x.TksCode);
                // courseno below zero takes every customer in the code range, ordered by CODEINDEX
                // alone; otherwise the customer needs a non-blank code in that course slot, and
                // the rows follow its sort index. Take caps the rows at the capacity of D, so
                // further customers are not loaded.
                foreach (_020_db_Tks.DATA t in list
                    .Where(x => within(x.Code, t1, t2) && (courseno < 0 || (v6.srTrim(x.CourseCode[courseno]).Length > 0 && within(x.CourseCode[courseno], c1, c2))))
                    .OrderBy(x => courseno < 0 ? "" : x.COURSESORTINDEX[courseno], StringComparer.Ordinal).ThenBy(x => x.CODEINDEX, StringComparer.Ordinal).Take(D.Length))
                {
                    _020_db_CourseBase.JyunroListDType d = db.Calc.DataInit_DType();
                    d.TksCode = t.Code;
                    d.KihonCode = t.meyasutskigime;
                    d.KihonName = db.Item.GetName(t.meyasutskigime);
                    d.Bikou1 = t.HaitatsuMemo1;
                    d.Bikou2 = t.HaitatsuMemo2;
                    d.YouBi = t.HaitatsuMemo3;
                    d.HCode = new[] { t.item1_1, t.item1_2, t.item1_3 };
                    d.HName = new[] { t.itemname1_1, t.itemname1_2, t.itemname1_3 };
                    d.HCount = new[] { t.items1_1, t.items1_2, t.items1_3 };
                    d.KCode = new[] { t.item2_1, t.item2_2, t.item2_3 };
                    d.KName = new[] { t.itemname2_1, t.itemname2_2, t.itemname2_3 };
                    d.KCount = new[] { t.items2_1, t.items2_2, t.items2_3 };
                    D[DSize] = d;
                    // Each stock line becomes the bottle's name (or its code when no bottle is
                    // found) plus the quantity; padding with three blanks and taking three always
                    // yields exactly three columns, and lines past the third are dropped.
                    string[] b = stock[t.Code].Select(x => (db.Bottle.Get(x.BottleCode)?.Name ?? x.BottleCode) + " " + x.Suryo).Concat(new[] { "", "", "" }).Take(3).ToArray();
                    // Without a course the number column is the 1-based position in the list;
                    // otherwise it is the customer's number in the course.
                    view.Add(new[] { courseno < 0 ? (DSize + 1).ToString() : t.CourseNum[courseno], t.Name, v6.setNumStringTxt2(sold[t.Code].Sum(x => v6.decimalValue(x.Suryo))), b[0], b[1], b[2] });
                    DSize++;
                }
            }
            catch (Exception)
            {
            }
            // Any failure above ends the loop early; the rows read until then stay loaded and are
            // shown.
            V = view.ToArray();
            // Old money figures are dropped so they never show against the new rows; the view
            // restarts at the top with no edits.
            money = null;
            Pt = 0;
            EditFlag = 0;
            DataViewSCR();
            DataView();
            Panel1.Visible = false;
            cmdPanel.Visible = true;
            // MoneyEnd also raises moneyRun, so a calculation still running for the previous rows
            // stops.
            if (chkValue == 1) MoneyGet(); else MoneyEnd();
        }

        /// <summary>
        /// 金額・入金情報 of the rows of D, worked out on its own connection while 計算中 blinks (calcnow
        /// holds printing back): the last bill (S5 of the last closing), unpaid = that bill less the payments
        /// after its closing, and the last payment date; the figures _008_Calc.PrintJyunro1/2 print.
        /// </summary>
        private void MoneyGet()
        {
            // run tags this calculation. n and the customer codes are copied here so the worker
            // never reads D or DSize, which a reload can change.
            int run = ++moneyRun, n = DSize;
            string[] codes = D.Take(n).Select(x => x.TksCode).ToArray();
            calcnow = true;
            label338.Text = "( 0 / " + n + " )";
            label337.Visible = true;
            label338.Visible = true;
            timer.Enabled = true;
            Task.Factory.StartNew(() =>
            {
                string[][] m = new string[n][];
                try
                {
                    using (MySqlConnection con = db.MySql.Connect())
                    {
                        // The bills come from the cache when present, otherwise they are read on
                        // the worker's own connection.
                        List<_008_Calc.DBBILLINDEX> bills = billdblist ?? db.Calc.BillDbList(con);
                        paymentdblist = db.Payment.GetSubList(con);
                        ILookup<string, _020_db_Payment.DATASUB> pay = paymentdblist.ToLookup(x => x.TksCode);
                        // The loop stops as soon as a reload, MoneyEnd or Dispose raises moneyRun.
                        for (int i = 0; i < n && run == moneyRun; i++)
                        {
                            // An empty last date means no closing: the bill is 0 and every payment
                            // counts as paid after it.
                            string last = db.Calc.seikyu_getLastDate(codes[i], bills, con);
                            decimal bill = last.Length > 0 ? db.Calc.seikyu_getSeikyugaku_x(codes[i], last, bills, null, con) : 0;
                            // Only payments dated strictly after the last closing count: a bill of
                            // 5000 with later payments of 2000 and 1000 shows 2000 unpaid; a
                            // payment on the closing date itself is not subtracted.
                            decimal paid = pay[codes[i]].Where(x => string.CompareOrdinal(x.Date, last) > 0).Sum(x => v6.decimalValue(x.Kingaku));
                            m[i] = new[] { v6.setNumStringTxt(bill), v6.setNumStringTxt(bill - paid), v6.dateShort5(pay[codes[i]].Max(x => x.Date)) };
                            string s = "( " + (i + 1) + " / " + n + " )";
                            // Progress is posted every tenth row (i = 9 shows "( 10 / n )") and
                            // only while this run is still current.
                            if (i % 10 == 9) UI(() => { if (run == moneyRun) label338.Text = s; });
                        }
                    }
                }
                catch (Exception)
                {
                }
                // If this run was superseded its results are thrown away. After a failure, rows
                // not reached keep null entries, and DataViewLine shows them blank.
                UI(() =>
                {
                    if (run != moneyRun) return;
                    money = m;
                    MoneyEnd();
                    for (int j = 0; j < MaxLine; j++) DataViewLine(j);
                });
            });
        }

        private void MoneyEnd()
        {
            // Raising the generation stops any running calculation; when called from a finished
            // run it has no further effect.
            moneyRun++;
            calcnow = false;
            timer.Enabled = false;
            label337.Visible = false;
            label338.Visible = false;
        }

        private void UI(Action a)
        {
            try
            {
                // Posts the action to the UI thread without waiting. It is skipped once the form
                // is disposed, and an exception from a handle lost in between is swallowed.
                if (!IsDisposed) BeginInvoke(a);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Scroll range after a load or resize: the bar's value is the row of D shown first (Pt), and it
        /// shows only when the rows don't fit.
        /// </summary>
        private void DataViewSCR()
        {
            // Clamps Pt so the last screen is full: with 50 rows and 12 lines Pt can be at most
            // 38, which matches the largest value the bar allows (Maximum 49 − LargeChange 12 +
            // 1).
            int pt = Math.Min(Pt, Math.Max(DSize - DataLineMax, 0));
            VScrollBar1.Minimum = 0;
            VScrollBar1.Maximum = Math.Max(DSize - 1, 0);
            VScrollBar1.LargeChange = Math.Max(DataLineMax, 1);
            VScrollBar1.SmallChange = 1;
            VScrollBar1.Value = pt;
            Pt = pt;
            VScrollBar1.Visible = DSize > DataLineMax;
        }

        /// <summary>
        /// Writes the rows of D from Pt into the row boxes and labels (dSet off); rows past DSize are blank.
        /// </summary>
        private void DataView()
        {
            // dSet is saved and turned off so that the text changes below neither convert bottle
            // call codes nor count as edits; textBox_textChangedSub also ignores text equal to the
            // row's own field.
            bool b = dSet;
            dSet = false;
            for (int j = 0; j < MaxLine; j++)
            {
                _020_db_CourseBase.JyunroListDType d = Pt + j < DSize ? D[Pt + j] : null;
                // A blank line gets an array of nulls, which the ?? below turns into empty boxes.
                string[] t = d == null ? new string[DFields] : Fields(d);
                for (int k = 0; k < DFields; k++) textBox(DOffset + j * DFields + k).Text = t[k] ?? "";
                DataViewLine(j);
            }
            // Box St now shows another row's value, so its remembered text is taken again.
            if (St >= DOffset) TxtBeforeStr = textBox(St).Text;
            dSet = b;
        }

        // the row's values in box order (column 0-14 of a row)
        private string[] Fields(_020_db_CourseBase.JyunroListDType d)
        {
            return new[] { d.Bikou1, d.Bikou2, d.KihonCode, d.HCode[0], d.HCount[0], d.HCode[1], d.HCount[1], d.HCode[2], d.HCount[2],
                d.KCode[0], d.KCount[0], d.KCode[1], d.KCount[1], d.KCode[2], d.KCount[2] };
        }

        // the labels of display row j
        private void DataViewLine(int j)
        {
            int p = Pt + j;
            _020_db_CourseBase.JyunroListDType d = p < DSize ? D[p] : null;
            // Past DSize an array of six nulls blanks the number, name, delivered and three bottle
            // labels.
            string[] v = d == null ? new string[6] : V[p];
            // Money shows only with the check on and a finished calculation; a row the calculation
            // never reached stays blank.
            string[] m = d != null && chkValue == 1 && money != null ? money[p] : null;
            NumLbl(j).Text = v[0];
            TksNameLbl(j).Text = v[1];
            HaitatsuZumiLbl(j).Text = v[2];
            MeyasuCourceLbl(j).Text = d?.KihonName;
            YoubiLbl(j).Text = d?.YouBi;
            SeikyuKingakuLbl(j).Text = m?[0];
            MisyuKingakuLbl(j).Text = m?[1];
            NyukinbiLbl(j).Text = m?[2];
            // Per item slot k: delivery item name, ×, count, collection item name, ×, count, and
            // the k-th bottle stock text from V.
            Func<int, Label>[,] l = { { Haitatsu1, HaitatsuB1, HaitatsuBottle1, Kaisyu1, KaisyuB1, KaisyuBottle1, Bottle1 },
                { Haitatsu2, HaitatsuB2, HaitatsuBottle2, Kaisyu2, KaisyuB2, KaisyuBottle2, Bottle2 },
                { Haitatsu3, HaitatsuB3, HaitatsuBottle3, Kaisyu3, KaisyuB3, KaisyuBottle3, Bottle3 } };
            for (int k = 0; k < 3; k++)
            {
                l[k, 0](j).Text = d?.HName[k];
                // The × sign appears only when the slot holds an item code.
                l[k, 1](j).Text = d != null && d.HCode[k].Length > 0 ? "×" : "";
                l[k, 2](j).Text = d?.HCount[k];
                l[k, 3](j).Text = d?.KName[k];
                l[k, 4](j).Text = d != null && d.KCode[k].Length > 0 ? "×" : "";
                l[k, 5](j).Text = d?.KCount[k];
                l[k, 6](j).Text = v[3 + k];
            }
            // The per-row customer button is shown only on lines holding a loaded row.
            rTksCmd(j).Visible = d != null;
        }

        /// <summary>
        /// Moves St (see FormKeyDown for the modes). Header boxes go 1→4 and on to the first row; a row's
        /// fields go in box order 0-14 and on to the next row (0/1, until the last row of D); 2/3 keep the
        /// field on the next/previous row; 4/5 go to the next field right/left on the same line of the row.
        /// The rows scroll to keep St on screen.
        /// </summary>
        private void RefarenceCursorMove(int mode)
        {
            if (St < DOffset)
            {
                // In the header, modes 4 and 5 move only inside the pairs 1-2 and 3-4: 4 goes from
                // an odd box to the next, 5 from an even box to the one before.
                if (mode == 0 || mode == 2) St++;
                else if ((mode == 1 || mode == 3) && St > TxtStart) St--;
                else if (mode == 4 && St % 2 == 1) St++;
                else if (mode == 5 && St % 2 == 0) St--;
                return;
            }
            // a is the absolute row in D and cn the field within it.
            int a = Pt + (St - DOffset) / DFields, cn = (St - DOffset) % DFields;
            int[] col = { 0, 0, 1, 2, 3, 2, 3, 2, 3, 4, 5, 4, 5, 4, 5 }, line = { 0, 1, 1, 0, 0, 1, 1, 2, 2, 0, 0, 1, 1, 2, 2 };
            switch (mode)
            {
                case 0:
                    if (cn < DFields - 1) cn++; else if (a + 1 < DSize) { a++; cn = 0; }
                    break;
                case 1:
                    // From the first field of the first row of D the cursor leaves the rows for
                    // the last header box.
                    if (cn > 0) cn--; else if (a > 0) { a--; cn = DFields - 1; } else { St = DOffset - 1; return; }
                    break;
                case 2:
                    if (a + 1 < DSize) a++;
                    break;
                case 3:
                    if (a > 0) a--;
                    break;
                default:
                    int c = cn;
                    for (int i = 0; i < DFields; i++)
                    {
                        if (line[i] == line[cn] && (mode == 4 ? col[i] > col[cn] && (c == cn || col[i] < col[c]) : col[i] < col[cn] && (c == cn || col[i] > col[c]))) c = i;
                    }
                    cn = c;
                    break;
            }
            int n = Math.Max(DataLineMax, 1), pt = a < Pt ? a : a >= Pt + n ? a - n + 1 : Pt;
            St = DOffset + (a - pt) * DFields + cn;
            // St is set first because the ValueChanged handler redraws the rows and focuses box
            // St.
            if (pt != Pt) VScrollBar1.Value = pt;
        }

        // IME of box index: customer codes (3/4) and item codes as TKSIMEMODE/ItemIMEMODE say (0 = half-width kana), memos in hiragana, the rest off
        private void textBox_gotFocusIMESet(int index)
        {
            ImeMode m = ImeMode.Off;
            // cn is only meaningful for row boxes; it is used below only when index >= DOffset.
            int cn = (index - DOffset) % DFields;
            // Customer codes follow TksImeMode and the memo fields 0-1 use hiragana. The basic
            // item (field 2) and the odd fields 3-13 are item codes and follow ItemImeMode, while
            // the count fields stay off.
            if (index == 3 || index == 4) m = TksImeMode == 0 ? ImeMode.KatakanaHalf : ImeMode.Off;
            else if (index >= DOffset && cn < 2) m = ImeMode.Hiragana;
            else if (index >= DOffset && (cn == 2 || cn % 2 == 1)) m = ItemImeMode == 0 ? ImeMode.KatakanaHalf : ImeMode.Off;
            textBox(index).ImeMode = m;
        }

        private void textBox_gotFocus(object sender, EventArgs e)
        {
            // The focused box becomes the cursor, and its text at this moment becomes the
            // before-edit value.
            St = textBox_getIndex(sender);
            TxtBeforeStr = textBox(St).Text;
            ((TextBox)sender).BackColor = Color.FromArgb(255, 255, 192);
            textBox_gotFocusIMESet(St);
        }

        private void textBox_lostFocus(object sender, EventArgs e)
        {
            ((TextBox)sender).BackColor = TxtBkColor[textBox_getIndex(sender)];
        }

        private void textBox_textChanged(object sender, EventArgs e)
        {
            // Changes made while loading is nonzero are ignored.
            if (loading == 0) textBox_textChangedSub(textBox_getIndex(sender));
        }

        /// <summary>
        /// Header boxes show the name of their course (1/2) or customer (3/4) beside them. A row box puts
        /// a changed text into its row of D, marks the row edited and shows an item's name; in a bottle box
        /// a typed call code becomes the bottle's name, as RefarenceInput writes it (not while dSet is off:
        /// code is writing the box).
        /// </summary>
        private void textBox_textChangedSub(int index)
        {
            if (index >= TxtStart && index < DOffset)
            {
                string c = textBox(index).Text;
                TextBox[] r = { RefTxt1, RefTxt2, RefTxt3, RefTxt4 };
                // Boxes up to 2 show a course name, which stays blank when no course slot is
                // chosen; boxes 3-4 show the customer's name.
                r[index - TxtStart].Text = index <= 2 ? (courseno >= 0 ? db.Course[courseno].GetName(c) : "") : db.Tks.GetName(c);
                return;
            }
            if (index < DOffset || index > TxtEnd) return;
            // k is the item slot of a code or count field: fields 3-4, 5-6 and 7-8 give 0, 1 and
            // 2, and so do fields 9-10, 11-12 and 13-14; for example field 12 gives (12 − 9) / 2 =
            // 1.
            int rn = (index - DOffset) / DFields, cn = (index - DOffset) % DFields, k = cn < 9 ? (cn - 3) / 2 : (cn - 9) / 2;
            _020_db_CourseBase.JyunroListDType d = D[Pt + rn];
            // A box on a blank line has no row behind it, and its text is not kept.
            if (d == null) return;
            TextBox t = textBox(index);
            string s = t.Text;
            // Only count fields (even fields from 4 on) accept a bottle call code, and only while
            // dSet is on.
            _020_db_Bottle.DATA b = dSet && cn >= 4 && cn % 2 == 0 ? db.Bottle.GetFromCallCode(s) : null;
            if (b != null)
            {
                // The box is rewritten with dSet off. The resulting nested text change skips the
                // lookup and stores the bottle name as the count, which is why this call returns
                // right after.
                dSet = false;
                t.Text = b.Name + (b.D1 > 0 || b.D2 > 0 ? "-" : "");
                // With D1 or D2 set a "-" is appended and the caret goes to the end so more can be
                // typed; otherwise the whole name is selected.
                if (b.D1 > 0 || b.D2 > 0) t.SelectionStart = t.Text.Length; else t.SelectAll();
                dSet = true;
                return;
            }
            // Text equal to the stored field (such as DataView's own rewrite) does not mark the
            // row edited.
            if (s == Fields(d)[cn]) return;
            switch (cn)
            {
                case 0: d.Bikou1 = s; break;
                case 1: d.Bikou2 = s; break;
                // The name of the item just typed also shows in the row's name box.
                case 2: d.KihonCode = s; d.KihonName = db.Item.GetName(s); rTxt(rn).Text = d.KihonName; break;
                case 3: case 5: case 7: d.HCode[k] = s; d.HName[k] = db.Item.GetName(s); rTxt(rn).Text = d.HName[k]; break;
                case 9: case 11: case 13: d.KCode[k] = s; d.KName[k] = db.Item.GetName(s); rTxt(rn).Text = d.KName[k]; break;
                default: if (cn < 9) d.HCount[k] = s; else d.KCount[k] = s; break;
            }
            // Item code and count fields (3 and on) stamp the input time of their slot k.
            if (cn >= 3) d.HKInputDate[k] = v6.timeNow();
            d.HEdit = -1;
            EditFlag = -1;
            DataViewLine(rn);
        }

        // Tab and Return stay with the form (FormKeyDown moves between fields; FormKeyPress swallows their characters)
        private void textBox_previewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Tab || e.KeyCode == Keys.Return) e.IsInputKey = true;
        }

        // the progress panel (Label1, PB1, F9:中止) stays centred while it fills the window
        private void Panel1_Resize(object sender, EventArgs e)
        {
            Label1.Left = (Panel1.Width - Label1.Width) / 2;
            Label1.Top = (Panel1.Height - 125) / 2;
            PB1.Left = (Panel1.Width - PB1.Width) / 2;
            PB1.Top = Label1.Top + 26;
            Button11.Left = (Panel1.Width - Button11.Width) / 2;
            Button11.Top = Label1.Top + 99;
        }

        private void VScrollBar1_ValueChanged(object sender, EventArgs e)
        {
            Pt = VScrollBar1.Value;
            DataView();
            // Focus follows the cursor box after a scroll, whether the user scrolled or
            // RefarenceCursorMove did.
            if (St >= DOffset) TextBoxFocus(St);
        }

        private void CheckBox1_CheckedChanged(object sender, EventArgs e)
        {
            chkValue = CheckBox1.Checked ? 1 : 0;
            v6._putini(H_Regkey, "CHK", chkValue.ToString());
            // A calculation starts only while dSet is on. Otherwise any running one is stopped,
            // and every line is redrawn so the money labels clear.
            if (chkValue == 1 && dSet) MoneyGet();
            else
            {
                MoneyEnd();
                for (int j = 0; j < MaxLine; j++) DataViewLine(j);
            }
        }
    }
}

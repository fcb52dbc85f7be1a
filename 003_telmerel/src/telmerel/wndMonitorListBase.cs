// 帳票モニター（条件＋一覧）の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Conditions over a list, the pattern of the wndMonitor*View lists: F1 出力 (wndOutputPrnSel: print /
    /// preview with the general report printer, CSV / EXCEL), F7 得意先台帳 of the row's customer, F8 表示
    /// (reads the list again; Reload sets the columns, which may follow the conditions), F9 閉じる, or 中止
    /// while the list is read. The list is read when the window opens.
    /// </summary>
    public abstract class wndMonitorListBase : wndMonitorBase
    {
        /// <summary>
        /// Resolved through Slot in the constructor, then used by CourseName, Customers and the
        /// subclasses' Range calls.
        /// </summary>
        protected readonly int courseNo;
        readonly Color color;
        /// <summary>
        /// The list runs in virtual mode: RetrieveVirtualItem builds each visible item from rows on
        /// demand.
        /// </summary>
        protected LVSearch listView1 = new LVSearch();
        protected Label label1 = new Label();
        readonly Panel panel3 = new Panel();
        readonly ProgressBar panelPB = new ProgressBar();
        /// <summary>
        /// busy is true while Fill runs Reload; stopFlag is set when F9 is confirmed, and Step
        /// hands it to the running loop.
        /// </summary>
        bool busy, stopFlag;

        /// <summary>
        /// Chars is a width in half-width characters; it sets both the list column width (Chars *
        /// 11 + 14 pixels) and the printed column width, and Right aligns the cell to the right.
        /// </summary>
        protected internal class COLUMN { public string Caption; public int Chars; public bool Right; }
        protected List<COLUMN> cols = new List<COLUMN>();
        /// <summary>
        /// rows, rowTks and rowTotal are parallel: index i in each describes the same row. Add
        /// keeps them in step and Fill clears all three together.
        /// </summary>
        protected List<string[]> rows = new List<string[]>();
        /// <summary>customer of each row ("" = none)</summary>
        protected List<string> rowTks = new List<string>();
        /// <summary>subtotal / total rows (shaded)</summary>
        protected List<bool> rowTotal = new List<bool>();
        /// <summary>printed heading (Text when null)</summary>
        protected string prnTitle;

        /// <summary>courseNo: the course slot whose course range the conditions give (menu slot, -1 = the first delivery slot)</summary>
        protected wndMonitorListBase(string title, string regName, Color col, int courseNo, _020_db db) : base(title, regName, db, true)
        {
            this.courseNo = Slot(db, courseNo, false);
            color = col;
            InitializeComponent();
            // The list is read on Shown, so the window and its progress panel are already visible
            // while Reload works.
            Shown += (s, e) => Fill();
            // Closing while a list is being read is cancelled and sent to the F9 handler, which
            // only asks whether to stop; the window must be closed again once reading has ended.
            FormClosing += (s, e) =>
            {
                if (!busy) return;
                e.Cancel = true;
                functionMenu(9);
            };
        }

        /// <summary>Reads the list for the conditions shown: Column(...) then Add(...) per row.</summary>
        protected abstract void Reload();

        protected void Column(string caption, int chars, bool right)
        {
            // Columns appear in the order they are added; each row's cells must follow the same
            // order and count, because the list, printing and export all index cells by column.
            cols.Add(new COLUMN { Caption = caption, Chars = chars, Right = right });
        }

        protected void Add(string tks, bool total, params string[] cells)
        {
            rows.Add(cells);
            // A null customer is stored as "", so SelectedTks returns "" and F7 does nothing on
            // that row.
            rowTks.Add(tks ?? "");
            rowTotal.Add(total);
        }

        /// <summary>
        /// Pass false for lists whose rows carry no customer, so F7 is not offered.
        /// </summary>
        protected void StandardKeys(bool ledger)
        {
            Key(1, "出力");
            if (ledger) Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        /// <summary>the progress bar runs to max; Step() moves it and tells whether F9 asked to stop</summary>
        protected void Progress(int max)
        {
            panelPB.Value = 0;
            // The maximum is kept at 1 or more, so an empty customer list still gives the progress
            // bar a valid range.
            panelPB.Maximum = Math.Max(1, max);
            panelPB.Visible = true;
        }

        protected bool Step()
        {
            // Value stops at Maximum, because ProgressBar throws when Value goes past it; extra
            // Step calls are therefore harmless.
            if (panelPB.Value < panelPB.Maximum) panelPB.Value++;
            // DoEvents lets the window repaint and lets the F9 button or key run during Reload;
            // that handler may set stopFlag, which is returned here.
            Application.DoEvents();
            return stopFlag;
        }

        protected string SelectedTks()
        {
            // The selected virtual index is used directly as the index into rowTks; with no
            // selection the result is "".
            return listView1.SelectedIndices.Count > 0 ? rowTks[listView1.SelectedIndices[0]] : "";
        }

        protected override void functionMenu(int index)
        {
            // While a list is being read, only F9 gets through, so output or a second Fill cannot
            // start over a running Reload.
            if (busy && index != 9) return;
            switch (index)
            {
                case 1:
                    Output();
                    break;
                case 7:
                    string tks = SelectedTks();
                    // Opens the customer's ledger by its index, and only when the selected row
                    // carries a customer.
                    if (tks.Length > 0) new wndTks(1, db.Tks.GetIndex(tks), "", "", "", db).Show();
                    break;
                case 8:
                    Fill();
                    break;
                case 9:
                    // When idle, F9 closes the window; while reading, a confirmed answer sets
                    // stopFlag, and the next Step returns true so the caller's loop breaks.
                    if (!busy) Close();
                    else if (v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK) stopFlag = true;
                    break;
            }
        }

        /// <summary>reads the list (Reload) and shows it</summary>
        protected void Fill()
        {
            // Everything from the previous read is cleared first. VirtualListSize goes to 0 before
            // the columns are removed, so the list never asks for rows that are gone.
            busy = true;
            stopFlag = false;
            cols.Clear();
            rows.Clear();
            rowTks.Clear();
            rowTotal.Clear();
            listView1.VirtualListSize = 0;
            listView1.Columns.Clear();
            panelPB.Visible = false;
            // panel3 (the "取得中" text, progress bar and stop button) covers the list, and Refresh
            // paints it before the blocking work starts.
            panel3.Visible = true;
            panel3.BringToFront();
            Refresh();
            // If Reload throws, finally still hides the panel and clears busy, so the window can
            // be closed. The exception still propagates, and the columns below are not rebuilt.
            try
            {
                Reload();
            }
            finally
            {
                panel3.Visible = false;
                busy = false;
            }
            // A zero-width first column is added because RetrieveVirtualItem puts "" in front of
            // every row; the real cells line up with cols from the second column on.
            listView1.Columns.Add("", 0);
            // For example, a 20-character column gets 20 * 11 + 14 = 234 pixels.
            foreach (COLUMN c in cols) listView1.Columns.Add(c.Caption, c.Chars * 11 + 14, c.Right ? HorizontalAlignment.Right : HorizontalAlignment.Left);
            listView1.VirtualListSize = rows.Count;
            // The count leaves out total rows: 5 detail rows plus 2 subtotals and a total show "5
            // 件".
            label1.Text = "  " + Text + "  " + rowTotal.Count(x => !x) + " 件";
        }

        /// <summary>the output menu (F1); S+F1 edits the printer setting (prnSetting)</summary>
        protected virtual void Output()
        {
            // prnTitle, when set, changes only the printed heading; export uses the window's Text.
            Output(this, db, color, prnSetting, prnTitle ?? Text, cols, rows, rowTotal);
        }

        /// <summary>the output menu of a list window (also wndPaymentListBase's): print / preview on PRINTER\PUBLIC with the heading title, CSV / EXCEL; S+F1 runs px</summary>
        internal static void Output(Form owner, _020_db db, Color color, Action px, string title, List<COLUMN> c, List<string[]> r, List<bool> total)
        {
            wndOutputPrnSel w = new wndOutputPrnSel(owner.Left, owner.Top, owner.Width, owner.Height, owner.Text, color, new wndOutputPrnSel.prnSetting(px), db);
            // A cancelled menu or an empty list does nothing.
            if (w.ShowDialog(owner) != DialogResult.OK || r.Count == 0) return;
            // Only results 1 to 4 are acted on: 1 prints and 2 previews, with the PUBLIC printer
            // settings.
            if (w.result == 1 || w.result == 2) Print(owner, db.v6, px, w.result == 2, title, @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC", c, r, total);
            if (w.result == 3 || w.result == 4) Export(owner, db.v6, w.result == 4, owner.Text, c, r);
        }

        protected virtual void prnSetting()
        {
            db.Md.prnSetting_public();
        }

        internal static void Export(Form owner, _900_VB6Modules v6, bool excel, string title, List<COLUMN> c, List<string[]> r)
        {
            // The callback fills data with the captions in row 0 and row i's cells in row i + 1,
            // stopping early when the export dialog sets STOP; it reads c.Count cells from every
            // row.
            new wndEXCELCSVOut(title, title, excel, (IWin32Window w, ref string[,] data, int count, int fields, object PB1) =>
                {
                    for (int j = 0; j < fields; j++) data[0, j] = c[j].Caption;
                    for (int i = 0; i < count && !((wndEXCELCSVOut)w).STOP; i++)
                    {
                        for (int j = 0; j < fields; j++) data[i + 1, j] = r[i][j];
                    }
                    return false;
                }, () => r.Count, () => c.Count, () => { }, v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "XLFORMAT")) != 2,
                Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc,
                Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(owner);
        }

        /// <summary>
        /// The table on A4 with the printer, margins, font size and lines of reg (portrait up to 94 half-width
        /// characters a line, else landscape; wider tables get a smaller font); total rows shaded.
        /// </summary>
        internal static void Print(Form owner, _900_VB6Modules v6, Action px, bool preview, string title, string reg, List<COLUMN> c, List<string[]> r, List<bool> total)
        {
            // Only real printing asks for confirmation; preview opens directly.
            if (!preview && v6.sxMsgBox(title + "を印刷します", 17, title) != DialogResult.OK) return;
            _500_Prn pb = new _500_Prn();
            sxPrintDocument pd = new sxPrintDocument();
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(reg, "PRINTER"));
            // If the printer lists A4, it is used (the last A4 entry wins); otherwise the default
            // paper stays.
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                if (ps.Kind == PaperKind.A4) pd.DefaultPageSettings.PaperSize = ps;
            }
            // Each column takes Chars plus one separating space, plus 1. Columns of 6, 20 and 10
            // give 1 + 7 + 21 + 11 = 40, so the page is portrait at scale 1; a width of 161 turns
            // landscape with scale 134 / 161 ≈ 0.83.
            int width = 1 + c.Sum(x => x.Chars + 1);
            bool landscape = width > 94;
            // A smaller scale shrinks the font so a line fits 94 (portrait) or 134 (landscape)
            // characters, and maxLine is divided by it, so more lines fit on the page.
            float scale = Math.Min(1f, (landscape ? 134f : 94f) / width);
            pd.DefaultPageSettings.Landscape = landscape;
            pd.DefaultPageSettings.Margins.Top = Math.Max(0, v6.intValue(v6._getini(reg, "TOPMARGIN")));
            pd.DefaultPageSettings.Margins.Left = Math.Max(0, v6.intValue(v6._getini(reg, "LEFTMARGIN")));
            // PrnMax and PrnLine carry the print position between PrintPage calls; each page
            // continues from PrnLine.
            pd.PrnMax = r.Count;
            // Each cell is fitted to its column width with prnRightStr or prnLeftStr, and the
            // cells are joined by single spaces, matching the width count above.
            Func<string[], string> line = x => string.Join(" ", c.Select((k, i) => k.Right ? v6.prnRightStr(x[i], k.Chars) : v6.prnLeftStr(x[i], k.Chars)));
            // The time is taken once, so every page shows the same time.
            string now = v6.timeNow(), head = line(c.Select(x => x.Caption).ToArray());
            pd.PrintPage += (s, e) =>
            {
                Graphics g = e.Graphics;
                g.PageUnit = GraphicsUnit.Pixel;
                string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
                if (fontName.Length == 0) fontName = _500_Prn.fontGothic;
                // The size is the registry FONTSIZE passed through PrnGetValueFontStr (given 12),
                // multiplied by scale.
                using (Font f = new Font(fontName, v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(reg, "FONTSIZE")), 12)) * scale))
                {
                    _500_Prn.PRNBASICSETTING k = pb.prnBasicSettingInitialize(e, g, f);
                    int maxLine = (int)(pb.prnGetValueLineMax(v6.floatValue(v6._getini(reg, landscape ? "LINEMAXPORTLATE" : "LINEMAX")), landscape ? _500_Prn.DEFAULTPRNLINEMAX_YOKO : _500_Prn.DEFAULTPRNLINEMAX_TATE) / scale);
                    // TotalPageCount rises once per printed page and gives the "P." number.
                    pd.TotalPageCount++;
                    pb.prn2ge(1, 0, title, g, f, Brushes.Black, k);
                    // Date and page number are placed from column width - 28, but never left of
                    // column 30.
                    pb.prn2ge(Math.Max(30, width - 28), 0, now + "  P." + pd.TotalPageCount, g, f, Brushes.Black, k);
                    pb.prnL3geBox(1, 1, width, 2, g, f, Brushes.Gainsboro, k);
                    pb.prn2ge(1, 1, head, g, f, Brushes.Black, k);
                    for (int n = 2; pd.PrnLine < pd.PrnMax && n < maxLine; n++, pd.PrnLine++)
                    {
                        if (total[pd.PrnLine]) pb.prnL3geBox(1, n, width, n + 1, g, f, Brushes.Gainsboro, k);
                        pb.prn2ge(1, n, line(r[pd.PrnLine]), g, f, Brushes.Black, k);
                    }
                    // More pages are requested only while rows remain and printing has not been
                    // stopped.
                    e.HasMorePages = pd.PrnLine < pd.PrnMax && !pd.Stop;
                }
            };
            if (preview)
            {
                new wndOutputPrnPreview(title, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, new wndOutputPrnPreview.printerSetting(px), Properties.Resources.qdeliicon,
                    Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(owner);
            }
            else
            {
                pd.Print();
                v6.sxMsgBox(pd.Stop ? "印刷を中止しました" : "印刷しました", 4, title);
            }
        }

        #region 集計の材料
        protected List<string> Customers(string course1, string course2)
        {
            return Customers(db, courseNo, course1, course2);
        }

        /// <summary>"[code]short name" of a course of the window's slot</summary>
        protected string CourseName(string code)
        {
            // The course "" has no name to look up, so it is shown as [コース未設定].
            return code.Length > 0 ? "[" + code + "]" + db.Course[courseNo].GetShortName(code) : "[コース未設定]";
        }

        /// <summary>maker / item class equal, item code within item1..item2 (numbers), "" = any (as the views filter)</summary>
        protected bool ItemOk(string itemCode, string maker, string itemClass, string item1, string item2)
        {
            // A blank condition lets any item through; maker and item class must match exactly,
            // and the item range compares numbers, so with 100..199 the code "0150" (150) passes.
            return (v6.srTrim(maker).Length == 0 || maker.Equals(db.Item.GetMaker(itemCode))) && (v6.srTrim(itemClass).Length == 0 || itemClass.Equals(db.Item.GetItemClass(itemCode)))
                && (v6.srTrim(item1).Length == 0 || v6.intValue(itemCode) >= v6.intValue(item1)) && (v6.srTrim(item2).Length == 0 || v6.intValue(itemCode) <= v6.intValue(item2));
        }

        protected bool ItemOk(string itemCode, _008_Calc.MONITORRANGECONDITIONS c)
        {
            return ItemOk(itemCode, c.maker, c.itemClass, c.item1, c.item2);
        }

        /// <summary>delivered quantity of day j of the line (days off and stops deliver nothing)</summary>
        protected static decimal Delivered(_008_Calc.K_KEIYAKUSDATATYPE l, int j)
        {
            _008_Calc.KEIYAKUDATATYPE e = l.edit[j];
            // Days marked CANCEL, STOP or STOP_START deliver 0; any other edit type gives the
            // day's quantity in data[j].
            return e == _008_Calc.KEIYAKUDATATYPE.CANCEL || e == _008_Calc.KEIYAKUDATATYPE.STOP || e == _008_Calc.KEIYAKUDATATYPE.STOP_START ? 0 : l.data[j];
        }

        /// <summary>
        /// Each customer's delivery calendar of date1..date2 (_008_Calc.takuhaiCalender on the contracts
        /// and sales read once), given to act(code, lines, count) in the order of codes, with the progress
        /// bar; stops when F9 asked so.
        /// </summary>
        protected void Calendars(IList<string> codes, string date1, string date2, Action<string, _008_Calc.K_KEIYAKUSDATATYPE[], int> act)
        {
            // The point conditions, contracts and sales are each read once and passed to every
            // customer's takuhaiCalender call.
            _012_Point.POINTCONDITIONS p = db.Point.getConditions();
            Progress(codes.Count);
            using (MySqlConnection con = db.MySql.Connect())
            {
                List<_008_Calc.DBCONTRACT> contracts = db.Calc.ContractDbList(con);
                List<_020_db_Sale.DATASUB> sales = db.Sale.GetSubList(date1, date2, con);
                // work, size and m are passed by ref and reused from one customer to the next, so
                // act must use m before the next call and read only its first n entries.
                _008_Calc.K_KEIYAKUTEMPTYPE[,] work = null;
                int[] size = null;
                _008_Calc.K_KEIYAKUSDATATYPE[] m = null;
                foreach (string code in codes)
                {
                    int n = db.Calc.takuhaiCalender(code, date1, date2, false, ref work, ref size, ref m, p, contracts, sales, null, con);
                    act(code, m, n);
                    // The stop check comes after each customer; on a stop the loop ends, and the
                    // caller shows whatever act has gathered so far.
                    if (Step()) break;
                }
            }
        }

        /// <summary>a start or stop of a contract line</summary>
        protected class CONTRACTEVENT
        {
            public string tksCode, itemCode, kind, date1, date2, pattern, tanka;
        }

        /// <summary>
        /// The contract rows of the customers (TABLE_CONTRACT through _008_Calc.ContractDbList) with the item
        /// of each: a base line's own, a change line's through its base (RefIndexStr).
        /// </summary>
        protected List<Tuple<_008_Calc.DBCONTRACT, string>> Contracts(IList<string> codes)
        {
            // Customer codes become indexes, and contract rows of other customers are dropped.
            HashSet<int> ids = new HashSet<int>(codes.Select(x => db.Tks.GetIndex(x)));
            List<_008_Calc.DBCONTRACT> rows;
            using (MySqlConnection con = db.MySql.Connect()) rows = db.Calc.ContractDbList(con).Where(x => ids.Contains(x.TksIndex)).ToList();
            // The item code comes from ItemIndex; if that gives "", the row's own ItemCode is
            // used, or "" when that is null.
            Func<_008_Calc.DBCONTRACT, string> item = x => { string c = db.Item.GetCodeFromIndex(x.ItemIndex); return c.Length > 0 ? c : x.ItemCode ?? ""; };
            Dictionary<string, string> baseItem = new Dictionary<string, string>();
            // Base lines (BaseIndexStr not "") are keyed by customer index and BaseIndexStr, so a
            // change line finds its base by RefIndexStr within the same customer.
            foreach (var b in rows.Where(x => x.BaseIndexStr.Length > 0)) baseItem[b.TksIndex + "/" + b.BaseIndexStr] = item(b);
            return rows.Select(x =>
            {
                string it;
                // Base lines, and change lines whose base is not found, keep their own item.
                if (x.BaseIndexStr.Length > 0 || !baseItem.TryGetValue(x.TksIndex + "/" + x.RefIndexStr, out it)) it = item(x);
                return Tuple.Create(x, it);
            }).ToList();
        }

        /// <summary>
        /// start: base lines starting in c's period (開始). Else stop lines starting in it (type 3 停止,
        /// 4 解約, as wndMonitorContructListView reads them) and base lines ending in it (終了).
        /// Only the customers of c.tksCode and the items c lets through.
        /// </summary>
        protected List<CONTRACTEVENT> ContractEvents(_008_Calc.MONITORRANGECONDITIONS c, bool start)
        {
            // Only the first tksCodeSize codes count.
            List<string> codes = c.tksCode.Take(c.tksCodeSize).ToList();
            Dictionary<int, string> tks = new Dictionary<int, string>();
            foreach (string x in codes) tks[db.Tks.GetIndex(x)] = x;
            // Dates are compared as strings, ordinally, with both ends included; anything that
            // isn't a date is rejected.
            Func<string, bool> inPeriod = d => v6.isDate(d) && string.CompareOrdinal(d, c.startDate) >= 0 && string.CompareOrdinal(d, c.endDate) <= 0;
            List<CONTRACTEVENT> ret = new List<CONTRACTEVENT>();
            foreach (var t in Contracts(codes).Where(x => ItemOk(x.Item2, c)))
            {
                _008_Calc.DBCONTRACT x = t.Item1;
                bool isBase = x.BaseIndexStr.Length > 0;
                int type = v6.intValue(x.TypeStr);
                // Base lines give 開始 when start and Date1 is in the period, or 終了 when not start
                // and Date2 is in it. Other lines count only when not start: type 3 gives 停止 and
                // type 4 gives 解約 when Date1 is in the period. Everything else gives "" and is
                // skipped.
                string kind = isBase ? (start && inPeriod(x.Date1) ? "開始" : !start && inPeriod(x.Date2) ? "終了" : "")
                    : !start && (type == 3 || type == 4) && inPeriod(x.Date1) ? (type == 3 ? "停止" : "解約") : "";
                if (kind.Length == 0) continue;
                ret.Add(new CONTRACTEVENT
                {
                    tksCode = tks[x.TksIndex], itemCode = t.Item2, kind = kind, date1 = x.Date1, date2 = x.Date2,
                    pattern = isBase ? db.Pattern.intoroduceString(v6.intValue(x.P), x.D.Skip(1).ToArray(), true) : "", tanka = isBase ? v6.setNumStringTxt(x.Tanka) : ""
                });
            }
            return ret;
        }

        /// <summary>
        /// The events listed by item (byItem; subtotal per item) or in the customers' route order, then
        /// by date, with the period of the line (a 停止 / 解約 line's own, else the contract line's).
        /// </summary>
        protected void ShowEvents(_008_Calc.MONITORRANGECONDITIONS c, bool start, bool byItem)
        {
            List<string> order = c.tksCode.Take(c.tksCodeSize).ToList();
            // The sort key is the item key (by item only), then the customer's position padded to
            // six digits so that 10 sorts after 9, then date1, then the item key.
            List<CONTRACTEVENT> ev = ContractEvents(c, start).OrderBy(x => (byItem ? v6.getINDEXKETA(x.itemCode) : "") + order.IndexOf(x.tksCode).ToString("000000") + x.date1 + v6.getINDEXKETA(x.itemCode), StringComparer.Ordinal).ToList();
            if (byItem)
            {
                Column("商品CD", 6, true);
                Column("商品名", 20, false);
            }
            Column("ｺｰﾄﾞ", 6, true);
            Column("得意先名", 20, false);
            if (!byItem)
            {
                Column("商品CD", 6, true);
                Column("商品名", 20, false);
            }
            Column("区分", 4, false);
            Column("開始日", 10, false);
            Column("終了日", 10, false);
            if (start)
            {
                Column("パターン", 24, false);
                Column("単価", 8, true);
            }
            Func<CONTRACTEVENT, string[]> cells = x =>
            {
                string[] item = { x.itemCode, db.Item.GetName(x.itemCode) }, cust = { x.tksCode, db.Tks.GetName(x.tksCode) };
                return (byItem ? item.Concat(cust) : cust.Concat(item)).Concat(new[] { x.kind, x.date1, x.date2 }).Concat(start ? new[] { x.pattern, x.tanka } : new string[0]).ToArray();
            };
            // width is the number of columns just defined, so the total rows have as many cells as
            // the detail rows.
            int width = cols.Count;
            // When not by item, every event shares the key "", giving one group and no subtotals.
            // Because ev is sorted by item first, each item's events form one run.
            foreach (var g in ev.GroupBy(x => byItem ? x.itemCode : ""))
            {
                foreach (CONTRACTEVENT x in g) Add(x.tksCode, false, cells(x));
                if (byItem) Add("", true, Total(width, 1, "[" + g.Key + "]" + db.Item.GetShortName(g.Key) + " " + g.Count() + " 件"));
            }
            Add("", true, Total(width, 1, "** 合計 " + ev.Count + " 件 **"));
        }

        /// <summary>a row of width empty cells with text in cell at</summary>
        static string[] Total(int width, int at, string text)
        {
            string[] r = Enumerable.Repeat("", width).ToArray();
            r[at] = text;
            return r;
        }
        #endregion

        /// <summary>
        /// The list shows rows through RetrieveVirtualItem with a leading "" for the hidden column,
        /// and paints total rows blue on light cyan. A double-click acts as F7 and the stop button
        /// as F9. The window opens at 1020 × 640 only when the saved WIDTH is not positive.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            label1.Dock = DockStyle.Top;
            label1.Height = 26;
            label1.ForeColor = Color.White;
            label1.BackColor = color;
            label1.Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            label1.TextAlign = ContentAlignment.MiddleLeft;
            listView1.Name = "listView1";
            listView1.Dock = DockStyle.Fill;
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.MultiSelect = false;
            listView1.VirtualMode = true;
            listView1.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            listView1.RetrieveVirtualItem += (s, e) =>
            {
                e.Item = new ListViewItem(new[] { "" }.Concat(rows[e.ItemIndex]).ToArray());
                if (rowTotal[e.ItemIndex])
                {
                    e.Item.ForeColor = Color.Blue;
                    e.Item.BackColor = Color.LightCyan;
                }
            };
            listView1.DoubleClick += (s, e) => functionMenu(7);
            panel3.Dock = DockStyle.Fill;
            panel3.Visible = false;
            panel3.Controls.Add(new Label { Text = "取得中・・・", AutoSize = true, ForeColor = Color.Gray, Location = new Point(20, 40), Font = label1.Font });
            panelPB.SetBounds(20, 80, 400, 16);
            panel3.Controls.Add(panelPB);
            Button stop = new Button { Text = "F9:中止", Location = new Point(20, 110), Size = new Size(104, 31), Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128) };
            stop.Click += (s, e) => functionMenu(9);
            panel3.Controls.Add(stop);
            Controls.Add(listView1);
            Controls.Add(label1);
            Controls.Add(panel3);
            panel1.SendToBack();
            listView1.BringToFront();
            if (v6.intValue(v6._getini(H_RegKey, "WIDTH")) <= 0) ClientSize = new Size(1020, 640);
            MinimumSize = new Size(700, 400);
            ResumeLayout(true);
        }
    }
}

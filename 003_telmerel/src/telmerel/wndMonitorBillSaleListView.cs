/*
 * Loads billing and sales summary rows for a range of year-months from db.Calc.BillSaleList, sorts
 * them by sortIndex, appends subtotal and total rows, and shows them in a virtual-mode list; it
 * can also print them, export them through wndEXCELCSVOut, and drill down by opening a new
 * instance of itself with narrower conditions. Three layouts run through the whole class, picked
 * by dSet.meisai and dSet.sort: per-customer detail, per-month totals (sort 1), and per-code
 * totals (sort 2 to 4). The constructor builds the columns and restores the saved window geometry,
 * font and column widths. Loading starts in the Shown handler (dbOpen), and only then do the data
 * and dataSize fields hold anything. Display, print, export and drill-down all read those same two
 * fields, and panel1 doubles as a busy overlay that blocks closing while it is visible.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    using static _008_Calc;

    public partial class wndMonitorBillSaleListView : Form
    {
        #region 共通宣言

        /// <summary>
        /// Settings key that every per-window value is read from and written to through v6._getini
        /// and v6._putini: window TOP, LEFT, HEIGHT and WIDTH, FONTSIZE, FONTBOLD, and the column
        /// widths CL01 to CL54. The three layouts keep their widths under separate number ranges
        /// (see lvWidth), so resizing columns in one layout leaves the others unchanged.
        /// </summary>
        private const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\WNDMONITORBILLSALELIST\VIEW";

        // 汎用モジュールプロシージャ
        private _020_db db;
        /// <summary>
        /// All of these helpers come from the _020_db passed to the constructor rather than being
        /// created here, so every window opened for drill-down shares the same instances.
        /// </summary>
        private _010_Module md;
        private _008_Calc calc;
        private _020_db_Pattern pat;
        private _005_Functions func;
        private _900VB6LIKEMODULES._900_VB6Modules v6;

        // lv 変数宣言
        private System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;
        /// <summary>
        /// fontSize and fontBold describe the list font. fontset applies them, and
        /// setSizeAndPosition stores them. FONTBOLD is stored inverted: "0" means bold and "1"
        /// means regular.
        /// </summary>
        private int fontSize;
        private bool fontBold;

        // プリントクラス
        private _500PRNMODULES._500_Prn pb = new _500PRNMODULES._500_Prn();
        /// <summary>
        /// Single print document reused by both printing and preview. prnListPrn detaches all three
        /// page handlers before attaching the one for the current layout, so repeated prints never
        /// fire two handlers for the same page.
        /// </summary>
        private _900VB6LIKEMODULES.sxPrintDocument pd = new _900VB6LIKEMODULES.sxPrintDocument();

        // フォーム固有宣言
        private string wndName = "売上集計(請求月報)";
        /// <summary>
        /// Title passed to the output selector, the print confirmation, the preview and the export
        /// window; the printed page heading itself comes from Label2.Text.
        /// </summary>
        private string prnWndName = "売上集計(請求月報)";
        private Color prnWndColor = Color.SteelBlue;
        /// <summary>
        /// Search conditions this window was opened with. Besides the date range, meisai, sort and
        /// form decide the columns, print layout, export layout and drill-down target, and the same
        /// object goes back to wndMonitorBillSaleList on F8.
        /// </summary>
        private _008_Calc.MONITORBILLSALELISTCONDITIONS dSet;
        /// <summary>
        /// Colours for the selected row. RetrieveVirtualItem paints them itself because every row
        /// is supplied by the virtual-mode callback.
        /// </summary>
        private Color Lv1SelectedForeColor = Color.White;
        private Color Lv1SelectedBackColor = Color.SteelBlue;
        private Color Lv1ForeColor = Color.Black;
        private Color Lv1BackColor = Color.White;
        /// <summary>
        /// Rows as shown, printed and exported, with subtotal and total rows mixed in. dbOpen
        /// replaces this initial array with result.data, so its length of 100000 only matters
        /// before the first load.
        /// </summary>
        private _008_Calc.BILLSALELISTDATA[] data = new _008_Calc.BILLSALELISTDATA[100000];
        /// <summary>
        /// dataSize counts every row in data, subtotal and total rows included. kensu counts only
        /// the rows returned by BillSaleList. For example, 3 fetched rows in two groups give
        /// dataSize 6 (3 + 2 subtotals + 1 total) and kensu 3.
        /// </summary>
        private int dataSize;
        private int kensu;
        /// <summary>
        /// Copied from dSet and used only as indexes into db.Course when dbOpen names course
        /// subtotal rows for sort 2 and sort 3.
        /// </summary>
        private int hCourseNo = -1;
        private int sCourseNo = -1;

        #endregion

        /// <summary>
        /// Requires an already opened _020_db, since every helper field is taken from it. No data
        /// is read here: the constructor only prepares the window and shows the busy panel, and
        /// dbOpen runs later from the Shown event.
        /// </summary>
        public wndMonitorBillSaleListView(_008_Calc.MONITORBILLSALELISTCONDITIONS _dSet, _020_db _db)
        {
            InitializeComponent();

            db = _db;
            md = _db.Md;
            calc = _db.Calc;
            pat = _db.Pattern;
            func = _db.Fn;
            v6 = _db.v6;

            dSet = _dSet;

            hCourseNo = dSet.hCourseNo;
            sCourseNo = dSet.sCourseNo;

            // Any exception in the setup below is caught and ignored, so the window still opens
            // with whatever part of the setup had finished.
            try
            {
                Cursor = Cursors.WaitCursor;
                Text = wndName;
                this.Icon = telmerel.Properties.Resources.qdeliicon;
                Text = wndName;
                // A missing setting reads as 0 through v6.intValue, so all four being 0 is taken
                // as no saved position at all.
                int top = v6.intValue(v6._getini(H_RegKey, "TOP"));
                int left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
                int height = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
                int width = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
                if (top == 0 && left == 0 && height == 0 && width == 0)
                {
                    // The default window is 80% of the primary screen, centred. For a 1920 x 1080
                    // screen: height 864, width 1536, top (1080 - 864) / 2 = 108, left (1920 -
                    // 1536) / 2 = 192.
                    Rectangle rect = Screen.PrimaryScreen.Bounds;
                    height = (int)Math.Floor(rect.Height * 0.8);
                    width = (int)Math.Floor(rect.Width * 0.8);
                    top = (rect.Height - height) / 2;
                    left = (rect.Width - width) / 2;
                }
                Top = top;
                Left = left;
                Height = height;
                Width = width;
                // The saved or default geometry is applied first, and then handed to
                // v6.windowChkCenter for checking.
                v6.windowChkCenter(this);
                v6.windowButtonInitialize(this);
                v6.windowSetTabs(this);
                // When another window with the same Name is already open, as happens after a
                // drill-down, this one is placed 20 pixels right of and below it. If several
                // match, the last one in Application.OpenForms decides the position.
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Handle != Handle && f.Name.Equals(Name))
                    {
                        Location = new Point(f.Left + 20, f.Top + 20);
                    }
                }
                // These handlers are attached here rather than in the designer file. Shown starts
                // dbOpen, so the data load begins only after the window is on screen.
                Shown += new EventHandler(FormShown);
                FormClosing += new FormClosingEventHandler(WndClosing);
                KeyDown += new KeyEventHandler(FormKeyDown);
                KeyPress += new KeyPressEventHandler(FormKeyPress);
                ResizeEnd += new EventHandler(FormResizeEnd);
                MouseWheel += new MouseEventHandler(FormMouseWheel);
                // KeyPreview lets FormKeyDown see keys before the focused control does. That
                // matters because focus is usually parked on textBox1.
                KeyPreview = true;

                // panel1 fills the form and is used as a busy overlay. While it is visible,
                // WndClosing and functionMenu(9) both refuse to close the window.
                panel1.Dock = DockStyle.Fill;
                panel1.Visible = false;

                DoubleBuffered = true;

                // lv データグリッド初期化
                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = true;
                listView1.GridLines = true;
                listView1.Sorting = SortOrder.None;
                listView1.View = View.Details;
                listView1.MultiSelect = false;

                // A missing or too small saved size (below 8) falls back to 12.
                fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
                if (fontSize < 8) fontSize = 12;
                fontBold = true;
                // The stored value is inverted: only a saved "1" turns bold off, so a missing
                // value leaves the list bold.
                if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1) fontBold = false; 
                fontset();

                // Columns are added with virtual mode off. dbOpen switches it on after the data is
                // loaded and VirtualListSize is set.
                listView1.VirtualMode = false;
                // Column 0 is zero width and RetrieveVirtualItem always fills it with an empty
                // string, so visible data starts at column 1.
                listView1.Columns.Add("", 0, HorizontalAlignment.Left);
                listView1.Columns.Add("年月度", lvWidth(2), HorizontalAlignment.Left);

                // An empty default unit name falls back to the literal used here, and it prefixes
                // the quantity column header. The print and export code repeat the same fallback.
                string unit_name = db.Unit.GetDefault();
                if (unit_name.Length == 0) unit_name = "本";

                // Detail layout: widths come from CL23 to CL34, and F7 opens the customer ledger.
                // For form 1, lvWidth ignores the saved values of CL27 to CL29.
                if (dSet.meisai == 1)
                {
                    listView1.Columns.Add("得意先CD", lvWidth(23), HorizontalAlignment.Right);
                    listView1.Columns.Add("得意先名", lvWidth(24), HorizontalAlignment.Left);
                    listView1.Columns.Add("件数", lvWidth(25), HorizontalAlignment.Right);
                    listView1.Columns.Add(unit_name + "数", lvWidth(26), HorizontalAlignment.Right);
                    listView1.Columns.Add("前回請求額", lvWidth(27), HorizontalAlignment.Right);
                    listView1.Columns.Add("入金額", lvWidth(28), HorizontalAlignment.Right);
                    listView1.Columns.Add("繰越額", lvWidth(29), HorizontalAlignment.Right);
                    listView1.Columns.Add("売上金額", lvWidth(30), HorizontalAlignment.Right);
                    listView1.Columns.Add("税込売上額", lvWidth(31), HorizontalAlignment.Right);
                    listView1.Columns.Add("仕入金額", lvWidth(32), HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利益", lvWidth(33), HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利率(%)", lvWidth(34), HorizontalAlignment.Right);

                    Button1.Text = "F7:得意先台帳";
                    Button1.Visible = true;
                }
                else
                {
                    // Month-total layout (sort 1): no code or name columns, widths from CL03 to
                    // CL12, and F7 drills into that month's detail.
                    if (dSet.sort == 1)
                    {
                        listView1.Columns.Add("件数", lvWidth(3), HorizontalAlignment.Right);
                        listView1.Columns.Add(unit_name + "数", lvWidth(4), HorizontalAlignment.Right);
                        listView1.Columns.Add("前回請求額", lvWidth(5), HorizontalAlignment.Right);
                        listView1.Columns.Add("入金額", lvWidth(6), HorizontalAlignment.Right);
                        listView1.Columns.Add("繰越額", lvWidth(7), HorizontalAlignment.Right);
                        listView1.Columns.Add("売上金額", lvWidth(8), HorizontalAlignment.Right);
                        listView1.Columns.Add("税込売上額", lvWidth(9), HorizontalAlignment.Right);
                        listView1.Columns.Add("仕入金額", lvWidth(10), HorizontalAlignment.Right);
                        listView1.Columns.Add("粗利益", lvWidth(11), HorizontalAlignment.Right);
                        listView1.Columns.Add("粗利率(%)", lvWidth(12), HorizontalAlignment.Right);

                        Button1.Text = "F7:明細内訳";
                        Button1.Visible = true;
                    }
                    else
                    {
                        // Code-total layout. s1 supplies the code and name header prefix and stays
                        // empty for any sort value other than 2, 3 or 4. Widths come from CL43 to
                        // CL54.
                        string s1 = "";
                        switch (dSet.sort)
                        {
                            case 2:
                                s1 = "ｺｰｽ";
                                break;
                            case 3:
                                s1 = "ｺｰｽ";
                                break;
                            case 4:
                                s1 = "担当者";
                                break;
                        }
                        listView1.Columns.Add(s1 + "CD", lvWidth(43), HorizontalAlignment.Right);
                        listView1.Columns.Add(s1 + "名", lvWidth(44), HorizontalAlignment.Left);
                        listView1.Columns.Add("件数", lvWidth(45), HorizontalAlignment.Right);
                        listView1.Columns.Add(unit_name + "数", lvWidth(46), HorizontalAlignment.Right);
                        listView1.Columns.Add("前回請求額", lvWidth(47), HorizontalAlignment.Right);
                        listView1.Columns.Add("入金額", lvWidth(48), HorizontalAlignment.Right);
                        listView1.Columns.Add("繰越額", lvWidth(49), HorizontalAlignment.Right);
                        listView1.Columns.Add("売上金額", lvWidth(50), HorizontalAlignment.Right);
                        listView1.Columns.Add("税込売上額", lvWidth(51), HorizontalAlignment.Right);
                        listView1.Columns.Add("仕入金額", lvWidth(52), HorizontalAlignment.Right);
                        listView1.Columns.Add("粗利益", lvWidth(53), HorizontalAlignment.Right);
                        listView1.Columns.Add("粗利率(%)", lvWidth(54), HorizontalAlignment.Right);

                        Button1.Text = "F7:明細内訳";
                        Button1.Visible = true;
                    }
                }

                // SelectedIndices is a live collection, so this one reference always shows the
                // current selection. The key, wheel, scroll and F7 handlers read element 0 as the
                // selected row.
                listViewItemSelection = listView1.SelectedIndices;
                listView1.Visible = true;

                wndResize();

                Label2.Text = wndName;
                Text = wndName;
                Label4.Text = "0件";
                panelPB.Visible = false;
                // The busy panel covers the empty list with the loading text until dbOpen hides
                // it.
                panel1.Dock = DockStyle.Fill;
                panelLbl.Text = "取得中・・・";
                panel1.Visible = true;

                Text = wndName;
                Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// Returns the width for settings column number n, taking the saved CLnn value or 120 when
        /// none is saved. In form 1, the saved values of columns 27–29 (detail), 5–7 (month totals)
        /// and 47–49 (code totals) are ignored: those are the same three columns that the form-1
        /// printout leaves out and that listView1_ColumnWidthChanged never saves.
        /// </summary>
        private int lvWidth(int n)
        {
            // n is formatted with two digits, so lvWidth(3) reads key "CL03" and lvWidth(23) reads
            // "CL23".
            string s1 = v6._getini(H_RegKey, "CL" + n.ToString("00"));
            if (dSet.meisai == 1)
            {
                if (dSet.form == 1)
                {
                    if (n == 27 || n == 28 || n == 29)
                    {
                        s1 = "";
                        return v6.intValue(s1);
                    }
                }
                if (s1.Length == 0) s1 = "120";
            }
            else
            {
                if (dSet.sort == 1)
                {
                    if (dSet.form == 1)
                    {
                        if (n == 5 || n == 6 || n == 7)
                        {
                            s1 = "";
                            return v6.intValue(s1);
                        }
                    }
                    if (s1.Length == 0) s1 = "120";
                }
                else
                {
                    if (dSet.form == 1)
                    {
                        if (n == 47 || n == 48 || n == 49)
                        {
                            s1 = "";
                            return v6.intValue(s1);
                        }
                    }
                    if (s1.Length == 0) s1 = "120";
                }
            }

            return v6.intValue(s1);
        }

        /// <summary>
        /// listview カラム幅変更
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            // After any column resize, the widths of all columns are saved. Settings number =
            // column index + 1, plus 20 in the detail layout and plus 40 in the code-total layout.
            // For example, detail column 3 gives 3 + 1 + 20 = 24, which is saved as CL24, the same
            // key lvWidth(24) read for it.
            LVSearch t = (LVSearch)sender;
            for (int i = 0; i < t.Columns.Count; i++)
            {
                int n = i + 1;
                bool b = true;
                if (dSet.meisai == 1)
                {
                    n += 20;
                    // These columns are skipped to match lvWidth, which ignores their saved width
                    // in form 1.
                    if (dSet.form == 1 && (n == 27 || n == 28 || n == 29)) b = false;
                }
                else
                {
                    if (dSet.sort == 1)
                    {
                        if (dSet.form == 1 && (n == 5 || n == 6 || n == 7)) b = false;
                    }
                    else
                    {
                        n += 40;
                        if (dSet.form == 1)
                        {
                            if (n == 47 || n == 48 || n == 49) b = false;
                        }
                    }
                }
                if (b)
                {
                    v6._putini(H_RegKey, "CL" + n.ToString("00"), t.Columns[i].Width.ToString());
                }
            }
        }
        /// <summary>
        /// フォームを開いてから行う処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormShown(object sender, EventArgs e)
        {
            // The data load runs here so the window and its busy panel are already painted while
            // BillSaleList runs.
            dbOpen();
        }
        /// <summary>
        /// フォームを閉じる前に行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WndClosing(object sender, FormClosingEventArgs e)
        {
            // While the busy panel is visible, closing is cancelled. functionMenu(9) then does
            // nothing either, because it also checks the panel.
            if (panel1.Visible == true)
            {
                e.Cancel = true;
                functionMenu(9);
            }
            // Geometry and font are saved even when the close is cancelled.
            setSizeAndPosition();
        }
        /// <summary>
        /// After a user resize, the busy panel contents are laid out again and the new geometry is
        /// saved right away.
        /// </summary>
        private void FormResizeEnd(object sender, EventArgs e)
        {
            wndResize();
            setSizeAndPosition();
        }

        /// <summary>
        /// フォームのサイズと位置を保存する
        /// </summary>
        private void setSizeAndPosition()
        {
            // Geometry is saved only in the Normal state, so the restored size on the next open is
            // never a minimized or maximized one.
            if (WindowState == FormWindowState.Normal)
            {
                v6._putini(H_RegKey, "TOP", this.Top.ToString());
                v6._putini(H_RegKey, "LEFT", this.Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", this.Height.ToString());
                v6._putini(H_RegKey, "WIDTH", this.Width.ToString());
            }
            v6._putini(H_RegKey, "FONTSIZE", fontSize.ToString());
            if (fontBold)
            {
                v6._putini(H_RegKey, "FONTBOLD", "0");
            }
            else
            {
                v6._putini(H_RegKey, "FONTBOLD", "1");
            }
        }

        /// <summary>
        /// フォームのファンクションキーを取る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            // Keys are mapped onto the same function numbers as the buttons, so keyboard and mouse
            // share one code path in functionMenu.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    functionMenu(7);
                    break;
                // Up and Down move the selection by one row, clamped at 0 and at the last row.
                // Nothing moves when there is no selection or only one row.
                case Keys.Up:
                    if (listViewItemSelection.Count > 0)
                    {
                        if (listView1.Items.Count > 1)
                        {
                            int n = listViewItemSelection[0] - 1;
                            if (n < 0) n = 0;
                            listView1.Items[n].Selected = true;
                            listView1.EnsureVisible(n);
                        }
                    }
                    // Focus goes back to textBox1 after each move. textBox1 is added last to
                    // Controls, so it sits behind listView1 and holds focus without being seen.
                    textBox1.Focus();
                    break;
                case Keys.Down:
                    if (listViewItemSelection.Count > 0)
                    {
                        if (listView1.Items.Count > 1)
                        {
                            int n = listViewItemSelection[0] + 1;
                            if (n >= listView1.Items.Count) n = listView1.Items.Count - 1;
                            listView1.Items[n].Selected = true;
                            listView1.EnsureVisible(n);
                        }
                    }
                    textBox1.Focus();
                    break;
                // PageUp first jumps to the top visible row when the selection is below it, and
                // only pages up when the selection is already at the top. For example, with the
                // top row at 40, 20 rows per page and row 45 selected, it goes to 40; pressed
                // again, it goes to 20.
                case Keys.PageUp:
                    if (listViewItemSelection.Count > 0)
                    {
                        if (listView1.Items.Count > 1)
                        {
                            int cnt = listView1.countPerPage();
                            int n1 = listViewItemSelection[0] - listView1.TopItem.Index;
                            int n = listViewItemSelection[0] - cnt;
                            if (n1 > 0) n = listView1.TopItem.Index;
                            if (n < 0) n = 0;
                            listView1.Items[n].Selected = true;
                            listView1.EnsureVisible(n);
                        }
                    }
                    textBox1.Focus();
                    break;
                // PageDown pages relative to the top row while the selection is within the first
                // page, and otherwise from the selection. For example, top 40, 20 rows per page,
                // selected 45: n1 = 5 < 20, so n = 40 + 20 + 20 - 1 = 79, clamped to the last row.
                case Keys.PageDown:
                    if (listViewItemSelection.Count > 0)
                    {
                        if (listView1.Items.Count > 1)
                        {
                            int cnt = listView1.countPerPage();
                            int n1 = listViewItemSelection[0] - listView1.TopItem.Index;
                            int n = listViewItemSelection[0] + cnt;
                            if (n1 < cnt) n = listView1.TopItem.Index + cnt + cnt - 1;
                            if (n >= listView1.Items.Count) n = listView1.Items.Count - 1;
                            listView1.Items[n].Selected = true;
                            listView1.EnsureVisible(n);
                        }
                    }
                    textBox1.Focus();
                    break;
                case Keys.F1:
                    functionMenu(1);
                    break;
                case Keys.F2:
                    functionMenu(2);
                    break;
                case Keys.F3:
                    functionMenu(3);
                    break;
                case Keys.F4:
                    functionMenu(4);
                    break;
                case Keys.F5:
                    functionMenu(5);
                    break;
                case Keys.F6:
                    functionMenu(6);
                    break;
                case Keys.F7:
                    functionMenu(7);
                    break;
                case Keys.F8:
                    functionMenu(8);
                    break;
                // F9 alone closes the window (or is refused while busy). Ctrl+F9 re-centres it
                // through v6.windowSetCenter.
                case Keys.F9:
                    // Ctrlが押されているか確認
                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        // 押されていたら
                        this.v6.windowSetCenter(this);
                    }
                    else
                    {
                        functionMenu(9);
                    }
                    break;
                // These keys are caught and do nothing here.
                case Keys.End:
                    break;
                case Keys.Home:
                    break;
                case Keys.Left:
                    break;
                case Keys.Right:
                    break;
            }
        }
        /// <summary>
        /// Enter, Escape and Tab characters are marked handled so they go no further than the form.
        /// Enter has already been acted on in FormKeyDown as F7.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) e.Handled = true;
            if (e.KeyChar == (char)Keys.Escape) e.Handled = true;
            if (e.KeyChar == (char)Keys.Tab) e.Handled = true;
        }
        private void FormMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (listView1.Items.Count > 1)
                {
                    int cnt = this.listView1.countPerPage();
                    // The selection moves one row per 120 units of wheel delta (one notch), opposite
                    // to the wheel: a delta of +240 moves two rows up. With no selection, reading
                    // index 0 throws and the catch leaves everything as it was.
                    int n = listViewItemSelection[0] - e.Delta / SystemInformation.MouseWheelScrollDelta;
                    // The computed row is clamped to the list, so a fast wheel spin stops at the
                    // first or last row.
                    if (n < 0)
                    {
                        n = 0;
                    }
                    else if (n >= listView1.Items.Count)
                    {
                        n = listView1.Items.Count - 1;
                    }

                    listView1.Items[n].Selected = true;
                    listView1.EnsureVisible(n);
                }
            }
            catch (Exception e1)
            {
            }
        }

        /// <summary>
        /// 文字サイズ９
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button6_Click(object sender, EventArgs e)
        {
            // The size buttons (9, 10, 11, 12 and 14) only set fontSize and reapply it. The value
            // is saved on resize end or on closing.
            fontSize = 9;
            fontset();
        }
        /// <summary>
        /// 文字サイズ１０
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button5_Click(object sender, EventArgs e)
        {
            fontSize = 10;
            fontset();
        }
        /// <summary>
        /// 文字サイズ１１
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button4_Click(object sender, EventArgs e)
        {
            fontSize = 11;
            fontset();
        }
        /// <summary>
        /// 文字サイズ１２
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button3_Click(object sender, EventArgs e)
        {
            fontSize = 12;
            fontset();
        }
        /// <summary>
        /// 文字サイズ１４
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button10_Click(object sender, EventArgs e)
        {
            fontSize = 14;
            fontset();
        }
        /// <summary>
        /// 文字表示幅設定
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button11_Click(object sender, EventArgs e)
        {
            // Toggles between bold and regular for the list font. The choice is saved in inverted
            // form by setSizeAndPosition.
            if (fontBold)
            {
                fontBold = false;
            }
            else
            {
                fontBold = true;
            }
            fontset();
        }
        /// <summary>
        /// フォント設定
        /// </summary>
        private void fontset()
        {
            // A new Font is built on each call, with the family fixed here. Only the list view is
            // affected, not the buttons or labels.
            if (fontBold)
            {
                listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Bold);
            }
            else
            {
                listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Regular);
            }
        }

        /// <summary>
        /// CSV出力
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button7_Click(object sender, EventArgs e)
        {
            // The buttons delegate to functionMenu with the same numbers as F1, F7, F9 and F8, so
            // button and key actions stay identical.
            functionMenu(1);
        }
        /// <summary>
        /// 得意先台帳ボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button1_Click(object sender, EventArgs e)
        {
            functionMenu(7);
        }
        /// <summary>
        /// ウインドを閉じる
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button2_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }
        /// <summary>
        /// 実行中止
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button9_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }
        /// <summary>
        /// 戻るボタン
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button8_Click(object sender, EventArgs e)
        {
            functionMenu(8);
        }

        /// <summary>
        /// ファンクションメニュー
        /// </summary>
        /// <param name="index"></param>
        private void functionMenu(int index)
        {
            // Central dispatcher for the numbered actions. 1 is output, 7 is drill-down, 8 reopens
            // the condition window and 9 closes. Other numbers do nothing.
            switch (index)
            {
                case 1:
                    // 出力
                    int n1 = -1;
                    // The detail layout uses a different output selector class (wndOutputPrnSel2)
                    // from the other two layouts. n1 stays -1 when the dialog is not confirmed,
                    // and then no case below runs.
                    if (dSet.meisai == 1)
                    {
                        wndOutputPrnSel2 xPrn2 = new wndOutputPrnSel2(Left, Top, Width, Height, prnWndName, prnWndColor, prnSetting, db);
                        if (xPrn2.ShowDialog() == DialogResult.OK)
                        {
                            n1 = xPrn2.result;
                        }
                    }
                    else
                    {
                        wndOutputPrnSel xPrn = new wndOutputPrnSel(Left, Top, Width, Height, prnWndName, prnWndColor, prnSetting, db);
                        if (xPrn.ShowDialog() == DialogResult.OK)
                        {
                            n1 = xPrn.result;
                        }
                    }

                    // 1 prints after a confirmation, 2 previews, 3 and 4 export with
                    // ExcelCsvOutPut(false) and ExcelCsvOutPut(true), and 5 passes the listed
                    // customer codes on.
                    switch (n1)
                    {
                        case 1:
                            prnListPrn(false);
                            break;
                        case 2:
                            prnListPrn(true);
                            break;
                        case 3:
                            ExcelCsvOutPut(false);
                            break;
                        case 4:
                            ExcelCsvOutPut(true);
                            break;
                        case 5:
                            if (dataSize > 0)
                            {
                                // Each distinct customer code is kept once, in row order; total
                                // rows have none. X is sized by dSet.tksCodeSize (all customers).
                                string[] X = new string[dSet.tksCodeSize];
                                int sizeX = 0;
                                for (int i = 0; i < dataSize; i++)
                                {
                                    bool chk = true;
                                    for (int j = 0; j < sizeX; j++)
                                    {
                                        if (X[j].Equals(data[i].code))
                                        {
                                            chk = false;
                                            break;
                                        }
                                    }
                                    if (chk && data[i].code.Length > 0)
                                    {
                                        X[sizeX] = data[i].code;
                                        sizeX++;
                                    }
                                }
                                // The distinct codes are copied into an array of exactly sizeX
                                // entries before being passed to func.functionExec. For example,
                                // rows with codes A, A, B, "" (a total row) give { A, B }.
                                string[] code = new string[sizeX];
                                for (int i = 0; i < sizeX; i++)
                                {
                                    code[i] = X[i];
                                }
                                func.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, code);
                            }
                            break;
                    }
                    textBox1.Focus();
                    break;
                case 7:
                    // 明細
                    if (dSet.meisai == 1)
                    {
                        // In the detail layout, F7 opens the customer window for the selected
                        // row's code. Subtotal and total rows have an empty code, so nothing opens
                        // for them.
                        if (listViewItemSelection.Count > 0)
                        {
                            string tksCode = data[listViewItemSelection[0]].code;
                            if (tksCode.Length > 0)
                            {
                                wndTks t = new wndTks(1, db.Tks.GetIndex(tksCode), "", "", "", db);
                                t.Show();
                            }
                        }
                    }
                    else
                    {
                        if (listViewItemSelection.Count > 0)
                        {
                            string courseCode = data[listViewItemSelection[0]].code;
                            int y = data[listViewItemSelection[0]].y;
                            int m = data[listViewItemSelection[0]].m;
                            // In the month-total layout, F7 opens a new detail window limited to
                            // the selected row's single month. The total row carries y = 0 and m =
                            // 0, so it is skipped.
                            if (dSet.sort == 1)
                            {
                                if (y != 0 && m != 0)
                                {
                                    // The copy is narrowed to one month (year2/month2 equal
                                    // year1/month1) and switched to the detail layout. Its sort
                                    // value is kept, which later decides how its subtotals are
                                    // named.
                                    MONITORBILLSALELISTCONDITIONS d = new MONITORBILLSALELISTCONDITIONS();
                                    d = dSet;
                                    d.year1 = y.ToString("0000");
                                    d.month1 = m.ToString("00");
                                    d.year2 = d.year1;
                                    d.month2 = d.month1;
                                    d.meisai = 1;

                                    wndMonitorBillSaleListView w = new wndMonitorBillSaleListView(d, db);
                                    w.Show();
                                }
                            }
                            else
                            {
                                // In the code-total layout, the selected code becomes both ends of
                                // the range of the field picked by sort, again for the row's
                                // single month, and a detail window opens. The total row has an
                                // empty code and is skipped.
                                if (courseCode.Length > 0)
                                {
                                    MONITORBILLSALELISTCONDITIONS d = new MONITORBILLSALELISTCONDITIONS();
                                    d = dSet;
                                    d.year1 = y.ToString("0000");
                                    d.month1 = m.ToString("00");
                                    d.year2 = d.year1;
                                    d.month2 = d.month1;

                                    d.meisai = 1;
                                    switch (dSet.sort)
                                    {
                                        case 2:
                                            d.hCourse1 = courseCode;
                                            d.hCourse2 = courseCode;
                                            break;
                                        case 3:
                                            d.sCourse1 = courseCode;
                                            d.sCourse2 = courseCode;
                                            break;
                                        case 4:
                                            d.staff1 = courseCode;
                                            d.staff2 = courseCode;
                                            break;
                                    }

                                    wndMonitorBillSaleListView wWnd = new wndMonitorBillSaleListView(d, db);
                                    wWnd.Show();
                                }
                            }
                        }
                    }
                    break;
                // The condition window is reopened with the current conditions, and this window
                // stays open.
                case 8:
                    // 戻る
                    wndMonitorBillSaleList wnd = new wndMonitorBillSaleList(dSet, db);
                    wnd.Show();
                    break;
                // The window closes only when the busy panel is hidden, so it cannot close in the
                // middle of a load or a print.
                case 9:
                    // 閉じる
                    if (panel1.Visible != true)
                    {
                        DialogResult = DialogResult.Cancel;
                        Close();
                    }
                    break;
            }
        }

        /// <summary>
        /// データベースオープン
        /// </summary>
        private void dbOpen()
        {
            // Runs once, from FormShown. It fills data and dataSize, adds the subtotal and total
            // rows, switches the list into virtual mode and hides the busy panel.
            dataSize = 0;
            panelLbl.Text = "取得中・・・";
            panel1.Visible = true;
            panelPB.Visible = false;

            dataSize = 0;

            // Each range end becomes year * 100 + month, for example year 12 and month 3 give
            // 1203, so month ranges compare as plain integers.
            int yyyymmStart = v6.intValue(dSet.year1) * 100 + v6.intValue(dSet.month1);
            int yyyymmEnd = v6.intValue(dSet.year2) * 100 + v6.intValue(dSet.month2);
            // This form is passed to BillSaleList along with the conditions. result.data becomes
            // the array that every later step reads.
            BILLSALELISTRESULT result = db.Calc.BillSaleList(yyyymmStart, yyyymmEnd, dSet, this);
            data = result.data;
            dataSize = result.datasize;

            // Rows are ordered by sortIndex. The subtotal pass below merges only adjacent rows, so
            // this order decides the groups.
            if (dataSize > 1) dbSort(0, dataSize - 1);
            // kensu is taken before any subtotal or total row is added, so the count label and the
            // print counter show fetched rows only.
            kensu = dataSize;

            if (dataSize > 0)
            {
                if (dSet.meisai == 1)
                {
                    // The fetched rows are copied out first because the loop below writes back
                    // into data with extra subtotal rows. Reading and writing the same array would
                    // overwrite rows before they were read.
                    BILLSALELISTDATA[] d1 = new BILLSALELISTDATA[dataSize * 2];
                    int size1 = 0;
                    for (int i = 0; i < dataSize; i++)
                    {
                        d1[size1] = data[i];
                        size1++;
                    }

                    dataSize = 0;

                    // The first row starts the first group. A group is a run of rows with the same
                    // y, m and course.
                    int ChkYear = d1[0].y;
                    int ChkMonth = d1[0].m;
                    string ChkCourse = d1[0].course;

                    decimal t0 = 0;
                    decimal t1 = 0;
                    decimal t2 = 0;
                    decimal t3 = 0;
                    decimal t4 = 0;
                    decimal t5 = 0;
                    decimal t6 = 0;
                    decimal t7 = 0;
                    decimal t8 = 0;
                    int t9 = 0;
                    decimal t10 = 0;

                    decimal st0 = 0;
                    decimal st1 = 0;
                    decimal st2 = 0;
                    decimal st3 = 0;
                    decimal st4 = 0;
                    decimal st5 = 0;
                    decimal st6 = 0;
                    decimal st7 = 0;
                    decimal st8 = 0;
                    int st9 = 0;
                    decimal st10 = 0;

                    // 小計を作りながらデータをセット
                    for (int i = 0; i < size1; i++)
                    {
                        // When y, m or course changes, a SUBTOTAL row for the finished group is
                        // written before the current row. For example, rows A(m1,c1), B(m1,c1),
                        // C(m1,c2) become A, B, SUB(c1), C, SUB(c2), TOTAL.
                        if (ChkYear != d1[i].y || ChkMonth != d1[i].m || !ChkCourse.Equals(d1[i].course))
                        {
                            data[dataSize].lineType = BILLSALELISTLINETYPE.SUBTOTAL;
                            data[dataSize].y = ChkYear;
                            data[dataSize].m = ChkMonth;
                            // The label uses the last two digits of the four-digit year. For
                            // example, year 123 gives "0123", then "23", followed by the two-digit
                            // month.
                            data[dataSize].ym = ChkYear.ToString("0000").Substring(2, 2) + "年" + ChkMonth.ToString("00") + "月度";
                            data[dataSize].course = "";
                            data[dataSize].sortIndex = "";
                            data[dataSize].code = "";
                            // Subtotal names depend on sort: a fixed label for sort 1, and
                            // "[code]" plus the name from the hCourseNo course table, the
                            // sCourseNo course table, or the staff table for sorts 2, 3 and 4. For
                            // any other sort value, name is not assigned here.
                            switch (dSet.sort)
                            {
                                case 1:
                                    data[dataSize].name = "** 計 **";
                                    break;
                                case 2:
                                    data[dataSize].name = "[" + ChkCourse + "]" + db.Course[hCourseNo].GetName(ChkCourse);
                                    break;
                                case 3:
                                    data[dataSize].name = "[" + ChkCourse + "]" + db.Course[sCourseNo].GetName(ChkCourse);
                                    break;
                                case 4:
                                    data[dataSize].name = "[" + ChkCourse + "]" + db.Staff.GetName(ChkCourse);
                                    break;
                            }
                            // The string amount columns are summed as decimals and turned back
                            // into display strings through v6.setNumStringTxt. The numeric ones
                            // (uri, zeikomiUri, shiire) are stored as decimals.
                            data[dataSize].s0 = v6.setNumStringTxt(st0.ToString());
                            data[dataSize].s1 = v6.setNumStringTxt(st1.ToString());
                            data[dataSize].s2 = v6.setNumStringTxt(st2.ToString());
                            data[dataSize].s3 = v6.setNumStringTxt(st3.ToString());
                            data[dataSize].s4 = v6.setNumStringTxt(st4.ToString());
                            data[dataSize].s5 = v6.setNumStringTxt(st5.ToString());
                            data[dataSize].uri = st6;
                            data[dataSize].zeikomiUri = st7;
                            // In this layout each fetched row counts as one, so a subtotal's kensu
                            // is the number of rows in its group, not a sum of the rows' own kensu
                            // values.
                            data[dataSize].kensu = st9.ToString();
                            data[dataSize].suryo = st10.ToString();
                            data[dataSize].shiire = st8;
                            dataSize++;

                            st0 = 0;
                            st1 = 0;
                            st2 = 0;
                            st3 = 0;
                            st4 = 0;
                            st5 = 0;
                            st6 = 0;
                            st7 = 0;
                            st8 = 0;
                            st9 = 0;
                            st10 = 0;
                            ChkYear = d1[i].y;
                            ChkMonth = d1[i].m;
                            ChkCourse = d1[i].course;
                        }

                        // The detail row is copied after any subtotal for the previous group, then
                        // added to both the group sums (st) and the grand sums (t).
                        data[dataSize] = d1[i];
                        dataSize++;
  
                        st0 += v6.decimalValue(d1[i].s0);
                        st1 += v6.decimalValue(d1[i].s1);
                        st2 += v6.decimalValue(d1[i].s2);
                        st3 += v6.decimalValue(d1[i].s3);
                        st4 += v6.decimalValue(d1[i].s4);
                        st5 += v6.decimalValue(d1[i].s5);
                        st6 += d1[i].uri;
                        st7 += d1[i].zeikomiUri;
                        st8 += d1[i].shiire;
                        st9++;
                        st10 += v6.decimalValue(d1[i].suryo);
 
                        t0 += v6.decimalValue(d1[i].s0);
                        t1 += v6.decimalValue(d1[i].s1);
                        t2 += v6.decimalValue(d1[i].s2);
                        t3 += v6.decimalValue(d1[i].s3);
                        t4 += v6.decimalValue(d1[i].s4);
                        t5 += v6.decimalValue(d1[i].s5);
                        t6 += d1[i].uri;
                        t7 += d1[i].zeikomiUri;
                        t8 += d1[i].shiire;
                        t9++;
                        t10 += v6.decimalValue(d1[i].suryo);
                    }
                    // The loop writes a subtotal only when the group changes, so the last group's
                    // subtotal is written here after the loop.
                    data[dataSize].lineType = BILLSALELISTLINETYPE.SUBTOTAL;
                    data[dataSize].y = ChkYear;
                    data[dataSize].m = ChkMonth;
                    data[dataSize].ym = ChkYear.ToString("0000").Substring(2, 2) + "年" + ChkMonth.ToString("00") + "月度";
                    data[dataSize].course = "";
                    data[dataSize].sortIndex = "";
                    data[dataSize].code = "";
                    switch (dSet.sort)
                    {
                        case 1:
                            data[dataSize].name = "** 計 **";
                            break;
                        case 2:
                            data[dataSize].name = "[" + ChkCourse + "]" + db.Course[hCourseNo].GetName(ChkCourse);
                            break;
                        case 3:
                            data[dataSize].name = "[" + ChkCourse + "]" + db.Course[sCourseNo].GetName(ChkCourse);
                            break;
                        case 4:
                            data[dataSize].name = "[" + ChkCourse + "]" + db.Staff.GetName(ChkCourse);
                            break;
                    }
                    data[dataSize].s0 = v6.setNumStringTxt(st0.ToString());
                    data[dataSize].s1 = v6.setNumStringTxt(st1.ToString());
                    data[dataSize].s2 = v6.setNumStringTxt(st2.ToString());
                    data[dataSize].s3 = v6.setNumStringTxt(st3.ToString());
                    data[dataSize].s4 = v6.setNumStringTxt(st4.ToString());
                    data[dataSize].s5 = v6.setNumStringTxt(st5.ToString());
                    data[dataSize].uri = st6;
                    data[dataSize].zeikomiUri = st7;
                    data[dataSize].kensu = st9.ToString();
                    data[dataSize].suryo = st10.ToString();
                    data[dataSize].shiire = st8;
                    dataSize++;


                    // 最終合計を作る
                    data[dataSize].lineType = BILLSALELISTLINETYPE.TOTAL;
                    // The grand total row has y = 0, m = 0 and an empty ym, code and course.
                    // Drill-down relies on this to skip it, and RetrieveVirtualItem compares its y
                    // and m with the previous row.
                    data[dataSize].y = 0;
                    data[dataSize].m = 0;
                    data[dataSize].ym = "";
                    data[dataSize].course = "";
                    data[dataSize].sortIndex = "";
                    data[dataSize].code = "";
                    data[dataSize].name = "** 合計 **";
                    data[dataSize].s0 = v6.setNumStringTxt(t0.ToString());
                    data[dataSize].s1 = v6.setNumStringTxt(t1.ToString());
                    data[dataSize].s2 = v6.setNumStringTxt(t2.ToString());
                    data[dataSize].s3 = v6.setNumStringTxt(t3.ToString());
                    data[dataSize].s4 = v6.setNumStringTxt(t4.ToString());
                    data[dataSize].s5 = v6.setNumStringTxt(t5.ToString());
                    data[dataSize].uri = t6;
                    data[dataSize].zeikomiUri = t7;
                    data[dataSize].kensu = t9.ToString();
                    data[dataSize].suryo = t10.ToString();
                    data[dataSize].shiire = t8;
                    dataSize++;
                }
                else
                {
                    // Totals-only layouts get no subtotals, just one TOTAL row. Here kensu is
                    // summed from each row's own kensu string through v6.intValue, unlike the row
                    // count used in the detail layout.
                    try
                    {
                        decimal t0 = 0;
                        decimal t1 = 0;
                        decimal t2 = 0;
                        decimal t3 = 0;
                        decimal t4 = 0;
                        decimal t5 = 0;
                        decimal t6 = 0;
                        decimal t7 = 0;
                        decimal t8 = 0;
                        int t9 = 0;
                        decimal t10 = 0;
                        for (int i = 0; i < dataSize; i++)
                        {
                            t0 += v6.decimalValue(data[i].s0);
                            t1 += v6.decimalValue(data[i].s1);
                            t2 += v6.decimalValue(data[i].s2);
                            t3 += v6.decimalValue(data[i].s3);
                            t4 += v6.decimalValue(data[i].s4);
                            t5 += v6.decimalValue(data[i].s5);
                            t6 += data[i].uri;
                            t7 += data[i].zeikomiUri;
                            t8 += data[i].shiire;
                            t9 += v6.intValue(data[i].kensu);
                            t10 += v6.decimalValue(data[i].suryo);
                        }
                        data[dataSize].lineType = BILLSALELISTLINETYPE.TOTAL;
                        data[dataSize].y = 0;
                        data[dataSize].m = 0;
                        data[dataSize].ym = "";
                        data[dataSize].course = "";
                        data[dataSize].sortIndex = "";
                        data[dataSize].code = "";
                        data[dataSize].name = "** 合計 **";
                        data[dataSize].s0 = v6.setNumStringTxt(t0.ToString());
                        data[dataSize].s1 = v6.setNumStringTxt(t1.ToString());
                        data[dataSize].s2 = v6.setNumStringTxt(t2.ToString());
                        data[dataSize].s3 = v6.setNumStringTxt(t3.ToString());
                        data[dataSize].s4 = v6.setNumStringTxt(t4.ToString());
                        data[dataSize].s5 = v6.setNumStringTxt(t5.ToString());
                        data[dataSize].uri = t6;
                        data[dataSize].zeikomiUri = t7;
                        data[dataSize].kensu = t9.ToString();
                        data[dataSize].suryo = t10.ToString();
                        data[dataSize].shiire = t8;
                        dataSize++;

                    }
                    catch (Exception e)
                    {
                    }
                }
            }

            // The window is repainted and pending messages are processed before the list is
            // rebuilt.
            panelPB.Visible = false;
            Refresh();
            Application.DoEvents();

            listView1.Items.Clear();

            // From here on rows are supplied on demand by listView1_RetrieveVirtualItem, indexing
            // data directly. VirtualListSize must equal dataSize so the callback never asks for an
            // index past the last filled row.
            listView1.VirtualMode = true;
            listView1.VirtualListSize = dataSize;

            try
            {
                // The first row is selected when there is one. Any exception from the selection
                // calls is caught and ignored.
                listViewItemSelection.Clear();
                if (listView1.Items.Count > 0) listView1.Items[0].Selected = true;
            }
            catch (Exception e)
            {
            }

            string s1 = wndName;

            Label2.Text = v6.vbStrNarrow(s1);
            // Label4 is placed 4 pixels right of the title, whose width changes with the narrowed
            // text, and shows kensu, which leaves out the subtotal and total rows.
            Label4.Left = Label2.Left + Label2.Width + 4;
            Label4.Top = Label2.Top;
            Label4.Text = kensu.ToString() + " 件";

            // Hiding the panel ends the busy state, so closing through F9, the button or the
            // window frame works again.
            panel1.Visible = false;

            textBox1.Focus();
        }
        /// <summary>
        /// 配列のソート
        /// </summary>
        /// <param name="L"></param>
        /// <param name="R"></param>
        private void dbSort(int L, int R)
        {
            // Quicksort of data[L..R] by sortIndex using string.CompareTo, with the middle element
            // as pivot. Each pass swaps keys around the pivot and then recurses on both sides.
            // Keys [c, a, b] (pivot a) become [a, c, b] with i = 1 and j = 0, then the call on
            // 1..2 swaps to [a, b, c]. Exceptions end a pass quietly.
            try
            {
                int i = L;
                int j = R;
                string pivot = data[(L + R) / 2].sortIndex;
                try
                {
                    while (true)
                    {
                        String iKey = data[i].sortIndex;
                        // Both scans stop at a key equal to the pivot, so equal keys are swapped
                        // as well.
                        while (iKey.CompareTo(pivot) < 0)
                        {
                            i++;
                            iKey = data[i].sortIndex;
                        }
                        String jKey = data[j].sortIndex;
                        while (jKey.CompareTo(pivot) > 0)
                        {
                            j--;
                            jKey = data[j].sortIndex;
                        }
                        if (i >= j)
                            break;
                        BILLSALELISTDATA t = data[i];
                        data[i] = data[j];
                        data[j] = t;
                        i++;
                        j--;
                    }
                }
                catch (Exception e)
                {
                }
                // Each side is sorted only when it holds at least two elements, which also ends
                // the recursion.
                if (L < i - 1)
                    dbSort(L, i - 1);
                if (R > j + 1)
                    dbSort(j + 1, R);
            }
            catch (Exception e)
            {
            }
        }
        /// <summary>
        /// ListViewのデータ取得
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            // Builds one virtual row on request. Column 0 is empty, column 1 is the year-month,
            // and the rest follow the layout chosen by dSet.meisai and dSet.sort, in the same
            // order the constructor added the columns.
            try
            {
                LVSearch lview = (LVSearch)sender;
                string[] s = new string[lview.Columns.Count];
                s[0] = "";

                bool b = false;
                // The year-month is left empty when y and m match the row above, so each month's
                // label appears only on its first row. Row 0 always shows it.
                if (e.ItemIndex > 0)
                {
                    if (data[e.ItemIndex].y == data[e.ItemIndex - 1].y && data[e.ItemIndex].m == data[e.ItemIndex - 1].m)
                    {
                        b = true;
                    }
                }
                if (b)
                {
                    s[1] = "";
                }
                else
                {
                    s[1] = data[e.ItemIndex].ym;
                }
                // The detail and code-total layouts share the same cell order (code and name in
                // columns 2 and 3). The month-total layout has no code or name and starts the
                // figures at column 2.
                if (dSet.meisai == 1)
                {
                    s[2] = data[e.ItemIndex].code;
                    s[3] = data[e.ItemIndex].name;
                    s[4] = data[e.ItemIndex].kensu;
                    s[5] = data[e.ItemIndex].suryo;
                    s[6] = data[e.ItemIndex].s0;
                    s[7] = data[e.ItemIndex].s1;
                    s[8] = data[e.ItemIndex].s2;
                    s[9] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                    s[10] = v6.setNumStringTxt(data[e.ItemIndex].zeikomiUri.ToString());
                    s[11] = v6.setNumStringTxt(data[e.ItemIndex].shiire.ToString());
                    s[12] = v6.setNumStringTxt(data[e.ItemIndex].arari().ToString());
                    // The margin rate is formatted with two decimals and at least one integer
                    // digit, so 0.5 shows as "0.50".
                    s[13] = data[e.ItemIndex].arariPer().ToString("#0.00");
                }
                else
                {
                    if (dSet.sort == 1)
                    {
                        s[2] = data[e.ItemIndex].kensu;
                        s[3] = data[e.ItemIndex].suryo;
                        s[4] = data[e.ItemIndex].s0;
                        s[5] = data[e.ItemIndex].s1;
                        s[6] = data[e.ItemIndex].s2;
                        s[7] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                        s[8] = v6.setNumStringTxt(data[e.ItemIndex].zeikomiUri.ToString());
                        s[9] = v6.setNumStringTxt(data[e.ItemIndex].shiire.ToString());
                        s[10] = v6.setNumStringTxt(data[e.ItemIndex].arari().ToString());
                        s[11] = data[e.ItemIndex].arariPer().ToString("#0.00");
                    }
                    else
                    {
                        s[2] = data[e.ItemIndex].code;
                        s[3] = data[e.ItemIndex].name;
                        s[4] = data[e.ItemIndex].kensu;
                        s[5] = data[e.ItemIndex].suryo;
                        s[6] = data[e.ItemIndex].s0;
                        s[7] = data[e.ItemIndex].s1;
                        s[8] = data[e.ItemIndex].s2;
                        s[9] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                        s[10] = v6.setNumStringTxt(data[e.ItemIndex].zeikomiUri.ToString());
                        s[11] = v6.setNumStringTxt(data[e.ItemIndex].shiire.ToString());
                        s[12] = v6.setNumStringTxt(data[e.ItemIndex].arari().ToString());
                        s[13] = data[e.ItemIndex].arariPer().ToString("#0.00");
                    }
                }

                e.Item = new System.Windows.Forms.ListViewItem(s);

                // The selected row is painted by hand from the live selection, before the
                // line-type colours. So a selected subtotal or total row shows the selection
                // colours.
                bool selected = false;
                if (listViewItemSelection.Count > 0)
                {
                    if (e.ItemIndex == listViewItemSelection[0]) selected = true;
                }

                if (selected == true)
                {
                    e.Item.ForeColor = Lv1SelectedForeColor;
                    e.Item.BackColor = Lv1SelectedBackColor;
                }
                else
                {
                    // Unselected rows are coloured by lineType: SUBTOTAL blue on light cyan, TOTAL
                    // green on lemon chiffon, and any other type black on white.
                    if (data[e.ItemIndex].lineType == BILLSALELISTLINETYPE.SUBTOTAL)
                    {
                        e.Item.ForeColor = Color.Blue;
                        e.Item.BackColor = Color.LightCyan;
                    }
                    else if (data[e.ItemIndex].lineType == BILLSALELISTLINETYPE.TOTAL)
                    {
                        e.Item.ForeColor = Color.Green;
                        e.Item.BackColor = Color.LemonChiffon;

                    }
                    else
                    {
                        e.Item.ForeColor = Color.Black;
                        e.Item.BackColor = Color.White;
                    }
                }
            }
            catch (Exception e1)
            {
            }
        }
        private void listView1_decimalClick(object sender, EventArgs e)
        {
            functionMenu(7);
        }

        // TopIndex 変更時
        private void listView1_TopIndexChanged(object sender)
        {
            // Keeps the selection inside the visible page after scrolling. For example, top row
            // 100 with 20 rows per page: a selection at 90 moves to 100, and one at 130 moves to
            // 100 + 20 = 120. With no selection, reading index 0 throws and the catch leaves
            // things as they were.
            try
            {
                LVSearch lview = (LVSearch)sender;
                {
                    if (lview.Items.Count > 1)
                    {
                        int n1 = lview.TopItem.Index;
                        int cnt = lview.countPerPage();
                        int n2 = listViewItemSelection[0];
                        if (n2 < n1)
                        {
                            lview.Items[n1].Selected = true;
                            lview.EnsureVisible(n1);
                        }
                        else if (n1 + cnt < n2)
                        {
                            lview.Items[n1 + cnt].Selected = true;
                            lview.EnsureVisible(n1 + cnt);
                        }
                    }
                }
            }
            catch (Exception e)
            {
            }
        }

        /// <summary>
        /// 画面リサイズ
        /// </summary>
        private void wndResize()
        {
            // Lays out the busy panel. The progress bar sits 13 pixels from the left, about half
            // the form height down, and 31 pixels narrower than the panel. For a panel 884 wide it
            // is 853 wide. The label is centred horizontally two label heights above it.
            panelPB.Location = new Point(13, this.Height / 2 - 13);
            panelPB.Width = panel1.Width - 31;
            panelLbl.Location = new Point(panel1.Width / 2 - panelLbl.Width / 2, panelPB.Top - panelLbl.Height * 2);
        }
        private void panel1_Resize(object sender, EventArgs e)
        {
            wndResize();
        }

        /// <summary>
        /// クリック時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void listView1_Click(object sender, EventArgs e)
        {
            // A click moves focus back to the hidden textBox1, so the form's key handling keeps
            // driving the selection.
            try
            {
                textBox1.Focus();
            }
            catch (Exception e1)
            {
            }
        }


        /// <summary>
        /// プリンタ設定
        /// </summary>
        private void prnSetting()
        {
            // プリンタ設定
            md.prnSetting_public();
        }

        /// <summary>
        /// Prints directly after a confirmation, or opens the preview when preview is true. Both
        /// paths use the shared pd document with the page handler for the current layout. A direct
        /// print shows the busy panel with the cancel button hidden, and the busy panel blocks
        /// closing until pd.Print returns.
        /// </summary>
        private void prnListPrn(bool preview)
        {
            bool print_flg = true;
            if (preview == false)
            {
                print_flg = false;
                // Only a DialogResult.OK answer to the confirmation allows the print.
                if (v6.sxMsgBox(prnWndName + "を印刷します", 17, prnWndName) == DialogResult.OK)
                {
                    print_flg = true;
                }
            }

            if (print_flg == true)
            {
                if (!preview)
                {
                    panelLbl.Text = "印刷中";
                    panelPB.Visible = false;
                    button9.Visible = false;
                    wndResize();
                    panel1.Visible = true;
                    Refresh();
                    Application.DoEvents();
                }

                string keyreg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
                string prnName = v6._getini(keyreg, "PRINTER");

                // The printer name saved under the common printer key goes through
                // pb.prnGetEnabledPrinter before it is used.
                pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(prnName);

                // The handlers are removed first because pd is reused. Without this, a second
                // print would run the previous layout's handler as well.
                pd.PrintPage -= new PrintPageEventHandler(prnPageMeisai);
                pd.PrintPage -= new PrintPageEventHandler(prnPageTotal1);
                pd.PrintPage -= new PrintPageEventHandler(prnPageTotal2);

                // A4 is chosen when the printer lists it, and otherwise the paper size is left as
                // it was.
                foreach (PaperSize p in pd.PrinterSettings.PaperSizes)
                {
                    if (p.Kind == System.Drawing.Printing.PaperKind.A4)
                    {
                        pd.DefaultPageSettings.PaperSize = pd.DefaultPageSettings.PaperSize = p;
                    }
                }

                // Form 1 prints portrait with the narrower column set (page width 94 units). Other
                // forms print landscape and include the s0, s1 and s2 amount columns (width 138).
                if (dSet.form == 1)
                {
                    pd.DefaultPageSettings.Landscape = false;   // 縦向き
                }
                else
                {
                    pd.DefaultPageSettings.Landscape = true;   // 横向き
                }

                if (dSet.meisai == 1)
                {
                    pd.PrintPage += new PrintPageEventHandler(prnPageMeisai);
                }
                else
                {
                    if (dSet.sort == 1)
                    {
                        pd.PrintPage += new PrintPageEventHandler(prnPageTotal1);
                    }
                    else
                    {
                        pd.PrintPage += new PrintPageEventHandler(prnPageTotal2);
                    }
                }


                // Saved margins below zero are raised to 0.
                int topMargin = v6.intValue(v6._getini(keyreg, "TOPMARGIN"));
                if (topMargin < 0) topMargin = 0;
                int leftMargin = v6.intValue(v6._getini(keyreg, "LEFTMARGIN"));
                if (leftMargin < 0) leftMargin = 0;
                pd.DefaultPageSettings.Margins.Top = topMargin;
                pd.DefaultPageSettings.Margins.Left = leftMargin;

                pd.PrinterSettings.Copies = (short)1;

                // PrnMax includes the subtotal and total rows, so every row of data is printed.
                // The progress bar and cancel button are handed to pd for the page handlers to
                // update.
                pd.PrnMax = dataSize;
                pd.PrnKensu = kensu;
                pd.PB1 = panelPB;
                pd.BUTTON1 = button9;
                pd.TOTALPAGELABEL = null;
                if (preview)
                {
                    wndOutputPrnPreview.printerSetting pSet =
                        new wndOutputPrnPreview.printerSetting(prnSetting);
                    wndOutputPrnPreview d = new wndOutputPrnPreview(
                            prnWndName, "SOFTWARE\\MITEBEX\\QDELI5\\PRNPREVIEW",
                            pd, pSet, telmerel.Properties.Resources.qdeliicon,
                            telmerel.Properties.Resources.Ba,
                            telmerel.Properties.Resources.Bb,
                            telmerel.Properties.Resources.Bc,
                            telmerel.Properties.Resources.info1,
                            telmerel.Properties.Resources.info2,
                            telmerel.Properties.Resources.info3,
                            telmerel.Properties.Resources.info4
                        );
                    d.ShowDialog();
                }
                else
                {
                    pd.Print();
                    panel1.Visible = false;
                    // pd.Stop decides which message follows. The page handlers also check it to
                    // end the job early.
                    if (pd.Stop)
                    {
                        v6.sxMsgBox("印刷を中止しました", 4, prnWndName);
                    }
                    else
                    {
                        v6.sxMsgBox("印刷しました", 4, prnWndName);
                    }
                }
            }
        }
        /// <summary>
        /// プリンタ出力用データセット
        /// </summary>
        private void prnOutPutDataSet()
        {
        }
        /// <summary>
        /// Prints one page of the detail layout, starting at the shared pd.PrnLine and advancing
        /// it, so each call resumes where the previous page stopped. With the default 56 lines the
        /// header takes rows 0 to 2 and data fills rows 3 to 55: 53 rows per page, so 120 rows take
        /// 3 pages.
        /// </summary>
        private void prnPageMeisai(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            // 印刷フォント指定
            string keyreg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            // The font size comes from the shared printer settings, with 12 as the fallback passed
            // to pb.PrnGetValueFontStr. The font family falls back to _500_Prn.fontGothic.
            float gf = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(keyreg, "FONTSIZE")), 12f));
            string gothic = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (gothic.Length == 0) gothic = _500_Prn.fontGothic;
            Font f = new Font(gothic, gf);
            _500_Prn.PRNBASICSETTING basicSettings = pb.prnBasicSettingInitialize(e, g, f);  // 印刷基本設定初期化

            // 最後まで印刷したかを返す
            // e.HasMorePages = true  ・・・ まだ全部印刷し終わっていない
            // e.HasMorePages = false ・・・ 全部印刷し終わった
            e.HasMorePages = false;
            bool syoudan = true;

            int i = 0;
            int last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAX")), 56f);
            // In landscape the line limit is read from a separate setting, with 38 as the
            // fallback, which leaves 35 data rows per page.
            if (pd.DefaultPageSettings.Landscape)
            {
                last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAXPORTLATE")), 38f);
            }

            // ymPrev is reset on every page, so the first row on each page shows its year-month
            // even when it repeats the previous page's last row.
            string ymPrev = "";

            while (i < last)
            {
                // Progress is shown only while PrnLine is within the bar's range. An invalid value
                // is caught and ignored.
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception e1)
                        {
                        }
                    }
                }

                // HasMorePages stays true while rows remain, and the loop ends as soon as PrnLine
                // reaches PrnMax.
                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                // The header is drawn once per page, before its first row. It holds the title on
                // row 0, the current time and page number at the right edge, and the shaded column
                // header on row 2, and it sets i so data starts on row 3.
                if (syoudan == true)
                {
                    // 頁
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception e2)
                    {
                    }

                    pb.prn2ge(2f, 0f, Label2.Text, g, f, Brushes.Black, basicSettings);

                    i = 2;
                    // 罫線・・・
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }

                    // Header and cell x positions are in the units used by the pb helpers, and the
                    // prnL3geMatrix arrays draw the vertical rules at the same positions as the
                    // headers.
                    pb.prn2ge(2f, i, "年月度", g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(13f, i, "コード", g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(20f, i, "得意先名", g, f, Brushes.Black, basicSettings);

                    string unit_name = db.Unit.GetDefault();

                    pb.prn2ge(33f, i, "件数", g, f, Brushes.Black, basicSettings);
                    if (unit_name.Length == 0) unit_name = "本";
                    pb.prn2ge(38f, i, unit_name + "数", g, f, Brushes.Black, basicSettings);

                    if (dSet.form == 1)
                    {
                        pb.prn2ge(74f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(82f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(44f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(55f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(66f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(77f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(87f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 54f, 65f, 76f, 86f, 94f }, i, g, f, Pens.Black, basicSettings);
                    }
                    else
                    {
                        pb.prn2ge(119f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(127f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(44f, i, "前回請求額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(57f, i, "入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(70f, i, "繰越額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(81f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(94f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(107f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(120f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(131f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 56f, 69f, 80f, 93f, 106f, 119f, 130f, 138f }, i, g, f, Pens.Black, basicSettings);
                    }

                    i++;
                    syoudan = false;
                }

                BILLSALELISTDATA d = new BILLSALELISTDATA();
                d = data[pd.PrnLine];

                // Subtotal and total rows get the same grey band as the column header.
                if (d.lineType == BILLSALELISTLINETYPE.SUBTOTAL || d.lineType == BILLSALELISTLINETYPE.TOTAL)
                {
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                }

                // The year-month is printed when it changes and always on subtotal and total rows,
                // which mirrors the on-screen blanking of repeated months.
                if (!ymPrev.Equals(d.ym) || d.lineType == BILLSALELISTLINETYPE.SUBTOTAL || d.lineType == BILLSALELISTLINETYPE.TOTAL)
                {
                    pb.prn2ge(2f, i, v6.prnRightStr(d.ym, 10), g, f, Brushes.Black, basicSettings);
                    ymPrev = d.ym;
                }

                pb.prn2ge(13f, i, v6.prnRightStr(d.code, 6), g, f, Brushes.Black, basicSettings);
                // Full-width spaces and the corner brackets are removed from the name first. If it
                // is still over 12 by v6.lenB, it is narrowed with v6.vbStrNarrow. A detail row
                // that is still too long is replaced by the customer's short name when
                // db.Tks.EnabledCheck accepts the code. The result is then cut to 12 by
                // prnLeftStr.
                string wName = d.name.Replace("\u3000", "").Replace("【", "").Replace("】", "");
                if (v6.lenB(wName) > 12)
                {
                    wName = v6.vbStrNarrow(wName);
                    if (d.lineType == BILLSALELISTLINETYPE.STANDARD && v6.lenB(wName) > 12)
                    {
                        if (db.Tks.EnabledCheck(d.code))
                        {
                            wName = db.Tks.GetShortName(d.code);
                            if (v6.lenB(wName) > 12)
                            {
                                wName = v6.vbStrNarrow(wName);
                            }
                        }
                    }
                }
                pb.prn2ge(20f, i, v6.prnLeftStr(wName, 12), g, f, Brushes.Black, basicSettings);
                pb.prn2ge(33f, i, v6.prnRightStr(d.kensu, 4), g, f, Brushes.Black, basicSettings);
                pb.prn2ge(38f, i, v6.prnRightStr(d.suryo, 5), g, f, Brushes.Black, basicSettings);


                // Form 1 leaves out the three s0, s1 and s2 amounts, the same columns whose widths
                // are treated specially on screen. Other forms print them first and then the
                // common figures.
                if (dSet.form == 1)
                {
                    pb.prn2ge(44f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(55f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(66f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(77f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 9), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(87f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 7), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 54f, 65f, 76f, 86f, 94f }, i, g, f, Pens.Black, basicSettings);
                }
                else
                {
                    pb.prn2ge(44f, i, v6.prnRightStr(d.s0, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(57f, i, v6.prnRightStr(d.s1, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(70f, i, v6.prnRightStr(d.s2, 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(81f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(94f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(107f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(120f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(131f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 7), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 56f, 69f, 80f, 93f, 106f, 119f, 130f, 138f }, i, g, f, Pens.Black, basicSettings);
                }

                i++;
                pd.PrnLine++;
            }

            // A stop request ends the job after the current page by clearing HasMorePages.
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }

            // The font is created per page and released at the end of each call.
            f.Dispose();
        }

        /// <summary>
        /// Prints one page of the month-total layout (sort 1). It follows the same paging, progress
        /// and stop rules as prnPageMeisai, but has no code or name columns. Its columns use
        /// different x positions, and the year-month is printed on every row because each row is a
        /// different month.
        /// </summary>
        private void prnPageTotal1(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            // 印刷フォント指定
            string keyreg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            float gf = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(keyreg, "FONTSIZE")), 12f));
            string gothic = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (gothic.Length == 0) gothic = _500_Prn.fontGothic;
            Font f = new Font(gothic, gf);
            _500_Prn.PRNBASICSETTING basicSettings = pb.prnBasicSettingInitialize(e, g, f);  // 印刷基本設定初期化

            // 最後まで印刷したかを返す
            // e.HasMorePages = true  ・・・ まだ全部印刷し終わっていない
            // e.HasMorePages = false ・・・ 全部印刷し終わった
            e.HasMorePages = false;
            bool syoudan = true;

            int i = 0;
            int last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAX")), 56f);
            if (pd.DefaultPageSettings.Landscape)
            {
                last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAXPORTLATE")), 38f);
            }

            while (i < last)
            {
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception e1)
                        {
                        }
                    }
                }

                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (syoudan == true)
                {
                    // 頁
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception e2)
                    {
                    }

                    pb.prn2ge(2f, 0f, Label2.Text, g, f, Brushes.Black, basicSettings);

                    i = 2;
                    // 罫線・・・
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }

                    pb.prn2ge(2f, i, "年月度", g, f, Brushes.Black, basicSettings);

                    string unit_name = db.Unit.GetDefault();

                    pb.prn2ge(13f, i, "件数", g, f, Brushes.Black, basicSettings);
                    if (unit_name.Length == 0) unit_name = "本";
                    pb.prn2ge(22f, i, unit_name + "数", g, f, Brushes.Black, basicSettings);

                    if (dSet.form == 1)
                    {
                        pb.prn2ge(74f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(82f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(31f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(44f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(57f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(70f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(83f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 21f, 30f, 43f, 56f, 69f, 82f, 94f }, i, g, f, Pens.Black, basicSettings);
                    }
                    else
                    {
                        pb.prn2ge(119f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(127f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(31f, i, "前回請求額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(45f, i, "入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(59f, i, "繰越額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(73f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(87f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(101f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(115f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(129f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 21f, 30f, 44f, 58f, 72f, 86f, 100f, 114f, 128f, 138f }, i, g, f, Pens.Black, basicSettings);
                    }

                    i++;
                    syoudan = false;
                }

                BILLSALELISTDATA d = new BILLSALELISTDATA();
                d = data[pd.PrnLine];

                if (d.lineType == BILLSALELISTLINETYPE.SUBTOTAL || d.lineType == BILLSALELISTLINETYPE.TOTAL)
                {
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                }

                // No ymPrev check here: each month-total row has its own year-month, and the total
                // row's ym is empty.
                pb.prn2ge(2f, i, v6.prnRightStr(d.ym, 10), g, f, Brushes.Black, basicSettings);

                pb.prn2ge(13f, i, v6.prnRightStr(d.kensu, 7), g, f, Brushes.Black, basicSettings);
                pb.prn2ge(22f, i, v6.prnRightStr(d.suryo, 7), g, f, Brushes.Black, basicSettings);

                if (dSet.form == 1)
                {
                    pb.prn2ge(31f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 11), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(44f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 11), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(57f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 11), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(70f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 11), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(83f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 10), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 21f, 30f, 43f, 56f, 69f, 82f, 94f }, i, g, f, Pens.Black, basicSettings);
                }
                else
                {
                    // The wider landscape layout adds s0, s1 and s2 between the quantity and the
                    // sales amount, each right-aligned in 12 characters.
                    pb.prn2ge(31f, i, v6.prnRightStr(d.s0, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(45f, i, v6.prnRightStr(d.s1, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(59f, i, v6.prnRightStr(d.s2, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(73f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(87f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(101f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(115f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(129f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 8), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 21f, 30f, 44f, 58f, 72f, 86f, 100f, 114f, 128f, 138f }, i, g, f, Pens.Black, basicSettings);
                }

                i++;
                pd.PrnLine++;
            }

            if (pd.Stop)
            {
                e.HasMorePages = false;
            }

            f.Dispose();
        }

        /// <summary>
        /// Prints one page of the code-total layout (sort 2 to 4). Its paging, row height and
        /// column positions match prnPageMeisai. Only the name column header changes with sort, and
        /// the code and name columns hold the grouped code.
        /// </summary>
        private void prnPageTotal2(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            // 印刷フォント指定
            string keyreg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            float gf = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(keyreg, "FONTSIZE")), 12f));
            string gothic = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (gothic.Length == 0) gothic = _500_Prn.fontGothic;
            Font f = new Font(gothic, gf);
            _500_Prn.PRNBASICSETTING basicSettings = pb.prnBasicSettingInitialize(e, g, f);  // 印刷基本設定初期化

            // 最後まで印刷したかを返す
            // e.HasMorePages = true  ・・・ まだ全部印刷し終わっていない
            // e.HasMorePages = false ・・・ 全部印刷し終わった
            e.HasMorePages = false;
            bool syoudan = true;

            int i = 0;
            int last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAX")), 56f);
            if (pd.DefaultPageSettings.Landscape)
            {
                last = pb.prnGetValueLineMax(v6.floatValue(v6._getini(keyreg, "LINEMAXPORTLATE")), 38f);
            }

            string ymPrev = "";

            while (i < last)
            {
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception e1)
                        {
                        }
                    }
                }

                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (syoudan == true)
                {
                    // 頁
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception e2)
                    {
                    }

                    pb.prn2ge(2f, 0f, Label2.Text, g, f, Brushes.Black, basicSettings);

                    i = 2;
                    // 罫線・・・
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }

                    pb.prn2ge(2f, i, "年月度", g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(13f, i, "コード", g, f, Brushes.Black, basicSettings);
                    // The name column header depends on the grouping: sort 2, 3 or 4 each has its
                    // own label. For any other value the header cell is left blank.
                    switch (dSet.sort)
                    {
                        case 2:
                            pb.prn2ge(20f, i, "配達コース名", g, f, Brushes.Black, basicSettings);
                            break;
                        case 3:
                            pb.prn2ge(20f, i, "集金コース名", g, f, Brushes.Black, basicSettings);
                            break;
                        case 4:
                            pb.prn2ge(20f, i, "担当者名", g, f, Brushes.Black, basicSettings);
                            break;
                    }

                    string unit_name = db.Unit.GetDefault();

                    pb.prn2ge(33f, i, "件数", g, f, Brushes.Black, basicSettings);
                    if (unit_name.Length == 0) unit_name = "本";
                    pb.prn2ge(38f, i, unit_name + "数", g, f, Brushes.Black, basicSettings);

                    if (dSet.form == 1)
                    {
                        pb.prn2ge(74f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(82f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(44f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(55f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(66f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(77f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(87f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 54f, 65f, 76f, 86f, 94f }, i, g, f, Pens.Black, basicSettings);
                    }
                    else
                    {
                        pb.prn2ge(119f, 0, v6.timeNow(), g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(127f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, basicSettings);

                        pb.prn2ge(44f, i, "前回請求額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(57f, i, "入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(70f, i, "繰越額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(81f, i, "売上金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(94f, i, "税込金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(107f, i, "仕入金額", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(120f, i, "粗利益", g, f, Brushes.Black, basicSettings);
                        pb.prn2ge(131f, i, "粗利率", g, f, Brushes.Black, basicSettings);

                        pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 56f, 69f, 80f, 93f, 106f, 119f, 130f, 138f }, i, g, f, Pens.Black, basicSettings);
                    }

                    i++;
                    syoudan = false;
                }

                BILLSALELISTDATA d = new BILLSALELISTDATA();
                d = data[pd.PrnLine];

                if (d.lineType == BILLSALELISTLINETYPE.SUBTOTAL || d.lineType == BILLSALELISTLINETYPE.TOTAL)
                {
                    if (dSet.form == 1)
                    {
                        pb.prnL3geBox(1, i, 94, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                    else
                    {
                        pb.prnL3geBox(1, i, 138, i + 1, g, f, Brushes.Gainsboro, basicSettings);
                    }
                }

                if (!ymPrev.Equals(d.ym) || d.lineType == BILLSALELISTLINETYPE.SUBTOTAL || d.lineType == BILLSALELISTLINETYPE.TOTAL)
                {
                    pb.prn2ge(2f, i, v6.prnRightStr(d.ym, 10), g, f, Brushes.Black, basicSettings);
                    ymPrev = d.ym;
                }

                pb.prn2ge(13f, i, v6.prnRightStr(d.code, 6), g, f, Brushes.Black, basicSettings);
                string wName = d.name.Replace("\u3000", "").Replace("【", "").Replace("】", "");
                if (v6.lenB(wName) > 12)
                {
                    wName = v6.vbStrNarrow(wName);
                    // The same shortening as the detail print is applied to these rows: after
                    // narrowing, the code is looked up through db.Tks, and a short name is used
                    // only when EnabledCheck accepts it.
                    if (d.lineType == BILLSALELISTLINETYPE.STANDARD && v6.lenB(wName) > 12)
                    {
                        if (db.Tks.EnabledCheck(d.code))
                        {
                            wName = db.Tks.GetShortName(d.code);
                            if (v6.lenB(wName) > 12)
                            {
                                wName = v6.vbStrNarrow(wName);
                            }
                        }
                    }
                }
                pb.prn2ge(20f, i, v6.prnLeftStr(wName, 12), g, f, Brushes.Black, basicSettings);
                pb.prn2ge(33f, i, v6.prnRightStr(d.kensu, 4), g, f, Brushes.Black, basicSettings);
                pb.prn2ge(38f, i, v6.prnRightStr(d.suryo, 5), g, f, Brushes.Black, basicSettings);


                if (dSet.form == 1)
                {
                    pb.prn2ge(44f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(55f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(66f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(77f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 9), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(87f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 7), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 54f, 65f, 76f, 86f, 94f }, i, g, f, Pens.Black, basicSettings);
                }
                else
                {
                    pb.prn2ge(44f, i, v6.prnRightStr(d.s0, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(57f, i, v6.prnRightStr(d.s1, 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(70f, i, v6.prnRightStr(d.s2, 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(81f, i, v6.prnRightStr(v6.setNumStringTxt(d.uri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(94f, i, v6.prnRightStr(v6.setNumStringTxt(d.zeikomiUri.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(107f, i, v6.prnRightStr(v6.setNumStringTxt(d.shiire.ToString()), 12), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(120f, i, v6.prnRightStr(v6.setNumStringTxt(d.arari().ToString()), 10), g, f, Brushes.Black, basicSettings);
                    pb.prn2ge(131f, i, v6.prnRightStr(d.arariPer().ToString("##.00") + "%", 7), g, f, Brushes.Black, basicSettings);
                    pb.prnL3geMatrix(new float[]
                        { 1f, 12f, 19f, 32f, 37f, 43f, 56f, 69f, 80f, 93f, 106f, 119f, 130f, 138f }, i, g, f, Pens.Black, basicSettings);
                }

                i++;
                pd.PrnLine++;
            }

            if (pd.Stop)
            {
                e.HasMorePages = false;
            }

            f.Dispose();
        }

        /// <summary>
        /// エクセルCSV出力
        /// </summary>
        /// <param name="excelMode"></param>
        private void ExcelCsvOutPut(bool excelMode)
        {
            // wndEXCELCSVOut pulls everything through these delegates: the row count, the column
            // count, the data, and a data-set callback (prnOutPutDataSet, which has an empty
            // body). The dialog decides when to call each one.
            wndEXCELCSVOut.getDataCount gd1 = new wndEXCELCSVOut.getDataCount(ExcelCsvOutPut_getDataCount);
            wndEXCELCSVOut.getFieldCount gf1 = new wndEXCELCSVOut.getFieldCount(ExcelCsvOutPut_getFieldCount);
            wndEXCELCSVOut.getData gd = new wndEXCELCSVOut.getData(ExcelCsvOutPut_getData);
            wndEXCELCSVOut.getDataSet ps = new wndEXCELCSVOut.getDataSet(prnOutPutDataSet);
            bool bkFlg = true;
            // bkFlg is passed to the export window and is false only when the common XLFORMAT
            // setting is 2.
            if (v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "XLFORMAT")) == 2) bkFlg = false;
            wndEXCELCSVOut wOut = new wndEXCELCSVOut(prnWndName, prnWndName, excelMode, gd, gd1, gf1, ps, bkFlg,
                telmerel.Properties.Resources.qdeliicon,
                telmerel.Properties.Resources.Ba,
                telmerel.Properties.Resources.Bb,
                telmerel.Properties.Resources.Bc,
                telmerel.Properties.Resources.info1,
                telmerel.Properties.Resources.info2,
                telmerel.Properties.Resources.info3,
                telmerel.Properties.Resources.info4
            );
            wOut.ShowDialog();
        }
        /// <summary>
        /// データベース件数
        /// </summary>
        private int ExcelCsvOutPut_getDataCount()
        {
            // Includes subtotal and total rows, since the export walks the same data array as the
            // screen.
            return dataSize;
        }
        /// <summary>
        /// データカラム数
        /// </summary>
        private int ExcelCsvOutPut_getFieldCount()
        {
            // 15 columns: year, month and year-month plus 12 more. The month-total layout has no
            // code or name, leaving 13. The check here is for meisai 2, while the header in
            // ExcelCsvOutPut_getData chooses the 13-column layout whenever meisai is not 1.
            int n1 = 15;    // デフォルトは明細
            if (dSet.meisai == 2 && dSet.sort == 1)
            {
                n1 = 13;
            }
            return n1;
        }
        /// <summary>
        /// データ取得
        /// </summary>
        /// <param name="PB1"></param>
        private bool ExcelCsvOutPut_getData(IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
        {
            // Fills dataStr with a header in row 0 and data rows from row 1, so dataStr must hold
            // dataCount + 1 rows. getDataFlg is not changed anywhere in the method, so it returns
            // false whether the loop finishes, stops early or throws.
            bool getDataFlg = false;
            ProgressBar pb1 = (ProgressBar)PB1;
            wndEXCELCSVOut wnd = (wndEXCELCSVOut)owner;
            try
            {
                int n = 0;
                // The progress bar advances once for the header and once per row, and is capped at
                // its Maximum.
                if (pb1.Value < pb1.Maximum) pb1.Value++;
                string unit_name = db.Unit.GetDefault();
                if (unit_name.Length == 0) unit_name = "本";
                // Unlike the screen, the export has separate numeric year and month columns before
                // the year-month label. For the total row they come out as "0".
                dataStr[n, 0] = "年";
                dataStr[n, 1] = "月";
                dataStr[n, 2] = "年月度";
                if (dSet.meisai == 1)
                {
                    dataStr[n, 3] = "得意先コード";
                    dataStr[n, 4] = "得意先名";
                    dataStr[n, 5] = "件数";
                    dataStr[n, 6] = unit_name + "数";
                    dataStr[n, 7] = "前回請求額";
                    dataStr[n, 8] = "入金額";
                    dataStr[n, 9] = "繰越額";
                    dataStr[n, 10] = "売上金額";
                    dataStr[n, 11] = "税込売上額";
                    dataStr[n, 12] = "仕入金額";
                    dataStr[n, 13] = "粗利益";
                    dataStr[n, 14] = "粗利率(%)";
                }
                else
                {
                    if (dSet.sort == 1)
                    {
                        dataStr[n, 3] = "件数";
                        dataStr[n, 4] = unit_name + "数";
                        dataStr[n, 5] = "前回請求額";
                        dataStr[n, 6] = "入金額";
                        dataStr[n, 7] = "繰越額";
                        dataStr[n, 8] = "売上金額";
                        dataStr[n, 9] = "税込売上額";
                        dataStr[n, 10] = "仕入金額";
                        dataStr[n, 11] = "粗利益";
                        dataStr[n, 12] = "粗利率(%)";
                    }
                    else
                    {
                        switch (dSet.sort)
                        {
                            case 2:
                                dataStr[n, 3] = "コースコード";
                                dataStr[n, 4] = "コース名";
                                break;
                            case 3:
                                dataStr[n, 3] = "コースコード";
                                dataStr[n, 4] = "コース名";
                                break;
                            case 4:
                                dataStr[n, 3] = "担当者コード";
                                dataStr[n, 4] = "担当者名";
                                break;
                        }
                        dataStr[n, 5] = "件数";
                        dataStr[n, 6] = unit_name + "数";
                        dataStr[n, 7] = "前回請求額";
                        dataStr[n, 8] = "入金額";
                        dataStr[n, 9] = "繰越額";
                        dataStr[n, 10] = "売上金額";
                        dataStr[n, 11] = "税込売上額";
                        dataStr[n, 12] = "仕入金額";
                        dataStr[n, 13] = "粗利益";
                        dataStr[n, 14] = "粗利率(%)";
                    }
                }

                n++;

                // Rows are copied in display order, subtotals and total included. Their cells are
                // laid out the same way as the header row above, chosen by the same meisai and
                // sort tests.
                for (int i = 0; i < dataCount; i++)
                {
                    if (pb1.Value < pb1.Maximum) pb1.Value++;
                    dataStr[n, 0] = data[i].y.ToString();
                    dataStr[n, 1] = data[i].m.ToString();
                    dataStr[n, 2] = data[i].ym;
                    if (dSet.meisai == 1)
                    {
                        dataStr[n, 3] = data[i].code;
                        dataStr[n, 4] = data[i].name;
                        dataStr[n, 5] = data[i].kensu;
                        dataStr[n, 6] = data[i].suryo;
                        dataStr[n, 7] = data[i].s0.ToString();
                        dataStr[n, 8] = data[i].s1.ToString();
                        dataStr[n, 9] = data[i].s2.ToString();
                        dataStr[n, 10] = data[i].uri.ToString();
                        dataStr[n, 11] = data[i].zeikomiUri.ToString();
                        dataStr[n, 12] = data[i].shiire.ToString();
                        dataStr[n, 13] = data[i].arari().ToString();
                        dataStr[n, 14] = data[i].arariPer().ToString("##.00");
                    }
                    else
                    {
                        if (dSet.sort == 1)
                        {
                            dataStr[n, 3] = data[i].kensu;
                            dataStr[n, 4] = data[i].suryo;
                            dataStr[n, 5] = data[i].s0.ToString();
                            dataStr[n, 6] = data[i].s1.ToString();
                            dataStr[n, 7] = data[i].s2.ToString();
                            dataStr[n, 8] = data[i].uri.ToString();
                            dataStr[n, 9] = data[i].zeikomiUri.ToString();
                            dataStr[n, 10] = data[i].shiire.ToString();
                            dataStr[n, 11] = data[i].arari().ToString();
                            dataStr[n, 12] = data[i].arariPer().ToString("##.00");
                        }
                        else
                        {
                            dataStr[n, 3] = data[i].code;
                            dataStr[n, 4] = data[i].name;
                            dataStr[n, 5] = data[i].kensu;
                            dataStr[n, 6] = data[i].suryo;
                            dataStr[n, 7] = data[i].s0.ToString();
                            dataStr[n, 8] = data[i].s1.ToString();
                            dataStr[n, 9] = data[i].s2.ToString();
                            dataStr[n, 10] = data[i].uri.ToString();
                            dataStr[n, 11] = data[i].zeikomiUri.ToString();
                            dataStr[n, 12] = data[i].shiire.ToString();
                            dataStr[n, 13] = data[i].arari().ToString();
                            dataStr[n, 14] = data[i].arariPer().ToString("##.00");
                        }
                    }
                    n++;

                    // Messages are processed after each row so the export window stays responsive
                    // and can set STOP. When it does, the loop ends and the rows written so far
                    // are kept.
                    Application.DoEvents();
                    if (wnd.STOP) break;
                }
            }
            catch (Exception e)
            {
            }
            return getDataFlg;
        }
    }
}

/*
 * Builds and shows a per-item sales summary window. On first show it walks every customer and asks
 * `calc.takuhaiCalender` for that customer's per-item day data in the date range. It filters by
 * course, maker, item class and item code range, and fills the shared `data` array. In detail mode
 * (`dSet.meisai == 1`) each row is one item and customer; rows are sorted, then interleaved with
 * per-item subtotal rows and a grand total. In the other mode rows are merged per item and one
 * total row is appended. The virtual list, the print page handlers and the spreadsheet/CSV export
 * all read `data`, while function keys and buttons go through `functionMenu` and window bounds,
 * font and column widths persist under `H_RegKey`.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using MySql.Data.MySqlClient;

namespace telmerel
{
    using _900VB6LIKEMODULES;
    using _500PRNMODULES;

    /// <summary>
    /// Holds the loaded rows in `data`, the filter conditions in `dSet` and the current selection
    /// in `listViewItemSelection`. Every view, print and export path reads these fields rather than
    /// querying again, so `dbOpen` is the only place rows are produced.
    /// </summary>
    public class wndMonitorItemSaleListView : System.Windows.Forms.Form
    {
        /// <summary>
        /// Settings key for the window bounds (TOP, LEFT, HEIGHT, WIDTH), FONTSIZE, FONTBOLD and
        /// the column widths CL01 to CL29. They are read and written through `v6._getini` and
        /// `v6._putini`.
        /// </summary>
        readonly private string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDMONITORITEMSALELIST\\VIEW";
        _020_db db;
        _010_Module md;
        _008_Calc calc;
        _005_Functions func;
        _900VB6LIKEMODULES._900_VB6Modules v6;
        _020_db_Pattern pat;

        /// <summary>
        /// List font size in points. A saved value below 8 is replaced by 12, and the size buttons
        /// set 9, 10, 11, 12 or 14.
        /// </summary>
        private int fontSize;
        /// <summary>
        /// True means bold. The saved FONTBOLD value is inverted: "1" means regular and any other
        /// value means bold.
        /// </summary>
        private bool fontBold;
        private string wndName = "商品別売上集計";
        private string prnWndName = "商品別売上集計";
        private Color prnWndColor = Color.OliveDrab;
        private _500_Prn pb = new _500_Prn();
        /// <summary>
        /// Set by F9 while the busy panel is shown. `dbOpen` clears it at the start and checks it
        /// after each customer, stopping the load but keeping the rows gathered so far.
        /// </summary>
        private bool stopFlag;

        /// <summary>
        /// Filter conditions: date range, course range, maker, item class and item code range. Its
        /// `meisai` value picks detail mode (1) or per-item mode (any other value) for the columns,
        /// aggregation, printing and export.
        /// </summary>
        private _008_Calc.MONITORITEMSALELISTCONDITIONS dSet;

        private System.ComponentModel.IContainer components;
        internal Label Label4;
        internal Label Label2;
        internal Button Button6;
        internal Button Button5;
        internal Button Button4;
        internal Button Button3;
        LVSearch listView1;
        internal Button Button1;
        internal Button Button7;
        internal Button Button2;

        /// <summary>
        /// Row kinds. This form only ever assigns `SUBTOTAL`, to both subtotal and grand total
        /// rows, and loaded rows keep the default 0. TOTAL and SUBTOTAL both have the value 2, so a
        /// row compares equal to either.
        /// </summary>
        private enum LineType : uint
        {
            NONE = 0,
            STANDARD = 1,
            TOTAL = 2,
            SUBTOTAL = 2
        }
        /// <summary>
        /// One list row. `suryo` is kept as text and parsed again with `v6.decimalValue` whenever
        /// it is summed. The money fields are decimals, so sums stay exact until they are
        /// formatted.
        /// </summary>
        private struct DType
        {
            public LineType lineType;
            public string itemCode;
            public string itemName;
            public string tksCode;
            public string tksName;
            public string suryo;
            public decimal uri;
            public decimal zeikomiUri;
            public decimal shiire;
            public string sortIndex;
            /// <summary>
            /// Difference `uri - shiire`. Example: uri 1000 and shiire 750 give 250.
            /// </summary>
            public decimal arari()
            {
                return uri - shiire;
            }
            /// <summary>
            /// Percentage of `arari()` over `uri`, returning 0 when `uri` is 0 instead of dividing
            /// by zero. Example: uri 1000 and shiire 750 give 250 / 1000 * 100 = 25, and the result
            /// is negative when shiire exceeds uri.
            /// </summary>
            public decimal arariPer()
            {
                decimal ret = 0;
                if (uri != 0)
                {
                    ret = (arari() / uri) * 100;
                }
                return ret;
            }
        };
        /// <summary>
        /// Colours that `listView1_RetrieveVirtualItem` gives to the item at the selected index;
        /// the other rows get colours by line type there.
        /// </summary>
        private Color Lv1SelectedForeColor = Color.White;
        private Color Lv1SelectedBackColor = Color.OliveDrab;
        private Color Lv1ForeColor = Color.Black;
        private Color Lv1BackColor = Color.White;
        /// <summary>
        /// Fixed-capacity row store shared by loading, sorting, the virtual list, printing and
        /// export. Detail mode rewrites it in place after loading with subtotal and total rows
        /// added. Its capacity must therefore cover the data rows plus one row per item plus one.
        /// </summary>
        private DType[] data = new DType[100000];
        /// <summary>
        /// Number of used entries in `data`, including subtotal and total rows once `dbOpen`
        /// finishes. It sets `VirtualListSize`, the print row limit `PrnMax` and the export row
        /// count.
        /// </summary>
        private int dataSize;
        /// <summary>
        /// Row count taken before subtotal and total rows are added. It is shown in `Label4` and
        /// passed to printing as `PrnKensu`. Example: three detail rows over two items give kensu 3
        /// but dataSize 6.
        /// </summary>
        private int kensu;
        /// <summary>
        /// Live selected-index collection of `listView1`, whose entry 0 is the current row for key
        /// handling, the wheel, scrolling, painting and `functionMenu`. Each of those either checks
        /// Count first or catches the exception raised when nothing is selected.
        /// </summary>
        private System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;

        /// <summary>
        /// Course set index into `db.Course`, used to look up course names for the title. It is
        /// passed unchanged to the windows opened from F7 and F8.
        /// </summary>
        private int hCourseNo = -1;
        /// <summary>
        /// Print document reused for every print and preview. `prnListPrn` rewires its `PrintPage`
        /// handler each time, and the page handlers advance `pd.PrnLine` through `data`.
        /// </summary>
        private sxPrintDocument pd = new sxPrintDocument();
        /// <summary>
        /// Item code of the last row whose code and name were printed. Each page handler resets it
        /// to "" at page start, so the first row on every page repeats them.
        /// </summary>
        private string nowItemCode = "";
        /// <summary>
        /// Overlay panel docked over the whole form while loading or printing. `WndClosing` and F9
        /// test its visibility to choose between stopping work and closing.
        /// </summary>
        internal Panel panel1;
        internal Button button9;
        internal Label panelLbl;
        internal ProgressBar panelPB;
        internal Button button8;

        /// <summary>
        /// Takes the course set index, the filter conditions and the shared database object, and
        /// caches the helpers `Md`, `Calc`, `Fn`, `Pattern` and `v6` in fields. Only layout and
        /// columns are prepared here; rows are loaded by `dbOpen` once the form is shown.
        /// </summary>
        public wndMonitorItemSaleListView(int _hCourseNo, _008_Calc.MONITORITEMSALELISTCONDITIONS _dSet, _020_db _db)
        {
            InitializeComponent();
            db = _db;
            md = _db.Md;
            calc = _db.Calc;
            func = _db.Fn;
            pat = _db.Pattern;
            v6 = _db.v6;

            hCourseNo = _hCourseNo;
            dSet = _dSet;

            // Any exception during setup ends it without a message, and the form still opens with
            // whatever was configured up to that point.
            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.Text = this.wndName;
                this.Icon = Properties.Resources.qdeliicon;
                this.Text = this.wndName;

                // Restores the saved bounds. When all four read as 0, the form is sized from the
                // screen instead.
                int tTop = v6.intValue(v6._getini(H_RegKey, "TOP"));
                int tLeft = v6.intValue(v6._getini(H_RegKey, "LEFT"));
                int tHeight = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
                int tWidth = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
                if ((tTop == 0) &&
                    (tLeft == 0) &&
                    (tHeight == 0) &&
                    (tWidth == 0))
                {
                    // Default size is 80% of the primary screen, centred. Example: a 1920 x 1080
                    // screen gives height 864 and width 1536, top (1080 - 864) / 2 = 108 and left
                    // (1920 - 1536) / 2 = 192.
                    Rectangle scr = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    tHeight = (int)Math.Floor(scr.Height * 0.8);
                    tWidth = (int)Math.Floor(scr.Width * 0.8);
                    tTop = (scr.Height - tHeight) / 2;
                    tLeft = (scr.Width - tWidth) / 2;
                }
                this.Top = tTop;
                this.Left = tLeft;
                this.Height = tHeight;
                this.Width = tWidth;

                v6.windowChkCenter(this);
                v6.windowButtonInitialize(this);
                v6.windowSetTabs(this);
                // When another open form has the same `Name`, as with an instance opened by F7,
                // this one is placed 20 pixels right of and below it. With several matches, the
                // last one enumerated decides the position.
                foreach (Form tForm in System.Windows.Forms.Application.OpenForms)
                {
                    if (!(tForm.Handle == this.Handle))
                    {
                        if (tForm.Name.Equals(this.Name))
                        {
                            this.Location = new System.Drawing.Point(tForm.Left + 20, tForm.Top + 20);
                        }
                    }
                }

                // Loading starts from `Shown`, not from the constructor, so the window and its
                // busy panel are already on screen before the long query loop runs.
                this.Shown += FormShown;
                this.FormClosing += WndClosing;
                this.KeyDown += FormKeyDown;
                this.KeyPress += FormKeyPress;
                this.ResizeEnd += FormResizeEnd;
                this.MouseWheel += FormMouseWheel;
                // With KeyPreview on, the form's key handlers see keys before the focused control.
                // This is how arrows, paging and function keys drive the list while focus sits on
                // `textBox1`.
                this.KeyPreview = true;
                panel1.Dock = DockStyle.Fill;
                panel1.Visible = false;

                DoubleBuffered = true;
                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = true;
                listView1.GridLines = true;
                listView1.Sorting = System.Windows.Forms.SortOrder.None;
                listView1.View = System.Windows.Forms.View.Details;
                listView1.MultiSelect = false;

                // The font settings are restored before the columns are built, and `fontset`
                // applies them to the list.
                fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
                if (fontSize < 8)
                {
                    fontSize = 12;
                }
                fontBold = true;
                if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1)
                {
                    fontBold = false;
                }
                fontset();

                // Columns are added with virtual mode off. `dbOpen` switches virtual mode on only
                // after `data` is complete, and sets `VirtualListSize` then.
                listView1.VirtualMode = false;
                // Zero-width first column. Every row's column 0 is "" and the visible data starts
                // at column 1, which is why the saved widths are read from CL02 onward.
                listView1.Columns.Add("", 0, System.Windows.Forms.HorizontalAlignment.Left);
                // Unit word from the database for the quantity column header, falling back to "本"
                // when it is empty. Printing and export repeat the same fallback.
                string tShohinTani = db.Unit.GetDefault();
                if (tShohinTani.Length == 0)
                {
                    tShohinTani = "本";
                }
                // Detail mode reads its widths from CL02 to CL11 and the per-item mode from CL22
                // to CL29, so the two layouts keep separate widths. Button1's caption matches what
                // case 7 of `functionMenu` does in each mode.
                if (dSet.meisai == 1)
                {
                    listView1.Columns.Add("商品CD", lvWidth(2), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("商品名", lvWidth(3), System.Windows.Forms.HorizontalAlignment.Left);
                    listView1.Columns.Add("得意先CD", lvWidth(4), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("得意先名", lvWidth(5), System.Windows.Forms.HorizontalAlignment.Left);
                    listView1.Columns.Add(tShohinTani + "数", lvWidth(6), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("売上金額", lvWidth(7), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("税込売上額", lvWidth(8), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("仕入金額", lvWidth(9), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利益", lvWidth(10), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利率(%)", lvWidth(11), System.Windows.Forms.HorizontalAlignment.Right);
                    Button1.Text = "F7:得意先台帳";
                    Button1.Visible = true;
                }
                else
                {
                    listView1.Columns.Add("商品CD", lvWidth(22), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("商品名", lvWidth(23), System.Windows.Forms.HorizontalAlignment.Left);
                    listView1.Columns.Add(tShohinTani + "数", lvWidth(24), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("売上金額", lvWidth(25), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("税込売上額", lvWidth(26), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("仕入金額", lvWidth(27), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利益", lvWidth(28), System.Windows.Forms.HorizontalAlignment.Right);
                    listView1.Columns.Add("粗利率(%)", lvWidth(29), System.Windows.Forms.HorizontalAlignment.Right);
                    Button1.Text = "F7:得意先明細";
                    Button1.Visible = true;
                }
                // Keeps a reference to the list's live selection, so later reads reflect the
                // current selection without fetching it again.
                listViewItemSelection = listView1.SelectedIndices;
                listView1.Visible = true;

                wndResize();

                Label2.Text = this.wndName;
                this.Text = this.wndName;
                Label4.Text = "0件";

                // The busy panel covers the list from construction until `dbOpen` hides it. The
                // progress bar stays hidden until the customer count is known.
                panelPB.Visible = false;
                panel1.Dock = DockStyle.Fill;
                panelLbl.Text = "取得中・・・";
                panel1.Visible = true;

                this.Text = this.wndName;
                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the whole load synchronously on the UI thread. The window stays responsive only
        /// through the `DoEvents` calls inside `dbOpen`.
        /// </summary>
        private void FormShown(System.Object sender, System.EventArgs e)
        {
            dbOpen();
        }

        /// <summary>
        /// While the busy panel is up, closing is refused and the stop prompt is shown instead.
        /// Settings are saved on every close attempt, including cancelled ones.
        /// </summary>
        private void WndClosing(System.Object sender, System.Windows.Forms.FormClosingEventArgs e)
        {
            if (panel1.Visible)
            {
                e.Cancel = true;
                functionMenu(9);
            }
            setSizeAndPosition();
        }

        /// <summary>
        /// After a drag-resize, the busy panel contents are laid out again and the new bounds and
        /// font are saved at once.
        /// </summary>
        private void FormResizeEnd(object sender, System.EventArgs e)
        {
            wndResize();
            setSizeAndPosition();
        }

        private void setSizeAndPosition()
        {
            //サイズと位置の保存（ただし最小化されている場合は除く）
            if (this.WindowState == FormWindowState.Normal)
            {
                v6._putini(H_RegKey, "TOP", this.Top.ToString());
                v6._putini(H_RegKey, "LEFT", this.Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", this.Height.ToString());
                v6._putini(H_RegKey, "WIDTH", this.Width.ToString());
            }

            // Font settings are saved whatever the window state. FONTBOLD is written inverted, "0"
            // for bold and "1" for regular, to match how the constructor reads it.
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
        /// Keyboard navigation moves the selection by hand. Each move selects a new index, scrolls
        /// it into view and returns focus to `textBox1`. A move needs a current selection and at
        /// least two rows.
        /// </summary>
        private void FormKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys key = e.KeyCode;
            switch (key)
            {
                // Enter runs the same action as F7 on the selected row.
                case Keys.Return:
                    functionMenu(7);
                    break;
                case Keys.Up:
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        // Clamped at the first row, so Up on row 0 selects row 0 again.
                        int mI = listViewItemSelection[0] - 1;
                        if (mI < 0)
                        {
                            mI = 0;
                        }
                        listView1.Items[mI].Selected = true;
                        listView1.EnsureVisible(mI);
                    }
                    textBox1.Focus();
                    break;
                case Keys.Down:
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int mI = listViewItemSelection[0] + 1;
                        if (mI >= listView1.Items.Count)
                        {
                            mI = listView1.Items.Count - 1;
                        }
                        listView1.Items[mI].Selected = true;
                        listView1.EnsureVisible(mI);
                    }
                    textBox1.Focus();
                    break;
                // Page Up: if the selection is below the top visible row, it jumps to that top
                // row. If it is already on the top row, it moves a full page up, clamped at 0.
                // Example with top row 40 and 20 rows per page: selection 45 goes to 40, then 40
                // goes to 20.
                case Keys.Prior:
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int pageCnt = listView1.countPerPage();
                        int tPos = listViewItemSelection[0] - listView1.TopItem.Index;
                        int mI = listViewItemSelection[0] - pageCnt;
                        if (tPos > 0)
                        {
                            mI = listView1.TopItem.Index;
                        }
                        if (mI < 0)
                        {
                            mI = 0;
                        }
                        listView1.Items[mI].Selected = true;
                        listView1.EnsureVisible(mI);
                    }
                    textBox1.Focus();
                    break;
                // Page Down: when the selection is within the visible page (tPos below pageCnt),
                // it jumps to top + 2 * pageCnt - 1; otherwise it moves down one page. Example
                // with top 40 and 20 rows per page: selection 45 goes to 79. Both results are
                // clamped to the last row.
                case Keys.Next:
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int pageCnt = listView1.countPerPage();
                        int tPos = listViewItemSelection[0] - listView1.TopItem.Index;
                        int mI = listViewItemSelection[0] + pageCnt;
                        if (tPos < pageCnt)
                        {
                            mI = listView1.TopItem.Index + pageCnt + pageCnt - 1;
                        }
                        if (mI >= listView1.Items.Count)
                        {
                            mI = listView1.Items.Count - 1;
                        }
                        listView1.Items[mI].Selected = true;
                        listView1.EnsureVisible(mI);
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
                // Ctrl+F9 centres the window again; plain F9 goes to the stop-or-close handling.
                case Keys.F9:
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        //ウインドウ位置を center へ
                        v6.windowSetCenter(this);
                    }
                    else
                    {
                        functionMenu(9);
                    }
                    break;
                // These keys get no handling from the form.
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Enter, Escape and Tab characters are marked handled, so they are not processed further
        /// as typed characters. Their actions, such as Enter acting as F7, come from `FormKeyDown`,
        /// which runs before this handler.
        /// </summary>
        private void FormKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (int)Keys.Enter)
            {
                e.Handled = true;
            }
            if (e.KeyChar == (int)Keys.Escape)
            {
                e.Handled = true;
            }
            if (e.KeyChar == (int)Keys.Tab)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// The wheel moves the selection instead of scrolling the list directly, and
        /// `EnsureVisible` then scrolls as far as needed.
        /// </summary>
        private void FormMouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            try
            {
                // With one row or none there is nowhere to move, so the wheel does nothing.
                if (listView1.Items.Count > 1)
                {
                    int pageCnt = listView1.countPerPage();
                    // Wheel up (positive Delta) moves the selection up, one row per whole 120 of
                    // Delta (one notch), using integer division. Example: Delta 120 moves one row
                    // up and -240 moves two rows down. With no selection, indexing throws and the
                    // catch ignores the wheel.
                    int mI = listViewItemSelection[0] - (e.Delta / SystemInformation.MouseWheelScrollDelta);
                    if (mI < 0)
                    {
                        mI = 0;
                    }
                    else if (mI >= listView1.Items.Count)
                    {
                        mI = listView1.Items.Count - 1;
                    }
                    listView1.Items[mI].Selected = true;
                    listView1.EnsureVisible(mI);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The five size buttons (9, 10, 11, 12, 14) only change `fontSize` and apply it again. The
        /// choice is saved when the window is next resized or closed.
        /// </summary>
        private void Button6_Click(System.Object sender, System.EventArgs e)
        {
            fontSize = 9;
            fontset();
        }

        private void Button5_Click(System.Object sender, System.EventArgs e)
        {
            fontSize = 10;
            fontset();
        }

        private void Button4_Click(System.Object sender, System.EventArgs e)
        {
            fontSize = 11;
            fontset();
        }

        private void Button3_Click(System.Object sender, System.EventArgs e)
        {
            fontSize = 12;
            fontset();
        }

        private void button10_Click(object sender, EventArgs e)
        {
            fontSize = 14;
            fontset();
        }
        /// <summary>
        /// Toggles bold and applies it again; it is saved the same way as the size.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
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
        /// Builds a new font from `fontSize` and `fontBold` on each call and assigns it to the list
        /// only. The column widths are left unchanged.
        /// </summary>
        private void fontset()
        {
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
        /// Button mapping: Button7 runs menu entry 1, Button1 runs 7, Button2 and the panel's
        /// button9 run 9, and button8 runs 8.
        /// </summary>
        private void Button7_Click(System.Object sender, System.EventArgs e)
        {
            functionMenu(1);
        }
        private void Button1_Click(System.Object sender, System.EventArgs e)
        {
            functionMenu(7);
        }
        private void Button2_Click(System.Object sender, System.EventArgs e)
        {
            functionMenu(9);
        }
        private void button9_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }
        internal Button button10;
        internal Button button11;
        private TextBox textBox1;
        private void button8_Click(object sender, EventArgs e)
        {
            functionMenu(8);
        }

        /// <summary>
        /// Dispatcher shared by the function keys, Enter and the buttons. Entry 1 is output, 7 acts
        /// on the selected row, 8 opens `wndMonitorItemSaleList`, and 9 stops or closes; any other
        /// number does nothing.
        /// </summary>
        private void functionMenu(int index)
        {
            switch (index)
            {
                case 1:
                    int result = -1;
                    // Detail mode uses `wndOutputPrnSel2` and the other mode uses
                    // `wndOutputPrnSel`; both get `prnSetting` as their printer-setup callback.
                    // `result` stays -1, so nothing is output, unless the dialog returns OK.
                    if (dSet.meisai == 1)
                    {
                        wndOutputPrnSel2 outPutPrnSel = new wndOutputPrnSel2(this.Left, this.Top, this.Width, this.Height, prnWndName, prnWndColor, new wndOutputPrnSel2.prnSetting(prnSetting), db);
                        if (outPutPrnSel.ShowDialog() == DialogResult.OK)
                        {
                            result = outPutPrnSel.result;
                        }
                    }
                    else {
                        wndOutputPrnSel outPutPrnSel = new wndOutputPrnSel(this.Left, this.Top, this.Width, this.Height, prnWndName, prnWndColor, new wndOutputPrnSel.prnSetting(prnSetting), db);
                        if (outPutPrnSel.ShowDialog() == DialogResult.OK)
                        {
                            result = outPutPrnSel.result;
                        }
                    }

                    // Output choices: 1 prints and 2 previews. 3 and 4 call `ExcelCsvOutPut` with
                    // excelMode false and true. 5 passes the customers in the rows on through
                    // `func.functionExec`.
                    switch (result)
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
                                // Buffer sized by `dSet.tksCodeSize`; the distinct customer codes
                                // in the rows must fit within it.
                                string[] tksCode = new string[dSet.tksCodeSize];
                                int tksCodeSize = 0;
                                // Customer codes are collected once each, in order of first
                                // appearance among the rows; subtotal and total rows have none.
                                for (int i = 0; i < dataSize; i++)
                                {
                                    bool haveFlag = true;
                                    for (int j = 0; j < tksCodeSize; j++)
                                    {
                                        if (tksCode[j].Equals(data[i].tksCode))
                                        {
                                            haveFlag = false;
                                            break;
                                        }
                                    }
                                    // Example: rows for customers c1, c2 and c1, plus their
                                    // subtotal and total rows, give the codes [c1, c2].
                                    if (haveFlag && data[i].tksCode.Length > 0)
                                    {
                                        tksCode[tksCodeSize] = data[i].tksCode;
                                        tksCodeSize++;
                                    }
                                }
                                // Copies the distinct codes into an array of exactly `tksCodeSize`
                                // entries, which is empty when no row has a customer. It is then
                                // handed to `func.functionExec` with the menu id.
                                string[] backupTksCode;
                                if (tksCodeSize > 0)
                                {
                                    backupTksCode = new string[tksCodeSize];
                                    for (int i = 0; i < tksCodeSize; i++)
                                    {
                                        backupTksCode[i] = tksCode[i];
                                    }
                                }
                                else
                                {
                                    backupTksCode = new string[0];
                                }
                                //＜＜選択先出庫メニュー＞＞
                                func.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, backupTksCode);
                            }
                            break;
                    }
                    textBox1.Focus();
                    break;
                // F7 acts on the selected row. In detail mode it opens `wndTks` for that row's
                // customer; subtotal and total rows have an empty customer code and are skipped.
                case 7:
                    if (dSet.meisai == 1)
                    {
                        if ((listViewItemSelection.Count > 0))
                        {
                            string tksCode = data[listViewItemSelection[0]].tksCode;
                            if (tksCode.Length > 0)
                            {
                                wndTks wnd = new wndTks(1, db.Tks.GetIndex(tksCode), "", "", "", db);
                                wnd.Show();
                            }
                        }

                    }
                    else
                    {
                        // In per-item mode, F7 opens another instance of this window in detail
                        // mode for the selected item. The total row has an empty item code and is
                        // skipped.
                        if ((listViewItemSelection.Count > 0))
                        {
                            string tempItem = data[listViewItemSelection[0]].itemCode;
                            if (tempItem.Length > 0)
                            {
                                _008_Calc.MONITORITEMSALELISTCONDITIONS wSet = new _008_Calc.MONITORITEMSALELISTCONDITIONS();
                                wSet = dSet;
                                // Setting item1 and item2 both to the selected code limits the new
                                // window to that one item, because the load filter drops codes
                                // below item1 or above item2.
                                wSet.meisai = 1;
                                wSet.item1 = tempItem;
                                wSet.item2 = tempItem;
                                wndMonitorItemSaleListView x = new wndMonitorItemSaleListView(this.hCourseNo, wSet, db);
                                x.Show();
                            }
                        }

                    }
                    break;
                // Opens `wndMonitorItemSaleList` with the same course index and conditions; this
                // window stays open.
                case 8:
                    wndMonitorItemSaleList wnd8 = new wndMonitorItemSaleList(this.hCourseNo, dSet, db);
                    wnd8.Show();
                    break;
                // While the busy panel is visible, F9 asks for confirmation and sets `stopFlag`,
                // which only the load loop in `dbOpen` reads. Otherwise the window closes with
                // DialogResult Cancel.
                case 9:
                    //出力中ならば停止メッセージを
                    if (panel1.Visible)
                    {
                        if (v6.sxMsgBoxYesNo("中止しますか？", this.Text) == DialogResult.OK)
                        {
                            stopFlag = true;
                        }
                    }
                    else
                    {
                        this.DialogResult = DialogResult.Cancel;
                        this.Close();
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Loads all rows. For each customer it applies the course filter, gets per-item day data
        /// from `calc.takuhaiCalender` and applies the item filters. It then adds one row per item
        /// and customer (detail mode) or merges the figures into one row per item. Afterwards the
        /// rows are sorted, summary rows are added, the list switches to virtual mode and the title
        /// is built from the conditions.
        /// </summary>
        private void dbOpen()
        {
            // Resets state for a fresh run; dataSize is cleared twice with the same effect.
            stopFlag = false;
            dataSize = 0;
            panelLbl.Text = "取得中・・・";
            panel1.Visible = true;
            panelPB.Visible = false;
            dataSize = 0;
            // Point conditions are read once here and passed to every `takuhaiCalender` call.
            _012_Point.POINTCONDITIONS pCon = db.Point.getConditions();
            try
            {
                int dateSLen = dSet.startDate.Length;
                int dateELen = dSet.endDate.Length;
                // One connection is opened for the whole run and shared by every lookup that takes
                // `cn`. The bill index, contract list and sale sub-list are loaded once and reused
                // for every customer.
                using (MySqlConnection cn = db.MySql.Connect())
                {
                    List<_008_Calc.DBBILLINDEX> billDbData = calc.BillDbList(cn);

                    // With no customers the loop is skipped, and an empty list is shown with its
                    // title.
                    List<_020_db_Tks.DATA> tksData = db.Tks.List();
                    if (tksData.Count > 0)
                    {
                        // Local progress counter, which shadows the `pb` printing field inside
                        // this block. The bar's maximum is the customer count, and errors while
                        // setting it up are ignored.
                        int pb = 0;
                        try
                        {
                            panelPB.Minimum = 0;
                            panelPB.Maximum = tksData.Count;
                            panelPB.Value = pb;
                            panelPB.Visible = true;
                            this.Refresh();
                            System.Windows.Forms.Application.DoEvents();
                        }
                        catch (Exception)
                        {
                        }

                        List<_008_Calc.DBCONTRACT> contractData = calc.ContractDbList(cn);
                        List<_020_db_Sale.DATASUB> sData = db.Sale.GetSubList(cn);
                        foreach (_020_db_Tks.DATA tItem in tksData)
                        {
                            // Counts customers processed; the bar value is set only while the
                            // count stays within Maximum.
                            pb++;
                            if (pb <= panelPB.Maximum)
                            {
                                panelPB.Value = pb;
                            }

                            string tksCode = tItem.Code;
                            bool noCheck = true;
                            // Course filter, compared as numbers through `v6.intValue`. A customer
                            // is skipped when its course for the start date is below course1 or
                            // above course2, and an empty bound is not checked. Example with
                            // course1 "3" and course2 "5": course "4" passes, while "2" and "7"
                            // are skipped.
                            if (dSet.course1.Length > 0 || dSet.course2.Length > 0)
                            {
                                string course = db.Tks.GetHaitatsuCourse(tksCode, dSet.startDate, _020_db_Tks.HMODE.UNCHECK, billDbData, cn);

                                if ((dSet.course1.Length > 0) && (v6.intValue(dSet.course1) > v6.intValue(course)))
                                {
                                    noCheck = false;
                                }
                                if ((dSet.course2.Length > 0) && (v6.intValue(dSet.course2) < v6.intValue(course)))
                                {
                                    noCheck = false;
                                }
                            }
                            if (noCheck)
                            {
                                // Fresh buffers for each customer. `takuhaiCalender` fills them
                                // and returns how many entries of `sData2` are valid.
                                _008_Calc.K_KEIYAKUTEMPTYPE[,] keiVarietySort = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
                                int[] keiVarietySize = new int[] { 0, 0 };
                                _008_Calc.K_KEIYAKUSDATATYPE[] sData2 = new _008_Calc.K_KEIYAKUSDATATYPE[10000];


                                int sDataCnt = calc.takuhaiCalender(tksCode, dSet.startDate, dSet.endDate, false, ref keiVarietySort, ref keiVarietySize, ref sData2, pCon, contractData, sData, null, cn);

                                for (int i = 0; i < sDataCnt; i++)
                                {
                                    decimal totalCount = sData2[i].totalCount();
                                    // Items whose total quantity over the range is zero produce no
                                    // row. The maker and item class filters need an exact string
                                    // match. The item code range uses the same numeric comparison
                                    // as the course filter.
                                    if (totalCount != 0)
                                    {
                                        string itemCode = sData2[i].itemCode;
                                        noCheck = true;
                                        if (dSet.maker.Length > 0)
                                        {
                                            string maker = db.Item.GetMaker(itemCode);
                                            if (!dSet.maker.Equals(maker))
                                            {
                                                noCheck = false;
                                            }
                                        }
                                        if (dSet.itemClass.Length > 0)
                                        {
                                            string itemClass = db.Item.GetItemClass(itemCode);
                                            if (!dSet.itemClass.Equals(itemClass))
                                            {
                                                noCheck = false;
                                            }
                                        }
                                        if ((dSet.item1.Length > 0) && (v6.intValue(dSet.item1) > v6.intValue(itemCode)))
                                        {
                                            noCheck = false;
                                        }
                                        if ((dSet.item2.Length > 0) && (v6.intValue(dSet.item2) < v6.intValue(itemCode)))
                                        {
                                            noCheck = false;
                                        }

                                        if (noCheck)
                                        {
                                            // Detail mode appends one row for each item entry of
                                            // each customer, with no merging.
                                            if (dSet.meisai == 1)
                                            {
                                                data[dataSize].itemCode = itemCode;
                                                data[dataSize].itemName = sData2[i].itemName;
                                                data[dataSize].tksCode = tksCode;
                                                data[dataSize].tksName = db.Tks.GetName(tksCode);
                                                data[dataSize].suryo = totalCount.ToString();
                                                // Normally `uri` is the computed amount and
                                                // `zeikomiUri` adds the tax: an amount of 1000 with
                                                // a tax value of 80 gives uri 1000 and zeikomiUri
                                                // 1080. When the tax string contains "(", the roles
                                                // swap: zeikomiUri keeps the amount and uri becomes
                                                // the amount minus the tax value.
                                                decimal tUri = sData2[i].kingaku();
                                                string tTax = sData2[i].tax();
                                                data[dataSize].uri = tUri;
                                                data[dataSize].zeikomiUri = tUri + v6.decimalValue(tTax);

                                                if (tTax.Contains("("))
                                                {
                                                    data[dataSize].zeikomiUri = tUri;
                                                    data[dataSize].uri = tUri - v6.decimalValue(tTax);
                                                }
                                                var tanka = sData2[i].sTanka;
                                                int tShiireTaxMode = db.Item.GetShiireTaxMode(itemCode);
                                                decimal calcShiire = 0;
                                                // `shiire` sums quantity times `sTanka` over the
                                                // days whose edit flag is NONE, DELIVERY_CHANGE or
                                                // BILL; days with other flags add nothing. Tax mode
                                                // 3 divides each day's figure by (100 + Tax1 for
                                                // that date) / 100, and mode 4 uses Tax2. Other
                                                // modes keep the figure as it is.
                                                for (int SL = 0; SL < sData2[i].dateCount; SL++)
                                                {
                                                    if ((sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.NONE) ||
                                                        (sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.DELIVERY_CHANGE) ||
                                                        (sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.BILL))
                                                    {
                                                        decimal dShiireUri = sData2[i].data[SL] * tanka;
                                                        if (tShiireTaxMode == 3)
                                                        {
                                                            dShiireUri = dShiireUri / ((100m + db.Tax.Tax1(sData2[i].date[SL])) / 100m);
                                                        }
                                                        else if (tShiireTaxMode == 4)
                                                        {
                                                            dShiireUri = dShiireUri / ((100m + db.Tax.Tax2(sData2[i].date[SL])) / 100m);
                                                        }
                                                        calcShiire += dShiireUri;
                                                    }
                                                }
                                                // Rounded up once per row after summing, not per
                                                // day. Example: two days of 3 at 100 in mode 3 with
                                                // a rate of 10 give 272.727... each and 545.45... in
                                                // total, which is stored as 546.
                                                calcShiire = Math.Ceiling(calcShiire);
                                                data[dataSize].shiire = calcShiire;
                                                // Rows are sorted by this key: the item code key
                                                // followed by the customer code key. The subtotal
                                                // pass starts a new group whenever the item code
                                                // changes between neighbouring rows, so it expects
                                                // the sort to keep each item's rows together.
                                                data[dataSize].sortIndex = v6.getINDEXKETA(itemCode) + v6.getINDEXKETA(tksCode);
                                                dataSize++;
                                            }
                                            else
                                            {
                                                // Per-item mode works out the same sales and cost
                                                // figures, then adds them to this item's existing
                                                // row or to a new row.
                                                decimal tUri = sData2[i].kingaku();
                                                string tTax = sData2[i].tax();
                                                decimal tUriIn = tUri;
                                                decimal tZeikomi = tUri + v6.decimalValue(tTax);
                                                if (tTax.Contains("("))
                                                {
                                                    tZeikomi = tUri;
                                                    tUriIn = tUri - v6.decimalValue(tTax);
                                                }
                                                var tanka = sData2[i].sTanka;
                                                int tShiireTaxMode = db.Item.GetShiireTaxMode(itemCode);
                                                decimal calcShiire = 0;
                                                for (int SL = 0; SL < sData2[i].dateCount; SL++)
                                                {
                                                    if ((sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.NONE) ||
                                                        (sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.DELIVERY_CHANGE) ||
                                                        (sData2[i].edit[SL] == _008_Calc.KEIYAKUDATATYPE.BILL))
                                                    {
                                                        decimal dShiireUri = sData2[i].data[SL] * tanka;
                                                        if (tShiireTaxMode == 3)
                                                        {
                                                            dShiireUri = dShiireUri / ((100m + db.Tax.Tax1(sData2[i].date[SL])) / 100m);
                                                        }
                                                        else if (tShiireTaxMode == 4)
                                                        {
                                                            dShiireUri = dShiireUri / ((100m + db.Tax.Tax2(sData2[i].date[SL])) / 100m);
                                                        }
                                                        calcShiire += dShiireUri;
                                                    }
                                                }
                                                calcShiire = Math.Ceiling(calcShiire);

                                                // Linear search by item code over the rows so far,
                                                // which keeps a single row per item across all
                                                // customers.
                                                int fPos = -1;
                                                for (int k = 0; k < dataSize; k++)
                                                {
                                                    if (itemCode.Equals(data[k].itemCode))
                                                    {
                                                        fPos = k;
                                                        break;
                                                    }
                                                }

                                                // A new item row starts at zero with an empty
                                                // quantity string and takes its name from the item
                                                // table. It has no customer, and its sort key is the
                                                // item key alone.
                                                if (fPos == -1)
                                                {
                                                    data[dataSize].itemCode = itemCode;
                                                    data[dataSize].itemName = db.Item.GetName(itemCode);
                                                    data[dataSize].tksCode = "";
                                                    data[dataSize].tksName = "";
                                                    data[dataSize].suryo = "";
                                                    data[dataSize].uri = 0;
                                                    data[dataSize].zeikomiUri = 0;
                                                    data[dataSize].shiire = 0;
                                                    data[dataSize].sortIndex = v6.getINDEXKETA(itemCode);
                                                    fPos = dataSize;
                                                    dataSize++;
                                                }
                                                // The quantity is parsed from text, added to and
                                                // stored back as text; for example "12" plus 3
                                                // becomes "15". The money fields add up as decimals.
                                                data[fPos].suryo = (v6.decimalValue(data[fPos].suryo) + totalCount).ToString();
                                                data[fPos].uri = data[fPos].uri + tUriIn;
                                                data[fPos].zeikomiUri = data[fPos].zeikomiUri + tZeikomi;
                                                data[fPos].shiire = data[fPos].shiire + calcShiire;
                                            }
                                        }
                                    }

                                }
                            }
                            // Processing pending messages after each customer keeps the window
                            // painting and lets F9 set `stopFlag`. Breaking out keeps the rows
                            // gathered so far.
                            System.Windows.Forms.Application.DoEvents();
                            if (stopFlag) { break; }
                        }
                    }
                    cn.Close();
                }
                // Sorting runs on the rows gathered so far, even after a stop. With 0 or 1 rows
                // there is nothing to order.
                if (dataSize > 1)
                {
                    dbSort(0, dataSize - 1); //ソート
                }
            }
            catch (Exception)
            {
            }
            // Taken before the summary rows are added, so it counts data rows only.
            kensu = dataSize;

            if (dataSize > 0)
            {
                if (dSet.meisai == 1)
                {
                    // Detail mode copies the sorted rows aside and rebuilds `data` from index 0. A
                    // subtotal follows each run of equal item codes and a grand total comes last.
                    // Example: A/c1, A/c2, B/c1 become A/c1, A/c2, subtotal A "【 2 件】", B/c1,
                    // subtotal B "【 1 件】", total "【 3 件】", so dataSize goes from 3 to 6.
                    DType[] outData = new DType[dataSize * 2];
                    int outDataSize = 0;
                    for (int i = 0; i < dataSize; i++)
                    {
                        outData[outDataSize] = data[i];
                        outDataSize++;
                    }
                    dataSize = 0;

                    string tCheckItemCode = outData[0].itemCode;
                    int tSubCount = 0;
                    decimal tSubSuryo = 0;
                    int tSubCountAll = 0;
                    decimal tSubUri = 0;
                    decimal tSubZeikomi = 0;
                    decimal tSubShiire = 0;
                    decimal tAllSuryo = 0;
                    decimal tAllUri = 0;
                    decimal tAllZeikomi = 0;
                    decimal tAllShiire = 0;
                    for (int i = 0; i < outDataSize; i++)
                    {
                        // When the item code changes, the subtotal of the previous run is emitted,
                        // with its name as "[code]name" and its row count in `tksName`. The run
                        // totals are then reset and a new run starts.
                        if (!tCheckItemCode.Equals(outData[i].itemCode))
                        {
                            data[dataSize].lineType = LineType.SUBTOTAL;
                            data[dataSize].itemCode = "";
                            data[dataSize].itemName = "[" + tCheckItemCode + "]" + db.Item.GetName(tCheckItemCode);
                            data[dataSize].suryo = tSubSuryo.ToString();
                            data[dataSize].tksCode = "";
                            data[dataSize].tksName = "【 " + tSubCount.ToString() + " 件】";
                            data[dataSize].uri = tSubUri;
                            data[dataSize].zeikomiUri = tSubZeikomi;
                            data[dataSize].shiire = tSubShiire;
                            dataSize++;
                            tSubCount = 0;
                            tSubSuryo = 0;
                            tSubUri = 0;
                            tSubZeikomi = 0;
                            tSubShiire = 0;
                            tCheckItemCode = outData[i].itemCode;
                        }
                        // Copied rows keep their loaded `lineType`. Both the run totals and the
                        // grand totals add this row's figures.
                        data[dataSize] = outData[i];
                        dataSize++;
                        tSubCount++;
                        tSubSuryo += v6.decimalValue(outData[i].suryo);
                        tSubUri += outData[i].uri;
                        tSubZeikomi += outData[i].zeikomiUri;
                        tSubShiire += outData[i].shiire;

                        tSubCountAll++;
                        tAllSuryo += v6.decimalValue(outData[i].suryo);
                        tAllUri += outData[i].uri;
                        tAllZeikomi += outData[i].zeikomiUri;
                        tAllShiire += outData[i].shiire;
                    }
                    // Closing subtotal for the last run, followed by the grand total. Both use the
                    // SUBTOTAL line type and have an empty item code and sort key.
                    data[dataSize].lineType = LineType.SUBTOTAL;
                    data[dataSize].itemCode = "";
                    data[dataSize].itemName = "[" + tCheckItemCode + "]" + db.Item.GetName(tCheckItemCode);
                    data[dataSize].suryo = tSubSuryo.ToString();
                    data[dataSize].tksCode = "";
                    data[dataSize].tksName = "【 " + tSubCount.ToString() + " 件】";
                    data[dataSize].uri = tSubUri;
                    data[dataSize].zeikomiUri = tSubZeikomi;
                    data[dataSize].shiire = tSubShiire;
                    data[dataSize].sortIndex = "";
                    dataSize++;
                    data[dataSize].lineType = LineType.SUBTOTAL;
                    data[dataSize].itemCode = "";
                    data[dataSize].itemName = "** 合計 **";
                    data[dataSize].suryo = tAllSuryo.ToString();
                    data[dataSize].tksCode = "";
                    data[dataSize].tksName = "【 " + tSubCountAll.ToString() + " 件】";
                    data[dataSize].uri = tAllUri;
                    data[dataSize].zeikomiUri = tAllZeikomi;
                    data[dataSize].shiire = tAllShiire;
                    data[dataSize].sortIndex = "";
                    dataSize++;
                }
                else
                {
                    // Per-item mode has no subtotals; only the grand total row is appended after
                    // the item rows.
                    int tSubCountAll = 0;
                    decimal tAllSuryo = 0;
                    decimal tAllUri = 0;
                    decimal tAllZeikomi = 0;
                    decimal tAllShiire = 0;

                    for (int i = 0; i < dataSize; i++)
                    {
                        tSubCountAll++;
                        tAllSuryo += v6.decimalValue(data[i].suryo);
                        tAllUri += data[i].uri;
                        tAllZeikomi += data[i].zeikomiUri;
                        tAllShiire += data[i].shiire;
                    }
                    data[dataSize].lineType = LineType.SUBTOTAL;
                    data[dataSize].itemCode = "";
                    data[dataSize].itemName = "** 合計 **";
                    data[dataSize].suryo = tAllSuryo.ToString();
                    data[dataSize].tksCode = "";
                    data[dataSize].tksName = "【 " + tSubCountAll.ToString() + " 件】";
                    data[dataSize].uri = tAllUri;
                    data[dataSize].zeikomiUri = tAllZeikomi;
                    data[dataSize].shiire = tAllShiire;
                    data[dataSize].sortIndex = "";
                    dataSize++;
                }
            }
            // Rows reach the list only here. Switching to virtual mode with `VirtualListSize =
            // dataSize` makes `listView1_RetrieveVirtualItem` read straight from `data`.
            panelPB.Visible = false;
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();
            listView1.Items.Clear();
            listView1.VirtualMode = true;
            listView1.VirtualListSize = dataSize;
            // Selects the first row when there is one; failures are ignored, so an empty result
            // still shows.
            try
            {
                listViewItemSelection.Clear();
                if (listView1.Items.Count > 0)
                {
                    listView1.Items[0].Selected = true;
                }
            }
            catch (Exception)
            {
            }

            // Builds the title from the conditions: 8 characters of each date starting at index 2,
            // then "[code]name" ranges for course and item code plus the maker and item class.
            // `v6.vbStrNarrow` is applied to the whole title. A lone upper bound is preceded by
            // "～".
            string titleMsg = this.wndName;
            if (dSet.startDate.Length > 0)
            {
                titleMsg = titleMsg + dSet.startDate.Substring(2, 8) + "～";
            }
            if (dSet.endDate.Length > 0)
            {
                if (dSet.startDate.Length == 0)
                {
                    titleMsg = titleMsg + "～";
                }
                titleMsg = titleMsg + dSet.endDate.Substring(2, 8);
            }

            if (dSet.course1.Length > 0)
            {
                titleMsg = titleMsg + " [" + dSet.course1 + "]" + db.Course[this.hCourseNo].GetShortName(dSet.course1) + "～";
            }
            if (dSet.course2.Length > 0)
            {
                if (dSet.course1.Length == 0)
                {
                    titleMsg = titleMsg + " ～";
                }
                titleMsg = titleMsg + " [" + dSet.course2 + "]" + db.Course[this.hCourseNo].GetShortName(dSet.course2);
            }

            if (dSet.maker.Length > 0)
            {
                titleMsg = titleMsg + " [" + dSet.maker + "]" + db.Maker.GetShortName(dSet.maker);
            }
            if (dSet.itemClass.Length > 0)
            {
                titleMsg = titleMsg + " [" + dSet.itemClass + "]" + db.ItemClass.GetShortName(dSet.itemClass);
            }
            if (dSet.item1.Length > 0 || dSet.item2.Length > 0)
            {
                if (dSet.item1.Length > 0)
                {
                    titleMsg = titleMsg + " [" + dSet.item1 + "]" + db.Item.GetShortName(dSet.item1);
                }
                // The "～" between the two item bounds is left out when they are equal, as in a
                // detail window opened from F7 on one item.
                if (!(dSet.item1.Equals(dSet.item2)))
                {
                    titleMsg = titleMsg + "～";
                }
                if (dSet.item2.Length > 0)
                {
                    titleMsg = titleMsg + " [" + dSet.item2 + "]" + db.Item.GetShortName(dSet.item2);
                }
            }
            Label2.Text = v6.vbStrNarrow(titleMsg);
            // The count label sits 4 pixels right of the title, whose width follows its text.
            Label4.Left = Label2.Left + Label2.Width + 4;
            Label4.Top = Label2.Top;
            Label4.Text = kensu.ToString() + " 件";

            // Hiding the panel makes F9 and closing act normally again.
            panel1.Visible = false;
            textBox1.Focus();
        }

        /// <summary>
        /// Recursive quicksort of `data[L..R]` by `sortIndex` using `string.CompareTo`, with
        /// Hoare-style partitioning around the middle element. Rows with equal keys may change
        /// order.
        /// </summary>
        private void dbSort(int L, int R)
        {
            try
            {
                int i = L;
                int j = R;
                string p = data[(L + R) / 2].sortIndex; //知りたい値の取り出し
                try
                {
                    do
                    {
                        // The scans stop on elements not less than, or not greater than, the pivot
                        // key, so the pivot itself always stops both scans inside the range.
                        while (data[i].sortIndex.CompareTo(p) < 0)
                        {
                            i++;
                        }
                        while (data[j].sortIndex.CompareTo(p) > 0)
                        {
                            j--;
                        }
                        // When the indexes meet or cross, partitioning is done; otherwise the
                        // out-of-place pair is swapped and both indexes move on. Example keys [c,
                        // a, b] with pivot a: i stops at 0 and j at 1, they swap to [a, c, b],
                        // then i=1 and j=0 end the loop.
                        if (i >= j)
                        {
                            break;
                        }
                        DType d = data[i];
                        data[i] = data[j];
                        data[j] = d;
                        i++;
                        j--;
                    } while (true);
                }
                catch (Exception)
                {
                }

                // Recurses into the left part [L, i-1] and the right part [j+1, R] when each holds
                // more than one element. In the example above, only the right part [1, 2] is
                // sorted again.
                if (L < i - 1)
                {
                    dbSort(L, i - 1);
                }
                if (R > j + 1)
                {
                    dbSort(j + 1, R);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Supplies one virtual row on demand from `data[e.ItemIndex]`, formatting money with
        /// `v6.setNumStringTxt` and the percentage with "#0.00" (25 becomes "25.00", 0.5 becomes
        /// "0.50"). Column 0 is the blank zero-width column.
        /// </summary>
        private void listView1_RetrieveVirtualItem(System.Object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
        {
            try
            {
                LVSearch tLV = (LVSearch)sender;

                string[] strData = new string[tLV.Columns.Count];

                strData[0] = "";
                if (dSet.meisai == 1)
                {
                    // In detail mode the item code and name appear only on the first row of each
                    // run of equal item codes, so an item's customers are listed under a single
                    // heading.
                    bool tSameCheck = false;
                    if (e.ItemIndex > 0)
                    {
                        if (data[e.ItemIndex].itemCode.Equals(data[e.ItemIndex - 1].itemCode))
                        {
                            tSameCheck = true;
                        }
                    }
                    if (tSameCheck)
                    {
                        strData[1] = "";
                        strData[2] = "";
                    }
                    else
                    {
                        strData[1] = data[e.ItemIndex].itemCode;
                        strData[2] = data[e.ItemIndex].itemName;
                    }
                    strData[3] = data[e.ItemIndex].tksCode;
                    strData[4] = data[e.ItemIndex].tksName;
                    strData[5] = data[e.ItemIndex].suryo;
                    strData[6] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                    strData[7] = v6.setNumStringTxt(data[e.ItemIndex].zeikomiUri.ToString());
                    strData[8] = v6.setNumStringTxt(data[e.ItemIndex].shiire.ToString());
                    strData[9] = v6.setNumStringTxt(data[e.ItemIndex].arari().ToString());
                    strData[10] = data[e.ItemIndex].arariPer().ToString("#0.00");
                }
                else
                {
                    strData[1] = data[e.ItemIndex].itemCode;
                    strData[2] = data[e.ItemIndex].itemName;
                    strData[3] = data[e.ItemIndex].suryo;
                    strData[4] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                    strData[5] = v6.setNumStringTxt(data[e.ItemIndex].zeikomiUri.ToString());
                    strData[6] = v6.setNumStringTxt(data[e.ItemIndex].shiire.ToString());
                    strData[7] = v6.setNumStringTxt(data[e.ItemIndex].arari().ToString());
                    strData[8] = data[e.ItemIndex].arariPer().ToString("#0.00");
                }
                e.Item = new ListViewItem(strData);


                //選択行チェック
                bool tSelected = false;
                // The selected row gets the selection colours. SUBTOTAL rows, which include the
                // grand total, get blue on light cyan, and other rows get black on white.
                if (listViewItemSelection.Count > 0)
                {
                    if (e.ItemIndex == listViewItemSelection[0])
                    {
                        tSelected = true;
                    }
                }
                if (tSelected)
                {
                    e.Item.ForeColor = Lv1SelectedForeColor;
                    e.Item.BackColor = Lv1SelectedBackColor;
                }
                else if (data[e.ItemIndex].lineType == LineType.SUBTOTAL)
                {
                    e.Item.ForeColor = Color.Blue;
                    e.Item.BackColor = Color.LightCyan;
                }
                else if (data[e.ItemIndex].lineType == LineType.SUBTOTAL)
                {
                    e.Item.ForeColor = Color.Green;
                    e.Item.BackColor = Color.Honeydew;
                }
                else
                {
                    e.Item.ForeColor = Color.Black;
                    e.Item.BackColor = Color.White;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs the same action as F7 on the selected row.
        /// </summary>
        private void listView1_decimalClick(object sender, System.EventArgs e)
        {
            functionMenu(7);
        }

        private void listView1_TopIndexChanged(object sender)
        {
            //トップアイテム移動時の処理
            try
            {
                LVSearch tView = (LVSearch)sender;
                //項目数が１以上あるとき
                if (tView.Items.Count > 1)
                {
                    int tTop = tView.TopItem.Index;
                    int pcount = tView.countPerPage();
                    // Keeps the selection inside the visible area as the list scrolls. When the
                    // selection is above the new top row, the top row becomes selected.
                    int tPos = listViewItemSelection[0];

                    if (tPos < tTop)
                    {
                        tView.Items[tTop].Selected = true;
                        tView.EnsureVisible(tTop);
                    }
                    else if ((tTop + pcount) < tPos)
                    {
                        // A selection below the visible area moves to index top + rows per page.
                        // Example with top 40 and 20 rows per page: selection 70 becomes 60.
                        tView.Items[tTop + pcount].Selected = true;
                        tView.EnsureVisible(tTop + pcount);
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Reads the saved width for column slot n from the key "CL" plus n as two digits; n 2
        /// reads CL02 and n 22 reads CL22. A missing entry gives 120 pixels.
        /// </summary>
        int lvWidth(int n)
        {
            string st1 = v6._getini(H_RegKey, "CL" + n.ToString("00"));
            if (st1.Length == 0)
            {
                st1 = "120";
            }
            return v6.intValue(st1);
        }

        /// <summary>
        /// Lays out the busy panel. The progress bar sits 13 pixels from the left, a little above
        /// half the form height, and is 31 pixels narrower than the panel. The label is centred
        /// horizontally two label heights above the bar; with panel width 884 and label width 110
        /// it sits at x = 442 - 55 = 387.
        /// </summary>
        private void wndResize()
        {
            panelPB.Location = new Point(13, (this.Height / 2) - 13);
            panelPB.Width = panel1.Width - 31;
            panelLbl.Location = new Point((panel1.Width / 2) - (panelLbl.Width / 2), panelPB.Top - (panelLbl.Height * 2));
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            wndResize();
        }

        /// <summary>
        /// Saves every column width, not just the changed one, into slot i + 1, adding 20 when
        /// `meisai` is 2. In detail mode, columns 1 to 10 go to CL02 to CL11; for meisai 2, columns
        /// 1 to 8 go to CL22 to CL29. These are the slots the constructor reads back.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            LVSearch tView = (LVSearch)sender;
            for (int i = 0; i < tView.Columns.Count; i++)
            {
                int n = i + 1;
                if (dSet.meisai == 2)
                {
                    n = n + 20;
                }
                v6._putini(H_RegKey, "CL" + n.ToString("00"), tView.Columns[i].Width.ToString());
            }
        }

        /// <summary>
        /// Clicking the list returns focus to `textBox1`, where the form's key preview keeps the
        /// arrows and function keys working.
        /// </summary>
        private void listView1_Click(object sender, EventArgs e)
        {
            try
            {
                textBox1.Focus();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// プリンタ設定
        /// </summary>
        private void prnSetting()
        {
            // Printer setup is handed to the shared module. This method is passed as a callback to
            // the output and preview dialogs.
            md.prnSetting_public();
        }

        /// <summary>
        /// Prints `data` through `pd`, or shows it in a preview window. A real print first asks for
        /// confirmation and then shows the busy panel with its stop button hidden. The page handler
        /// is chosen by mode.
        /// </summary>
        private void prnListPrn(bool preview)
        {
            bool okFlag = true;
            if (!preview)
            {
                okFlag = false;
                if (v6.sxMsgBox(prnWndName + "を印刷します", 17, prnWndName) == System.Windows.Forms.DialogResult.OK)
                {
                    okFlag = true;
                }
            }
            if (okFlag)
            {
                if (!preview)
                {
                    panelLbl.Text = "印刷中";
                    panelPB.Visible = false;
                    button9.Visible = false;
                    this.wndResize();
                    panel1.Visible = true;
                    this.Refresh();
                    System.Windows.Forms.Application.DoEvents();
                }

                // Printer name, margins, font size and line count come from a separate printer
                // settings key, not from `H_RegKey`.
                string regKey = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC";

                pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(regKey, "PRINTER"));
                // Both handlers are removed before one is added, so repeated runs on the reused
                // `pd` fire exactly one page handler.
                pd.PrintPage -= new PrintPageEventHandler(prnPageMeisai);
                pd.PrintPage -= new PrintPageEventHandler(prnPageTotal);
                // Picks A4 from the printer's paper list when it is offered; otherwise the printer
                // default stays. The page is always portrait.
                foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
                {
                    if (ps.Kind == PaperKind.A4)
                    {
                        pd.DefaultPageSettings.PaperSize = pd.DefaultPageSettings.PaperSize = ps;
                    }
                }
                pd.DefaultPageSettings.Landscape = false;
                if (dSet.meisai == 1)
                {
                    pd.PrintPage += new PrintPageEventHandler(prnPageMeisai);
                }
                else
                {
                    pd.PrintPage += new PrintPageEventHandler(prnPageTotal);
                }
                // Saved margins below zero are clamped to 0.
                int pTopMargin = v6.intValue(v6._getini(regKey, "TOPMARGIN"));
                if (pTopMargin < 0)
                {
                    pTopMargin = 0;
                }
                int pLeftdMargin = v6.intValue(v6._getini(regKey, "LEFTMARGIN"));
                if (pLeftdMargin < 0)
                {
                    pLeftdMargin = 0;
                }
                pd.DefaultPageSettings.Margins.Top = pTopMargin;
                pd.DefaultPageSettings.Margins.Left = pLeftdMargin;

                pd.PrinterSettings.Copies = (short)1;
                // The print row limit includes subtotal and total rows, while `PrnKensu` gets the
                // data row count. The progress bar and stop button are handed to the document for
                // the page handlers to use.
                pd.PrnMax = dataSize;
                pd.PrnKensu = kensu;
                pd.PB1 = panelPB;
                pd.BUTTON1 = button9;
                pd.TOTALPAGELABEL = null;

                if (preview)
                {
                    wndOutputPrnPreview.printerSetting pSetting = new wndOutputPrnPreview.printerSetting(prnSetting);
                    wndOutputPrnPreview pView = new wndOutputPrnPreview(prnWndName, "SOFTWARE\\MITEBEX\\QDELI5\\PRNPREVIEW", pd, pSetting, Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
                    pView.ShowDialog();
                }
                else
                {
                    // `Print` runs the page handlers before it returns, so `pd.Stop` then decides
                    // which message is shown.
                    pd.Print();
                    panel1.Visible = false;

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
        /// Empty callback passed to the export window as its data-set step; the rows are already
        /// prepared in `data`.
        /// </summary>
        private void prnOutPutDataSet()
        {
        }

        /// <summary>
        /// Prints one page of the detail list, continuing from `pd.PrnLine`. Each page starts with
        /// a title, time, page number and header row. Rows are then printed until `sLineMax` lines
        /// are used, the rows run out, or the keep-together check ends the page.
        /// </summary>
        private void prnPageMeisai(Object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;

            string regKey = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC";
            // Font size and lines per page come from the printer settings through `pb`, with 12
            // and 56 as defaults.
            float fSize = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(regKey, "FONTSIZE")), 12));
            string fGoth = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fGoth.Length == 0)
            {
                fGoth = _500_Prn.fontGothic;
            }
            Font fnt = new Font(fGoth, fSize);
            _500_Prn.PRNBASICSETTING pBSetting = pb.prnBasicSettingInitialize(e, g, fnt);

            //まず、全ページの印刷は行わない
            e.HasMorePages = false;

            bool firstPage = true;
            int h = 0;
            int sLineMax = pb.prnGetValueLineMax(v6.floatValue(v6._getini(regKey, "LINEMAX")), 56);
            this.nowItemCode = "";
            // `h` is the current print line; it is set to 2 for the header and is 3 when data rows
            // begin.
            while (h < sLineMax)
            {
                // The progress bar shows the index of the next row to print. Values over its
                // Maximum are skipped and errors are ignored.
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // More pages are requested while unprinted rows remain; reaching `PrnMax` ends the
                // job.
                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }

                if (!(this.nowItemCode.Equals(data[pd.PrnLine].itemCode)))
                {
                    // Keep-together check, made at each new item after the first row of the page:
                    // the run is measured as 3 lines plus 2 per row of that item. If that fits on
                    // an empty page (below sLineMax - 6) but not in the space left, the page ends
                    // here. Example with 56 lines, h 40 and 7 rows: 3 + 14 = 17 < 50 and 40 + 17 =
                    // 57 ≥ 56, so a new page starts. A run of 25 rows (53 lines) is printed across
                    // pages.
                    if (h != 0)
                    {
                        int lCheckCnt = 3;
                        int lcnt = 0;
                        string itemC = data[pd.PrnLine].itemCode;
                        while (true)
                        {
                            int tPos = pd.PrnLine + lcnt;
                            if (tPos >= pd.PrnMax)
                            {
                                break;
                            }
                            if (!itemC.Equals(data[tPos].itemCode))
                            {
                                break;
                            }
                            lcnt++;
                            lCheckCnt++;
                            lCheckCnt++;
                        }
                        if ((lCheckCnt < sLineMax - 6) && (h + lCheckCnt >= sLineMax))
                        {
                            e.HasMorePages = true;
                            break;
                        }
                    }
                }
                // The header is drawn once per page. It bumps the page count and draws the title
                // from `Label2`, the time and the page number. It then draws the grey header box
                // with column lines at 1, 8, 23, 33, 39, 50, 61, 72, 83 and 94.
                if (firstPage)
                {
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception)
                    {

                    }

                    pb.prn2ge(2, 0, Label2.Text, g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(74, 0, v6.timeNow(), g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(82, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, fnt, Brushes.Black, pBSetting);
                    h = 2;
                    pb.prnL3geBox(1, h, 94, h + 1, g, fnt, Brushes.Gainsboro, pBSetting);
                    pb.prn2ge(2, h, "コード", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(9, h, "商品名", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(24, h, "得意先名", g, fnt, Brushes.Black, pBSetting);
                    string tShohinTani = db.Unit.GetDefault();
                    if (tShohinTani.Length == 0)
                    {
                        tShohinTani = "本";
                    }
                    pb.prn2ge(34, h, tShohinTani + "数", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(40, h, "売上金額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(51, h, "税込金額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(62, h, "仕入金額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(73, h, "粗利益", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(84, h, "粗利率(%)", g, fnt, Brushes.Black, pBSetting);
                    pb.prnL3geMatrix(new float[] { 1, 8, 23, 33, 39, 50, 61, 72, 83, 94 }, h, g, fnt, Pens.Black, pBSetting);
                    h++;
                    firstPage = false;
                }


                DType tData = data[pd.PrnLine];

                // Subtotal and total rows get a grey background box.
                if (data[pd.PrnLine].lineType == LineType.SUBTOTAL)
                {
                    pb.prnL3geBox(1, h, 94, h + 1, g, fnt, Brushes.Gainsboro, pBSetting);
                }

                // The item code and name are printed only when the item changes, together with the
                // full set of column lines. Later rows of the same item leave out the line at
                // column 8, so the code and name area reads as one cell.
                if (!(this.nowItemCode.Equals(data[pd.PrnLine].itemCode)))
                {
                    pb.prn2ge(2, h, v6.prnRightStr(tData.itemCode, 6), g, fnt, Brushes.Black, pBSetting);
                    string st = tData.itemName;
                    // A name longer than 14 bytes (`v6.lenB`) is first narrowed. If it is still
                    // too long and the item is enabled, it is replaced by the short name, narrowed
                    // again, and finally cut to 14 by `prnLeftStr`.
                    if (v6.lenB(st) > 14)
                    {
                        st = v6.vbStrNarrow(st);
                        if (v6.lenB(st) > 14)
                        {
                            if (db.Item.EnabledCheck(tData.itemCode))
                            {
                                st = db.Item.GetShortName(tData.itemCode);
                                if (v6.lenB(st) > 14)
                                {
                                    st = v6.vbStrNarrow(st);
                                }
                            }
                        }
                    }
                    pb.prn2ge(9, h, v6.prnLeftStr(st, 14), g, fnt, Brushes.Black, pBSetting);

                    pb.prnL3geMatrix(new float[] { 1, 8, 23, 33, 39, 50, 61, 72, 83, 94 }, h, g, fnt, Pens.Black, pBSetting);
                    this.nowItemCode = data[pd.PrnLine].itemCode;
                }
                // Full-width spaces and the 【】 brackets are removed, so "【 2 件】" on a subtotal
                // prints as " 2 件". Names longer than 9 bytes are shortened the same way as item
                // names, using the customer's short name.
                string tksName = tData.tksName.Replace("　", "").Replace("【", "").Replace("】", "");
                if (v6.lenB(tksName) > 9)
                {
                    tksName = v6.vbStrNarrow(tksName);
                    if (v6.lenB(tksName) > 9)
                    {
                        if (db.Tks.EnabledCheck(tData.tksCode))
                        {
                            tksName = db.Tks.GetShortName(tData.tksCode);
                            if (v6.lenB(tksName) > 9)
                            {
                                tksName = v6.vbStrNarrow(tksName);
                            }
                        }
                    }
                }
                pb.prn2ge(24, h, v6.prnLeftStr(tksName, 9), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(34, h, v6.prnRightStr(tData.suryo, 5), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(40, h, v6.prnRightStr(v6.setNumStringTxt(tData.uri.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(51, h, v6.prnRightStr(v6.setNumStringTxt(tData.zeikomiUri.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(62, h, v6.prnRightStr(v6.setNumStringTxt(tData.shiire.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(73, h, v6.prnRightStr(v6.setNumStringTxt(tData.arari().ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                // The percentage uses "##.00", so 25 prints as "25.00" and 0 as ".00". The money
                // and margin columns are right-aligned to 10 characters.
                pb.prn2ge(84, h, v6.prnRightStr(tData.arariPer().ToString("##.00"), 8), g, fnt, Brushes.Black, pBSetting);
                pb.prnL3geMatrix(new float[] { 1, 23, 33, 39, 50, 61, 72, 83, 94 }, h, g, fnt, Pens.Black, pBSetting);
                h++;
                // Advancing `PrnLine` here is what carries the position on to the next page call.
                pd.PrnLine++;
            }
            // A stop request ends the job after the current page.
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }
            fnt.Dispose();
        }
        /// <summary>
        /// Prints a per-item list page with the same paging, header and keep-together logic as the
        /// detail page. Every row prints its own code and a name of up to 23 bytes, and there is no
        /// customer column. Each item occurs once, so the keep-together check needs 5 lines: with
        /// 56 lines per page, a page ends once h reaches 51.
        /// </summary>
        private void prnPageTotal(Object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            string regKey = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC";
            float fSize = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(regKey, "FONTSIZE")), 12));
            string fGoth = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fGoth.Length == 0)
            {
                fGoth = _500_Prn.fontGothic;
            }
            Font fnt = new Font(fGoth, fSize);
            _500_Prn.PRNBASICSETTING pBSetting = pb.prnBasicSettingInitialize(e, g, fnt);

            //まず、全ページの印刷は行わない
            e.HasMorePages = false;

            bool firstPage = true;
            int h = 0;
            int sLineMax = pb.prnGetValueLineMax(v6.floatValue(v6._getini(regKey, "LINEMAX")), 56);
            this.nowItemCode = "";
            while (h < sLineMax)
            {
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception)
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

                if (!(this.nowItemCode.Equals(data[pd.PrnLine].itemCode)))
                {
                    if (h != 0)
                    {
                        int lCheckCnt = 3;
                        int lcnt = 0;
                        string itemC = data[pd.PrnLine].itemCode;
                        while (true)
                        {
                            int tPos = pd.PrnLine + lcnt;
                            if (tPos >= pd.PrnMax)
                            {
                                break;
                            }
                            if (!itemC.Equals(data[tPos].itemCode))
                            {
                                break;
                            }
                            lcnt++;
                            lCheckCnt++;
                            lCheckCnt++;
                        }
                        if ((lCheckCnt < sLineMax - 6) && (h + lCheckCnt >= sLineMax))
                        {
                            e.HasMorePages = true;
                            break;
                        }
                    }
                }
                if (firstPage)
                {
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception)
                    {

                    }

                    pb.prn2ge(2, 0, Label2.Text, g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(74, 0, v6.timeNow(), g, fnt, Brushes.Black, pBSetting);

                    pb.prn2ge(82, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, fnt, Brushes.Black, pBSetting);

                    h = 2;
                    pb.prnL3geBox(1, h, 94, h + 1, g, fnt, Brushes.Gainsboro, pBSetting);
                    pb.prn2ge(2, h, "コード", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(9, h, "商品名", g, fnt, Brushes.Black, pBSetting);
                    string tShohinTani = db.Unit.GetDefault();
                    if (tShohinTani.Length == 0)
                    {
                        tShohinTani = "本";
                    }
                    pb.prn2ge(34, h, tShohinTani + "数", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(40, h, "売上金額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(51, h, "税込売上額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(62, h, "仕入金額", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(73, h, "粗利益", g, fnt, Brushes.Black, pBSetting);
                    pb.prn2ge(84, h, "粗利率(%)", g, fnt, Brushes.Black, pBSetting);
                    pb.prnL3geMatrix(new float[] { 1, 8, 33, 39, 50, 61, 72, 83, 94 }, h, g, fnt, Pens.Black, pBSetting);
                    h++;
                    firstPage = false;
                }

                DType tData = data[pd.PrnLine];

                if (data[pd.PrnLine].lineType == LineType.SUBTOTAL)
                {
                    pb.prnL3geBox(1, h, 94, h + 1, g, fnt, Brushes.Gainsboro, pBSetting);
                }
                pb.prn2ge(2, h, v6.prnRightStr(tData.itemCode, 6), g, fnt, Brushes.Black, pBSetting);

                string st = tData.itemName;
                if (v6.lenB(st) > 23)
                {
                    st = v6.vbStrNarrow(st);
                    if (v6.lenB(st) > 23)
                    {
                        if (db.Item.EnabledCheck(tData.itemCode))
                        {
                            st = db.Item.GetShortName(tData.itemCode);
                            if (v6.lenB(st) > 23)
                            {
                                st = v6.vbStrNarrow(st);
                            }
                        }
                    }
                }
                pb.prn2ge(9, h, v6.prnLeftStr(st, 23), g, fnt, Brushes.Black, pBSetting);
                // Updated on every row, so the keep-together check runs again at each new item.
                this.nowItemCode = data[pd.PrnLine].itemCode;

                pb.prn2ge(34, h, v6.prnRightStr(tData.suryo, 5), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(40, h, v6.prnRightStr(v6.setNumStringTxt(tData.uri.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(51, h, v6.prnRightStr(v6.setNumStringTxt(tData.zeikomiUri.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(62, h, v6.prnRightStr(v6.setNumStringTxt(tData.shiire.ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(73, h, v6.prnRightStr(v6.setNumStringTxt(tData.arari().ToString()), 10), g, fnt, Brushes.Black, pBSetting);
                pb.prn2ge(84, h, v6.prnRightStr(tData.arariPer().ToString("##.00"), 8), g, fnt, Brushes.Black, pBSetting);
                pb.prnL3geMatrix(new float[] { 1, 8, 33, 39, 50, 61, 72, 83, 94 }, h, g, fnt, Pens.Black, pBSetting);
                h++;
                pd.PrnLine++;
            }
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }
            fnt.Dispose();
        }

        /// <summary>
        /// Exports through `wndEXCELCSVOut`, which pulls the row count, field count and cell text
        /// back through the delegates below. A saved XLFORMAT of 2 sets `newFormat` to false.
        /// </summary>
        private void ExcelCsvOutPut(bool excelMode)
        {
            wndEXCELCSVOut.getDataCount d1 = new wndEXCELCSVOut.getDataCount(ExcelCsvOutPut_getDataCount);
            wndEXCELCSVOut.getFieldCount d2 = new wndEXCELCSVOut.getFieldCount(this.ExcelCsvOutPut_getFieldCount);
            wndEXCELCSVOut.getData d3 = new wndEXCELCSVOut.getData(this.ExcelCsvOutPut_getData);
            wndEXCELCSVOut.getDataSet d4 = new wndEXCELCSVOut.getDataSet(this.prnOutPutDataSet);
            bool newFormat = true;
            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "XLFORMAT")) == 2)
            {
                newFormat = false;
            }
            wndEXCELCSVOut tForm = new wndEXCELCSVOut(prnWndName, prnWndName, excelMode, d3, d1, d2, d4, newFormat, Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
            tForm.ShowDialog();
        }
        private int ExcelCsvOutPut_getDataCount()
        {
            return dataSize;
        }
        /// <summary>
        /// 10 fields in detail mode and 8 otherwise: the list columns without the blank first one.
        /// </summary>
        private int ExcelCsvOutPut_getFieldCount()
        {
            int count = 10;
            if (dSet.meisai != 1)
            {
                count = 8;
            }
            return count;
        }
        /// <summary>
        /// Fills `dataStr` with a header row at index 0 and one row per `data` entry from index 1,
        /// following the list columns. The progress bar advances by one per row up to its Maximum.
        /// A stop in the export window ends the filling early.
        /// </summary>
        private bool ExcelCsvOutPut_getData(System.Windows.Forms.IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
        {
            bool noCheckData = false;

            ProgressBar PB = (ProgressBar)PB1;
            wndEXCELCSVOut sForm = (wndEXCELCSVOut)owner;
            try
            {
                int p = 0;
                if (PB.Value < PB.Maximum)
                {
                    PB.Value++;
                }
                dataStr[p, 0] = "商品コード";
                dataStr[p, 1] = "商品名";
                string tShohinTani = db.Unit.GetDefault();
                if (tShohinTani.Length == 0)
                {
                    tShohinTani = "本";
                }
                if (dSet.meisai == 1)
                {
                    dataStr[p, 2] = "得意先コード";
                    dataStr[p, 3] = "得意先名";
                    dataStr[p, 4] = tShohinTani + "数";
                    dataStr[p, 5] = "売上金額";
                    dataStr[p, 6] = "税込売上額";
                    dataStr[p, 7] = "仕入金額";
                    dataStr[p, 8] = "粗利益";
                    dataStr[p, 9] = "粗利率(%)";
                }
                else
                {

                    dataStr[p, 2] = tShohinTani + "数";
                    dataStr[p, 3] = "売上金額";
                    dataStr[p, 4] = "税込売上額";
                    dataStr[p, 5] = "仕入金額";
                    dataStr[p, 6] = "粗利益";
                    dataStr[p, 7] = "粗利率(%)";
                }
                p++;
                // `dataCount` comes from the export window; rows are read from `data[0]` to
                // `data[dataCount - 1]`, subtotal and total rows included.
                for (int g = 0; g < dataCount; g++)
                {
                    if (PB.Value < PB.Maximum)
                    {
                        PB.Value++;
                    }
                    dataStr[p, 0] = data[g].itemCode;
                    dataStr[p, 1] = data[g].itemName;
                    if (dSet.meisai == 1)
                    {
                        dataStr[p, 2] = data[g].tksCode;
                        dataStr[p, 3] = data[g].tksName;
                        dataStr[p, 4] = data[g].suryo;
                        dataStr[p, 5] = v6.setNumStringTxt(data[g].uri.ToString());
                        dataStr[p, 6] = v6.setNumStringTxt(data[g].zeikomiUri.ToString());
                        dataStr[p, 7] = v6.setNumStringTxt(data[g].shiire.ToString());
                        dataStr[p, 8] = v6.setNumStringTxt(data[g].arari().ToString());
                        // The export percentage uses "##.00" like printing, so 0 gives ".00",
                        // while the list shows "0.00".
                        dataStr[p, 9] = data[g].arariPer().ToString("##.00");
                    }
                    else
                    {
                        dataStr[p, 2] = data[g].suryo;
                        dataStr[p, 3] = v6.setNumStringTxt(data[g].uri.ToString());
                        dataStr[p, 4] = v6.setNumStringTxt(data[g].zeikomiUri.ToString());
                        dataStr[p, 5] = v6.setNumStringTxt(data[g].shiire.ToString());
                        dataStr[p, 6] = v6.setNumStringTxt(data[g].arari().ToString());
                        dataStr[p, 7] = data[g].arariPer().ToString("##.00");
                    }
                    p++;
                    // Lets the export window repaint and register a stop request between rows.
                    System.Windows.Forms.Application.DoEvents();
                    if (sForm.STOP)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }

            return noCheckData;
        }

        /// <summary>
        /// Disposes the components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the labels, the font-size and function buttons, and the busy panel
        /// with its label, progress bar and stop button. It also creates the `LVSearch` list and
        /// `textBox1`, and wires their click, resize and list events. The sizes set here are
        /// replaced at run time by the saved or screen-based bounds.
        /// </summary>
        private void InitializeComponent()
        {
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Button6 = new System.Windows.Forms.Button();
            this.Button5 = new System.Windows.Forms.Button();
            this.Button4 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button7 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.button9 = new System.Windows.Forms.Button();
            this.panelLbl = new System.Windows.Forms.Label();
            this.panelPB = new System.Windows.Forms.ProgressBar();
            this.button8 = new System.Windows.Forms.Button();
            this.listView1 = new _900VB6LIKEMODULES.LVSearch();
            this.button10 = new System.Windows.Forms.Button();
            this.button11 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            //
            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.Color.OliveDrab;
            this.Label4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Label4.ForeColor = System.Drawing.Color.White;
            this.Label4.Location = new System.Drawing.Point(132, 7);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(61, 16);
            this.Label4.TabIndex = 89;
            this.Label4.Text = "0000件";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Label2.ForeColor = System.Drawing.Color.OliveDrab;
            this.Label2.Location = new System.Drawing.Point(7, 7);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(127, 16);
            this.Label2.TabIndex = 88;
            this.Label2.Text = "解約商品リスト";
            //
            //Button6
            //
            this.Button6.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.Button6.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button6.Location = new System.Drawing.Point(837, 3);
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size(37, 20);
            this.Button6.TabIndex = 93;
            this.Button6.Text = "9";
            this.Button6.UseVisualStyleBackColor = true;
            this.Button6.Click += Button6_Click;
            //
            //Button5
            //
            this.Button5.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.Button5.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button5.Location = new System.Drawing.Point(796, 3);
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size(37, 20);
            this.Button5.TabIndex = 92;
            this.Button5.Text = "10";
            this.Button5.UseVisualStyleBackColor = true;
            this.Button5.Click += Button5_Click;
            //
            //Button4
            //
            this.Button4.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.Button4.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button4.Location = new System.Drawing.Point(755, 3);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(37, 20);
            this.Button4.TabIndex = 91;
            this.Button4.Text = "11";
            this.Button4.UseVisualStyleBackColor = true;
            this.Button4.Click += Button4_Click;
            //
            //Button3
            //
            this.Button3.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.Button3.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button3.Location = new System.Drawing.Point(715, 3);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(37, 20);
            this.Button3.TabIndex = 90;
            this.Button3.Text = "12";
            this.Button3.UseVisualStyleBackColor = true;
            this.Button3.Click += Button3_Click;
            //
            //Button1
            //
            this.Button1.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.Button1.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button1.Location = new System.Drawing.Point(567, 424);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(133, 25);
            this.Button1.TabIndex = 97;
            this.Button1.Text = "F7:得意先台帳";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += Button1_Click;
            //
            //Button7
            //
            this.Button7.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left);
            this.Button7.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button7.Location = new System.Drawing.Point(10, 424);
            this.Button7.Name = "Button7";
            this.Button7.Size = new System.Drawing.Size(81, 25);
            this.Button7.TabIndex = 96;
            this.Button7.Text = "F1:出力";
            this.Button7.UseVisualStyleBackColor = true;
            this.Button7.Click += Button7_Click;
            //
            //Button2
            //
            this.Button2.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.Button2.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.Button2.Location = new System.Drawing.Point(781, 424);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(92, 25);
            this.Button2.TabIndex = 95;
            this.Button2.Text = "F9:閉じる";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += Button2_Click;
            //
            //panel1
            //
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.panelLbl);
            this.panel1.Controls.Add(this.panelPB);
            this.panel1.Location = new System.Drawing.Point(310, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(219, 155);
            this.panel1.TabIndex = 324;
            this.panel1.Resize += new EventHandler(this.panel1_Resize);
            //
            //button9
            //
            this.button9.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.button9.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.button9.Location = new System.Drawing.Point(113, 116);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(92, 25);
            this.button9.TabIndex = 96;
            this.button9.Text = "F9:中止";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += button9_Click;
            //
            //panelLbl
            //
            this.panelLbl.AutoSize = true;
            this.panelLbl.BackColor = System.Drawing.Color.Transparent;
            this.panelLbl.Font = new System.Drawing.Font("ＭＳ ゴシック", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.panelLbl.ForeColor = System.Drawing.Color.Gray;
            this.panelLbl.Location = new System.Drawing.Point(20, 34);
            this.panelLbl.Name = "panelLbl";
            this.panelLbl.Size = new System.Drawing.Size(110, 16);
            this.panelLbl.TabIndex = 17;
            this.panelLbl.Text = "取得中・・・";
            //
            //panelPB
            //
            this.panelPB.Location = new System.Drawing.Point(23, 68);
            this.panelPB.Name = "panelPB";
            this.panelPB.Size = new System.Drawing.Size(71, 14);
            this.panelPB.TabIndex = 0;
            //
            //button8
            //
            this.button8.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right);
            this.button8.Font = new System.Drawing.Font("MS UI Gothic", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.button8.Location = new System.Drawing.Point(700, 424);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(81, 25);
            this.button8.TabIndex = 325;
            this.button8.Text = "F8:戻る";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += button8_Click;
            //
            //listView1
            //
            this.listView1.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.listView1.Location = new System.Drawing.Point(10, 26);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(864, 393);
            this.listView1.TabIndex = 94;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.VirtualSelectedItems = null;
            this.listView1.TopIndexChanged += new _900VB6LIKEMODULES.LVSearch._TopIndexChanged(this.listView1_TopIndexChanged);
            this.listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
            this.listView1.Click += this.listView1_Click;
            //
            //button10
            //
            this.button10.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.button10.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.button10.Location = new System.Drawing.Point(675, 3);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(37, 20);
            this.button10.TabIndex = 326;
            this.button10.Text = "14";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += this.button10_Click;
            //
            //button11
            //
            this.button11.Anchor = (System.Windows.Forms.AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right);
            this.button11.Font = new System.Drawing.Font("MS UI Gothic", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 128);
            this.button11.Location = new System.Drawing.Point(635, 3);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(37, 20);
            this.button11.TabIndex = 327;
            this.button11.Text = "B";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += this.button11_Click;
            //
            //textBox1
            //
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(34, 48);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 19);
            this.textBox1.TabIndex = 328;
            //
            //wndMonitorItemSaleListView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 454);
            this.Controls.Add((System.Windows.Forms.Control)this.panel1);
            this.Controls.Add((System.Windows.Forms.Control)this.Button1);
            this.Controls.Add((System.Windows.Forms.Control)this.Button7);
            this.Controls.Add((System.Windows.Forms.Control)this.Button2);
            this.Controls.Add((System.Windows.Forms.Control)this.listView1);
            this.Controls.Add((System.Windows.Forms.Control)this.Button6);
            this.Controls.Add((System.Windows.Forms.Control)this.Button5);
            this.Controls.Add((System.Windows.Forms.Control)this.Button4);
            this.Controls.Add((System.Windows.Forms.Control)this.Button3);
            this.Controls.Add((System.Windows.Forms.Control)this.Label4);
            this.Controls.Add((System.Windows.Forms.Control)this.Label2);
            this.Controls.Add((System.Windows.Forms.Control)this.button8);
            this.Controls.Add((System.Windows.Forms.Control)this.button11);
            this.Controls.Add((System.Windows.Forms.Control)this.button10);
            this.Controls.Add((System.Windows.Forms.Control)this.textBox1);
            this.MinimumSize = new System.Drawing.Size(900, 492);
            this.Name = "wndMonitorItemSaleListView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "wndPaymentMonitorView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}

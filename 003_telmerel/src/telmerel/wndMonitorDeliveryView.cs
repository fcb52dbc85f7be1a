/*
 * Shows a day-by-day delivery table for a list of customers over a date range, grouped into course
 * sections, and prints or exports it. The constructor builds one list column per day and fills
 * calender and calenderColor; the Shown event then runs dbOpen, which turns each customer's
 * calendar lines into display rows in data and print rows in pData, then closes with two
 * grand-total rows. The virtual list draws data through listView1_RetrieveVirtualItem, the export
 * callbacks read data, and the three page handlers read pData from pd.PrnLine onward, carrying
 * course totals between pages in the courseTotal fields. Keys and buttons all route through
 * functionMenu.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class wndMonitorDeliveryView : Form
    {
        /// <summary>
        /// Title used for the window caption and Label2; the print and export code uses prnWndName
        /// instead.
        /// </summary>
        private string wndName = "配達順路表";
        private string prnWndName = "配達順路表";
        private Color prnWndColor = Color.Green;
        private _500_Prn pb = new _500_Prn();

        /// <summary>
        /// Row colors: the selected row gets the first pair, and ordinary item and total rows get
        /// the second pair in listView1_RetrieveVirtualItem.
        /// </summary>
        private Color Lv1SelectedForeColor = Color.White;
        private Color Lv1SelectedBackColor = Color.DarkGoldenrod;
        private Color Lv1ForeColor = Color.Black;
        private Color Lv1BackColor = Color.White;
        /// <summary>
        /// Display rows in list order, including spacer, course heading and the two total rows.
        /// dbOpen appends them and dataSize counts the used entries, so list index N shows data[N].
        /// Capacity is fixed at 100000 entries.
        /// </summary>
        private DType[] data = new DType[100000];
        /// <summary>
        /// Print rows, one per kept item line, with the customer's code, name, address, tel and
        /// course filled in on every row; unlike data it has no spacer, heading or total rows.
        /// pDataSize counts the used entries and the page handlers walk it through pd.PrnLine.
        /// </summary>
        private DType[] pData = new DType[100000];

        /// <summary>
        /// Date string for each day of the range, index 0 being dSet.startDate. The list headers,
        /// print headers and export header take characters 8 and 9 of each as the day label, and
        /// the 366 entries bound how many days can be shown.
        /// </summary>
        private string[] calender = new string[366];
        /// <summary>
        /// Background for each day column: White by default, LavenderBlush for holidays and weekday
        /// number 0, LightCyan for weekday number 6.
        /// </summary>
        private Color[] calenderColor = new Color[366];

        /// <summary>
        /// Index, 0 to 7, of the course slot whose type is HAITATSU; found in the constructor, and
        /// it stays -1 when no slot matches. It selects both tks.CourseCode[hCourseNo] and
        /// db.Course[hCourseNo].
        /// </summary>
        private int hCourseNo = -1;
        /// <summary>
        /// Marker texts read from the COMMON settings; a day cell whose text equals str_KYUHAI is
        /// drawn red, and one equal to str_KAIYAKU green.
        /// </summary>
        private string str_KYUHAI = "";
        private string str_KAIYAKU = "";
        private sxPrintDocument pd = new sxPrintDocument();
        /// <summary>
        /// Customer and course of the row currently being printed. Each page handler clears them at
        /// the start of a page, so a customer that continues onto a new page gets its header lines
        /// again.
        /// </summary>
        private string nowTksCode = "";
        private string nowCourseCode = "";
        /// <summary>
        /// Point size for the standard and simple page handlers, chosen in prnListPrn from the SIZE
        /// and FONTSIZE settings; the calendar handler uses its own fixed 11.5.
        /// </summary>
        private float prnFontSize = 12;
        /// <summary>
        /// Running per-day course totals kept across pages by the standard and simple handlers.
        /// courseTotalCount adds each day's quantity, courseTotalkensuCount is a 0/1 flag for the
        /// customer being printed, and courseTotalKensu collects those flags as each new customer
        /// starts. Example: customer A with 2 on day 0, and B with 1 on day 0 and 3 on day 1, give
        /// Count [3,3] and Kensu [2,1]. The course footer prints these totals and zeroes them.
        /// </summary>
        private double[] courseTotalCount = new double[366];
        private int[] courseTotalKensu = new int[366];
        private int[] courseTotalkensuCount = new int[366];
        /// <summary>
        /// Settings key for window bounds, list font and column widths (CL01, CL02, ...).
        /// </summary>
        const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\WNDMONITORDELIVERY\VIEW";
        private _020_db db;
        private _010_Module md;
        private _008_Calc calc;
        private _005_Functions func;
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        /// <summary>
        /// Live SelectedIndices collection of listView1. It always reflects the current selection,
        /// so [0] is the selected row index, and reading it throws when nothing is selected.
        /// </summary>
        private System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;
        private int fontSize;
        private bool fontBold;
        private bool stopFlag;
        /// <summary>
        /// Conditions passed in by the caller: start date, number of days, customer codes, and the
        /// optional maker, item class and item code filters used by dbOpen.
        /// </summary>
        private _008_Calc.MONITORDELIVERYCONDITIONS dSet;
        /// <summary>
        /// Per-customer work record for dbOpen. The entry at stDataSize is rebuilt for each
        /// customer in turn, and its mData holds the calendar lines returned by
        /// calc.takuhaiCalender.
        /// </summary>
        private STDType[] stData;
        private int stDataSize;
        private int dataSize;
        private int pDataSize;
        /// <summary>
        /// Rows counted in the current course while loading. At the end of dbOpen it is replaced by
        /// the grand customer-day count, which prnListPrn passes to pd.PrnKensu.
        /// </summary>
        private int kensu;
        /// <summary>
        /// Number of customers printed so far in the current course; the course footer prints it
        /// before "件" and resets it.
        /// </summary>
        private int courseTotalcKensu;
        /// <summary>
        /// Loaded by prnListPrn just before printing, and passed to db.Tks.GetHaitatsuCourseCount
        /// for each customer header in the standard and simple layouts.
        /// </summary>
        private List<_008_Calc.DBBILLINDEX> BillDbList;
        private IContainer components;
        /// <summary>
        /// Row kind stored in DType.type. It decides which columns listView1_RetrieveVirtualItem
        /// fills, how it colors the row, and which cells the export writes. NONE is a blank spacer,
        /// STANDARD an item line, SUBTOTAL the course heading row, TOTAL the per-day quantity sums,
        /// and TOTALKENSU the per-day customer counts.
        /// </summary>
        private enum DATATYPE : uint
        {
            NONE = 0,
            STANDARD = 1,
            SUBTOTAL = 2,
            TOTAL = 3,
            DATE = 4,
            WEEKDAY = 5,
            TOTALKENSU = 6
        }

        /// <summary>
        /// One display or print row. data holds the text of each day cell by day offset, and total
        /// holds the row's sum. In the data array only the first item line of each customer carries
        /// code, name, addr and tel, so later lines of the same customer show blanks there.
        /// </summary>
        private struct DType
        {
            public DATATYPE type;
            public string courseCode;
            public string code;
            public string name;
            public string addr;
            public string tel;
            public string itemCode;
            public string itemName;
            public string[] data;
            public decimal total;
        }
        /// <summary>
        /// Customer record used while loading: display name, address, tel and course from the
        /// customer master, plus the calendar lines in mData, of which the first mDataSize are
        /// filled.
        /// </summary>
        private struct STDType
        {
            public string code;
            public string name;
            public string addr;
            public string tel;
            public string course;
            public _008_Calc.K_KEIYAKUSDATATYPE[] mData;
            public int mDataSize;
        }
        /// <summary>
        /// Resolves the helper objects from _db, restores window bounds and list font from stored
        /// settings, and hooks the form events. It builds the column set: a zero-width column 0,
        /// five text columns, one column per day and a total column. Loading is left to the Shown
        /// event so the window and its overlay appear first. Any exception inside the setup block
        /// is swallowed, leaving the form as far as it got.
        /// </summary>
        public wndMonitorDeliveryView(_008_Calc.MONITORDELIVERYCONDITIONS _dSet, _020_db _db)
        {
            InitializeComponent();

            db = _db;
            v6 = db.v6;
            calc = db.Calc;
            func = db.Fn;
            md = db.Md;
            dSet = _dSet;
            str_KYUHAI = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KYUHAI");
            str_KAIYAKU = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KAIYAKU");

            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Text = wndName;
                this.Icon = telmerel.Properties.Resources.qdeliicon;

                this.Text = wndName;

                // When no bounds were stored, all four values read as 0, and the window takes 80
                // percent of the primary screen, centered. Example: a 1920x1080 screen gives
                // 1536x864 at top 108, left 192.
                int zTop = v6.intValue(v6._getini(H_RegKey, "TOP"));
                int zLeft = v6.intValue(v6._getini(H_RegKey, "LEFT"));
                int zHeight = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
                int zWidth = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
                if (zTop == 0 && zLeft == 0 && zHeight == 0 && zWidth == 0)
                {
                    Rectangle rc2 = Screen.PrimaryScreen.Bounds;
                    zHeight = (int)(Math.Floor(rc2.Height * 0.80));
                    zWidth = (int)(Math.Floor(rc2.Width * 0.80));
                    zTop = (rc2.Height - zHeight) / 2;
                    zLeft = (rc2.Width - zWidth) / 2;
                }
                this.Top = zTop;
                this.Left = zLeft;
                this.Height = zHeight;
                this.Width = zWidth;

                v6.windowChkCenter(this);
                v6.windowButtonInitialize(this);
                v6.windowSetTabs(this);
                // If another open form has the same Name, this one is placed 20 pixels right of
                // and below it so stacked copies stay visible. With several matches, the last one
                // in Application.OpenForms decides.
                foreach (Form openForm in Application.OpenForms)
                {
                    if (openForm.Handle != this.Handle)
                    {
                        if (openForm.Name.Equals(this.Name))
                        {
                            this.Location = new Point(openForm.Left + 20, openForm.Top + 20);
                        }
                    }
                }

                // dbOpen runs from Shown rather than from the constructor, so the form is on
                // screen before the long load starts.
                this.Shown += new EventHandler(FormShown);
                this.FormClosing += new FormClosingEventHandler(WndClosing);
                this.KeyDown += new KeyEventHandler(FormKeyDown);
                this.KeyPress += new KeyPressEventHandler(FormKeyPress);
                this.ResizeEnd += new EventHandler(FormResizeEnd);
                this.MouseWheel += new MouseEventHandler(FormMouseWheel);

                // With KeyPreview set, the form's KeyDown and KeyPress run before the focused
                // control's, which lets FormKeyDown handle arrows and function keys while textBox1
                // holds focus.
                this.KeyPreview = true;

                // 基本設定
                panel1.Dock = DockStyle.Fill;
                panel1.Visible = false;
                this.DoubleBuffered = true;

                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = true;
                listView1.GridLines = true;
                listView1.Sorting = SortOrder.None;
                listView1.View = View.Details;
                listView1.MultiSelect = false;

                // Sizes under 8, including an unset value read as 0, fall back to 12. FONTBOLD is
                // stored inverted: bold is the default and a stored 1 turns it off, matching what
                // setSizeAndPosition writes.
                this.fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
                if (this.fontSize < 8) this.fontSize = 12;
                this.fontBold = true;
                if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1) this.fontBold = false;
                this.fontset();

                listView1.VirtualMode = false;
                // Column layout used by every reader of the list: 0 hidden, 1 code, 2 name, 3
                // address, 4 tel, 5 item name, 6 to 5+days the days, then the total. Each column
                // is sized by lvWidth(index+1), the same key number that
                // listView1_ColumnWidthChanged writes back.
                listView1.Columns.Add("", 0, HorizontalAlignment.Left);
                listView1.Columns.Add("コード", lvWidth(2), HorizontalAlignment.Right);
                listView1.Columns.Add("得意先名", lvWidth(3), HorizontalAlignment.Left);
                listView1.Columns.Add("住所", lvWidth(4), HorizontalAlignment.Left);
                listView1.Columns.Add("TEL", lvWidth(5), HorizontalAlignment.Left);
                listView1.Columns.Add("商品名", lvWidth(6), HorizontalAlignment.Left);
                int nn = 7;
                // For each day the date string is stored, its color is chosen, and a header is
                // built from characters 8–9 plus the weekday text in parentheses. The holiday test
                // comes first, so a holiday that falls on weekday 6 gets LavenderBlush rather than
                // LightCyan.
                for (int ln = 0; ln < dSet.days; ln++)
                {
                    calender[ln] = v6.dateSpan(dSet.startDate, ln);
                    calenderColor[ln] = Color.White;
                    if(calc.chkHoliday(calender[ln]))
                    {
                        calenderColor[ln] = Color.LavenderBlush;
                    }
                    else
                    {
                        switch(v6.getWeekDayNumber(calender[ln]))
                        {
                            case 0:
                                calenderColor[ln] = Color.LavenderBlush;
                                break;
                            case 6:
                                calenderColor[ln] = Color.LightCyan;
                                break;
                        }
                    }

                    string sDate = calender[ln].Substring(8, 2);
                    string sWeekDay = v6.getWeekDayStr(calender[ln]);
                    listView1.Columns.Add(sDate + "(" + sWeekDay + ")", lvWidth(nn), HorizontalAlignment.Right);
                    nn++;
                }
                // The last column holds each row's total and follows the day columns, so its index
                // is 6 + dSet.days.
                listView1.Columns.Add("計", lvWidth(nn), HorizontalAlignment.Right);

                // Keeps the live selection collection for the key, wheel and render handlers.
                this.listViewItemSelection = listView1.SelectedIndices;

                listView1.Visible = true;
                wndResize();

                Label2.Text = wndName;
                this.Text = wndName;

                Label4.Text = "0件";
                panelPB.Visible = false;

                panel1.Dock = DockStyle.Fill;
                panelLbl.Text = "取得中・・・";
                // The overlay is shown with its fetching label before the form appears; dbOpen
                // hides it when the rows are ready.
                panel1.Visible = true;

                // Scans the eight course slots; if several are HAITATSU, the highest index wins.
                for (int ii = 0; ii < 8; ii++)
                {
                    if (db.CourseBase.CourseTypeGet(ii) == _020_db_CourseBase.TYPE.HAITATSU)
                    {
                        hCourseNo = ii;
                    }
                }

                this.Text = wndName;

                this.Cursor = Cursors.Default;
            }
            catch (Exception e)
            {
            }

        }

        /// <summary>
        /// Starts the data load once the window is visible.
        /// </summary>
        private void FormShown(object sender, EventArgs e)
        {
            dbOpen();
        }

        /// <summary>
        /// While the overlay is up (loading or printing), closing is cancelled and sent to
        /// functionMenu(9), which offers to stop instead. Bounds and font are saved whether or not
        /// the close goes ahead.
        /// </summary>
        private void WndClosing(object sender, FormClosingEventArgs e)
        {
            if (panel1.Visible)
            {
                e.Cancel = true;
                functionMenu(9);
            }
            setSizeAndPosition();
        }

        /// <summary>
        /// Repositions the overlay contents and saves bounds after each user resize.
        /// </summary>
        private void FormResizeEnd(object sender, EventArgs e)
        {
            wndResize();
            setSizeAndPosition();
        }

        /// <summary>
        /// Bounds are written only in the Normal state, so a minimized or maximized window does not
        /// overwrite the restore size. Font size and the bold flag are always written, bold as "0"
        /// and regular as "1".
        /// </summary>
        private void setSizeAndPosition()
        {
            if (this.WindowState == FormWindowState.Normal)
            {
                v6._putini(H_RegKey, "TOP", this.Top.ToString());
                v6._putini(H_RegKey, "LEFT", this.Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", this.Height.ToString());
                v6._putini(H_RegKey, "WIDTH", this.Width.ToString());
            }
            v6._putini(H_RegKey, "FONTSIZE", this.fontSize.ToString());
            if (fontBold)
                v6._putini(H_RegKey, "FONTBOLD", "0");
            else
                v6._putini(H_RegKey, "FONTBOLD", "1");
        }

        /// <summary>
        /// Enter acts like F7, and each function key maps to functionMenu with the same number.
        /// Arrow and page keys move the list selection themselves and then return focus to
        /// textBox1. Each move needs a current selection and at least two rows; otherwise only the
        /// focus changes.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            Keys k = e.KeyCode;

            if (k == Keys.Enter)
            {
                functionMenu(7);
                return;
            }
            switch (k)
            {
                case Keys.Up:
                    if (this.listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        // Moves up one row, stopping at row 0.
                        int vi = this.listViewItemSelection[0] - 1;
                        if (vi < 0)
                            vi = 0;
                        listView1.Items[vi].Selected = true;
                        listView1.EnsureVisible(vi);
                    }
                    this.textBox1.Focus();
                    break;
                case Keys.Down:
                    if (this.listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        // Moves down one row, stopping at the last row.
                        int vi = this.listViewItemSelection[0] + 1;
                        if (vi >= listView1.Items.Count)
                            vi = listView1.Items.Count - 1;
                        listView1.Items[vi].Selected = true;
                        listView1.EnsureVisible(vi);
                    }
                    this.textBox1.Focus();
                    break;
                case Keys.PageUp:
                    if (this.listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        // If the selection is below the top visible row, it jumps to that top row;
                        // if it already is the top row, it moves up a full page. Example: top row
                        // 40 and 20 rows per page: selection 45 goes to 40, and 40 goes to 20.
                        int maxlists = listView1.countPerPage();
                        int topno = this.listViewItemSelection[0] - listView1.TopItem.Index;
                        int vi = this.listViewItemSelection[0] - maxlists;
                        if (topno > 0) vi = listView1.TopItem.Index;
                        if (vi < 0)
                            vi = 0;
                        listView1.Items[vi].Selected = true;
                        listView1.EnsureVisible(vi);
                    }
                    this.textBox1.Focus();
                    break;
                case Keys.PageDown:
                    if (this.listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        // If the selection is within one page of the top visible row, it jumps to
                        // the last row of the next page; otherwise it moves down a full page. Both
                        // cases clamp at the last row. Example: top row 40, 20 per page, selection
                        // 45 goes to 40+20+20-1 = 79.
                        int maxlists = listView1.countPerPage();
                        int topno = this.listViewItemSelection[0] - listView1.TopItem.Index;
                        int vi = this.listViewItemSelection[0] + maxlists;
                        if (topno < maxlists) vi = listView1.TopItem.Index + maxlists + maxlists - 1;
                        if (vi >= listView1.Items.Count)
                            vi = listView1.Items.Count - 1;
                        listView1.Items[vi].Selected = true;
                        listView1.EnsureVisible(vi);
                    }
                    this.textBox1.Focus();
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
                case Keys.F9:
                    // Ctrl+F9 calls v6.windowSetCenter; plain F9 is the stop or close action.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                        v6.windowSetCenter(this);
                    else
                        functionMenu(9);
                    break;
                // These keys are listed so that they trigger no function action.
                case Keys.Home:
                case Keys.End:
                case Keys.Left:
                case Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// Marks Enter, Escape and Tab characters as handled, so the focused control does not act
        /// on them after FormKeyDown has.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Enter) e.Handled = true;
            if (e.KeyChar == (char)Keys.Escape) e.Handled = true;
            if (e.KeyChar == (char)Keys.Tab) e.Handled = true;
        }

        /// <summary>
        /// The wheel moves the selection rather than only scrolling. With no selection, the index
        /// read throws and the handler does nothing.
        /// </summary>
        private void FormMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (listView1.Items.Count > 1)
                {
                    int maxlists = listView1.countPerPage();
                    // Integer division: a delta of 120 (one notch) moves one row, 240 moves two.
                    // Positive deltas move the selection up.
                    int vi = this.listViewItemSelection[0] - e.Delta / SystemInformation.MouseWheelScrollDelta;
                    if (vi < 0)
                        vi = 0;
                    else if (vi >= listView1.Items.Count)
                        vi = listView1.Items.Count - 1;
                    // Selecting the row and calling EnsureVisible keep the chosen row on screen.
                    listView1.Items[vi].Selected = true;
                    listView1.EnsureVisible(vi);
                }
            }
            catch (Exception e0)
            {
            }
        }
        /// <summary>
        /// The five size buttons set 9, 10, 11, 12 or 14 points. The choice is applied at once and
        /// stored by setSizeAndPosition on resize or close.
        /// </summary>
        private void Button6_Click(object sender, EventArgs e)
        {
            this.fontSize = 9;
            this.fontset();
        }

        private void Button5_Click(object sender, EventArgs e)
        {

            this.fontSize = 10;
            this.fontset();
        }

        private void Button4_Click(object sender, EventArgs e)
        {
            this.fontSize = 11;
            this.fontset();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            this.fontSize = 12;
            this.fontset();
        }

        private void button10_Click(object sender, EventArgs e)
        {
            this.fontSize = 14;
            this.fontset();
        }

        /// <summary>
        /// Flips between bold and regular and reapplies the font.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            if (this.fontBold)
            {
                this.fontBold = false;
            }
            else
            {
                this.fontBold = true;
            }
            this.fontset();
        }

        /// <summary>
        /// Replaces the list font with MS UI Gothic at fontSize, bold or regular; virtual rows pick
        /// it up when they are redrawn.
        /// </summary>
        private void fontset()
        {
            if (this.fontBold)
            {
                listView1.Font = new Font("MS UI Gothic", this.fontSize, FontStyle.Bold);
            }
            else
            {
                listView1.Font = new Font("MS UI Gothic", this.fontSize, FontStyle.Regular);
            }
        }

        /// <summary>
        /// Bottom buttons: F1 output, F7 customer ledger, F8 via button8, and F9 close. button9 on
        /// the overlay sends the same F9 action to stop a load.
        /// </summary>
        private void Button7_Click(object sender, EventArgs e)
        {
            functionMenu(1);
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            functionMenu(7);
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }

        private void button9_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }

        private void button8_Click(object sender, EventArgs e)
        {
            functionMenu(8);
        }

        /// <summary>
        /// Single dispatcher for function keys, buttons and double click. 1 opens the output
        /// chooser, 7 opens the selected row's customer, 8 opens wndMontiorDelivery with the same
        /// conditions, 9 stops a running load or closes, and 2 to 6 do nothing.
        /// </summary>
        private void functionMenu(int index)
        {
            string[] tksCodes;
            int i;
            switch (index)
            {
                case 1:
                    // The chooser's result picks the action: 1 prints after confirmation, 2
                    // previews, 3 calls ExcelCsvOutPut(false), 4 calls ExcelCsvOutPut(true), and 5
                    // calls func.functionExec with M_TAKUHAI2 and a copy of the customer codes.
                    wndMonitorDeliveriOutputSel w = new wndMonitorDeliveriOutputSel(this.Left,this.Top,this.Width,this.Height, "配達順路表", new wndMonitorDeliveriOutputSel.prnSetting(prnSetting), db);
                    if(w.ShowDialog() == DialogResult.OK)
                    {
                        int result = w.result;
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
                                // Copies exactly dSet.tksCodeSize codes into a new array of that
                                // length.
                                tksCodes = new string[dSet.tksCodeSize];
                                for (i = 0; i < dSet.tksCodeSize; i++) tksCodes[i] = dSet.tksCode[i];
                                func.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, tksCodes);
                                break;
                        }
                    }
                    this.textBox1.Focus();
                    break;
                case 7:
                    if (this.listViewItemSelection.Count <= 0) break;
                    // List indexes equal data indexes, so this is the selected row's code. Spacer,
                    // heading and total rows, and every item line after a customer's first, have
                    // an empty code and do nothing.
                    string code = data[listViewItemSelection[0]].code;
                    if (string.IsNullOrEmpty(code)) break;
                    wndTks wt = new wndTks(1, db.Tks.GetIndex(code), "", "", "", db);
                    wt.Show();
                    break;
                case 8:
                    // Opened modeless with the same hCourseNo and dSet.
                    wndMontiorDelivery wd = new wndMontiorDelivery(hCourseNo, dSet, db);
                    wd.Show();
                    break;
                case 2:
                case 3:
                case 4:
                case 5:
                case 6:
                    break;
                case 9:
                    // While the overlay is visible, F9 asks whether to stop and only sets
                    // stopFlag, which the dbOpen loop checks after each customer. Otherwise the
                    // form closes with DialogResult.Cancel.
                    if (panel1.Visible == true)
                    {
                        if (v6.sxMsgBoxYesNo("中止しますか？", this.Text) == DialogResult.OK)
                        {
                            stopFlag = true;
                        }
                        break;
                    }
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// Loads all rows over one connection. For each customer in dSet.tksCode order, it reads
        /// the customer record, gets that customer's calendar lines from calc.takuhaiCalender,
        /// drops lines that fail the filters, and appends the rest to data and pData. It inserts a
        /// course heading each time the course differs from the previous kept line's. It then
        /// appends the two total rows and switches the list to virtual mode sized to dataSize. A
        /// stop request ends the customer loop early, but the totals and the display still run for
        /// the rows built so far.
        /// </summary>
        private void dbOpen()
        {
            int i, ii;
            stopFlag = false;
            dataSize = 0;

            panelLbl.Text = "取得中・・・";
            panel1.Visible = true;
            panelPB.Visible = false;

            int progressCount = 0;
            try
            {
                // Progress runs from 0 to the number of customers. Refresh and DoEvents let the
                // overlay paint before the database work blocks the UI thread.
                panelPB.Minimum = 0;
                panelPB.Maximum = dSet.tksCodeSize;
                panelPB.Value = progressCount;
                panelPB.Visible = true;

                this.Refresh();
                Application.DoEvents();
            }
            catch (Exception e)
            {
            }

            stData = new STDType[dSet.tksCodeSize];
            stDataSize = 0;
            dataSize = 0;
            pDataSize = 0;
            kensu = 0;
            // Starts with a value no real course is expected to have, so the first kept line
            // always opens a course section.
            string saveCourse = "********";
            string sDate, eDate;
            _012_Point.POINTCONDITIONS pSet = db.Point.getConditions();
            // Grand totals for the last two rows: deliKensu sums each day's quantities,
            // deliTotalKensu counts per day the customers with any nonzero quantity, and deliTotal
            // is the overall quantity.
            decimal[] deliKensu = new decimal[366];
            int[] deliTotalKensu = new int[366];
            decimal deliTotal = 0;
            int j, allKensu;
            for (i = 0; i < dSet.days; i++)
            {
                deliKensu[0] = 0;
                deliTotalKensu[0] = 0;
            }
            deliTotal = 0;
            bool wFlag;
            int[] totalKensu;


            try
            {
                using (MySqlConnection cn = db.MySql.Connect())
                {
                    // The contract and sale lists are read once for the whole range and shared by
                    // every takuhaiCalender call below, instead of being queried per customer.
                    List<_008_Calc.DBCONTRACT> contractDbList = calc.ContractDbList(cn);
                    List<_020_db_Sale.DATASUB> subDbList = db.Sale.GetSubList(dSet.startDate, v6.dateSpan(dSet.startDate, dSet.days - 1), cn);
                    for (i = 0; i < dSet.tksCodeSize; i++)
                    {
                        progressCount++;
                        if (progressCount <= panelPB.Maximum) panelPB.Value = progressCount;

                        // Fields default to empty, so a customer missing from the master still
                        // produces rows, with a blank name and an empty course.
                        stData[stDataSize].code = dSet.tksCode[i];
                        stData[stDataSize].name = "";
                        stData[stDataSize].addr = "";
                        stData[stDataSize].tel = "";
                        stData[stDataSize].course = "";
                        _020_db_Tks.DATA tks = db.Tks.Get(stData[stDataSize].code);
                        if (tks != null)
                        {
                            // Uses the short name when present, else the full name.
                            stData[stDataSize].name = tks.ShortName;
                            if (stData[stDataSize].name.Length == 0) stData[stDataSize].name = tks.Name;
                            string addr1 = tks.Addr1;
                            string addr2 = tks.Addr2;
                            // Addr2 is shown alone when present; otherwise the result is just
                            // Addr1, since Addr2 is empty. Example: "A" and "" give "A"; "A" and
                            // "B" give "B".
                            if (addr2.Length > 0)
                            {
                                stData[stDataSize].addr = addr2;
                            }
                            else
                            {
                                stData[stDataSize].addr = addr1 + addr2;
                            }
                            // With both numbers the result is "tel(handy)"; with only the handy
                            // number it is that number alone; with neither it is an empty string.
                            string tel1 = tks.Tel;
                            string tel2 = tks.HandyPhone;
                            stData[stDataSize].tel = tel1;
                            if (tel2.Length > 0)
                            {
                                if (stData[stDataSize].tel.Length > 0)
                                {
                                    stData[stDataSize].tel += "(" + tel2 + ")";
                                }
                                else
                                {
                                    stData[stDataSize].tel = tel2;
                                }
                            }

                            stData[stDataSize].course = "";
                            // The course comes from the delivery slot found in the constructor;
                            // with no such slot it stays empty.
                            if (hCourseNo >= 0) stData[stDataSize].course = tks.CourseCode[hCourseNo];
                        }

                        // Scratch buffers for calc.takuhaiCalender. k_keiyakuTemp and temp_Index
                        // are filled by the call and read by the stop test below. mData receives
                        // up to 10000 lines, and their count is returned into mDataSize.
                        _008_Calc.K_KEIYAKUTEMPTYPE[,] k_keiyakuTemp = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
                        int[] temp_Index = new int[2];
                        sDate = dSet.startDate;
                        eDate = v6.dateSpan(dSet.startDate, (dSet.days - 1));
                        stData[stDataSize].mData = new _008_Calc.K_KEIYAKUSDATATYPE[10000];
                        stData[stDataSize].mDataSize = calc.takuhaiCalender(dSet.tksCode[i], sDate, eDate,
                                                                            false, ref k_keiyakuTemp, ref temp_Index,
                                                                            ref stData[stDataSize].mData, pSet,
                                                                            contractDbList, subDbList, null, cn);

                        // One 0/1 flag per day for this customer, set to 1 when any kept line has
                        // a nonzero value that day. A customer with three items on one day
                        // therefore still counts once in deliTotalKensu.
                        totalKensu = new int[dSet.days];
                        for (j = 0; j < dSet.days; j++)
                        {
                            totalKensu[j] = 0;
                        }

                        // Only the first kept line of a customer carries its code, name, address
                        // and tel in data.
                        wFlag = true;
                        for (ii = 0; ii < stData[stDataSize].mDataSize; ii++)
                        {
                            // A line whose total is zero is normally dropped. It is kept when a
                            // STOP or STOP_START entry in row 1 of k_keiyakuTemp refers to it
                            // (same refIndexStr) and that entry's date1 or date2 falls inside
                            // sDate to eDate, so stops and restarts in the range stay visible.
                            bool madeHaitatsuData = true;
                            if (stData[stDataSize].mData[ii].totalCount() == 0)
                            {
                                madeHaitatsuData = false;
                                string tempIndexStr = stData[stDataSize].mData[ii].IndexStr;
                                for (j = 0; j < temp_Index[1]; j++)
                                {
                                    if (tempIndexStr.Equals(k_keiyakuTemp[1, j].refIndexStr))
                                    {
                                        if (k_keiyakuTemp[1, j].type == _008_Calc.KEIYAKUDATATYPE.STOP ||
                                            k_keiyakuTemp[1, j].type == _008_Calc.KEIYAKUDATATYPE.STOP_START)
                                        {
                                            string dDate1 = k_keiyakuTemp[1, j].date1;
                                            // An empty date becomes "0000/00/00", which sorts
                                            // before any date in range and so never matches. The
                                            // range test relies on all dates being strings of the
                                            // same fixed format, where text order equals date
                                            // order.
                                            if (dDate1.Length == 0) dDate1 = "0000/00/00";
                                            string dDate2 = k_keiyakuTemp[1, j].date2;
                                            if (dDate2.Length == 0) dDate2 = "0000/00/00";

                                            if ((dDate1.CompareTo(sDate) >= 0 && dDate1.CompareTo(eDate) <= 0) ||
                                                (dDate2.CompareTo(sDate) >= 0 && dDate2.CompareTo(eDate) <= 0))
                                            {
                                                madeHaitatsuData = true;
                                            }
                                        }
                                    }
                                }
                            }
                            // メーカーで絞り込み
                            if (dSet.makerCode.Length > 0)
                            {
                                // Each filter with a non-empty value can only clear
                                // madeHaitatsuData; an empty filter value leaves lines alone.
                                if (!dSet.makerCode.Equals(db.Item.GetMaker(stData[stDataSize].mData[ii].itemCode)))
                                {
                                    madeHaitatsuData = false;
                                }
                            }
                            // 商品区分で絞り込み
                            if (dSet.itemClassCode.Length > 0)
                            {
                                if (!dSet.itemClassCode.Equals(db.Item.GetItemClass(stData[stDataSize].mData[ii].itemCode)))
                                {
                                    madeHaitatsuData = false;
                                }
                            }

                            // 商品コードで絞り込み
                            if (dSet.itemCode.Length > 0)
                            {
                                if (!dSet.itemCode.Equals(stData[stDataSize].mData[ii].itemCode)) madeHaitatsuData = false;
                            }

                            // Items for which db.Item.GetHaitatsuPrn returns false are dropped
                            // whatever the filters say.
                            if (db.Item.GetHaitatsuPrn(stData[stDataSize].mData[ii].itemCode) == false)
                            {
                                madeHaitatsuData = false;
                            }

                            if (madeHaitatsuData)
                            {
                                // コースで分ける
                                if (!saveCourse.Equals(stData[stDataSize].course))
                                {
                                    // A change of course from the previous kept line opens a new
                                    // section: a spacer (except before the very first section), a
                                    // heading row of type SUBTOTAL, and another spacer. The
                                    // heading is named "[code]short name", or "[コース未設定]" when the
                                    // code is not enabled. Customers are grouped only in arrival
                                    // order, so a course that reappears later in dSet.tksCode gets
                                    // a second heading.
                                    if (dataSize > 0)
                                    {
                                        data[dataSize].type = DATATYPE.NONE;
                                        dataSize++;
                                    }
                                    data[dataSize].type = DATATYPE.SUBTOTAL;
                                    data[dataSize].code = "";
                                    string cName = "[コース未設定]";
                                    if (db.Course[hCourseNo].EnabledCheck(stData[stDataSize].course))
                                    {
                                        cName = "[" + stData[stDataSize].course + "]" + db.Course[hCourseNo].GetShortName(stData[stDataSize].course);
                                    }
                                    data[dataSize].name = cName;
                                    data[dataSize].addr = "";
                                    data[dataSize].tel = "";
                                    dataSize++;
                                    data[dataSize].type = DATATYPE.NONE;
                                    dataSize++;
                                    saveCourse = stData[stDataSize].course;
                                    kensu = 0;
                                }

                                // Item line: courseCode is always set, and the contact fields only
                                // on the customer's first line.
                                data[dataSize].type = DATATYPE.STANDARD;
                                data[dataSize].code = "";
                                data[dataSize].name = "";
                                data[dataSize].addr = "";
                                data[dataSize].tel = "";
                                data[dataSize].courseCode = stData[stDataSize].course;
                                if (wFlag)
                                {
                                    data[dataSize].code = stData[stDataSize].code;
                                    data[dataSize].name = stData[stDataSize].name;
                                    data[dataSize].addr = stData[stDataSize].addr;
                                    data[dataSize].tel = stData[stDataSize].tel;
                                    data[dataSize].courseCode = stData[stDataSize].course;
                                    wFlag = false;
                                }
                                data[dataSize].itemCode = stData[stDataSize].mData[ii].itemCode;
                                data[dataSize].itemName = stData[stDataSize].mData[ii].itemName;
                                data[dataSize].data = new string[stData[stDataSize].mData[ii].dateCount];
                                // Runs over the customer's whole mData before this line's day
                                // cells are copied, and runs again for each further kept line of
                                // the same customer.
                                calc.makeData_convert_seikyu(ref stData[stDataSize].mData, stData[stDataSize].mDataSize);
                                // Copies each day cell as text and adds its numeric value to the
                                // day's grand total. Example: cells "2", "" and "1" add 2, 0 and 1
                                // to deliKensu and flag days 0 and 2 in totalKensu.
                                for (j = 0; j < stData[stDataSize].mData[ii].dateCount; j++)
                                {
                                    // 清算書用のデータ
                                    data[dataSize].data[j] = stData[stDataSize].mData[ii].date[j];
                                    decimal wDecimal = v6.decimalValue(stData[stDataSize].mData[ii].date[j]);
                                    deliKensu[j] += wDecimal;
                                    deliTotal += wDecimal;
                                    if (wDecimal != 0)
                                    {
                                        totalKensu[j] = 1;
                                    }
                                }

                                // The row total comes from totalCount(), not from adding up the
                                // copied cells.
                                data[dataSize].total = stData[stDataSize].mData[ii].totalCount();

                                // 印刷用データ
                                pData[pDataSize].type = DATATYPE.STANDARD;
                                pData[pDataSize].code = stData[stDataSize].code;
                                pData[pDataSize].name = stData[stDataSize].name;
                                pData[pDataSize].addr = stData[stDataSize].addr;
                                pData[pDataSize].tel = stData[stDataSize].tel;
                                pData[pDataSize].courseCode = stData[stDataSize].course;
                                pData[pDataSize].itemCode = stData[stDataSize].mData[ii].itemCode;
                                pData[pDataSize].itemName = stData[stDataSize].mData[ii].itemName;
                                pData[pDataSize].data = new string[stData[stDataSize].mData[ii].dateCount];
                                for (j = 0; j < stData[stDataSize].mData[ii].dateCount; j++) pData[pDataSize].data[j] = stData[stDataSize].mData[ii].date[j];
                                pData[pDataSize].total = stData[stDataSize].mData[ii].totalCount();

                                pDataSize++;
                                dataSize++;
                                kensu++;
                            }
                        }

                        // Folds this customer's 0/1 day flags into the grand per-day customer
                        // counts.
                        for (j = 0; j < dSet.days; j++)
                        {
                            deliTotalKensu[j] = deliTotalKensu[j] + totalKensu[j];
                        }

                        // DoEvents lets the stop button and F9 run between customers; a stop
                        // request breaks out once the current customer is complete.
                        Application.DoEvents();
                        if (stopFlag) break;

                    }

                    cn.Close();
                }
            }
            catch (Exception e)
            {
                // A database error is reported; the rows built before it still get totals and are
                // shown.
                v6.sxMsgBoxCritical(e.Message, Text);
            }

            // Closes with a spacer, the per-day customer count row, and the per-day quantity row.
            // Example: customer A delivered on days 0 and 1 and customer B on day 1 give [1,2]
            // with total 3, and that 3 is also shown as the record count.
            data[dataSize].type = DATATYPE.NONE;
            dataSize++;
            data[dataSize].type = DATATYPE.TOTALKENSU;
            data[dataSize].code = "";
            data[dataSize].name = "* 合計(日毎件数) *";
            data[dataSize].addr = "";
            data[dataSize].tel = "";
            data[dataSize].data = new string[dSet.days];
            allKensu = 0;
            for (j = 0; j < dSet.days; j++)
            {
                data[dataSize].data[j] = deliTotalKensu[j].ToString();
                allKensu += deliTotalKensu[j];
            }

            data[dataSize].total = allKensu;
            dataSize++;

            data[dataSize].type = DATATYPE.TOTAL;
            data[dataSize].code = "";
            data[dataSize].name = "* 合計(商品点数) *";
            data[dataSize].addr = "";
            data[dataSize].tel = "";
            data[dataSize].data = new string[dSet.days];
            for (j = 0; j < dSet.days; j++)
            {
                data[dataSize].data[j] = deliKensu[j].ToString();
            }
            data[dataSize].total = deliTotal;
            dataSize++;

            panelPB.Visible = false;
            this.Refresh();
            Application.DoEvents();

            listView1.Items.Clear();

            // Virtual mode with VirtualListSize = dataSize makes list index N show data[N] through
            // listView1_RetrieveVirtualItem. Errors while resetting the selection are ignored.
            listView1.VirtualMode = true;
            listView1.VirtualListSize = dataSize;
            try
            {
                this.listViewItemSelection.Clear();
                if (listView1.Items.Count > 0) listView1.Items[0].Selected = true;
            }
            catch (Exception e)
            {
            }

            Label4.Left = Label2.Left + Label2.Width + 4;
            Label4.Top = Label2.Top;
            // The count label and kensu both take allKensu, the number of customer-days with
            // deliveries, not the number of rows.
            Label4.Text = allKensu.ToString() + " 件";
            this.kensu = allKensu;

            panel1.Visible = false;
            this.textBox1.Focus();
        }

        /// <summary>
        /// Builds row N from data[N] each time the list asks. Every cell starts empty: item and
        /// total rows fill all columns, heading rows only the four text columns, and spacer rows
        /// stay blank. The selected row gets the selection colors. Other item and total rows get
        /// Honeydew text and total columns, the day's background in each day cell, and red or green
        /// text for marker cells. Any error leaves the item unset.
        /// </summary>
        private void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                // One string per current column, so the array matches the constructor's layout:
                // the hidden column, five text columns, dSet.days day columns and the total.
                string[] s = new string[((LVSearch)sender).Columns.Count];
                s[0] = "";
                s[1] = "";
                s[2] = "";
                s[3] = "";
                s[4] = "";
                s[5] = "";
                int jj = 6;
                for (int k = 0; k < dSet.days; k++)
                {
                    s[jj] = "";
                    jj++;
                }
                s[jj] = "";

                if (e.ItemIndex < dataSize)
                {
                    if (data[e.ItemIndex].type == DATATYPE.STANDARD || data[e.ItemIndex].type == DATATYPE.TOTAL || data[e.ItemIndex].type == DATATYPE.TOTALKENSU)
                    {
                        s[1] = data[e.ItemIndex].code;
                        s[2] = data[e.ItemIndex].name;
                        s[3] = data[e.ItemIndex].addr;
                        s[4] = data[e.ItemIndex].tel;
                        s[5] = data[e.ItemIndex].itemName;
                        jj = 6;
                        for (int k = 0; k < dSet.days; k++)
                        {
                            s[jj] = data[e.ItemIndex].data[k];
                            jj++;
                        }
                        // A zero total is shown as an empty cell.
                        if (data[e.ItemIndex].total != 0)
                        {
                            s[jj] = data[e.ItemIndex].total.ToString();
                        }
                        else
                        {
                            s[jj] = "";
                        }
                    }
                    else if (data[e.ItemIndex].type == DATATYPE.SUBTOTAL)
                    {
                        s[1] = data[e.ItemIndex].code;
                        s[2] = data[e.ItemIndex].name;
                        s[3] = data[e.ItemIndex].addr;
                        s[4] = data[e.ItemIndex].tel;
                    }

                    e.Item = new ListViewItem(s);
                    bool itemSelect = false;
                    // Selection is decided here because a virtual row is rebuilt from data on each
                    // request and carries no selected style of its own.
                    if (listViewItemSelection.Count > 0 && e.ItemIndex == listViewItemSelection[0]) itemSelect = true;
                    if (itemSelect)
                    {
                        e.Item.ForeColor = this.Lv1SelectedForeColor;
                        e.Item.BackColor = this.Lv1SelectedBackColor;

                    }
                    else
                    {
                        switch (data[e.ItemIndex].type)
                        {
                            case DATATYPE.NONE:
                                e.Item.ForeColor = Color.DimGray;
                                e.Item.BackColor = Color.White;
                                break;
                            case DATATYPE.SUBTOTAL:
                                e.Item.ForeColor = Color.DimGray;
                                e.Item.BackColor = Color.LightCyan;
                                break;
                            default:
                                e.Item.ForeColor = this.Lv1ForeColor;
                                e.Item.BackColor = this.Lv1BackColor;
                                // Per-cell colors take effect only when UseItemStyleForSubItems is
                                // false.
                                e.Item.UseItemStyleForSubItems = false;
                                for (int i = 0; i < 6; i++)
                                {
                                    e.Item.SubItems[i].BackColor = Color.Honeydew;
                                }
                                int columnOffset = 6;
                                for (int j = 0; j < dSet.days; j++)
                                {
                                    e.Item.SubItems[columnOffset].BackColor = calenderColor[j];
                                    if (e.Item.SubItems[columnOffset].Text.Equals(str_KYUHAI))
                                    {
                                        e.Item.SubItems[columnOffset].ForeColor = Color.Red;
                                    }
                                    else if (e.Item.SubItems[columnOffset].Text.Equals(str_KAIYAKU))
                                    {
                                        e.Item.SubItems[columnOffset].ForeColor = Color.Green;
                                    }
                                    columnOffset++;
                                }
                                e.Item.SubItems[columnOffset].BackColor = Color.Honeydew;
                                break;
                        }
                    }
                }
            }
            catch (Exception e0)
            {
            }
        }

        /// <summary>
        /// Double click opens the customer of the clicked row, as F7 does.
        /// </summary>
        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            functionMenu(7);
        }

        /// <summary>
        /// After scrolling, moves the selection into view. It goes to the top row when the
        /// selection has scrolled above it, or to row top+page when the selection lies beyond that
        /// row.
        /// </summary>
        private void listView1_TopIndexChanged(object sender)
        {
            try
            {
                LVSearch l = (LVSearch)sender;
                if (l.Items.Count > 1)
                {
                    int topNo = l.TopItem.Index;
                    int maxPage = l.countPerPage();
                    int selectNo = this.listViewItemSelection[0];
                    if (topNo > selectNo)
                    {
                        l.Items[topNo].Selected = true;
                        l.EnsureVisible(topNo);
                    }
                    else if (topNo + maxPage < selectNo)
                    {
                        l.Items[topNo + maxPage].Selected = true;
                        l.EnsureVisible(topNo + maxPage);
                    }
                }
            }
            catch (Exception e0)
            {
            }
        }
        /// <summary>
        /// Width for column key CLnn, where n is the column index plus one. Unset keys get
        /// defaults: 80 for the code, 150 for name, address, tel and item name, and 60 for day and
        /// total columns. Example: n = 7, the first day column, reads "CL07" and defaults to 60.
        /// </summary>
        private int lvWidth(int n)
        {
            string getSize = v6._getini(H_RegKey, "CL" + n.ToString("00"));
            if (getSize.Length == 0)
            {
                switch (n)
                {
                    case 2:
                        getSize = "80";
                        break;
                    case 3:
                        getSize = "150";
                        break;
                    case 4:
                        getSize = "150";
                        break;
                    case 5:
                        getSize = "150";
                        break;
                    case 6:
                        getSize = "150";
                        break;
                    default:
                        getSize = "60";
                        break;
                }
            }
            return (v6.intValue(getSize));
        }

        /// <summary>
        /// Places the progress bar at mid-height of the form, 13 pixels from the left and 31 pixels
        /// narrower than panel1. It centers panelLbl horizontally, two label heights above the bar.
        /// </summary>
        private void wndResize()
        {
            panelPB.Location = new Point(13, (this.Height / 2) - 13);
            panelPB.Width = panel1.Width - 31;
            panelLbl.Location = new Point((panel1.Width / 2) - (panelLbl.Width / 2), panelPB.Top - (panelLbl.Height * 2));
        }

        /// <summary>
        /// Keeps the overlay contents in place as panel1 changes size.
        /// </summary>
        private void panel1_Resize(object sender, EventArgs e)
        {
            wndResize();
        }

        /// <summary>
        /// Writes every column's width on any change, from CL01 for the hidden column up to the
        /// total column, so lvWidth(index+1) reads them back on the next open.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            LVSearch l = (LVSearch)sender;
            for (int i = 0; i < l.Columns.Count; i++)
            {
                v6._putini(H_RegKey, ("CL" + (i + 1).ToString("00")), l.Columns[i].Width.ToString());
            }
        }

        /// <summary>
        /// Clicking the list hands focus back to textBox1, so keyboard handling keeps running
        /// through the form.
        /// </summary>
        private void listView1_Click(object sender, EventArgs e)
        {
            try
            {
                textBox1.Focus();
            }
            catch (Exception e0)
            {
            }
        }

        /// <summary>
        /// Callback given to the output chooser and the preview window; it forwards to
        /// md.prnSetting_Delivery.
        /// </summary>
        private void prnSetting()
        {
            md.prnSetting_Delivery();
        }

        /// <summary>
        /// Prints or previews pData. Direct printing asks for confirmation and shows the overlay.
        /// Both paths reload BillDbList, choose the printer, and attach exactly one page handler.
        /// More than seven days use the calendar layout on A4 landscape; otherwise the standard or
        /// simple layout is used on A4 or B5 portrait, with size and font taken from the DELIVERY
        /// printer settings.
        /// </summary>
        private void prnListPrn(bool preview)
        {
            bool print = true;
            if (preview == false)
            {
                print = false;
                if (v6.sxMsgBox(prnWndName + "を印刷します", 17, prnWndName) == DialogResult.OK)
                {
                    print = true;
                }
            }
            if (print)
            {
                if (preview == false)
                {
                    panelLbl.Text = "印刷中";
                    panelPB.Visible = false;
                    button9.Visible = false;
                    wndResize();
                    panel1.Visible = true;
                    this.Refresh();
                    System.Windows.Forms.Application.DoEvents();
                }

                try
                {
                    using (MySqlConnection cn = db.MySql.Connect())
                    {
                        // Read fresh for each print; a failure here is ignored and BillDbList
                        // keeps its previous value.
                        BillDbList = db.Calc.BillDbList(cn);
                        cn.Close();
                    }
                }
                catch (Exception e)
                {
                }

                string wpath = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\DELIVERY";
                pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(wpath, "PRINTER"));
                // All three handlers are detached first, so repeated prints from the same form
                // leave only the one added below on pd.PrintPage.
                pd.PrintPage -= new PrintPageEventHandler(prnPageCalender);   // カレンダー印刷
                pd.PrintPage -= new PrintPageEventHandler(prnPageStandard);    // 標準印刷
                pd.PrintPage -= new PrintPageEventHandler(prnPageSimple);      // 簡易印刷

                PaperSize pkSetting;
                // More than seven day columns do not fit the portrait layouts, so a 14-day range,
                // for example, always uses the calendar handler.
                if (dSet.days > 7)
                {
                    // A4
                    foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
                    {
                        if (ps.Kind.Equals(PaperKind.A4))
                        {
                            pkSetting = pd.DefaultPageSettings.PaperSize = ps;
                            pd.DefaultPageSettings.PaperSize = pkSetting;
                        }
                    }
                    pd.DefaultPageSettings.Landscape = true;
                    pd.PrintPage += new PrintPageEventHandler(prnPageCalender);   // カレンダー印刷
                }
                else
                {
                    // SIZE 2 means B5; any other value means A4. Font steps on A4: default 12,
                    // FONTSIZE 2 gives 10.5, FONTSIZE 3 gives 8. On B5: default 10.5, FONTSIZE 1
                    // gives 12, FONTSIZE 3 gives 8.
                    int size = v6.intValue(v6._getini(wpath, "SIZE"));
                    if (size < 1 || size > 2) size = 1;
                    int fontSize = v6.intValue(v6._getini(wpath, "FONTSIZE"));
                    if (size == 1)
                    {
                        // A4
                        foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
                        {
                            if (ps.Kind.Equals(PaperKind.A4))
                            {
                                pkSetting = pd.DefaultPageSettings.PaperSize = ps;
                                pd.DefaultPageSettings.PaperSize = pkSetting;
                            }
                        }
                        this.prnFontSize = 12;
                        switch (fontSize)
                        {
                            case 2:
                                this.prnFontSize = 10.5f;
                                break;
                            case 3:
                                this.prnFontSize = 8f;
                                break;
                        }
                    }
                    else
                    {
                        // B5
                        foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
                        {
                            if (ps.Kind.Equals(PaperKind.B5))
                            {
                                pkSetting = pd.DefaultPageSettings.PaperSize = ps;
                                pd.DefaultPageSettings.PaperSize = pkSetting;
                            }
                        }
                        this.prnFontSize = 10.5f;
                        switch (fontSize)
                        {
                            case 1:
                                this.prnFontSize = 12;
                                break;
                            case 3:
                                this.prnFontSize = 8f;
                                break;
                        }
                    }
                    pd.DefaultPageSettings.Landscape = false;
                    // FORMAT 2 selects the simple layout; 1 or any other value selects the
                    // standard one.
                    size = v6.intValue(v6._getini(wpath, "FORMAT"));
                    if (size < 1 || size > 2) size = 1;
                    if (size == 1)
                    {
                        pd.PrintPage += new PrintPageEventHandler(prnPageStandard);   // 標準印刷
                    }
                    else
                    {
                        pd.PrintPage += new PrintPageEventHandler(prnPageSimple);     // 簡易印刷
                    }
                    // The running course totals persist between pages, so courseTotalCount,
                    // courseTotalkensuCount and the customer count are cleared before a new job.
                    // The calendar handler does not use them.
                    for (int i = 0; i < dSet.days; i++)
                    {
                        courseTotalCount[i] = 0;
                        courseTotalkensuCount[i] = 0;
                    }
                    courseTotalcKensu = 0;
                }
                // Negative stored margins are raised to 0.
                int tm = v6.intValue(v6._getini(wpath, "TOPMARGIN"));
                if (tm < 0) tm = 0;
                int lm = v6.intValue(v6._getini(wpath, "LEFTMARGIN"));
                if (lm < 0) lm = 0;
                pd.DefaultPageSettings.Margins.Top = tm;
                pd.DefaultPageSettings.Margins.Left = lm;
                pd.PrinterSettings.Copies = (short)(1);
                // The page handlers print rows while pd.PrnLine is below PrnMax, so PrnMax is the
                // number of print rows.
                pd.PrnMax = this.pDataSize;
                pd.PrnKensu = this.kensu;
                pd.PB1 = panelPB;
                pd.BUTTON1 = button9;
                pd.TOTALPAGELABEL = null;
                // Preview hands pd to wndOutputPrnPreview. Direct printing calls pd.Print, hides
                // the overlay, and reports stopped or done depending on pd.Stop.
                if (preview)
                {
                    wndOutputPrnPreview.printerSetting pS = new wndOutputPrnPreview.printerSetting(prnSetting);
                    wndOutputPrnPreview frmPP = new wndOutputPrnPreview(prnWndName, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, pS,
                                            global::telmerel.Properties.Resources.qdeliicon,
                                            global::telmerel.Properties.Resources.Ba,
                                            global::telmerel.Properties.Resources.Bb,
                                            global::telmerel.Properties.Resources.Bc,
                                            global::telmerel.Properties.Resources.info1,
                                            global::telmerel.Properties.Resources.info2,
                                            global::telmerel.Properties.Resources.info3,
                                            global::telmerel.Properties.Resources.info4
                                            );

                    frmPP.ShowDialog();
                }
                else
                {
                    // プリンタセットアップ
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
        /// Given to the export window as its data-set callback; it has nothing to prepare because
        /// the export reads data directly.
        /// </summary>
        private void prnOutPutDataSet()
        {

        }

        /// <summary>
        /// Draws one landscape page per call, starting at pd.PrnLine and advancing it by one per
        /// item line. A page holds 42 lines. It starts with a header of title, date range, time,
        /// page number, course and day headings. Each customer then gets a three-line header and
        /// one line per item, with day cells at x = 32 + 3*day. The page ends when rows run out,
        /// when the next customer block would not fit, or when the course changes; in the last case
        /// the next page starts with that row under the new course heading.
        /// </summary>
        private void prnPageCalender(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // 座標をピクセルに
            g.PageUnit = GraphicsUnit.Pixel;
            float FontSize = 11.5f;

            string fontName = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fontName.Length == 0) fontName = global::_500PRNMODULES._500_Prn.fontGothic;
            Font drawFont = new Font(fontName, FontSize);
            _500_Prn.PRNBASICSETTING prnSetting = pb.prnBasicSettingInitialize(e, g, drawFont);
            e.HasMorePages = false;

            // TopFlug means this page's header is not drawn yet. It is cleared after the header,
            // so the header appears once per page.
            bool TopFlug = true;
            int lineNo = 0;
            const int maxLines = 42;
            nowTksCode = "";
            nowCourseCode = "";
            // Taking the current row's course here means the course test below fires only when a
            // later row on this page differs.
            if (pd.PrnLine < pd.PrnMax)
            {
                nowCourseCode = pData[pd.PrnLine].courseCode;
            }

            while (lineNo < maxLines)
            {
                if (pd.PB1 != null)
                {
                    //プログレスバー
                    try
                    {
                        // Progress is updated only while the cursor is within the bar's Maximum,
                        // since a ProgressBar rejects a larger Value.
                        if (pd.PrnLine <= pd.PB1.Maximum)
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                    }
                    catch (Exception ex1)
                    {
                    }
                }

                // HasMorePages stays true while rows remain; once they run out, the closing rule
                // is drawn and the job ends.
                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    pb.prnL3ge(1, (float)(lineNo + 0.5), 142, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                    e.HasMorePages = false;
                    break;
                }

                // Keep-together test when a new customer starts below the top of a page: the block
                // needs 3 header lines plus one per item. If the block is shorter than maxLines -
                // 6 and would run past maxLines, the page closes here. Example: lineNo 38 and two
                // items give 5 lines, and 43 >= 42, so the customer moves to the next page. Blocks
                // of 36 lines or more are printed across pages.
                if (nowTksCode.Equals(pData[pd.PrnLine].code) == false && lineNo != 0)
                {
                    //改ページ位置を次ページで捕獲する。
                    int pageOutLines = 3;
                    int empty = 0;
                    string saveTksCode = pData[pd.PrnLine].code;
                    while (true)
                    {
                        int ix = pd.PrnLine + empty;
                        if (ix >= pd.PrnMax) break;
                        if (saveTksCode.Equals(pData[ix].code) == false) break;
                        empty++;
                        pageOutLines++;
                    }
                    if (pageOutLines < maxLines - 6)
                    {
                        //改ページを防ぐ
                        if (lineNo + pageOutLines >= maxLines)
                        {
                            pb.prnL3ge(1, (float)(lineNo + 0.5), 142, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                            e.HasMorePages = true;
                            break;
                        }
                    }
                }
                bool changeCourse = false;
                // The row that changes course is not consumed, so the next page begins with it and
                // prints its course in the header.
                if (nowCourseCode.Equals(pData[pd.PrnLine].courseCode) == false)
                {
                    nowCourseCode = pData[pd.PrnLine].courseCode;
                    changeCourse = true;
                }
                if (changeCourse)
                {
                    //改ページ位置を次ページで捕獲する
                    pb.prnL3ge(1, (float)(lineNo + 0.5), 142, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                    // A course change always ends the page, so every course begins on a fresh page
                    // with its own heading.
                    e.HasMorePages = true;
                    break;
                }

                if (TopFlug)
                {
                    // The page counter on pd goes up once per page and is mirrored to
                    // TOTALPAGELABEL when one is set; prnListPrn leaves it null.
                    pd.TotalPageCount++;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null) pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                    }
                    catch (Exception e0)
                    {

                    }
                    pb.prn2ge(57.00f, 0, "配達順路表(" + dSet.startDate + "～" + dSet.days.ToString() + "日分)", g, drawFont, Brushes.Black, prnSetting);
                    pb.prn2ge(62.00f, 1, "(" +
                        v6.rightStr(dSet.startDate , 8) + "～" +
                        v6.rightStr ( v6.dateSpan(dSet.startDate , (dSet.days - 1)),8) + ")", g, drawFont, Brushes.Black, prnSetting);
                    pb.prn2ge(123.00f, 0, v6.timeNow(), g, drawFont, Brushes.Black, prnSetting);
                    pb.prn2ge(131.00f, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, drawFont, Brushes.Black, prnSetting);

                    string cName = "【コース未設定】";
                    if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                    {
                        cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                    }

                    pb.prn2ge(2, 2, cName, g, drawFont, Brushes.Black, prnSetting);
                    lineNo = 4;
                    pb.prnL3ge(1f, (float)(lineNo - 0.5), 142, (float)(lineNo - 0.5), g, drawFont, Pens.Black, prnSetting);
                    pb.prn2ge(2, lineNo, "(コード)", g, drawFont, Brushes.Black, prnSetting);
                    pb.prn2ge(11, lineNo, "得 意 先 名", g, drawFont, Brushes.Black, prnSetting);
                    pb.prn2ge(11, lineNo + 1, "商　品　名", g, drawFont, Brushes.Black, prnSetting);

                    // Each day's weekday is printed above its day number, three units apart per
                    // day.
                    for (int i = 0; i < dSet.days; i++)
                    {
                        pb.prn2ge(32 + i * 3, lineNo, v6.getWeekDayStr(calender[i])
                                        , g, drawFont, Brushes.Black, prnSetting);
                        pb.prn2ge(32 + i * 3, lineNo + 1, calender[i].Substring(8, 2)
                                        , g, drawFont, Brushes.Black, prnSetting);
                    }
                    pb.prn2ge(127, lineNo + 1, "数量", g, drawFont, Brushes.Black, prnSetting);

                    lineNo = lineNo + 2;
                    TopFlug = false;
                }

                if (pData[pd.PrnLine].type != DATATYPE.NONE)
                {
                    // The first item of a customer, or its first item on this page, gets a rule, a
                    // line with code, name, address and tel, and a line of day numbers, taking the
                    // next three lines.
                    if (nowTksCode.Equals(pData[pd.PrnLine].code) == false)
                    {
                        //データ明細ヘッダ行
                        pb.prnL3ge(1f, (float)(lineNo + 0.5), 142, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                        lineNo++;
                        pb.prn2ge(2, lineNo, "(      )", g, drawFont, Brushes.Black, prnSetting);
                        pb.prn2ge(3, lineNo, v6.prnRightStr(pData[pd.PrnLine].code, 5), g, drawFont, Brushes.Black, prnSetting);
                        pb.prn2ge(11, lineNo, v6.prnLeftStr(pData[pd.PrnLine].name, 24), g, drawFont, Brushes.Black, prnSetting);
                        pb.prn2ge(28, lineNo, v6.prnLeftStr(pData[pd.PrnLine].addr, 34), g, drawFont, Brushes.Black, prnSetting);
                        pb.prn2ge(63, lineNo, v6.prnLeftStr(pData[pd.PrnLine].tel, 34), g, drawFont, Brushes.Black, prnSetting);

                        // Day numbers are repeated under each customer header and underlined by
                        // short rules; the first day's rule starts one unit left of its cell, and
                        // later ones two units left.
                        for (int i = 0; i < dSet.days; i++)
                        {
                            pb.prn2ge(32 + i * 3, lineNo + 1, calender[i].Substring(8, 2)
                                        , g, drawFont, Brushes.Black, prnSetting);
                            if (i == 0)
                                pb.prnL3ge(32 + i * 3 - 1, (float)(lineNo + 1.85), 32 + i * 3 + 1, (float)(lineNo + 1.85), g, drawFont, Pens.Black, prnSetting);
                            else
                                pb.prnL3ge(32 + i * 3 - 2, (float)(lineNo + 1.85), 32 + i * 3 + 1, (float)(lineNo + 1.85), g, drawFont, Pens.Black, prnSetting);
                        }

                        lineNo = lineNo + 2;
                        nowTksCode = pData[pd.PrnLine].code;
                    }

                    // The item name is cut to 18, each day cell is right-aligned to width 2, and
                    // the row total is printed at x 125.
                    pb.prn2ge(11, lineNo, v6.prnLeftStr(pData[pd.PrnLine].itemName, 18), g, drawFont, Brushes.Black, prnSetting);
                    for (int i = 0; i < dSet.days; i++)
                    {
                        pb.prn2ge(32 + i * 3, lineNo, v6.prnRightStr(pData[pd.PrnLine].data[i], 2)
                                , g, drawFont, Brushes.Black, prnSetting);
                    }
                    pb.prn2ge(125, lineNo, v6.prnRightStr(pData[pd.PrnLine].total.ToString(), 6), g, drawFont, Brushes.Black, prnSetting);
                }
                lineNo++;
                pd.PrnLine++;
            }
            pb.prnL3ge(1f, (float)(lineNo + 0.5), 142, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
            // A stop request ends the job after this page.
            if (pd.Stop) e.HasMorePages = false;
            drawFont.Dispose();
        }

        /// <summary>
        /// Draws one portrait page per call in the standard layout. It pages like prnPageCalender,
        /// but with day cells at x = 52 + 4*day and a customer header that may add address,
        /// delivery memo and emergency lines. Each course gets a footer with the customer count,
        /// per-day customer counts and per-day quantities. The footer prints on a course change, at
        /// the end of data, or at the page foot when the next row is in another course; otherwise
        /// the page ends with "▽次ページへ続く". A connection is opened per page for the customer number
        /// lookup, and any error sets pd.Stop.
        /// </summary>
        private void prnPageStandard(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // 座標をピクセルに
            g.PageUnit = GraphicsUnit.Pixel;
            float FontSize = this.prnFontSize;

            string fontName = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fontName.Length == 0) fontName = global::_500PRNMODULES._500_Prn.fontGothic;
            Font drawFont = new Font(fontName, FontSize);
            // Customer lines use a bold underlined font 1.2 times the base size, and day values a
            // bold font 1.1 times the base size.
            Font headerFont = new Font(fontName, FontSize * (float)(1.2), FontStyle.Bold | FontStyle.Underline);
            Font valueFont = new Font(fontName, FontSize * (float)(1.1), FontStyle.Bold);
            _500_Prn.PRNBASICSETTING prnSetting = pb.prnBasicSettingInitialize(e, g, drawFont);
            e.HasMorePages = false;

            bool TopFlug = true;
            string wpath = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\DELIVERY";
            int lineNo = 0;
            int size = v6.intValue(v6._getini(wpath, "SIZE"));
            int fsize = v6.intValue(v6._getini(wpath, "FONTSIZE"));
            // The line limit starts at 56, or 65 for A4 with FONTSIZE 2, and is passed to
            // pb.prnGetValueLineMax with the LINEMAX setting. It then loses 3 lines, so the footer
            // written at lineNo+1 and lineNo+2 stays on the page.
            int max_lines = 56;
            if (size == 1 && fsize == 2) max_lines = 65;
            int maxLines = pb.prnGetValueLineMax(v6.floatValue(v6._getini(wpath, "LINEMAX")), max_lines) - 3;
            nowTksCode = "";
            nowCourseCode = "";
            if (pd.PrnLine < pd.PrnMax)
            {
                nowCourseCode = pData[pd.PrnLine].courseCode;
            }


            try
            {
                using (MySqlConnection cn = db.MySql.Connect())
                {
                    bool changeCourse = false;
                    while (lineNo < maxLines)
                    {
                        if (pd.PB1 != null)
                        {
                            //プログレスバー
                            try
                            {
                                if (pd.PrnLine <= pd.PB1.Maximum)
                                {
                                    pd.PB1.Value = pd.PrnLine;
                                }
                            }
                            catch (Exception ex1)
                            {
                            }
                        }

                        // At the end of data the last course's footer is printed. The last
                        // customer's pending day flags are added to courseTotalKensu first, so
                        // that customer is counted; all three per-day totals and the customer
                        // count are then zeroed.
                        if (pd.PrnLine < pd.PrnMax)
                        {
                            e.HasMorePages = true;
                        }
                        else
                        {
                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }

                            pb.prnL3ge(1, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                            e.HasMorePages = false;
                            break;
                        }

                        // Same keep-together rule as the calendar layout: 3 header lines plus one
                        // per item, applied only to blocks shorter than maxLines - 6.
                        if (nowTksCode.Equals(pData[pd.PrnLine].code) == false && lineNo != 0)
                        {
                            //改ページ位置を次ページで捕獲する。
                            int pageOutLines = 3;
                            int empty = 0;
                            string saveTksCode = pData[pd.PrnLine].code;
                            while (true)
                            {
                                int ix = pd.PrnLine + empty;
                                if (ix >= pd.PrnMax) break;
                                if (saveTksCode.Equals(pData[ix].code) == false) break;
                                empty++;
                                pageOutLines++;
                            }
                            if (pageOutLines < maxLines - 6)
                            {
                                //改ページを防ぐ
                                if (lineNo + pageOutLines >= maxLines)
                                {
                                    pb.prnL3ge(1f, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                    e.HasMorePages = true;
                                    break;
                                }
                            }
                        }

                        // コースでページを変更
                        if (nowCourseCode.Equals(pData[pd.PrnLine].courseCode) == false)
                        {
                            // When the next row belongs to another course, the finished course's
                            // footer is printed here and changeCourse ends the page, so each
                            // course starts on a fresh page. The after-loop footer is skipped
                            // because changeCourse is set.
                            pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);

                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            // Footer layout: course name and customer count at the left, the
                            // "(日毎件数)" and "(商品点数)" labels at x 41, then each day's customer count
                            // on the first line and its quantity on the second, right-aligned to
                            // width 3.
                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }

                            nowCourseCode = pData[pd.PrnLine].courseCode;
                            changeCourse = true;
                        }

                        if (changeCourse)
                        {
                            e.HasMorePages = true;
                            break;
                        }

                        // Page header: title, time, page number and course name, the heading
                        // labels, and for each day the weekday and day number between vertical
                        // rules at 51+4*day and 55+4*day. Example: day 2 is labeled at x 61,
                        // between rules at 59 and 63.
                        if (TopFlug)
                        {
                            pd.TotalPageCount++;
                            try
                            {
                                if (pd.TOTALPAGELABEL != null) pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                            }
                            catch (Exception e0)
                            {

                            }

                            pb.prn2ge(0.00f, 0, "配達順路表(" + dSet.startDate + "～" + dSet.days.ToString() + "日分)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(70.00f, 0, v6.timeNow(), g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(78, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, drawFont, Brushes.Black, prnSetting);
                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }
                            pb.prn2ge(2, 2, cName, g, drawFont, Brushes.Black, prnSetting);
                            lineNo = 4;
                            pb.prnL3ge(1, (float)(lineNo - 0.5), 95, (float)(lineNo - 0.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prn2ge(3, lineNo + 1, "順路No-得意先No-得意先名", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(30, lineNo + 1, "商　品　名", g, drawFont, Brushes.Black, prnSetting);

                            for (int i = 0; i < dSet.days; i++)
                            {
                                pb.prn2ge(53 + i * 4, lineNo, v6.getWeekDayStr(calender[i])
                                                , g, drawFont, Brushes.Black, prnSetting);
                                pb.prn2ge(53 + i * 4, lineNo + 1, calender[i].Substring(8, 2)
                                                , g, drawFont, Brushes.Black, prnSetting);
                                pb.prnL3ge(51 + i * 4, (float)(lineNo - 0.5), 51 + i * 4, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                                pb.prnL3ge(55 + i * 4, (float)(lineNo - 0.5), 55 + i * 4, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                            }

                            lineNo = lineNo + 2;
                            TopFlug = false;
                        }

                        if (pData[pd.PrnLine].type != DATATYPE.NONE)
                        {
                            // bDataLine is where this row's block begins, so the vertical day
                            // rules drawn below reach up through the customer header lines.
                            int bDataLine = lineNo;
                            if (nowTksCode.Equals(pData[pd.PrnLine].code) == false)
                            {
                                //データ明細ヘッダ行
                                pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                lineNo++;

                                // memo1 joins the three delivery memos, and memo2 the three
                                // emergency entries with "緊急N:" prefixes, each separated by single
                                // spaces. The address line, memo1 and memo2 each take a line only
                                // when non-empty.
                                string memo1 = "";
                                string memo2 = "";
                                _020_db_Tks.DATA tks = db.Tks.Get(pData[pd.PrnLine].code);
                                if (tks != null)
                                {
                                    if (tks.HaitatsuMemo1.Length > 0)
                                    {
                                        if (memo1.Length > 0) memo1 += " ";
                                        memo1 += tks.HaitatsuMemo1;
                                    }
                                    if (tks.HaitatsuMemo2.Length > 0)
                                    {
                                        if (memo1.Length > 0) memo1 += " ";
                                        memo1 += tks.HaitatsuMemo2;
                                    }
                                    if (tks.HaitatsuMemo3.Length > 0)
                                    {
                                        if (memo1.Length > 0) memo1 += " ";
                                        memo1 += tks.HaitatsuMemo3;
                                    }
                                    if (tks.Emergency1.Length > 0)
                                    {
                                        if (memo2.Length > 0) memo2 += " ";
                                        memo2 += "緊急1:" + tks.Emergency1;
                                    }
                                    if (tks.Emergency2.Length > 0)
                                    {
                                        if (memo2.Length > 0) memo2 += " ";
                                        memo2 += "緊急2:" + tks.Emergency2;
                                    }
                                    if (tks.Emergency3.Length > 0)
                                    {
                                        if (memo2.Length > 0) memo2 += " ";
                                        memo2 += "緊急3:" + tks.Emergency3;
                                    }
                                }

                                // Address and tel share one line, separated by two spaces.
                                string add = pData[pd.PrnLine].addr;
                                if (pData[pd.PrnLine].tel.Length > 0)
                                {
                                    if (add.Length > 0) add += "  ";
                                    add += pData[pd.PrnLine].tel;
                                }
                                if (add.Length > 0)
                                {
                                    pb.prn2ge(2, lineNo, add, g, drawFont, Brushes.Black, prnSetting);
                                    lineNo++;
                                }
                                if (memo1.Length > 0)
                                {
                                    pb.prn2ge(2, lineNo, memo1, g, drawFont, Brushes.Black, prnSetting);
                                    lineNo++;
                                }
                                if (memo2.Length > 0)
                                {
                                    pb.prn2ge(2, lineNo, memo2, g, drawFont, Brushes.Black, prnSetting);
                                    lineNo++;
                                }

                                // The value returned by db.Tks.GetHaitatsuCourseCount in JYUNRO
                                // mode is printed before the code, filling the "順路No" part of the
                                // heading.
                                string wNo = db.Tks.GetHaitatsuCourseCount(pData[pd.PrnLine].code, "", _020_db_Tks.HMODE.JYUNRO,
                                                                            BillDbList, cn);
                                // Full-width spaces become half-width. A name whose v6.lenB is
                                // over 12 is passed through v6.vbStrNarrow, and the whole customer
                                // line is cut to 22 by prnLeftStr.
                                string wName = pData[pd.PrnLine].name.Replace("　", " ");
                                if (v6.lenB(wName) > 12) wName = v6.vbStrNarrow(wName);

                                pb.prn2ge(2, lineNo, v6.prnLeftStr(wNo + "-" + pData[pd.PrnLine].code + " " + wName, 22),
                                          g, headerFont, Brushes.Black, prnSetting);
                                nowTksCode = pData[pd.PrnLine].code;
                                // Starting a new customer folds the previous customer's day flags
                                // into courseTotalKensu and clears them, so each customer adds at
                                // most 1 per day; courseTotalcKensu counts the customer.
                                for (int i = 0; i < dSet.days; i++)
                                {
                                    courseTotalKensu[i] += courseTotalkensuCount[i];
                                    courseTotalkensuCount[i] = 0;
                                }
                                courseTotalcKensu++;
                            }
                            else
                            {
                                // Further items of the same customer are separated by a rule from
                                // the item column to the right edge of the day grid, 56 + 4*days;
                                // with 7 days it ends at 84.
                                pb.prnL3ge(29f, (float)(lineNo + 0.5), 56 + dSet.days * 4, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                lineNo++;
                            }
                            // Item names whose v6.lenB is over 20 go through v6.vbStrNarrow and
                            // are then cut to 20.
                            string iName = pData[pd.PrnLine].itemName;
                            if (v6.lenB(iName) > 20)
                            {
                                iName = v6.vbStrNarrow(iName);
                            }

                            // 商品名
                            pb.prn2ge(30, lineNo, v6.prnLeftStr(iName, 20), g, drawFont, Brushes.Black, prnSetting);
                            for (int i = 0; i < dSet.days; i++)
                            {
                                float px = 0;
                                // Nudges each value left according to its length before
                                // right-aligning it to width 3: one character by 1.5, two by 1.0,
                                // and none for empty values or three or more characters.
                                switch (pData[pd.PrnLine].data[i].Length)
                                {
                                    case 0:
                                        px = 0;
                                        break;
                                    case 1:
                                        px = -1.5f;
                                        break;
                                    case 2:
                                        px = -1.0f;
                                        break;
                                    case 3:
                                        px = 0.0f;
                                        break;
                                }
                                pb.prn2ge(52 + px + i * 4, (float)(lineNo + 0.1), v6.prnRightStr(pData[pd.PrnLine].data[i], 3),
                                          g, valueFont, Brushes.Black, prnSetting);

                                pb.prnL3ge(51 + i * 4, (float)(bDataLine + 0.5), 51 + i * 4, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);
                                pb.prnL3ge(55 + i * 4, (float)(bDataLine + 0.5), 55 + i * 4, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);

                                // Adds the day's quantity to the course total, and sets the
                                // current customer's day flag when the quantity is nonzero.
                                courseTotalCount[i] += v6.doubleValue(pData[pd.PrnLine].data[i]);
                                if (v6.doubleValue(pData[pd.PrnLine].data[i]) != 0)
                                {
                                    courseTotalkensuCount[i] = 1;
                                }
                            }
                        }
                        lineNo++;
                        pd.PrnLine++;
                    }
                    pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);

                    // After a page that ended inside a course: if rows remain and the next row is
                    // in the same course, a continuation note is printed. Otherwise the current
                    // course's footer is printed here, since the next page starts a new course.
                    if (e.HasMorePages && changeCourse == false)
                    {
                        string cWk = nowCourseCode;
                        if (pd.PrnLine < pDataSize)
                        {
                            cWk = pData[pd.PrnLine].courseCode;
                        }

                        if (cWk.Equals(nowCourseCode) == false)
                        {
                            changeCourse = true;
                        }
                        if (changeCourse == false && pd.PrnLine < pDataSize)
                        {
                            pb.prn2ge(2, lineNo + 1, "▽次ページへ続く", g, drawFont, Brushes.Black, prnSetting);
                        }
                        else
                        {
                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }
                            pb.prnL3ge(1, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                        }
                    }

                    cn.Close();
                }
            }
            catch
            {
                // エラーの時は、pd.stop = trueで終了する
                pd.Stop = true;
            }
            // The job ends once every print row is consumed or pd.Stop is set; the catch above
            // sets pd.Stop on any error, so a failed page ends the job.
            if (pd.PrnLine >= pDataSize)
            {
                e.HasMorePages = false;
            }
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }
            // The three fonts are created per page and released here.
            drawFont.Dispose();
            headerFont.Dispose();
            valueFont.Dispose();
        }

        /// <summary>
        /// Simple layout: same paging, keep-together, course-change and footer rules as
        /// prnPageStandard. Each customer gets one header line, with the number right-aligned to 4
        /// and the code to 5, then the name cut to 12 at x 15; there are no address, memo or
        /// emergency lines. Day values use the base font without nudging, and extra vertical rules
        /// at x 1, 28 and 95 box the name and item columns.
        /// </summary>
        private void prnPageSimple(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            // 座標をピクセルに
            g.PageUnit = GraphicsUnit.Pixel;
            float FontSize = this.prnFontSize;

            string fontName = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fontName.Length == 0) fontName = global::_500PRNMODULES._500_Prn.fontGothic;
            Font drawFont = new Font(fontName, FontSize);
            _500_Prn.PRNBASICSETTING prnSetting = pb.prnBasicSettingInitialize(e, g, drawFont);
            e.HasMorePages = false;

            bool TopFlug = true;
            string wpath = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\DELIVERY";
            int lineNo = 0;
            int size = v6.intValue(v6._getini(wpath, "SIZE"));
            int fsize = v6.intValue(v6._getini(wpath, "FONTSIZE"));
            int max_lines = 56;
            if (size == 1 && fsize == 2) max_lines = 65;
            // Same line limit as the standard layout: 56 or 65, adjusted by LINEMAX, less 3 for
            // the footer.
            int maxLines = pb.prnGetValueLineMax(v6.floatValue(v6._getini(wpath, "LINEMAX")), max_lines) - 3;
            nowTksCode = "";
            nowCourseCode = "";
            if (pd.PrnLine < pd.PrnMax)
            {
                nowCourseCode = pData[pd.PrnLine].courseCode;
            }

            try
            {
                using (MySqlConnection cn = db.MySql.Connect())
                {
                    bool changeCourse = false;
                    while (lineNo < maxLines)
                    {
                        if (pd.PB1 != null)
                        {
                            //プログレスバー
                            try
                            {
                                if (pd.PrnLine <= pd.PB1.Maximum)
                                {
                                    pd.PB1.Value = pd.PrnLine;
                                }
                            }
                            catch (Exception ex1)
                            {
                            }
                        }

                        // End-of-data footer for the last course; the last customer's pending day
                        // flags are added before printing, and the totals are zeroed.
                        if (pd.PrnLine < pd.PrnMax)
                        {
                            e.HasMorePages = true;
                        }
                        else
                        {
                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }

                            pb.prnL3ge(1, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                            e.HasMorePages = false;
                            break;
                        }

                        // Keep-together test as in the other layouts: 3 lines plus the item count,
                        // applied only to blocks shorter than maxLines - 6.
                        if (nowTksCode.Equals(pData[pd.PrnLine].code) == false && lineNo != 0)
                        {
                            //改ページ位置を次ページで捕獲する。
                            int pageOutLines = 3;
                            int empty = 0;
                            string saveTksCode = pData[pd.PrnLine].code;
                            while (true)
                            {
                                int ix = pd.PrnLine + empty;
                                if (ix >= pd.PrnMax) break;
                                if (saveTksCode.Equals(pData[ix].code) == false) break;
                                empty++;
                                pageOutLines++;
                            }
                            if (pageOutLines < maxLines - 6)
                            {
                                //改ページを防ぐ
                                if (lineNo + pageOutLines >= maxLines)
                                {
                                    pb.prnL3ge(1f, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                    e.HasMorePages = true;
                                    break;
                                }
                            }
                        }

                        // コースでページを変更
                        if (nowCourseCode.Equals(pData[pd.PrnLine].courseCode) == false)
                        {
                            // Course change: the finished course's footer is printed and the page
                            // ends, so the next course begins on a new page.
                            pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);

                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }

                            nowCourseCode = pData[pd.PrnLine].courseCode;
                            changeCourse = true;
                        }

                        if (changeCourse)
                        {
                            e.HasMorePages = true;
                            break;
                        }

                        if (TopFlug)
                        {
                            pd.TotalPageCount++;
                            try
                            {
                                if (pd.TOTALPAGELABEL != null) pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                            }
                            catch (Exception e0)
                            {

                            }

                            // The header matches the standard layout's, with the time and page
                            // number further right.
                            pb.prn2ge(0.00f, 0, "配達順路表(" + dSet.startDate + "～" + dSet.days.ToString() + "日分)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(76.00f, 0, v6.timeNow(), g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(86, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, drawFont, Brushes.Black, prnSetting);

                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, 2, cName, g, drawFont, Brushes.Black, prnSetting);
                            lineNo = 4;
                            pb.prnL3ge(1, (float)(lineNo - 0.5), 95, (float)(lineNo - 0.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prn2ge(3, lineNo + 1, "順路No-得意先No-得意先名", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(30, lineNo + 1, "商　品　名", g, drawFont, Brushes.Black, prnSetting);

                            for (int i = 0; i < dSet.days; i++)
                            {
                                pb.prn2ge(53 + i * 4, lineNo, v6.getWeekDayStr(calender[i])
                                                , g, drawFont, Brushes.Black, prnSetting);
                                pb.prn2ge(53 + i * 4, lineNo + 1, calender[i].Substring(8, 2)
                                                , g, drawFont, Brushes.Black, prnSetting);
                                pb.prnL3ge(51 + i * 4, (float)(lineNo - 0.5), 51 + i * 4, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                                pb.prnL3ge(55 + i * 4, (float)(lineNo - 0.5), 55 + i * 4, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                            }
                            // Three extra vertical rules at x 1, 28 and 95 close the heading box
                            // around the name and item columns.
                            pb.prnL3ge(1, (float)(lineNo - 0.5), 1, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prnL3ge(28, (float)(lineNo - 0.5), 28, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prnL3ge(95, (float)(lineNo - 0.5), 95, (float)(lineNo + 2.5), g, drawFont, Pens.Black, prnSetting);

                            lineNo = lineNo + 2;
                            TopFlug = false;
                        }

                        if (pData[pd.PrnLine].type != DATATYPE.NONE)
                        {
                            // bDataLine marks the block start, so the box and day rules drawn
                            // after the cells also cover the customer line.
                            int bDataLine = lineNo;
                            if (nowTksCode.Equals(pData[pd.PrnLine].code) == false)
                            {
                                //データ明細ヘッダ行
                                pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                lineNo++;

                                string wNo = db.Tks.GetHaitatsuCourseCount(pData[pd.PrnLine].code, "", _020_db_Tks.HMODE.JYUNRO,
                                                                            BillDbList, cn);
                                // The number is right-aligned in 4 and the code in 5, joined by a
                                // hyphen, followed by the name at x 15.
                                pb.prn2ge(2, lineNo, v6.prnRightStr(wNo, 4) + "-" + v6.prnRightStr(pData[pd.PrnLine].code, 5),
                                          g, drawFont, Brushes.Black, prnSetting);
                                string wName = pData[pd.PrnLine].name.Replace("　", " ");
                                if (v6.lenB(wName) > 12) wName = v6.vbStrNarrow(wName);

                                pb.prn2ge(15, lineNo, v6.prnLeftStr(wName, 12), g, drawFont, Brushes.Black, prnSetting);

                                nowTksCode = pData[pd.PrnLine].code;
                                // Folds the previous customer's day flags into the course counts
                                // before counting this customer.
                                for (int i = 0; i < dSet.days; i++)
                                {
                                    courseTotalKensu[i] += courseTotalkensuCount[i];
                                    courseTotalkensuCount[i] = 0;
                                }
                                courseTotalcKensu++;
                            }
                            else
                            {
                                // Between items of one customer a rule runs from x 28 to a fixed
                                // 79, whatever the number of days.
                                pb.prnL3ge(28f, (float)(lineNo + 0.5), 56 + 23, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                                lineNo++;
                            }
                            string iName = pData[pd.PrnLine].itemName;
                            if (v6.lenB(iName) > 20)
                            {
                                iName = v6.vbStrNarrow(iName);
                            }

                            // 商品名
                            pb.prn2ge(30, lineNo, v6.prnLeftStr(iName, 20), g, drawFont, Brushes.Black, prnSetting);
                            for (int i = 0; i < dSet.days; i++)
                            {
                                // Values are right-aligned to width 3 in the base font with no
                                // length nudge, unlike the standard layout.
                                pb.prn2ge(52 + i * 4, lineNo, v6.prnRightStr(pData[pd.PrnLine].data[i], 3),
                                          g, drawFont, Brushes.Black, prnSetting);
                                pb.prnL3ge(51 + i * 4, (float)(bDataLine + 0.5), 51 + i * 4, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);
                                pb.prnL3ge(55 + i * 4, (float)(bDataLine + 0.5), 55 + i * 4, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);

                                courseTotalCount[i] += v6.doubleValue(pData[pd.PrnLine].data[i]);
                                if (v6.doubleValue(pData[pd.PrnLine].data[i]) != 0)
                                {
                                    courseTotalkensuCount[i] = 1;
                                }
                            }

                            // Vertical rules at x 1, 28 and 95 run from the block start to below
                            // this line, forming the left edge, the name/item divider and the
                            // right edge.
                            pb.prnL3ge(1, (float)(bDataLine + 0.5), 1, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prnL3ge(28, (float)(bDataLine + 0.5), 28, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);
                            pb.prnL3ge(95, (float)(bDataLine + 0.5), 95, (float)(lineNo + 1.5), g, drawFont, Pens.Black, prnSetting);
                        }
                        lineNo++;
                        pd.PrnLine++;
                    }
                    pb.prnL3ge(1f, (float)(lineNo + 0.5), 95, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);

                    // Decides between the continuation note and the footer after a page break, as
                    // in the standard layout.
                    if (e.HasMorePages && changeCourse == false)
                    {
                        string cWk = nowCourseCode;
                        if (pd.PrnLine < pDataSize)
                        {
                            cWk = pData[pd.PrnLine].courseCode;
                        }

                        if (cWk.Equals(nowCourseCode) == false)
                        {
                            changeCourse = true;
                        }
                        if (changeCourse == false && pd.PrnLine < pDataSize)
                        {
                            pb.prn2ge(2, lineNo + 1, "▽次ページへ続く", g, drawFont, Brushes.Black, prnSetting);
                        }
                        else
                        {
                            string cName = "【コース未設定】";
                            if (db.Course[hCourseNo].EnabledCheck(nowCourseCode))
                            {
                                cName = "【" + nowCourseCode + ":" + db.Course[hCourseNo].GetShortName(nowCourseCode) + "】";
                            }

                            pb.prn2ge(2, lineNo + 1, cName + "  " + courseTotalcKensu + "件", g, drawFont, Brushes.Black, prnSetting);
                            courseTotalcKensu = 0;
                            pb.prn2ge(41, lineNo + 1, "(日毎件数)", g, drawFont, Brushes.Black, prnSetting);
                            pb.prn2ge(41, lineNo + 2, "(商品点数)", g, drawFont, Brushes.Black, prnSetting);

                            // 明細最終行
                            for (int i = 0; i < dSet.days; i++)
                            {
                                courseTotalKensu[i] += courseTotalkensuCount[i];
                                pb.prn2ge(52 + i * 4, lineNo + 1, v6.prnRightStr(courseTotalKensu[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalKensu[i] = 0;
                                courseTotalkensuCount[i] = 0;

                                pb.prn2ge(52 + i * 4, lineNo + 2, v6.prnRightStr(courseTotalCount[i].ToString(), 3)
                                    , g, drawFont, Brushes.Black, prnSetting);
                                courseTotalCount[i] = 0;
                            }
                            pb.prnL3ge(1, (float)(lineNo + 0.5), 90, (float)(lineNo + 0.5), g, drawFont, Pens.Black, prnSetting);
                        }
                    }

                    cn.Close();
                }
            }
            catch (Exception e1)
            {
                // エラーの時は、pd.stop = trueで終了する
                pd.Stop = true;
            }
            // Ends the job when rows are exhausted or when a stop or an error has set pd.Stop.
            if (pd.PrnLine >= pDataSize)
            {
                e.HasMorePages = false;
            }
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }
            drawFont.Dispose();
        }

        /* Csv,Excel出力 */
        private void ExcelCsvOutPut(bool excelMode)
        {
            // Hands the export window four callbacks: row count, field count, row filler and the
            // empty data-set step. excelMode is passed through unchanged from functionMenu's
            // choice.
            wndEXCELCSVOut.getDataCount countHandler = new wndEXCELCSVOut.getDataCount(ExcelCsvOutPut_getDataCount);
            wndEXCELCSVOut.getFieldCount fieldHandler = new wndEXCELCSVOut.getFieldCount(ExcelCsvOutPut_getFieldCount);
            wndEXCELCSVOut.getData dataHandler = new wndEXCELCSVOut.getData(ExcelCsvOutPut_getData);
            wndEXCELCSVOut.getDataSet dataSetHandler = new wndEXCELCSVOut.getDataSet(prnOutPutDataSet);
            bool useClosedXML = true;
            // XLFORMAT 2 in the COMMON settings turns useClosedXML off; any other value leaves it
            // on.
            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "XLFORMAT")) == 2) useClosedXML = false;

            wndEXCELCSVOut excelCsVOut = new wndEXCELCSVOut(
                prnWndName, prnWndName, excelMode, dataHandler, countHandler, fieldHandler, dataSetHandler, useClosedXML,
                global::telmerel.Properties.Resources.qdeliicon,
                global::telmerel.Properties.Resources.Ba,
                global::telmerel.Properties.Resources.Bb,
                global::telmerel.Properties.Resources.Bc,
                global::telmerel.Properties.Resources.info1,
                global::telmerel.Properties.Resources.info2,
                global::telmerel.Properties.Resources.info3,
                global::telmerel.Properties.Resources.info4);
            excelCsVOut.ShowDialog();
        }

        /// <summary>
        /// Reports every data row, including spacers, headings and both totals; getData writes them
        /// after its own header row.
        /// </summary>
        private int ExcelCsvOutPut_getDataCount()
        {
            // データ行数
            int dataCount = this.dataSize;
            return dataCount;
        }

        /// <summary>
        /// Every column but the hidden column 0: 5 text fields, one per day, and the total.
        /// Example: 7 days give 13 fields, indices 0 to 12, matching what getData writes.
        /// </summary>
        private int ExcelCsvOutPut_getFieldCount()
        {
            // データフィールド数
            int dataFieldCount = listView1.Columns.Count - 1;
            return dataFieldCount;
        }

        /// <summary>
        /// Fills dataStr with a header row at index 0, then one row per data entry at index i+1.
        /// Item and TOTAL rows export all fields, with the total as text even when it is 0. Heading
        /// rows export only the text fields, and spacers and the TOTALKENSU row export empty cells.
        /// The progress bar is stepped per row with errors ignored, and the loop stops early when
        /// the window's STOP is set.
        /// </summary>
        private bool ExcelCsvOutPut_getData(IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
        {
            bool wError = false;
            ProgressBar pb0 = (ProgressBar)PB1;
            wndEXCELCSVOut getOwner = (wndEXCELCSVOut)owner;
            try
            {

                int nn = 0;
                try
                {
                    pb0.Value = pb0.Value + 1;
                }
                catch (Exception e)
                {
                }
                dataStr[nn, 0] = "得意先コード";
                dataStr[nn, 1] = "得意先名";
                dataStr[nn, 2] = "住所";
                dataStr[nn, 3] = "TEL";
                dataStr[nn, 4] = "商品名";
                int jj = 5;
                for (int k = 0; k < dSet.days; k++)
                {
                    // Day headings use the same day label and weekday text as the list columns.
                    dataStr[nn, jj] = calender[k].Substring(8, 2) + "(" + v6.getWeekDayStr(calender[k]) + ")";
                    jj++;
                }
                dataStr[nn, jj] = "計";
                nn++;
                for (int i = 0; i < dataCount; i++)
                {
                    try
                    {
                        pb0.Value = pb0.Value + 1;
                    }
                    catch (Exception e0)
                    {

                    }
                    if (data[i].type == DATATYPE.STANDARD || data[i].type == DATATYPE.TOTAL)
                    {
                        dataStr[nn, 0] = data[i].code;
                        dataStr[nn, 1] = data[i].name;
                        dataStr[nn, 2] = data[i].addr;
                        dataStr[nn, 3] = data[i].tel;
                        dataStr[nn, 4] = data[i].itemName;
                        jj = 5;
                        for (int k = 0; k < dSet.days; k++)
                        {
                            dataStr[nn, jj] = data[i].data[k];
                            jj++;
                        }
                        dataStr[nn, jj] = data[i].total.ToString();
                    }
                    else if (data[i].type == DATATYPE.SUBTOTAL)
                    {
                        dataStr[nn, 0] = data[i].code;
                        dataStr[nn, 1] = data[i].name;
                        dataStr[nn, 2] = data[i].addr;
                        dataStr[nn, 3] = data[i].tel;
                        dataStr[nn, 4] = "";
                        jj = 5;
                        for (int k = 0; k < dSet.days; k++)
                        {
                            dataStr[nn, jj] = "";
                            jj++;
                        }
                        dataStr[nn, jj] = "";
                    }
                    else
                    {
                        dataStr[nn, 0] = "";
                        dataStr[nn, 1] = "";
                        dataStr[nn, 2] = "";
                        dataStr[nn, 3] = "";
                        dataStr[nn, 4] = "";
                        jj = 5;
                        for (int k = 0; k < dSet.days; k++)
                        {
                            dataStr[nn, jj] = "";
                            jj++;
                        }
                        dataStr[nn, jj] = "";

                    }
                    nn++;
                    // DoEvents lets the export window's stop control run between rows.
                    Application.DoEvents();
                    if (getOwner.STOP) break;
                }
            }
            catch (Exception e1)
            {

            }

            return (wError);
        }

        /// <summary>
        /// Releases the designer components before the base Form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// Designer layout: size buttons 14, 12, 11, 10 and 9 and the bold toggle B across the top
        /// right, the record count beside the title, the list filling the middle, and the F1, F7,
        /// F8 and F9 buttons along the bottom. panel1 holds the busy label, the progress bar and
        /// the stop button, and textBox1 serves as the focus holder.
        /// </summary>
        private void InitializeComponent()
        {
            Label4 = new Label();
            Label2 = new Label();
            Button6 = new Button();
            Button5 = new Button();
            Button4 = new Button();
            Button3 = new Button();
            Button1 = new Button();
            Button7 = new Button();
            Button2 = new Button();
            panel1 = new Panel();
            button9 = new Button();
            panelLbl = new Label();
            panelPB = new ProgressBar();
            button8 = new Button();
            listView1 = new LVSearch();
            button10 = new Button();
            button11 = new Button();
            textBox1 = new TextBox();
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // Label4
            // 
            Label4.AutoSize = true;
            Label4.BackColor = Color.DarkGoldenrod;
            Label4.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Label4.ForeColor = Color.White;
            Label4.Location = new Point(99, 7);
            Label4.Name = "Label4";
            Label4.Size = new Size(61, 16);
            Label4.TabIndex = 89;
            Label4.Text = "0000件";
            Label4.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // Label2
            // 
            Label2.AutoSize = true;
            Label2.BackColor = Color.Transparent;
            Label2.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Label2.ForeColor = Color.DarkGoldenrod;
            Label2.Location = new Point(7, 7);
            Label2.Name = "Label2";
            Label2.Size = new Size(93, 16);
            Label2.TabIndex = 88;
            Label2.Text = "配達順路表";
            // 
            // Button6
            // 
            Button6.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Button6.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button6.Location = new Point(837, 3);
            Button6.Name = "Button6";
            Button6.Size = new Size(37, 20);
            Button6.TabIndex = 93;
            Button6.Text = "9";
            Button6.UseVisualStyleBackColor = true;
            Button6.Click += Button6_Click;
            // 
            // Button5
            // 
            Button5.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Button5.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button5.Location = new Point(796, 3);
            Button5.Name = "Button5";
            Button5.Size = new Size(37, 20);
            Button5.TabIndex = 92;
            Button5.Text = "10";
            Button5.UseVisualStyleBackColor = true;
            Button5.Click += Button5_Click;
            // 
            // Button4
            // 
            Button4.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Button4.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button4.Location = new Point(755, 3);
            Button4.Name = "Button4";
            Button4.Size = new Size(37, 20);
            Button4.TabIndex = 91;
            Button4.Text = "11";
            Button4.UseVisualStyleBackColor = true;
            Button4.Click += Button4_Click;
            // 
            // Button3
            // 
            Button3.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            Button3.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button3.Location = new Point(715, 3);
            Button3.Name = "Button3";
            Button3.Size = new Size(37, 20);
            Button3.TabIndex = 90;
            Button3.Text = "12";
            Button3.UseVisualStyleBackColor = true;
            Button3.Click += Button3_Click;
            // 
            // Button1
            // 
            Button1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button1.Location = new Point(567, 424);
            Button1.Name = "Button1";
            Button1.Size = new Size(133, 25);
            Button1.TabIndex = 97;
            Button1.Text = "F7:得意先台帳";
            Button1.UseVisualStyleBackColor = true;
            Button1.Click += Button1_Click;
            // 
            // Button7
            // 
            Button7.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            Button7.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button7.Location = new Point(10, 424);
            Button7.Name = "Button7";
            Button7.Size = new Size(81, 25);
            Button7.TabIndex = 96;
            Button7.Text = "F1:出力";
            Button7.UseVisualStyleBackColor = true;
            Button7.Click += Button7_Click;
            // 
            // Button2
            // 
            Button2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button2.Location = new Point(781, 424);
            Button2.Name = "Button2";
            Button2.Size = new Size(92, 25);
            Button2.TabIndex = 95;
            Button2.Text = "F9:閉じる";
            Button2.UseVisualStyleBackColor = true;
            Button2.Click += Button2_Click;
            // 
            // panel1
            // 
            panel1.Controls.Add(button9);
            panel1.Controls.Add(panelLbl);
            panel1.Controls.Add(panelPB);
            panel1.Location = new Point(310, 12);
            panel1.Name = "panel1";
            panel1.Size = new Size(219, 155);
            panel1.TabIndex = 324;
            panel1.Resize += panel1_Resize;
            // 
            // button9
            // 
            button9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button9.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button9.Location = new Point(113, 116);
            button9.Name = "button9";
            button9.Size = new Size(92, 25);
            button9.TabIndex = 96;
            button9.Text = "F9:中止";
            button9.UseVisualStyleBackColor = true;
            button9.Click += button9_Click;
            // 
            // panelLbl
            // 
            panelLbl.AutoSize = true;
            panelLbl.BackColor = Color.Transparent;
            panelLbl.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            panelLbl.ForeColor = Color.Gray;
            panelLbl.Location = new Point(20, 34);
            panelLbl.Name = "panelLbl";
            panelLbl.Size = new Size(110, 16);
            panelLbl.TabIndex = 17;
            panelLbl.Text = "取得中・・・";
            // 
            // panelPB
            // 
            panelPB.Location = new Point(23, 68);
            panelPB.Name = "panelPB";
            panelPB.Size = new Size(71, 14);
            panelPB.TabIndex = 0;
            // 
            // button8
            // 
            button8.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            button8.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button8.Location = new Point(700, 424);
            button8.Name = "button8";
            button8.Size = new Size(81, 25);
            button8.TabIndex = 325;
            button8.Text = "F8:戻る";
            button8.UseVisualStyleBackColor = true;
            button8.Click += button8_Click;
            // 
            // listView1
            // 
            listView1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            listView1.Location = new Point(10, 26);
            listView1.Name = "listView1";
            listView1.Size = new Size(864, 393);
            listView1.TabIndex = 94;
            listView1.UseCompatibleStateImageBehavior = false;
            listView1.VirtualSelectedItems = null;
            listView1.TopIndexChanged += listView1_TopIndexChanged;
            listView1.ColumnWidthChanged += listView1_ColumnWidthChanged;
            listView1.RetrieveVirtualItem += listView1_RetrieveVirtualItem;
            listView1.Click += listView1_Click;
            listView1.DoubleClick += listView1_DoubleClick;
            // 
            // button10
            // 
            button10.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button10.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button10.Location = new Point(675, 3);
            button10.Name = "button10";
            button10.Size = new Size(37, 20);
            button10.TabIndex = 326;
            button10.Text = "14";
            button10.UseVisualStyleBackColor = true;
            button10.Click += button10_Click;
            // 
            // button11
            // 
            button11.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            button11.Font = new Font("MS UI Gothic", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button11.Location = new Point(635, 3);
            button11.Name = "button11";
            button11.Size = new Size(37, 20);
            button11.TabIndex = 327;
            button11.Text = "B";
            button11.UseVisualStyleBackColor = true;
            button11.Click += button11_Click;
            // 
            // textBox1
            // 
            textBox1.BorderStyle = BorderStyle.FixedSingle;
            textBox1.Location = new Point(34, 48);
            textBox1.Name = "textBox1";
            textBox1.Size = new Size(100, 19);
            textBox1.TabIndex = 328;
            // 
            // wndMonitorDeliveryView
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(884, 454);
            Controls.Add(panel1);
            Controls.Add(Button7);
            Controls.Add(listView1);
            Controls.Add(Button6);
            Controls.Add(Button5);
            Controls.Add(Button4);
            Controls.Add(Button3);
            Controls.Add(Label4);
            Controls.Add(Label2);
            Controls.Add(button11);
            Controls.Add(button10);
            Controls.Add(textBox1);
            Controls.Add(Button1);
            Controls.Add(Button2);
            Controls.Add(button8);
            MinimumSize = new Size(900, 492);
            Name = "wndMonitorDeliveryView";
            StartPosition = FormStartPosition.Manual;
            Text = "wndPaymentMonitorView";
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        internal Label Label4;
        internal Label Label2;
        internal Button Button6;
        internal Button Button5;
        internal Button Button4;
        internal Button Button3;
        /// <summary>
        /// LVSearch supplies countPerPage, TopIndexChanged and VirtualSelectedItems, which this
        /// form uses.
        /// </summary>
        private LVSearch listView1;
        internal Button Button1;
        internal Button Button7;
        internal Button Button2;
        internal Panel panel1;
        internal Button button9;
        internal Label panelLbl;
        internal ProgressBar panelPB;
        internal Button button8;
        internal Button button10;
        internal Button button11;
        /// <summary>
        /// Focus target after list clicks and selection moves.
        /// </summary>
        private TextBox textBox1;
    }
}

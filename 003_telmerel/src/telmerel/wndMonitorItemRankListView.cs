/*
 * Shows a ranked list of products by sales for a set of customers over a date range, taken from
 * the conditions object passed in. The constructor restores window size, font and column widths
 * from saved settings and shows a busy panel; when the form is first shown, dbOpen asks
 * calc.takuhaiCalender for each customer code, merges the rows per item code into the data array,
 * sorts them, numbers the ranks and appends a total row. listView1 runs in virtual mode and builds
 * each visible row from data on request. The same data array feeds A4 printing through prnPage and
 * the Excel/CSV export callbacks, and F7 opens a per-item sales list for the selected row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class wndMonitorItemRankListView : System.Windows.Forms.Form
    {
        _500PRNMODULES._500_Prn pb = new _500PRNMODULES._500_Prn();

        //フォーム操作定数(INI上の一時的なもの・終了時に保存されます)
        private const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDMONITORITEMRANKLIST\\VIEW";
        	/// <summary>
        	/// Only keeps the arguments and prepares the window; no data is read here, because
        	/// loading starts from the Shown event. Any exception during setup is swallowed, so the
        	/// form still opens with whatever settings were applied before it.
        	/// </summary>
        	public wndMonitorItemRankListView(
            int _hCourseNo,
            _008_Calc.MONITORITEMRANKLISTCONDITIONS _dSet,
            _020_db _db
        )
    	{
    		InitializeComponent();

            // These helpers are copied out of the shared _020_db object, so every query and
            // utility call in this form goes through the instance the caller passed in.
            db = _db;
            md = _db.Md;
            calc = _db.Calc;
            func = _db.Fn;
            pat = _db.Pattern;
            v6 = _db.v6;

            // hCourseNo picks which db.Course entry gives the course short names in the heading.
            // dSet carries the search conditions that dbOpen, the heading and the F7 drill-down
            // all read.
            hCourseNo = _hCourseNo;
            dSet = _dSet;

            try
            {
                //カーソルを砂時計にする
                Cursor = Cursors.WaitCursor;

                Text = wndName;

                //アイコン
                this.Icon = global::telmerel.Properties.Resources.qdeliicon;

                this.Text = wndName;
                //★ フォーム初期配置
                //ウィンドウ位置の復元
                int tp;
                int lf;
                int ht;
                int wt;
                // Reads the same four keys that setSizeAndPosition writes with _putini; intValue
                // turns each value into a number.
                tp = v6.intValue(v6._getini(H_RegKey, "TOP"));
                lf = v6.intValue(v6._getini(H_RegKey, "LEFT"));
                ht = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
                wt = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
                // All four being zero is read as "nothing stored yet". The window then gets 80% of
                // the primary screen and is centred: on a 1920x1080 screen ht=864, wt=1536,
                // tp=(1080-864)/2=108 and lf=(1920-1536)/2=192.
                if (tp == 0 && lf == 0 && ht == 0 && wt == 0)
                {
                    System.Drawing.Rectangle r;
                    r = System.Windows.Forms.Screen.PrimaryScreen.Bounds;
                    ht = (int)Math.Floor(r.Height * 0.8d);
                    wt = (int)Math.Floor(r.Width * 0.8d);
                    tp = (int)((r.Height - ht) / 2F);
                    lf = (int)((r.Width - wt) / 2F);
                }

                this.Top = tp;
                this.Left = lf;
                this.Height = ht;
                this.Width = wt;
                v6.windowChkCenter(this);
                v6.windowButtonInitialize(this);
                v6.windowSetTabs(this);

                // When another open form has the same Name, this window is moved 20 pixels right
                // and down from it so the two don't sit exactly on top of each other. If several
                // match, the last one in OpenForms decides the position.
                foreach (System.Windows.Forms.Form vs in System.Windows.Forms.Application.OpenForms)
                {
                    if (vs.Handle != Handle && vs.Name.Equals(Name))
                    {
                        Location = new System.Drawing.Point(vs.Left + 20, vs.Top + 20);
                    }
                }


                //★ フォームイベント定義 
                this.Shown += new System.EventHandler(this.FormShown);
                // Closing, resizing and key handling are wired in code here, while the button and
                // list view events are wired in InitializeComponent.
                this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WndClosing);
                this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormKeyDown);
                this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.FormKeyPress);
                this.ResizeEnd += new System.EventHandler(this.FormResizeEnd);
                this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.FormMouseWheel);
                // KeyPreview lets FormKeyDown see arrow, page and function keys before the focused
                // control does, which the navigation and F-key shortcuts depend on.
                KeyPreview = true;
                // panel1 covers the whole client area and later serves as the loading and printing
                // overlay; it stays hidden until the layout below is finished.
                panel1.Dock = System.Windows.Forms.DockStyle.Fill;
                panel1.Visible = false;




                this.DoubleBuffered = true;

                //★ コントロール初期配置
                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = true;
                listView1.GridLines = true;
                listView1.Sorting = SortOrder.None;
                listView1.View = System.Windows.Forms.View.Details;
                listView1.MultiSelect = false;

                // A stored font size below 8, including a missing value that comes back as 0,
                // falls back to 12.
                fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
                if (fontSize < 8) fontSize = 12;

                // FONTBOLD is stored inverted: the form is bold by default and only a stored 1
                // turns bold off. setSizeAndPosition writes "0" for bold and "1" for regular to
                // match.
                fontBold = true;
                if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1) fontBold = false;

                fontset();

                // Virtual mode stays off while columns are added; dbOpen switches it on once data
                // is ready.
                listView1.VirtualMode = false;
                // Column 0 has width 0, so it stays invisible; the rows in
                // listView1_RetrieveVirtualItem and the CLnn keys both count it as a column.
                listView1.Columns.Add("", 0, System.Windows.Forms.HorizontalAlignment.Left);
                // lvWidth(n) reads key CLnn, and listView1_ColumnWidthChanged saves column index i
                // under CL(i+1), so the rank column at index 1 keeps its width under CL02.
                listView1.Columns.Add("順位", lvWidth(2), System.Windows.Forms.HorizontalAlignment.Right);
                listView1.Columns.Add("商品CD", lvWidth(3), System.Windows.Forms.HorizontalAlignment.Right);
                listView1.Columns.Add("商品名", lvWidth(4), System.Windows.Forms.HorizontalAlignment.Left);

                string tanni;
                // The default unit name heads the quantity column; an empty result falls back to
                // 本. The print header and the export header use the same fallback.
                tanni = db.Unit.GetDefault();
                if (tanni.Length == 0) tanni = "本";

                listView1.Columns.Add(tanni + "数", lvWidth(5), System.Windows.Forms.HorizontalAlignment.Right);
                listView1.Columns.Add("売上金額", lvWidth(6), System.Windows.Forms.HorizontalAlignment.Right);
                // SelectedIndices is a live view of the list view's selection, so this one
                // reference keeps showing the current selection everywhere it is read later.
                listViewItemSelection = listView1.SelectedIndices;
                listView1.Visible = true;

                // wndResize places the progress bar and label inside panel1, so it must run after
                // panel1 has been docked to fill the form.
                wndResize();

                //見出し
                Label2.Text = wndName;
                this.Text = wndName;
                // The busy overlay is made visible already here, so the window opens in the
                // loading state and WndClosing treats it as busy until dbOpen hides panel1.
                Label4.Text = "0件";
                panelPB.Visible = false;

                panel1.Dock = System.Windows.Forms.DockStyle.Fill;
                panelLbl.Text = "取得中・・・";
                panel1.Visible = true;

                this.Text = wndName;
                Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
            }

        }
        //フォーム イベント

        private void FormShown(object sender, EventArgs e)
        {

            // Loading runs in Shown, after the window has been drawn, so the progress bar and the
            // stop button can update while dbOpen works.
            dbOpen();
        }

        /// <summary>
        /// While panel1 is visible (loading or printing), closing is cancelled and functionMenu(9)
        /// asks the user whether to set stopFlag instead. Size and position are saved in both
        /// cases.
        /// </summary>
        private void WndClosing(object sender, FormClosingEventArgs e)
        {
            if (panel1.Visible)
            {

                e.Cancel = true;



                functionMenu(9);

            }

            //位置保存

            setSizeAndPosition();



        }

        private void FormResizeEnd(object sender, EventArgs e)
        {
            wndResize();

            setSizeAndPosition();

        }

        /// <summary>
        /// Position and size are saved only in the Normal window state, so a maximized or minimized
        /// window does not overwrite the stored bounds. Font size and bold are saved in every
        /// state.
        /// </summary>
        private void setSizeAndPosition()
        {
            if (WindowState == System.Windows.Forms.FormWindowState.Normal)
            {
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "TOP", this.Top.ToString());
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "LEFT", this.Left.ToString());
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "HEIGHT", this.Height.ToString());
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "WIDTH", this.Width.ToString());
            }
            v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "FONTSIZE", this.fontSize.ToString());
            if (this.fontBold)
            {
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "FONTBOLD", "0");
            }
            else
            {
                v6._putini(telmerel.wndMonitorItemRankListView.H_RegKey, "FONTBOLD", "1");
            }
        }



        /// <summary>
        /// Arrow, page and wheel moves all change only listView1's selection and scroll it into
        /// view; Enter and F7 both open the detail list for the selected row.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            System.Windows.Forms.Keys KeyCode = e.KeyCode;
            switch (KeyCode)
            {
                case System.Windows.Forms.Keys.Escape:

                    break;
                case System.Windows.Forms.Keys.Enter:

                    functionMenu(7);

                    break;
                // Up moves the selection one row up and stays on row 0 at the top. Nothing happens
                // without a selection or with fewer than two rows.
                case System.Windows.Forms.Keys.Up:

                    //明細指示が一つ以上ある時 ***********************************
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int iX;
                        iX = listViewItemSelection[0] - 1;
                        if (iX < 0)
                        {
                            iX = 0;
                        }
                        listView1.Items[iX].Selected = true;
                        listView1.EnsureVisible(iX);
                    }
                    //************************************************

                    textBox1.Focus();

                    break;
                // Down moves one row down and stays on the last row at the bottom; for example,
                // with 10 rows and row 9 selected it stays at 9.
                case System.Windows.Forms.Keys.Down:

                    //明細指示が一つ以上ある時 ***********************************
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int iX;
                        iX = listViewItemSelection[0] + 1;
                        if (iX >= listView1.Items.Count)
                        {
                            iX = listView1.Items.Count - 1;
                        }
                        listView1.Items[iX].Selected = true;
                        listView1.EnsureVisible(iX);
                    }
                    //************************************************

                    textBox1.Focus();

                    break;
                // PageUp first jumps to the top visible row when the selection is below it, and
                // only moves a full page up when the selection already is the top row. With
                // top=20, ipp=10: selection 25 goes to 20; selection 20 goes to 10; selection 5
                // goes to 0 after clamping.
                case System.Windows.Forms.Keys.PageUp:

                    //明細指示が一つ以上ある時 ***********************************
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {

                        int ipp;
                        ipp = listView1.countPerPage();
                        int i1;
                        int i2;
                        i1 = listViewItemSelection[0] - listView1.TopItem.Index;
                        i2 = listViewItemSelection[0] - ipp;
                        if (i1 > 0)
                        {
                            i2 = listView1.TopItem.Index;
                        }
                        if (i2 < 0)
                        {
                            i2 = 0;
                        }

                        listView1.Items[i2].Selected = true;
                        listView1.EnsureVisible(i2);
                    }
                    //************************************************

                    textBox1.Focus();

                    break;
                // PageDown goes to the last row of the next page when the selection is on the
                // current page (i1 < ipp), otherwise one page below it. With top=20, ipp=10 and
                // selection 25, i2 = 20+10+10-1 = 39; the result is clamped to the last row.
                case System.Windows.Forms.Keys.PageDown:

                    //明細指示が一つ以上ある時 ***********************************
                    if (listViewItemSelection.Count > 0 && listView1.Items.Count > 1)
                    {
                        int ipp;
                        ipp = listView1.countPerPage();
                        int i1;
                        int i2;
                        i1 = listViewItemSelection[0] - listView1.TopItem.Index;
                        i2 = listViewItemSelection[0] + ipp;
                        if (i1 < ipp)
                        {
                            i2 = listView1.TopItem.Index + ipp + ipp - 1;
                        }

                        if (i2 >= listView1.Items.Count)
                        {
                            i2 = listView1.Items.Count - 1;
                        }

                        listView1.Items[i2].Selected = true;
                        listView1.EnsureVisible(i2);
                    }
                    //************************************************

                    textBox1.Focus();

                    break;
                case System.Windows.Forms.Keys.F1:
                    functionMenu(1);
                    break;
                case System.Windows.Forms.Keys.F2:
                    functionMenu(2);
                    break;
                case System.Windows.Forms.Keys.F3:
                    functionMenu(3);
                    break;
                case System.Windows.Forms.Keys.F4:
                    functionMenu(4);
                    break;
                case System.Windows.Forms.Keys.F5:
                    functionMenu(5);
                    break;
                case System.Windows.Forms.Keys.F6:
                    functionMenu(6);
                    break;
                case System.Windows.Forms.Keys.F7:
                    functionMenu(7);
                    break;
                case System.Windows.Forms.Keys.F8:
                    functionMenu(8);
                    break;
                // Ctrl+F9 re-centres the window; F9 alone closes the form or, while loading, asks
                // whether to stop.
                case System.Windows.Forms.Keys.F9:

                    if ((System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control)
                    {
                        v6.windowSetCenter(this);
                        break;
                    }

                    functionMenu(9);
                    break;
                case System.Windows.Forms.Keys.Home:
                    break;
                case System.Windows.Forms.Keys.End:
                    break;
                case System.Windows.Forms.Keys.Left:
                    break;
                case System.Windows.Forms.Keys.Right:
                    break;
            }
        }

        /// <summary>
        /// Marking Enter (13), Esc (27) and Tab (9) as handled stops these characters from being
        /// passed on as text input to the focused control.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == 13)
            {
                e.Handled = true;
            }
            if (e.KeyChar == 27)
            {
                e.Handled = true;
            }

            if (e.KeyChar == 9)
            {
                e.Handled = true;
            }
        }


        /// <summary>
        /// Each wheel notch moves the selection one row: an upward notch with Delta=120 and
        /// MouseWheelScrollDelta=120 gives i2 = selected-1. The target is clamped to the list. Any
        /// exception, such as having no selection to read index 0 from, is swallowed.
        /// </summary>
        private void FormMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (listView1.Items.Count > 1)
                {
                    //表示件数
                    int ipp;
                    ipp = listView1.countPerPage();
                    //移動先
                    int i2;
                    i2 = listViewItemSelection[0] - (e.Delta / SystemInformation.MouseWheelScrollDelta);
                    if (i2 < 0)
                    {
                        i2 = 0;
                    }
                    else if (i2 >= listView1.Items.Count)
                    {
                        i2 = listView1.Items.Count - 1;
                    }

                    listView1.Items[i2].Selected = true;
                    listView1.EnsureVisible(i2);
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Button6, Button5, Button4, Button3 and button10 set the list font to 9, 10, 11, 12 and
        /// 14 points; the chosen size is saved on the next resize or close.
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

        private void button10_Click(System.Object sender, System.EventArgs e)
        {

            fontSize = 14;
            fontset();
        }

        /// <summary>
        /// Toggles bold and applies it at once; the saved FONTBOLD value follows this flag the next
        /// time setSizeAndPosition runs.
        /// </summary>
        private void button11_Click(System.Object sender, System.EventArgs e)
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
        /// Only listView1's font changes; labels and buttons keep the fonts set in
        /// InitializeComponent.
        /// </summary>
        private void fontset()
        {

            if (fontBold)
            {
                listView1.Font = new System.Drawing.Font("MS UI Gothic", fontSize, System.Drawing.FontStyle.Bold);
            }
            else
            {
                listView1.Font = new System.Drawing.Font("MS UI Gothic", fontSize, System.Drawing.FontStyle.Regular);
            }

        }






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

        private void button8_Click(object sender, EventArgs e)
        {
            functionMenu(8);
        }

        /// <summary>
        /// One dispatcher for buttons and keys: 1 output menu, 7 detail list, 8 a new rank-list
        /// form, 9 stop or close. Any other index does nothing.
        /// </summary>
        private void functionMenu(int index)
        {
            switch (index)
            {
                case 1:

                    int ret = -1;
                    // The output selection dialog returns a code in result only when it ends with
                    // OK: 1 prints, 2 previews, 3 exports with excelMode false, 4 with excelMode
                    // true. Any other outcome leaves ret at -1 and nothing runs.
                    telmerel.wndOutputPrnSel pForm = new telmerel.wndOutputPrnSel(this.Left, this.Top, this.Width, this.Height, this.prnWndName, this.prnWndColor, prnSetting, db);
                    DialogResult result = pForm.ShowDialog();
                    if (result == System.Windows.Forms.DialogResult.OK)
                    {
                        ret = pForm.result;
                    }

                    switch (ret)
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
                    }

                    textBox1.Focus();

                    break;

                case 7:

                    // The selected index points straight into data because the virtual list shows
                    // data[0..dataSize-1] in order. The total row has an empty itemCode, so
                    // choosing it returns here without opening anything.
                    if (listViewItemSelection.Count <= 0) return;
                    string itemCode = data[listViewItemSelection[0]].itemCode;
                    if (itemCode.Length <= 0) return;




                    _008_Calc M3 = calc;


                    _008_Calc.MONITORITEMSALELISTCONDITIONS m3dSet;
                    // The detail conditions start from the calc defaults for today's date; dates,
                    // days, course range and customer codes are then copied from this form's
                    // conditions.
                    m3dSet = M3.monitorItemSaleList_conditions(v6.timeToDay());
                    m3dSet.startDate = dSet.startDate;
                    m3dSet.endDate = dSet.endDate;
                    m3dSet.days = dSet.days;
                    m3dSet.course1 = dSet.course1;
                    m3dSet.course2 = dSet.course2;
                    // Maker and item class are cleared, and item1 and item2 are both set to the
                    // selected code, so the detail list covers just that one product.
                    m3dSet.maker = "";
                    m3dSet.itemClass = "";
                    m3dSet.item1 = itemCode;
                    m3dSet.item2 = itemCode;
                    m3dSet.meisai = 1;
                    m3dSet.tksCodeSize = 0;
                    // tksCodeSize starts at 0 and grows once per copied code, so after the loop it
                    // equals dSet.tksCodeSize and both arrays hold the same codes in the same
                    // order.
                    m3dSet.tksCode = new string[dSet.tksCodeSize];

                    for (int i = 0; i < dSet.tksCodeSize; i++)
                    {
                        m3dSet.tksCode[m3dSet.tksCodeSize] = dSet.tksCode[i];
                        m3dSet.tksCodeSize++;
                    }

                    telmerel.wndMonitorItemSaleListView f1;
                    // The detail form is modeless, so several can be open next to this list.
                    f1 = new wndMonitorItemSaleListView(hCourseNo, m3dSet, db);
                    f1.Show();
                    break;

                case 8:

                    telmerel.wndMonitorItemRankList results;
                    // A new wndMonitorItemRankList is shown modeless with the same hCourseNo and
                    // conditions; this view stays open.
                    results = new telmerel.wndMonitorItemRankList(hCourseNo, dSet, db);
                    results.Show();
                    break;

                case 9:

                    // While loading, a confirmed answer only sets stopFlag; dbOpen checks it after
                    // each customer code and then shows what it has gathered so far.
                    if (panel1.Visible)
                    {
                        if (v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK)
                        {
                            stopFlag = true;
                        }
                    }
                    else
                    {
                        // When idle, F9 closes the form with DialogResult Cancel.
                        this.DialogResult = DialogResult.Cancel;
                        Close();
                    }

                    break;
            }

        }


        private _005_Functions func;
        /// <summary>
        /// Fills data with one row per product and the total row. The flow is: load shared lists
        /// once, then for each customer code compute its calendar rows, filter them, add into
        /// per-item totals, and afterwards sort, rank, total and hand the count to the list view.
        /// </summary>
        private void dbOpen()
        {
            //DB接続
            //データりセットオープン

            stopFlag = false;
            // dataSize is reset but data is not cleared; earlier slots are overwritten as new
            // items are added.
            dataSize = 0;
            

            panelLbl.Text = "取得中・・・";
            panel1.Visible = true;
            panelPB.Visible = false;

            dataSize = 0;
            _012_Point.POINTCONDITIONS d3POINTConditions;

            // The point conditions are read once and passed to every takuhaiCalender call.
            d3POINTConditions = db.Point.getConditions();

            try
            {

                using (MySqlConnection cn = db.MySql.Connect())
                {
                    int i3;
                    i3 = dSet.startDate.Length;
                    i3 = dSet.endDate.Length;

                    int gCount = 0;
                    try
                    {
                        // The progress bar counts customer codes, so its Maximum is
                        // dSet.tksCodeSize. DoEvents repaints the overlay before the long loop
                        // starts.
                        panelPB.Minimum = 0;
                        panelPB.Maximum = dSet.tksCodeSize;
                        panelPB.Value = gCount;
                        panelPB.Visible = true;
                        this.Refresh();
                        System.Windows.Forms.Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                    }






                    // The contract list and the sale sublist are read once on the open connection
                    // and shared across all customer calls instead of being reloaded per customer.
                    List<telmerel._008_Calc.DBCONTRACT> L_CONTRACT = calc.ContractDbList(cn);
                    List<telmerel._020_db_Sale.DATASUB> L_SALESUB = db.Sale.GetSubList(cn);


                    for (int j = 0; j < dSet.tksCodeSize; j++)
                    {
                        string tksCode = dSet.tksCode[j];
                        // gCount is the 1-based number of the customer being handled; the check
                        // keeps Value from going past Maximum.
                        gCount++;
                        if (gCount <= panelPB.Maximum)
                        {
                            panelPB.Value = gCount;
                        }


                        //取引先の商品の日毎の売上・指示作成
                        _008_Calc.K_KEIYAKUTEMPTYPE[,] tempK;
                        // The scratch buffers are allocated fresh for each customer, and
                        // takuhaiCalender fills them through ref parameters. Its return value is
                        // the number of valid cData entries.
                        tempK = new _008_Calc.K_KEIYAKUTEMPTYPE[2, 10000];
                        int[] tempKSize;
                        tempKSize = new int[2];

                        _008_Calc.K_KEIYAKUSDATATYPE[] cData;
                        cData = new _008_Calc.K_KEIYAKUSDATATYPE[10000];

                        int cDataSize;
                        cDataSize = calc.takuhaiCalender(tksCode, dSet.startDate, dSet.endDate, false, ref tempK, ref tempKSize, ref cData, d3POINTConditions, L_CONTRACT, L_SALESUB, null, cn);

                        for (int i = 0; i < cDataSize; i++)
                        {

                            decimal t;
                            // Rows whose totalCount is zero are skipped, so items that were not
                            // sold in the range never appear.
                            t = cData[i].totalCount();
                            if (t != 0M)
                            {
                                string itemCode;
                                itemCode = cData[i].itemCode;

                                bool match;
                                match = true;

                                // An empty maker or item class condition means no filter. When
                                // set, the item's maker or class must be exactly equal to it.
                                if (dSet.maker.Length > 0)
                                {
                                    string s1;
                                    s1 = db.Item.GetMaker(itemCode);
                                    if (dSet.maker.Equals(s1) == false) match = false;
                                }
                                if (dSet.itemClass.Length > 0)
                                {
                                    //商品分類は両方指定あっても一個までのはず・・
                                    string s1;
                                    s1 = db.Item.GetItemClass(itemCode);
                                    if (dSet.itemClass.Equals(s1) == false) match = false;
                                }
                                // The item code range is compared as numbers through intValue, not
                                // as text. With item1="100" and item2="200", code "150" passes and
                                // "99" fails. An empty bound leaves that side open.
                                if (dSet.item1.Length > 0 && v6.intValue(dSet.item1) > v6.intValue(itemCode))
                                {
                                    match = false;
                                }
                                if (dSet.item2.Length > 0 && v6.intValue(dSet.item2) < v6.intValue(itemCode))
                                {
                                    match = false;
                                }

                                if (match)
                                {
                                    //新しいデータ
                                    int p1;
                                    // p1 stays -1 if the code is not in data yet. The search is
                                    // linear over the items found so far, so the same product
                                    // bought by several customers ends up in one row.
                                    p1 = -1;
                                    //中身
                                    for (int k = 0; k < dataSize; k++)
                                    {
                                        if (itemCode.Equals(data[k].itemCode))
                                        {
                                            p1 = k;
                                            break;
                                        }
                                    }

                                    //配列に編集
                                    if (p1 == -1)
                                    {


                                        // A new item starts with zero quantity and amount and
                                        // takes the next free slot; the totals are then added
                                        // below just as for an existing item.
                                        data[dataSize].rank = 0;
                                        data[dataSize].itemCode = itemCode;
                                        data[dataSize].itemName = cData[i].itemName;
                                        data[dataSize].suryo = 0M;
                                        data[dataSize].uri = 0M;
                                        data[dataSize].sortIndex = "";

                                        p1 = dataSize;
                                        dataSize++;
                                    }

                                    // suryo adds up totalCount and uri adds up kingaku over every
                                    // calendar row of this item for all customers.
                                    data[p1].suryo += t;
                                    //中身

                                    data[p1].uri += cData[i].kingaku();
                                    // The sort key is rebuilt after every addition so it always
                                    // matches the current totals. Sort 2 ranks by quantity, sort 3
                                    // by amount, and any other value orders by item code.
                                    switch (dSet.sort)
                                    {
                                        case 2:

                                            // Subtracting from 99999999 turns ascending text order
                                            // into descending totals: quantity 30 gives 99999969
                                            // and quantity 5 gives 99999994, so 30 sorts first and
                                            // gets rank 1.
                                            data[p1].sortIndex = (99999999M - data[p1].suryo).ToString(v6.INDEXKETA());
                                            break;

                                        case 3:

                                            data[p1].sortIndex = (99999999M - data[p1].uri).ToString(v6.INDEXKETA());
                                            break;

                                        default:

                                            data[p1].sortIndex = v6.getINDEXKETA(itemCode);
                                            break;
                                    }
                                }
                            }
                        }

                        // DoEvents after each customer lets the F9 stop button and the close
                        // request run; when stopFlag is set, the remaining customers are skipped.
                        System.Windows.Forms.Application.DoEvents();
                        if (stopFlag) break;
                    }


                    cn.Close();
                }
            }
            catch (Exception ex)
            {
                // A failure only shows the message; the code below still sorts and shows whatever
                // rows were gathered before it.
                v6.sxMsgBox(ex.Message, 4, wndName);
            }





            // With 0 or 1 rows there is nothing to sort. dbSort works on indexes 0..dataSize-1, so
            // the total row added later is not part of the sort.
            if (dataSize > 1)
            {
                dbSort(0, dataSize - 1);
            }


            // kensu keeps the product count shown as "n 件" and passed to printing, while dataSize
            // below grows by one for the total row.
            kensu = dataSize;
            if (dataSize > 0)
            {
                Decimal dSuryo;
                dSuryo = 0M;
                Decimal dUri;
                dUri = 0M;


                // Ranks follow sorted position, so equal totals still get different ranks. The
                // same pass adds up the grand totals for quantity and amount.
                for (int i = dataSize - 1; i >= 0; i--)
                {
                    data[i].rank = i + 1;
                    dSuryo += data[i].suryo;
                    dUri += data[i].uri;
                }


                //合計行
                data[dataSize].lineType = LineType.SUBTOTAL;
                // The total row goes into the slot right after the last product, so it always
                // comes last in the list, the printout and the export. Its empty itemCode makes F7
                // ignore it.
                data[dataSize].itemCode = "";
                data[dataSize].itemName = "** 合計 **";
                data[dataSize].suryo = dSuryo;
                data[dataSize].uri = dUri;
                data[dataSize].sortIndex = "";

                dataSize += 1;
                //*******************************
            }




            panelPB.Visible = false;
            this.Refresh();
            System.Windows.Forms.Application.DoEvents();

            // The list is switched to virtual mode with one row per data entry, total row
            // included; listView1_RetrieveVirtualItem then builds each visible row on demand.
            listView1.Items.Clear();

            listView1.VirtualMode = true;
            listView1.VirtualListSize = dataSize;

            try
            {
                // The first row is selected so that keyboard navigation, which needs an existing
                // selection, works at once.
                listViewItemSelection.Clear();
                if (listView1.Items.Count > 0)
                {
                    listView1.Items[0].Selected = true;
                }
            }
            catch (Exception ex)
            {
            }

            //見出し
            string midashi = wndName;

            // Substring(2, 8) takes characters 3 to 10 of each date, so a non-empty date must be
            // at least 10 characters long. Only one side of a range can be present, in which case
            // the heading shows an open range with ～.
            if (dSet.startDate.Length > 0)
            {
                midashi += dSet.startDate.Substring(2, 8) + "～";
            }
            if (dSet.endDate.Length > 0)
            {
                if (dSet.startDate.Length == 0) midashi += "～";
                midashi += dSet.endDate.Substring(2, 8);
            }

            // Course codes are shown with their short names from db.Course[hCourseNo]; maker and
            // item class use their own short name lookups.
            if (dSet.course1.Length > 0)
            {
                midashi += " [" + dSet.course1 + "]" + db.Course[hCourseNo].GetShortName(dSet.course1) + "～";
            }

            if (dSet.course2.Length > 0)
            {
                if (dSet.course1.Length == 0) midashi += " ～";
                midashi += " [" + dSet.course2 + "]" + db.Course[hCourseNo].GetShortName(dSet.course2);
            }

            if (dSet.maker.Length > 0)
            {
                midashi += " [" + dSet.maker + "]" + db.Maker.GetShortName(dSet.maker);
            }

            if (dSet.itemClass.Length > 0)
            {
                midashi += " [" + dSet.itemClass + "]" + db.ItemClass.GetShortName(dSet.itemClass);
            }

            // Label4 is moved to just right of the heading so the count follows the heading's
            // width.
            Label2.Text = v6.vbStrNarrow(midashi);
            Label4.Left = Label2.Left + Label2.Width + 4;
            Label4.Top = Label2.Top;
            Label4.Text = kensu.ToString() + " 件";





            // Hiding panel1 ends the busy state that WndClosing and functionMenu(9) check.
            panel1.Visible = false;

            textBox1.Focus();
        }

        /// <summary>
        /// Sorts data[L..R] in place by sortIndex in ascending text order, using quicksort with the
        /// middle element as pivot and recursing on both partitions. Whole DType structs are
        /// swapped, so every field moves with its key. Exceptions are swallowed.
        /// </summary>
        private void dbSort(int L, int R)
        {
            try
            {
                int p;
                int q;
                string c;

                p = L;
                q = R;

                DType d;


                // The pivot is copied as a string, so the swaps below do not change the value
                // being compared against.
                c = data[(L + R) / 2].sortIndex;

                try
                {
                    while (true)
                    {
                        string d1 = data[p].sortIndex;
                        while (d1.CompareTo(c) < 0)
                        {
                            p += 1;
                            d1 = data[p].sortIndex;
                        }

                        string d2 = data[q].sortIndex;
                        while (d2.CompareTo(c) > 0)
                        {
                            q -= 1;
                            d2 = data[q].sortIndex;
                        }

                        // When the two scans meet or cross, the partition is done; otherwise the
                        // misplaced pair is swapped and both scans move on.
                        if (p >= q) break;
                        d = data[p];
                        data[p] = data[q];
                        data[q] = d;
                        p += 1;
                        q -= 1;
                    }
                }
                catch (Exception ex)
                {
                }
                // After the loop, L..p-1 holds keys not greater than the pivot and q+1..R keys not
                // smaller; each part is sorted only if it has more than one element.
                if (L < p - 1) dbSort(L, p - 1);
                if (R > q + 1) dbSort(q + 1, R);

            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Builds one display row from data[e.ItemIndex], with one string per column, including the
        /// hidden column 0.
        /// </summary>
        private void listView1_RetrieveVirtualItem(object sender, System.Windows.Forms.RetrieveVirtualItemEventArgs e)
        {
            try
            {
                string[] s;
                // The array length follows the list view's column count, which the constructor
                // sets to six.
                s = new string[((_900VB6LIKEMODULES.LVSearch)sender).Columns.Count];

                s[0] = "";

                // The total row shows * instead of a rank; the amount column is formatted with
                // setNumStringTxt, and quantity uses plain ToString.
                if (data[e.ItemIndex].lineType == LineType.SUBTOTAL)
                {
                    s[1] = "*";
                }
                else
                {
                    s[1] = data[e.ItemIndex].rank.ToString();
                }
                s[2] = data[e.ItemIndex].itemCode;
                s[3] = data[e.ItemIndex].itemName;
                s[4] = data[e.ItemIndex].suryo.ToString();
                s[5] = v6.setNumStringTxt(data[e.ItemIndex].uri.ToString());
                //ListView内での位置を元に、"ListViewItem"オブジェクト
                e.Item = new ListViewItem(s);

                // The selected row is drawn with the form's own selection colors, since virtual
                // rows get their colors here on every request.
                bool cl;
                cl = false;
                if (listViewItemSelection.Count > 0)
                {
                    if (e.ItemIndex == listViewItemSelection[0])
                    {
                        cl = true;
                    }
                }


                if (cl)
                {
                    e.Item.ForeColor = Lv1SelectedForeColor;
                    e.Item.BackColor = Lv1SelectedBackColor;
                }
                else
                {
                    // The total row gets its own colors whenever it is not selected; other rows
                    // are black on white.
                    if (data[e.ItemIndex].lineType == LineType.SUBTOTAL)
                    {
                        e.Item.ForeColor = System.Drawing.Color.Chocolate;
                        e.Item.BackColor = System.Drawing.Color.LemonChiffon;
                    }
                    else
                    {
                        {
                            e.Item.ForeColor = System.Drawing.Color.Black;
                            e.Item.BackColor = System.Drawing.Color.White;
                        }

                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void listView1_decimalClick(object sender, EventArgs e)
        {

            functionMenu(7);

        }

        /// <summary>
        /// Keeps the selection on screen after scrolling by moving it to the nearest visible edge.
        /// Any exception, such as having no selection to read index 0 from, is swallowed.
        /// </summary>
        private void listView1_TopIndexChanged(object sender)
        {
            //    ローリング処理 ***********************************
            try
            {
                _900VB6LIKEMODULES.LVSearch l = (_900VB6LIKEMODULES.LVSearch)sender;

                if (l.Items.Count > 1)
                {

                    int i0 = l.TopItem.Index;  //表示上の上位アイテム
                    int i1 = l.countPerPage(); //1ページの表示件数
                    int i2 = listViewItemSelection[0]; //選択中アイテム
                    // When scrolling leaves the selection above the top visible row, the selection
                    // jumps to that top row so it stays on screen.
                    if (i2 < i0)   //選択中アイテム<表示上位
                    {
                        //下方にスクロール
                        l.Items[i0].Selected = true;
                        l.EnsureVisible(i0);
                    }
                    else if (i0 + i1 < i2) //表示下位<選択中アイテム
                    {
                        //上方にスクロール
                        l.Items[i0 + i1].Selected = true;
                        // When the selection is below the visible page it moves to row i0+i1: with
                        // top 10, 20 rows per page and selection 40, row 30 gets selected.
                        l.EnsureVisible(i0 + i1);
                    }
                }
                //************************************************
            }
            catch (Exception ex)
            {
            }
        }


        /// <summary>
        /// Returns the saved width for column n from key CLnn, with n written as two digits: n=3
        /// reads CL03. A missing value gives 120.
        /// </summary>
        private int lvWidth(int n)
        {
            string w3;
            w3 = v6._getini(H_RegKey, "CL" + n.ToString("00"));
            if (w3.Length == 0) w3 = "120";
            return v6.intValue(w3);

        }

        private _020_db db;
        private _010_Module md;
        private _008_Calc calc;
        private _900VB6LIKEMODULES._900_VB6Modules v6;
        private _020_db_Pattern pat;

        private string wndName = "商品別売上順位表";
        private string prnWndName = "商品別売上順位表";
        private Color prnWndColor = Color.Chocolate;

        private Color Lv1SelectedForeColor = Color.White;
        private Color Lv1SelectedBackColor = Color.Chocolate;
        private Color Lv1ForeColor = Color.Black;
        private Color Lv1BackColor = Color.White;

        //******************************************

        private System.Windows.Forms.ListView.SelectedIndexCollection listViewItemSelection;

        private int fontSize;
        private bool fontBold;







        /// <summary>
        /// Set only by functionMenu(9) while loading and cleared at the start of dbOpen; the
        /// customer loop breaks when it sees it set.
        /// </summary>
        private bool stopFlag;

        //検索条件
        private _008_Calc.MONITORITEMRANKLISTCONDITIONS dSet;


        //データ
        enum LineType : uint
        {
            /// <summary>
            /// TOTAL is given the same value 2 as SUBTOTAL, so any check against LineType.SUBTOTAL
            /// also matches a TOTAL value.
            /// </summary>
            NONE,
            STANDARD,
            SUBTOTAL,
            TOTAL = 2
        }

        /// <summary>
        /// One product row, or the total row: rank is its 1-based position after sorting, suryo and
        /// uri are the summed quantity and amount, and sortIndex is the text key dbSort orders by.
        /// </summary>
        struct DType
        {
            public LineType lineType;

            public int rank;

            //商品コード
            public string itemCode;

            //商品名
            public string itemName;

            public Decimal suryo;
            public Decimal uri;
            public string sortIndex;
        }


        /// <summary>
        /// The array has a fixed capacity of 100000 rows, and the total row takes one slot after
        /// the products.
        /// </summary>
        private DType[] data = new DType[100000];
        /// <summary>
        /// dataSize is the number of filled rows, total row included once loading is done. kensu is
        /// the number of products without it.
        /// </summary>
        private int dataSize;
        private int kensu;


        private int hCourseNo = -1;



        private _900VB6LIKEMODULES.sxPrintDocument pd = new _900VB6LIKEMODULES.sxPrintDocument();

        private System.ComponentModel.IContainer components;


        #region "IDisposable Support"

        /// <summary>
        /// Disposes the designer component container when disposing is true, then hands over to the
        /// base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        private void panel1_Resize(object sender, EventArgs e)
        {
            wndResize();
            
        }

        /// <summary>
        /// Places the progress bar 13 pixels above half the form's height with a 13-pixel left
        /// margin and a width of panel1's width minus 31, and centres the label horizontally two
        /// label heights above the bar.
        /// </summary>
        private void wndResize()
        {
            panelPB.Location = new System.Drawing.Point(13, this.Height / 2 - 13);
            panelPB.Width = panel1.Width - 31;
            panelLbl.Location = new System.Drawing.Point(panel1.Width / 2 - panelLbl.Width / 2, panelPB.Top - panelLbl.Height * 2);
        }

        /// <summary>
        /// All column widths are saved whenever any one changes, under CL01, CL02, ... for column
        /// indexes 0, 1, ...; lvWidth reads them back with the same numbering.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            _900VB6LIKEMODULES.LVSearch L;
            L = (_900VB6LIKEMODULES.LVSearch)sender;
            for (int i1 = 0; i1 < L.Columns.Count; i1++)
            {
                int i2;
                i2 = i1 + 1;
                v6._putini(H_RegKey, "CL" + i2.ToString("00"), L.Columns[i1].Width.ToString());
            }
        }

        /// <summary>
        /// Focus is moved back to textBox1 after a click, as after keyboard moves, so keys keep
        /// landing on the text box and not the list view.
        /// </summary>
        private void listView1_Click(object sender, EventArgs e)
        {
            try
            {
                textBox1.Focus();
            }
            catch (Exception ex)
            {

            }
        }

        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Button Button6;
        internal System.Windows.Forms.Button Button5;
        internal System.Windows.Forms.Button Button4;
        internal System.Windows.Forms.Button Button3;
        private _900VB6LIKEMODULES.LVSearch listView1;
        internal System.Windows.Forms.Button Button7;
        internal System.Windows.Forms.Button Button2;
        internal System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Button button9;
        internal System.Windows.Forms.Label panelLbl;
        internal System.Windows.Forms.ProgressBar panelPB;
        internal System.Windows.Forms.Button button8;
        internal System.Windows.Forms.Button button10;
        internal System.Windows.Forms.Button button11;
        private System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.Button Button1;
        /// <summary>
        /// Designer layout: the top-right buttons pick font sizes and bold, the bottom buttons run
        /// F1, F7, F8 and F9, and panel1 holds the loading overlay with its stop button. It also
        /// wires the list view's virtual item, scroll, column width and click events.
        /// </summary>
        private void InitializeComponent()
        {
            this.Label4 = new System.Windows.Forms.Label();
            this.Label2 = new System.Windows.Forms.Label();
            this.Button6 = new System.Windows.Forms.Button();
            this.Button5 = new System.Windows.Forms.Button();
            this.Button4 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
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
            this.Button1 = new System.Windows.Forms.Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();

            //Label4
            //
            this.Label4.AutoSize = true;
            this.Label4.BackColor = System.Drawing.Color.Chocolate;
            this.Label4.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label4.ForeColor = System.Drawing.Color.White;
            this.Label4.Location = new System.Drawing.Point(132, 7);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(61, 16);
            this.Label4.TabIndex = 89;
            this.Label4.Text = "0000件";
            this.Label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

            //Label2
            //
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Label2.ForeColor = System.Drawing.Color.Chocolate;
            this.Label2.Location = new System.Drawing.Point(7, 7);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(127, 16);
            this.Label2.TabIndex = 88;
            this.Label2.Text = "解約商品リスト";

            //Button6
            //
            this.Button6.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button6.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button6.Location = new System.Drawing.Point(837, 3);
            this.Button6.Name = "Button6";
            this.Button6.Size = new System.Drawing.Size(37, 20);
            this.Button6.TabIndex = 93;
            this.Button6.Text = "9";
            this.Button6.UseVisualStyleBackColor = true;
            this.Button6.Click += new System.EventHandler(this.Button6_Click);

            //Button5
            //
            this.Button5.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button5.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button5.Location = new System.Drawing.Point(796, 3);
            this.Button5.Name = "Button5";
            this.Button5.Size = new System.Drawing.Size(37, 20);
            this.Button5.TabIndex = 92;
            this.Button5.Text = "10";
            this.Button5.UseVisualStyleBackColor = true;
            this.Button5.Click += new System.EventHandler(this.Button5_Click);

            //Button4
            //
            this.Button4.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button4.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button4.Location = new System.Drawing.Point(755, 3);
            this.Button4.Name = "Button4";
            this.Button4.Size = new System.Drawing.Size(37, 20);
            this.Button4.TabIndex = 91;
            this.Button4.Text = "11";
            this.Button4.UseVisualStyleBackColor = true;
            this.Button4.Click += new System.EventHandler(this.Button4_Click);

            //Button3
            //
            this.Button3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.Button3.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button3.Location = new System.Drawing.Point(715, 3);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(37, 20);
            this.Button3.TabIndex = 90;
            this.Button3.Text = "12";
            this.Button3.UseVisualStyleBackColor = true;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);

            //Button7
            //
            this.Button7.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.Button7.Font = new System.Drawing.Font("MS UI Gothic", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button7.Location = new System.Drawing.Point(10, 424);
            this.Button7.Name = "Button7";
            this.Button7.Size = new System.Drawing.Size(81, 25);
            this.Button7.TabIndex = 96;
            this.Button7.Text = "F1:出力";
            this.Button7.UseVisualStyleBackColor = true;
            this.Button7.Click += new System.EventHandler(this.Button7_Click);

            //Button2
            //
            this.Button2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Button2.Font = new System.Drawing.Font("MS UI Gothic", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button2.Location = new System.Drawing.Point(781, 424);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(92, 25);
            this.Button2.TabIndex = 95;
            this.Button2.Text = "F9:閉じる";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);

            //panel1
            //
            this.panel1.Controls.Add(this.button9);
            this.panel1.Controls.Add(this.panelLbl);
            this.panel1.Controls.Add(this.panelPB);
            this.panel1.Location = new System.Drawing.Point(310, 12);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(219, 155);
            this.panel1.TabIndex = 324;
            this.panel1.Resize += new System.EventHandler(this.panel1_Resize);

            //button9
            //
            this.button9.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button9.Font = new System.Drawing.Font("MS UI Gothic", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button9.Location = new System.Drawing.Point(113, 116);
            this.button9.Name = "button9";
            this.button9.Size = new System.Drawing.Size(92, 25);
            this.button9.TabIndex = 96;
            this.button9.Text = "F9:中止";
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new System.EventHandler(this.button9_Click);

            //panelLbl
            //
            this.panelLbl.AutoSize = true;
            this.panelLbl.BackColor = System.Drawing.Color.Transparent;
            this.panelLbl.Font = new System.Drawing.Font("ＭＳ ゴシック", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.panelLbl.ForeColor = System.Drawing.Color.Gray;
            this.panelLbl.Location = new System.Drawing.Point(20, 34);
            this.panelLbl.Name = "panelLbl";
            this.panelLbl.Size = new System.Drawing.Size(110, 16);
            this.panelLbl.TabIndex = 17;
            this.panelLbl.Text = "取得中・・・";

            //panelPB
            //
            this.panelPB.Location = new System.Drawing.Point(23, 68);
            this.panelPB.Name = "panelPB";
            this.panelPB.Size = new System.Drawing.Size(71, 14);
            this.panelPB.TabIndex = 0;

            //button8
            //
            this.button8.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.button8.Font = new System.Drawing.Font("MS UI Gothic", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button8.Location = new System.Drawing.Point(700, 424);
            this.button8.Name = "button8";
            this.button8.Size = new System.Drawing.Size(81, 25);
            this.button8.TabIndex = 325;
            this.button8.Text = "F8:戻る";
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new System.EventHandler(this.button8_Click);

            //listView1
            //
            this.listView1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.listView1.Location = new System.Drawing.Point(10, 26);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(864, 393);
            this.listView1.TabIndex = 94;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.VirtualSelectedItems = null;
            this.listView1.TopIndexChanged += new _900VB6LIKEMODULES.LVSearch._TopIndexChanged(this.listView1_TopIndexChanged);
            this.listView1.ColumnWidthChanged += new System.Windows.Forms.ColumnWidthChangedEventHandler(this.listView1_ColumnWidthChanged);
            this.listView1.RetrieveVirtualItem += new System.Windows.Forms.RetrieveVirtualItemEventHandler(this.listView1_RetrieveVirtualItem);
            this.listView1.Click += new System.EventHandler(this.listView1_Click);

            //button10
            //
            this.button10.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button10.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button10.Location = new System.Drawing.Point(675, 3);
            this.button10.Name = "button10";
            this.button10.Size = new System.Drawing.Size(37, 20);
            this.button10.TabIndex = 326;
            this.button10.Text = "14";
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new System.EventHandler(this.button10_Click);

            //button11
            //
            this.button11.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.button11.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.button11.Location = new System.Drawing.Point(635, 3);
            this.button11.Name = "button11";
            this.button11.Size = new System.Drawing.Size(37, 20);
            this.button11.TabIndex = 327;
            this.button11.Text = "B";
            this.button11.UseVisualStyleBackColor = true;
            this.button11.Click += new System.EventHandler(this.button11_Click);

            //textBox1
            //
            this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.textBox1.Location = new System.Drawing.Point(34, 48);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 19);
            this.textBox1.TabIndex = 328;

            //Button1
            //
            this.Button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.Button1.Font = new System.Drawing.Font("MS UI Gothic", 12.0F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Button1.Location = new System.Drawing.Point(580, 424);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(120, 25);
            this.Button1.TabIndex = 97;
            this.Button1.Text = "F7:明細内訳";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);

            //wndMonitorItemRankListView
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 454);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.Button7);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.Button6);
            this.Controls.Add(this.Button5);
            this.Controls.Add(this.Button4);
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button11);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.textBox1);
            this.Controls.Add(this.Button1);
            this.MinimumSize = new System.Drawing.Size(900, 492);
            this.Name = "wndMonitorItemRankListView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "wndPaymentMonitorView";
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //印刷関係*************************************************************************************************************


        private void prnSetting()
        {

            // Called by the preview window through the printerSetting delegate created in
            // prnListPrn.
            md.prnSetting_public();

        }


        /// <summary>
        /// preview=true opens the preview window; preview=false asks for confirmation and prints
        /// straight away, showing panel1 with 印刷中 while it runs. The stop button is hidden, and
        /// only the progress bar reference is handed over for the page handler.
        /// </summary>
        private void prnListPrn(bool preview)
        {
            // Printing goes on only after the confirmation dialog returns OK; a preview needs no
            // confirmation.
            bool prnFlg = true;
            if (preview == false)
            {
                prnFlg = false;
                if (v6.sxMsgBox(prnWndName + "を印刷します", 17, prnWndName) == System.Windows.Forms.DialogResult.OK)
                {
                    prnFlg = true;
                }
            }


            if (prnFlg)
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

                //ページ設定値
                string ii3;

                string regkey;
                regkey = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC";
                // The printer name comes from the shared printer settings and goes through
                // prnGetEnabledPrinter before it is used.
                pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(regkey, "PRINTER"));

                // The handler is removed before being added again further down, so repeated prints
                // do not call prnPage more than once per page.
                pd.PrintPage -= prnPage;

                //ページサイズ
                foreach (System.Drawing.Printing.PaperSize ps in pd.PrinterSettings.PaperSizes)
                {
                    // The paper size is set to A4 when the printer offers it; otherwise the
                    // default stays. The page is always portrait.
                    if ((ps.Kind == System.Drawing.Printing.PaperKind.A4))
                    {
                        pd.DefaultPageSettings.PaperSize = pd.DefaultPageSettings.PaperSize = ps;
                    }
                }

                //用紙の向き
                pd.DefaultPageSettings.Landscape = false;


                pd.PrintPage += prnPage;


                //上余白
                ii3 = v6._getini(regkey, "TOPMARGIN");
                int iTop;
                int iLeft;
                // Negative or missing margin settings become 0; the values are used as the top and
                // left margins of the default page settings.
                iTop = v6.intValue(ii3);
                if (iTop < 0)
                {
                    iTop = 0;
                }
                //左余白
                ii3 = v6._getini(regkey, "LEFTMARGIN");
                iLeft = v6.intValue(ii3);
                if (iLeft < 0)
                {
                    iLeft = 0;
                }

                //ページ余白の反映
                pd.DefaultPageSettings.Margins.Top = iTop;
                pd.DefaultPageSettings.Margins.Left = iLeft;

                pd.PrinterSettings.Copies = 1;





                //*********************************

                pd.PrnMax = dataSize;
                // PrnMax is the full row count including the total row, so the total line is
                // printed last. PrnLine is the running index that prnPage advances through data.
                pd.PrnKensu = kensu;
                pd.PB1 = panelPB;
                pd.BUTTON1 = button9;

                pd.TOTALPAGELABEL = null;



                // Preview gives the preview window the document together with prnSetting as a
                // delegate and leaves printing to it; otherwise Print runs the pages right away.
                if (preview)
                {
                    _900VB6LIKEMODULES.wndOutputPrnPreview.printerSetting prnSetting = new _900VB6LIKEMODULES.wndOutputPrnPreview.printerSetting(this.prnSetting);
                    var pForm = new _900VB6LIKEMODULES.wndOutputPrnPreview(prnWndName, "SOFTWARE\\MITEBEX\\QDELI5\\PRNPREVIEW",
                    pd,
                    prnSetting,
                        global::telmerel.Properties.Resources.qdeliicon,
                        global::telmerel.Properties.Resources.Ba,
                        global::telmerel.Properties.Resources.Bb,
                        global::telmerel.Properties.Resources.Bc,
                        global::telmerel.Properties.Resources.info1,
                        global::telmerel.Properties.Resources.info2,
                        global::telmerel.Properties.Resources.info3,
                        global::telmerel.Properties.Resources.info4);

                    pForm.ShowDialog();
                }
                else
                {
                    pd.Print();

                    panel1.Visible = false;

                    // After printing, the overlay is hidden and the user is told whether printing
                    // finished or was stopped.
                    if (pd.Stop)
                    {
                        v6.sxMsgBox("印刷を中止しました", 4, prnWndName);
                        return;
                    }

                    v6.sxMsgBox("印刷しました", 4, prnWndName);
                }

            }


        }




        /// <summary>
        /// Handed to the export window as its getDataSet callback; it has an empty body.
        /// </summary>
        private void prnOutPutDataSet()
        {

        }


        /// <summary>
        /// Draws one page, starting at data[pd.PrnLine], and tells the print system whether another
        /// page follows. Each page has a title, time and page number, a column header and then one
        /// line per row until the page's line limit.
        /// </summary>
        private void prnPage(System.Object sender, PrintPageEventArgs e)
        {

            System.Drawing.Graphics g = e.Graphics;
            // Pixel units are set here, before any drawing, so that the layout helpers below all
            // draw in the same units.
            e.Graphics.PageUnit = GraphicsUnit.Pixel;




            string regkey;
            regkey = "SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\PUBLIC";

            //プリンタの初期値設定ファイルを読み込む
            float fsize;
            // Font size and lines per page come from the shared printer settings, with 12 and 56
            // as defaults; an empty GOTHIC font name falls back to fontGothic.
            fsize = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(regkey, "FONTSIZE")), 12));

            string fonstr1;
            fonstr1 = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER", "GOTHIC");
            if (fonstr1.Length == 0)
            {
                fonstr1 = _500PRNMODULES._500_Prn.fontGothic;
            }
            System.Drawing.Font f;
            f = new System.Drawing.Font(fonstr1, fsize);

            _500PRNMODULES._500_Prn.PRNBASICSETTING kihon = pb.prnBasicSettingInitialize(e, g, f);

            // HasMorePages is set inside the loop: true while rows remain and false once PrnLine
            // reaches PrnMax.
            e.HasMorePages = false;
            bool print1 = true;

            int i = 0;

            //最大
            int prn1 = pb.prnGetValueLineMax(v6.floatValue(v6._getini(regkey, "LINEMAX")), 56);

            // The end check runs before the header is drawn, so when no rows are left the loop
            // stops without drawing a new header.
            while (i < prn1)
            {
                if (pd.PB1 != null)
                {
                    if (pd.PrnLine <= pd.PB1.Maximum)
                    {
                        try
                        {
                            pd.PB1.Value = pd.PrnLine;
                        }
                        catch (Exception ex)
                        {

                        }

                    }
                }
                //読み込み終わり
                if (pd.PrnLine >= pd.PrnMax)
                {
                    e.HasMorePages = false;
                    break;
                }
                else
                {
                    e.HasMorePages = true;
                }


                if (print1)
                {
                    pd.TotalPageCount += 1;
                    try
                    {
                        if (pd.TOTALPAGELABEL != null)
                        {
                            pd.TOTALPAGELABEL.Text = pd.TotalPageCount.ToString();
                        }
                    }
                    catch (Exception ex)
                    {

                    }

                    // The title is whatever Label2 shows, so the printout carries the same heading
                    // with dates and conditions that dbOpen built.
                    pb.prn2ge(2, 0, Label2.Text, g, f, Brushes.Black, kihon);

                    pb.prn2ge(74, 0, v6.timeNow(), g, f, Brushes.Black, kihon);
                    pb.prn2ge(82, 1, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, f, Brushes.Black, kihon);
                    i = 2;

                    pb.prnL3geBox(1, i, 71, i + 1, g, f, Brushes.Gainsboro, kihon);

                    //品目集計			
                    //順位 品名 数

                    pb.prn2ge(2, i, "順位", g, f, Brushes.Black, kihon);
                    // The column x positions 2, 9, 16, 47 and 58 sit just inside the grid lines
                    // drawn at 1, 8, 15, 46, 57 and 71, so every text starts one unit right of its
                    // left border.
                    pb.prn2ge(9, i, "コード", g, f, Brushes.Black, kihon);
                    pb.prn2ge(16, i, "商品名", g, f, Brushes.Black, kihon);

                    string tanni;
                    tanni = db.Unit.GetDefault();
                    if (tanni.Length == 0) tanni = "本";
                    pb.prn2ge(47, i, tanni + "数", g, f, Brushes.Black, kihon);
                    pb.prn2ge(58, i, "売上金額", g, f, Brushes.Black, kihon);

                    pb.prnL3geMatrix(new float[] { 1, 8, 15, 46, 57, 71 }, i, g, f, System.Drawing.Pens.Black, kihon);

                    i += 1;

                    print1 = false;
                }
                DType dData1 = data[pd.PrnLine];

                // The total row gets a grey background and * in place of a rank, just as the list
                // view shows it.
                if (data[pd.PrnLine].lineType == LineType.SUBTOTAL)
                {
                    pb.prnL3geBox(1, i, 71, i + 1, g, f, Brushes.Gainsboro, kihon);
                    pb.prn2ge(2, i, v6.prnRightStr("*", 6), g, f, Brushes.Black, kihon);
                }
                else
                {
                    pb.prn2ge(2, i, v6.prnRightStr(dData1.rank.ToString(), 6), g, f, Brushes.Black, kihon);
                }


                pb.prn2ge(9, i, v6.prnRightStr(dData1.itemCode.ToString(), 6), g, f, Brushes.Black, kihon);

                string itemName;
                itemName = dData1.itemName;
                // Names longer than 30 by lenB are first narrowed; if still too long and the item
                // passes EnabledCheck, its short name is used and narrowed too. prnLeftStr then
                // cuts the result to width 30.
                if (v6.lenB(itemName) > 30)
                {
                    itemName = v6.vbStrNarrow(itemName);

                    if (v6.lenB(itemName) > 30)
                    {
                        if (db.Item.EnabledCheck(dData1.itemCode))
                        {
                            itemName = db.Item.GetShortName(dData1.itemCode);
                            if (v6.lenB(itemName) > 30)
                            {
                                itemName = v6.vbStrNarrow(itemName);
                            }
                        }
                    }
                }

                pb.prn2ge(16, i, v6.prnLeftStr(itemName, 30), g, f, Brushes.Black, kihon);
                pb.prn2ge(47, i, v6.prnRightStr(dData1.suryo.ToString(), 8), g, f, Brushes.Black, kihon);
                pb.prn2ge(58, i, v6.prnRightStr(v6.setNumStringTxt(dData1.uri.ToString()), 12), g, f, Brushes.Black, kihon);

                pb.prnL3geMatrix(new float[] { 1, 8, 15, 46, 57, 71 }, i, g, f, System.Drawing.Pens.Black, kihon);

                i += 1;
                // PrnLine keeps its value between calls, so the next page continues from the first
                // row not yet printed.
                pd.PrnLine += 1;

            }

            // A set Stop flag ends the document after this page even if rows remain.
            if (pd.Stop)
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Hands the export window four callbacks (row count, field count, row filler and data-set
        /// step) and lets it run the export as a modal dialog.
        /// </summary>
        private void ExcelCsvOutPut(bool excelMode)
        {
            _900VB6LIKEMODULES.wndEXCELCSVOut.getDataCount getDataCount = ExcelCsvOutPut_getDataCount;
            _900VB6LIKEMODULES.wndEXCELCSVOut.getFieldCount getFieldCount = ExcelCsvOutPut_getFieldCount;
            _900VB6LIKEMODULES.wndEXCELCSVOut.getData getData = ExcelCsvOutPut_getData;
            _900VB6LIKEMODULES.wndEXCELCSVOut.getDataSet getDatasets = prnOutPutDataSet;

            bool newFormat;
            newFormat = true;
            // XLFORMAT=2 turns off the new format; any other value, including none, keeps it on.
            if (v6.intValue(v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "XLFORMAT")) == 2)
            {
                newFormat = false;
            }


            _900VB6LIKEMODULES.wndEXCELCSVOut pForm = new _900VB6LIKEMODULES.wndEXCELCSVOut(prnWndName, prnWndName, excelMode, getData, getDataCount, getFieldCount, getDatasets, newFormat,
                global::telmerel.Properties.Resources.qdeliicon,
                global::telmerel.Properties.Resources.Ba,
                global::telmerel.Properties.Resources.Bb,
                global::telmerel.Properties.Resources.Bc,
                global::telmerel.Properties.Resources.info1,
                global::telmerel.Properties.Resources.info2,
                global::telmerel.Properties.Resources.info3,
                global::telmerel.Properties.Resources.info4);

            pForm.ShowDialog();
        }


        private int ExcelCsvOutPut_getDataCount()
        {

            // The count includes the total row, so the export holds every product plus the total
            // line.
            return dataSize;
        }
        /// <summary>
        /// Five fields: rank, item code, name, quantity and amount; the hidden list column 0 is not
        /// exported.
        /// </summary>
        private int ExcelCsvOutPut_getFieldCount()
        {
            return 5;
        }



        /// <summary>
        /// Fills dataStr with a header in row 0 and the data rows from row 1, so the caller's array
        /// needs at least dataCount+1 rows and five columns. The progress bar is advanced once per
        /// row but never past its Maximum.
        /// </summary>
        private bool ExcelCsvOutPut_getData(IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
        {
            bool ret = false;

            ProgressBar PB;
            PB = (ProgressBar)PB1;


            // owner is cast to the export window so its STOP flag can be checked after each row.
            _900VB6LIKEMODULES.wndEXCELCSVOut pForm = (_900VB6LIKEMODULES.wndEXCELCSVOut)owner;

            int i;
            int i3;

            try
            {

                //見出し --- ---
                i3 = 0;



                if (PB.Value < PB.Maximum)
                {
                    PB.Value += 1;
                }


                // The header uses the same unit fallback 本 as the list columns and the printout.
                dataStr[i3, 0] = "順位";
                dataStr[i3, 1] = "商品コード";
                dataStr[i3, 2] = "商品名";
                string tanni;
                tanni = db.Unit.GetDefault();
                if (tanni.Length == 0) tanni = "本";
                dataStr[i3, 3] = tanni + "数";
                dataStr[i3, 4] = "売上金額";


                i3 += 1;



                for (i = 0; i < dataCount; i++)
                {


                    if (PB.Value < PB.Maximum)
                    {
                        PB.Value += 1;
                    }


                    // Rank and amounts are exported as raw ToString values, without the digit
                    // grouping setNumStringTxt adds on screen.
                    dataStr[i3, 0] = data[i].rank.ToString();
                    dataStr[i3, 1] = data[i].itemCode;
                    dataStr[i3, 2] = data[i].itemName;
                    dataStr[i3, 3] = data[i].suryo.ToString();
                    dataStr[i3, 4] = data[i].uri.ToString();

                    i3 += 1;

                    System.Windows.Forms.Application.DoEvents();

                    // DoEvents before this check lets the export window's stop button be handled;
                    // rows after the stop are left unfilled.
                    if (pForm.STOP)
                    {
                        break;
                    }
                }



            }
            catch (Exception ex)
            {

            }

            return ret;
        }

    }
}

/*
 * Groups the rows returned by db.Tks.List() by their pair of IntroduceSectionCode and
 * IntroduceCode. For each pair it counts rows into keiyaku or kaiyaku and lists the pair with its
 * names and a phone number. The constructor restores size, position, font and column widths from
 * values under H_RegKey, and the Shown event starts dbOpen. dbOpen fills the shared data array,
 * sorts it, adds a total row and switches listView1 to virtual mode. Painting, printing through
 * prnPage and spreadsheet export all read the same data and dataSize, so they show results only
 * after dbOpen has run. Keys and buttons all go through functionMenu, and while panel1 is visible
 * a load or print is running, so a close becomes a stop request through stopFlag.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace telmerel
{
    public partial class wndMonitorIntoroduce : System.Windows.Forms.Form
    {
        /// <summary>
        /// Takes the helper objects from _db first, because every later step uses v6. Setup ends
        /// with the busy panel covering the form, and data loading waits for the Shown event.
        /// </summary>
        public wndMonitorIntoroduce(_020_db _db)
        {
            InitializeComponent();
            db = _db;
            md = _db.Md;
            func = _db.Fn;
            v6 = _db.v6;
            try
            {
                Cursor = System.Windows.Forms.Cursors.WaitCursor;
                Text = wndName;
                this.Icon = global::telmerel.Properties.Resources.qdeliicon;
                Text = wndName;
                // Position and size come from the four values that setSizeAndPosition writes under
                // the same H_RegKey names. All four reading as 0 counts as no saved geometry.
                int wndTop = v6.intValue(v6._getini(H_RegKey, "TOP"));
                int wndLeft = v6.intValue(v6._getini(H_RegKey, "LEFT"));
                int wndHeight = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
                int wndWidth = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
                if (wndTop == 0 && wndLeft == 0 && wndHeight == 0 && wndWidth == 0) { //初期値の場合
                    Rectangle sc = Screen.PrimaryScreen.Bounds;
                    // Default geometry is 80% of the primary screen, centred. For example, a
                    // 1920x1080 screen gives a window 1536 wide and 864 tall at left 192 and top
                    // 108.
                    wndHeight = (int)Math.Floor(sc.Height * 0.8);
                    wndWidth = (int)Math.Floor(sc.Width * 0.8);
                    wndTop = (sc.Height - wndHeight) / 2;
                    wndLeft = (sc.Width - wndWidth) / 2;
                }
                Top = wndTop;
                Left = wndLeft;
                Height = wndHeight;
                Width = wndWidth;
                v6.windowChkCenter(this);
                v6.windowButtonInitialize(this);
                v6.windowSetTabs(this);
                // Each other open form with the same Name moves this one 20 pixels right and down
                // from that form, so a second copy does not sit exactly on top. If several copies
                // are open, the last match found in OpenForms wins.
                foreach (System.Windows.Forms.Form fm in System.Windows.Forms.Application.OpenForms)
                {
                    if (fm.Handle != Handle && fm.Name.Equals(Name))
                    {
                        Location = new System.Drawing.Point(fm.Left + 20, fm.Top + 20);
                    }
                }
                // Loading is deferred to Shown so the window and its busy panel are painted before
                // dbOpen blocks on the fetch.
                Shown += new EventHandler(this.FormShown);
                FormClosing += new FormClosingEventHandler(this.WndClosing);
                KeyDown += new KeyEventHandler(this.FormKeyDown);
                KeyPress += new KeyPressEventHandler(this.FormKeyPress);
                ResizeEnd += new EventHandler(this.FormResizeEnd);
                // KeyPreview lets FormKeyDown and FormKeyPress see keys before listView1 does,
                // which is what makes the function keys work while the list has focus.
                KeyPreview = true;
                panel1.Dock = DockStyle.Fill;
                panel1.Visible = false;
                this.DoubleBuffered = true;
                listView1.Columns.Clear();
                listView1.FullRowSelect = true;
                listView1.HideSelection = false;
                listView1.GridLines = true;
                listView1.Sorting = SortOrder.None;
                listView1.View = View.Details;
                listView1.MultiSelect = false;
                // A stored font size below 8 falls back to 12. FONTBOLD equal to 1 means regular
                // weight, which matches what setSizeAndPosition writes ("1" when not bold).
                fontSize = v6.intValue(v6._getini(H_RegKey, "FONTSIZE"));
                if (fontSize < 8)
                {
                    fontSize = 12;
                }
                fontBold = true;
                {
                    if (v6.intValue(v6._getini(H_RegKey, "FONTBOLD")) == 1)
                    {
                        fontBold = false;
                    }
                }
                fontset();
                listView1.VirtualMode = false;
                // Column 0 has zero width and an empty header, so visible data start at column 1.
                // lvWidth is given the column index plus one, which matches the CLnn names that
                // listView1_ColumnWidthChanged writes.
                listView1.Columns.Add("", 0, HorizontalAlignment.Left);
                listView1.Columns.Add("紹介元事業所", lvWidth(2), HorizontalAlignment.Right);
                listView1.Columns.Add("紹介者", lvWidth(3), HorizontalAlignment.Left);
                listView1.Columns.Add("電話番号", lvWidth(4), HorizontalAlignment.Left);
                listView1.Columns.Add("総件数", lvWidth(5), HorizontalAlignment.Right);
                listView1.Columns.Add("契約中件数", lvWidth(6), HorizontalAlignment.Right);
                listView1.Columns.Add("解約中件数", lvWidth(7), HorizontalAlignment.Right);
                // Keeps the list view's own SelectedIndices collection, so later reads in
                // functionMenu and listView1_TopIndexChanged see the current selection.
                listViewItemSelection = listView1.SelectedIndices;
                listView1.Visible = true;
                wndResize();
                // Checks course slots 0 through 7 and records the slot typed HAITATSU in hCourseNo
                // and the slot typed SYUKIN in sCourseNo. If several slots match, the highest one
                // wins. Either value stays -1 when no slot matches.
                for (var i = 0; i < 8; i++)
                {
                    switch (db.CourseBase.CourseTypeGet(i))
                    {
                        case _020_db_CourseBase.TYPE.HAITATSU:
                            hCourseNo = i;
                            break;

                        case _020_db_CourseBase.TYPE.SYUKIN:
                            sCourseNo = i;
                            break;
                    }
                }
                // Shows the busy panel before Shown fires, and dbOpen hides it when loading ends.
                Label4.Text = "0件";
                panelPB.Visible = false;
                panel1.Dock = DockStyle.Fill;
                panelLbl.Text = "取得中・・・";
                panel1.Visible = true;
               
                Cursor = System.Windows.Forms.Cursors.Default;
            }
            catch (Exception ex)
            {
            }
        }

        private void FormShown(object sender, System.EventArgs e)
        {
            dbOpen();
        }

        /// <summary>
        /// While panel1 is visible a load or print is running, so the close is cancelled and turned
        /// into functionMenu(9), which offers to stop. Size, position and font are saved in both
        /// cases.
        /// </summary>
        private void WndClosing(object sender, FormClosingEventArgs e)
        {
            if (panel1.Visible == true)
            {
                e.Cancel = true;
                functionMenu(9);
            }
            setSizeAndPosition();
        }

        private void FormResizeEnd(object sender, System.EventArgs e)
        {
            wndResize();
            setSizeAndPosition();
        }

        /// <summary>
        /// Geometry is saved only in the Normal state, so a maximized or minimized window does not
        /// overwrite the restore size. Font size and weight are always saved. FONTBOLD is written
        /// inverted, "0" for bold and "1" for regular, which is how the constructor reads it.
        /// </summary>
        private void setSizeAndPosition()
        {
            if (WindowState == FormWindowState.Normal)
            {
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", Height.ToString());
                v6._putini(H_RegKey, "WIDTH", Width.ToString());
            }
            v6._putini(H_RegKey, "FONTSIZE", fontSize.ToString());
            if (fontBold == true)
            {
                v6._putini(H_RegKey, "FONTBOLD", "0");
            }
            else
            {
                v6._putini(H_RegKey, "FONTBOLD", "1");
            }
        }

        /// <summary>
        /// Enter and F7 both open details for the selected group. Ctrl+F9 recentres the window
        /// instead of closing it. Navigation keys return without action here, and because Handled
        /// is never set, listView1 still moves its selection for them.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Return:
                    functionMenu(7);
                    return;

                case Keys.F1:
                    functionMenu(1);
                    return;

                case Keys.F2:
                    functionMenu(2);
                    return;

                case Keys.F3:
                    functionMenu(3);
                    return;

                case Keys.F4:
                    functionMenu(4);
                    return;

                case Keys.F5:
                    functionMenu(5);
                    return;

                case Keys.F6:
                    functionMenu(6);
                    return;

                case Keys.F7:
                    functionMenu(7);
                    return;

                case Keys.F8:
                    functionMenu(8);
                    return;

                case Keys.F9:
                    if ((System.Windows.Forms.Control.ModifierKeys
                         & Keys.Control) == Keys.Control)
                    {
                        //Control キーが押されていた時の処理
                        v6.windowSetCenter(this);
                        return;
                    }
                    functionMenu(9);
                    return;

                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                    return;
            }
        }

        /// <summary>
        /// Carriage return, Escape and Tab characters are marked handled so they are not passed on
        /// to the focused control after FormKeyDown has acted on the key.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
            }
            if (e.KeyChar == '\x001B')
            {
                e.Handled = true;
            }
            if (e.KeyChar == (char)9)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Each size button sets a fixed point size (9, 10, 11, 12 or 14) and applies it to
        /// listView1 only. The new size is saved at the next resize or close.
        /// </summary>
        private void Button6_Click(object sender, EventArgs e)
        {
            fontSize = 9;
            fontset();
        }

        private void Button5_Click(object sender, EventArgs e)
        {
            fontSize = 10;
            fontset();
        }

        private void Button4_Click(object sender, EventArgs e)
        {
            fontSize = 11;
            fontset();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            fontSize = 12;
            fontset();
        }

        private void button8_Click(object sender, EventArgs e)
        {
            fontSize = 14;
            fontset();
        }

        private void button11_Click(object sender, EventArgs e)
        {
            if (fontBold == true)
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
        /// A new Font is built on every call, and the two branches differ only in style.
        /// </summary>
        private void fontset()
        {
            if (fontBold == true)
            {
                listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Bold);
                return;
            }
            listView1.Font = new Font("MS UI Gothic", fontSize, FontStyle.Regular);
        }

        private void Button7_Click(object sender, EventArgs e)
        {
            functionMenu(1);
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            functionMenu(7);
        }

        private void button10_Click(object sender, EventArgs e)
        {
            functionMenu(8);
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            functionMenu(9);
        }

        private void button9_Click(object sender, System.EventArgs e)
        {
            functionMenu(9);
        }

        /// <summary>
        /// Dispatcher shared by keys and buttons. 1 opens the output choice, 7 opens details for
        /// the selected group, and 8 and 9 either stop a running task or close. Any other value
        /// does nothing.
        /// </summary>
        private void functionMenu(int index)
        {
            //リターン　無し
            switch (index)
            {
                case 1:
                    {
                        // The chooser gets this window's bounds and prnSetting as a callback. Its
                        // result 1 prints, 2 previews, 3 exports with excelMode false and 4
                        // exports with excelMode true.
                        wndOutputPrnSel wp = new wndOutputPrnSel(Left, Top, Width, Height,
                            prnWndName, prnWndColor, prnSetting, db);
                        listView1.Focus();
                        if (wp.ShowDialog() == DialogResult.OK)
                        {
                            switch (wp.result)
                            {
                                case 1:
                                    {
                                        prnListPrn(false);
                                        break;
                                    }
                                case 2:
                                    {
                                        prnListPrn(true);
                                        break;
                                    }
                                case 3:
                                    {
                                        ExcelCsvOutPut(false);
                                        break;
                                    }
                                case 4:
                                    {
                                        ExcelCsvOutPut(true);
                                        break;
                                    }
                            }
                        }
                        break;
                    }
                case 7:
                    {
                        // Only indices below dataSize are used. The total row has tksCodeListSize
                        // 0, so choosing it does nothing. The whole code array is passed even
                        // though only tksCodeListSize entries are filled, because dbOpen sizes it
                        // to the full fetch.
                        if (listViewItemSelection.Count > 0)
                        {
                            int hit = listViewItemSelection[0];
                            if (hit < dataSize)
                            {
                                if (data[hit].tksCodeListSize > 0)
                                {
                                    func.functionExec(_000_qdeli.M_TAKUHAI2, -1, 1, data[hit].tksCodeList);
                                }
                            }
                        }
                        break;
                    }
                case 8:
                case 9:
                    {
                        // While panel1 is shown, confirming sets stopFlag, which the dbOpen loop
                        // checks after each row. Otherwise the window closes with
                        // DialogResult.Cancel.
                        if (panel1.Visible == true)
                        {
                            if (v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK)
                            {
                                stopFlag = true;
                            }
                        }
                        else
                        {
                            DialogResult = DialogResult.Cancel;
                            Close();
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Rebuilds data from scratch: resets counters, fetches, groups, sorts, appends the total
        /// row and switches the list to virtual mode. For example, rows (A,X,kflag 1), (A,X,0) and
        /// (B,Y,1) give group A/X with keiyaku 1 and kaiyaku 1, and group B/Y with keiyaku 1. The
        /// total row then has keiyaku 2 and kaiyaku 1, kensu is 2 and dataSize is 3.
        /// </summary>
        private void dbOpen()
        {
            int n;

            stopFlag = false;
            dataSize = 0;
            panelLbl.Text = "取得中・・・";
            panel1.Visible = true;
            panelPB.Visible = false;
            // Refresh and DoEvents let the busy panel paint before the blocking fetch. DoEvents
            // inside the loop keeps the stop button responsive.
            Refresh();
            Application.DoEvents();
            dataSize = 0;
            kensu = 0;
            int keiyaku = 0;
            int kaiyaku = 0;
            bool errFg = false;
            try
            {
                // Rows are ordered by CODEINDEX before grouping, so groups are created in that
                // order. The final display order is set later by dbSort.
                List<_020_db_Tks.DATA> l= db.Tks.List().OrderBy(x => x.CODEINDEX).ToList();
                if (l.Count > 0)
                {
                    n = 0;
                    try
                    {
                        // Progress bar setup has its own try, so a failure there does not stop
                        // grouping.
                        panelPB.Minimum = 0;
                        panelPB.Maximum = l.Count;
                        panelPB.Value = n;
                        panelPB.Visible = true;
                        Refresh();
                        Application.DoEvents();
                    }
                    catch (Exception ex)
                    {
                    }
                    foreach (var row in l)
                    {
                        n++;
                        // The guard keeps Value from going past Maximum, because ProgressBar
                        // throws for out-of-range values.
                        if (n <= panelPB.Maximum)
                        {
                            panelPB.Value = n;
                        }
                        string code1 = row.IntroduceSectionCode;
                        string code2 = row.IntroduceCode;
                        int kflag = v6.intValue(row.KFlag);
                        int index = -1;
                        // Linear search for an existing group with the same pair of codes. With g
                        // groups this costs up to g comparisons per row.
                        for (int i = 0; i < dataSize; i++)
                        {
                            if (code1.Equals(data[i].code1)
                                && code2.Equals(data[i].code2))
                            {
                                index = i;
                                break;
                            }
                        }
                        // For a new group, tel falls back to the Introduce phone number when the
                        // IntroduceSection one is empty. sortIndex joins both getINDEXKETA results
                        // with the section part first. tksCodeList is sized to the whole fetch
                        // because one group could receive every row.
                        if (index == -1)
                        {
                            data[dataSize].code1 = code1;
                            data[dataSize].name1 = db.IntroduceSection.GetName(code1);
                            data[dataSize].code2 = code2;
                            data[dataSize].name2 = db.Introduce.GetName(code2);
                            data[dataSize].tel = db.IntroduceSection.GetTel(code1);
                            if (data[dataSize].tel.Length == 0)
                            {
                                data[dataSize].tel = db.Introduce.GetTel(code2);
                            }
                            data[dataSize].sortIndex = v6.getINDEXKETA(code1) + v6.getINDEXKETA(code2);
                            data[dataSize].keiyaku = 0;
                            data[dataSize].kaiyaku = 0;
                            //得意先コード一覧用の配列は取得件数分作る
                            data[dataSize].tksCodeList = new string[l.Count];
                            data[dataSize].tksCodeListSize = 0;
                            index = dataSize;
                            dataSize++;
                        }
                        // KFlag 1 counts toward keiyaku and every other value toward kaiyaku. The
                        // grand counters for the total row are kept in step with the group
                        // counters.
                        if (kflag != 1)
                        {
                            data[index].kaiyaku++;
                            kaiyaku++;
                        }
                        else
                        {
                            data[index].keiyaku++;
                            keiyaku++;
                        }
                        data[index].tksCodeList[data[index].tksCodeListSize] = row.Code;
                        data[index].tksCodeListSize++;
                        Application.DoEvents();
                        // A stop request ends grouping after the current row. The partial result
                        // is still sorted and totalled, and errFg then closes the window at the
                        // end.
                        if (stopFlag == true)
                        {
                            errFg = true;
                            break;
                        }
                    }
                }
                else
                {
                    // With an empty fetch, only the total row is built and the window closes
                    // afterwards.
                    v6.sxMsgBoxCritical("得意先データがありません", Text);
                    errFg = true;
                }
                //ソート
                if (dataSize > 1)
                {
                    // Only the group entries 0 to dataSize-1 are sorted, before the total row is
                    // appended, so the total always stays last.
                    dbSort(0, dataSize - 1);
                }
                // kensu counts groups without the total row and is the number Label4 shows.
                kensu = dataSize;
                //合計行
                data[dataSize].code1 = "";
                data[dataSize].name1 = "*** 合計 ***";
                data[dataSize].code2 = "";
                data[dataSize].name2 = "";
                data[dataSize].tel = "";
                data[dataSize].sortIndex = "";
                data[dataSize].keiyaku = keiyaku;
                data[dataSize].kaiyaku = kaiyaku;
                data[dataSize].tksCodeList = null;
                data[dataSize].tksCodeListSize = 0;
                dataSize++;

                panelPB.Visible = false;
                Refresh();
                Application.DoEvents();
                // From here listView1_RetrieveVirtualItem supplies every row from data, and
                // VirtualListSize includes the total row.
                listView1.Items.Clear();
                listView1.VirtualMode = true;
                listView1.VirtualListSize = dataSize;
                try
                {
                    // Selecting item 0 gives functionMenu(7) and listView1_TopIndexChanged a
                    // selection to work from.
                    listViewItemSelection.Clear();
                    if (listView1.Items.Count > 0)
                    {
                        listView1.Items[0].Selected = true;
                    }
                }
                catch (Exception ex2)
                {
                }
            }
            catch (Exception ex)
            {
                // Any failure during fetch or grouping is reported. The panel is still hidden and
                // the count still shown below.
                v6.sxMsgBoxCritical(ex.Message, Text);
            }
            Label4.Text = kensu.ToString() + " 件";
            panel1.Visible = false;
            listView1.Focus();
            if (errFg)
            {
                Close();
            }
        }

        /// <summary>
        /// Hoare-style quicksort of data[L..R] by sortIndex, using string.CompareTo, which compares
        /// by culture. The middle entry's key is the pivot. ii moves right past smaller keys and j
        /// moves left past larger keys, then the pair is swapped. Each side is sorted recursively.
        /// </summary>
        private void dbSort(int L, int R)
        {
            try
            {
                int ii = L;
                int j = R;
                // Trace with keys c,a,b and L=0, R=2: the pivot is "a". ii stops at 0 and j stops
                // at 1, they swap to a,c,b, then ii reaches 1, j reaches 0 and the loop breaks.
                // dbSort(1,2) swaps c and b, giving a,b,c.
                string value = data[(L + R) / 2].sortIndex;
                try
                {
                    while (true)
                    {
                        string temp = data[ii].sortIndex;
                        while (temp.CompareTo(value) < 0)
                        {
                            ii++;
                            temp = data[ii].sortIndex;
                        }
                        temp = data[j].sortIndex;
                        while (temp.CompareTo(value) > 0)
                        {
                            j--;
                            temp = data[j].sortIndex;
                        }
                        if (ii >= j)
                        {
                            break;
                        }
                        DType tmp = data[ii];
                        data[ii] = data[j];
                        data[j] = tmp;
                        ii++;
                        j--;
                    }
                }
                catch (Exception ex)
                {
                }
                // Each side is sorted again only when it has at least two entries.
                if (L < ii - 1)
                {
                    dbSort(L, ii - 1);
                }
                if (R > j + 1)
                {
                    dbSort(j + 1, R);
                }
            }
            catch (Exception ex2)
            {
            }
        }

        /// <summary>
        /// Builds each row on demand in virtual mode. Cell 0 stays empty for the hidden column,
        /// followed by name1, name2, tel, total, keiyaku and kaiyaku. Every row is black on white.
        /// </summary>
        private void listView1_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e)
        {
            try
            {
                var myListView = (_900VB6LIKEMODULES.LVSearch)sender;
                var ary = new string[myListView.Columns.Count];
                Color foreColor = Color.Black;
                Color backColor = Color.White;
                ary[0] = "";
                ary[1] = data[e.ItemIndex].name1;
                ary[2] = data[e.ItemIndex].name2;
                ary[3] = data[e.ItemIndex].tel;
                ary[4] = data[e.ItemIndex].total().ToString();
                ary[5] = data[e.ItemIndex].keiyaku.ToString();
                ary[6] = data[e.ItemIndex].kaiyaku.ToString();
                e.Item = new System.Windows.Forms.ListViewItem(ary);
                e.Item.ForeColor = foreColor;
                e.Item.BackColor = backColor;
            }
            catch (Exception ex)
            {
            }
        }

        private void listView1_DoubleClick(object sender, EventArgs e)
        {
            functionMenu(7);
        }

        /// <summary>
        /// Keeps the selection on screen while scrolling. With top 10 and 20 rows per page, a
        /// selection at 35 moves to 30 and one at 4 moves to 10. It needs more than one item and an
        /// existing selection, otherwise nothing changes.
        /// </summary>
        private void listView1_TopIndexChanged(object sender)
        {
            try
            {
                var myListView = (_900VB6LIKEMODULES.LVSearch)sender;
                if (myListView.Items.Count > 1)
                {
                    int top = myListView.TopItem.Index;
                    int countPerPage = myListView.countPerPage();
                    int hit = listViewItemSelection[0];
                    if (hit < top)
                    {
                        myListView.Items[top].Selected = true;
                        myListView.EnsureVisible(top);
                    }
                    else
                    if (top + countPerPage < hit)
                    {
                        myListView.Items[top + countPerPage].Selected = true;
                        myListView.EnsureVisible(top + countPerPage);
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Stored width for column n under CL plus two digits, so n=3 reads CL03. An empty value
        /// gives 150.
        /// </summary>
        private int lvWidth(int n)
        {
            string s = v6._getini(H_RegKey, "CL" + n.ToString("00"));
            if (s.Length == 0)
            {
                s = "150";
            }
            return v6.intValue(s);
        }

        /// <summary>
        /// Places the progress bar at half the form height minus 13 and makes it 31 narrower than
        /// panel1. The label is centred horizontally, two label heights above the bar. For example,
        /// panel1 width 884 gives a bar 853 wide.
        /// </summary>
        private void wndResize()
        {
            panelPB.Location = new System.Drawing.Point(13, Height / 2 - 13);
            panelPB.Width = panel1.Width - 31;
            panelLbl.Location = new System.Drawing.Point(panel1.Width / 2 - panelLbl.Width / 2, panelPB.Top - panelLbl.Height * 2);
        }

        private void panel1_Resize(object sender, EventArgs e)
        {
            wndResize();
        }

        /// <summary>
        /// Saves every column's width, with index i stored as CL(i+1). Column 0 goes to CL01, so
        /// lvWidth(2) in the constructor reads back column 1.
        /// </summary>
        private void listView1_ColumnWidthChanged(object sender, ColumnWidthChangedEventArgs e)
        {
            //列幅保存
            var lv1 = (_900VB6LIKEMODULES.LVSearch)sender;
            for (int i = 0; i < lv1.Columns.Count; i++)
            {
                v6._putini(H_RegKey, "CL" + (i + 1).ToString("00"), lv1.Columns[i].Width.ToString());
            }
        }

        private void prnSetting()
        {
            md.prnSetting_public();
        }

        /// <summary>
        /// Preview skips the confirmation. A direct print asks first and continues only on OK, and
        /// it shows the busy panel with button9 hidden while printing.
        /// </summary>
        private void prnListPrn(bool preview)
        {
            bool doPrint = true;
            if (preview == false)
            {
                doPrint = false;
                if (v6.sxMsgBox(prnWndName + "を印刷します", 17, prnWndName) == DialogResult.OK)
                {
                    doPrint = true;
                }
            }
            if (doPrint == false)
            {
                return;
            }
            if (preview == false)
            {
                panelLbl.Text = "印刷中";
                panelPB.Visible = false;
                button9.Visible = false;
                wndResize();
                panel1.Visible = true;
                Refresh();
                Application.DoEvents();
            }
            string prnKey = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(prnKey, "PRINTER"));
            // Chooses the A4 entry among the printer's paper sizes. If several report A4 the last
            // one wins, and if none does the default paper stays.
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                if (ps.Kind == PaperKind.A4)
                {
                    pd.DefaultPageSettings.PaperSize = ps;
                }
            }
            pd.DefaultPageSettings.Landscape = false;
            // Negative stored margins are clamped to 0.
            int topMargin = v6.intValue(v6._getini(prnKey, "TOPMARGIN"));
            if (topMargin < 0)
            {
                topMargin = 0;
            }
            int leftMargin = v6.intValue(v6._getini(prnKey, "LEFTMARGIN"));
            if (leftMargin < 0)
            {
                leftMargin = 0;
            }
            pd.DefaultPageSettings.Margins.Top = topMargin;
            pd.DefaultPageSettings.Margins.Left = leftMargin;
            pd.PrinterSettings.Copies = 1;
            prnOutPutDataSet();
            // Removing the handler before adding it keeps prnPage subscribed once, even though
            // prnListPrn runs on every print request.
            pd.PrintPage -= new PrintPageEventHandler(prnPage);
            pd.PrintPage += new PrintPageEventHandler(prnPage);
            // PrnMax is dataSize, which includes the total row, so the total prints as the last
            // line.
            pd.PrnMax = dataSize;
            pd.PrnKensu = kensu;
            pd.PB1 = panelPB;
            pd.BUTTON1 = button9;
            pd.TOTALPAGELABEL = null;
            if (preview == true)
            {
                // Preview hands pd to the preview window, with prnSetting as its settings
                // callback, and returns without printing here.
                _900VB6LIKEMODULES.wndOutputPrnPreview.printerSetting ps = new _900VB6LIKEMODULES.wndOutputPrnPreview.printerSetting(prnSetting);
                _900VB6LIKEMODULES.wndOutputPrnPreview wp = new _900VB6LIKEMODULES.wndOutputPrnPreview(prnWndName, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, ps,
                    global::telmerel.Properties.Resources.qdeliicon,
                    global::telmerel.Properties.Resources.Ba,
                    global::telmerel.Properties.Resources.Bb,
                    global::telmerel.Properties.Resources.Bc,
                    global::telmerel.Properties.Resources.info1,
                    global::telmerel.Properties.Resources.info2,
                    global::telmerel.Properties.Resources.info3,
                    global::telmerel.Properties.Resources.info4);
                wp.ShowDialog();
                return;
            }
            pd.Print();
            panel1.Visible = false;
            // After Print, pd.Stop decides which closing message is shown.
            if (pd.Stop == true)
            {
                v6.sxMsgBox("印刷を中止しました", 4, prnWndName);
                return;
            }
            v6.sxMsgBox("印刷しました", 4, prnWndName);
        }

        /// <summary>
        /// Has no body. It runs before printing and is passed to export as the data-set step, while
        /// data is already filled by dbOpen.
        /// </summary>
        private void prnOutPutDataSet()
        {
        }

        /// <summary>
        /// Called once per page. It draws rows from pd.PrnLine onward until the page's line budget
        /// runs out.
        /// </summary>
        private void prnPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            string prnKey = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            float prnFontSize = v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(prnKey, "FONTSIZE")), 12f));
            string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (fontName.Length == 0)
            {
                fontName = _500PRNMODULES._500_Prn.fontGothic;
            }
            Font prnFont = new Font(fontName, prnFontSize);
            _500PRNMODULES._500_Prn.PRNBASICSETTING bs = pb.prnBasicSettingInitialize(e, g, prnFont);
            e.HasMorePages = false;
            bool headerFlag = true;
            int line = 0;
            int lineMax = pb.prnGetValueLineMax(v6.floatValue(v6._getini(prnKey, "LINEMAX")), 56f);
            if (pd.DefaultPageSettings.Landscape == true)
            {
                lineMax = pb.prnGetValueLineMax(v6.floatValue(v6._getini(prnKey, "LINEMAXPORTLATE")), 38f);
            }
            while (line < lineMax)
            {
                if (pd.PB1 != null)
                {
                    try
                    {
                        pd.PB1.Value = pd.PrnLine;
                    }
                    catch (Exception ex)
                    {
                    }
                }
                // HasMorePages is set before each row. It becomes false only when an iteration
                // starts with PrnLine at PrnMax.
                if (pd.PrnLine < pd.PrnMax)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    break;
                }
                // The header is drawn once per page before its first row. The heading band and
                // column rules use the same boundary list as the body rows, so they line up.
                if (headerFlag == true)
                {
                    pd.TotalPageCount++;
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
                    pb.prn2ge(2f, 0f, prnWndName, g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(74f, 0f, v6.timeNow(), g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(82f, 1f, "Page = " + v6.prnRightStr(pd.TotalPageCount.ToString(), 4), g, prnFont, Brushes.Black, bs);
                    line = 2;
                    pb.prnL3geBox(1f, line, 90f, line + 1, g, prnFont, Brushes.Gainsboro, bs);
                    pb.prn2ge(2f, line, "紹介元事業所", g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(23f, line, "紹介者名", g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(40f, line, "電話番号", g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(57f, line, "総件数", g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(68f, line, "契約中件数", g, prnFont, Brushes.Black, bs);
                    pb.prn2ge(79f, line, "解約中件数", g, prnFont, Brushes.Black, bs);
                    pb.prnL3geMatrix(new float[] { 1f, 22f, 39f, 56f, 67f, 78f, 90f }, line, g, prnFont, Pens.Black, bs);
                    line++;
                    headerFlag = false;
                }
                // pd.PrnLine indexes data directly and advances with each printed row, which
                // carries the position from page to page.
                DType row = data[pd.PrnLine];
                pb.prn2ge(2f, line, v6.prnLeftStr(row.name1, 20), g, prnFont, Brushes.Black, bs);
                pb.prn2ge(23f, line, v6.prnLeftStr(row.name2, 16), g, prnFont, Brushes.Black, bs);
                pb.prn2ge(40f, line, v6.prnLeftStr(row.tel, 16), g, prnFont, Brushes.Black, bs);
                pb.prn2ge(61f, line, v6.prnRightStr(row.total().ToString(), 4), g, prnFont, Brushes.Black, bs);
                pb.prn2ge(72f, line, v6.prnRightStr(row.keiyaku.ToString(), 4), g, prnFont, Brushes.Black, bs);
                pb.prn2ge(83f, line, v6.prnRightStr(row.kaiyaku.ToString(), 4), g, prnFont, Brushes.Black, bs);
                pb.prnL3geMatrix(new float[] { 1f, 22f, 39f, 56f, 67f, 78f, 90f }, line, g, prnFont, Pens.Black, bs);
                line++;
                pd.PrnLine++;
            }
            // A stop request ends the job after this page.
            if (pd.Stop == true)
            {
                e.HasMorePages = false;
            }
            // prnFont is created for each page and disposed here.
            prnFont.Dispose();
        }

        /// <summary>
        /// Wires four callbacks into the export window: row count, field count, data fill and
        /// prnOutPutDataSet. XLFORMAT 2 turns xlsxFormat off, and any other value keeps it on.
        /// </summary>
        private void ExcelCsvOutPut(bool excelMode)
        {
            _900VB6LIKEMODULES.wndEXCELCSVOut.getDataCount getDataCount = new _900VB6LIKEMODULES.wndEXCELCSVOut.getDataCount(ExcelCsvOutPut_getDataCount);
            _900VB6LIKEMODULES.wndEXCELCSVOut.getFieldCount getFieldCount = new _900VB6LIKEMODULES.wndEXCELCSVOut.getFieldCount(ExcelCsvOutPut_getFieldCount);
            _900VB6LIKEMODULES.wndEXCELCSVOut.getData getData = new _900VB6LIKEMODULES.wndEXCELCSVOut.getData(ExcelCsvOutPut_getData);
            _900VB6LIKEMODULES.wndEXCELCSVOut.getDataSet getDataSet = new _900VB6LIKEMODULES.wndEXCELCSVOut.getDataSet(prnOutPutDataSet);
            bool xlsxFormat = true;
            if (v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "XLFORMAT")) == 2)
            {
                xlsxFormat = false;
            }
            _900VB6LIKEMODULES.wndEXCELCSVOut wx = new _900VB6LIKEMODULES.wndEXCELCSVOut(prnWndName, prnWndName, excelMode,
                getData, getDataCount, getFieldCount, getDataSet, xlsxFormat,
                global::telmerel.Properties.Resources.qdeliicon,
                global::telmerel.Properties.Resources.Ba,
                global::telmerel.Properties.Resources.Bb,
                global::telmerel.Properties.Resources.Bc,
                global::telmerel.Properties.Resources.info1,
                global::telmerel.Properties.Resources.info2,
                global::telmerel.Properties.Resources.info3,
                global::telmerel.Properties.Resources.info4);
            wx.ShowDialog();
        }

        private int ExcelCsvOutPut_getDataCount()
        {
            // The count includes the total row.
            return dataSize;
        }

        private int ExcelCsvOutPut_getFieldCount()
        {
            // Six fields, matching the six header cells and per-row values written by
            // ExcelCsvOutPut_getData. The hidden list column 0 is not exported.
            return 6;
        }

        /// <summary>
        /// Row 0 holds the headers and data rows follow, so a data entry's line is its index plus
        /// one. STOP on the export window ends filling early.
        /// </summary>
        private bool ExcelCsvOutPut_getData(IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1)
        {
            bool result = false;
            ProgressBar progressBar = (ProgressBar)PB1;
            _900VB6LIKEMODULES.wndEXCELCSVOut wx = (_900VB6LIKEMODULES.wndEXCELCSVOut)owner;
            try
            {
                int line = 0;
                try
                {
                    progressBar.Value++;
                }
                catch (Exception ex)
                {
                }
                dataStr[line, 0] = "紹介元事業所";
                dataStr[line, 1] = "紹介者";
                dataStr[line, 2] = "電話番号";
                dataStr[line, 3] = "総件数";
                dataStr[line, 4] = "契約中件数";
                dataStr[line, 5] = "解約中件数";
                line++;
                foreach (DType row in data)
                {
                    dataStr[line, 0] = row.name1;
                    dataStr[line, 1] = row.name2;
                    dataStr[line, 2] = row.tel;
                    dataStr[line, 3] = row.total().ToString();
                    dataStr[line, 4] = row.keiyaku.ToString();
                    dataStr[line, 5] = row.kaiyaku.ToString();
                    line++;
                    Application.DoEvents();
                    if (wx.STOP == true)
                    {
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            return result;
        }
    }
}

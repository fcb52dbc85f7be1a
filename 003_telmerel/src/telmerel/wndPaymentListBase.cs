// 入金の一覧画面の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Condition boxes over a list (pattern of the wndMonitor*View lists): F1 出力 (wndMonitorListBase.Output:
    /// print / preview on PRINTER\PUBLIC, CSV / EXCEL), F7 得意先台帳 of the row's customer, F8 表示
    /// (reads the list again with the conditions), F9 閉じる; the window keeps its place under H_RegKey.
    /// </summary>
    public abstract class wndPaymentListBase : Form
    {
        /// <summary>
        /// Set in the constructor before anything else, since every helper reads it.
        /// </summary>
        protected _020_db db;
        protected _900_VB6Modules v6;
        /// <summary>
        /// Registry key under which this window stores its position and size.
        /// </summary>
        readonly string H_RegKey;
        readonly Color color;
        protected FlowLayoutPanel panel1 = new FlowLayoutPanel();
        protected LVSearch listView1 = new LVSearch();
        protected Label label1 = new Label();
        readonly Panel panel2 = new Panel();
        /// <summary>
        /// Column definitions that F1 output uses along with rows.
        /// </summary>
        readonly List<wndMonitorListBase.COLUMN> cols = new List<wndMonitorListBase.COLUMN>();
        /// <summary>
        /// Rows currently shown; the virtual list view reads rows[e.ItemIndex] on demand.
        /// </summary>
        protected List<string[]> rows = new List<string[]>();
        /// <summary>customer code of each row ("" = no customer, e.g. a total line)</summary>
        protected List<string> rowTks = new List<string>();

        protected wndPaymentListBase(string title, string regName, Color col, _020_db _db)
        {
            db = _db;
            v6 = db.v6;
            // Each window passes its own regName, so each keeps its own position and size.
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            color = col;
            // color is set first because InitializeComponent paints label1 with it.
            InitializeComponent();
            Text = title;
            Icon = Properties.Resources.qdeliicon;
            // Saved bounds are used only when both width and height are positive; otherwise the
            // window opens centred at its designed size. windowChkCenter is then called on the
            // restored bounds.
            int w = v6.intValue(v6._getini(H_RegKey, "WIDTH")), h = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
            if (w > 0 && h > 0)
            {
                StartPosition = FormStartPosition.Manual;
                SetBounds(v6.intValue(v6._getini(H_RegKey, "LEFT")), v6.intValue(v6._getini(H_RegKey, "TOP")), w, h);
                v6.windowChkCenter(this);
            }
            KeyPreview = true;
            KeyDown += FormKeyDown;
            // Enter and Escape key presses are marked handled, so they do not reach the controls
            // as characters.
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += (s, e) =>
            {
                // Only a normal window state is saved, so minimized or maximized bounds never
                // overwrite the saved ones.
                if (WindowState != FormWindowState.Normal) return;
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", Height.ToString());
                v6._putini(H_RegKey, "WIDTH", Width.ToString());
            };
            Shown += (s, e) =>
            {
                v6.windowButtonInitialize(this);
                // Loads the list through F8 when the window is shown. On a window with no F8
                // button, nothing happens (see the button check in functionMenu).
                functionMenu(8);
            };
        }

        /// <summary>Reads the list for the conditions shown (F8).</summary>
        protected abstract void Reload();

        /// <summary>
        /// A caption label followed by a named text box in the flowing panel; Val looks the box up
        /// by that name.
        /// </summary>
        protected TextBox Field(string name, string caption, string value, int width)
        {
            panel1.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 8, 0, 0) });
            TextBox t = new TextBox { Name = name, Text = value ?? "", Width = width };
            panel1.Controls.Add(t);
            return t;
        }

        protected CheckBox Check(string name, string caption, bool value)
        {
            CheckBox c = new CheckBox { Name = name, Text = caption, Checked = value, AutoSize = true, Margin = new Padding(8, 6, 0, 0) };
            panel1.Controls.Add(c);
            return c;
        }

        protected ComboBox Choice(string name, string caption, int value, params string[] items)
        {
            panel1.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 8, 0, 0) });
            ComboBox c = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 170 };
            c.Items.AddRange(items);
            // value counts from 1 and is clamped to the items. With three items, 1 selects index
            // 0, 0 also selects 0, and 5 selects 2.
            c.SelectedIndex = Math.Max(0, Math.Min(items.Length - 1, value - 1));
            panel1.Controls.Add(c);
            return c;
        }

        protected string Val(string name)
        {
            // Reads a box's text by control name, trimmed.
            return v6.srTrim(panel1.Controls[name]?.Text);
        }

        /// <summary>code v within v1..v2 ("" = open), as numbers</summary>
        internal static bool InRange(_900_VB6Modules v6, string v, string v1, string v2)
        {
            // Codes compare as numbers, so "12" lies in "5".."20", although as text "12" sorts
            // before "5". An empty bound leaves that side open.
            return (v1.Length == 0 || v6.intValue(v) >= v6.intValue(v1)) && (v2.Length == 0 || v6.intValue(v) <= v6.intValue(v2));
        }

        /// <summary>
        /// Boxes of a PAYMENTMONITORWHERE: dates, customer, (courses,) the six settlement kinds
        /// (PaymentClass.BANKSETTING), (sort).
        /// </summary>
        protected void WhereFields(_008_Calc.PAYMENTMONITORWHERE w, bool courses, bool sort)
        {
            Field("txtDate1", "日付", w.date1, 110);
            Field("txtDate2", "～", w.date2, 110);
            Field("txtTksCode", "得意先", w.tksCode, 80);
            if (courses)
            {
                Field("txtHCourse1", "配達コース", w.hCourse1, 50);
                Field("txtHCourse2", "～", w.hCourse2, 50);
                Field("txtSCourse1", "集金コース", w.sCourse1, 50);
                Field("txtSCourse2", "～", w.sCourse2, 50);
            }
            // The six kinds follow BANKSETTING order as chkKind0 to chkKind5, and Where reads them
            // back by the same index, so the two orders must match.
            bool[] b = { w.syukin, w.futo, w.jisan, w.furikomi, w.hikiotoshi, w.hoka };
            for (int i = 0; i < b.Length; i++) Check("chkKind" + i, _020_db_PaymentClass.BANKSETTING[i], b[i]);
            // The sort choice exists only when sort is true.
            if (sort) Choice("cmbSort", "集計", w.sort, "1:入金種別", "2:配達コース別", "3:集金コース別");
        }

        protected _008_Calc.PAYMENTMONITORWHERE Where()
        {
            Func<int, bool> k = i => ((CheckBox)panel1.Controls["chkKind" + i]).Checked;
            // as gives null when there is no sort box, and Where then uses sort 1.
            ComboBox s = panel1.Controls["cmbSort"] as ComboBox;
            return new _008_Calc.PAYMENTMONITORWHERE
            {
                date1 = Val("txtDate1"), date2 = Val("txtDate2"), tksCode = Val("txtTksCode"), hCourse1 = Val("txtHCourse1"), hCourse2 = Val("txtHCourse2"),
                sCourse1 = Val("txtSCourse1"), sCourse2 = Val("txtSCourse2"), syukin = k(0), futo = k(1), jisan = k(2), furikomi = k(3), hikiotoshi = k(4), hoka = k(5),
                sort = s == null ? 1 : s.SelectedIndex + 1
            };
        }

        /// <summary>chars: width in half-width characters (list and print); right: numbers</summary>
        protected void Column(string caption, int chars, bool right)
        {
            cols.Add(new wndMonitorListBase.COLUMN { Caption = caption, Chars = chars, Right = right });
            // Screen width is 10 pixels per character plus 12; for example, 8 characters give 92
            // pixels.
            listView1.Columns.Add(caption, chars * 10 + 12, right ? HorizontalAlignment.Right : HorizontalAlignment.Left);
        }

        protected void Key(int n, string caption)
        {
            // Buttons sit in key order, 112 pixels apart: F1 at 4, F5 at 452. The name "button" +
            // n is what functionMenu checks.
            Button b = new Button { Name = "button" + n, Text = " F" + n + ":" + caption, TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(4 + (n - 1) * 112, 4, 108, 38),
                UseVisualStyleBackColor = true, TabStop = false, Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128) };
            // Each lambda captures its own n, so every button calls its own key number.
            b.Click += (s, e) => functionMenu(n);
            panel2.Controls.Add(b);
        }

        protected void ShowRows(List<string[]> r, List<string> tks)
        {
            rows = r;
            rowTks = tks;
            listView1.VirtualListSize = 0;
            // Setting the size to 0 first makes the list view redraw even when the row count has
            // not changed.
            listView1.VirtualListSize = rows.Count;
            label1.Text = "  " + rows.Count + " 件";
        }

        protected string TksOfRow()
        {
            // rowTks is indexed like rows, so this is the customer of the selected row, or "" with
            // no selection.
            return listView1.SelectedIndices.Count > 0 ? rowTks[listView1.SelectedIndices[0]] : "";
        }

        protected virtual void functionMenu(int index)
        {
            // A key with no button on this window is ignored, including F8 on Shown.
            if (panel2.Controls["button" + index] == null) return;
            switch (index)
            {
                // Every row is passed as unmarked.
                case 1: wndMonitorListBase.Output(this, db, color, db.Md.prnSetting_public, Text, cols, rows, rows.Select(x => false).ToList()); break;
                case 7:
                    string tks = TksOfRow();
                    if (tks.Length > 0) new wndTks(1, db.Tks.GetIndex(tks), "", "", "", db).Show();
                    break;
                case 8:
                    Cursor = Cursors.WaitCursor;
                    // The wait cursor covers the whole read.
                    Reload();
                    Cursor = Cursors.Default;
                    break;
                case 9: Close(); break;
            }
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Function keys go through wndGridEdit.FKey with FormKeyDown before the default key
            // handling.
            return wndGridEdit.FKey(this, keyData, FormKeyDown) || base.ProcessCmdKey(ref msg, keyData);
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F9 centres the window. F1 to F9 without Shift map to keys 1 to 9, for example
            // F5 to 5, and that includes Ctrl with F1 to F8.
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9 && !e.Shift) functionMenu(e.KeyCode - Keys.F1 + 1);
        }

        /// <summary>
        /// The list view is added first so that, with WinForms docking, it fills what the top
        /// panel, the count label and the button bar leave.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
            panel1.Dock = DockStyle.Top;
            panel1.AutoSize = true;
            panel1.Padding = new Padding(4);
            label1.Dock = DockStyle.Top;
            label1.Height = 26;
            label1.ForeColor = Color.White;
            label1.BackColor = color;
            label1.TextAlign = ContentAlignment.MiddleLeft;
            listView1.Name = "listView1";
            listView1.Dock = DockStyle.Fill;
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.HideSelection = false;
            listView1.MultiSelect = false;
            listView1.VirtualMode = true;
            listView1.RetrieveVirtualItem += (s, e) => e.Item = new ListViewItem(rows[e.ItemIndex]);
            listView1.DoubleClick += (s, e) => functionMenu(7);
            panel2.Dock = DockStyle.Bottom;
            panel2.Height = 46;
            Controls.Add(listView1);
            Controls.Add(label1);
            Controls.Add(panel1);
            Controls.Add(panel2);
            ClientSize = new Size(1020, 600);
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}

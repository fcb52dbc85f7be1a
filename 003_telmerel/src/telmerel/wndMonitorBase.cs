// 帳票の条件画面（条件＋キー）の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Condition boxes over a row of F-key buttons. As a condition window of a report view (P-cond):
    /// F7 表示 opens the result (Run) and closes this window, whose record the view's F8 戻る brings
    /// back; F9 閉じる. wndMonitorListBase adds the list. Place under H_RegKey.
    /// </summary>
    public abstract class wndMonitorBase : Form
    {
        protected _020_db db;
        protected _900_VB6Modules v6;
        protected readonly string H_RegKey;
        protected FlowLayoutPanel panel1 = new FlowLayoutPanel();
        protected Panel panel2 = new Panel();

        /// <summary>list: a sizeable window whose keys the subclass sets; else a condition window with F7 表示 / F9 閉じる</summary>
        protected wndMonitorBase(string title, string regName, _020_db _db, bool list = false)
        {
            db = _db;
            v6 = db.v6;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            InitializeComponent();
            Text = title;
            Icon = Properties.Resources.qdeliicon;
            if (v6._getini(H_RegKey, "TOP").Length > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(v6.intValue(v6._getini(H_RegKey, "LEFT")), v6.intValue(v6._getini(H_RegKey, "TOP")));
                if (list && v6.intValue(v6._getini(H_RegKey, "WIDTH")) > 0) Size = new Size(v6.intValue(v6._getini(H_RegKey, "WIDTH")), v6.intValue(v6._getini(H_RegKey, "HEIGHT")));
                v6.windowChkCenter(this);
            }
            KeyPreview = true;
            KeyDown += FormKeyDown;
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == (char)27) e.Handled = true; };
            FormClosing += (s, e) =>
            {
                if (WindowState != FormWindowState.Normal) return;
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
                if (!list) return;
                v6._putini(H_RegKey, "HEIGHT", Height.ToString());
                v6._putini(H_RegKey, "WIDTH", Width.ToString());
            };
            if (list) return;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Load += (s, e) => ClientSize = new Size(ClientSize.Width, panel1.Height + panel2.Height);
            Key(7, "表示");
            Key(9, "閉じる");
        }

        /// <summary>Opens the result of the conditions shown (F7); false keeps the window (a box is wrong).</summary>
        protected virtual bool Run() { return false; }

        protected virtual void functionMenu(int index)
        {
            if (index == 7 && Run()) Close();
            else if (index == 9) Close();
        }

        protected TextBox Field(string name, string caption, string value, int width)
        {
            panel1.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 8, 0, 0) });
            TextBox t = new TextBox { Name = name, Text = value ?? "", Width = width };
            panel1.Controls.Add(t);
            return t;
        }

        /// <summary>value: the 1-based choice</summary>
        protected ComboBox Choice(string name, string caption, int value, params string[] items)
        {
            panel1.Controls.Add(new Label { Text = caption, AutoSize = true, Margin = new Padding(8, 8, 0, 0) });
            ComboBox c = new ComboBox { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
            c.Items.AddRange(items);
            c.SelectedIndex = Math.Max(0, Math.Min(items.Length - 1, value - 1));
            panel1.Controls.Add(c);
            return c;
        }

        /// <summary>the next box starts a new line</summary>
        protected void Break()
        {
            panel1.SetFlowBreak(panel1.Controls[panel1.Controls.Count - 1], true);
        }

        protected string Val(string name) { return v6.srTrim(panel1.Controls[name]?.Text); }

        protected int Sel(string name) { return ((ComboBox)panel1.Controls[name]).SelectedIndex + 1; }

        /// <summary>
        /// Boxes of a period report: txtStartDate-txtEndDate, txtCourse1-2 (course slot of the window),
        /// and with items txtMaker, txtItemClass, txtItem1-2.
        /// </summary>
        protected void RangeFields(string startDate, string endDate, string course1, string course2, bool items, string maker, string itemClass, string item1, string item2)
        {
            Field("txtStartDate", "期間", startDate, 110);
            Field("txtEndDate", "～", endDate, 110);
            Break();
            Field("txtCourse1", "コース", course1, 50);
            Field("txtCourse2", "～", course2, 50);
            if (!items) return;
            Break();
            Field("txtMaker", "メーカー", maker, 50);
            Field("txtItemClass", "商品分類", itemClass, 50);
            Field("txtItem1", "商品", item1, 70);
            Field("txtItem2", "～", item2, 70);
        }

        protected void RangeFields(_008_Calc.MONITORRANGECONDITIONS c, bool items)
        {
            RangeFields(c.startDate, c.endDate, c.course1, c.course2, items, c.maker, c.itemClass, c.item1, c.item2);
        }

        /// <summary>false (with a message, the box focused) when a date box holds no date yyyy/MM/dd or the period runs backwards</summary>
        protected bool DateOk(params string[] names)
        {
            foreach (string n in names)
            {
                if (v6.isDate(Val(n))) continue;
                v6.sxMsgBoxCritical("日付を正しく入力して下さい", Text);
                panel1.Controls[n].Focus();
                return false;
            }
            if (names.Length < 2 || string.CompareOrdinal(Val(names[0]), Val(names[1])) <= 0) return true;
            v6.sxMsgBoxCritical("期間を正しく入力して下さい", Text);
            return false;
        }

        /// <summary>the number of days of the box; false (with a message) unless 1-366 (the route sheet's arrays hold 366 days)</summary>
        protected bool DaysOk(string name, out int days)
        {
            days = v6.intValue(Val(name));
            if (days >= 1 && days <= 366) return true;
            v6.sxMsgBoxCritical("日数は1～366日で入力して下さい", Text);
            return false;
        }

        /// <summary>Boxes of a bill month range: txtYear1/txtMonth1 - txtYear2/txtMonth2.</summary>
        protected void MonthFields(string year1, string month1, string year2, string month2)
        {
            Field("txtYear1", "年月", year1, 50);
            Field("txtMonth1", "/", month1, 30);
            Field("txtYear2", "～", year2, 50);
            Field("txtMonth2", "/", month2, 30);
        }

        /// <summary>the month range as yyyymm; false (with a message) when a box holds no year / month or the range runs backwards</summary>
        protected bool MonthOk(out int ym1, out int ym2)
        {
            int m1 = v6.intValue(Val("txtMonth1")), m2 = v6.intValue(Val("txtMonth2"));
            ym1 = v6.intValue(Val("txtYear1")) * 100 + m1;
            ym2 = v6.intValue(Val("txtYear2")) * 100 + m2;
            if (ym1 >= 100 && ym2 >= 100 && m1 >= 1 && m1 <= 12 && m2 >= 1 && m2 <= 12 && ym1 <= ym2) return true;
            v6.sxMsgBoxCritical("年月を正しく入力して下さい", Text);
            return false;
        }

        /// <summary>the range boxes as a new record; tksCode = the customers of the course range in route order</summary>
        protected T Range<T>(int slot) where T : _008_Calc.MONITORRANGECONDITIONS, new()
        {
            string[] tks = Customers(db, slot, Val("txtCourse1"), Val("txtCourse2")).ToArray();
            return new T
            {
                startDate = Val("txtStartDate"), endDate = Val("txtEndDate"), course1 = Val("txtCourse1"), course2 = Val("txtCourse2"),
                maker = Val("txtMaker"), itemClass = Val("txtItemClass"), item1 = Val("txtItem1"), item2 = Val("txtItem2"), tksCode = tks, tksCodeSize = tks.Length
            };
        }

        /// <summary>the slot itself (0-7), else the first (last) delivery course slot, else 0</summary>
        internal static int Slot(_020_db db, int courseNo, bool last)
        {
            if (courseNo >= 0 && courseNo < 8) return courseNo;
            int slot = -1;
            for (int i = 0; i < 8; i++)
            {
                if (db.CourseBase.CourseTypeGet(i) == _020_db_CourseBase.TYPE.HAITATSU && (slot < 0 || last)) slot = i;
            }
            return Math.Max(slot, 0);
        }

        /// <summary>
        /// Customers whose course of the slot lies in course1..course2 (numbers, "" = open) in route
        /// order (course, route number, code), the order wndMonitorDeliveryView groups them in.
        /// </summary>
        internal static List<string> Customers(_020_db db, int slot, string course1, string course2)
        {
            _900_VB6Modules v6 = db.v6;
            return db.Tks.List().Where(x => wndPaymentListBase.InRange(v6, x.CourseCode[slot], course1, course2))
                .OrderBy(x => v6.getINDEXKETA(x.CourseCode[slot]) + v6.getINDEXKETA(x.CourseNum[slot]) + v6.getINDEXKETA(x.Code), StringComparer.Ordinal).Select(x => x.Code).ToList();
        }

        /// <summary>a button "Fn:caption" after the others; F9 sits at the right edge</summary>
        protected void Key(int n, string caption)
        {
            Button b = new Button { Name = "button" + n, Text = " F" + n + ":" + caption, TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true, TabStop = false,
                Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128), Size = new Size(n == 9 ? 104 : 124, 31) };
            b.Location = n == 9 ? new Point(panel2.Width - 108, 6) : new Point(4 + panel2.Controls.OfType<Button>().Count(x => x.Name != "button9") * 128, 6);
            b.Anchor = n == 9 ? AnchorStyles.Top | AnchorStyles.Right : AnchorStyles.Top | AnchorStyles.Left;
            b.Click += (s, e) => functionMenu(n);
            panel2.Controls.Add(b);
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.Escape) functionMenu(9);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9 && !e.Shift && panel2.Controls["button" + (e.KeyCode - Keys.F1 + 1)] != null) functionMenu(e.KeyCode - Keys.F1 + 1);
            else if (e.KeyCode == Keys.Return && ActiveControl is TextBox) SelectNextControl(ActiveControl, true, true, true, true);
            else return;
            e.Handled = true;
        }

        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
            panel1.Dock = DockStyle.Top;
            panel1.AutoSize = true;
            panel1.Padding = new Padding(4, 4, 4, 8);
            panel2.Dock = DockStyle.Bottom;
            panel2.Height = 43;
            Controls.Add(panel1);
            Controls.Add(panel2);
            ClientSize = new Size(660, 200);
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(true);
        }
    }
}

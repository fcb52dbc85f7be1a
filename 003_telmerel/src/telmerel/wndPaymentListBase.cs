// 入金の一覧画面の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Condition boxes over a list (pattern of the wndMonitor*View lists): F1 出力 (wndOutputPrnSel:
    /// print / preview on PRINTER\PUBLIC, CSV / EXCEL), F7 得意先台帳 of the row's customer, F8 表示
    /// (reads the list again with the conditions), F9 閉じる; the window keeps its place under H_RegKey.
    /// </summary>
    public abstract class wndPaymentListBase : Form
    {
        protected _020_db db;
        protected _900_VB6Modules v6;
        readonly string H_RegKey;
        readonly Color color;
        protected FlowLayoutPanel panel1 = new FlowLayoutPanel();
        protected LVSearch listView1 = new LVSearch();
        protected Label label1 = new Label();
        readonly Panel panel2 = new Panel();
        readonly List<Tuple<string, int, bool>> cols = new List<Tuple<string, int, bool>>();
        protected List<string[]> rows = new List<string[]>();
        /// <summary>customer code of each row ("" = no customer, e.g. a total line)</summary>
        protected List<string> rowTks = new List<string>();

        protected wndPaymentListBase(string title, string regName, Color col, _020_db _db)
        {
            db = _db;
            v6 = db.v6;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            color = col;
            InitializeComponent();
            Text = title;
            Icon = Properties.Resources.qdeliicon;
            int w = v6.intValue(v6._getini(H_RegKey, "WIDTH")), h = v6.intValue(v6._getini(H_RegKey, "HEIGHT"));
            if (w > 0 && h > 0)
            {
                StartPosition = FormStartPosition.Manual;
                SetBounds(v6.intValue(v6._getini(H_RegKey, "LEFT")), v6.intValue(v6._getini(H_RegKey, "TOP")), w, h);
                v6.windowChkCenter(this);
            }
            KeyPreview = true;
            KeyDown += FormKeyDown;
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += (s, e) =>
            {
                if (WindowState != FormWindowState.Normal) return;
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", Height.ToString());
                v6._putini(H_RegKey, "WIDTH", Width.ToString());
            };
            Shown += (s, e) =>
            {
                v6.windowButtonInitialize(this);
                functionMenu(8);
            };
        }

        /// <summary>Reads the list for the conditions shown (F8).</summary>
        protected abstract void Reload();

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
            c.SelectedIndex = Math.Max(0, Math.Min(items.Length - 1, value - 1));
            panel1.Controls.Add(c);
            return c;
        }

        protected string Val(string name)
        {
            return v6.srTrim(panel1.Controls[name]?.Text);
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
            bool[] b = { w.syukin, w.futo, w.jisan, w.furikomi, w.hikiotoshi, w.hoka };
            for (int i = 0; i < b.Length; i++) Check("chkKind" + i, _020_db_PaymentClass.BANKSETTING[i], b[i]);
            if (sort) Choice("cmbSort", "集計", w.sort, "1:入金種別", "2:配達コース別", "3:集金コース別");
        }

        protected _008_Calc.PAYMENTMONITORWHERE Where()
        {
            Func<int, bool> k = i => ((CheckBox)panel1.Controls["chkKind" + i]).Checked;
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
            cols.Add(Tuple.Create(caption, chars, right));
            listView1.Columns.Add(caption, chars * 10 + 12, right ? HorizontalAlignment.Right : HorizontalAlignment.Left);
        }

        protected void Key(int n, string caption)
        {
            Button b = new Button { Name = "button" + n, Text = " F" + n + ":" + caption, TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(4 + (n - 1) * 112, 4, 108, 38),
                UseVisualStyleBackColor = true, TabStop = false, Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128) };
            b.Click += (s, e) => functionMenu(n);
            panel2.Controls.Add(b);
        }

        protected void ShowRows(List<string[]> r, List<string> tks)
        {
            rows = r;
            rowTks = tks;
            listView1.VirtualListSize = 0;
            listView1.VirtualListSize = rows.Count;
            label1.Text = "  " + rows.Count + " 件";
        }

        protected string TksOfRow()
        {
            return listView1.SelectedIndices.Count > 0 ? rowTks[listView1.SelectedIndices[0]] : "";
        }

        protected virtual void functionMenu(int index)
        {
            if (panel2.Controls["button" + index] == null) return;
            switch (index)
            {
                case 1: Output(); break;
                case 7:
                    string tks = TksOfRow();
                    if (tks.Length > 0) new wndTks(1, db.Tks.GetIndex(tks), "", "", "", db).Show();
                    break;
                case 8:
                    Cursor = Cursors.WaitCursor;
                    Reload();
                    Cursor = Cursors.Default;
                    break;
                case 9: Close(); break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9 && !e.Shift) functionMenu(e.KeyCode - Keys.F1 + 1);
        }

        void Output()
        {
            wndOutputPrnSel w = new wndOutputPrnSel(Left, Top, Width, Height, Text, color, new wndOutputPrnSel.prnSetting(db.Md.prnSetting_public), db);
            if (w.ShowDialog(this) != DialogResult.OK || rows.Count == 0) return;
            switch (w.result)
            {
                case 1: Print(false); break;
                case 2: Print(true); break;
                case 3:
                case 4:
                    new wndEXCELCSVOut(Text, Text, w.result == 4, Export, () => rows.Count, () => cols.Count, () => { },
                        v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "XLFORMAT")) != 2, Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb,
                        Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(this);
                    break;
            }
        }

        bool Export(IWin32Window owner, ref string[,] data, int count, int fields, object PB1)
        {
            for (int j = 0; j < fields; j++) data[0, j] = cols[j].Item1;
            for (int i = 0; i < count && !((wndEXCELCSVOut)owner).STOP; i++)
            {
                for (int j = 0; j < fields; j++) data[i + 1, j] = rows[i][j];
            }
            return false;
        }

        string PrnLine(string[] r)
        {
            return string.Join(" ", cols.Select((c, i) => c.Item3 ? v6.prnRightStr(r[i], c.Item2) : v6.prnLeftStr(r[i], c.Item2)));
        }

        void Print(bool preview)
        {
            if (!preview && v6.sxMsgBox(Text + "を印刷します", 17, Text) != DialogResult.OK) return;
            const string reg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            _500_Prn pb = new _500_Prn();
            sxPrintDocument pd = new sxPrintDocument();
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(reg, "PRINTER"));
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                if (ps.Kind == PaperKind.A4) pd.DefaultPageSettings.PaperSize = ps;
            }
            float right = 1 + cols.Sum(c => c.Item2 + 1);
            bool landscape = right > 94;
            pd.DefaultPageSettings.Landscape = landscape;
            pd.DefaultPageSettings.Margins.Top = Math.Max(0, v6.intValue(v6._getini(reg, "TOPMARGIN")));
            pd.DefaultPageSettings.Margins.Left = Math.Max(0, v6.intValue(v6._getini(reg, "LEFTMARGIN")));
            pd.PrnMax = rows.Count;
            string now = v6.timeNow(), head = PrnLine(cols.Select(c => c.Item1).ToArray());
            pd.PrintPage += (s, e) =>
            {
                Graphics g = e.Graphics;
                g.PageUnit = GraphicsUnit.Pixel;
                string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
                if (fontName.Length == 0) fontName = _500_Prn.fontGothic;
                using (Font f = new Font(fontName, v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(reg, "FONTSIZE")), 12))))
                {
                    _500_Prn.PRNBASICSETTING k = pb.prnBasicSettingInitialize(e, g, f);
                    int maxLine = pb.prnGetValueLineMax(v6.floatValue(v6._getini(reg, landscape ? "LINEMAXPORTLATE" : "LINEMAX")), landscape ? _500_Prn.DEFAULTPRNLINEMAX_YOKO : _500_Prn.DEFAULTPRNLINEMAX_TATE);
                    pd.TotalPageCount++;
                    pb.prn2ge(1, 0, Text, g, f, Brushes.Black, k);
                    pb.prn2ge(Math.Max(30, right - 28), 0, now + "  P." + pd.TotalPageCount, g, f, Brushes.Black, k);
                    pb.prnL3geBox(1, 1, right, 2, g, f, Brushes.Gainsboro, k);
                    pb.prn2ge(1, 1, head, g, f, Brushes.Black, k);
                    for (int n = 2; pd.PrnLine < pd.PrnMax && n < maxLine; n++, pd.PrnLine++) pb.prn2ge(1, n, PrnLine(rows[pd.PrnLine]), g, f, Brushes.Black, k);
                    e.HasMorePages = pd.PrnLine < pd.PrnMax && !pd.Stop;
                }
            };
            if (preview)
            {
                new wndOutputPrnPreview(Text, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, new wndOutputPrnPreview.printerSetting(db.Md.prnSetting_public), Properties.Resources.qdeliicon,
                    Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(this);
            }
            else
            {
                pd.Print();
                v6.sxMsgBox(pd.Stop ? "印刷を中止しました" : "印刷しました", 4, Text);
            }
        }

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

using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ClosedXML.Excel;

namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// CSV / EXCEL出力 of a list view. F1 calls getDataSet, allocates string[getDataCount() + 1,
    /// getFieldCount()] (row 0 = headings), lets getData fill it and writes the file named in the
    /// path box (F2 browses). F9 sets STOP while getData runs (nothing is written then) and closes
    /// otherwise. getData returns true on an error. EXCEL is written as .xlsx; ClosedXML cannot
    /// write the old .xls, so with xlsx false (XLFORMAT 2) it is written as CSV, which old Excel opens.
    /// </summary>
    public class wndEXCELCSVOut : Form
    {
        public delegate bool getData(IWin32Window owner, ref string[,] dataStr, int dataCount, int dataFieldCount, object PB1);
        public delegate int getDataCount();
        public delegate int getFieldCount();
        public delegate void getDataSet();

        public bool STOP { get; private set; }

        private readonly _900_VB6Modules v6;
        private readonly getData gd;
        private readonly getDataCount gc;
        private readonly getFieldCount gf;
        private readonly getDataSet gs;
        private readonly bool excel;
        private bool running = false;
        private Label label1;
        private TextBox textBox1;
        private ProgressBar progressBar1;
        private Button button1;
        private Button button2;
        private Button button99;

        public wndEXCELCSVOut(string title, string fileTitle, bool excelMode, getData _gd, getDataCount _gc, getFieldCount _gf, getDataSet _gs, bool xlsx,
            Icon icon, Bitmap Ba, Bitmap Bb, Bitmap Bc, Bitmap info1, Bitmap info2, Bitmap info3, Bitmap info4)
        {
            InitializeComponent();
            v6 = new _900_VB6Modules(Ba, Bb, Bc, info1, info2, info3, info4);
            gd = _gd;
            gc = _gc;
            gf = _gf;
            gs = _gs;
            excel = excelMode && xlsx;
            Text = title + (excelMode ? " - EXCEL出力" : " - CSV出力");
            Icon = icon;
            label1.Text = Text;
            textBox1.Text = v6.desktop() + "\\" + fileTitle + (excel ? ".xlsx" : ".csv");

            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyDown += FormKeyDown;
            KeyPress += FormKeyPress;
            FormClosing += (s, e) => { if (running) { STOP = true; e.Cancel = true; } };
            KeyPreview = true;
        }

        private void functionMenu(int index)
        {
            if (running)
            {
                if (index == 99) STOP = true;
                return;
            }
            switch (index)
            {
                case 1: output(); break;
                case 2:
                    using (var d = new SaveFileDialog { FileName = textBox1.Text, Filter = excel ? "Excel ブック|*.xlsx" : "CSV ファイル|*.csv" })
                        if (d.ShowDialog(this) == DialogResult.OK) textBox1.Text = d.FileName;
                    break;
                case 99: Close(); break;
            }
        }

        private void output()
        {
            running = true;
            STOP = false;
            button99.Text = "  F9:中止";
            gs();
            int n = gc(), f = gf();
            string[,] data = new string[n + 1, f];
            progressBar1.Maximum = n + 1;
            progressBar1.Value = 0;
            bool error = gd(this, ref data, n, f, progressBar1);
            running = false;
            button99.Text = "  F9:閉じる";
            if (STOP) v6.sxMsgBoxInfo("出力を中止しました", Text);
            else if (error || !save(textBox1.Text, data)) v6.sxMsgBoxCritical("出力できませんでした", Text);
            else
            {
                v6.sxMsgBoxInfo(textBox1.Text + "\r\nに出力しました", Text);
                DialogResult = DialogResult.OK;
                Close();
            }
            progressBar1.Value = 0;
        }

        private bool save(string path, string[,] data)
        {
            try
            {
                if (excel)
                {
                    using (var wb = new XLWorkbook())
                    {
                        IXLWorksheet ws = wb.Worksheets.Add("Sheet1");
                        for (int r = 0; r < data.GetLength(0); r++)
                            for (int c = 0; c < data.GetLength(1); c++) ws.Cell(r + 1, c + 1).SetValue(data[r, c] ?? "");
                        wb.SaveAs(path);
                    }
                    return true;
                }
                var csv = new Csv { OverWrite = true };
                for (int r = 0; r < data.GetLength(0); r++)
                {
                    object[] row = new object[data.GetLength(1)];
                    for (int c = 0; c < row.Length; c++) row[c] = data[r, c] ?? "";
                    csv.Add(row);
                }
                return csv.Save(path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1: functionMenu(1); break;
                case Keys.F2: functionMenu(2); break;
                case Keys.F9:
                    if (!running && (ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(99);
                    break;
                case Keys.Escape: functionMenu(99); break;
            }
        }

        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == (char)27 || e.KeyChar == '\t') e.Handled = true;
        }

        private void InitializeComponent()
        {
            Font font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            SuspendLayout();
            label1 = new Label { Name = "label1", Font = font, ForeColor = Color.White, BackColor = Color.RoyalBlue, Location = new Point(6, 8), Size = new Size(520, 26), TextAlign = ContentAlignment.MiddleLeft };
            textBox1 = new TextBox { Name = "textBox1", Font = font, Location = new Point(6, 42), Size = new Size(520, 24) };
            progressBar1 = new ProgressBar { Name = "progressBar1", Location = new Point(6, 74), Size = new Size(520, 16) };
            button1 = new Button { Name = "button1", Text = "  F1:出力", Font = font, Location = new Point(6, 98), Size = new Size(110, 38), TextAlign = ContentAlignment.MiddleLeft };
            button1.Click += (s, e) => functionMenu(1);
            button2 = new Button { Name = "button2", Text = "  F2:参照", Font = font, Location = new Point(120, 98), Size = new Size(110, 38), TextAlign = ContentAlignment.MiddleLeft };
            button2.Click += (s, e) => functionMenu(2);
            button99 = new Button { Name = "button99", Text = "  F9:閉じる", Font = font, Location = new Point(416, 98), Size = new Size(110, 38), TextAlign = ContentAlignment.MiddleLeft };
            button99.Click += (s, e) => functionMenu(99);
            Controls.AddRange(new Control[] { label1, textBox1, progressBar1, button1, button2, button99 });
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(532, 142);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "wndEXCELCSVOut";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}

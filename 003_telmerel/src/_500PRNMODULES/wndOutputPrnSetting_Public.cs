/*
 * Loads the PRINTER value and five numeric settings from the registry key into a printer list and
 * five text boxes. F5 writes them back as strings. functionMenu is the single way out: index 5
 * saves and sets OK, and any other index only closes, keeping the Cancel result set in the
 * constructor. KeyPreview lets the form see function keys before the focused control does.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace _500PRNMODULES
{
    /// <summary>
    /// 一般帳票プリンタ設定: edits the values the list prints read under regKey. PRINTER is chosen
    /// from the installed printers; an empty number means the printing default (FONTSIZE 12,
    /// LINEMAX 56 portrait, LINEMAXPORTLATE 38 landscape, margins 0 in 1/100 inch).
    /// F5 writes them all and closes with OK; F9 or Escape closes with Cancel.
    /// </summary>
    public class wndOutputPrnSetting_Public : Form
    {
        private static readonly string[] NAMES = { "FONTSIZE", "LINEMAX", "LINEMAXPORTLATE", "TOPMARGIN", "LEFTMARGIN" };
        private static readonly string[] CAPTIONS = { "文字サイズ (12)", "行数 縦 (56)", "行数 横 (38)", "上余白 (1/100インチ)", "左余白 (1/100インチ)" };

        private readonly string regKey;
        private readonly _900_VB6Modules v6;
        private ComboBox comboBox1;
        /// <summary>
        /// Position i matches NAMES[i] and CAPTIONS[i], both in InitializeComponent and when
        /// loading and saving.
        /// </summary>
        private TextBox[] textBoxes = new TextBox[NAMES.Length];
        private Button button5;
        private Button button99;

        public wndOutputPrnSetting_Public(string _regKey, string title, _900_VB6Modules _v6, Icon icon)
        {
            InitializeComponent();
            regKey = _regKey;
            v6 = _v6;
            Text = title;
            Icon = icon;
            // Setting Cancel up front means any close that does not save reports Cancel.
            DialogResult = DialogResult.Cancel;

            foreach (string p in PrinterSettings.InstalledPrinters) comboBox1.Items.Add(p);
            comboBox1.SelectedItem = new _500_Prn().prnGetEnabledPrinter(v6._getini(regKey, "PRINTER"));
            for (int i = 0; i < NAMES.Length; i++) textBoxes[i].Text = v6._getini(regKey, NAMES[i]);

            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyDown += FormKeyDown;
            KeyPress += FormKeyPress;
            KeyPreview = true;
        }

        private void functionMenu(int index)
        {
            if (index == 5)
            {
                // With no printer selected, "" is stored.
                v6._putini(regKey, "PRINTER", comboBox1.SelectedItem ?? "");
                // Text is only trimmed, not checked, so non-numeric input is saved as typed.
                for (int i = 0; i < NAMES.Length; i++) v6._putini(regKey, NAMES[i], textBoxes[i].Text.Trim());
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F5: functionMenu(5); break;
                case Keys.F9:
                    // Ctrl+F9 re-centres the window instead of closing it.
                    if ((ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(99);
                    break;
                case Keys.Escape: functionMenu(99); break;
            }
        }

        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter, Escape and Tab are marked handled so they do not reach the text boxes as
            // characters. Escape still closes the window through KeyDown.
            if (e.KeyChar == '\r' || e.KeyChar == (char)27 || e.KeyChar == '\t') e.Handled = true;
        }

        private void InitializeComponent()
        {
            Font font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            SuspendLayout();
            Controls.Add(new Label { Text = "プリンタ", Font = font, Location = new Point(10, 14), Size = new Size(190, 20) });
            comboBox1 = new ComboBox { Name = "comboBox1", DropDownStyle = ComboBoxStyle.DropDownList, Font = font, Location = new Point(200, 10), Size = new Size(260, 24) };
            Controls.Add(comboBox1);
            for (int i = 0; i < NAMES.Length; i++)
            {
                Controls.Add(new Label { Text = CAPTIONS[i], Font = font, Location = new Point(10, 48 + i * 32), Size = new Size(190, 20) });
                textBoxes[i] = new TextBox { Name = NAMES[i], Font = font, Location = new Point(200, 44 + i * 32), Size = new Size(80, 24), TextAlign = HorizontalAlignment.Right };
                Controls.Add(textBoxes[i]);
            }
            button5 = new Button { Name = "button5", Text = "  F5:登録", Font = font, Location = new Point(236, 212), Size = new Size(110, 38), TextAlign = ContentAlignment.MiddleLeft };
            button5.Click += (s, e) => functionMenu(5);
            button99 = new Button { Name = "button99", Text = "  F9:閉じる", Font = font, Location = new Point(350, 212), Size = new Size(110, 38), TextAlign = ContentAlignment.MiddleLeft };
            button99.Click += (s, e) => functionMenu(99);
            Controls.Add(button5);
            Controls.Add(button99);
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(470, 258);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "wndOutputPrnSetting_Public";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}

/*
 * Builds a dialog of F-key buttons from items like "F2:…". InitializeComponent maps each item to
 * its key and result. FormKeyDown and the buttons both go through functionMenu, which sets result
 * and DialogResult and closes. The window is placed from area after layout, so its Height is
 * already known.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Choice dialog shared by the output menus (shape of wndMonitorCountOutputPrnSel). Each item
    /// "Fn:…" is a button and key that closes with OK and result n; S+F1 runs the printer setting
    /// and stays open; F9/Esc close with Cancel and -1; Ctrl+F9 centres.
    /// </summary>
    public class wndOutputSelBase : Form
    {
        protected _900_VB6Modules v6;
        private readonly Action printerSetup;
        private readonly Dictionary<Keys, int> keys = new Dictionary<Keys, int>();

        public int result { get; set; } = -1;

        /// <summary>
        /// area: the caller's window; the dialog sits at its lower left. An area without size puts
        /// the dialog's top-left corner at its point. col Empty keeps the heading's colour.
        /// </summary>
        protected wndOutputSelBase(_900_VB6Modules _v6, string title, string head, Color col, Action _printerSetup, Rectangle area, params string[] items)
        {
            v6 = _v6;
            printerSetup = _printerSetup;
            InitializeComponent(head, col, items);
            Text = title;
            DialogResult = DialogResult.Cancel;
            StartPosition = FormStartPosition.Manual;
            // A zero-size area puts the top-left corner at its point. Otherwise the bottom sits 20
            // pixels above the area's bottom and 10 pixels in: area (100, 200, 800, 600) with
            // Height 150 gives Top 630, Left 110.
            if (area.Width == 0 && area.Height == 0)
            {
                Top = area.Top;
                Left = area.Left;
            }
            else
            {
                Top = area.Top + area.Height - Height - 20;
                Left = area.Left + 10;
            }
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyDown += FormKeyDown;
            // Enter, Esc and Tab characters are marked handled after KeyDown has acted on the key.
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == (char)27 || e.KeyChar == '\t') e.Handled = true; };
            KeyPreview = true;
        }

        /// <summary>
        /// 99 is the close code from F9, Esc and the close button; any other index is returned as
        /// result with OK.
        /// </summary>
        protected virtual void functionMenu(int index)
        {
            if (index == 99)
            {
                result = -1;
                DialogResult = DialogResult.Cancel;
            }
            else
            {
                result = index;
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            int n;
            // Order matters: Shift+F1 goes to the printer setup before the item keys, Ctrl+F9
            // centres before plain F9 closes, and Shift with an item key selects nothing.
            if (e.KeyCode == Keys.F1 && e.Shift && printerSetup != null) printerSetup();
            else if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.F9 || e.KeyCode == Keys.Escape) functionMenu(99);
            else if (!e.Shift && keys.TryGetValue(e.KeyCode, out n)) functionMenu(n);
        }

        private void AddButton(string name, string text, int x, int y, int w, EventHandler click)
        {
            Button b = new Button { Name = name, Text = "  " + text, Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128),
                Location = new Point(x, y), Size = new Size(w, 31), TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true };
            b.Click += click;
            Controls.Add(b);
        }

        private void InitializeComponent(string head, Color col, string[] items)
        {
            SuspendLayout();
            int y = 4;
            if (head != null)
            {
                Label label1 = new Label { Name = "Label1", Text = head, Dock = DockStyle.Top, Height = 31, ForeColor = Color.White, BackColor = col.IsEmpty ? Color.SteelBlue : col,
                    Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128), TextAlign = ContentAlignment.MiddleCenter };
                Controls.Add(label1);
                y = 35;
            }
            foreach (string item in items)
            {
                // "F3:…" answers key F3 and result 3.
                int n = v6.intValue(item.Substring(1, item.IndexOf(':') - 1));
                keys[Keys.F1 + n - 1] = n;
                AddButton("button" + n, item, 3, y, 290, (s, e) => functionMenu(n));
                y += 32;
            }
            if (printerSetup != null) AddButton("button10", "S+F1:プリンタ設定", 3, y + 8, 290, (s, e) => printerSetup());
            AddButton("button99", "F9:閉じる", 186, y + (printerSetup != null ? 48 : 8), 107, (s, e) => functionMenu(99));
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(296, y + (printerSetup != null ? 88 : 48));
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}

// 台帳検索画面の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Modal search: the typed text narrows the list (any column containing it); Enter/F1 or a
    /// double-click returns the row's key in SelectedCode with OK, F9/Esc cancels.
    /// </summary>
    public class wndMasterSearch<D> : Form where D : class
    {
        /// <summary>
        /// Stays empty unless a row is chosen; cancelling sets it back to empty.
        /// </summary>
        public string SelectedCode { get; set; } = "";
        protected _020_db db;
        protected _900_VB6Modules v6;
        /// <summary>
        /// Settings key for the saved window position; regName keeps each search window's position
        /// apart.
        /// </summary>
        readonly string H_RegKey;
        readonly Font fnt = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
        protected TextBox textBox1;
        protected ListView listView1;
        /// <summary>
        /// One text getter per list column, in column order; LoadList uses the same getters both to
        /// filter and to fill the row cells.
        /// </summary>
        readonly List<Func<D, string>> cols = new List<Func<D, string>>();
        /// <summary>
        /// Set once by Start; the list is never re-read while the window is open.
        /// </summary>
        List<D> source;
        Func<D, string> key;

        protected wndMasterSearch(string title, string regName, string searchStr, _020_db _db)
        {
            db = _db;
            v6 = _db.v6;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            InitializeComponent();
            Text = title;
            // Set before Start attaches TextChanged, so this does not run LoadList while source is
            // still null; Start's own LoadList then uses it as the first filter.
            textBox1.Text = searchStr ?? "";
            // Default result, so closing with the window's X reports Cancel with an empty
            // SelectedCode.
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Call before Start, once per column, so that each getter's index matches its column's
        /// index.
        /// </summary>
        protected void Column(string caption, Func<D, string> get, int width)
        {
            cols.Add(get);
            listView1.Columns.Add(caption, width);
        }

        /// <summary>
        /// Ends the set-up: the records to search and the value returned for the chosen one.
        /// </summary>
        protected void Start(Func<List<D>> _source, Func<D, string> _key)
        {
            source = _source(); // read once; the filter box narrows this list
            key = _key;
            int t = v6.intValue(v6._getini(H_RegKey, "TOP")), l = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            // When both values read as 0, the window keeps the CenterScreen start; any other pair
            // puts it back where it was last closed.
            if (t != 0 || l != 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(l, t);
            }
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            // The form sees keys before the text box and list, so F1/Enter/Esc/F9 work whichever
            // has focus.
            KeyPreview = true;
            KeyDown += FormKeyDown;
            // After FormKeyDown has acted, the Enter, Esc and Tab characters are dropped so the
            // text box does not receive them.
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b' || e.KeyChar == '\t') e.Handled = true; };
            // The position is saved on every close, OK or cancel.
            FormClosing += (s, e) => { v6._putini(H_RegKey, "TOP", Top.ToString()); v6._putini(H_RegKey, "LEFT", Left.ToString()); };
            // Every edit of the filter rebuilds the list from the full source.
            textBox1.TextChanged += (s, e) => LoadList();
            listView1.DoubleClick += (s, e) => functionMenu(1);
            Shown += (s, e) => textBox1.Focus();
            LoadList();
        }

        void LoadList()
        {
            // The filter is trimmed; an empty filter shows every record.
            string w = v6.srTrim(textBox1.Text);
            listView1.BeginUpdate();
            listView1.Items.Clear();
            // A record matches when any column's text contains w, ignoring case; e.g. "ab" matches
            // a name "XABC". Null column values count as empty.
            foreach (D d in source.Where(x => w.Length == 0 || cols.Any(c => (c(x) ?? "").IndexOf(w, StringComparison.OrdinalIgnoreCase) >= 0)))
            {
                listView1.Items.Add(new ListViewItem(cols.Select(c => c(d) ?? "").ToArray()) { Tag = d });
            }
            // The first match is pre-selected, so Enter right after typing returns it; with no
            // matches nothing is selected and Enter does nothing.
            if (listView1.Items.Count > 0) listView1.Items[0].Selected = true;
            listView1.EndUpdate();
        }

        /// <summary>
        /// 1 returns the selected row, 99 cancels.
        /// </summary>
        void functionMenu(int index)
        {
            if (index == 1)
            {
                // With nothing selected the window stays open.
                if (listView1.SelectedItems.Count == 0) return;
                // The row's Tag holds its record, and key turns it into the returned code.
                SelectedCode = key((D)listView1.SelectedItems[0].Tag);
                DialogResult = DialogResult.OK;
            }
            else
            {
                SelectedCode = "";
                DialogResult = DialogResult.Cancel;
            }
            Close();
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1:
                // Enter selects even while focus is in the filter box.
                case Keys.Enter: functionMenu(1); break;
                case Keys.Escape: functionMenu(99); break;
                case Keys.F9:
                    // Ctrl+F9 re-centres the window instead of closing it.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(99);
                    break;
                case Keys.Down:
                    // Down only moves focus from the filter box into the list; inside the list it
                    // is left to move the selection.
                    if (!textBox1.Focused) return;
                    listView1.Focus();
                    break;
                default: return;
            }
            // Marked handled so the focused control does not also act on the key.
            e.Handled = true;
        }

        void InitializeComponent()
        {
            Font bf = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            SuspendLayout();
            textBox1 = new TextBox { Name = "textBox1", Font = fnt, Dock = DockStyle.Top };
            listView1 = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true, HideSelection = false, MultiSelect = false, Font = fnt };
            Panel p = new Panel { Dock = DockStyle.Bottom, Height = 46 };
            Button b1 = new Button { Name = "button1", Text = "  F1:選択", Font = bf, Size = new Size(120, 38), Location = new Point(5, 4), TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true };
            Button b99 = new Button { Name = "button99", Text = "  F9:閉じる", Font = bf, Size = new Size(120, 38), Location = new Point(130, 4), TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true };
            b1.Click += (s, e) => functionMenu(1);
            b99.Click += (s, e) => functionMenu(99);
            p.Controls.Add(b1);
            p.Controls.Add(b99);
            Controls.Add(listView1);
            Controls.Add(textBox1);
            Controls.Add(p);
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(520, 480);
            FormBorderStyle = FormBorderStyle.Sizable;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}

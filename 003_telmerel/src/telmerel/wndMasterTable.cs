// 台帳登録画面の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Master window: list of the table's records, an edit box per field, F1:新規, F3:削除 (delete
    /// password), F5:登録, F9:閉じる. Subclasses add their fields with Field() and then call Start().
    /// </summary>
    public class wndMasterTable<D> : Form where D : class, new()
    {
        protected _020_db db;
        protected _900_VB6Modules v6;
        protected _020_db_MasterTable<D> table;
        /// <summary>
        /// The record on screen: Save starts from a copy of it and Delete removes it; every
        /// ShowRecord replaces it.
        /// </summary>
        protected D cur;
        readonly string H_RegKey;
        readonly Font fnt = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
        protected ListView listView1;
        protected FlowLayoutPanel panel1;
        /// <summary>
        /// Docked at the bottom with height 0; subclasses can use it.
        /// </summary>
        protected Panel panel2;
        Panel panel3;

        /// <summary>
        /// Links one edit box to a record field; listWidth 0 means the field has no list column.
        /// </summary>
        class FIELD
        {
            public TextBox box;
            public Func<D, string> get;
            public Action<D, string> set;
            public int listWidth;
        }
        /// <summary>
        /// Order of Field calls: Enter/Up/Down move through the boxes in this order, and the list
        /// columns are the fields with a width, in the same order.
        /// </summary>
        readonly List<FIELD> fields = new List<FIELD>();

        protected wndMasterTable(string title, string regName, _020_db_MasterTable<D> _table, _020_db _db)
        {
            db = _db;
            v6 = _db.v6;
            table = _table;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            InitializeComponent();
            Text = title;
        }

        /// <summary>
        /// Adds an edit box (Name = name) for a field; listWidth &gt; 0 also shows it in the list; hint
        /// is written after the box; br false keeps the next field on the same line.
        /// </summary>
        protected void Field(string name, string caption, int width, Func<D, string> get, Action<D, string> set, int listWidth = 0, string hint = "", bool br = true, int labelWidth = 150)
        {
            Label l = new Label { Text = caption, Font = fnt, AutoSize = false, Size = new Size(labelWidth, 24), TextAlign = ContentAlignment.MiddleLeft, Margin = new Padding(3, 3, 0, 0) };
            TextBox b = new TextBox { Name = name, Font = fnt, Width = width };
            // Entering a box selects its text, so typing replaces the value.
            b.Enter += (s, e) => b.SelectAll();
            panel1.Controls.Add(l);
            panel1.Controls.Add(b);
            Control last = b;
            if (hint.Length > 0)
            {
                last = new Label { Text = hint, Font = fnt, AutoSize = true, Margin = new Padding(3, 6, 0, 0) };
                panel1.Controls.Add(last);
            }
            // The break goes on the last control of the field (hint or box); br false leaves the
            // line open, so the next field's label follows on the same row.
            panel1.SetFlowBreak(last, br);
            fields.Add(new FIELD { box = b, get = get, set = set, listWidth = listWidth });
            // Columns are added in Field order, matching the cells LoadList builds.
            if (listWidth > 0) listView1.Columns.Add(caption, listWidth);
        }

        /// <summary>
        /// Ends the set-up: window position, list, a new record.
        /// </summary>
        protected void Start()
        {
            // The list is as wide as its columns plus 30; wndMaker gives 80 + 220 + 100 + 30 =
            // 430.
            listView1.Width = fields.Sum(f => f.listWidth) + 30;
            int t = v6.intValue(v6._getini(H_RegKey, "TOP")), l = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            int h = v6.intValue(v6._getini(H_RegKey, "HEIGHT")), w = v6.intValue(v6._getini(H_RegKey, "WIDTH"));
            // The saved bounds are used only when both the height and the width are positive; a
            // saved TOP/LEFT without a size is ignored.
            if (h > 0 && w > 0)
            {
                StartPosition = FormStartPosition.Manual;
                SetBounds(l, t, w, h);
            }
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyPreview = true;
            KeyDown += FormKeyDown;
            KeyPress += FormKeyPress;
            FormClosing += WndClosing;
            // Choosing a row shows the listed object itself; the empty selection that also fires
            // this event leaves the boxes as they are.
            listView1.SelectedIndexChanged += (s, e) => { if (listView1.SelectedItems.Count > 0) ShowRecord((D)listView1.SelectedItems[0].Tag); };
            LoadList();
            // The window opens on a blank new record, so F5 with nothing chosen adds one.
            ShowRecord(table.InitNew());
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // Bounds are saved only in the normal state, so maximized or minimized sizes are never
            // stored.
            if (WindowState == FormWindowState.Normal)
            {
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
                v6._putini(H_RegKey, "HEIGHT", Height.ToString());
                v6._putini(H_RegKey, "WIDTH", Width.ToString());
            }
        }

        protected void LoadList()
        {
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (D d in table.List())
            {
                // Cells are the listed fields in Field order, null shown as empty, with the record
                // kept in Tag for ShowRecord and Delete.
                ListViewItem i = new ListViewItem(fields.Where(f => f.listWidth > 0).Select(f => f.get(d) ?? "").ToArray()) { Tag = d };
                listView1.Items.Add(i);
            }
            listView1.EndUpdate();
        }

        protected void ShowRecord(D d)
        {
            cur = d;
            // Every box is overwritten, null shown as empty, so nothing is left from the previous
            // record.
            foreach (FIELD f in fields) f.box.Text = f.get(d) ?? "";
            ShowExtra(d);
            // Needs at least one Field, since fields[0] is read.
            fields[0].box.Focus();
        }

        /// <summary>Hooks for windows with more than edit boxes (run after the boxes are filled / read).</summary>
        protected virtual void ShowExtra(D d) { }
        protected virtual void ReadExtra(D d) { }

        /// <summary>
        /// F5: stores the boxes into a copy of the record (new when id 0), then lists it.
        /// </summary>
        void Save()
        {
            // The edits go into a new D, so neither cur nor the listed object changes unless the
            // table accepts the record.
            D d = new D();
            foreach (var p in typeof(D).GetProperties().Where(x => x.CanWrite))
            {
                object o = p.GetValue(cur);
                // Arrays are cloned so the copy does not share them; other reference values are
                // shared with cur.
                p.SetValue(d, o is Array ? ((Array)o).Clone() : o);
            }
            // Each box value is trimmed before it is written into the copy.
            foreach (FIELD f in fields) f.set(d, v6.srTrim(f.box.Text));
            ReadExtra(d);
            // An empty string means the record may be stored; any other text is shown and nothing
            // is stored.
            string err = table.CheckCode(d);
            if (err.Length > 0)
            {
                v6.sxMsgBoxCritical(err, Text);
                return;
            }
            // Id 0 marks a record that is not stored yet (as from InitNew), so it is added;
            // otherwise the stored record is replaced. A null result means it failed.
            D r = table.Id(d) == 0 ? table.Add(d, this) : table.Put(d, this);
            if (r == null)
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
                return;
            }
            LoadList();
            // Shows the returned record, so a new record now carries its assigned id and a second
            // F5 updates it instead of adding again.
            ShowRecord(r);
        }

        /// <summary>
        /// F3: deletes the shown record after the delete password.
        /// </summary>
        void Delete()
        {
            // A record with id 0 is not stored, so there is nothing to delete.
            if (table.Id(cur) == 0) return;
            // Remove runs only after the password check passes; the list reloads and a blank
            // record is shown only when Remove returns non-null.
            if (v6.deleteCheck(db.DeletePassword, Text) && table.Remove(cur, this) != null)
            {
                LoadList();
                ShowRecord(table.InitNew());
            }
        }

        void functionMenu(int index)
        {
            switch (index)
            {
                // Shows a blank record that is not stored until F5.
                case 1: ShowRecord(table.InitNew()); break;
                case 3: Delete(); break;
                case 5: Save(); break;
                case 99: Close(); break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1: functionMenu(1); break;
                case Keys.F3: functionMenu(3); break;
                case Keys.F5: functionMenu(5); break;
                case Keys.F9:
                    // Ctrl+F9 re-centres the window instead of closing it.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(99);
                    break;
                case Keys.Enter:
                case Keys.Down:
                case Keys.Up:
                    // Enter/↓ next box, ↑ previous box (windowSetTabs leaves no tab stops).
                    int i = fields.FindIndex(f => f.box.Focused);
                    // When no box has focus (e.g. the list), the key is left to that control.
                    if (i < 0) return;
                    // Wraps around: with 4 fields, Down in box 3 gives (3 + 1) % 4 = 0, and Up in
                    // box 0 gives (0 + 3) % 4 = 3.
                    fields[(i + (e.KeyCode == Keys.Up ? fields.Count - 1 : 1)) % fields.Count].box.Focus();
                    break;
                default: return;
            }
            e.Handled = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // base.ProcessCmdKey runs only when FKey returns false.
            return wndGridEdit.FKey(this, keyData, FormKeyDown) || base.ProcessCmdKey(ref msg, keyData);
        }

        void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter, Esc and Tab characters are dropped after FormKeyDown has handled the key, so
            // the boxes do not receive them.
            if (e.KeyChar == '\r' || e.KeyChar == '\u001b' || e.KeyChar == '\t') e.Handled = true;
        }

        Button NewButton(string name, string text, int index)
        {
            // Buttons are placed left to right in creation order: the n-th (from 0) sits at x = 5
            // + 125n, so the fourth is at 380.
            Button b = new Button { Name = name, Text = text, Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128), Size = new Size(120, 38), Location = new Point(5 + 125 * panel3.Controls.Count, 4), TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true };
            b.Click += (s, e) => functionMenu(index);
            panel3.Controls.Add(b);
            return b;
        }

        /// <summary>
        /// WinForms docks the last-added control first, so the button strip takes the full bottom,
        /// the list the left side, and the edit panel fills the rest.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            panel1 = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true, Padding = new Padding(5) };
            panel2 = new Panel { Dock = DockStyle.Bottom, Height = 0 };
            listView1 = new ListView { Dock = DockStyle.Left, View = View.Details, FullRowSelect = true, GridLines = true, HideSelection = false, MultiSelect = false, Font = fnt };
            panel3 = new Panel { Dock = DockStyle.Bottom, Height = 46 };
            NewButton("button1", "  F1:新規", 1);
            NewButton("button3", "  F3:削除", 3);
            NewButton("button5", "  F5:登録", 5);
            NewButton("button99", "  F9:閉じる", 99);
            Controls.Add(panel1);
            Controls.Add(panel2);
            Controls.Add(listView1);
            Controls.Add(panel3);
            AutoScaleDimensions = new SizeF(6f, 12f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 560);
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}

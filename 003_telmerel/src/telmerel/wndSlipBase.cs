// 伝票入力画面の共通部分
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Header boxes (a code box shows its name beside it), a line grid, an information line and the
    /// F-key buttons of a slip entry window (pattern of wndTks); Enter moves to the next box,
    /// Ctrl+F9 centres, the place is kept under H_RegKey.
    /// </summary>
    public abstract class wndSlipBase : Form
    {
        protected _020_db db;
        protected _900_VB6Modules v6;
        /// <summary>
        /// The key path is built from regName. TOP and LEFT are read from it when the form is built
        /// and written back when it closes.
        /// </summary>
        readonly string H_RegKey;
        protected DataGridView grid = new DataGridView();
        protected Label lblInfo = new Label();
        /// <summary>
        /// Keys are the names given to Field, without the "txt" prefix. Derived windows read and
        /// set the boxes by these names.
        /// </summary>
        protected Dictionary<string, TextBox> box = new Dictionary<string, TextBox>();

        protected wndSlipBase(string title, string regName, _020_db _db)
        {
            db = _db;
            v6 = db.v6;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + regName;
            // This SuspendLayout is resumed only in Body, so a derived constructor must call Body
            // after adding its fields and columns.
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            Text = title;
            Name = GetType().Name;
            Icon = Properties.Resources.qdeliicon;
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            grid.Name = "grid";
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersWidth = 30;
            grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            grid.Font = new Font("MS UI Gothic", 12f, FontStyle.Regular, GraphicsUnit.Point, 128);
            lblInfo.Name = "lblInfo";
            Controls.Add(grid);
            Controls.Add(lblInfo);
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            // KeyPreview lets FormKeyDown see F keys and Enter before the focused box or grid
            // does.
            KeyPreview = true;
            KeyDown += FormKeyDown;
            // Enter outside the grid and Esc are marked handled so the character goes no further.
            // Moving to the next box on Enter is done in FormKeyDown.
            KeyPress += (s, e) => { if ((e.KeyChar == '\r' && !(ActiveControl is DataGridView)) || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += (s, e) =>
            {
                // The position is saved only in the normal state, so closing while minimized or
                // maximized keeps the previously stored place.
                if (WindowState != FormWindowState.Normal) return;
                v6._putini(H_RegKey, "TOP", Top.ToString());
                v6._putini(H_RegKey, "LEFT", Left.ToString());
            };
        }

        /// <summary>
        /// The index is the F-key number, 1 to 9, from a button click or a key press.
        /// </summary>
        protected abstract void functionMenu(int index);

        /// <summary>A box at x, y; lookup gives the name shown beside it.</summary>
        protected TextBox Field(string name, string caption, int x, int y, int width, Func<string, string> lookup)
        {
            Controls.Add(new Label { Text = caption, Bounds = new Rectangle(x, y + 4, 90, 24) });
            TextBox t = new TextBox { Name = "txt" + name, Bounds = new Rectangle(x + 92, y, width, 24) };
            if (lookup != null)
            {
                // The name label sits at x+96+width. For example, x=8 and width=100 put the box at
                // 100 to 200 and the label at 204.
                Label l = new Label { Name = "lbl" + name, Bounds = new Rectangle(x + 96 + width, y + 4, 200, 24) };
                // The lookup reruns on every change with the trimmed text; a null result shows a
                // blank label.
                t.TextChanged += (s, e) => l.Text = lookup(v6.srTrim(t.Text)) ?? "";
                Controls.Add(l);
            }
            Controls.Add(t);
            // Reusing a name replaces the dictionary entry, but both controls stay on the form.
            box[name] = t;
            return t;
        }

        protected void Col(string name, string caption, int width, bool readOnly, bool right)
        {
            int i = grid.Columns.Add(name, caption);
            grid.Columns[i].Width = width;
            grid.Columns[i].ReadOnly = readOnly;
            // NotSortable keeps rows in the order they were entered, so header clicks cannot
            // reorder the slip lines.
            grid.Columns[i].SortMode = DataGridViewColumnSortMode.NotSortable;
            if (right) grid.Columns[i].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
        }

        /// <summary>Places the grid below the header (top), the information line and the keys.</summary>
        protected void Body(int top, int height, int width, params string[] keys)
        {
            grid.SetBounds(8, top, width, height);
            lblInfo.SetBounds(8, top + height + 6, width, 24);
            for (int i = 0; i < keys.Length; i++)
            {
                int n = i + 1;
                // An empty caption makes no button but still uses its slot and number, so later
                // keys keep their F position. In wndSale2, F9 lands at x = 8 + 8×114 = 920.
                if (keys[i].Length == 0) continue;
                Button b = new Button { Name = "button" + n, Text = " F" + n + ":" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 114, top + height + 36, 110, 38),
                    UseVisualStyleBackColor = true, TabStop = false };
                // EndEdit commits the cell being typed before the action, so totals and saves see
                // the new value.
                b.Click += (s, e) => { grid.EndEdit(); functionMenu(n); };
                Controls.Add(b);
            }
            // The buttons start at top+height+36 and are 38 high, with an 8 margin, giving +82.
            // The width adds the two 8-pixel side margins.
            ClientSize = new Size(width + 16, top + height + 82);
            v6.windowButtonInitialize(this);
            ResumeLayout(false);
        }

        protected string Cell(DataGridViewRow r, string col)
        {
            return v6.srTrim(r.Cells[col].Value);
        }

        protected IEnumerable<DataGridViewRow> Lines()
        {
            // The grid's empty entry row is left out, so sums and saves see only real lines.
            return grid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow);
        }

        /// <summary>
        /// A slip needs a registered customer and a valid date (dateName in the message); else says which is wrong.
        /// </summary>
        protected bool HeaderOk(string tks, string date, string dateName)
        {
            // An empty code fails this check too; the message then asks for a code instead of
            // saying the customer is not registered.
            if (!db.Tks.EnabledCheck(tks))
            {
                v6.sxMsgBoxCritical(tks.Length == 0 ? "得意先コードを入力してください。" : "得意先が登録されていません。", Text);
                return false;
            }
            if (!v6.isDate(date))
            {
                v6.sxMsgBoxCritical(dateName + "を正しく入力してください。", Text);
                return false;
            }
            return true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Command keys go first to wndGridEdit.FKey with FormKeyDown as the handler; if it
            // does not take them, the base handling runs.
            return wndGridEdit.FKey(this, keyData, FormKeyDown) || base.ProcessCmdKey(ref msg, keyData);
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F9 centres the window instead of pressing the F9 button.
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9 && !e.Shift && Controls["button" + (e.KeyCode - Keys.F1 + 1)] != null)
            {
                // An F key acts only when its button exists, so empty-caption slots and Shift+F
                // keys do nothing. F1 to F9 map to 1 to 9 by their offset from Keys.F1.
                grid.EndEdit();
                functionMenu(e.KeyCode - Keys.F1 + 1);
            }
            else if (e.KeyCode == Keys.Return && !(ActiveControl is DataGridView) && !(ActiveControl is DataGridViewTextBoxEditingControl))
            {
                // Shift+Enter moves to the previous control and plain Enter to the next, wrapping
                // around.
                SelectNextControl(ActiveControl, !e.Shift, true, true, true);
            }
        }
    }
}

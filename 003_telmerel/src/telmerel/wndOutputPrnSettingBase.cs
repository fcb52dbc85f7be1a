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
    /// Printer-setting dialog shared by the wndOutputPrnSetting_* forms. Each row edits one value
    /// under regKey as the printing code reads it: 'R' in the registry (v6._getini), 'S' in
    /// SystemSetting (db.Sys.GetValue), 'B' in both, 'N' kept by the form itself. The control's
    /// Name is the value name. F5 writes every row and closes with OK, F9/Esc close with Cancel,
    /// Ctrl+F9 centres. The position is kept under SOFTWARE\MITEBEX\QDELI5\(wndName).
    /// </summary>
    public class wndOutputPrnSettingBase : Form
    {
        protected readonly _900_VB6Modules v6;
        protected readonly _020_db db;
        protected readonly string regKey;
        protected readonly Font font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
        private readonly string H_RegKey;
        private readonly List<Field> fields = new List<Field>();
        private readonly Dictionary<Keys, Action> keys = new Dictionary<Keys, Action>();
        private readonly List<Button> buttons = new List<Button>();
        private const int ROWS = 16;
        private int row;

        // kind: 'C' choice stored as its number (index + 1), 'P' printer, 'T' text.
        private class Field { public string name; public char store; public char kind; public Control c; public string old; }

        /// <summary>
        /// _db may be null when every row is kept in the registry.
        /// </summary>
        protected wndOutputPrnSettingBase(string _regKey, string title, string wndName, _900_VB6Modules _v6, _020_db _db, Icon icon)
        {
            regKey = _regKey;
            v6 = _v6;
            db = _db;
            H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\" + wndName;
            Text = title;
            Icon = icon;
            DialogResult = DialogResult.Cancel;
            SuspendLayout();
        }

        /// <summary>
        /// Top of the next row in the first column (for forms that place their own controls below).
        /// </summary>
        protected int NextY { get { return 10 + Math.Min(row, ROWS) * 30; } }

        private T Add<T>(string name, string caption, char store, char kind, T c) where T : Control
        {
            int x = 10 + row / ROWS * 470, y = 10 + row % ROWS * 30;
            Controls.Add(new Label { Text = caption, Font = font, Location = new Point(x, y + 4), Size = new Size(200, 20) });
            c.Name = name;
            c.Font = font;
            c.Location = new Point(x + 200, y);
            c.Width = 250;
            Controls.Add(c);
            fields.Add(new Field { name = name, store = store, kind = kind, c = c });
            row++;
            return c;
        }

        protected TextBox Value(string name, string caption, char store = 'R')
        {
            return Add(name, caption, store, 'T', new TextBox());
        }

        /// <summary>
        /// items[0] is stored as "1", items[1] as "2" …; a stored value out of range shows nothing
        /// and is kept.
        /// </summary>
        protected ComboBox Choice(string name, string caption, char store, params string[] items)
        {
            ComboBox c = Add(name, caption, store, 'C', new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            c.Items.AddRange(items);
            return c;
        }

        /// <summary>
        /// Free text with suggestions (stored as typed).
        /// </summary>
        protected ComboBox List(string name, string caption, IEnumerable<string> items, char store = 'R')
        {
            ComboBox c = Add(name, caption, store, 'T', new ComboBox { DropDownStyle = ComboBoxStyle.DropDown });
            c.Items.AddRange(items.Cast<object>().ToArray());
            return c;
        }

        /// <summary>
        /// PRINTER, chosen from the installed printers. With none listed (Mono without CUPS
        /// queues) the stored value is kept.
        /// </summary>
        protected ComboBox Printer()
        {
            ComboBox c = Add("PRINTER", "プリンタ", 'R', 'P', new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList });
            foreach (string p in PrinterSettings.InstalledPrinters) c.Items.Add(p);
            return c;
        }

        /// <summary>
        /// PAPERSIZE: a paper name of the chosen printer (the readers match PaperName).
        /// </summary>
        protected ComboBox Paper(ComboBox printer)
        {
            ComboBox c = List("PAPERSIZE", "用紙サイズ", new string[0]);
            printer.SelectedIndexChanged += (s, e) =>
            {
                string t = c.Text;
                c.Items.Clear();
                if (printer.SelectedItem == null) return;
                foreach (PaperSize p in new PrinterSettings { PrinterName = printer.SelectedItem.ToString() }.PaperSizes) c.Items.Add(p.PaperName);
                c.Text = t;
            };
            return c;
        }

        /// <summary>
        /// A further F-key button, shown before F5:登録.
        /// </summary>
        protected void Key(Keys k, string text, Action a)
        {
            keys[k] = a;
            Button b = new Button { Name = k == Keys.F9 ? "button99" : "button" + (k - Keys.F1 + 1), Text = "  " + text, Font = font, Size = new Size(170, 38), TextAlign = ContentAlignment.MiddleLeft, UseVisualStyleBackColor = true };
            b.Click += (s, e) => a();
            buttons.Add(b);
        }

        /// <summary>
        /// Sets a row that holds nothing yet to the value the printing starts from.
        /// </summary>
        protected void Default(string name, string v)
        {
            if (Get(name).Length > 0) return;
            ComboBox c = Controls[name] as ComboBox;
            if (c != null && c.DropDownStyle == ComboBoxStyle.DropDownList) c.SelectedIndex = v6.intValue(v) - 1;
            else Controls[name].Text = v;
        }

        /// <summary>
        /// A template list below the rows: "caption" is a text column, "caption|1:…|2:…" a choice
        /// column (No gives the number of its cell).
        /// </summary>
        protected DataGridView Grid(int x, int width, int height, params string[] cols)
        {
            var g = new DataGridView { Name = "grid", Location = new Point(x, NextY + 6), Size = new Size(width, height), RowHeadersWidth = 24,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill, AllowUserToResizeRows = false };
            g.DataError += (s, e) => e.ThrowException = false;
            foreach (string c in cols)
            {
                string[] a = c.Split('|');
                DataGridViewColumn col = new DataGridViewTextBoxColumn();
                if (a.Length > 1)
                {
                    col = new DataGridViewComboBoxColumn();
                    ((DataGridViewComboBoxColumn)col).Items.AddRange(a.Skip(1).Cast<object>().ToArray());
                }
                col.HeaderText = a[0];
                g.Columns.Add(col);
            }
            Controls.Add(g);
            return g;
        }

        protected static int No(object item)
        {
            string s = item as string ?? "";
            int n;
            return s.IndexOf(':') > 0 && int.TryParse(s.Substring(0, s.IndexOf(':')), out n) ? n : 0;
        }

        protected static string Item(DataGridView g, int col, int n)
        {
            return ((DataGridViewComboBoxColumn)g.Columns[col]).Items.Cast<string>().FirstOrDefault(x => No(x) == n);
        }

        protected string Get(string name)
        {
            Field f = fields.First(x => x.name == name);
            switch (f.kind)
            {
                case 'C': return ((ComboBox)f.c).SelectedIndex < 0 ? f.old : (((ComboBox)f.c).SelectedIndex + 1).ToString();
                case 'P': return ((ComboBox)f.c).SelectedItem == null ? f.old : ((ComboBox)f.c).SelectedItem.ToString();
                default: return f.c.Text;
            }
        }

        /// <summary>
        /// Ends the set-up: reads the stored values, adds F5/F9 and sizes and places the window.
        /// </summary>
        protected void Start()
        {
            foreach (Field f in fields)
            {
                if (f.store == 'N') continue;
                f.old = f.store == 'S' ? db.Sys.GetValue(regKey, f.name) : v6._getini(regKey, f.name);
                if (f.store == 'B' && f.old.Length == 0) f.old = db.Sys.GetValue(regKey, f.name);
                ComboBox c = f.c as ComboBox;
                if (f.kind == 'C') c.SelectedIndex = v6.intValue(f.old) >= 1 && v6.intValue(f.old) <= c.Items.Count ? v6.intValue(f.old) - 1 : -1;
                else if (f.kind == 'P') c.SelectedItem = new _500_Prn().prnGetEnabledPrinter(f.old);
                else f.c.Text = f.old;
            }
            Key(Keys.F5, "F5:登録", () => functionMenu(5));
            Key(Keys.F9, "F9:閉じる", () => functionMenu(99));
            int y = Controls.Cast<Control>().Max(c => c.Bottom) + 12, w = Math.Max(Controls.Cast<Control>().Max(c => c.Right) + 10, buttons.Count * 174 + 10);
            for (int i = 0; i < buttons.Count; i++)
            {
                buttons[i].Location = new Point(i == buttons.Count - 1 ? w - 180 : 10 + i * 174, y);
                Controls.Add(buttons[i]);
            }
            AutoScaleDimensions = new SizeF(96F, 96F);
            AutoScaleMode = AutoScaleMode.Dpi;
            ClientSize = new Size(w, y + 46);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ResumeLayout(false);

            StartPosition = FormStartPosition.CenterScreen;
            if (v6._getini(H_RegKey, "TOP").Length > 0)
            {
                StartPosition = FormStartPosition.Manual;
                Location = new Point(v6.intValue(v6._getini(H_RegKey, "LEFT")), v6.intValue(v6._getini(H_RegKey, "TOP")));
            }
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyDown += FormKeyDown;
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == (char)27 || e.KeyChar == '\t') e.Handled = true; };
            FormClosing += (s, e) => { v6._putini(H_RegKey, "TOP", Top.ToString()); v6._putini(H_RegKey, "LEFT", Left.ToString()); };
            KeyPreview = true;
        }

        /// <summary>
        /// Writes every row where its readers look for it.
        /// </summary>
        protected virtual void Save()
        {
            var sys = new List<_020_db_SystemSetting.DATA>();
            foreach (Field f in fields.Where(x => x.store != 'N'))
            {
                string v = Get(f.name);
                if (f.store != 'S') v6._putini(regKey, f.name, v);
                if (f.store != 'R') sys.Add(db.Sys.Set(0, regKey, f.name, v));
            }
            if (sys.Count > 0) db.Sys.Add(sys);
        }

        private void functionMenu(int index)
        {
            if (index == 5)
            {
                Save();
                DialogResult = DialogResult.OK;
            }
            Close();
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return wndGridEdit.FKey(this, keyData, FormKeyDown) || base.ProcessCmdKey(ref msg, keyData);
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            Action a;
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.Escape) functionMenu(99);
            else if (!e.Shift && keys.TryGetValue(e.KeyCode, out a)) a();
        }
    }
}

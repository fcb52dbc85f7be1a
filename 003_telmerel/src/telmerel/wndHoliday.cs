// 配食休日登録 (曜日ごとの休みと休日の日付)
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// The window opens empty and loads its data on Shown.
    /// </summary>
    public class wndHoliday : Form
    {
        /// <summary>
        /// The window's position is saved under this key.
        /// </summary>
        const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDHOLIDAY";
        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// Index 0 is Sunday through 6 Saturday, the same order InitializeComponent labels them in
        /// and Week is read in.
        /// </summary>
        CheckBox[] checkBox = new CheckBox[7];
        /// <summary>
        /// Sorted keeps the yyyy/MM/dd strings in date order, which is also the order they are
        /// numbered in on save.
        /// </summary>
        ListBox listBox1 = new ListBox { Name = "listBox1", Sorted = true };
        DateTimePicker dateTimePicker1 = new DateTimePicker { Name = "dateTimePicker1", Format = DateTimePickerFormat.Custom, CustomFormat = "yyyy/MM/dd" };

        // modal from _005_Functions (result not read): F5 stores and closes with OK, F9 closes with Cancel
        public wndHoliday(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
            InitializeComponent();
            Icon = Properties.Resources.qdeliicon;
            // Cancel is preset, so any close other than a successful F5 reports Cancel.
            DialogResult = DialogResult.Cancel;
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            KeyDown += FormKeyDown;
            // Enter and Escape key presses are marked handled, so no control receives those
            // characters. Escape still closes through KeyDown.
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += WndClosing;
            Shown += (s, e) => DataGet();
            // KeyPreview lets FormKeyDown see the F-keys before the focused control does.
            KeyPreview = true;
        }

        void DataGet()
        {
            // The holiday table is synced from the database before Get reads it.
            db.MySql.Execute("取得中･･･", null, (o, con) => { db.Holiday.Sync(con); return true; }, this);
            _020_db_Holiday.DATA d = db.Holiday.Get();
            for (int i = 0; i < 7; i++) checkBox[i].Checked = d.Week[i];
            listBox1.Items.Clear();
            listBox1.Items.AddRange(d.sub.Select(x => (object)x.Day).ToArray());
        }

        void functionMenu(int index)
        {
            switch (index)
            {
                case 2:
                    string day = dateTimePicker1.Value.ToString("yyyy/MM/dd");
                    // The date picker's day is added only if it is not already listed.
                    if (!listBox1.Items.Contains(day)) listBox1.Items.Add(day);
                    break;
                case 3:
                    if (listBox1.SelectedIndex >= 0) listBox1.Items.RemoveAt(listBox1.SelectedIndex);
                    break;
                case 5:
                    // Holidays are numbered from 1 in the list's sorted order.
                    var sub = listBox1.Items.Cast<string>().Select((x, i) => db.Holiday.SetSub(i + 1, x)).ToList();
                    // The whole record is stored as entry 1. On success the window closes with OK.
                    // On failure it stays open with a message.
                    if (db.Holiday.Put(db.Holiday.Set(1, checkBox[0].Checked, checkBox[1].Checked, checkBox[2].Checked, checkBox[3].Checked, checkBox[4].Checked, checkBox[5].Checked, checkBox[6].Checked, sub), this))
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    }
                    else v6.sxMsgBoxCritical("登録できませんでした。", Text);
                    break;
                case 9:
                    DialogResult = DialogResult.Cancel;
                    Close();
                    break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F2: functionMenu(2); break;
                case Keys.F3: functionMenu(3); break;
                case Keys.F5: functionMenu(5); break;
                case Keys.Escape: functionMenu(9); break;
                case Keys.F9:
                    // Ctrl+F9 recenters the window instead of closing it.
                    if ((ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(9);
                    break;
            }
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // The position is saved only in the Normal state, so maximized or minimized
            // coordinates are never stored.
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            var panel1 = new Panel { Name = "panel1", Bounds = new Rectangle(8, 8, 400, 330) };
            panel1.Controls.Add(new Label { Text = "毎週の休み", Bounds = new Rectangle(0, 4, 120, 24) });
            for (int i = 0; i < 7; i++)
            {
                checkBox[i] = new CheckBox { Name = "checkBox" + i, Text = "日月火水木金土".Substring(i, 1), Bounds = new Rectangle(i * 56, 32, 54, 24) };
                panel1.Controls.Add(checkBox[i]);
            }
            panel1.Controls.Add(new Label { Text = "休日", Bounds = new Rectangle(0, 70, 120, 24) });
            dateTimePicker1.SetBounds(0, 96, 140, 24);
            listBox1.SetBounds(160, 70, 220, 250);
            panel1.Controls.Add(dateTimePicker1);
            panel1.Controls.Add(listBox1);
            Controls.Add(panel1);
            string[] keys = { "2:追加", "3:削除", "5:登録", "9:閉じる" };
            for (int i = 0; i < keys.Length; i++)
            {
                int n = keys[i][0] - '0';
                var b = new Button { Name = "button" + n, Text = "  F" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 102, 346, 98, 38), UseVisualStyleBackColor = true };
                b.Click += (s, e) => functionMenu(n);
                Controls.Add(b);
            }
            ClientSize = new Size(416, 392);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "wndHoliday";
            Text = "配食休日登録";
            ResumeLayout(false);
        }
    }
}

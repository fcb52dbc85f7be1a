// 配達/集金順路設定 (コースの得意先を順路順に並べ替える)
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Form for reordering the customers of one course. comboBox1 picks one of eight course slots,
    /// comboBox2 picks a course code within that slot, and listView1 shows that course's customers,
    /// whose displayed order is what gets saved.
    /// </summary>
    public class wndJyuro : Form
    {
        /// <summary>
        /// Registry key under which the window's TOP and LEFT are kept between sessions.
        /// </summary>
        const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDJYURO";
        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// Set by MoveRow and cleared after a load or a save; SaveAsk checks it before any switch
        /// or close.
        /// </summary>
        bool edited = false;
        /// <summary>
        /// True only while CourseShow refills comboBox2, so the comboBox2 handler skips SaveAsk and
        /// DataGet during the rebuild.
        /// </summary>
        bool loading = false;
        /// <summary>
        /// Course codes in the same order as comboBox2's items, so comboBox2.SelectedIndex indexes
        /// straight into this list.
        /// </summary>
        List<string> codes = new List<string>();
        ComboBox comboBox1 = new ComboBox { Name = "comboBox1", DropDownStyle = ComboBoxStyle.DropDownList };
        ComboBox comboBox2 = new ComboBox { Name = "comboBox2", DropDownStyle = ComboBoxStyle.DropDownList };
        ListView listView1 = new ListView { Name = "listView1", View = View.Details, FullRowSelect = true, GridLines = true, MultiSelect = false, HideSelection = false };

        // courseNo = slot 0-7 (_005_Functions: first delivery/collection slot, or the menu's; wndJyunro_Tpw: its slot); outside 0-7 opens slot 0
        public wndJyuro(int courseNo, _020_db _db)
        {
            db = _db;
            v6 = db.v6;
            InitializeComponent();
            Icon = Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            v6.windowSetTabs(this);
            comboBox1.Items.AddRange(Enumerable.Range(0, 8).Select(i => (i + 1) + ":" + db.CourseBase.NameGet(i)).ToArray());
            // The handler on the next line is not attached yet, so this selection loads nothing;
            // the Shown handler calls CourseShow for the first load.
            comboBox1.SelectedIndex = courseNo >= 0 && courseNo < 8 ? courseNo : 0;
            // Before the slot changes, the user is asked about unsaved edits to the course still
            // shown, then the new slot's courses are loaded.
            comboBox1.SelectedIndexChanged += (s, e) => { SaveAsk(); CourseShow(); };
            comboBox2.SelectedIndexChanged += (s, e) => { if (!loading) { SaveAsk(); DataGet(); } };
            KeyDown += FormKeyDown;
            // With KeyPreview on, Enter and Esc are marked handled at form level and are not
            // passed on as characters.
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += WndClosing;
            Shown += (s, e) => CourseShow();
            KeyPreview = true;
        }

        int Slot { get { return comboBox1.SelectedIndex; } }

        void CourseShow()
        {
            _020_db_CourseBase.TYPE t = db.CourseBase.CourseTypeGet(Slot);
            // The title follows the slot's course type, and any type other than collection or
            // delivery gets the generic title.
            Text = t == _020_db_CourseBase.TYPE.SYUKIN ? "集金順路設定" : t == _020_db_CourseBase.TYPE.HAITATSU ? "配達順路設定" : "順路設定";
            loading = true;
            codes = db.Course[Slot].List().Select(x => x.Code).ToList();
            comboBox2.Items.Clear();
            comboBox2.Items.AddRange(codes.Select(c => (object)(c + ":" + db.Course[Slot].GetName(c))).ToArray());
            // The flag is cleared before SelectedIndex is set, so setting index 0 fires the
            // handler, which runs SaveAsk and DataGet; Clear has already reset the index to -1, so
            // this is a real change.
            loading = false;
            // With no course codes, there is no index change to fire the handler, so the list is
            // cleared directly.
            if (codes.Count > 0) comboBox2.SelectedIndex = 0;
            else DataGet();
        }

        // the course's customers in route order (Tks.COURSESORTnnINDEX)
        void DataGet()
        {
            listView1.Items.Clear();
            if (comboBox2.SelectedIndex >= 0)
            {
                // Tag keeps the customer code for DataSave; the first column is left blank here
                // and filled in by Renumber.
                foreach (_020_db_Tks.DATA d in db.Tks.ListSyncCourse(Slot, codes[comboBox2.SelectedIndex], this))
                    listView1.Items.Add(new ListViewItem(new[] { "", d.Code, d.Name, d.Addr1 + d.Addr2 }) { Tag = d.Code });
            }
            Renumber();
            edited = false;
        }

        void Renumber()
        {
            for (int i = 0; i < listView1.Items.Count; i++) listView1.Items[i].Text = (i + 1).ToString();
        }

        void MoveRow(int step)
        {
            if (listView1.SelectedItems.Count == 0) return;
            // step is -1 for up and +1 for down. For example, with 5 rows, i=4 and step +1 gives
            // j=5, which is out of range, so nothing moves.
            int i = listView1.SelectedIndices[0], j = i + step;
            if (j < 0 || j >= listView1.Items.Count) return;
            ListViewItem it = listView1.Items[i];
            // The item is removed and reinserted at j. With i=2 and step +1, removing it shifts
            // row 3 up to index 2, and the item lands at index 3, below that row.
            listView1.Items.RemoveAt(i);
            listView1.Items.Insert(j, it);
            // The moved row is reselected and scrolled into view so that repeated F1 or F2 presses
            // keep moving the same row.
            it.Selected = true;
            it.EnsureVisible();
            Renumber();
            edited = true;
        }

        // the shown order becomes CourseNum 1, 2, 3 … of the slot (Tks.Put also sets COURSESORTnnINDEX)
        bool DataSave()
        {
            // With no course chosen there is nothing to write, and this counts as success so
            // callers go on.
            if (comboBox2.SelectedIndex < 0) return true;
            string code = codes[comboBox2.SelectedIndex];
            // Each row's position becomes its coursenum. Rows shown as A, C, B become A=1, C=2,
            // B=3 for this slot and course code.
            var list = listView1.Items.Cast<ListViewItem>().Select((x, i) => new _020_db_Tks.DATAJYUNRO { code = (string)x.Tag, cno = Slot, coursecode = code, coursenum = i + 1 }).ToList();
            // On failure, edited stays set and false is returned, so F5 shows no success message.
            if (!db.Tks.Put(list, this))
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
                return false;
            }
            edited = false;
            return true;
        }

        void SaveAsk()
        {
            // A Yes answer comes back as DialogResult.OK from sxMsgBoxYesNo.
            if (edited && v6.sxMsgBoxYesNo("ﾃﾞｰﾀが編集されています。登録しますか？", Text) == DialogResult.OK) DataSave();
            // The flag is cleared whatever the answer, so declining discards the edits and the
            // question is not asked again for them.
            edited = false;
        }

        /// <summary>
        /// Indexes match the button numbers built in InitializeComponent (1, 2, 5, 9) and the
        /// F-keys in FormKeyDown.
        /// </summary>
        void functionMenu(int index)
        {
            switch (index)
            {
                case 1: MoveRow(-1); break;
                case 2: MoveRow(1); break;
                case 5:
                    if (DataSave()) v6.sxMsgBoxInfo("登録しました", Text);
                    break;
                case 9: Close(); break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F1: functionMenu(1); break;
                case Keys.F2: functionMenu(2); break;
                case Keys.F5: functionMenu(5); break;
                case Keys.F9:
                    // Ctrl+F9 recenters the window instead of closing it.
                    if ((ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
                    else functionMenu(9);
                    break;
            }
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // Pending edits are offered for saving before the window goes away.
            SaveAsk();
            // The position is stored only in the normal state, so minimized or maximized
            // coordinates are not saved.
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        /// <summary>
        /// Each button's number is the first character of its caption, giving button1, button2,
        /// button5 and button9; the number sets both its Name and its functionMenu index.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            var panel1 = new Panel { Name = "panel1", Bounds = new Rectangle(8, 8, 700, 30) };
            comboBox1.SetBounds(0, 0, 200, 24);
            comboBox2.SetBounds(210, 0, 300, 24);
            panel1.Controls.Add(comboBox1);
            panel1.Controls.Add(comboBox2);
            Controls.Add(panel1);
            listView1.SetBounds(8, 44, 700, 440);
            listView1.Columns.Add("順", 50);
            listView1.Columns.Add("コード", 90);
            listView1.Columns.Add("得意先名", 220);
            listView1.Columns.Add("住所", 320);
            Controls.Add(listView1);
            string[] keys = { "1:上へ", "2:下へ", "5:登録", "9:閉じる" };
            for (int i = 0; i < keys.Length; i++)
            {
                int n = keys[i][0] - '0';
                var b = new Button { Name = "button" + n, Text = "  F" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 176, 492, 170, 38), UseVisualStyleBackColor = true };
                b.Click += (s, e) => functionMenu(n);
                Controls.Add(b);
            }
            ClientSize = new Size(716, 538);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "wndJyuro";
            Text = "順路設定";
            ResumeLayout(false);
        }
    }
}

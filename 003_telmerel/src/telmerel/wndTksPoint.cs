// 得意先ｵﾘｼﾞﾅﾙポイント管理: ポイント条件 (_012_Point) と得意先ごとのポイント区分・残高
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public class wndTksPoint : Form
    {
        /// <summary>
        /// Registry key under which the window's TOP and LEFT are read at open and written back on
        /// close.
        /// </summary>
        const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDTKSPOINT";
        /// <summary>
        /// Order matters: DataShow fills txt by this index, Save reads txt[0] to txt[7] in the same
        /// order, and InitializeComponent puts entries 0-3 in the left column and 4-7 in the right
        /// (x = 8 + i / 4 * 480).
        /// </summary>
        static readonly string[] LABELS = { "P税(1:税抜額 2:税込額)", "戸配(1:する 2:しない)", "卸(1:する 2:しない)", "ポイント商品",
            "加算 金額", "加算 ポイント", "使用 ポイント", "使用 金額" };
        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// One entry per customer, kept at the same index as its listView1 item; RowEdit and the
        /// selection handler rely on that.
        /// </summary>
        List<_012_Point.DATA> rows = new List<_012_Point.DATA>();
        int sel = -1;
        /// <summary>
        /// Set while a selected row is copied into checkBox1 and textBoxPoint, so that their change
        /// events do not run RowEdit and mark the row as edited.
        /// </summary>
        bool loading;
        TextBox[] txt = new TextBox[LABELS.Length];
        ListView listView1 = new ListView();
        CheckBox checkBox1 = new CheckBox();
        TextBox textBoxPoint = new TextBox();

        public wndTksPoint(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
            InitializeComponent();
            Icon = global::telmerel.Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            KeyDown += FormKeyDown;
            FormClosing += WndClosing;
            // Data loads on Shown, after the form and its controls exist.
            Shown += (s, e) => DataShow();
            KeyPreview = true;
        }

        void DataShow()
        {
            _012_Point.POINTCONDITIONS c = db.Point.getConditions();
            string[] v = { c.taxInt.ToString(), c.kohaiInt.ToString(), c.oroshiInt.ToString(), c.usePointItem, c.addKingaku, c.addPoint, c.usePoint, c.useKingaku };
            for (int i = 0; i < txt.Length; i++) txt[i].Text = v[i];
            // -1 when no course slot has that type; the row then shows an empty course.
            int hslot = Slot(_020_db_CourseBase.TYPE.HAITATSU), sslot = Slot(_020_db_CourseBase.TYPE.SYUKIN);
            rows = db.Tks.List().OrderBy(x => x.CODEINDEX).Select(x => db.Point.dataSet(x.id, x.Code, x.Name, x.Kana,
                x.TksClassCode1, db.TksClass.GetShortNameAsDefaultEmpty(x.TksClassCode1), x.TksClassCode2, db.TksClass.GetShortNameAsDefaultEmpty(x.TksClassCode2),
                x.TksClassCode3, db.TksClass.GetShortNameAsDefaultEmpty(x.TksClassCode3), x.DeliveryCode, db.DeliveryClass.GetShortNameAsDefaultEmpty(x.DeliveryCode),
                hslot < 0 ? "" : x.CourseCode[hslot], sslot < 0 ? "" : x.CourseCode[sslot], db.Tks.GetPointMode(x.Code), x.Point, false, new[] { x.CODEINDEX })).ToList();
            listView1.BeginUpdate();
            listView1.Items.Clear();
            foreach (var r in rows) listView1.Items.Add(new ListViewItem(Cells(r)));
            listView1.EndUpdate();
            // The list was rebuilt, so no row is selected until the user picks one; RowEdit
            // ignores the edit boxes until then.
            sel = -1;
        }

        // first course slot of the type (配達 / 集金), -1 if none
        int Slot(_020_db_CourseBase.TYPE t)
        {
            // Checks slots 0 to 7 in order: if slots 2 and 5 are 配達, the result is 2.
            return Enumerable.Range(0, 8).Where(i => db.CourseBase.CourseTypeGet(i) == t).DefaultIfEmpty(-1).First();
        }

        string[] Cells(_012_Point.DATA r)
        {
            // Ten cells in the order of the column headers set in InitializeComponent.
            return new[] { r.tksCode, r.tksName, r.tksClass1name, r.tksClass2name, r.tksClass3name, r.deliveryClassName, r.hCourse, r.sCourse,
                r.pointEnabled ? "する" : "しない", r.point };
        }

        void RowEdit()
        {
            if (loading || sel < 0) return;
            _012_Point.DATA r = rows[sel];
            r.pointEnabled = checkBox1.Checked;
            r.point = v6.srTrim(textBoxPoint.Text);
            // Only rows flagged here are written back by Save.
            r.dataEdit = true;
            rows[sel] = r;
            string[] c = Cells(r);
            // Updates the shown item in place rather than rebuilding the list, which keeps the
            // selection.
            for (int i = 0; i < c.Length; i++) listView1.Items[sel].SubItems[i].Text = c[i];
        }

        void Save()
        {
            // Starts from the stored conditions and overwrites the eight values shown on the form
            // before storing them again.
            _012_Point.POINTCONDITIONS c = db.Point.getConditions();
            c.taxInt = v6.intValue(txt[0].Text);
            c.kohaiInt = v6.intValue(txt[1].Text);
            c.oroshiInt = v6.intValue(txt[2].Text);
            c.usePointItem = v6.srTrim(txt[3].Text);
            c.addKingaku = v6.srTrim(txt[4].Text);
            c.addPoint = v6.srTrim(txt[5].Text);
            c.usePoint = v6.srTrim(txt[6].Text);
            c.useKingaku = v6.srTrim(txt[7].Text);
            db.Point.putConditions(c);
            foreach (var r in rows.Where(x => x.dataEdit))
            {
                _020_db_Tks.DATA d = db.Tks.Get(r.tksIndex, this);
                // A customer that can no longer be read is skipped, and its edit is gone once
                // DataShow reloads.
                if (d == null) continue;
                d.PointMode = r.pointEnabled ? "2" : "3"; // 2 する, 3 しない (1 = as the shop setting)
                d.Point = r.point;
                db.Tks.Put(d, this);
            }
            // Reloading clears every edit flag and the selection.
            DataShow();
        }

        void functionMenu(int index)
        {
            if (index == 5) Save();
            if (index == 9) Close();
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F9 is tested first, so it centers the window instead of closing it.
            if (e.KeyCode == Keys.F9 && (ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.F5) functionMenu(5);
            else if (e.KeyCode == Keys.F9) functionMenu(9);
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // Only a normal window's position is stored, so a minimized or maximized one does not
            // overwrite the last usable place.
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        /// <summary>
        /// Button names and F-key numbers come from the first digit of each key string: "5:登録"
        /// gives n = 5, the name button5 and the text "  F5:登録", and a click calls functionMenu(5).
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            for (int i = 0; i < LABELS.Length; i++)
            {
                int x = 8 + i / 4 * 480, y = 8 + i % 4 * 30;
                Controls.Add(new Label { Text = LABELS[i], Bounds = new Rectangle(x, y + 4, 220, 24) });
                txt[i] = new TextBox { Name = "textBox" + (i + 1), Bounds = new Rectangle(x + 224, y, 200, 24) };
                Controls.Add(txt[i]);
            }
            listView1.Name = "listView1";
            listView1.SetBounds(8, 136, 984, 300);
            listView1.View = View.Details;
            listView1.FullRowSelect = true;
            listView1.GridLines = true;
            listView1.MultiSelect = false;
            listView1.HideSelection = false;
            foreach (var c in new[] { "コード:80", "氏名:180", "分類1:70", "分類2:70", "分類3:70", "配送:70", "配達ｺｰｽ:80", "集金ｺｰｽ:80", "対象:60", "ポイント:90" })
                listView1.Columns.Add(c.Split(':')[0], int.Parse(c.Split(':')[1]));
            listView1.SelectedIndexChanged += (s, e) =>
            {
                if (listView1.SelectedIndices.Count == 0) return;
                sel = listView1.SelectedIndices[0];
                loading = true;
                checkBox1.Checked = rows[sel].pointEnabled;
                textBoxPoint.Text = rows[sel].point;
                loading = false;
            };
            Controls.Add(listView1);
            checkBox1.Name = "checkBox1";
            checkBox1.Text = "ポイント対象";
            checkBox1.Bounds = new Rectangle(8, 446, 160, 24);
            checkBox1.CheckedChanged += (s, e) => RowEdit();
            Controls.Add(checkBox1);
            Controls.Add(new Label { Text = "ポイント", Bounds = new Rectangle(180, 450, 80, 24) });
            textBoxPoint.Name = "textBoxPoint";
            textBoxPoint.Bounds = new Rectangle(264, 446, 120, 24);
            textBoxPoint.TextChanged += (s, e) => RowEdit();
            Controls.Add(textBoxPoint);
            string[] keys = { "5:登録", "9:閉じる" };
            for (int i = 0; i < keys.Length; i++)
            {
                int n = keys[i][0] - '0';
                var b = new Button { Name = "button" + n, Text = "  F" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 192, 480, 186, 38), UseVisualStyleBackColor = true, TabStop = false };
                b.Click += (s, e) => functionMenu(n);
                Controls.Add(b);
            }
            ClientSize = new Size(1000, 526);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "wndTksPoint";
            Text = "得意先ｵﾘｼﾞﾅﾙポイント管理";
            ResumeLayout(false);
        }
    }
}

// 長期休み情報 (期間中の商品を代替商品に換えて配達日に届ける)
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Master-table window whose header fields are declared with Field. It adds a grid of
    /// item/replacement rows that are loaded through ShowExtra and read back through ReadExtra.
    /// </summary>
    public class wndLongVacation : wndMasterTable<_020_db_LongVacation.DATA>
    {
        static readonly string[] COLUMNS = { "C1", "N1", "I1", "C2", "N2", "I2" };
        DataGridView dataGridView1 = new DataGridView { Name = "dataGridView1", Dock = DockStyle.Fill, AllowUserToResizeRows = false, RowHeadersWidth = 24 };

        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndLongVacation(int mode, int id, _020_db db) : base("長期休み情報", "WNDLONGVACATION", db.LongVacation, db)
        {
            // not in db.AutoSync: read the table on opening
            db.MySql.Execute("取得中･･･", null, (o, con) => { db.LongVacation.Sync(con); return true; }, null);
            Field("Code", "番号", 80, d => d.Code, (d, s) => d.Code = s, 60);
            Field("Date1", "休み開始日", 120, d => d.Date1, (d, s) => d.Date1 = s, 110, "yyyy/MM/dd");
            Field("Date2", "休み終了日", 120, d => d.Date2, (d, s) => d.Date2 = s, 110, "yyyy/MM/dd");
            Field("Memo", "内容", 300, d => d.Memo, (d, s) => d.Memo = s, 180);
            // From this field on, a 0 replaces the nonzero value the first four fields pass in
            // that position.
            Field("HDate", "配達日", 120, d => d.HDate, (d, s) => d.HDate = s, 0, "yyyy/MM/dd");
            Field("Course1", "コース", 80, d => d.Course1, (d, s) => d.Course1 = s, 0, "から", false);
            Field("Course2", "", 80, d => d.Course2, (d, s) => d.Course2 = s, 0, "まで (空欄:すべて)", true, 10);
            string[] heads = { "商品", "商品名", "数量", "代替商品", "商品名", "数量" };
            for (int i = 0; i < COLUMNS.Length; i++) dataGridView1.Columns.Add(COLUMNS[i], heads[i]);
            // Name columns, the ones starting with N, are wider (130) than code and quantity
            // columns (70).
            foreach (DataGridViewColumn c in dataGridView1.Columns) c.Width = c.Name[0] == 'N' ? 130 : 70;
            // an item code typed in fills its name
            dataGridView1.CellEndEdit += wndGridEdit.Landed(dataGridView1, (s, e) =>
            {
                string c = dataGridView1.Columns[e.ColumnIndex].Name;
                // The column name's digit picks the name cell on the same row: editing C2 fills N2
                // with db.Item.GetName of the trimmed code.
                if (c == "C1" || c == "C2") dataGridView1.Rows[e.RowIndex].Cells["N" + c[1]].Value = db.Item.GetName(v6.srTrim(dataGridView1.Rows[e.RowIndex].Cells[c].Value));
            });
            panel2.Height = 230;
            panel2.Controls.Add(dataGridView1);
            // Called last, once every field, the grid and panel2 are set up.
            Start();
        }

        protected override void ShowExtra(_020_db_LongVacation.DATA d)
        {
            // The grid is cleared first so rows from the previously shown record do not remain.
            dataGridView1.Rows.Clear();
            // Values are added in COLUMNS order, which is the order ReadExtra reads them back in.
            foreach (var s in d.sub) dataGridView1.Rows.Add(s.C1, s.N1, s.I1, s.C2, s.N2, s.I2);
        }

        protected override void ReadExtra(_020_db_LongVacation.DATA d)
        {
            // The editor's new-row placeholder and any row with an empty C1 are dropped, so a row
            // holding only a replacement item is not saved.
            d.sub = dataGridView1.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow && v6.srTrim(r.Cells["C1"].Value).Length > 0).Select(r =>
            {
                string[] v = COLUMNS.Select(c => v6.srTrim(r.Cells[c].Value)).ToArray();
                // Each sub-row repeats the header's code, dates and course range. v[0]..v[5]
                // follow COLUMNS: C1, N1, I1, C2, N2, I2.
                return db.LongVacation.SetSub(0, d.id, d.Code, d.Date1, d.Date2, d.HDate, d.Course1, d.Course2, v[0], v[1], v[2], v[3], v[4], v[5]);
            }).ToList();
        }
    }
}

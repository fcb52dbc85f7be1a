// 単価ファイル登録
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Price files: code, name and a price per item (customers with 売上単価 6 use them).
    /// </summary>
    public class wndItemTanka : wndMasterTable<_020_db_ItemTanka.DATA>
    {
        /// <summary>
        /// The grid has one row per item, and only its fourth column, the price, is edited.
        /// </summary>
        DataGridView grid1;

        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndItemTanka(int mode, int id, _020_db db) : base("単価ファイル登録", "WNDITEMTANKA", db.ItemTanka, db)
        {
            ClientSize = new Size(1000, 600);
            // panel1 docks at the top with 80 pixels for the code and name fields.
            panel1.Dock = DockStyle.Top;
            panel1.Height = 80;
            panel2.Dock = DockStyle.Fill;
            // BringToFront makes panel2 the last control docked, so it fills the space left below
            // panel1.
            panel2.BringToFront();
            grid1 = new DataGridView { Name = "grid1", Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false, Font = new Font("MS UI Gothic", 12f) };
            grid1.Columns.Add("ItemCode", "商品コード");
            grid1.Columns.Add("ItemName", "商品名");
            grid1.Columns.Add("Tanka1", "単価１");
            grid1.Columns.Add("Tanka", "単価");
            grid1.Columns[1].Width = 250;
            // Item code, name and Tanka1 are read-only, so only the 単価 column can change.
            for (int i = 0; i < 3; i++) grid1.Columns[i].ReadOnly = true;
            panel2.Controls.Add(grid1);
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Start();
        }

        protected override void ShowExtra(_020_db_ItemTanka.DATA d)
        {
            // The grid is rebuilt for every item in db.Item.List. An item with no entry in Sub
            // shows a blank price.
            grid1.Rows.Clear();
            foreach (_020_db_Item.DATA i in db.Item.List())
            {
                string t;
                d.Sub.TryGetValue(i.Code, out t);
                grid1.Rows.Add(i.Code, i.Name, i.Tanka1, t ?? "");
            }
        }

        protected override void ReadExtra(_020_db_ItemTanka.DATA d)
        {
            // EndEdit commits a cell still being typed in, so its value is read too.
            grid1.EndEdit();
            // Rows with a blank price are dropped, so clearing a price removes that item from Sub.
            // For example, item A01 priced 120 becomes Sub["A01"] = "120".
            d.Sub = grid1.Rows.Cast<DataGridViewRow>().Where(r => v6.srTrim(r.Cells[3].Value).Length > 0).ToDictionary(r => v6.srTrim(r.Cells[0].Value), r => v6.srTrim(r.Cells[3].Value));
        }
    }
}

/*
 * Edits the shop-name template entries in a grid. The constructor reads the entries from the
 * preference file in the data folder and shows them. F3 refills the grid with a default set. Save,
 * which the base class's F5 calls, rebuilds the entries from the grid rows and rewrites the file.
 * Each row keeps its source entry in Tag, so values the grid does not show are carried into the
 * save.
 */
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// 店名印刷の詳細設定: the shop-name entries the bills print (BILLPREFERENCE.TXT through
    /// db.PrnBill). Kinds 1-7 print the shop information, 8 the entry's own text; positions are
    /// in 1/100 mm of the bill (請求書) or receipt (領収書) part. F3 restores the initial entries,
    /// F5 saves them and closes with OK.
    /// </summary>
    public class wndOutputPrnSetting_BillShop : wndOutputPrnSettingBase
    {
        private readonly string path;
        private readonly DataGridView grid;

        public wndOutputPrnSetting_BillShop(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL", "店名印刷の詳細設定", "WNDOUTPUTPRNSETTING_BILLSHOP", db.v6, db, Properties.Resources.qdeliicon)
        {
            path = db.datapath() + "\\" + _501_PrnBill.PREFFILENAME;
            // The first two columns hold "number:name" items. No turns a cell back into its
            // number, and Item finds the item for a stored number; a number with no matching item
            // leaves the cell empty.
            grid = Grid(10, 900, 400, "種類|1:郵便番号|2:住所1|3:住所2|4:住所1+2|5:店名|6:電話番号|7:FAX番号|8:文字", "印刷箇所|1:領収書|2:請求書",
                "左", "上", "右", "下", "フォント", "大きさ", "文字");
            var d = new _501_PrnBill.SHOPNAMETMPLATETYPE[_501_PrnBill.DATAMAX];
            int n = 0;
            // n receives the number of entries read into d.
            db.PrnBill.preference_read(path, ref d, ref n);
            ShowRows(d, n);
            Key(Keys.F3, "F3:初期値", () =>
            {
                d = new _501_PrnBill.SHOPNAMETMPLATETYPE[_501_PrnBill.DATAMAX];
                // The option's own layout when licensed, as its bill format draws it.
                ShowRows(d, db.Md.zalvenoroptEnabled() ? db.PrnBill.preference_defaultdataSet_zalvenor(ref d)
                    : db.Md.branezaoptEnabled() ? db.PrnBill.preference_defaultdataSet_braneza(ref d) : db.PrnBill.preference_defaultdataSet(ref d));
            });
            Start();
        }

        private void ShowRows(_501_PrnBill.SHOPNAMETMPLATETYPE[] d, int n)
        {
            grid.Rows.Clear();
            for (int i = 0; i < n; i++)
            {
                // Tag keeps the entry so that Save starts from its existing values.
                grid.Rows[grid.Rows.Add(Item(grid, 0, d[i].k), Item(grid, 1, d[i].editScreen), d[i].x1, d[i].y1, d[i].x2, d[i].y2, d[i].fontname, d[i].fontsize, d[i].str1)].Tag = d[i];
            }
        }

        protected override void Save()
        {
            // Commits the cell still being edited, so its last typed value is part of the save.
            grid.EndEdit();
            // One slot per grid row is enough, because each row gives at most one entry.
            var d = new _501_PrnBill.SHOPNAMETMPLATETYPE[grid.Rows.Count];
            int n = 0;
            foreach (DataGridViewRow r in grid.Rows)
            {
                // The placeholder new row and rows without a kind (number 0) are dropped.
                if (r.IsNewRow || No(r.Cells[0].Value) == 0) continue;
                // A row the user added has no Tag, so it starts from the preference_init values.
                var x = r.Tag is _501_PrnBill.SHOPNAMETMPLATETYPE ? (_501_PrnBill.SHOPNAMETMPLATETYPE)r.Tag : db.PrnBill.preference_init(new _501_PrnBill.SHOPNAMETMPLATETYPE(), 2);
                x.k = No(r.Cells[0].Value);
                // Any place other than 1 is saved as 2 (請求書), including a blank cell.
                x.editScreen = No(r.Cells[1].Value) == 1 ? 1 : 2;
                x.x1 = v6.intValue(r.Cells[2].Value);
                x.y1 = v6.intValue(r.Cells[3].Value);
                x.x2 = v6.intValue(r.Cells[4].Value);
                x.y2 = v6.intValue(r.Cells[5].Value);
                x.fontname = v6.srTrim(r.Cells[6].Value);
                x.fontsize = v6.floatValue(r.Cells[7].Value);
                x.str1 = v6.srTrim(r.Cells[8].Value);
                // str2 has no column in the grid; an entry without it gets an empty string.
                x.str2 = x.str2 ?? "";
                d[n++] = x;
            }
            // The old file is deleted before the n collected entries are written.
            v6.kill(path);
            db.PrnBill.preference_set(path, d, n);
        }
    }
}

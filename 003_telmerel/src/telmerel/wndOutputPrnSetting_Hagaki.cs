/*
 * Edits postcard address printing. The constructor adds the printer, text direction and offset
 * fields, a gray preview panel and a grid of postcard entries. The entries are loaded from
 * preferencePath, or filled with seven defaults when none are read. The shop action copies the
 * sender values from shopRegKey into pd and repaints the preview. DrawPreview rebuilds the entries
 * from the grid on every paint and draws them over the card chosen by paper and direction. Save
 * commits the grid, stores the form values, rewrites the preference file and then writes
 * INITIALIZE 1.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// ハガキ宛名印刷の設定: the printer under regKey (PRINTER, MOJIPORTLATE 1 vertical text,
    /// LEFTMARGIN/TOPMARGIN print offset in mm) and the entries of the postcard in preferencePath
    /// (positions in 1/100 mm of a 100 × 148 mm card), drawn on the chosen card on the right with
    /// the shop information of shopRegKey. F6 opens the shop information (ps). Saving writes
    /// INITIALIZE 1, which _010_Module.prn_hagaki waits for.
    /// </summary>
    public class wndOutputPrnSetting_Hagaki : wndOutputPrnSettingBase
    {
        public delegate void preferenceShop();

        private readonly string path;
        private readonly DataGridView grid;
        private readonly Panel preview;
        private readonly ComboBox paper;
        /// <summary>
        /// Six card images in pairs per paper choice, vertical first: index = paper × 2 +
        /// (MOJIPORTLATE 1 ? 0 : 1), so 年賀はがき (1) with horizontal text gives 3, nengayoko.
        /// </summary>
        private readonly Bitmap[] cards;
        private readonly _500_Prn pd = new _500_Prn();

        public wndOutputPrnSetting_Hagaki(string _regKey, string preferencePath, string title, preferenceShop ps,
            Bitmap fututate, Bitmap futuyoko, Bitmap nengatate, Bitmap nengayoko, Bitmap whitetate, Bitmap whiteyoko,
            string shopRegKey, string zipCodeName, string addr1Name, string addr2Name, string shopNameName, string telName, string faxName,
            _900_VB6Modules _v6, Icon icon)
            : base(_regKey, title, "WNDOUTPUTPRNSETTING_HAGAKI", _v6, null, icon)
        {
            path = preferencePath;
            cards = new[] { fututate, futuyoko, nengatate, nengayoko, whitetate, whiteyoko };
            Printer();
            Choice("MOJIPORTLATE", "文字の向き", 'R', "縦書き", "横書き");
            Value("LEFTMARGIN", "印字位置 横 (mm)");
            Value("TOPMARGIN", "印字位置 縦 (mm)");
            paper = Choice("PAPER", "はがき (表示)", 'N', "通常はがき", "年賀はがき", "白紙");
            // 300 × 444 pixels keeps the card's 100 : 148 proportion (300 × 1.48 = 444).
            preview = new Panel { Name = "preview", Location = new Point(480, 10), Size = new Size(300, 444), BackColor = Color.Gray };
            Controls.Add(preview);
            grid = Grid(10, 460, 444 - NextY, "種類|1:郵便番号|2:住所|3:氏名|4:差出人郵便番号|5:差出人住所|6:差出人名|7:差出人TEL|8:差出人FAX|9:文字", "左", "上", "右", "下", "フォント", "文字");
            var d = new _500_Prn.HAGAKITMPLATETYPE[_500_Prn.HAGAKIDATAMAX];
            // n is the number of entries read into d, at most HAGAKIDATAMAX; when it is zero or
            // less, the seven defaults are shown instead.
            int n = pd.hagaki_preference_get(path, ref d, d.Length);
            if (n > 0) ShowRows(d, n);
            else ShowRows(Defaults(), 7);
            System.Action shop = () =>
            {
                pd.HagakiCommonPostCode = v6._getini(shopRegKey, zipCodeName);
                string addr2 = v6._getini(shopRegKey, addr2Name);
                // The second address line is appended after a newline only when it is not empty,
                // so a blank addr2 leaves just addr1.
                pd.HagakiCommonAddr = v6._getini(shopRegKey, addr1Name) + (addr2.Length > 0 ? "\n" + addr2 : "");
                pd.HagakiCommonName = v6._getini(shopRegKey, shopNameName);
                pd.HagakiCommonTel = v6._getini(shopRegKey, telName);
                pd.HagakiCommonFax = v6._getini(shopRegKey, faxName);
                preview.Invalidate();
            };
            // Run once now so the first paint already has the shop values; F6 runs it again after
            // ps() so changes made there show at once.
            shop();
            Key(Keys.F3, "F3:初期値", () => ShowRows(Defaults(), 7));
            Key(Keys.F6, "F6:お店情報", () => { ps(); shop(); });
            Start();
            // Vertical text (1) is the default direction, which picks the even, tate card images.
            Default("MOJIPORTLATE", "1");
            paper.SelectedIndex = 0;
            preview.Paint += DrawPreview;
            foreach (Control c in Controls) c.TextChanged += (s, e) => preview.Invalidate();
            grid.CellValueChanged += (s, e) => preview.Invalidate();
            grid.RowsRemoved += (s, e) => preview.Invalidate();
        }

        /// <summary>
        /// Seven entries, kinds 1-7, each row {kind, x1, y1, x2, y2} in 1/100 mm; kind 1 (郵便番号)
        /// spans 44-94 mm across and 12-20 mm down the card.
        /// </summary>
        private _500_Prn.HAGAKITMPLATETYPE[] Defaults()
        {
            int[,] p = { { 1, 4400, 1200, 9400, 2000 }, { 2, 7600, 2600, 9000, 11000 }, { 3, 4200, 2600, 5800, 12000 }, { 4, 500, 12400, 3400, 13200 },
                { 5, 2600, 6500, 3400, 12000 }, { 6, 1700, 6500, 2500, 12000 }, { 7, 900, 6500, 1600, 12000 } };
            var d = new _500_Prn.HAGAKITMPLATETYPE[7];
            for (int i = 0; i < 7; i++)
            {
                d[i] = pd.hagaki_preference_init(d[i], _500_Prn.fontMincyo);
                d[i].k = p[i, 0];
                d[i].x1 = p[i, 1];
                d[i].y1 = p[i, 2];
                d[i].x2 = p[i, 3];
                d[i].y2 = p[i, 4];
            }
            return d;
        }

        private void ShowRows(_500_Prn.HAGAKITMPLATETYPE[] d, int n)
        {
            grid.Rows.Clear();
            for (int i = 0; i < n; i++)
            {
                // Tag keeps the whole entry so fields the grid does not show survive into Rows.
                grid.Rows[grid.Rows.Add(Item(grid, 0, d[i].k), d[i].x1, d[i].y1, d[i].x2, d[i].y2, d[i].fontname, d[i].str1)].Tag = d[i];
            }
        }

        private _500_Prn.HAGAKITMPLATETYPE[] Rows()
        {
            var d = new List<_500_Prn.HAGAKITMPLATETYPE>();
            foreach (DataGridViewRow r in grid.Rows)
            {
                if (r.IsNewRow || No(r.Cells[0].Value) == 0) continue;
                // The blank new row and rows without a kind are skipped; a row added by hand has
                // no Tag and starts from an initialized entry with the Mincho font, and its null
                // str2 becomes empty.
                var x = r.Tag is _500_Prn.HAGAKITMPLATETYPE ? (_500_Prn.HAGAKITMPLATETYPE)r.Tag : pd.hagaki_preference_init(new _500_Prn.HAGAKITMPLATETYPE(), _500_Prn.fontMincyo);
                x.k = No(r.Cells[0].Value);
                x.x1 = v6.intValue(r.Cells[1].Value);
                x.y1 = v6.intValue(r.Cells[2].Value);
                x.x2 = v6.intValue(r.Cells[3].Value);
                x.y2 = v6.intValue(r.Cells[4].Value);
                x.fontname = v6.srTrim(r.Cells[5].Value);
                x.str1 = v6.srTrim(r.Cells[6].Value);
                x.str2 = x.str2 ?? "";
                d.Add(x);
            }
            return d.ToArray();
        }

        // The card image: normal, new-year or white card, for vertical or horizontal writing.
        private void DrawPreview(object sender, PaintEventArgs e)
        {
            int moji = v6.intValue(Get("MOJIPORTLATE"));
            // Max(0, …) maps no selection (-1) to the normal card; e.g. no selection and
            // MOJIPORTLATE 2 gives index 1, futuyoko. A null image leaves the gray background.
            Bitmap card = cards[System.Math.Max(0, paper.SelectedIndex) * 2 + (moji == 1 ? 0 : 1)];
            if (card != null) e.Graphics.DrawImage(card, 0, 0, preview.Width, preview.Height);
            _500_Prn.HAGAKITMPLATETYPE[] d = Rows();
            // The area is passed as preview pixels × 100 and the offsets as mm × 100, the same
            // factor as the 1/100 mm entry positions; LEFTMARGIN 3 becomes 300.
            pd.hagaki_draw_sheet(e.Graphics, 0, 0, preview.Width * 100, preview.Height * 100, (int)_500_Prn.HAGAKIYOKO, (int)_500_Prn.HAGAKITATE, 0, moji, 0, 0, 0,
                v6.intValue(Get("LEFTMARGIN")) * 100, v6.intValue(Get("TOPMARGIN")) * 100, d, d.Length);
        }

        protected override void Save()
        {
            // EndEdit commits a cell still being edited so Rows sees it; the old preference file
            // is deleted before the entries are written, and INITIALIZE 1 goes last.
            grid.EndEdit();
            base.Save();
            _500_Prn.HAGAKITMPLATETYPE[] d = Rows();
            v6.kill(path);
            pd.hagaki_preference_set(path, d, d.Length);
            v6._putini(regKey, "INITIALIZE", "1");
        }
    }
}

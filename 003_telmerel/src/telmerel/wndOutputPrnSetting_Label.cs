/*
 * Edits address label printing. The constructor adds printer, layout, margin and direction fields,
 * a preview panel and a grid of label entries. The entries are loaded from preferencePath, or
 * filled with five defaults when none are read, and field defaults are set after Start. Cell turns
 * the sheet values into one label's size, which DrawPreview uses to scale a single label into the
 * panel. Save commits the grid, stores the form values, rewrites the preference file, then writes
 * INITIALIZE 1.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// 宛名ラベル印刷の設定: the printer and sheet under regKey (PRINTER; LABELX/LABELY labels across
    /// and down an A4 sheet; YOHAKUX/YOHAKUY sheet margins and LEFTMARGIN/TOPMARGIN print offset in
    /// mm; MOJIPORTLATE 1 vertical text) and the entries of one label in preferencePath (positions
    /// in 1/100 mm of a label), drawn as an example on the right. Saving writes INITIALIZE 1, which
    /// _010_Module.prn_label waits for. wndTksDMListOutputLabelPrn prints with these values.
    /// </summary>
    public class wndOutputPrnSetting_Label : wndOutputPrnSettingBase
    {
        private readonly string path;
        private readonly DataGridView grid;
        private readonly Panel preview;
        private readonly _500_Prn pd = new _500_Prn();

        public wndOutputPrnSetting_Label(string _regKey, string preferencePath, string title, string nameTitle, _900_VB6Modules _v6, Icon icon)
            : base(_regKey, title, "WNDOUTPUTPRNSETTING_LABEL", _v6, null, icon)
        {
            path = preferencePath;
            Printer();
            Value("LABELX", "横の枚数");
            Value("LABELY", "縦の枚数");
            Value("YOHAKUX", "用紙の左右余白 (mm)");
            Value("YOHAKUY", "用紙の上下余白 (mm)");
            Value("LEFTMARGIN", "印字位置 横 (mm)");
            Value("TOPMARGIN", "印字位置 縦 (mm)");
            Choice("MOJIPORTLATE", "文字の向き", 'R', "縦書き", "横書き");
            preview = new Panel { Name = "preview", Location = new Point(480, 10), Size = new Size(420, NextY - 10), BackColor = Color.Gray };
            Controls.Add(preview);
            grid = Grid(10, 890, 260, "種類|1:" + nameTitle + "コード|2:" + nameTitle + "名|3:フリガナ|4:郵便番号|5:住所|6:敬称|7:文字", "左", "上", "右", "下", "フォント", "文字");
            var d = new _500_Prn.SEALTMPLATETYPE[_500_Prn.LABELDATAMAX];
            // Zero or less entries read means the five defaults are shown instead.
            int n = pd.label_preference_get(path, ref d, d.Length);
            if (n > 0) ShowRows(d, n);
            else ShowRows(Defaults(), 5);
            Key(Keys.F3, "F3:初期値", () => ShowRows(Defaults(), 5));
            Start();
            // Defaults: 2 labels across by 6 down, 8 mm side and 10 mm top/bottom sheet margins,
            // and horizontal text (2).
            Default("LABELX", "2");
            Default("LABELY", "6");
            Default("YOHAKUX", "8");
            Default("YOHAKUY", "10");
            Default("MOJIPORTLATE", "2");
            preview.Paint += DrawPreview;
            foreach (Control c in Controls) c.TextChanged += (s, e) => preview.Invalidate();
            grid.CellValueChanged += (s, e) => preview.Invalidate();
            grid.RowsRemoved += (s, e) => preview.Invalidate();
        }

        /// <summary>
        /// Size of one label in 1/100 mm: the A4 sheet less its margins, divided by the labels
        /// across and down.
        /// </summary>
        internal static SizeF Cell(Func<string, string> get, _900_VB6Modules v6)
        {
            // Margins count on both sides, so mm × 200 is taken off; e.g. YOHAKUX 8 and LABELX 2
            // give (A4YOKO - 1600) / 2. Max(1, …) keeps a count of zero or less from dividing by
            // zero or going negative.
            return new SizeF((float)(_500_Prn.A4YOKO - 200 * v6.floatValue(get("YOHAKUX"))) / Math.Max(1, v6.intValue(get("LABELX"))),
                (float)(_500_Prn.A4TATE - 200 * v6.floatValue(get("YOHAKUY"))) / Math.Max(1, v6.intValue(get("LABELY"))));
        }

        private _500_Prn.SEALTMPLATETYPE[] Defaults()
        {
            // Five entries, each {kind, x1, y1, x2, y2} in 1/100 mm of a label; kind 4 (郵便番号) sits
            // 5-45 mm across and 3-9 mm down.
            int[,] p = { { 4, 500, 300, 4500, 900 }, { 5, 500, 1000, 9200, 2200 }, { 2, 800, 2500, 7600, 3700 }, { 6, 7700, 2500, 9200, 3700 }, { 1, 500, 3900, 3500, 4400 } };
            var d = new _500_Prn.SEALTMPLATETYPE[5];
            for (int i = 0; i < 5; i++)
            {
                // Initialized first so fields the table leaves out keep their init values.
                d[i] = pd.label_preference_init(d[i]);
                d[i].k = p[i, 0];
                d[i].x1 = p[i, 1];
                d[i].y1 = p[i, 2];
                d[i].x2 = p[i, 3];
                d[i].y2 = p[i, 4];
            }
            return d;
        }

        private void ShowRows(_500_Prn.SEALTMPLATETYPE[] d, int n)
        {
            grid.Rows.Clear();
            for (int i = 0; i < n; i++)
            {
                // Tag keeps the whole entry so fields outside the grid survive into Rows.
                grid.Rows[grid.Rows.Add(Item(grid, 0, d[i].k), d[i].x1, d[i].y1, d[i].x2, d[i].y2, d[i].fontname, d[i].str1)].Tag = d[i];
            }
        }

        private _500_Prn.SEALTMPLATETYPE[] Rows()
        {
            var d = new List<_500_Prn.SEALTMPLATETYPE>();
            foreach (DataGridViewRow r in grid.Rows)
            {
                // Skips the blank new row and rows without a kind; hand-added rows have no Tag and
                // start from an initialized entry.
                if (r.IsNewRow || No(r.Cells[0].Value) == 0) continue;
                var x = r.Tag is _500_Prn.SEALTMPLATETYPE ? (_500_Prn.SEALTMPLATETYPE)r.Tag : pd.label_preference_init(new _500_Prn.SEALTMPLATETYPE());
                x.k = No(r.Cells[0].Value);
                x.x1 = v6.intValue(r.Cells[1].Value);
                x.y1 = v6.intValue(r.Cells[2].Value);
                x.x2 = v6.intValue(r.Cells[3].Value);
                x.y2 = v6.intValue(r.Cells[4].Value);
                x.fontname = v6.srTrim(r.Cells[5].Value);
                x.str1 = v6.srTrim(r.Cells[6].Value);
                d.Add(x);
            }
            return d.ToArray();
        }

        private void DrawPreview(object sender, PaintEventArgs e)
        {
            SizeF cell = Cell(Get, v6);
            _500_Prn.SEALTMPLATETYPE[] d = Rows();
            // k scales one label to fit the panel less 10 pixels, taking the smaller ratio so its
            // shape is kept; a 10000 × 5000 label in a 420 × 310 panel gives min(0.041, 0.06) =
            // 0.041.
            float k = Math.Min((preview.Width - 10) / cell.Width, (preview.Height - 10) / cell.Height);
            // The drawing size is the scaled label in pixels × 100, passed alongside the real
            // label size in 1/100 mm; offsets are mm × 100.
            pd.label_draw_sheet(e.Graphics, 500, 500, (int)(cell.Width * k) * 100, (int)(cell.Height * k) * 100, (int)cell.Width, (int)cell.Height, 0,
                v6.intValue(Get("MOJIPORTLATE")), 0, 0, 0, v6.intValue(Get("LEFTMARGIN")) * 100, v6.intValue(Get("TOPMARGIN")) * 100, d, d.Length);
        }

        protected override void Save()
        {
            // EndEdit commits a cell still being edited so Rows sees it; the file is deleted
            // before the entries are written, and INITIALIZE 1 comes last.
            grid.EndEdit();
            base.Save();
            _500_Prn.SEALTMPLATETYPE[] d = Rows();
            v6.kill(path);
            pd.label_preference_set(path, d, d.Length);
            v6._putini(regKey, "INITIALIZE", "1");
        }
    }
}

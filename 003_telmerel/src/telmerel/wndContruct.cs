// 契約（得意先の配達契約）
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using K = telmerel._008_Calc.K_KEIYAKUTEMPTYPE;
using T = telmerel._008_Calc.KEIYAKUDATATYPE;

namespace telmerel
{
    /// <summary>
    /// The contract window of one customer (opened by db.OpenContructWindow / PopupContructWindow):
    /// its contract lines as _008_Calc stores them, each base line followed by its change lines.
    /// F1 新規 clears the boxes, F5 登録 stores the boxes into the chosen line (none chosen: a new base
    /// line), F2 変更 adds a pattern/price change of the chosen base from 開始日, F6 休止登録 adds a
    /// 休配/休止/解約 line of the chosen base over 開始日～終了日, F3 削除, F4 商品検索.
    /// Pattern slots: the 35 D values of the contract (5 rows of 7, see _020_db_Pattern).
    /// </summary>
    public class wndContruct : wndPaymentListBase
    {
        /// <summary>
        /// The combo index plus one is the pattern kind p that GridHeads, LineShow, PatternSet and
        /// Edited use; for example index 2 gives p 3, 毎月(日付).
        /// </summary>
        static readonly string[] KINDS = { "1:毎週", "2:隔週", "3:毎月(日付)", "4:周期", "5:第n週" };
        /// <summary>
        /// The order matches the cmbStop choices, so the combo index picks the type: 0 gives CANCEL
        /// (休配), 1 gives STOP (休止) and 2 gives STOP_START (解約). Lines of these types show no
        /// pattern or price, and Edited does not ask them for quantities.
        /// </summary>
        static readonly T[] STOPS = { T.CANCEL, T.STOP, T.STOP_START };
        readonly string tks;
        /// <summary>
        /// [0] holds the base lines and [1] the change lines. Reload replaces both lists; the
        /// function keys edit them in place and then Store saves and reloads.
        /// </summary>
        List<K>[] lines = { new List<K>(), new List<K>() };
        /// <summary>list row → (0 base / 1 change, index in lines)</summary>
        List<int[]> rowLine = new List<int[]>();
        /// <summary>
        /// Five rows of seven cells hold the 35 pattern slots. Slot i is row i/7, column i%7.
        /// </summary>
        readonly DataGridView grid = new DataGridView { Name = "grid" };
        readonly Label itemName = new Label { AutoSize = true, Margin = new Padding(4, 8, 0, 0) };

        public wndContruct(string tks, _020_db db) : base("契約", "WNDCONTRUCT", Color.SeaGreen, db)
        {
            // The trimmed code is used for the title, loading, saving and the customer price.
            this.tks = v6.srTrim(tks);
            Text = "契約  " + this.tks + " " + db.Tks.GetName(this.tks);
            // Leaving the item box refreshes the item name and may fill in the price (see
            // ItemSet).
            Field("txtItem", "商品", "", 80).Leave += (s, e) => ItemSet(false);
            panel1.Controls.Add(itemName);
            Field("txtTanka", "単価", "", 80);
            Field("txtDate1", "開始日", v6.timeToDay(), 110);
            Field("txtDate2", "終了日", "", 110);
            // Leaving the pattern box copies a stored pattern's kind and quantities into the combo
            // and grid.
            Field("txtPattern", "パターン", "", 60).Leave += (s, e) => PatternSet();
            Choice("cmbP", "種類", 1, KINDS).SelectedIndexChanged += (s, e) => GridHeads();
            Choice("cmbStop", "休止区分", 2, "1:休配", "2:休止", "3:解約");
            grid.AllowUserToAddRows = grid.AllowUserToDeleteRows = grid.AllowUserToResizeRows = false;
            grid.RowHeadersWidth = 90;
            grid.ColumnHeadersHeight = 22;
            // The size below assumes 22 pixels per row and 40 per column. Width is 90 + 7*40 + 3 =
            // 373. Height is the header plus five rows, 22*6 + 3 = 135.
            for (int i = 0; i < 7; i++) grid.Columns.Add("c" + i, "");
            foreach (DataGridViewColumn c in grid.Columns) { c.Width = 40; c.SortMode = DataGridViewColumnSortMode.NotSortable; }
            grid.Rows.Add(5);
            grid.Size = new Size(90 + 7 * 40 + 3, 22 * 6 + 3);
            panel1.Controls.Add(grid);
            // This is called once here so the headings match the combo's starting kind.
            GridHeads();
            // The seven columns are in the order of the values that Row returns.
            Column("区分", 6, false);
            Column("ｺｰﾄﾞ", 8, true);
            Column("商品名", 24, false);
            Column("開始日", 10, false);
            Column("終了日", 10, false);
            Column("パターン", 30, false);
            Column("単価", 8, true);
            Key(1, "新規");
            Key(2, "変更");
            Key(3, "削除");
            Key(4, "商品検索");
            Key(5, "登録");
            Key(6, "休止登録");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
            listView1.SelectedIndexChanged += (s, e) => LineShow();
        }

        /// <summary>
        /// ThreadStatic gives each thread its own buffers, which takuhaiCalender fills by ref.
        /// Loads running on different threads therefore never overwrite each other's buffers.
        /// </summary>
        [ThreadStatic] static K[,] work;
        [ThreadStatic] static int[] size;
        [ThreadStatic] static _008_Calc.K_KEIYAKUSDATATYPE[] m;

        /// <summary>the customer's base lines [0] and change lines [1] (contracts: the rows read once, null = read here), as takuhaiCalender hands them over</summary>
        internal static List<K>[] Load(_020_db db, string tks, List<_008_Calc.DBCONTRACT> contracts, MySqlConnection con)
        {
            // After this call, work holds base lines in row 0 and change lines in row 1, and
            // size[0] and size[1] give how many of each are filled.
            db.Calc.takuhaiCalender(tks, "", "", false, ref work, ref size, ref m, db.Point.getConditions(), contracts, new List<_020_db_Sale.DATASUB>(), null, con);
            // Only the first size[i] entries of each row are copied. K is a struct, so the lists
            // hold copies that stay unchanged when the buffers are reused.
            return new[] { Enumerable.Range(0, size[0]).Select(j => work[0, j]).ToList(), Enumerable.Range(0, size[1]).Select(j => work[1, j]).ToList() };
        }

        internal static void Save(_020_db db, string tks, List<K>[] l, MySqlConnection con)
        {
            // The array is as wide as the longer list and at least 1 wide. For example, 3 base and
            // 5 change lines give K[2,5]; the counts passed next tell the save how many entries of
            // each row are real.
            K[,] data = new K[2, Math.Max(1, Math.Max(l[0].Count, l[1].Count))];
            for (int i = 0; i < 2; i++) for (int j = 0; j < l[i].Count; j++) data[i, j] = l[i][j];
            db.Calc.keiyakuData_save(tks, data, new[] { l[0].Count, l[1].Count }, con);
        }

        /// <summary>a new line of item (base: baseKey "" gets its key on saving; change: refKey = the base's key)</summary>
        internal static K Line(_020_db db, bool isBase, string refKey, string item, decimal tanka, bool tankaChange, string date1, string date2, T type, string pCode, int p, string[] pd)
        {
            _020_db_Item.DATA it = db.Item.Get(item);
            // Only a base line of a known item gets "0" + USERCODEINDEX. The item's name and
            // standard price (STanka) are passed when the item is found, otherwise "" and 0.
            return db.Calc.keiyakuData_Set(0, "", isBase ? "" : refKey, tankaChange, item, isBase && it != null ? "0" + it.USERCODEINDEX : "", it == null ? "" : it.Name, date1, date2,
                type, tanka, it == null ? 0 : db.v6.decimalValue(it.STanka), pCode, p, pd, _008_Calc.KEIYAKUDATAMODE.BASE, -1, 0, 0, false, "", false, true, new K());
        }

        static string KindName(K k)
        {
            // Any line with a non-blank base key is listed as 基本; the rest are named by their
            // type.
            if ((k.baseIndexStr ?? "").Trim().Length > 0) return "基本";
            switch (k.type)
            {
                case T.CANCEL: return "休配";
                case T.STOP: return "休止";
                case T.STOP_START: return "解約";
                // Change lines that are not stops show 単価変更 when they carry a price change.
                default: return k.tankaChange ? "単価変更" : "変更";
            }
        }

        internal static string[] Row(_020_db db, K k)
        {
            bool stop = STOPS.Contains(k.type);
            // Prices use the format "0.##", so 1200 shows as "1200" and 12.5 as "12.5".
            return new[] { KindName(k), k.itemCode, db.Item.GetName(k.itemCode), k.date1, k.date2, stop ? "" : db.Pattern.intoroduceString(k.p, k.pd ?? new string[0], true),
                stop ? "" : k.tanka.ToString("0.##") };
        }

        protected override void Reload()
        {
            // Each reload reads the contract again on its own connection, so edits that were not
            // stored are dropped.
            using (MySqlConnection con = db.MySql.Connect()) lines = Load(db, tks, null, con);
            List<string[]> r = new List<string[]>();
            rowLine = new List<int[]>();
            for (int i = 0; i < lines[0].Count; i++)
            {
                r.Add(Row(db, lines[0][i]));
                rowLine.Add(new[] { 0, i });
                // Each base row is followed by the change lines whose refIndexStr equals its key,
                // and rowLine records where each listed row comes from.
                for (int j = 0; j < lines[1].Count; j++)
                {
                    if (lines[1][j].refIndexStr != lines[0][i].baseIndexStr) continue;
                    r.Add(Row(db, lines[1][j]));
                    rowLine.Add(new[] { 1, j });
                }
            }
            // Every row's tag is this customer's code.
            ShowRows(r, r.Select(x => tks).ToList());
        }

        int[] Selected()
        {
            // Only the first selected row counts; the result is null when no row is selected.
            return listView1.SelectedIndices.Count > 0 ? rowLine[listView1.SelectedIndices[0]] : null;
        }

        /// <summary>the base line of the chosen row (-1: none)</summary>
        int SelectedBase()
        {
            int[] s = Selected();
            if (s == null) return -1;
            // A change row leads to the base whose key it refers to, or -1 when no base has that
            // key.
            return s[0] == 0 ? s[1] : lines[0].FindIndex(x => x.baseIndexStr == lines[1][s[1]].refIndexStr);
        }

        void Box(string name, string v) { panel1.Controls[name].Text = v; }

        void GridHeads()
        {
            int p = ((ComboBox)panel1.Controls["cmbP"]).SelectedIndex + 1;
            // Kinds 3 and 4 label the columns as day offsets "+0" to "+6"; the other kinds use the
            // weekdays 日 to 土.
            for (int i = 0; i < 7; i++) grid.Columns[i].HeaderText = p == 3 || p == 4 ? "+" + i : "日月火水木金土".Substring(i, 1);
            for (int r = 0; r < 5; r++)
            {
                // Kind 1 labels only the first row 毎週, and kind 2 labels the first two rows 1週目
                // and 2週目. Kind 5 labels rows 第1週 to 第5週. Kinds 3 and 4 label row r with its first
                // day r*7+1, so row 2 shows 15日～ or 15日目～.
                grid.Rows[r].HeaderCell.Value = p == 1 ? (r == 0 ? "毎週" : "") : p == 2 ? (r < 2 ? (r + 1) + "週目" : "") : p == 5 ? "第" + (r + 1) + "週"
                    : (r * 7 + 1) + (p == 3 ? "日～" : "日目～");
            }
        }

        string[] GridGet()
        {
            // The slots are read row by row, so slot 9 is row 1, column 2.
            return Enumerable.Range(0, 35).Select(i => v6.srTrim(grid.Rows[i / 7].Cells[i % 7].Value)).ToArray();
        }

        void GridSet(string[] pd)
        {
            // When pd is null or shorter than 35, the remaining cells are cleared.
            for (int i = 0; i < 35; i++) grid.Rows[i / 7].Cells[i % 7].Value = pd != null && i < pd.Length ? pd[i] : "";
        }

        void LineShow()
        {
            int[] s = Selected();
            if (s == null) return;
            // rowLine was built from the same lists, so this index pair is valid until the next
            // Reload.
            K k = lines[s[0]][s[1]];
            Box("txtItem", k.itemCode);
            Box("txtTanka", k.tanka.ToString("0.##"));
            Box("txtDate1", k.date1);
            Box("txtDate2", k.date2);
            Box("txtPattern", k.pCode);
            ((ComboBox)panel1.Controls["cmbP"]).SelectedIndex = Math.Max(0, Math.Min(4, k.p - 1));
            // For lines that are not stops, cmbStop keeps its previous choice.
            if (STOPS.Contains(k.type)) ((ComboBox)panel1.Controls["cmbStop"]).SelectedIndex = Array.IndexOf(STOPS, k.type);
            GridSet(k.pd);
            itemName.Text = db.Item.GetName(k.itemCode);
        }

        /// <summary>shows the item's name; a new item (or force) takes the customer's price</summary>
        void ItemSet(bool force)
        {
            string code = Val("txtItem");
            itemName.Text = db.Item.GetName(code);
            int b = SelectedBase();
            // The customer price is filled in only for an enabled item, and only when forced, when
            // the price box is empty, when no base is chosen, or when the chosen base has a
            // different item. Re-entering a base's own item keeps the typed price.
            if (db.Item.EnabledCheck(code) && (force || Val("txtTanka").Length == 0 || b < 0 || lines[0][b].itemCode != code)) Box("txtTanka", db.Item.GetTanka(code, tks).ToString("0.##"));
        }

        void PatternSet()
        {
            _020_db_Pattern.DATA p = db.Pattern.Get(Val("txtPattern"));
            // An unknown pattern code leaves the kind and grid as they are.
            if (p == null) return;
            ((ComboBox)panel1.Controls["cmbP"]).SelectedIndex = Math.Max(0, Math.Min(4, v6.intValue(p.P) - 1));
            GridSet(p.D);
        }

        /// <summary>the boxes as a line; null (after a message) when they are not valid</summary>
        K? Edited(bool isBase, string refKey, T type, bool tankaChange)
        {
            string item = Val("txtItem"), d1 = Val("txtDate1"), d2 = Val("txtDate2");
            // The checks run in order and the first failure is shown. The end date may be blank;
            // otherwise it must be a valid date and, compared as a string, not earlier than the
            // start. Lines that are not stops need at least one non-zero quantity.
            string err = !db.Item.EnabledCheck(item) ? "商品を正しく入力してください。"
                : !v6.isDate(d1) ? "開始日を正しく入力してください。"
                : d2.Length > 0 && (!v6.isDate(d2) || string.CompareOrdinal(d2, d1) < 0) ? "終了日を正しく入力してください。"
                : !STOPS.Contains(type) && GridGet().All(x => v6.decimalValue(x) == 0) ? "パターンの数量を入力してください。" : "";
            if (err.Length > 0)
            {
                v6.sxMsgBoxCritical(err, Text);
                return null;
            }
            // An empty price box takes the customer's price for the item.
            decimal tanka = Val("txtTanka").Length == 0 ? db.Item.GetTanka(item, tks) : v6.decimalValue(Val("txtTanka"));
            return Line(db, isBase, refKey, item, tanka, tankaChange, d1, d2, type, Val("txtPattern"),
                ((ComboBox)panel1.Controls["cmbP"]).SelectedIndex + 1, GridGet());
        }

        void Store()
        {
            var l = lines;
            // The lines are saved in one Execute call, and a failure only shows a message.
            if (db.MySql.Execute("登録中･･･", null, (o, con) => { Save(db, tks, l, con); return true; }, this).Status != _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
            }
            // Reloading after either outcome replaces lines with what the database holds, so a
            // failed save discards the edits.
            Reload();
        }

        protected override void functionMenu(int index)
        {
            int[] s = Selected();
            int b = SelectedBase();
            K? k;
            switch (index)
            {
                case 1:
                    // With no row selected, the next F5 adds a new base line.
                    listView1.SelectedIndices.Clear();
                    foreach (string n in new[] { "txtItem", "txtTanka", "txtDate2", "txtPattern" }) Box(n, "");
                    Box("txtDate1", v6.timeToDay());
                    GridSet(null);
                    itemName.Text = "";
                    break;
                case 2:
                case 6:
                    // F2 and F6 need a base, either the selected base row or the base of a
                    // selected change row.
                    if (b < 0)
                    {
                        v6.sxMsgBoxCritical("契約（基本）を選んでください。", Text);
                        break;
                    }
                    K bl = lines[0][b];
                    T type = index == 2 ? T.DELIVERY_CHANGE : STOPS[((ComboBox)panel1.Controls["cmbStop"]).SelectedIndex];
                    // The item box is forced to the base's item, so the new change line always
                    // carries it.
                    Box("txtItem", bl.itemCode);
                    // The price counts as changed only for F2 when the box differs from the base
                    // price; for example, base 500 and box 550 give true. F6 never marks a price
                    // change.
                    k = Edited(false, bl.baseIndexStr, type, index == 2 && v6.decimalValue(Val("txtTanka")) != bl.tanka);
                    if (k == null) break;
                    lines[1].Add(k.Value);
                    Store();
                    break;
                case 3:
                    if (s == null || !v6.deleteCheck(db.DeletePassword, Text)) break;
                    // Deleting a base line first removes every change line that refers to its key.
                    if (s[0] == 0)
                    {
                        string key = lines[0][s[1]].baseIndexStr;
                        lines[1].RemoveAll(x => x.refIndexStr == key);
                    }
                    lines[s[0]].RemoveAt(s[1]);
                    Store();
                    break;
                case 4:
                    wndItemSearch w = new wndItemSearch(Val("txtItem"), true, false, wndItemSearch.SEARCHMODE.OTHER, db);
                    if (w.ShowDialog(this) != DialogResult.OK) break;
                    Box("txtItem", w.SelectedCode);
                    // With force set, the chosen item's customer price is filled in.
                    ItemSet(true);
                    break;
                case 5:
                    // With nothing selected, an empty K stands for the old line, so the result is
                    // a new DELIVERY_BASE base line.
                    K old = s == null ? new K() : lines[s[0]][s[1]];
                    // An edited change row keeps its price-change mark, or gains it when the price
                    // box differs from its base's price.
                    k = Edited(s == null || s[0] == 0, old.refIndexStr, s == null ? T.DELIVERY_BASE : old.type,
                        s != null && s[0] == 1 && (old.tankaChange || v6.decimalValue(Val("txtTanka")) != lines[0][b].tanka));
                    if (k == null) break;
                    K n1 = k.Value;
                    // Copying the old id and base key makes the save overwrite the same record. A
                    // new base line gets "" here and receives its key on saving.
                    n1.id = old.id;
                    n1.baseIndex = n1.baseIndexStr = old.baseIndexStr ?? "";
                    if (s == null) lines[0].Add(n1);
                    else lines[s[0]][s[1]] = n1;
                    Store();
                    break;
                default:
                    base.functionMenu(index);
                    break;
            }
        }
    }
}

// メインメニュー: 業務ごとのページ (F1-F8) に _005_Functions.functionExec の項目 (F1-F8, S+F1-S+F8) を並べる
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using _570_CTIMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Main menu. Page 0 holds buttons that switch to the other pages, and each other page holds up
    /// to 16 actions on F1-F8 and Shift+F1-F8. The form also hosts the CTI and contract windows
    /// that db calls back into.
    /// </summary>
    public class wndMain : Form
    {
        const string H_RegKey = @"SOFTWARE\MITEBEX\QDELI5\WNDMAIN";
        /// <summary>
        /// A button's label and what it runs, either a page switch or a function.
        /// </summary>
        class Item { public string Name; public Action Run; }
        _020_db db;
        _900_VB6Modules v6;
        _010_Module md;
        wndCTI cti;
        /// <summary>
        /// Indexed [page][button]; titles uses the same page index, so both hold 9 entries in the
        /// same order.
        /// </summary>
        Item[][] pages;
        string[] titles;
        int page;
        Label label1 = new Label(), label2 = new Label();
        ComboBox comboBox1 = new ComboBox();
        /// <summary>
        /// Buttons 0-7 take F1-F8 and buttons 8-15 take Shift+F1-F8; those beyond a page's item
        /// count are hidden.
        /// </summary>
        Button[] buttons = new Button[16];
        Button button99 = new Button();
        Timer timer1 = new Timer();

        public wndMain(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
            md = db.Md;
            // Page 0's Go items point to pages 1-8 in the order of titles[1..8].
            pages = new[] {
                new[] { Go("日次業務", 1), Go("請求・入金", 2), Go("集計表", 3), Go("契約・得意先集計", 4), Go("得意先・商品台帳", 5), Go("区分台帳", 6), Go("ヘルプ", 7), Go("設定", 8) },
                new[] { Fn("得意先検索・契約", _000_qdeli.F_TkNo), Fn("配達順路表", _000_qdeli.MC_Delivery), Fn("売上伝票入力", _000_qdeli.MC_OpenSale), Fn("売上伝票一覧", _000_qdeli.MC_MonitorSale),
                    Fn("配達順路設定", _000_qdeli.F_TkJuro), Fn("集金順路設定", _000_qdeli.F_SyCJuro), Fn("コース別順路設定", _000_qdeli.M_DELIVERY), Fn("配食休日登録", _000_qdeli.MC_HAISYOKU_KYUUSIYA_ENT),
                    Fn("長期休み情報", _000_qdeli.MC_LongVacation), Fn("臨時休業情報", _000_qdeli.MC_TempClose), Fn("配食契約大量商品変更", _000_qdeli.MC_CotructProducts), Fn("配食契約大量解除", _000_qdeli.MC_CotructCancel),
                    Fn("配食契約大量停止", _000_qdeli.MC_ConstractStop), Fn("配食契約大量単価変更", _000_qdeli.F_mass) },
                new[] { Fn("請求書発行", _000_qdeli.M_SEIKYU), Fn("納品書請求の取消", _000_qdeli.MC_SEIKYU_CANCEL), Fn("未収一覧表", _000_qdeli.M_ZANDAKA), Fn("入金・振分処理", _000_qdeli.M_NYUKIN),
                    Fn("入金伝票入力", _000_qdeli.MC_NYUKIN), Fn("一括入金", _000_qdeli.MN_NYUKIN), Fn("バーコード入金", _000_qdeli.MC_NYBAR), Fn("入金モニタ", _000_qdeli.M_NYUKIN_MONITOR),
                    Fn("各種入金種別一覧表", _000_qdeli.M_NYUKIN_SYBT), Fn("入金の取消", _000_qdeli.MC_NYUKIN_CANCEL), Fn("ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ", _000_qdeli.M_FDCARD_ENT), Fn("ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ2", _000_qdeli.M_FDCARD_ENT2) },
                new[] { Fn("配食集計表", _000_qdeli.M_HAISYOKU_SYUKEI), Fn("売上報告書", _000_qdeli.M_URIAGEHOKOKUSHO), Fn("商品配食集計表", _000_qdeli.M_SYOHINHAISYOKUSYUKEI), Fn("商品配食一覧", _000_qdeli.M_SYOHINHAISYOKU_ITIRAN),
                    Fn("商品配食クロス集計", _000_qdeli.M_SYOUHINHAISYOKU_CROSS), Fn("配食集計・製造用紙", _000_qdeli.M_SYOUHINHAISYOKU_PAPER), Fn("商品配食ランキング", _000_qdeli.M_SYOUHINHAISYOKURANK), Fn("カレンダー型売上推移表", _000_qdeli.M_KARENDA_GATA),
                    Fn("配食実績表", _000_qdeli.M_TAKU), Fn("宅配実績表", _000_qdeli.M_NOHIN_COUNT), Fn("売上報告書2", _000_qdeli.M_KORYO_CK), Fn("継続率集計", _000_qdeli.M_ATOKAU_KACYURITU) },
                new[] { Fn("契約増減一覧", _000_qdeli.M_KEIYAKU_ZOUGENITIRAN), Fn("商品停止別一覧", _000_qdeli.M_KEIYAKU_TEISI), Fn("商品開始別一覧", _000_qdeli.M_KEIYAKU_TEISI_KAISI), Fn("契約停止一覧", _000_qdeli.M_KEIYAKU_KEIYAKU_TEISI),
                    Fn("契約開始一覧", _000_qdeli.M_KEIYAKU_TEISI_KAISI2), Fn("紹介情報集計表", _000_qdeli.F_M_S_SOUKYAKU), Fn("得意先リスト(条件指定)", _000_qdeli.M_TAKUHAI), Fn("得意先リスト", _000_qdeli.M_TAKUHAI2) },
                new[] { Fn("得意先登録", _000_qdeli.MC_M_S_TOKUI_ENT), Fn("得意先分類登録", _000_qdeli.MC_M_S_TKS_BUNRUI1_ENT), Fn("敬称登録", _000_qdeli.MC_M_S_KEISHOU_ENT), Fn("ｺｰｽ登録", _000_qdeli.MC_M_S_COURSE_ENT),
                    Fn("担当者登録", _000_qdeli.MC_M_S_OPERATOR_ENT), Fn("紹介者登録", _000_qdeli.MC_M_S_SOUKYAKU_ENT), Fn("送客形態登録", _000_qdeli.MC_M_S_SOUKYAKU_KEITAI_ENT), Fn("得意先ｵﾘｼﾞﾅﾙポイント管理", _000_qdeli.MC_TOKUI_ORIGINAL_POINT),
                    Fn("商品基本登録", _000_qdeli.MC_M_S_KIHON_ENT), Fn("商品メーカー登録", _000_qdeli.MC_M_S_MAKER_ENT), Fn("商品分類登録", _000_qdeli.MC_M_S_BUNRUI_ENT), Fn("単価ファイル登録", _000_qdeli.MC_M_S_TANKA_ENT),
                    Fn("単位登録", _000_qdeli.MC_M_S_TANNI_ENT), Fn("配達パターン登録", _000_qdeli.MC_M_S_PATTAN_ENT), Fn("製造場所登録", _000_qdeli.MC_M_S_SEIZOU_ENT), Fn("人財単価情報", _000_qdeli.MC_M_RUNTIMEHOURRATE) },
                new[] { Fn("口座登録", _000_qdeli.MC_M_S_BANK_ENT), Fn("入金種別登録", _000_qdeli.MC_M_S_NYUKIN_ENT), Fn("配送種別登録", _000_qdeli.MC_M_S_HAISO_ENT), Fn("売上種別登録", _000_qdeli.MC_M_S_SHUBETSU_ENT),
                    Fn("摘要登録", _000_qdeli.MC_M_TEKIYO_ENT), Fn("行事登録", _000_qdeli.MC_M_S_GYOMU_ENT) },
                new[] { Fn("取扱い説明書", _000_qdeli.HELP_MANUAL_ONLINE), Fn("ショップ1", 6506), Fn("ショップ2", 6507), Do("ライセンス", () => new wndLicense(db).ShowDialog(this)) },
                // F8:設定→F2:お店情報設定 as wndInformation2's text tells the user
                new[] { Do("請求書の印刷設定", md.prnSetting_bill), Do("お店情報設定", () => new wndPreference_Shop(db).ShowDialog(this)), Do("一般帳票プリンタ設定", md.prnSetting_public),
                    Do("納品伝票・卸し伝票プリンタ設定", () => md.prnSetting_invoice(Left, Top)), Do("ラベル印刷プリンタ設定", md.prnSetting_label), Do("はがき印刷プリンタ設定", md.prnSetting_hagaki),
                    Do("配達順路表プリンタ設定", md.prnSetting_Delivery), Do("配食集計表プリンタ設定", md.prnSetting_Honsu), Do("郵便振替請求書プリンタ設定", md.prnSetting_BillPostOffice),
                    Do("会社情報の印刷設定", md.prnSetting_PartTimeJob), Do("配達ナビ設定", () => new wndDeliNaviSetting(comboBox1.SelectedIndex, db).ShowDialog(this)),
                    Do("V3切り替え", () => new wndMdb_V3(db).ShowDialog(this)) } };
            titles = new[] { "メニュー", "日次業務", "請求・入金", "集計表", "契約・得意先集計", "得意先・商品台帳", "区分台帳", "ヘルプ", "設定" };
            InitializeComponent();
            Icon = global::telmerel.Properties.Resources.qdeliicon;
            Text = _000_qdeli.APPNAME(db);
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            KeyDown += FormKeyDown;
            FormClosing += WndClosing;
            Shown += WndShown;
            KeyPreview = true;
            // The course list is filled before any Fn item can read comboBox1.SelectedIndex.
            CourseNames();
            ShowPage(0);
            // db is given these delegates so that its CTI and TCP code can open windows and show
            // messages through this form.
            db.SetDelegateFunctons(OpenCtiWindow, OpenCloseCtiWindow, InvalidateCtiWindow, MsgCritical, MsgYesno, OpenContructWindow, PopupContructWindow);
            Task.Factory.StartNew(db.TcpService.Searchctiserver);   // the CTI server learns this host and sends it its calls (DATA)
            // The background sync starts here; the timer below shows its status string in label2
            // every 500 ms.
            db.AutoSync();
            timer1.Interval = 500;
            timer1.Tick += (s, e) => label2.Text = db.AutoSyncString();
            timer1.Start();
        }

        /// <summary>
        /// A page switch: p indexes pages and titles.
        /// </summary>
        Item Go(string name, int p) { return new Item { Name = name, Run = () => ShowPage(p) }; }
        /// <summary>
        /// An arbitrary action, used for windows and printer settings outside _005_Functions.
        /// </summary>
        Item Do(string name, Action run) { return new Item { Name = name, Run = run }; }
        // the course slot chosen in the box (0-7); wndCourse is given courseNo - 1 by _005_Functions, so it gets slot + 1
        Item Fn(string name, int no) { return Do(name, () => db.Fn.functionExec(no, comboBox1.SelectedIndex + (no == _000_qdeli.MC_M_S_COURSE_ENT ? 1 : 0))); }

        void CourseNames()
        {
            // The current choice is kept across the refill, and no choice (-1) becomes slot 0.
            int i = Math.Max(comboBox1.SelectedIndex, 0);
            comboBox1.Items.Clear();
            for (int c = 0; c < 8; c++) comboBox1.Items.Add((c + 1) + ":" + db.CourseBase.NameGet(c));
            comboBox1.SelectedIndex = i;
        }

        void ShowPage(int p)
        {
            page = p;
            label1.Text = titles[p];
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Visible = i < pages[p].Length;
                // Index 9 shows "S+F2" (9 - 7) and index 3 shows "F4"; hidden buttons get empty
                // text.
                buttons[i].Text = i < pages[p].Length ? "  " + (i < 8 ? "F" + (i + 1) : "S+F" + (i - 7)) + ":" + pages[p][i].Name : "";
            }
            // F9 closes the program from page 0 and returns to page 0 from any other page.
            button99.Text = p == 0 ? "  F9:終了" : "  F9:戻る";
        }

        // 1-8 = F1-F8, 11-18 = S+F1-S+F8, 99 = F9
        void functionMenu(int index)
        {
            // 1 maps to 0 and 8 to 7; 11 maps to 8 and 18 to 15. Index 99 is handled before i is
            // used, and an index past the page's item count does nothing.
            int i = index > 10 ? index - 3 : index - 1;
            if (index == 99)
            {
                if (page == 0) Close();
                else ShowPage(0);
            }
            else if (i >= 0 && i < pages[page].Length)
            {
                pages[page][i].Run();
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F8)
            {
                // Shift shifts the base to 11, so Shift+F3 gives 2 + 11 = 13, which is button
                // index 10.
                functionMenu(e.KeyCode - Keys.F1 + (e.Shift ? 11 : 1));
                // F1-F8 are marked handled so no other control acts on them after the menu.
                e.Handled = true;
            }
            else if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.F9) functionMenu(99);
        }

        void WndShown(object sender, EventArgs e)
        {
            // 自動アップデート: at most every 14 days a newer version on the update site is downloaded; once one is, the user is
            // asked, and its updater replaces the program after this one has ended
            var upd = new _935_AutoUpDate(_935_AutoUpDate.APPKEY.QDELI5, global::telmerel.Properties.Resources.loader, v6, this);
            // UpdateChk looks for a newer version, and UpdateInquiry asks the user whether to
            // apply it.
            upd.UpdateChk();
            if (upd.UpdateInquiry())
            {
                upd.Update();
                // After handing over to the updater, the program closes and returns before the
                // invoice notice can open.
                Close();
                return;
            }
            // the invoice notice shows at every start until its "don't show again" is confirmed (INVOICE/INFORMATION 1, kept by Tax.InvoiceInformation)
            if (!db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\INVOICE", "INFORMATION").Equals("1"))
            {
                new wndInformation2(db).ShowDialog(this);
            }
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // The status timer and the sync are stopped first so neither runs during shutdown.
            timer1.Stop();
            db.AutoSyncCancel();
            // q5invoice, the invoice helper, runs only with the invoice option (INVOICE\LIC)
            if (md.InvoiceEnabled()) md.InvoiceClose();
            // Position is stored only in the normal window state.
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        #region db のデリゲート (_090_tcpservice / _020_db_CTI call them from the listener thread)
        void Ui(Action a)
        {
            // From another thread the action is queued to the UI thread without waiting; on the UI
            // thread it runs at once.
            if (InvokeRequired) BeginInvoke(a);
            else a();
        }

        void OpenCtiWindow(bool active)
        {
            Ui(() =>
            {
                // The CTI window is created once and recreated only after it has been closed and
                // disposed; otherwise it is refreshed with dbOpenExp.
                if (cti == null || cti.IsDisposed)
                {
                    cti = new wndCTI("得意先", @"SOFTWARE\MITEBEX\CTI", "CTI", db.Cti.GetData, db.Cti.GetID, db.Cti.GetTime, db.Cti.GetTel, db.Cti.GetCode, db.Cti.GetName,
                        db.Cti.GetPopuped, db.Cti.GetFlag, CtiFunction, v6);
                    cti.Show();
                }
                else cti.dbOpenExp();
                if (active) cti.Activate();
            });
        }

        void OpenCloseCtiWindow(bool stat, bool active)
        {
            // stat true opens or refreshes the window, false closes it if it is open.
            if (stat) OpenCtiWindow(active);
            else Ui(() => { if (cti != null && !cti.IsDisposed) cti.Close(); });
        }

        void InvalidateCtiWindow()
        {
            // Only an open window is refreshed; nothing is created here.
            Ui(() => { if (cti != null && !cti.IsDisposed) cti.dbOpenExp(); });
        }

        // a call of a known customer opens the customer's contract window
        void CtiFunction(string idx, string tel, string code, bool popuped, bool flag, _900_VB6Modules v, wndCTI f)
        {
            // Only a code that passes db.Tks.EnabledCheck opens a contract window.
            if (db.Tks.EnabledCheck(code)) OpenContructWindow(code);
        }

        void MsgCritical(string msg, string title)
        {
            // Invoke, unlike Ui, waits until the message box is dismissed before the calling
            // thread goes on.
            Invoke((Action)(() => v6.sxMsgBoxCritical(msg, title)));
        }

        bool MsgYesno(string msg, string title)
        {
            // Invoke waits for the answer, and Yes arrives as DialogResult.OK.
            return (bool)Invoke((Func<bool>)(() => v6.sxMsgBoxYesNo(msg, title) == DialogResult.OK));
        }

        void OpenContructWindow(string tks)
        {
            // A new contract window is shown without being activated.
            Ui(() => new wndContruct(tks, db).Show());
        }

        void PopupContructWindow(string tks)
        {
            Ui(() =>
            {
                // Like OpenContructWindow, but the window is also brought to the front.
                var w = new wndContruct(tks, db);
                w.Show();
                w.Activate();
            });
        }
        #endregion

        /// <summary>
        /// Button i's number is i+1 for i&lt;8 and i+3 otherwise (i=8 gives 11), matching
        /// functionMenu's mapping. Buttons stand in two columns of eight: column i/8, row i%8.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            label1.Name = "label1";
            label1.BackColor = Color.Green;
            label1.ForeColor = Color.White;
            label1.TextAlign = ContentAlignment.MiddleCenter;
            label1.Bounds = new Rectangle(0, 0, 640, 31);
            Controls.Add(label1);
            Controls.Add(new Label { Text = "コース", Bounds = new Rectangle(8, 44, 60, 24) });
            comboBox1.Name = "comboBox1";
            comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox1.Bounds = new Rectangle(72, 40, 260, 24);
            comboBox1.DropDown += (s, e) => CourseNames();
            Controls.Add(comboBox1);
            label2.Name = "label2";
            label2.Bounds = new Rectangle(600, 44, 32, 24);
            Controls.Add(label2);
            for (int i = 0; i < buttons.Length; i++)
            {
                int n = i < 8 ? i + 1 : i + 3;
                buttons[i] = new Button { Name = "button" + n, TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i / 8 * 316, 76 + i % 8 * 40, 308, 38), UseVisualStyleBackColor = true, TabStop = false };
                buttons[i].Click += (s, e) => functionMenu(n);
                Controls.Add(buttons[i]);
            }
            button99.Name = "button99";
            button99.TextAlign = ContentAlignment.MiddleLeft;
            button99.Bounds = new Rectangle(324, 404, 308, 38);
            button99.UseVisualStyleBackColor = true;
            button99.TabStop = false;
            button99.Click += (s, e) => functionMenu(99);
            Controls.Add(button99);
            ClientSize = new Size(640, 450);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "wndMain";
            ResumeLayout(false);
        }
    }
}

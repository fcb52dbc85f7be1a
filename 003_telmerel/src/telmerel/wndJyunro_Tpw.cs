/*
 * A Windows Forms window lists route rows in up to 11 line panels, each with 15 text-box fields
 * and a set of click-aware labels. The constructor wires handlers onto text boxes 1 to 169 and
 * onto the row labels. It also restores the window geometry, four header text boxes and a checkbox
 * from the ini store under H_Regkey. FormShown loads bottle stock on the UI thread and starts a
 * task that reads contract and bill lists over a MySQL connection. It then applies the course
 * passed in and calls DataGet. WndResize sizes the columns as percentages of the form width and
 * decides how many rows fit. Key handlers move between fields through RefarenceCursorMove, acting
 * on the current text box St.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using static telmerel._008_Calc;
using static telmerel._020_db_BottleStock;
using static telmerel._020_db_CourseBase;
using static telmerel._020_db_Payment;
using static telmerel._020_db_Sale;

namespace telmerel
{
    public partial class wndJyunro_Tpw : Form
    {
        /// <summary>
        /// Used as the form's caption.
        /// </summary>
        string H_txt = "配達順路表";

        /// <summary>
        /// Index of the text box that gets focus when construction ends; it is passed to
        /// ActiveControl and TextBoxFocus.
        /// </summary>
        int TxtInitialize = 1;
        /// <summary>
        /// TxtStart to TxtEnd is the range of textBox(r) indices wired in the constructor. It
        /// covers 4 header boxes plus 11 rows of 15 fields, so the last field is DOffset + 10 ×
        /// DFields + 14 = 5 + 150 + 14 = 169. TxtBkColor is indexed by the same r, so 200 slots are
        /// enough.
        /// </summary>
        int TxtStart = 1;
        //			'テキストボックスの開始コントロール番号
        int TxtEnd = 169;
        //			'テキストボックスの終了コントロール番号
        int DOffset = 5;
        //			'入力項目の先頭行
        int DFields = 15;
        //			'データ部で単位となる項目数（テキストボックスなど）
        int MaxLine = 11;
        //			'配列の上限値
        Color[] TxtBkColor = new Color[200];
        //  'テキストボックスのオリジナル色

        int[] SWidth = new int[10];
        /// <summary>
        /// Read from the ini key CHK; only the value 1 checks CheckBox1, and any other value,
        /// including 0, leaves it unchecked.
        /// </summary>
        int chkValue = 1;
        /// <summary>
        /// Public table of up to 10000 JyunroListDType entries, so code outside the form can also
        /// reach it.
        /// </summary>
        public  JyunroListDType[] D = new JyunroListDType[10000];
        /// <summary>
        /// loading is -1 while the constructor runs and 0 once construction is done.
        /// </summary>
        int loading = -1;
        /// <summary>
        /// Stays -1 when none of course types 0 to 7 is HAITATSU. Otherwise the constructor loop
        /// keeps overwriting it, so it ends as the highest matching index; for example, if types 2
        /// and 5 both match, it becomes 5.
        /// </summary>
        int courseno = -1;

        /// <summary>
        /// A Windows Forms timer, left disabled by the constructor; while it runs, each Tick flips
        /// the look of label337.
        /// </summary>
        private Timer timer = new Timer();

        //'メモ欄の明細行に記載されている品物の順番
        int[] MeyasuCouseLblIndex = new int[] { 24, 61, 83, 105, 127, 149, 171, 193, 215, 237, 259 };
        /// <summary>
        /// This array and the other ...LblIndex arrays each hold 11 values, one per row, matching
        /// MaxLine. The txtindexlist below holds 165 values, 15 per row for 11 rows, matching
        /// DFields × MaxLine.
        /// </summary>
        int[] Haitstsu1LblIndex = new int[] { 25, 54, 76, 98, 120, 142, 164, 186, 208, 230, 252 };
        int[] Haitstsu2LblIndex = new int[] { 26, 53, 75, 97, 119, 141, 163, 185, 207, 229, 251 };
        int[] Haitstsu3LblIndex = new int[] { 27, 52, 74, 96, 118, 140, 162, 184, 206, 228, 250 };
        int[] HaitstsuBottle1LblIndex = new int[] { 28, 51, 73, 95, 117, 139, 161, 183, 205, 227, 249 };
        int[] HaitstsuBottle2LblIndex = new int[] { 29, 50, 72, 94, 116, 138, 160, 182, 204, 226, 248 };
        int[] HaitstsuBottle3LblIndex = new int[] { 30, 49, 71, 93, 115, 137, 159, 181, 203, 225, 247 };
        int[] Kaisyu1LblIndex = new int[] { 31, 48, 70, 92, 114, 136, 158, 180, 202, 224, 246 };
        int[] Kaisyu2LblIndex = new int[] { 32, 47, 69, 91, 113, 135, 157, 179, 201, 223, 245 };
        int[] Kaisyu3LblIndex = new int[] { 33, 46, 68, 90, 112, 134, 156, 178, 200, 222, 244 };
        int[] KaisyuBottle1LblIndex = new int[] { 34, 45, 67, 89, 111, 133, 155, 177, 199, 221, 243 };
        int[] KaisyuBottle2LblIndex = new int[] { 35, 44, 66, 88, 110, 132, 154, 176, 198, 220, 242 };
        int[] KaisyuBottle3LblIndex = new int[] { 36, 43, 65, 87, 109, 131, 153, 175, 197, 219, 241 };
        //'データ部文字列の入力インデックス
        int[] txtindexlist = new int[] { 5,6,7, 38,41,39,42,40,43, 44,47,45,48,46,49,
  10,9,8, 67,64,66,63,65,62, 61,58,60,57,59,56,
  13,12,11, 82,79,81,78,80,77, 76,73,75,72,74,71,
  16,15,14, 97,94,96,93,95,92, 91,88,90,87,89,86,
  19,18,17, 112,109,111,108,110,107, 106,103,105,102,104,101,
  22,21,20, 127,124,126,123,125,122, 121,118,120,117,119,116,
  25,24,23, 142,139,141,138,140,137, 136,133,135,132,134,131,
  28,27,26, 157,154,156,153,155,152, 151,148,150,147,149,146,
  31,30,29, 172,169,171,168,170,167, 166,163,165,162,164,161,
  34,33,32, 187,184,186,183,185,182, 181,178,180,177,179,176,
  37,36,35, 202,199,201,198,200,197, 196,193,195,192,194,191};

        /// <summary>
        /// Takes the course text to preselect, which may be empty, and the shared database object
        /// that also supplies the v6 helper.
        /// </summary>
        public wndJyunro_Tpw(string _setcourse, _020_db _db)
        {
            InitializeComponent();

            db = _db;
            v6 = db.v6;
            setCourse = _setcourse;

            _callExt2 = false;

            Cursor = Cursors.WaitCursor;

            Icon = Properties.Resources.qdeliicon_tpw1;
            Text = H_txt;
            // The width is fixed at 1037 before the SWidth percentages are taken, so the column
            // ratios come from the designed layout and not from the saved size restored a few
            // lines later. Each ratio is truncated to a whole percent; for example, a 200 px label
            // gives 200 / 1037 × 100 = 19.28, which becomes 19.
            Width = 1037;
            SWidth[0] = (int)((decimal)Label5.Width / (decimal)Width * 100);
            SWidth[1] = (int)((decimal)Label6.Width / (decimal)Width * 100);
            SWidth[2] = (int)((decimal)Label11.Width / (decimal)Width * 100);
            SWidth[3] = (int)((decimal)Label13.Width / (decimal)Width * 100);
            SWidth[4] = (int)((decimal)Label14.Width / (decimal)Width * 100);
            SWidth[5] = (int)((decimal)Label16.Width / (decimal)Width * 100);
            SWidth[6] = (int)((decimal)Label15.Width / (decimal)Width * 100);
            SWidth[7] = (int)((decimal)Label17.Width / (decimal)Width * 100);
            // Anchoring left and right makes each row panel stretch with the form, so WndResize
            // can fit the last column to the panel's right edge.
            for (int j = 0; j < MaxLine; j++)
            {
                LinePanel(j).Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            }

            // dSet stays false until FormShown has run DataGet.
            dSet = false;
            //	'ウィンドウサイズ取得
            Top = v6.intValue(v6._getini(H_Regkey, "TOP"));
            Left = v6.intValue(v6._getini(H_Regkey, "LEFT"));
            Height = v6.intValue(v6._getini(H_Regkey, "HEIGHT"));
            Width = v6.intValue(v6._getini(H_Regkey, "WIDTH"));
            //ウィンドウサイズ
            foreach (Form f in Application.OpenForms)
            {
                // If another open form with the same Name exists, this window cascades 20 px down
                // and right from it. With several such forms, the last one listed wins, and
                // windowChkCenter then adjusts the result.
                if (f.Handle != Handle && f.Name.Equals(Name))
                {
                    Location = new Point(f.Left + 20, f.Top + 20);
                }
            }

            v6.windowChkCenter(this);
            //'文字位置チェック
            v6.windowButtonInitialize(this);
            //'ウィンドウボタンの設定
            v6.windowSetTabs(this);
            //'ウィンドウスタイルの設定

            KeyPreview = true;

            //'IMEモードの復帰
            TksImeMode = v6.intValue(v6._getini(H_Regkey, "TKSIMEMODE"));
            ItemImeMode = v6.intValue(v6._getini(H_Regkey, "ItemIMEMODE"));
            // Any index in 1 to 169 whose textBox(r) access throws is skipped silently. The Text =
            // "" step runs after TextChanged is attached, so it already raises
            // textBox_textChanged. The back colour is stored so it can be put back later.
            for (int r = TxtStart; r <= TxtEnd; r++)
            {
                try
                {
                    textBox(r).Enter += textBox_gotFocus;
                    textBox(r).Leave += textBox_lostFocus;
                    textBox(r).TextChanged += textBox_textChanged;
                    textBox(r).PreviewKeyDown += textBox_previewKeyDown;

                    textBox(r).Text = "";
                    TxtBkColor[r] = this.textBox(r).BackColor;
                }
                catch (Exception es)
                {
                }
            }
            //'データクリア
            Panel1.Resize += Panel1_Resize;
            // Every row gets the same handlers on its 13 label kinds; a row whose label lookup
            // throws is skipped without aborting the rest.
            for (int j = 0; j < MaxLine; j++)
            {
                try
                {
                    MeyasuCourceLbl(j).Click += MeyasuCourseLbl_Click;
                    //	'メモ欄明細行のコース名
                    Haitatsu1(j).Click += Haitatsu1Lbl_Click;
                    //	'配達明細１行目
                    Haitatsu2(j).Click += Haitatsu2Lbl_Click;
                    //	'配達明細２行目
                    Haitatsu3(j).Click += Haitatsu3Lbl_Click;
                    //	'配達明細３行目
                    HaitatsuBottle1(j).Click += HaitatsuBottle1Lbl_Click;
                    //	'配達明細ビン1行目
                    HaitatsuBottle2(j).Click += HaitatsuBottle2Lbl_Click;
                    //	'配達明細ビン2行目
                    HaitatsuBottle3(j).Click += HaitatsuBottle3Lbl_Click;
                    //	'配達明細ビン3行目
                    Kaisyu1(j).Click += Kaisyu1Lbl_Click;
                    //	'回収明細１行目
                    Kaisyu2(j).Click += Kaisyu2Lbl_Click;
                    //	'回収明細２行目
                    Kaisyu3(j).Click += Kaisyu3Lbl_Click;
                    //	'回収明細３行目
                    KaisyuBottle1(j).Click += KaisyuBottle1Lbl_Click;
                    //	'回収明細ビン１行目
                    KaisyuBottle2(j).Click += KaisyuBottle2Lbl_Click;
                    //	'回収明細ビン２行目
                    KaisyuBottle3(j).Click += KaisyuBottle3Lbl_Click;
                    //	'回収明細ビン３行目
                }
                catch (Exception es)
                {
                }
            }
            //ウィンドウ設定
            Panel1.Dock = DockStyle.Fill;
            // Panel1 fills the form and stays visible during loading, while cmdPanel stays hidden
            // until FormShown swaps them.
            Label1.Visible = false;
            PB1.Visible = false;
            Panel1.Visible = true;
            cmdPanel.Visible = false;

            // Besides laying out the columns, WndResize writes the current Width and Height back
            // to the ini store.
            WndResize();

            Cursor = Cursors.Default;

            // TextChanged handlers are already attached, so restoring these boxes raises them
            // while loading is still -1.
            textBox(1).Text = v6._getini(H_Regkey, "TXT1");
            textBox(2).Text = v6._getini(H_Regkey, "TXT2");
            textBox(3).Text = v6._getini(H_Regkey, "TXT3");
            textBox(4).Text = v6._getini(H_Regkey, "TXT4");
            // These values are restored before CheckedChanged and the button handlers are attached
            // further down, so setting CheckBox1 here does not run CheckBox1_CheckedChanged.
            chkValue = v6.intValue(v6._getini(H_Regkey, "CHK"));
            if (chkValue == 1)
            {
                CheckBox1.Checked = true;
            }
            else
            {
                CheckBox1.Checked = false;
            }
            TxtInitialize = 1;
            ActiveControl = textBox(TxtInitialize);

            TextBoxFocus(TxtInitialize);
            // The header boxes were restored above while this was still -1.
            loading = 0;

            // The form-level and button handlers are attached only after all restored values are
            // in place.
            Shown += FormShown;
            FormClosing += WndClosing;
            KeyDown += FormKeyDown;
            KeyPress += FormKeyPress;
            MouseWheel += WndMouseWheel;
            ResizeEnd += WndJyunro_Tpw_ResizeEnd;
            VScrollBar1.ValueChanged += VScrollBar1_ValueChanged;
            CheckBox1.CheckedChanged += CheckBox1_CheckedChanged;
            Button1.Click += Button1_Click;
            Button2.Click += Button2_Click;
            Button3.Click += Button3_Click;
            Button4.Click += Button4_Click;
            Button5.Click += Button5_Click;
            Button6.Click += Button6_Click;
            Button7.Click += Button7_Click;
            Button8.Click += Button8_Click;
            Button9.Click += Button9_Click;
            Button11.Click += Button11_Click;
            Button21.Click += Button21_Click;
            Button22.Click += Button22_Click;
            Button23.Click += Button23_Click;
            Button24.Click += Button24_Click;
            Button25.Click += Button25_Click;
            Button10.Click += Button10_Click;
            Button12.Click += Button12_Click;
            Button13.Click += Button13_Click;
            Button14.Click += Button14_Click;
            Button15.Click += Button15_Click;
            Button16.Click += Button16_Click;
            Button17.Click += Button17_Click;
            Button18.Click += Button18_Click;
            Button19.Click += Button19_Click;
            Button20.Click += Button20_Click;
            Button26.Click += Button26_Click;
            Button27.Click += Button27_Click;
            Button28.Click += Button28_Click;
            Button29.Click += Button29_Click;
            Button30.Click += Button30_Click;
            Button31.Click += Button31_Click;
            Button32.Click += Button32_Click;
            Button33.Click += Button33_Click;
            Button34.Click += Button34_Click;
            Button35.Click += Button35_Click;
            Button36.Click += Button36_Click;
            Button37.Click += Button37_Click;
            Button38.Click += Button38_Click;
            Button39.Click += Button39_Click;

            courseno = -1;
            // Scans course types 0 to 7 without breaking, so the last HAITATSU match is kept.
            for (int j = 0; j < 8; j++)
            {
                if (db.CourseBase.CourseTypeGet(j) == TYPE.HAITATSU)
                {
                    courseno = j;
                }
            }

            // With a 1 s interval, label337 alternates its two looks once per second while the
            // timer is enabled.
            timer.Interval = 1000;      // タイマーイベントを1000ms(1s)毎に設定
            timer.Enabled = false;       // タイマーを無効にする
            timer.Tick += Timer_Tick; // タイマーイベントで処理する内容を登録

            label337.Visible = false;
            label338.Visible = false;

            // KeyPreview sends keys to FormKeyDown and FormKeyPress before the focused text box
            // sees them.
            KeyPreview = true;
        }
        private void Timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // The whole toggle runs through Invoke on the form's thread, and any exception
                // from it is swallowed.
                this.Invoke((MethodInvoker)(() =>
                {
                    try
                    {
                        // timertick alternates between a filled look (OrangeRed back, white text,
                        // no border) and an outlined look (TransparencyKey back, OrangeRed text,
                        // single border). Each tick applies one look and flips the flag.
                        if (timertick == true)
                        {
                            label337.BackColor = Color.OrangeRed;
                            label337.ForeColor = Color.White;
                            label337.BorderStyle = BorderStyle.None;
                            timertick = false;
                        }
                        else
                        {
                            label337.BackColor = TransparencyKey;
                            label337.ForeColor = Color.OrangeRed;
                            label337.BorderStyle = BorderStyle.FixedSingle;
                            timertick = true;
                        }
                    }
                    catch (Exception)
                    {
                        ;
                    }
                }));
            }
            catch (Exception)
            {
                ;
            }
        }

        private void FormShown(object sender, EventArgs e)
        {
            // Refresh and DoEvents paint the loading message before the synchronous bottle-stock
            // read blocks the UI thread.
            Label1.Text = "準備中・・・";
            Label1.Visible = true;
            PB1.Visible = false;
            Panel1.Visible = true;
            cmdPanel.Visible = false;

            Refresh();
            Application.DoEvents();

            bottlestocklist = db.BottleStock.GetAllTks(this);

            // This task runs alongside the rest of FormShown, and FormShown does not wait for it.
            // The four lists are first set to null, and only the contract and bill lists are
            // refilled. If the connection or a read throws, the exception is swallowed and the
            // lists keep whatever values they had by then.
            Task.Factory.StartNew(() =>
            {
                contractdblist = null;
                saledblist = null;
                paymentdblist = null;
                billdblist = null;

                try
                {
                    using (MySqlConnection conn = db.MySql.Connect())
                    {
                        //伝票情報読込み
                        contractdblist = db.Calc.ContractDbList(conn);

                        //請求データ読み込み
                        billdblist = db.Calc.BillDbList(conn);

                        // Close is called explicitly; leaving the using block disposes the
                        // connection as well.
                        conn.Close();
                    }
                }
                catch (Exception)
                {
                    ;
                }
            });

            Panel1.Visible = false;
            cmdPanel.Visible = true;

            // A non-empty course passed to the constructor replaces the restored header values: it
            // goes into both box 1 and box 2, and boxes 3 and 4 are cleared.
            if (setCourse.Length > 0)
            {
                textBox(1).Text = setCourse;
                textBox(2).Text = setCourse;
                textBox(3).Text = "";
                textBox(4).Text = "";
            }

            //フォーカス移動
            for (int j = TxtStart; j <= DOffset; j++)
            {
                textBox_textChangedSub(j);
            }

            EditFlag = 0;
            DataGet();
            dSet = true;
        }

        private void WndClosing(object sender, FormClosingEventArgs e)
        {
            // Only the position is saved here, because WndResize already writes Width and Height
            // on every layout.
            v6._putini(H_Regkey, "TOP", Top.ToString());
            v6._putini(H_Regkey, "LEFT", Left.ToString());
        }

        private void WndMouseWheel(object sender, MouseEventArgs e)
        {
            try
            {
                if (VScrollBar1.Visible)
                {
                    int value = VScrollBar1.Value;

                    // One standard wheel notch (a Delta equal to MouseWheelScrollDelta) moves the
                    // view by one row, upward for a positive Delta. Integer division drops partial
                    // deltas, so a Delta smaller than one notch moves nothing.
                    value -= e.Delta / SystemInformation.MouseWheelScrollDelta;

                    // The value is clamped so the last page still shows a full DataLineMax rows;
                    // for example, a Maximum of 50 with 8 visible rows gives an upper bound of 50
                    // − 7 = 43.
                    if (value < 0)
                    {
                        value = 0;
                    }
                    else if (value > VScrollBar1.Maximum - (DataLineMax - 1))
                    {
                        value = VScrollBar1.Maximum - (DataLineMax - 1);
                    }
                    VScrollBar1.Value = value;
                }
            }
            catch (Exception)
            {
                ;
            }
        }
        private void WndJyunro_Tpw_ResizeEnd(object sender, EventArgs e)
        {
            try
            {
                // A minimized form is skipped, so its tiny size is neither written to the ini
                // store nor used to hide row panels.
                if (WindowState != FormWindowState.Minimized)
                {
                    WndResize();
                }
            }
            catch (Exception)
            {
                ;
            }
        }
        private void WndResize()
        {
            int LeftStart;
            int LeftOffset;

            v6._putini(H_Regkey, "WIDTH", Width.ToString());
            v6._putini(H_Regkey, "HEIGHT", Height.ToString());

            // Columns are laid out left to right from x = 17. Each header width is Width ×
            // SWidth[i] / 100, and the next column starts at left + width − 1, so neighbouring
            // borders overlap by one pixel. For example, Width 1200 and SWidth[0] = 5 give Label5
            // a width of 60, so the next column starts at 17 + 59 = 76.
            LeftStart = 17;
            // Row controls are placed LeftOffset pixels to the left of their column header's Left.
            LeftOffset = 18;

            Label5.Left = LeftStart;
            Label5.Width = (int)((decimal)Width * ((decimal)SWidth[0] / 100));
            LeftStart += Label5.Width - 1;

            for (int j = 0; j < MaxLine; j++)
            {
                NumLbl(j).Left = Label5.Left - LeftOffset;
                NumLbl(j).Width = Label5.Width;
            }
            Label6.Left = LeftStart;
            Label6.Width = (int)((decimal)Width * ((decimal)SWidth[1] / 100));
            LeftStart += Label6.Width - 1;

            Label7.Left = Label6.Left + 1;

            Label9.Left = Label6.Left + (int)((decimal)Label6.Width * 0.51M);
            Label10.Left = Label6.Left + Label6.Width - Label10.Width - 5;
            for (int j = 0; j < MaxLine; j++)
            {
                // Field k of row j is textBox(DOffset + j × DFields + k); for example, row 2,
                // field 3 is 5 + 30 + 3 = 38. Fields 0 and 1 take the full width of the Label6
                // column.
                textBox(DOffset + j * DFields).Left = Label6.Left - LeftOffset;
                textBox(DOffset + j * DFields).Width = Label6.Width;
                textBox(DOffset + j * DFields + 1).Left = Label6.Left - LeftOffset;
                textBox(DOffset + j * DFields + 1).Width = Label6.Width;
                SeikyuKingakuLbl(j).Left = Label6.Left - LeftOffset;
                // The three amount labels split the Label6 column into 50%, 30% and the rest, with
                // the last two shifted left by 1 and 2 px for the shared borders. For example,
                // with a width of 200 they get widths 100, 60 and 200 − 160 + 2 = 42.
                SeikyuKingakuLbl(j).Width = (int)((decimal)Label6.Width * 0.5M);
                MisyuKingakuLbl(j).Left = Label6.Left + SeikyuKingakuLbl(j).Width - LeftOffset - 1;
                MisyuKingakuLbl(j).Width = (int)((decimal)Label6.Width * 0.3M);
                NyukinbiLbl(j).Left = Label6.Left + SeikyuKingakuLbl(j).Width + MisyuKingakuLbl(j).Width - LeftOffset - 2;
                NyukinbiLbl(j).Width = Label6.Width - SeikyuKingakuLbl(j).Width - MisyuKingakuLbl(j).Width + 2;
            }
            Label11.Left = LeftStart;
            Label11.Width = (int)((decimal)Width * ((decimal)SWidth[2] / 100));
            LeftStart += Label11.Width - 1;

            Label12.Left = Label11.Left + 1;
            for (int j = 0; j < MaxLine; j++)
            {
                textBox(DOffset + j * DFields + 2).Left = Label11.Left - LeftOffset;
                TksNameLbl(j).Left = Label11.Left - LeftOffset;
                TksNameLbl(j).Width = Label11.Width;
                MeyasuCourceLbl(j).Left = Label11.Left - LeftOffset;
                MeyasuCourceLbl(j).Width = Label11.Width;
                YoubiLbl(j).Left = Label11.Left - LeftOffset + 1;

                // YoubiLbl keeps its own width, and HaitatsuZumiLbl fills the rest of the column
                // after it.
                HaitatsuZumiLbl(j).Left = YoubiLbl(j).Left + YoubiLbl(j).Width;
                HaitatsuZumiLbl(j).Width = Label11.Width - YoubiLbl(j).Width - 1;

                // rTksCmd sits flush against the right end of the name label, 1 px higher.
                rTksCmd(j).Top = TksNameLbl(j).Top - 1;
                rTksCmd(j).Left = TksNameLbl(j).Left + TksNameLbl(j).Width - rTksCmd(j).Width + 1;

            }
            Label13.Left = LeftStart;
            Label13.Width = (int)((decimal)Width * ((decimal)SWidth[3] / 100));
            LeftStart += Label13.Width - 1;
            for (int j = 0; j < MaxLine; j++)
            {
                // Fields 3, 5 and 7 only move to the column; their widths stay as designed. The
                // HaitatsuB labels are right-aligned inside the same column.
                textBox(DOffset + j * DFields + 3).Left = Label13.Left - LeftOffset;
                textBox(DOffset + j * DFields + 5).Left = Label13.Left - LeftOffset;
                textBox(DOffset + j * DFields + 7).Left = Label13.Left - LeftOffset;
                Haitatsu1(j).Left = Label13.Left - LeftOffset;
                Haitatsu1(j).Width = Label13.Width;
                Haitatsu2(j).Left = Label13.Left - LeftOffset;
                Haitatsu2(j).Width = Label13.Width;
                Haitatsu3(j).Left = Label13.Left - LeftOffset;
                Haitatsu3(j).Width = Label13.Width;

                HaitatsuB1(j).Left = Label13.Left + Label13.Width - HaitatsuB1(j).Width - LeftOffset;
                HaitatsuB2(j).Left = Label13.Left + Label13.Width - HaitatsuB2(j).Width - LeftOffset;
                HaitatsuB3(j).Left = Label13.Left + Label13.Width - HaitatsuB3(j).Width - LeftOffset;
            }
            Label14.Left = LeftStart;
            Label14.Width = (int)((decimal)Width * ((decimal)SWidth[4] / 100));
            LeftStart += Label14.Width - 1;
            for (int j = 0; j < MaxLine; j++)
            {
                // Fields 4, 6 and 8 take the full width of the Label14 column.
                textBox(DOffset + j * DFields + 4).Left = Label14.Left - LeftOffset;
                textBox(DOffset + j * DFields + 4).Width = Label14.Width;
                textBox(DOffset + j * DFields + 6).Left = Label14.Left - LeftOffset;
                textBox(DOffset + j * DFields + 6).Width = Label14.Width;
                textBox(DOffset + j * DFields + 8).Left = Label14.Left - LeftOffset;
                textBox(DOffset + j * DFields + 8).Width = Label14.Width;
                HaitatsuBottle1(j).Left = Label14.Left - LeftOffset;
                HaitatsuBottle1(j).Width = Label14.Width;
                HaitatsuBottle2(j).Left = Label14.Left - LeftOffset;
                HaitatsuBottle2(j).Width = Label14.Width;
                HaitatsuBottle3(j).Left = Label14.Left - LeftOffset;
                HaitatsuBottle3(j).Width = Label14.Width;
            }

            // Button38 is centred over the Label14 column; Button39 below is centred the same way
            // over Label15.
            Button38.Left = Label14.Left + (Label14.Width - Button38.Width) / 2;

            Label16.Left = LeftStart;
            Label16.Width = (int)((decimal)Width * ((decimal)SWidth[5] / 100));
            LeftStart += Label16.Width - 1;
            for (int j = 0; j < MaxLine; j++)
            {
                // Fields 9, 11 and 13 only move to the column, and the KaisyuB labels are
                // right-aligned in it.
                textBox(DOffset + j * DFields + 9).Left = Label16.Left - LeftOffset;
                textBox(DOffset + j * DFields + 11).Left = Label16.Left - LeftOffset;
                textBox(DOffset + j * DFields + 13).Left = Label16.Left - LeftOffset;
                Kaisyu1(j).Left = Label16.Left - LeftOffset;
                Kaisyu1(j).Width = Label16.Width;
                Kaisyu2(j).Left = Label16.Left - LeftOffset;
                Kaisyu2(j).Width = Label16.Width;
                Kaisyu3(j).Left = Label16.Left - LeftOffset;
                Kaisyu3(j).Width = Label16.Width;

                KaisyuB1(j).Left = Label16.Left + Label16.Width - KaisyuB1(j).Width - LeftOffset;
                KaisyuB2(j).Left = Label16.Left + Label16.Width - KaisyuB2(j).Width - LeftOffset;
                KaisyuB3(j).Left = Label16.Left + Label16.Width - KaisyuB3(j).Width - LeftOffset;
            }
            Label15.Left = LeftStart;
            Label15.Width = (int)((decimal)Width * ((decimal)SWidth[6] / 100));
            LeftStart += Label15.Width - 1;
            for (int j = 0; j < MaxLine; j++)
            {
                // Fields 10, 12 and 14 take the full width of the Label15 column.
                textBox(DOffset + j * DFields + 10).Left = Label15.Left - LeftOffset;
                textBox(DOffset + j * DFields + 10).Width = Label15.Width;
                textBox(DOffset + j * DFields + 12).Left = Label15.Left - LeftOffset;
                textBox(DOffset + j * DFields + 12).Width = Label15.Width;
                textBox(DOffset + j * DFields + 14).Left = Label15.Left - LeftOffset;
                textBox(DOffset + j * DFields + 14).Width = Label15.Width;
                KaisyuBottle1(j).Left = Label15.Left - LeftOffset;
                KaisyuBottle1(j).Width = Label15.Width;
                KaisyuBottle2(j).Left = Label15.Left - LeftOffset;
                KaisyuBottle2(j).Width = Label15.Width;
                KaisyuBottle3(j).Left = Label15.Left - LeftOffset;
                KaisyuBottle3(j).Width = Label15.Width;
            }

            Button39.Left = Label15.Left + (Label15.Width - Button39.Width) / 2;

            Label17.Left = LeftStart;
            // The last column takes no percentage: it stretches from LeftStart to the right edge
            // of row panel 0, absorbing any rounding left by the truncated percentages.
            Label17.Width = LinePanel(0).Left + LinePanel(0).Width - LeftStart;
            LeftStart += Label17.Width - 1;
            for (int j = 0; j < MaxLine; j++)
            {
                Bottle1(j).Left = Label17.Left - LeftOffset;
                Bottle1(j).Width = Label17.Width;
                Bottle2(j).Left = Label17.Left - LeftOffset;
                Bottle2(j).Width = Label17.Width;
                Bottle3(j).Left = Label17.Left - LeftOffset;
                Bottle3(j).Width = Label17.Width;
            }
            //'***スクロールバーの最大表示数
            DataLineMax = 0;
            for (int j = 0; j < MaxLine; j++)
            {
                // A row is shown only if its bottom, plus cmdPanel's height and a 36 px margin,
                // fits in the form height. DataLineMax becomes the index of the last row shown
                // plus one; for example, if rows 0 to 7 fit, it is 8.
                if (LinePanel(j).Top + LinePanel(j).Height + cmdPanel.Height + 36 > Height)
                {
                    LinePanel(j).Visible = false;
                }
                else
                {
                    LinePanel(j).Visible = true;
                    DataLineMax = j + 1;
                }
            }
            // The scrollbar height tracks the form height; DataViewSCR and DataView then redraw
            // with the new visible row count.
            VScrollBar1.Height = Height - 156;
            DataViewSCR();
            DataView();
        }

        private void FormKeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Escape puts back TxtBeforeStr in the current box St and moves the caret to
                    // the end.
                    textBox(St).Text = TxtBeforeStr;
                    textBox(St).SelectionStart = textBox(St).Text.Length;
                    textBox(St).SelectionLength = 0;
                    break;

                case Keys.Up:
                    // Each modifier and arrow combination maps to a numeric RefarenceCursorMove
                    // code. Up passes 1, or 3 with Shift. Down passes 0, or 2 with Shift, and
                    // Alt+Down opens reference input instead.
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        RefarenceCursorMove(3);
                    }
                    else
                    {
                        RefarenceCursorMove(1);
                    }
                    TextBoxFocus(St);
                    break;

                case Keys.Down:
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        RefarenceCursorMove(2);
                    }
                    else
                    {
                        if ((e.KeyData & Keys.Alt) == Keys.Alt)
                        {
                            RefarenceInput(St);
                        }
                        else
                        {
                            RefarenceCursorMove(0);
                        }
                    }
                    TextBoxFocus(St);
                    break;


                case Keys.Return:
                    // Enter moves like Down (code 0) and Shift+Enter like Up (code 1);
                    // FormKeyPress then keeps the Enter character itself from reaching the box.
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        RefarenceCursorMove(1);
                    }
                    else
                    {
                        RefarenceCursorMove(0);
                    }
                    TextBoxFocus(St);
                    break;

                case Keys.Left:
                    // Only Ctrl+Left (code 5) and Ctrl+Right (code 4) move between fields; plain
                    // Left and Right are not handled here.
                    if ((e.KeyData & Keys.Control) == Keys.Control)
                    {
                        RefarenceCursorMove(5);
                        TextBoxFocus(St);
                    }
                    break;

                case Keys.Right:
                    if ((e.KeyData & Keys.Control) == Keys.Control)
                    {
                        RefarenceCursorMove(4);
                        TextBoxFocus(St);
                    }
                    break;
                case Keys.F1:
                    FunctionMenu(1);
                    break;

                case Keys.F2:
                    // F2 toggles between selecting all text and a collapsed caret at the end.
                    if (textBox(St).SelectionLength == 0)
                    {
                        textBox(St).SelectAll();
                    }
                    else
                    {
                        textBox(St).SelectionLength = 0;
                        textBox(St).SelectionStart = textBox(St).Text.Length;
                    }
                    break;

                case Keys.F3:
                    FunctionMenu(3);
                    break;

                case Keys.F4:
                    RefarenceInput(St);
                    TextBoxFocus(St);
                    break;


                case Keys.F5:
                    FunctionMenu(5);
                    break;

                case Keys.F6:
                    FunctionMenu(6);
                    break;

                case Keys.F7:
                    FunctionMenu(7);
                    break;

                case Keys.F8:
                    FunctionMenu(8);
                    break;

                case Keys.F9:
                    // Control+F9 re-centres the window instead of running menu function 9.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        v6.windowSetCenter(this);
                    }
                    else
                    {
                        FunctionMenu(9);
                    }
                    break;

                case Keys.Home:
                    textBox(St).SelectionStart = 0;
                    textBox(St).SelectionLength = 0;
                    break;


                case Keys.End:
                    // Shift+End opens reference input for the current box; plain End only moves
                    // the caret to the end.
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        RefarenceInput(St);
                        textBox(St).Focus();
                    }
                    else
                    {
                        textBox(St).SelectionStart = textBox(St).Text.Length;
                        textBox(St).SelectionLength = 0;
                    }
                    break;
            }
        }
        private void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            // FormKeyDown already acts on Enter, Esc and Tab (characters 13, 27 and 9). Marking
            // their KeyPress as handled stops the focused text box from also receiving the
            // character.
            if (e.KeyChar == 13)
            {
                e.Handled = true;
                //	'Returnの処理は封じる
            }
            if (e.KeyChar == 27)
            {
                e.Handled = true;
                //	'Escの処理は封じる
            }
            if (e.KeyChar == 9)
            {
                e.Handled = true;
                //	'Tabの処理は封じる
            }
        }
    }
}

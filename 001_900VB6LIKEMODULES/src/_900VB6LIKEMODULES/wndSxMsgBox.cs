/*
 * Builds a custom message box whose buttons, mark image, size and colours come from a bit-flag
 * mode and the message text, and closes with a DialogResult chosen by a button or a key. The
 * constructor decodes mode into buttonMode (one, two or three buttons), buttonActivate (the
 * default button) and marking (which of four images to show). It then splits the message on line
 * feeds into one auto-sized label per line and sizes the form from the line count and the widest
 * line before placing the buttons. Button captions switch to Japanese when the thread culture is
 * "ja" or "ja-JP". FormShown then sets the initial focus, and FormKeyDown maps Enter, Escape, F7
 * and F9 onto the same results as the buttons. The colour and font properties are read only in the
 * constructor, which therefore uses their initial defaults.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class wndSxMsgBox : System.Windows.Forms.Form
    {
        //プロパティbackColor,foreColor,headerBackColor,headerForeColor,fontNameの追加
        #region "プロパティー"
        Color _backColor = SystemColors.Control;
        /// <summary>
        /// フォームの背景色を決定します。デフォルトの色はSystemColors.Controlです。
        /// </summary>
        public Color FormBackColor { get { return _backColor; } set { _backColor = value; } }

        /// <summary>
        /// Applied as the text colour of every message label.
        /// </summary>
        Color _foreColor = Color.Black;
        /// <summary>
        /// フォームの文字色を決定します。
        /// </summary>
        public Color FormForeColor { get { return _foreColor; } set { _foreColor = value; } }

        /// <summary>
        /// Header colours are copied onto TitleHeaderLbl in the constructor.
        /// </summary>
        Color _headerBackColor = Color.RoyalBlue;
        /// <summary>
        /// フォームのヘッダー部の背景色を決定します。デフォルトの色はRoyalBlueです。
        /// </summary>
        public Color HeaderBackColor { get { return _headerBackColor; } set { _headerBackColor = value; } }

        Color _headerForeColor = Color.White;
        /// <summary>
        /// フォームのヘッダー部の文字色を決定します。デフォルトの色はWhiteです。
        /// </summary>
        public Color HeaderForeColor { get { return _headerForeColor; } set { _headerForeColor = value; } }

        /// <summary>
        /// Font family used for both the message labels (14 pt bold) and the header (12 pt bold).
        /// </summary>
        string _fontName = System.Windows.Forms.Control.DefaultFont.Name;
        /// <summary>
        /// フォントの種類を決定します。デフォルトはコントロールの既定フォントです。
        /// </summary>
        public string FontName { get { return _fontName; } set { _fontName = value; } }
        #endregion

        /// <summary>
        /// Button captions, chosen in the constructor according to the current culture.
        /// </summary>
        private string StrOK = "";
        private string StrCancel = "";
        private string StrYes = "";
        private string StrNo = "";

        /// <summary>
        /// 0 means a single OK button, 1 two buttons and 2 three buttons; it also decides which
        /// DialogResult Button1, Button2, F7 and F9 produce.
        /// </summary>
        private int buttonMode;
        /// <summary>
        /// Button that FormShown focuses: 0 gives Button1, 1 gives Button2 and 2 gives Button3.
        /// </summary>
        private int buttonActivate;
        /// <summary>
        /// Index 0 to 3 of the mark image, or -1 for none; it also moves the message labels right
        /// to leave room for the image.
        /// </summary>
        private int marking = -1;

        /// <summary>
        /// Per-line labels; only indexes below the line count are filled.
        /// </summary>
        Label[] lbl = new Label[1000];

        _900_VB6Modules v6 = new _900_VB6Modules();

        public wndSxMsgBox(string msg, int mode, bool topmost, string wndName,
                            Image _Ba, Image _Bb, Image _Bc,
                            Image _info1, Image _info2, Image _info3, Image _info4)
        {
            InitializeComponent();

            //FontName, BackColor, ForeColorの取得
            this.BackColor = _backColor;
            TopMost = topmost;

            //ボタンの設定
            this.buttonMode = 0;
            this.buttonActivate = 0;
            // Flag 1 wins over flag 2 when both are set, and flag 128 makes the last button of the
            // set the default; e.g. mode 129 (1 | 128) gives buttonMode 1 with Button2 focused.
            if ((mode & 1) == 1)
            {
                //Yes/No
                this.buttonMode = 1;
                if ((mode & 128) == 128)
                {
                    this.buttonActivate = 1;
                }
            }
            else if ((mode & 2) == 2)
            {
                //Yes/No/Cancel
                buttonMode = 2;
                if ((mode & 128) == 128)
                {
                    this.buttonActivate = 2;
                }
            }

            //画像の表示
            marking = -1;
            // Only the lowest image flag counts, e.g. mode 12 (4 | 8) picks marking 0.
            if ((mode & 4) == 4)
            {
                marking = 0; //Info1
            }
            else if ((mode & 8) == 8)
            {
                marking = 1; //Info2
            }
            else if ((mode & 16) == 16)
            {
                marking = 2; //Info3
            }
            else if ((mode & 32) == 32)
            {
                marking = 3; //Info4
            }

            try
            {
                this.Cursor = Cursors.WaitCursor;

                this.Icon = null;
                v6.windowSetTabs(this);

                //画像の表示
                switch (marking)
                {
                    case 0:

                        MarkImg.Image = _info1;
                        MarkImg.Visible = true;
                        break;

                    case 1:

                        MarkImg.Image = _info2;
                        MarkImg.Visible = true;
                        break;

                    case 2:

                        MarkImg.Image = _info3;
                        MarkImg.Visible = true;
                        break;

                    case 3:

                        MarkImg.Image = _info4;
                        MarkImg.Visible = true;
                        break;

                    default:

                        MarkImg.Visible = false;
                        break;
                }

                //メッセージ本体
                int linecnt = 0;
                string[] a = new string[1000];

                a[linecnt] = "";
                // Splits on \n and drops \r, so "A\r\nB" gives lines A and B; a trailing empty
                // line is not counted, so "A\n" gives linecnt 1, and an empty message gives no
                // labels at all.
                for (int ii = 0; ii < msg.Length; ii++)
                {
                    string strTmp= msg.Substring(ii, 1);

                    if (strTmp.Equals("\n"))
                    {
                        linecnt = linecnt + 1;
                        a[linecnt] = "";
                    }
                    else
                    {
                        if (strTmp.Equals("\r")==false)
                        {
                            a[linecnt] = a[linecnt] + strTmp;
                        }
                    }
                }
                if (a[linecnt].Length > 0) linecnt = linecnt + 1;

                //ラベルコントロール作成
                int maxWidth = 0;
                for (int ii = 0; ii < linecnt; ii++)
                {
                    // Width is read right after AutoSize is turned on, which sizes the label to
                    // its text and font, so maxWidth holds the widest line.
                    lbl[ii] = new Label();
                    this.Controls.Add(lbl[ii]);
                    lbl[ii].Name = "Lbl" + ii.ToString();
                    lbl[ii].Text = a[ii];
                    lbl[ii].Font = new Font(_fontName, 14, FontStyle.Bold);

                    if (marking >= 0)
                    {
                        lbl[ii].Location = new Point(114, 60 + (24 * ii));
                    }
                    else
                    {
                        lbl[ii].Location = new Point(54, 60 + (24 * ii));
                    }

                    lbl[ii].BackColor = Color.Transparent;
                    lbl[ii].ForeColor = _foreColor;
                    lbl[ii].AutoSize = true;
                    if (maxWidth < lbl[ii].Width) maxWidth = lbl[ii].Width;
                }

                //メッセージの行数に合わせてフォーム高さ調整
                if (linecnt < 3)
                {
                    // Up to two lines use a fixed height; from three lines on it grows by 24 per
                    // line, e.g. 3 lines gives 146 + 72 = 218, matching the fixed value, and 4
                    // lines gives 242.
                    this.Height = 218;
                }
                else
                {
                    this.Height = 146 + (linecnt * 24);
                }

                //フォームの幅を修正
                if (lbl[0] != null)
                {
                    // Leaves 100 pixels beyond the widest line measured from the labels' left
                    // edge, e.g. left 114 and widest 300 gives 514; with no lines lbl[0] is null
                    // and the designer width stays, and MinimumSize keeps the form at least 470 by
                    // 200.
                    this.Width = 100 + lbl[0].Left + maxWidth;
                }

                //タイトルラベル設定
                TitleHeaderLbl.BackColor = _headerBackColor;
                TitleHeaderLbl.ForeColor = _headerForeColor;
                TitleHeaderLbl.Font = new Font(_fontName, 12, FontStyle.Bold);
                TitleHeaderLbl.Text = wndName;

                //ボタン（コマンドボタン）設定
                for (int ii = 0; ii < 3; ii++)
                {
                    // All three buttons are resized to 130 by 29 and placed 40 pixels above the
                    // bottom of the height computed above, so this must run after that adjustment.
                    this.Controls["Button" + (ii + 1).ToString()].Top = (Height - 40);
                    this.Controls["Button" + (ii + 1).ToString()].Height = 29;
                    this.Controls["Button" + (ii + 1).ToString()].Width = 130;
                }

                //---------------------------------
                //「はい」「いいえ」「キャンセル」は使用環境に合せて自動的に切り替わるようにしました
                StrOK = "OK";
                StrCancel = "Cancel";

                StrYes = "F7:Yes";
                StrNo = "F9:No";
                // Only an exact culture name of "ja-JP" or "ja" switches the captions to Japanese.
                if ((System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("ja-JP")) || (System.Threading.Thread.CurrentThread.CurrentCulture.Name.Equals("ja")))
                {
                    StrOK = "ＯＫ";
                    StrCancel = "ｷｬﾝｾﾙ";

                    StrYes = "F7:はい";
                    StrNo = "F9:いいえ";
                }
                //---------------------------------

                switch (buttonMode)
                {
                    //ボタン1個のばあい
                    case 0:

                        // Centred using the outer Width.
                        Button1.Text = StrOK;
                        //中央に配置する
                        Button1.Left = this.Width / 2 - Button1.Width / 2;
                        //表示する
                        Button1.Visible = true;

                        //残りのボタンを非表示
                        Button2.Visible = false;
                        Button3.Visible = false;
                        ActiveControl = Button1;
                        break;

                    // Two buttons straddle the form's thirds, e.g. Width 514 gives Button1.Left =
                    // 171 - 130 = 41 and Button2.Left = 171 * 2 = 342; their captions read Yes and
                    // No, but the click handlers return OK and Cancel.
                    case 1:
                        //またはボタン2個のばあい

                        //===共通=======================
                        //ボタン幅(1つ目)を設定する
                        Button1.Text = StrYes;
                        //左端からフォーム幅３分割の１の左にする
                        Button1.Left = this.Width / 3 - Button1.Width;
                        //表示する
                        Button1.Visible = true;

                        //ボタン幅(2つ目)を設定する
                        Button2.Text = StrNo;
                        //左端からフォーム幅３分割の１を足して右よりにする
                        Button2.Left = this.Width / 3 * 2;
                        //表示する
                        Button2.Visible = true;
                        //===共通=======================

                        //残りのボタン非表示
                        Button3.Visible = false;
                        //フォーカスは2の方
                        ActiveControl = Button2;
                        break;

                    // Reached only for buttonMode 2; the gaps are equal, e.g. ClientSize.Width 500
                    // gives (500 - 390) / 4 = 27, placing the buttons at 27, 184 and 341.
                    default:
                        //またはボタン3つのばあい

                        //===共通=======================
                        //ボタン幅を設定する
                        Button1.Text = StrYes;
                        //ボタン間と両端の余白を均等にする
                        Button1.Left = (this.ClientSize.Width - Button1.Width * 3) / 4;
                        //表示する
                        Button1.Visible = true;

                        //ボタン幅(2つ目)を設定する
                        Button2.Text = StrNo;
                        //ボタン1の右に同じ余白をあける
                        Button2.Left = Button1.Left + Button1.Width + Button1.Left;
                        //表示する
                        Button2.Visible = true;

                        //ボタン幅(3つ目)を設定する
                        Button3.Text = StrCancel;
                        //ボタン2の右に同じ余白をあける
                        Button3.Left = Button2.Left + Button2.Width + Button1.Left;
                        //表示する
                        Button3.Visible = true;
                        //===共通=======================

                        ActiveControl = Button3;
                        break;
                }

                //画面タイトルのボタン
                v6.windowButtonInitialize(this,
                                          _Ba, _Bb, _Bc);

                // Handlers are attached only after the layout succeeds; KeyPreview lets
                // FormKeyDown see keys before the focused button does.
                this.KeyDown += FormKeyDown;
                this.KeyPress += FormKeyPress;
                this.Shown += FormShown;
                this.Cursor = Cursors.Default;
                this.KeyPreview = true;
            }
            catch (Exception)
            {
                throw;
            }

        }

        /// <summary>
        /// Runs after display and overrides the ActiveControl chosen in the constructor; e.g. mode
        /// 2 without flag 128 picks Button3 there but ends on Button1 here.
        /// </summary>
        private void FormShown(System.Object sender, System.EventArgs e)
        {
            switch (buttonActivate)
            {
                case 1:
                    ActiveControl = Button2;
                    break;

                case 2:
                    ActiveControl = Button3;
                    break;

                default:
                    ActiveControl = Button1;
                    break;
            }
        }

        /// <summary>
        /// Returns Yes only in three-button mode and OK otherwise, including two-button mode, where
        /// the caption reads Yes.
        /// </summary>
        private void Button1_Click(System.Object sender, System.EventArgs e)
        {

            if (this.buttonMode == 2)
            {
                DialogResult = System.Windows.Forms.DialogResult.Yes;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            Close();
        }

        /// <summary>
        /// Returns No in three-button mode and Cancel otherwise.
        /// </summary>
        private void Button2_Click(System.Object sender, System.EventArgs e)
        {

            if (this.buttonMode == 2)
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            else
            {
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            Close();
        }

        private void Button3_Click(System.Object sender, System.EventArgs e)
        {

            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void FormKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys KeyCode = e.KeyCode;

            switch (KeyCode)
            {
                // Enter closes only the single-button box, with OK.
                case Keys.Return:

                    if (this.buttonMode == 0)
                    {
                        //OKのみ＝エンターイベントでOK
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    break;

                case Keys.Escape:

                    // Escape cancels only when there is a choice; a single OK box ignores it.
                    if (this.buttonMode != 0)
                    {
                        //エスケープキーで「キャンセル」動作をするとしか思えないので以下略。
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        Close();
                    }
                    break;

                // F7 and F9 work in every mode, mirroring Button1 and Button2, so F9 returns
                // Cancel even from a single OK box.
                case Keys.F7:

                    if (this.buttonMode == 2)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.Yes;
                        Close();
                    }
                    else
                    {
                        DialogResult = System.Windows.Forms.DialogResult.OK;
                        Close();
                    }
                    break;

                case Keys.F9:

                    if (this.buttonMode == 2)
                    {
                        DialogResult = System.Windows.Forms.DialogResult.No;
                        Close();
                    }
                    else
                    {
                        DialogResult = System.Windows.Forms.DialogResult.Cancel;
                        Close();
                    }
                    break;
            }
        }
        private void FormKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //Handled プロパティを  True にセットすると、KeyPress イベントが発生しても  Windows は  Windows で
            //割り当てた本来の処理はされません。
            if (e.KeyChar == (char)13) e.Handled = true;
            if (e.KeyChar == (char)27) e.Handled = true;
            if (e.KeyChar == (char)9) e.Handled = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        internal System.Windows.Forms.Label TitleHeaderLbl;
        internal System.Windows.Forms.PictureBox MarkImg;
        internal System.Windows.Forms.Button Button1;
        internal System.Windows.Forms.Button Button2;
        internal System.Windows.Forms.Button Button3;

        /// <summary>
        /// Designer layout; the constructor later overrides the button sizes and positions, the
        /// form size and the header colours and font, so these values are only starting points.
        /// </summary>
        private void InitializeComponent()
        {
            this.TitleHeaderLbl = new System.Windows.Forms.Label();
            this.MarkImg = new System.Windows.Forms.PictureBox();
            this.Button1 = new System.Windows.Forms.Button();
            this.Button2 = new System.Windows.Forms.Button();
            this.Button3 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.MarkImg)).BeginInit();
            this.SuspendLayout();
            // 
            // TitleHeaderLbl
            // 
            this.TitleHeaderLbl.BackColor = System.Drawing.Color.Gray;
            this.TitleHeaderLbl.Dock = System.Windows.Forms.DockStyle.Top;
            this.TitleHeaderLbl.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F);
            this.TitleHeaderLbl.ForeColor = System.Drawing.Color.White;
            this.TitleHeaderLbl.Location = new System.Drawing.Point(0, 0);
            this.TitleHeaderLbl.Margin = new System.Windows.Forms.Padding(0);
            this.TitleHeaderLbl.Name = "TitleHeaderLbl";
            this.TitleHeaderLbl.Size = new System.Drawing.Size(464, 23);
            this.TitleHeaderLbl.TabIndex = 2;
            this.TitleHeaderLbl.Text = "Label1";
            this.TitleHeaderLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MarkImg
            // 
            this.MarkImg.BackColor = System.Drawing.Color.Transparent;
            this.MarkImg.ErrorImage = null;
            this.MarkImg.InitialImage = null;
            this.MarkImg.Location = new System.Drawing.Point(9, 49);
            this.MarkImg.Margin = new System.Windows.Forms.Padding(0);
            this.MarkImg.Name = "MarkImg";
            this.MarkImg.Size = new System.Drawing.Size(82, 85);
            this.MarkImg.TabIndex = 3;
            this.MarkImg.TabStop = false;
            // 
            // Button1
            // 
            this.Button1.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button1.Location = new System.Drawing.Point(27, 333);
            this.Button1.Margin = new System.Windows.Forms.Padding(0);
            this.Button1.Name = "Button1";
            this.Button1.Size = new System.Drawing.Size(122, 43);
            this.Button1.TabIndex = 4;
            this.Button1.Text = "Button1";
            this.Button1.UseVisualStyleBackColor = true;
            this.Button1.Click += new System.EventHandler(this.Button1_Click);
            // 
            // Button2
            // 
            this.Button2.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button2.Location = new System.Drawing.Point(149, 333);
            this.Button2.Margin = new System.Windows.Forms.Padding(0);
            this.Button2.Name = "Button2";
            this.Button2.Size = new System.Drawing.Size(122, 43);
            this.Button2.TabIndex = 5;
            this.Button2.Text = "F9:いいえ";
            this.Button2.UseVisualStyleBackColor = true;
            this.Button2.Click += new System.EventHandler(this.Button2_Click);
            // 
            // Button3
            // 
            this.Button3.Font = new System.Drawing.Font("MS UI Gothic", 14.25F, System.Drawing.FontStyle.Bold);
            this.Button3.Location = new System.Drawing.Point(271, 333);
            this.Button3.Margin = new System.Windows.Forms.Padding(0);
            this.Button3.Name = "Button3";
            this.Button3.Size = new System.Drawing.Size(122, 43);
            this.Button3.TabIndex = 6;
            this.Button3.Text = "Button3";
            this.Button3.UseVisualStyleBackColor = true;
            this.Button3.Click += new System.EventHandler(this.Button3_Click);
            // 
            // wndSxMsgBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Gainsboro;
            this.ClientSize = new System.Drawing.Size(464, 194);
            this.ControlBox = false;
            this.Controls.Add(this.Button3);
            this.Controls.Add(this.Button2);
            this.Controls.Add(this.Button1);
            this.Controls.Add(this.MarkImg);
            this.Controls.Add(this.TitleHeaderLbl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(470, 200);
            this.Name = "wndSxMsgBox";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.TopMost = true;
            ((System.ComponentModel.ISupportInitialize)(this.MarkImg)).EndInit();
            this.ResumeLayout(false);

        }
    }
}

/*
 * Shows a fixed notice about reduced tax rates and invoice handling, and lets the user choose 1
 * (use invoices) or 2 (do not) in a one-character box. Every button and function key goes through
 * functionMenu, the single dispatch point. F1 prints the notice through prnContract, F2 writes it
 * to a text file on the desktop, F7 validates and stores the choice through db, and F9 closes with
 * Cancel. The constructor must receive a database object whose v6 is set, because the later
 * handlers dereference v6 and db with the null-forgiving operator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using _500PRNMODULES;

namespace telmerel {
    public class wndInformation2 : Form {
        private IContainer? components = null;
        internal Label Label1;
        internal Button Button7;
        internal Button Button9;
        internal TextBox TextBox1;
        private CheckBox checkBox1;
        internal TextBox textBox2;
        internal Label label28;
        internal Label label27;
        internal Label label2;
        internal Button button1;
        internal Button button2;
        /// <summary>
        /// Assigned once in the constructor from the argument. The handlers below use db and v6
        /// without null checks, so they depend on that assignment.
        /// </summary>
        _020_db? db;
        _900_VB6Modules? v6;
        _010_Module? md;
        /// <summary>
        /// A printing helper created with the form. prnContract uses it to build the page settings
        /// and to draw each text row.
        /// </summary>
        readonly _500_Prn pd = new _500_Prn();

        public wndInformation2(_020_db _db) {
            InitializeComponent();

            db = _db;
            md= _db.Md;
            v6= _db.v6;
            try {
                Cursor = Cursors.WaitCursor;

                Icon = Properties.Resources.qdeliicon;
                Text = "軽減税・インボイス対応のご案内";

                // Called after InitializeComponent so that the controls already exist when v6
                // processes the form.
                v6!.windowButtonInitialize(this);
                v6.windowSetTabs(this);

			    // The notice uses CRLF breaks. prnContract starts a new printed row at each LF and
			    // skips CR, so each break here becomes one printed row, and each empty string
			    // becomes a blank row.
			    TextBox1.Text = "" + "\r\n" + "　【 軽減税・インボイス対応のご案内 】- " + _000_qdeli.APPNAME(db) + " - " + "\r\n" +
                "" + "\r\n" +
                "　・軽減税の計算に対応しました。" + "\r\n" +
                "　　F8:設定→F2:お店情報設定の画面に、「税率1」「税率2」の設定を追加しました。" + "\r\n" +
                "　　「税率1」はこれまで通りの 8%。「税率2」は 10%。" + "\r\n" +
                "　　「税率1」が軽減税率、「税率2」が新税率となりますので、お手数ですが、商品台帳にて" + "\r\n" +
                "　　必要に応じて消費税区分を設定しなおしてください。" + "\r\n" +
                "" + "\r\n" +
                "　　(1)配達商品が食品など、食品など軽減税対象商品が主となる方は、" + "\r\n" +
                "" + "\r\n" +
                "　　　 商品台帳にて、食品以外の軽減税対象商品以外を「税率2」に設定→登録してください" + "\r\n" +
                "　　　 10/01以降 食品など軽減税対象商品は 8%、それ以外は 10% の消費税率で計算します。" + "\r\n" +
                "" + "\r\n" +
                "　　(2)配達商品が食品以外の非軽減税対象商品が主となる方は、" + "\r\n" +
                "" + "\r\n" +
                "　　　 商品台帳にて、ご面倒でも非軽減税対象商品以外を「税率2」に設定→登録してください" + "\r\n" +
                "　　　 10/01以降 食品など軽減税対象商品は 8%、それ以外は 10% の消費税率で計算します。" + "\r\n" +
                "　　　 お店情報設定画面の「税率1」を10%に変更すると、消費税計算は正しく動作しますが、「税率1」の商品は" + "\r\n" +
                "　　　 軽減税対象品として取り扱われますので、後述のインボイスの際に正しく処理されなくなります。" + "\r\n" +
                "" + "\r\n" +
                "　・インボイス対応" + "\r\n" +
                "" + "\r\n" +
				"　　インボイスは、免税事業者(年間課税売上1000万円以下、起業2年目までの事業者など)は発行することが出来ません。" + "\r\n" +
                "　　画面下の設定にて、選択してください。" + "\r\n" +
				"    (課税・免税事業者設定は、後からでも F8:設定→F2:お店情報設定にて設定変更できます)" + "\r\n" +
				"" + "\r\n" +
                "　　インボイスは、2019/10/01～ではなく、施行日は”まだ未定”ですので、必要なければ「免税事業者」に設定してください。" + "\r\n" +
				"" + "\r\n" +
				"    インボイス(適格請求書）では登録番号を記載する必要がありますので、請求書の社名・店名に登録番号を追記してご利用ください。" + "\r\n" +
				"    （とくに登録番号を記載する項目はありません）" + "\r\n" +
				"" + "\r\n" +
                "    商品を税込みで扱う場合、インボイス（適格請求書）は発行できません。区分記載請求書が発行されます。" + "\r\n" +
				"    インボイス（適格請求書）を発行する場合は、あらかじめ「税別」方式に管理方法を切り替えて運用してください。" + "\r\n" +
				"" + "\r\n" +
                "　　インボイスでは、「税率1」の商品を、軽減税率対象品として、商品名に「(※)」を追記し、請求書に「※」が" + "\r\n" +
                "軽減税対象品であることを記載します。" + "\r\n" +
                "　　また、税率毎の請求金額と消費税額を記載、インボイス（適格請求書）として利用できるように項目の追加印刷を行います。" + "\r\n" +
                "" + "\r\n" +
                "　・軽減税・インボイス利用での注意点" + "\r\n" +
                "" + "\r\n" +
                "　　インボイスでは、対応書式の請求書等(適格請求書)において、記載された税額＝仕入から差し引くことの出来る税額（仕入税額控除）となります。" + "\r\n" +
                "　　（記載のない場合は、税額を差し引くことが出来ない(仕入税額控除できない)ルールです）" + "\r\n" +
                "　　これまでの商慣行であった「税込」「税別・税込混在」での取引や、得意先毎の独自の課税ルール、1円未満の端数処理の考え方では、場合によっては、" + "\r\n" +
                "　　インボイス方式に対応できなくなったり、得意先と齟齬が生じたりするケースも出てくることが想定されます。" + "\r\n" +
                "　　この場合、得意先や事業所に合わせた書式や、個別の計算方法には、本製品では対応いたしかねますので、事前の十分な調整を御願いいたします。" + "\r\n" +
                "" + "\r\n" +
                "　　また、仕入からの差し引き(仕入税額控除）は、得意先が個人・企業に関わらず、個人であっても事業者として青色申告をしているなど、" + "\r\n" +
                "　　インボイス（適格請求書）が必要とされる場合も当然にありますので、事前に十分な準備を行うよう御願いいたします。" + "\r\n" +
                "" + "\r\n" +
				"　　本製品の不具合、操作方法以外の税制に関するご相談は、弊社ではお請けできかねますので、税理士等にご相談ください。" + "\r\n" +
                "" + "\r\n" +
                "　　　　　　　　　　本製品開発元　〒100-0000 見本県見本市見本町１－２－３" + "\r\n" +
                "　　　　　　　　　　　　　　　　　株式会社サンプルソフト" + "\r\n" +
                "　　　　　　　　　　　　　　　　　TEL(000)000-0000 FAX(000)000-0001" + "\r\n" +
                "" + "\r\n" +
                "";

                Shown        += WndInformation2_Shown;
                FormClosing  += WndClosing;
                KeyDown      += FormKeyDown;
                KeyPress     += FormKeyPress;
                Cursor = Cursors.Default;

                // Lets the form's KeyDown and KeyPress handlers see keys before the focused
                // control does, so the function keys work while textBox2 has focus.
                KeyPreview = true;

                TextBox1.SelectionStart  = 0;
                TextBox1.SelectionLength = 0;

                ActiveControl = textBox2;
                // The handler is attached before the text is cleared, so replacing the designer
                // text fires TextChanged. That first call removes the Lime designer colour from
                // both option labels unless the value reads as 1 or 2.
                textBox2.TextChanged += TextBox2_TextChanged;
                textBox2.Text = "";

                // Starts checked, and this state is what F7 passes to InvoiceInformation.
                checkBox1.Checked = true;

            } catch (Exception ex) {

            }

        }

        /// <summary>
        /// Resets both option labels first, then highlights only the chosen one. For example, "1"
        /// gives label28 a pink fill and border, "2" gives label27 a lemon fill and border, and any
        /// other value leaves both plain.
        /// </summary>
        private void TextBox2_TextChanged(object? sender, EventArgs e) {

            label28.BackColor   = TransparencyKey;
            label28.BorderStyle = BorderStyle.None;

            label27.BackColor   = TransparencyKey;
            label27.BorderStyle = BorderStyle.None;

            switch ( v6!.intValue( textBox2.Text ) ) {
            case 1:
                label28.BackColor   = Color.Pink;
                label28.BorderStyle = BorderStyle.FixedSingle;
                break;
            case 2:
                label27.BackColor   = Color.LemonChiffon;
                label27.BorderStyle = BorderStyle.FixedSingle;
                break;
            }

        }

        /// <summary>
        /// Focuses the choice box once the window is visible, so the user's first keystroke goes
        /// into it.
        /// </summary>
        void WndInformation2_Shown(object? sender,EventArgs e) {

            textBox2.Focus();
        }

        void WndClosing(object? sender,FormClosingEventArgs e) {


        }

        /// <summary>
        /// Maps F1 to F12 onto functionMenu, which acts only on 1, 2, 7 and 9; the other numbers
        /// pass through its switch with no effect. Return, Escape, Space, Next and Down are matched
        /// but do nothing.
        /// </summary>
        void FormKeyDown(object? sender, KeyEventArgs e) {

            switch (e.KeyCode) {
            case Keys.Return:
                break;
            case Keys.Escape:
                break;
            case Keys.Space:
                break;
            case Keys.Next:
            case Keys.Down:
                break;
            case Keys.F12:
                functionMenu(12);
                break;
            case Keys.F1:
                functionMenu(1);
                break;
            case Keys.F2:
                functionMenu(2);
                break;
            case Keys.F3:
                functionMenu(3);
                break;
            case Keys.F4:
                functionMenu(4);
                break;
            case Keys.F5:
                functionMenu(5);
                break;
            case Keys.F6:
                functionMenu(6);
                break;
            case Keys.F7:
                functionMenu(7);
                break;
            case Keys.F8:
                functionMenu(8);
                break;
            case Keys.F9:
                // Ctrl+F9 centres the window through v6 instead of closing, so the modifier check
                // must come before the plain F9 path.
                if ((ModifierKeys & Keys.Control) == Keys.Control) {
                    v6!.windowSetCenter(this);
                } else {
                    functionMenu(9);
                }
                break;
            case Keys.F10:
                functionMenu(10);
                break;
            case Keys.F11:
                functionMenu(11);
                break;
            }

        }

        /// <summary>
        /// Marks Enter, Escape (0x1b) and Tab (0x09) as handled so that the focused control does
        /// not receive them as characters.
        /// </summary>
        void FormKeyPress(object? sender, KeyPressEventArgs e) {

            if (e.KeyChar == '\r') {
                e.Handled = true;
            }

            if (e.KeyChar == (char)0x1b) {
                e.Handled = true;
            }

            if (e.KeyChar == (char)0x09) {
                e.Handled = true;
            }
        }

        void Button7_Click(object? sender, EventArgs e) {
            functionMenu(7);
        }

        void Button9_Click(object? sender, EventArgs e) {
            functionMenu(9);
        }

        /// <summary>
        /// The shared action dispatcher for buttons and keys. Cases 1 and 2 return focus to the
        /// choice box, while cases 7 and 9 close the form with a dialog result.
        /// </summary>
        void functionMenu(int index) {

            switch ( index ) {
            case  1:
                // Prints only when the user confirms the print dialog. The dialog and the document
                // are disposed on both the OK and cancel paths.
                var pdMsg = new PrintDocument();
                pdMsg.PrintPage += prnContract;
                var dlgMsg = new PrintDialog();
                dlgMsg.Document = pdMsg;
                if (dlgMsg.ShowDialog() == DialogResult.OK) {
                    pdMsg.Print();
                    v6!.sxMsgBoxInfo("印刷しました", Text);
                }
                dlgMsg.Dispose();
                pdMsg.Dispose();
                textBox2.Focus();
                break;

            case  2:
                // The file name is built from the desktop path plus the application name, and
                // v6.kill removes any existing file first. A write failure shows a message instead
                // of propagating.
                var path = v6!.desktop() + @"\" + _000_qdeli.APPNAME(db) + "_軽減税・インボイス対応.txt";
                v6!.kill(path);
                try {
                    // The two replacements first turn CRLF into LF, then turn every LF into CRLF.
                    // Lone LFs are normalised too, for example "a\r\nb\nc" becomes "a\r\nb\r\nc".
                    File.WriteAllText(path, TextBox1.Text.Replace("\r\n","\n").Replace("\n","\r\n"));
                    v6!.sxMsgBoxInfo("デスクトップに保存しました", Text);
                } catch (Exception ex) {
                    v6!.sxMsgBoxInfo("保存に失敗しました", Text);
                }
                textBox2.Focus();
                break;

            case  7:

                // Validates before anything is stored. An empty value or "3" shows the error and
                // leaves the form open with focus back in the box.
                if (v6!.intValue(textBox2.Text) < 1 || v6!.intValue(textBox2.Text) > 2) {
                    v6!.sxMsgBoxCritical("インボイス区分(事業者区分)を 1 または 2 で指定してください", Text);
                    textBox2.Focus();
                    break;
                }

                // Stores the checkbox state, then passes true to InvoiceMode only when the choice
                // is 1, and hands its result to db.Sys.Add before the form closes with OK.
                db!.Tax.InvoiceInformation(checkBox1.Checked);
                db!.Sys.Add(db!.Tax.InvoiceMode( v6!.intValue(textBox2.Text) == 1 ));

                DialogResult = DialogResult.OK;
                Close();


                break;
            
            case  9:
                // Closes without storing the choice or the checkbox state.
                DialogResult = DialogResult.Cancel;
                Close();
                break;
                    
            }

        }

        /// <summary>
        /// Draws the whole notice on a single page, because HasMorePages is set to false; rows past
        /// the bottom margin are not carried to a next page.
        /// </summary>
        void prnContract(object? sender,PrintPageEventArgs e) {
            var g  = e.Graphics;
            g.PageUnit = GraphicsUnit.Pixel;
            var x   = e.MarginBounds.X;
            var y   = e.MarginBounds.Y;
            var w   = e.MarginBounds.Width;
            var h   = e.MarginBounds.Height;

            // The font name comes from _getini. An empty result falls back to _500_Prn.fontGothic,
            // and the font is disposed when the method returns.
            var  fontGothic = v6!._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (fontGothic.Length == 0) {
                fontGothic = _500_Prn.fontGothic;
            }

            using var font = new Font(fontGothic, 10.0f);
            _500_Prn.PRNBASICSETTING pb = pd.prnBasicSettingInitialize(e, g, font);

            float gyou = 0;
            e.HasMorePages = false;
            var s = "";
            // Walks the text one character at a time. LF ends a row and advances gyou even when
            // the row is empty, and CR is ignored. For example, "ab\r\n\r\ncd" prints "ab" at row
            // 0, leaves row 1 blank and prints "cd" at row 2.
            for (int i = 0; i < TextBox1.Text.Length; i++) {
                var t = TextBox1.Text.Substring(i,1);
                if (t.Equals("\n") == true) {
                    if (s.Length > 0) {
                        pd.prn2ge(1, gyou, s, g, font, Brushes.Black, pb);
                    }
                    gyou++;
                    s = "";
                } else if (t.Equals("\r") == true) {
                } else {
                    s += t;
                }
            }
            // Prints a final segment that has no trailing LF, which the loop itself would not
            // print.
            if (s.Length > 0) {
                pd.prn2ge(1, gyou, s, g, font, Brushes.Black, pb);
            }


        }



        /// <summary>
        /// Setting the text fires TextChanged, which applies the highlight, and then focus returns
        /// to the box.
        /// </summary>
        void label28_Click(object sender, EventArgs e) {
            textBox2.Text = "1";
            textBox2.Focus();
        }

        void label27_Click(object sender, EventArgs e) {
            textBox2.Text = "2";
            textBox2.Focus();
        }

        void button1_Click(object sender, EventArgs e) {
            functionMenu(1);
        }

        void button2_Click(object sender, EventArgs e) {
            functionMenu(2);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// textBox2 has MaxLength 1, so the user can type only one character, while the designer
        /// placeholder is replaced in the constructor. ControlBox is false, so the window has no
        /// close box and is left through F7 or F9.
        /// </summary>
        void InitializeComponent() {
            Label1 = new Label();
            Button7 = new Button();
            Button9 = new Button();
            TextBox1 = new TextBox();
            checkBox1 = new CheckBox();
            textBox2 = new TextBox();
            label28 = new Label();
            label27 = new Label();
            label2 = new Label();
            button1 = new Button();
            button2 = new Button();
            SuspendLayout();
            //
            // Label1
            //
            Label1.BackColor = Color.Olive;
            Label1.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Label1.ForeColor = Color.White;
            Label1.Location = new Point(-6, 0);
            Label1.Name = "Label1";
            Label1.Size = new Size(876, 35);
            Label1.TabIndex = 6;
            Label1.Text = "軽減税・インボイス対応のご案内";
            Label1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // Button7
            //
            Button7.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button7.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button7.Location = new Point(609, 416);
            Button7.Name = "Button7";
            Button7.Size = new Size(133, 29);
            Button7.TabIndex = 30;
            Button7.Text = "　 F7:設定する";
            Button7.TextAlign = ContentAlignment.MiddleLeft;
            Button7.UseVisualStyleBackColor = true;
            Button7.Click += Button7_Click;
            //
            // Button9
            //
            Button9.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            Button9.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            Button9.Location = new Point(742, 416);
            Button9.Name = "Button9";
            Button9.Size = new Size(111, 29);
            Button9.TabIndex = 29;
            Button9.Text = "　F9:閉じる";
            Button9.TextAlign = ContentAlignment.MiddleLeft;
            Button9.UseVisualStyleBackColor = true;
            Button9.Click += Button9_Click;
            //
            // TextBox1
            //
            TextBox1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            TextBox1.BorderStyle = BorderStyle.FixedSingle;
            TextBox1.Font = new Font("ＭＳ ゴシック", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            TextBox1.Location = new Point(-3, 33);
            TextBox1.Multiline = true;
            TextBox1.Name = "TextBox1";
            TextBox1.ScrollBars = ScrollBars.Both;
            TextBox1.Size = new Size(861, 290);
            TextBox1.TabIndex = 31;
            TextBox1.WordWrap = false;
            //
            // checkBox1
            //
            checkBox1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            checkBox1.AutoSize = true;
            checkBox1.Font = new Font("MS UI Gothic", 11.25F, FontStyle.Regular, GraphicsUnit.Point, 128);
            checkBox1.Location = new Point(300, 329);
            checkBox1.Name = "checkBox1";
            checkBox1.Size = new Size(185, 19);
            checkBox1.TabIndex = 326;
            checkBox1.Text = "この案内を次回表示しない";
            checkBox1.UseVisualStyleBackColor = true;
            //
            // textBox2
            //
            textBox2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            textBox2.BorderStyle = BorderStyle.FixedSingle;
            textBox2.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            textBox2.Location = new Point(346, 379);
            textBox2.MaxLength = 1;
            textBox2.Name = "textBox2";
            textBox2.Size = new Size(16, 23);
            textBox2.TabIndex = 706;
            textBox2.Text = "9999/99/99";
            //
            // label28
            //
            label28.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label28.BackColor = Color.Lime;
            label28.BorderStyle = BorderStyle.FixedSingle;
            label28.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            label28.Location = new Point(364, 379);
            label28.Name = "label28";
            label28.Size = new Size(302, 23);
            label28.TabIndex = 705;
            label28.Text = "1:インボイスを利用する(課税事業者)";
            label28.TextAlign = ContentAlignment.MiddleLeft;
            label28.Click += label28_Click;
            //
            // label27
            //
            label27.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label27.BackColor = Color.Lime;
            label27.BorderStyle = BorderStyle.FixedSingle;
            label27.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            label27.Location = new Point(668, 379);
            label27.Name = "label27";
            label27.Size = new Size(185, 23);
            label27.TabIndex = 707;
            label27.Text = "2:しない(免税事業者)";
            label27.TextAlign = ContentAlignment.MiddleLeft;
            label27.Click += label27_Click;
            //
            // label2
            //
            label2.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            label2.BackColor = Color.Transparent;
            label2.Font = new Font("ＭＳ ゴシック", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 128);
            label2.Location = new Point(297, 351);
            label2.Name = "label2";
            label2.Size = new Size(573, 23);
            label2.TabIndex = 708;
            label2.Text = "(ｲﾝﾎﾞｲｽ利用設定は F8:設定→F2:お店情報設定から いつでも設定変更できます)";
            label2.TextAlign = ContentAlignment.MiddleLeft;
            //
            // button1
            //
            button1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button1.Location = new Point(12, 416);
            button1.Name = "button1";
            button1.Size = new Size(150, 29);
            button1.TabIndex = 709;
            button1.Text = "　 F1:説明を印刷";
            button1.TextAlign = ContentAlignment.MiddleLeft;
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            //
            // button2
            //
            button2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, 128);
            button2.Location = new Point(164, 416);
            button2.Name = "button2";
            button2.Size = new Size(150, 29);
            button2.TabIndex = 710;
            button2.Text = "　 F2:説明を保存";
            button2.TextAlign = ContentAlignment.MiddleLeft;
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            //
            // wndInformation2
            //
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(865, 457);
            ControlBox = false;
            Controls.Add(button2);
            Controls.Add(button1);
            Controls.Add(label2);
            Controls.Add(textBox2);
            Controls.Add(label28);
            Controls.Add(label27);
            Controls.Add(checkBox1);
            Controls.Add(TextBox1);
            Controls.Add(Button7);
            Controls.Add(Button9);
            Controls.Add(Label1);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "wndInformation2";
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }

}

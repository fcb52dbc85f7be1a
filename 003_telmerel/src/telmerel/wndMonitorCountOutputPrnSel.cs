/*
 * Shows a small dialog that turns button clicks or function keys into a numeric output choice,
 * then closes itself. The caller passes a screen rectangle, title text, a label colour, a
 * printer-setup callback and a _db. Every button and key goes through functionMenu. Indices 1 to 8
 * and 10 store that number in result and close with OK, 99 closes with Cancel, and 9 runs the
 * callback while the dialog stays open. exitResult carries the outcome from functionMenu to
 * wndClosing, which copies it into DialogResult.
 */
using System;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using System.Drawing;

namespace telmerel {
    public class wndMonitorCountOutputPrnSel : Form {
        /// <summary>
        /// Kept from the constructor; this class reads it only to get v6, whose helpers style the
        /// buttons, set up tab handling and recentre the window.
        /// </summary>
        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// Parameterless callback, reached through functionMenu(9) from either button9 or Shift+F1.
        /// </summary>
        public delegate void prnSetting();
        prnSetting printerSetup;

        private System.ComponentModel.IContainer components = null;
        internal Label Label1;
        private Button button99;
        private Button button5;
        private Button button4;
        private Button button3;
        private Button button2;
        private Button button1;
        private Button button6;
        private Button button7;
        private Button button8;
        private Button button9;
        private Button button10;

        /// <summary>
        /// -1 means cancelled; otherwise it holds the index chosen through functionMenu, from 1 to
        /// 8 or 10.
        /// </summary>
        private int _result = -1;
        /// <summary>
        /// A value set here before closing survives only an OK close, because wndClosing resets it
        /// to -1 whenever exitResult is still Cancel.
        /// </summary>
        public int result {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// Starts as Cancel, so closing by the title-bar button or Alt+F4 counts as a cancel, since
        /// neither goes through functionMenu.
        /// </summary>
        private DialogResult exitResult = DialogResult.Cancel;

        /// <summary>
        /// _printerSetup is called for printer setup and must not be null. Its return leaves the dialog open.
        /// </summary>
        public wndMonitorCountOutputPrnSel(int _left, int _top, int _width, int _height, string txt, Color _col, prnSetting _printerSetup, _020_db _db) {
            // A null _db throws from the next line, which sits outside the try.
            InitializeComponent();
            this.db = _db;
            this.v6 = _db.v6;

            try {
                this.Cursor = Cursors.WaitCursor;
                this.StartPosition = FormStartPosition.Manual;
                // Places the dialog 20 pixels above the lower edge of the given rectangle and 10
                // pixels in from its left. With _top 100, _height 600 and a form 320 high, Top =
                // 100 + 600 - 320 - 20 = 360.
                this.Top = _top + _height - this.Height - 20;
                this.Left = _left + 10;
                this.Text = txt + "順路設定-出力";
                this.Label1.Text = txt;
                this.Label1.BackColor = _col;

                this.printerSetup = _printerSetup;

                v6.windowButtonInitialize(this);//ウィンドウ内のボタンの背景色を変更する
                v6.windowSetTabs(this);//ウィンドウ内のKeyPriviewを変更してTabで入力窓を移動出来る様にする

                this.KeyDown += FormKeyDown;
                this.KeyPress += FormKeyPress;
                this.FormClosing += wndClosing;

                // Set after the v6 helpers run, so the form gets key events before the focused
                // button; FormKeyDown and FormKeyPress rely on this.
                this.KeyPreview = true;
                this.Cursor = Cursors.Default;
            } catch (Exception) {

            }
        }

        /// <summary>
        /// Runs on every close path. A caller therefore sees -1 with Cancel, and sees a menu index
        /// only with OK.
        /// </summary>
        void wndClosing(object sender, FormClosingEventArgs e) {
            this.DialogResult = exitResult;
            if (exitResult == DialogResult.Cancel) {
                this._result = -1;
            }
        }

        void button1_Click(object sender, EventArgs e) {
            functionMenu(1);
        }

        void button2_Click(object sender, EventArgs e) {
            functionMenu(2);
        }

        void button3_Click(object sender, EventArgs e) {
            functionMenu(3);
        }

        void button4_Click(object sender, EventArgs e) {
            functionMenu(4);
        }

        void button5_Click(object sender, EventArgs e) {
            functionMenu(5);
        }

        void button99_Click(object sender, EventArgs e) {
            functionMenu(99);
        }

        /// <summary>
        /// Single dispatch point for buttons and keys; an index with no case here does nothing.
        /// </summary>
        void functionMenu(int index) {
            switch (index) {
                case 1:
                    this._result = 1;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 2:
                    this._result = 2;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 3:
                    this._result = 3;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 4:
                    this._result = 4;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 5:
                    this._result = 5;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 6:
                    this._result = 6;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 7:
                    this._result = 7;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 8:
                    this._result = 8;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 9:
                    // Leaves result and exitResult unchanged, so the dialog stays open with its
                    // earlier state after the callback returns.
                    this.printerSetup();
                    break;
                case 10:
                    this._result = 10;
                    this.exitResult = DialogResult.OK;
                    this.Close();
                    break;
                case 99:
                    this._result = -1;
                    this.exitResult = DialogResult.Cancel;
                    this.Close();
                    break;
            }
        }

        /// <summary>
        /// ModifierKeys reads the keyboard's current modifier state. Shift turns F1 into index 9
        /// and F2 into index 10, and F10 reaches 10 directly. F3 to F8 pass their own number
        /// whether or not Shift is held.
        /// </summary>
        private void FormKeyDown(object sender, KeyEventArgs e) {
            switch (e.KeyCode) {
                case Keys.F1:
                    if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
                        functionMenu(9);
                        break;
                    }
                    functionMenu(1);
                    break;
                case Keys.F2:
                    if ((ModifierKeys & Keys.Shift) == Keys.Shift) {
                        functionMenu(10);
                        break;
                    }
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
                    // Ctrl+F9 only recentres the window; F9 closes, as its button does.
                    if ((ModifierKeys & Keys.Control) == Keys.Control) {
                        v6.windowSetCenter(this);//ウィンドウを親画面の中央に表示する
                        break;
                    }
                    functionMenu(99);
                    break;
                case Keys.F10:
                    functionMenu(10);
                    break;
                case Keys.F11:
                    // functionMenu has no case for 11 or 12, so F11 and F12 have no effect.
                    functionMenu(11);
                    break;
                case Keys.F12:
                    functionMenu(12);
                    break;
                case Keys.Escape:
                    functionMenu(99);
                    break;
                case Keys.Down:
                    break;
                case Keys.Return:
                    break;
                case Keys.Next:
                    break;
            }
        }

        /// <summary>
        /// Keys.Enter, Keys.Escape and Keys.Tab share the character codes 13, 27 and 9, so these
        /// casts match those characters. Marking them handled keeps them from reaching the focused
        /// control as key presses.
        /// </summary>
        private void FormKeyPress(object sender, KeyPressEventArgs e) {
            if (e.KeyChar == (char)Keys.Enter) {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Escape) {
                e.Handled = true;
            }
            if (e.KeyChar == (char)Keys.Tab) {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Index 9 runs printer setup without closing; each button handler here forwards its own
        /// number.
        /// </summary>
        void button9_Click(object sender, EventArgs e) {
            functionMenu(9);
        }

        void button6_Click(object sender, EventArgs e) {
            functionMenu(6);
        }

        void button7_Click(object sender, EventArgs e) {
            functionMenu(7);
        }

        void button8_Click(object sender, EventArgs e) {
            functionMenu(8);
        }

        void button10_Click(object sender, EventArgs e) {
            functionMenu(10);
        }

        /// <summary>
        /// Disposes the designer container only on an explicit Dispose, not during finalization.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a docked title label, two columns of buttons 214 and 286 pixels wide, and
        /// button99 at the lower right. The constructor replaces Label1's text and colour set here.
        /// </summary>
        private void InitializeComponent() {
            this.Label1 = new Label();
            this.button99 = new Button();
            this.button5 = new Button();
            this.button4 = new Button();
            this.button3 = new Button();
            this.button2 = new Button();
            this.button1 = new Button();
            this.button6 = new Button();
            this.button7 = new Button();
            this.button8 = new Button();
            this.button9 = new Button();
            this.button10 = new Button();
            this.SuspendLayout();
            //
            // Label1
            //
            this.Label1.BackColor = Color.Red;
            this.Label1.Dock = DockStyle.Top;
            this.Label1.Font = new Font("ＭＳ ゴシック", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.Label1.ForeColor = Color.White;
            this.Label1.Location = new Point(0, 0);
            this.Label1.Name = "Label1";
            this.Label1.Size = new Size(521, 31);
            this.Label1.TabIndex = 17;
            this.Label1.Text = "銀行リスト";
            this.Label1.TextAlign = ContentAlignment.MiddleCenter;
            //
            // button99
            //
            this.button99.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button99.Location = new Point(405, 241);
            this.button99.Name = "button99";
            this.button99.Size = new Size(104, 31);
            this.button99.TabIndex = 16;
            this.button99.Text = "  F9:閉じる";
            this.button99.TextAlign = ContentAlignment.MiddleLeft;
            this.button99.UseVisualStyleBackColor = true;
            this.button99.Click += new EventHandler(this.button99_Click);
            //
            // button5
            //
            this.button5.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button5.Location = new Point(223, 35);
            this.button5.Name = "button5";
            this.button5.Size = new Size(286, 31);
            this.button5.TabIndex = 15;
            this.button5.Text = "  F5:誕生日リストを印刷";
            this.button5.TextAlign = ContentAlignment.MiddleLeft;
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new EventHandler(this.button5_Click);
            //
            // button4
            //
            this.button4.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button4.Location = new Point(3, 135);
            this.button4.Name = "button4";
            this.button4.Size = new Size(214, 31);
            this.button4.TabIndex = 14;
            this.button4.Text = "  F4:集計表をEXCEL出力";
            this.button4.TextAlign = ContentAlignment.MiddleLeft;
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new EventHandler(this.button4_Click);
            //
            // button3
            //
            this.button3.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button3.Location = new Point(3, 103);
            this.button3.Name = "button3";
            this.button3.Size = new Size(214, 31);
            this.button3.TabIndex = 13;
            this.button3.Text = "  F3:集計表をCSV出力";
            this.button3.TextAlign = ContentAlignment.MiddleLeft;
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new EventHandler(this.button3_Click);
            //
            // button2
            //
            this.button2.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button2.Location = new Point(3, 66);
            this.button2.Name = "button2";
            this.button2.Size = new Size(214, 31);
            this.button2.TabIndex = 12;
            this.button2.Text = "  F2:集計表をプレビュー";
            this.button2.TextAlign = ContentAlignment.MiddleLeft;
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new EventHandler(this.button2_Click);
            //
            // button1
            //
            this.button1.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button1.Location = new Point(3, 34);
            this.button1.Name = "button1";
            this.button1.Size = new Size(214, 31);
            this.button1.TabIndex = 11;
            this.button1.Text = "  F1:集計表を印刷";
            this.button1.TextAlign = ContentAlignment.MiddleLeft;
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            //
            // button6
            //
            this.button6.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button6.Location = new Point(223, 66);
            this.button6.Name = "button6";
            this.button6.Size = new Size(286, 31);
            this.button6.TabIndex = 18;
            this.button6.Text = "  F6:誕生日リストをプレビュー";
            this.button6.TextAlign = ContentAlignment.MiddleLeft;
            this.button6.UseVisualStyleBackColor = true;
            this.button6.Click += new EventHandler(this.button6_Click);
            //
            // button7
            //
            this.button7.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button7.Location = new Point(223, 103);
            this.button7.Name = "button7";
            this.button7.Size = new Size(286, 31);
            this.button7.TabIndex = 19;
            this.button7.Text = "  F7:誕生日リストをCSV出力";
            this.button7.TextAlign = ContentAlignment.MiddleLeft;
            this.button7.UseVisualStyleBackColor = true;
            this.button7.Click += new EventHandler(this.button7_Click);
            //
            // button8
            //
            this.button8.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button8.Location = new Point(223, 135);
            this.button8.Name = "button8";
            this.button8.Size = new Size(286, 31);
            this.button8.TabIndex = 20;
            this.button8.Text = "  F8:誕生日リストをEXCEL出力";
            this.button8.TextAlign = ContentAlignment.MiddleLeft;
            this.button8.UseVisualStyleBackColor = true;
            this.button8.Click += new EventHandler(this.button8_Click);
            //
            // button9
            //
            this.button9.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button9.Location = new Point(3, 182);
            this.button9.Name = "button9";
            this.button9.Size = new Size(214, 31);
            this.button9.TabIndex = 21;
            this.button9.Text = "  S+F1:プリンタ設定";
            this.button9.TextAlign = ContentAlignment.MiddleLeft;
            this.button9.UseVisualStyleBackColor = true;
            this.button9.Click += new EventHandler(this.button9_Click);
            //
            // button10
            //
            this.button10.Font = new Font("MS UI Gothic", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            this.button10.Location = new Point(223, 182);
            this.button10.Name = "button10";
            this.button10.Size = new Size(286, 31);
            this.button10.TabIndex = 22;
            this.button10.Text = "  S+F5:誕生日リストを得意先リストへ";
            this.button10.TextAlign = ContentAlignment.MiddleLeft;
            this.button10.UseVisualStyleBackColor = true;
            this.button10.Click += new EventHandler(this.button10_Click);
            //
            // wndMonitorCountOutputPrnSel
            //
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(521, 284);
            this.Controls.Add(this.button10);
            this.Controls.Add(this.button9);
            this.Controls.Add(this.button8);
            this.Controls.Add(this.button7);
            this.Controls.Add(this.button6);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.button99);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.button4);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wndMonitorCountOutputPrnSel";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "wndOutputPrnSel";
            this.ResumeLayout(false);
        }
    }
}

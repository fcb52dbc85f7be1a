/*
 * Shows a password prompt that closes with DialogResult.OK only when the typed text matches the
 * password passed in, falling back to DEFAULTPASSWORD when that is empty, and with Cancel on F9 or
 * the cancel button. The constructor wires focus, key and text handlers onto the numbered text
 * boxes, which textBox(index) finds by name; here the range covers only textBox1. The field st
 * tracks the box that last got focus. With KeyPreview on, the form-level key handlers act on that
 * box: Escape restores the text it held on entry, F2, Home and End change the selection, and Enter
 * or F7 run the check through functionMenu(7). A wrong password shows a message through the v6
 * helper and keeps the dialog open with the entry selected.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// Callers read DialogResult after it closes: OK means the password matched, Cancel means the
    /// user gave up.
    /// </summary>
    public class wndDeleteChk : System.Windows.Forms.Form
    {
        /// <summary>
        /// Used as the initial value of passwd and again in functionMenu(7) whenever the stored
        /// password is empty.
        /// </summary>
        public const string DEFAULTPASSWORD = "99999";

        #region "使用するイメージ"
        private Image Ba;
        private Image Bb;
        private Image Bc;
        private Image Info1;
        private Image Info2;
        private Image Info3;
        private Image Info4;
        #endregion

        /// <summary>
        /// Direction codes for FormKeycursorMove: forward for Tab, backward for Shift+Tab.
        /// </summary>
        const int cursorEnter = 0;
        const int cursorShiftEnter = 1;

        _900_VB6Modules v6 = new _900_VB6Modules();
        /// <summary>
        /// Range of box numbers that the loops and cursor moves walk, textBox(txtStart) through
        /// textBox(txtEnd); with both at 1 only textBox1 takes part, and txtInit is the box focused
        /// when the form is shown.
        /// </summary>
        int txtStart = 1;
        int txtEnd = 1;
        int txtInit = 1;
        /// <summary>
        /// Number of the box that has or last had focus, set in textBox_gotFocus and
        /// FormKeycursorMove and used by every key action.
        /// </summary>
        int st = 1;
        /// <summary>
        /// Indexed by box number, so slot 0 stays unused; the constructor loop fills one slot per
        /// box.
        /// </summary>
        Color[] txtBkColor = new Color[1000];
        /// <summary>
        /// Text of the focused box captured on entry; Escape restores it.
        /// </summary>
        string txtBkStr = "";

        string passwd = DEFAULTPASSWORD;


        public wndDeleteChk(string _passwd, string _wndName, Image _Ba, Image _Bb, Image _Bc, Image _Info1, Image _Info2, Image _Info3, Image _Info4)
        {
            InitializeComponent();

            try
            {
                this.Cursor = Cursors.WaitCursor;

                #region "タイトルバーイメージを登録"
                Ba = _Ba;
                Bb = _Bb;
                Bc = _Bc;
                #endregion

                #region "注意／メッセージボタンのイメージを登録"
                Info1 = _Info1;
                Info2 = _Info2;
                Info3 = _Info3;
                Info4 = _Info4;
                #endregion

                passwd = _passwd;
                this.Icon = null;
                this.Text = _wndName;

                #region "タイトルバーボタン初期設定"
                v6.windowButtonInitialize(this,
                                          Ba, Bb, Bc);
                #endregion

                v6.windowSetTabs(this);

                // Each box from txtStart to txtEnd gets the same four handlers, starts empty and
                // has its back colour recorded.
                for (int ii = txtStart; ii <= txtEnd; ii++)
                {
                    textBox(ii).Enter += textBox_gotFocus;
                    textBox(ii).Leave += textBox_lostFocus;
                    textBox(ii).TextChanged += textBox_textChanged;
                    textBox(ii).PreviewKeyDown += textBox_previewKeyDown;
                    textBox(ii).Text = "";
                    txtBkColor[ii] = textBox(ii).BackColor;
                }

                //Load Functions
                this.Shown += FormShown;

                //Key Event Functions
                this.KeyDown += FormKeyDown;
                this.KeyPress += FormKeyPress;


                // Lets FormKeyDown and FormKeyPress see keys before the focused control, so the
                // function keys work from any control.
                this.KeyPreview = true;


                this.Cursor = Cursors.Default;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Runs once the window is displayed, when the box can accept focus; the text is cleared
        /// again so the prompt always opens empty.
        /// </summary>
        private void FormShown(System.Object sender, System.EventArgs e)
        {
            textBox(txtInit).Focus();
            textBox(1).Text = "";
        }

        /// <summary>
        /// Finds a child control by the name "textBox" plus the number, e.g. index 1 finds
        /// textBox1; a name that is not found gives null.
        /// </summary>
        TextBox textBox(int index)
        {
            return (TextBox)this.Controls["textBox" + index.ToString()];
        }
        /// <summary>
        /// Makes this box current, saves its text for Escape and selects it all so typing replaces
        /// the entry; TabStop stays on only while focused, because textBox_lostFocus clears it.
        /// </summary>
        private void textBox_gotFocus(System.Object sender, System.EventArgs e)
        {
            int ii = textBox_getIndex(sender);
            st = ii;
            txtBkStr = textBox(ii).Text;

            textBox(ii).TabIndex = 0;
            textBox(ii).TabStop = true;
            textBox(ii).SelectAll();
        }
        private void textBox_lostFocus(System.Object sender, System.EventArgs e)
        {
            int ii = textBox_getIndex(sender);
            textBox(ii).TabStop = false;
        }
        /// <summary>
        /// Tab is taken as an input key so the default focus change does not run; FormKeycursorMove
        /// picks the next eligible box and focus moves there, then TabStop is cleared on the box
        /// the key came from.
        /// </summary>
        private void textBox_previewKeyDown(System.Object sender, System.Windows.Forms.PreviewKeyDownEventArgs e)
        {
            int ii = textBox_getIndex(sender);

            try
            {
                if (e.KeyCode == Keys.Tab)
                {
                    e.IsInputKey = true;

                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        FormKeycursorMove(cursorShiftEnter);
                    }
                    else
                    {
                        FormKeycursorMove(cursorEnter);
                    }

                    textBox(st).Focus();
                }
            }
            catch (Exception)
            {

            }

            textBox(ii).TabStop = false;
        }
        /// <summary>
        /// Drops the 7-character prefix "textBox" and converts the rest through v6.getNumStr2 and
        /// v6.intValue, e.g. textBox1 gives 1; any exception leaves 0.
        /// </summary>
        private int textBox_getIndex(System.Object sender)
        {
            int ret = 0;
            try
            {
                System.Windows.Forms.TextBox t = (System.Windows.Forms.TextBox)sender;
                ret = v6.intValue(v6.getNumStr2(t.Name.Substring(7, t.Name.Length - 7)));
            }
            catch (Exception)
            {

            }

            return ret;
        }
        private void textBox_textChanged(System.Object sender, System.EventArgs e)
        {
            int ii = textBox_getIndex(sender);
        }

        private void FormKeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
        {
            Keys KeyCode = e.KeyCode;
            switch (KeyCode)
            {

                case Keys.Escape:

                    // Escape first undoes edits: if the text differs from its value on entry, it
                    // is restored and nothing else happens.
                    if (txtBkStr.Equals(textBox(st).Text) == false)
                    {
                        textBox(st).Text = txtBkStr;

                        return;
                    }

                    break;
                // Enter and F7 both run the password check.
                case Keys.Return:

                    functionMenu(7);
                    return;

                case Keys.F2:

                    // F2 toggles: a fully selected text is collapsed to a caret at the start,
                    // otherwise the whole text is selected.
                    if ((textBox(st).SelectionStart == 0) & (textBox(st).SelectionLength == textBox(st).Text.Length))
                    {
                        textBox(st).SelectionLength = 0;
                        return;
                    }

                    textBox(st).SelectAll();
                    return;

                case Keys.F4: //参照ボタン
                    refarenceInput(st);
                    textBox(st).Focus();
                    return;


                case Keys.F7:

                    functionMenu(7);
                    return;

                // With Ctrl held, F9 recentres the window instead of cancelling.
                case Keys.F9:
                    //Ctrl + F9 でフォーム表示位置リセット

                    if ((ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        v6.windowSetCenter(this);
                        return;
                    }

                    functionMenu(9);
                    return;

                case Keys.Home:

                    textBox(st).SelectionStart = 0;
                    textBox(st).SelectionLength = 0;

                    return;

                case Keys.End:

                    // Shift+End takes the same path as F4.
                    if ((e.KeyData & Keys.Shift) == Keys.Shift)
                    {
                        refarenceInput(st);
                        textBox(st).Focus();
                        return;
                    }

                    textBox(st).SelectionStart = textBox(st).Text.Length;
                    textBox(st).SelectionLength = 0;

                    return;
            }
        }
        /// <summary>
        /// Marks Enter (13), Escape (27) and Tab (9) as handled, so the text box does not take them
        /// as typed characters after FormKeyDown has acted.
        /// </summary>
        private void FormKeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)13) e.Handled = true;
            if (e.KeyChar == (char)27) e.Handled = true;
            if (e.KeyChar == (char)9) e.Handled = true;
        }

        /// <summary>
        /// Steps from st in the given direction, skipping boxes that are hidden, read-only or
        /// disabled, and clamps at the range ends; with txtStart and txtEnd both 1, forward from 1
        /// tries 2, passes txtEnd and stays on 1.
        /// </summary>
        private void FormKeycursorMove(int action)
        {
            int next;

            next = st;

            switch (action)
            {

                case cursorEnter:

                    //順方向
                    do
                    {
                        next = next + 1;
                        if (next > txtEnd)
                        {
                            next = txtEnd;
                            break;
                        }
                    } while ((textBox(next).Visible == false) | (textBox(next).ReadOnly == true) | (textBox(next).Enabled == false));
                    break;

                case cursorShiftEnter:

                    //逆方向
                    do
                    {
                        next = next - 1;
                        if (next < txtStart)
                        {
                            next = txtStart;
                            break;
                        }
                    } while ((textBox(next).Visible == false) | (textBox(next).ReadOnly == true) | (textBox(next).Enabled == false));
                    break;
            }

            st = next;

        }

        private void refarenceInput(int index)
        {
            switch (index)
            {
                case 1:
                    break;
            }
        }

        /// <summary>
        /// Runs a numbered action: 7 checks the password and 9 cancels, while every other number
        /// returns with no effect.
        /// </summary>
        private void functionMenu(int index)
        {
            switch (index)
            {
                case 1: // 処理
                    return;

                case 2:
                    return;

                case 3:
                    return;


                case 4:
                    return;

                case 5:
                    return;

                case 6:
                    return;

                case 7: // OK
                    string passChk=passwd;
                    // An empty stored password is replaced by DEFAULTPASSWORD, so the entry is
                    // never compared against empty text.
                    if (passChk.Length==0) passChk = DEFAULTPASSWORD;

                    // string.Equals is an ordinal, case-sensitive comparison of the whole entry.
                    if (passChk.Equals(textBox(1).Text))
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;

                        Close();
                    }
                    else
                    {

                        // On a mismatch the message uses the same images and caption, and the
                        // entry is reselected so the user can retype it.
                        v6.sxMsgBox("重要操作のパスワードが違います", 8, this.Text,
                            Ba, Bb, Bc, Info1, Info2, Info3, Info4);
                        textBox(st).SelectAll();

                    }
                    return;

                case 8:
                    return;

                case 9:

                    // Cancel breaks out of the switch to reach the Close() below it.
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;

                default:

                    return;
            }

            Close();
        }

        /// <summary>
        /// The buttons map to the same actions as F7 and F9, matching their captions.
        /// </summary>
        private void button1_Click(System.Object sender, System.EventArgs e)
        {
            functionMenu(7);
        }

        private void button2_Click(System.Object sender, System.EventArgs e)
        {
            functionMenu(9);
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

        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.Label Label3;
        internal System.Windows.Forms.TextBox textBox1;
        internal System.Windows.Forms.Button button1;
        internal System.Windows.Forms.Button button2;
        private void InitializeComponent()
        {
            Label1 = new System.Windows.Forms.Label();
            Label3 = new System.Windows.Forms.Label();
            textBox1 = new System.Windows.Forms.TextBox();
            button1 = new System.Windows.Forms.Button();
            button2 = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // Label1
            // 
            Label1.BackColor = System.Drawing.Color.Red;
            Label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label1.ForeColor = System.Drawing.Color.White;
            Label1.Location = new System.Drawing.Point(0, 0);
            Label1.Margin = new System.Windows.Forms.Padding(0);
            Label1.Name = "Label1";
            Label1.Size = new System.Drawing.Size(457, 24);
            Label1.TabIndex = 6;
            Label1.Text = "このデータを削除するにはパスワードが必要です。";
            Label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label3
            // 
            Label3.AutoSize = true;
            Label3.BackColor = System.Drawing.Color.Transparent;
            Label3.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            Label3.ForeColor = System.Drawing.Color.Red;
            Label3.Location = new System.Drawing.Point(38, 42);
            Label3.Margin = new System.Windows.Forms.Padding(0);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(409, 16);
            Label3.TabIndex = 11;
            Label3.Text = "削除用パスワードを入力し[OK」を押してください。";
            // 
            // textBox1
            // 
            textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            textBox1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            textBox1.Location = new System.Drawing.Point(157, 81);
            textBox1.Margin = new System.Windows.Forms.Padding(0);
            textBox1.Name = "textBox1";
            textBox1.PasswordChar = '*';
            textBox1.Size = new System.Drawing.Size(131, 23);
            textBox1.TabIndex = 10;
            // 
            // button1
            // 
            button1.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            button1.Location = new System.Drawing.Point(249, 148);
            button1.Margin = new System.Windows.Forms.Padding(0);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(94, 28);
            button1.TabIndex = 9;
            button1.Text = "　 F7:ＯＫ";
            button1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button1.UseVisualStyleBackColor = true;
            button1.Click += new System.EventHandler(button1_Click);
            // 
            // button2
            // 
            button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            button2.Location = new System.Drawing.Point(343, 147);
            button2.Margin = new System.Windows.Forms.Padding(0);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(91, 29);
            button2.TabIndex = 8;
            button2.Text = "　F9:中止";
            button2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            button2.UseVisualStyleBackColor = true;
            button2.Click += new System.EventHandler(button2_Click);
            // 
            // wndDeleteChk
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            BackColor = System.Drawing.Color.LavenderBlush;
            ClientSize = new System.Drawing.Size(456, 185);
            ControlBox = false;
            Controls.Add(Label3);
            Controls.Add(textBox1);
            Controls.Add(button1);
            Controls.Add(button2);
            Controls.Add(Label1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Margin = new System.Windows.Forms.Padding(0);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "wndDeleteChk";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "wndDeleteChk";
            ResumeLayout(false);
            PerformLayout();

        }
    }
}

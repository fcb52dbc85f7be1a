/*
 * Shows a small translucent, always-on-top maroon box with two message lines and an OK button that
 * closes it. The window opens at a caller-given screen point and widens to fit the longer of its
 * two auto-sized labels. The OK button is drawn by hand as a rounded rectangle. Its mouse handlers
 * swap its fore and back colours, and the paint handler reads those colours, so each mouse state
 * shows in the drawn button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace _900VB6LIKEMODULES
{
    //---   エラーウィンドウクラス   ---//
    public class _940_WebPostAsyncErrorWnd : Form
    {
        /// <summary>
        /// First message line. It is AutoSize, so its width follows its text.
        /// </summary>
        internal Label label7;
        private System.ComponentModel.IContainer components;
        private Button button1;
        internal Label label1;
        //---   エラーウィンドウイニシャライザ   ---//
        public _940_WebPostAsyncErrorWnd(String errormessage1, String errormessage2, Point _location) {
            //
            InitializeComponent();
            // The wait cursor covers only the setup and is reset to Default at the end.
            this.Cursor = Cursors.WaitCursor;
            ShowInTaskbar = false;
            // Manual placement makes the form honour Location instead of letting Windows choose a
            // position.
            StartPosition = FormStartPosition.Manual;
            Location = _location;

            // The handlers are attached before the texts are set, so the labels' auto-resize on
            // the new text already widens the form.
            label7.SizeChanged += Label7_SizeChanged;
            label1.SizeChanged += Label1_SizeChanged;
            label7.Text = errormessage1;
            label1.Text = errormessage2;
            this.Shown += FormShown;
            this.ResizeEnd += FormResized;
            buttoninit(button1);
            button1.Click += Button1_Click;
            this.Cursor = Cursors.Default;

        }

        private void Label1_SizeChanged(object sender, EventArgs e)
        {
            labelSizeChanged();
        }

        private void Label7_SizeChanged(object sender, EventArgs e)
        {
            labelSizeChanged();
        }

        private void labelSizeChanged()
        {
            // Width is the wider label plus 26 px of margin: labels 264 and 300 px wide give 326.
            // A result under the 290 MinimumSize, such as 126 for two 100 px labels, is raised to
            // 290 by the form.
            int w = label7.Width;
    		if (w < label1.Width) {
                w = label1.Width;
    		}
	    	Width = w + 26;
        }
        //---   エラーウィンドウが開いているとき   ---//
        private void FormShown(Object sender, EventArgs e) {
            // Paints the window at once, then leaves no control focused when it appears.
            Refresh();
            Application.DoEvents();
            ActiveControl = null;
        }
        private void FormResized(object sender, EventArgs e)
        {
        }
        private void Button1_Click(object sender, EventArgs e)
        {
            Close();
        }

        //---   ボタン初期化   ---//
        public void buttoninit(Button btn) {
            //
            btn.ForeColor = Color.White;
            // Maroon with white text is the resting look; the leave and mouse-up handlers return
            // to it.
            btn.BackColor = Color.Maroon;
            // The Paint handler draws over the standard button face.
            btn.Paint += new PaintEventHandler(buttonpaint);
            btn.MouseDown += new MouseEventHandler(buttonmousedown);
            btn.MouseLeave += new EventHandler(buttonmouseleave);
            btn.MouseMove += new MouseEventHandler(buttonmousemove);
            btn.MouseUp += new MouseEventHandler(buttonmouseup);
            btn.MouseClick += new MouseEventHandler(buttonmouseclick);
            btn.SizeChanged += new EventHandler(buttonsizechanged);
            buttonregion(btn);
        }
        private void buttonsizechanged(object sender, EventArgs e) {
            //
            Button btn = (Button)sender;
            buttonregion(btn);
        }
        //---   ボタン領域調整   ---//
        private void buttonregion(Button btn) {
        }
        //---   マウスダウンイベント   ---//
        private void buttonmousedown(object sender, MouseEventArgs e)
        {
            //
            Button btn = (Button)sender;
            // Pressing inverts the colours.
            btn.ForeColor = Color.Maroon;
            btn.BackColor = Color.White;
        }
        //---   マウスリーブイベント   ---//
        private void buttonmouseleave(object sender, EventArgs e)
        {
            //
            Button btn = (Button)sender;
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Maroon;
        }
        //---   マウスムーブイベント   ---//
        private void buttonmousemove(object sender, MouseEventArgs e)
        {
            //
            Button btn = (Button)sender;
            // Red while the pointer moves over the button.
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Red;
        }
        //---   マウスアップイベント   ---//
        private void buttonmouseup(object sender, MouseEventArgs e)
        {
            //
            Button btn = (Button)sender;
            btn.ForeColor = Color.White;
            btn.BackColor = Color.Maroon;
        }
        //---   マウスクリックイベント   ---//
        private void buttonmouseclick(object sender, MouseEventArgs e)
        {
            //
            Button btn = (Button)sender;
            // After a click the inverted colours stay until the pointer moves or leaves.
            btn.ForeColor = Color.Maroon;
            btn.BackColor = Color.White;
        }
        //---   ペイントイベント --//
        private void buttonpaint(object sender, PaintEventArgs e) {
            //
            try {
                Button btn = (Button)sender;
                Graphics g = e.Graphics;
                using(SolidBrush backBrush = new SolidBrush(Color.Maroon)) {
                    //---   背景   ---//
                    g.FillRectangle(backBrush, new Rectangle(0, 0, btn.Width, btn.Height));
                    int db = 1;
                    int dw = 1;
                    // db and dw inset the outline 1 px and rw is the corner arc diameter. For the
                    // 75x23 button the top edge runs from x=13 to x=62.
                    int rw = 12;
                    using (GraphicsPath path = new GraphicsPath())
                    {
                        path.StartFigure();
                        path.AddArc(new Rectangle(db, db, rw, rw), 180, 90);
                        path.AddLine(db + rw, db, btn.Width - db - rw, db);
                        path.AddArc(new Rectangle(btn.Width - db - rw, db, rw, rw), -90, 90);
                        path.AddLine(btn.Width - db, dw + rw, btn.Width - db, btn.Height - rw - dw - 1);
                        path.AddArc(new Rectangle(btn.Width - rw - db, btn.Height - rw - dw, rw, rw), 0, 90);
                        path.AddLine(btn.Width - rw - dw, btn.Height - dw, rw + db, btn.Height - dw);
                        path.AddArc(new Rectangle(db, btn.Height - rw - dw, rw, rw), 90, 90);
                        path.CloseFigure();
                        // Filled with btn.BackColor, so the colour set by the mouse handlers is
                        // what appears.
                        using(SolidBrush fillbrush = new SolidBrush(btn.BackColor)) {
                            g.FillPath(fillbrush, path);
                            fillbrush.Dispose();
                        }
                        g.DrawPath(Pens.White, path);
                    }
                    //---   タイトル   ---//
                    using (StringFormat drawFormat = new StringFormat())
                    {
                        // Horizontal placement follows the column of TextAlign, while the text is
                        // always centred vertically whatever the row.
                        if (btn.TextAlign == ContentAlignment.BottomCenter ||  btn.TextAlign == ContentAlignment.MiddleCenter || btn.TextAlign == ContentAlignment.TopCenter ) {
                            drawFormat.Alignment = StringAlignment.Center;
                            drawFormat.LineAlignment = StringAlignment.Center;
                        } else if (btn.TextAlign == ContentAlignment.BottomRight ||  btn.TextAlign == ContentAlignment.MiddleRight || btn.TextAlign == ContentAlignment.TopRight ) {
                            drawFormat.Alignment = StringAlignment.Far;
                            drawFormat.LineAlignment = StringAlignment.Center;
                        } else {
                            drawFormat.Alignment = StringAlignment.Near;
                            drawFormat.LineAlignment = StringAlignment.Center;
                        }
                        // An "&" in Text underlines the next character instead of being printed.
                        drawFormat.HotkeyPrefix = System.Drawing.Text.HotkeyPrefix.Show;
                        using (SolidBrush drawBrush = new SolidBrush(btn.ForeColor))
                        {
                            g.DrawString(btn.Text, btn.Font, drawBrush, btn.ClientRectangle, drawFormat);
                            drawBrush.Dispose();
                        }
                    }
                    backBrush.Dispose();
                }
            } catch(Exception) { }
        }

        //---   破棄   ---//
        protected override void Dispose(bool disposing)
        {
            // components is only disposed on an explicit Dispose, not from the finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        //---   ウィンドウコンポーネント初期化   ---//
        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(12, 9);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(264, 16);
            this.label7.TabIndex = 722;
            this.label7.Text = "新しいアカウントの取得(確認中)";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // button1
            // 
            this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.button1.BackColor = System.Drawing.Color.Black;
            this.button1.ForeColor = System.Drawing.Color.White;
            this.button1.Location = new System.Drawing.Point(203, 65);
            this.button1.Margin = new System.Windows.Forms.Padding(1);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 724;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(12, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 16);
            this.label1.TabIndex = 725;
            this.label1.Text = "新しいアカウントの取得(確認中)";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _940_WebPostAsyncErrorWnd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.Maroon;
            this.ClientSize = new System.Drawing.Size(288, 98);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label7);
            this.ForeColor = System.Drawing.Color.Black;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(290, 100);
            this.Name = "_940_WebPostAsyncErrorWnd";
            this.Opacity = 0.8D;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}

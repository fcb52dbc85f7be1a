/*
 * Shows a small fixed dialog that offers three numbered actions, chosen by button or F1–F3, and a
 * close action reached by F9, Escape or its button. Every choice goes through functionMenu, which
 * stores the number in result and sets DialogResult before closing. A caller that shows the form
 * modally reads result afterwards: 1 to 3 with OK, or -1 with Cancel.
 */
using _900VB6LIKEMODULES;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace telmerel
{
	public class wndPaymentFunctionSel : Form
	{
		/// <summary>
		/// -1 means no action was chosen; it changes only when functionMenu receives 1, 2 or 3.
		/// </summary>
		private int _result = -1;
		private _020_db db = null;
		private _900_VB6Modules v6 = null;
		private IContainer components;
		internal Label Label1;
		private Button button99;
		private Button button2;
		private Button button1;
		private Button button3;
		public int result
		{
			get
			{
				return this._result;
			}
			set
			{
				this._result = value;
			}
		}
		public wndPaymentFunctionSel(int _left, int _top, int _width, int _height, _020_db _db)
		{
			this.InitializeComponent();
			this.db = _db;
			this.v6 = _db.v6;
			// Set before the form is shown, so closing through the title bar button still reports
			// Cancel with result left at -1.
			base.DialogResult = DialogResult.Cancel;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				base.StartPosition = FormStartPosition.Manual;
				// Places the dialog near the bottom-right of the passed rectangle; for example
				// _top 100, _height 600 and a form Height of 200 give Top 100+600-200-20 = 480.
				this.Top = _top + _height - this.Height - 20;
				this.Left = _left + _width - this.Width - 30;
				this.v6.windowButtonInitialize(this);
				this.v6.windowSetTabs(this);
				base.KeyDown += this.FormKeyDown;
				base.KeyPress += this.FormKeyPress;
				base.FormClosing += this.wndClosing;
				// With KeyPreview on, the form's key handlers run before the focused button's, so
				// the function keys work whichever button has focus.
				base.KeyPreview = true;
				this.Cursor = Cursors.Default;
			}
			catch (Exception)
			{
			}
		}
		private void wndClosing(object sender, FormClosingEventArgs e)
		{
		}
		private void functionMenu(int index)
		{
			// 99 is the close code used by F9, Escape and the close button; it forces result back
			// to -1.
			if (index == 99)
			{
				this._result = -1;
				base.DialogResult = DialogResult.Cancel;
			}
			else
			{
				this._result = index;
				base.DialogResult = DialogResult.OK;
			}
			this.Close();
		}
		private void FormKeyDown(object sender, KeyEventArgs e)
		{
			Keys keyCode = e.KeyCode;
			switch (keyCode)
			{
			case Keys.F1:
				this.functionMenu(1);
				return;
			case Keys.F2:
				this.functionMenu(2);
				return;
			case Keys.F3:
				this.functionMenu(3);
				return;
			case Keys.F9:
				// Ctrl+F9 recentres the dialog and leaves it open; plain F9 closes it.
				if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
				{
					this.v6.windowSetCenter(this);
					return;
				}
				this.functionMenu(99);
				return;
			case Keys.Escape:
				this.functionMenu(99);
				return;
			}
		}
		private void FormKeyPress(object sender, KeyPressEventArgs e)
		{
			// Enter, Escape and Tab characters are marked handled so the focused control does not
			// also act on them.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
			}
			if (e.KeyChar == '\u001b')
			{
				e.Handled = true;
			}
			if (e.KeyChar == '\t')
			{
				e.Handled = true;
			}
		}
		private void button1_Click(object sender, EventArgs e)
		{
			this.functionMenu(1);
		}
		private void button2_Click(object sender, EventArgs e)
		{
			this.functionMenu(2);
		}
		private void button3_Click(object sender, EventArgs e)
		{
			this.functionMenu(3);
		}
		private void button99_Click(object sender, EventArgs e)
		{
			this.functionMenu(99);
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.Label1 = new Label();
			this.button99 = new Button();
			this.button2 = new Button();
			this.button1 = new Button();
			this.button3 = new Button();
			base.SuspendLayout();
			this.Label1.BackColor = Color.Green;
			this.Label1.Dock = DockStyle.Top;
			this.Label1.Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.Label1.ForeColor = Color.White;
			this.Label1.Location = new Point(0, 0);
			this.Label1.Name = "Label1";
			this.Label1.Size = new Size(220, 31);
			this.Label1.TabIndex = 17;
			this.Label1.Text = "機能";
			this.Label1.TextAlign = ContentAlignment.MiddleCenter;
			this.button99.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button99.Location = new Point(111, 132);
			this.button99.Name = "button99";
			this.button99.Size = new Size(104, 31);
			this.button99.TabIndex = 16;
			this.button99.Text = "  F9:閉じる";
			this.button99.TextAlign = ContentAlignment.MiddleLeft;
			this.button99.UseVisualStyleBackColor = true;
			this.button99.Click += this.button99_Click;
			this.button2.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button2.Location = new Point(5, 65);
			this.button2.Name = "button2";
			this.button2.Size = new Size(210, 31);
			this.button2.TabIndex = 12;
			this.button2.Text = "  F2:契約画面";
			this.button2.TextAlign = ContentAlignment.MiddleLeft;
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += this.button2_Click;
			this.button1.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button1.Location = new Point(5, 35);
			this.button1.Name = "button1";
			this.button1.Size = new Size(210, 31);
			this.button1.TabIndex = 11;
			this.button1.Text = "  F1:得意先マスタ参照";
			this.button1.TextAlign = ContentAlignment.MiddleLeft;
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			this.button3.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button3.Location = new Point(5, 95);
			this.button3.Name = "button3";
			this.button3.Size = new Size(210, 31);
			this.button3.TabIndex = 18;
			this.button3.Text = "  F3:この伝票を複製";
			this.button3.TextAlign = ContentAlignment.MiddleLeft;
			this.button3.UseVisualStyleBackColor = true;
			this.button3.Click += this.button3_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(220, 169);
			base.Controls.Add(this.button3);
			base.Controls.Add(this.Label1);
			base.Controls.Add(this.button99);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "wndPaymentFunctionSel";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "機能";
			base.ResumeLayout(false);
		}
	}
}

/*
 * Shows a small fixed dialog with two numbered actions, chosen by button or F1/F2, and a close
 * action reached by F9, Escape or its button. Each choice passes through functionMenu, which
 * records the number in result and sets DialogResult before closing. A caller showing it modally
 * reads result afterwards: 1 or 2 with OK, or -1 with Cancel.
 */
using _900VB6LIKEMODULES;
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace telmerel
{
	public class wndPaymentInputSel : Form
	{
		/// <summary>
		/// Stays -1 unless functionMenu receives 1 or 2.
		/// </summary>
		private int _result = -1;
		private _020_db db = null;
		private _900_VB6Modules v6 = null;
		private IContainer components;
		private Button button99;
		private Button button2;
		private Button button1;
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
		public wndPaymentInputSel(int _left, int _top, _020_db _db)
		{
			this.InitializeComponent();
			this.db = _db;
			this.v6 = _db.v6;
			// Default reply, so a close by the title bar button reports Cancel with result still
			// -1.
			base.DialogResult = DialogResult.Cancel;
			try
			{
				this.Cursor = Cursors.WaitCursor;
				base.StartPosition = FormStartPosition.Manual;
				// The passed coordinates become the dialog's top-left corner directly, with no
				// offset.
				this.Top = _top;
				this.Left = _left;
				this.v6.windowButtonInitialize(this);
				this.v6.windowSetTabs(this);
				base.KeyDown += this.FormKeyDown;
				base.KeyPress += this.FormKeyPress;
				base.FormClosing += this.wndClosing;
				// Lets FormKeyDown see F1, F2, F9 and Escape before the focused button handles
				// them.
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
			// 99 stands for closing without a choice and resets result to -1.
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
			case Keys.F9:
				// Holding Ctrl turns F9 into a recentre command that keeps the dialog open.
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
			// Enter, Escape and Tab characters are swallowed here so they do not reach the focused
			// control.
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
			this.button99 = new Button();
			this.button2 = new Button();
			this.button1 = new Button();
			base.SuspendLayout();
			this.button99.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button99.Location = new Point(111, 92);
			this.button99.Name = "button99";
			this.button99.Size = new Size(104, 38);
			this.button99.TabIndex = 16;
			this.button99.Text = "  F9:閉じる";
			this.button99.TextAlign = ContentAlignment.MiddleLeft;
			this.button99.UseVisualStyleBackColor = true;
			this.button99.Click += this.button99_Click;
			this.button2.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button2.Location = new Point(5, 48);
			this.button2.Name = "button2";
			this.button2.Size = new Size(210, 38);
			this.button2.TabIndex = 12;
			this.button2.Text = "  F2:バーコード入金入力";
			this.button2.TextAlign = ContentAlignment.MiddleLeft;
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += this.button2_Click;
			this.button1.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.button1.Location = new Point(5, 8);
			this.button1.Name = "button1";
			this.button1.Size = new Size(210, 38);
			this.button1.TabIndex = 11;
			this.button1.Text = "  F1:個別入金処理";
			this.button1.TextAlign = ContentAlignment.MiddleLeft;
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += this.button1_Click;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(220, 138);
			base.Controls.Add(this.button99);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "wndPaymentInputSel";
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.Manual;
			this.Text = "個別入金処理";
			base.ResumeLayout(false);
		}
	}
}

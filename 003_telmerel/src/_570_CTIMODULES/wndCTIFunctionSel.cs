/*
 * A modal dialog that offers three actions for a phone number, chosen by the F1, F2 or F3 keys or
 * by the matching buttons. Esc, F9 or the close button leave without a choice. Every path goes
 * through functionMenu, which sets result and DialogResult and then closes the form, so the caller
 * reads both after ShowDialog returns.
 */
using _900VB6LIKEMODULES;

using System;
using System.Drawing;
using System.Windows.Forms;

namespace _570_CTIMODULES {

	public class wndCTIFunctionSel : Form {

		_900_VB6Modules v6;

		public int result {
			get {
				return _result;
			}

			set {
				_result = value;
			}
		}

		/// <summary>
		/// Stays -1 until an action is chosen, so a caller reading it after Cancel sees -1.
		/// </summary>
		int _result = -1;
        
		public wndCTIFunctionSel(string tksString, _900_VB6Modules _v6) {
			InitializeComponent();
			// Cancel is the default, so closing by the title bar reports no choice.
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;

			v6 = _v6;
			Text = "電話番号を" + tksString + "にセット";

			try {
				Cursor = Cursors.WaitCursor;
				v6.windowButtonInitialize(this);
				v6.windowSetTabs(this);

				this.KeyDown += FormKeyDown;
				this.KeyPress += FormKeyPress;
				this.FormClosing += wndClosing;

				// Lets the form's key handlers run before the focused button gets the key.
				this.KeyPreview = true;
 
				// Only the first two captions take tksString; button3 keeps its designer text.
				button1.Text = "  F1:新規" + tksString + "に電話番号をセット";
				button2.Text = "  F2:既存" + tksString + "に電話番号をセット";

				Cursor = Cursors.Default;
            }
			catch (Exception) {}
		}

		void wndClosing(object sender, FormClosingEventArgs e) {}

		/// <summary>
		/// Index 99 means leave with no choice; any other index becomes result with OK, so F2 gives
		/// result 2.
		/// </summary>
		void functionMenu(int index) {
			if (index == 99) {
				_result = -1;
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
            } 
			else {
				_result = index;
				DialogResult = System.Windows.Forms.DialogResult.OK;
			}

			Close();
		}

		void FormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
			Keys kcd = e.KeyCode;

			if (kcd == Keys.Escape) {
				functionMenu(99);
				return;
			}

			if (kcd == Keys.F9) {
				functionMenu(99);
				return;
			}

			if (kcd == Keys.F1) {
				functionMenu(1);
				return;
			}

			if (kcd == Keys.F2) {
				functionMenu(2);
				return;
			}

			if (kcd == Keys.F3) {
				functionMenu(3);
				return;
			}
		}

		void FormKeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e) {
			// Enter, Escape and Tab are marked handled so they do not reach the focused control;
			// Escape still closes through FormKeyDown.
			if (e.KeyChar == '\r') {
				e.Handled = true;
			}

			if (e.KeyChar == '\u001b') {
				e.Handled = true;
			}

			if (e.KeyChar == '\t') {
				e.Handled = true;
			}
		}

		#region Windows フォーム デザイナーで生成されたコード 

		void button1_Click(object sender, System.EventArgs e) {
			functionMenu(1);
		}
		
		void button2_Click(object sender, System.EventArgs e) {
			functionMenu(2);
		}

		void button99_Click(object sender, System.EventArgs e) {
			functionMenu(99);
		}

		void button3_Click(object sender, System.EventArgs e) {
			functionMenu(3);
		}

		protected override void Dispose (bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			Label1 = new Label();
			button99 = new Button();
			button2 = new Button();
			button1 = new Button();
			button3 = new Button();
			
			SuspendLayout();
			
			//
			//Label1
			//
			Label1.BackColor = Color.DarkGoldenrod;
			Label1.Dock = DockStyle.Top;
			Label1.Font = new Font("ＭＳ ゴシック", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 128));
			Label1.ForeColor = Color.White;
			Label1.Location = new Point(0, 0);
			Label1.Name = "Label1";
			Label1.Size = new Size(300, 22);
			Label1.TabIndex = 17;
			Label1.Text = "CTI:機能の選択";
			Label1.TextAlign = ContentAlignment.MiddleCenter;
			//
			//button99
			//
			button99.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 128));
			button99.Location = new Point(188, 136);
			button99.Name = "button99";
			button99.Size = new Size(104, 31);
			button99.TabIndex = 16;
			button99.Text = "  F9:閉じる";
			button99.TextAlign = ContentAlignment.MiddleLeft;
			button99.UseVisualStyleBackColor = true;
			button99.Click += button99_Click;
			//
			//button2
			//
			button2.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 128));
			button2.Location = new Point(5, 63);
			button2.Name = "button2";
			button2.Size = new Size(287, 31);
			button2.TabIndex = 12;
			button2.Text = "  F2:条件を指定して追加";
			button2.TextAlign = ContentAlignment.MiddleLeft;
			button2.UseVisualStyleBackColor = true;
			button2.Click += button2_Click;
			//
			//button1
			//
			button1.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 128));
			button1.Location = new Point(5, 30);
			button1.Name = "button1";
			button1.Size = new Size(287, 31);
			button1.TabIndex = 11;
			button1.Text = "  F1:新規得意先に電話番号をセット";
			button1.TextAlign = ContentAlignment.MiddleLeft;
			button1.UseVisualStyleBackColor = true;
			button1.Click += button1_Click;
			//
			//button3
			//
			button3.Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, ((byte) 128));
			button3.Location = new Point(5, 96);
			button3.Name = "button3";
			button3.Size = new Size(287, 31);
			button3.TabIndex = 18;
			button3.Text = "  F3:この着信履歴を削除";
			button3.TextAlign = ContentAlignment.MiddleLeft;
			button3.UseVisualStyleBackColor = true;
			button3.Click += button3_Click;
			//
			//wndCTIFunctionSel
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6f, 12f);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(300, 175);
			Controls.Add(button3);
			Controls.Add(Label1);
			Controls.Add(button99);
			Controls.Add(button2);
			Controls.Add(button1);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "wndCTIFunctionSel";
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Text = "電話番号をセット";
			ResumeLayout(false);
		}
		#endregion 
		internal Label Label1;
		Button button99;
		Button button2;
		Button button1;
		Button button3;
		System.ComponentModel.IContainer components;
	}
} 

/*
 * Shows a small, semi-transparent, topmost error window at a caller-given screen location, with
 * two lines of text and an OK button that closes it. The constructor fills two auto-sizing labels,
 * whose SizeChanged handlers widen the window to fit the longer text and re-center the button. The
 * button is owner-drawn: mouse handlers swap its fore and back colors, and the Paint handler draws
 * a rounded shape from those colors.
 */
using MySql.Data.MySqlClient;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.IO;
using System.Web;
using File = System.IO.File;
using Newtonsoft.Json;
using ClosedXML.Excel;

namespace _400_MySql {
	/// <summary>
	/// エラー表示
	/// </summary>
	public class MySqlError:Form {

		#region デザイナで生成されたコード

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components=null;

		/// <summary>
		/// Holds the first message but sits below label1, so the second message appears on the
		/// upper line.
		/// </summary>
		internal System.Windows.Forms.Label label7;
		private System.Windows.Forms.Button button1;
		internal System.Windows.Forms.Label label1;

		#endregion

		/// <summary>
		/// コントロールの生成
		/// </summary>
		public MySqlError(string errormessage1,string errormessage2,Point _location) {
			InitializeComponent();
			Cursor=Cursors.WaitCursor;

			ShowInTaskbar=false;
			// Manual start position lets the Location assignment below take effect instead of a
			// system-chosen position.
			StartPosition=FormStartPosition.Manual;
			Location=_location;

			// The handlers are attached before the texts are set, so giving the auto-sized labels
			// their text fires SizeChanged and fits the window to the real messages.
			label7.SizeChanged+=Label7_SizeChanged;
			label1.SizeChanged+=Label1_SizeChanged;
			label7.Text=errormessage1;
			label1.Text=errormessage2;

			Shown+=FormShown;
			ResizeEnd+=FormResized;

			buttoninit(button1);
			button1.Click+=Button1_Click;
			Cursor=Cursors.Default;
		}

		private void Label1_SizeChanged(object sender,EventArgs e) {
			labelSizeChanged();
		}
		private void Label7_SizeChanged(object sender,EventArgs e) {
			labelSizeChanged();
		}
		private void labelSizeChanged() {
			// Example: label widths of 200 and 150 with the 101-pixel button give a client width
			// of 37+200+37=274 and a button left of (274-101)/2=86.
			int width=label7.Width;
			if(width<label1.Width) {
				width=label1.Width;
			}
			// The client area is as wide as the wider label (or the button, if wider) plus the
			// labels' left margin on both sides, and the button is centered horizontally.
			int clientwidth=label7.Left+Math.Max(width,button1.Width)+label7.Left;
			ClientSize=new Size(clientwidth,ClientSize.Height);
			button1.Left=(clientwidth-button1.Width)/2;
		}

		/// <summary>
		/// OnShown
		/// </summary>
		private void FormShown(object sender,EventArgs e) {
			// Refresh and DoEvents make the window paint fully before the handler returns.
			Refresh();
			Application.DoEvents();
			//ラベル部分にフォーカスを設定
			ActiveControl=null;
		}

		/// <summary>
		/// サイズ変更時
		/// </summary>
		private void FormResized(object sender,EventArgs e) {
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		private void Button1_Click(object sender,EventArgs e) {
			Close();
		}


		#region ボタン制御

		/// <summary>
		/// ボタン独自作成
		/// </summary>
		public void buttoninit(Button btn) {
			// The resting state is white on maroon. The mouse handlers change these two colors,
			// and buttonpaint reads them on every repaint.
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Maroon;

			btn.Paint+=buttonpaint;
			btn.MouseDown+=buttonmousedown;
			btn.MouseLeave+=buttonmouseleave;
			btn.MouseMove+=buttonmousemove;
			btn.MouseUp+=buttonmouseup;
			btn.MouseClick+=buttonmouseclick;
			btn.SizeChanged+=buttonsizechanged;
			buttonregion(btn);
		}
		private void buttonsizechanged(object sender,EventArgs e) {
			Button btn=(Button)sender;
			buttonregion(btn);
		}
		private void buttonregion(Button btn) {
		}
		/// <summary>
		/// Pressing inverts the colors to maroon on white; MouseUp and MouseLeave restore white on
		/// maroon.
		/// </summary>
		private void buttonmousedown(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.Maroon;
			btn.BackColor=Color.White;
		}
		private void buttonmouseleave(object sender,EventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Maroon;
		}
		/// <summary>
		/// Each mouse move over the button sets a red background, which stays until the pointer
		/// leaves.
		/// </summary>
		private void buttonmousemove(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Red;
		}
		private void buttonmouseup(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Maroon;
		}
		private void buttonmouseclick(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.Maroon;
			btn.BackColor=Color.White;
		}
		#endregion
		#region ボタンの見た目
		/// <summary>
		/// Draws the whole button itself: a maroon rectangle, then a rounded path inset one pixel
		/// that is filled with BackColor and outlined in white, then the text in ForeColor. Any
		/// exception thrown while painting is caught and discarded.
		/// </summary>
		private void buttonpaint(object sender,PaintEventArgs e) {
			try {
				//ボタン
				Button btn=(Button)sender;
				//グラフィック
				Graphics g=e.Graphics;
				using(SolidBrush brush=new SolidBrush(Color.Maroon)) {
					g.FillRectangle(brush,new Rectangle(0,0,btn.Width,btn.Height));
					int left=1;
					int top=1;
					// Each corner arc uses a 12-by-12 bounding square, which gives a 6-pixel
					// corner radius. For the 101-by-36 button, the path spans x 1 to 100 and y 1
					// to 35.
					int radius=12;
					using(GraphicsPath graphicsPath=new GraphicsPath()) {
						graphicsPath.StartFigure();
						graphicsPath.AddArc(new Rectangle(left,left,radius,radius),180,90);
						graphicsPath.AddLine(left+radius,left,btn.Width-left-radius,left);
						graphicsPath.AddArc(new Rectangle(btn.Width-left-radius,left,radius,radius),270,90);
						graphicsPath.AddLine(btn.Width-left,top+radius,btn.Width-left,btn.Height-radius-top-1);
						graphicsPath.AddArc(new Rectangle(btn.Width-radius-left,btn.Height-radius-top,radius,radius),0,90);
						graphicsPath.AddLine(btn.Width-radius-top,btn.Height-top,radius+left,btn.Height-top);
						graphicsPath.AddArc(new Rectangle(left,btn.Height-radius-top,radius,radius),90,90);
						graphicsPath.CloseFigure();
						using(SolidBrush bg=new SolidBrush(btn.BackColor)) {
							g.FillPath(bg,graphicsPath);
							bg.Dispose();
						}
						g.DrawPath(Pens.White,graphicsPath);
					}
					using(StringFormat sf=new StringFormat()) {
						// Only the horizontal part of TextAlign is honored: any Center value
						// centers the text, any Right value pushes it to the far edge, and
						// anything else keeps it near. Text is always centered vertically.
						if(btn.TextAlign==ContentAlignment.BottomCenter||btn.TextAlign==ContentAlignment.MiddleCenter||btn.TextAlign==ContentAlignment.TopCenter) {
							sf.Alignment=StringAlignment.Center;
							sf.LineAlignment=StringAlignment.Center;
						} else if(btn.TextAlign==ContentAlignment.BottomRight||btn.TextAlign==ContentAlignment.MiddleRight||btn.TextAlign==ContentAlignment.TopRight) {
							sf.Alignment=StringAlignment.Far;
							sf.LineAlignment=StringAlignment.Center;
						} else {
							sf.Alignment=StringAlignment.Near;
							sf.LineAlignment=StringAlignment.Center;
						}
						// An ampersand in the text is not drawn; instead, it underlines the
						// character after it.
						sf.HotkeyPrefix=System.Drawing.Text.HotkeyPrefix.Show;
						using(SolidBrush fontbrush=new SolidBrush(btn.ForeColor)) {
							g.DrawString(btn.Text,btn.Font,fontbrush,btn.ClientRectangle,sf);
							fontbrush.Dispose();
						}
					}
					brush.Dispose();
				}
			} catch(Exception) {

			}
		}
		#endregion

		/// <summary>
		/// 使用されているリソースに後処理を実行します。
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing&&(components!=null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent() {
			label7=new Label();
			button1=new Button();
			label1=new Label();
			SuspendLayout();
			// 
			// label7
			// 
			label7.AutoSize=true;
			label7.BackColor=Color.Transparent;
			label7.Font=new Font("ＭＳ ゴシック",12F,FontStyle.Bold,GraphicsUnit.Point,128);
			label7.ForeColor=Color.White;
			label7.Location=new Point(37,50);
			label7.Margin=new System.Windows.Forms.Padding(0);
			label7.Name="label7";
			label7.Size=new Size(102,16);
			label7.TabIndex=722;
			label7.Text="エラー内容2";
			label7.TextAlign=ContentAlignment.MiddleCenter;
			// 
			// button1
			// 
			button1.Anchor=((AnchorStyles)((AnchorStyles.Bottom|AnchorStyles.Right)));
			button1.BackColor=Color.Black;
			button1.ForeColor=Color.White;
			button1.Location=new Point(122,79);
			button1.Margin=new System.Windows.Forms.Padding(0);
			button1.Name="button1";
			button1.Size=new Size(101,36);
			button1.TabIndex=724;
			button1.Text="OK";
			button1.UseVisualStyleBackColor=false;
			// 
			// label1
			// 
			label1.AutoSize=true;
			label1.BackColor=Color.Transparent;
			label1.Font=new Font("ＭＳ ゴシック",12F,FontStyle.Bold,GraphicsUnit.Point,128);
			label1.ForeColor=Color.White;
			label1.Location=new Point(37,25);
			label1.Margin=new System.Windows.Forms.Padding(0);
			label1.Name="label1";
			label1.Size=new Size(102,16);
			label1.TabIndex=725;
			label1.Text="エラー内容1";
			label1.TextAlign=ContentAlignment.MiddleCenter;
			// 
			// MySqlError
			// 
			AutoScaleDimensions=new SizeF(96F,96F);
			AutoScaleMode=AutoScaleMode.Dpi;
			BackColor=Color.Maroon;
			ClientSize=new Size(343,124);
			ControlBox=false;
			Controls.Add(label1);
			Controls.Add(button1);
			Controls.Add(label7);
			ForeColor=Color.Black;
			FormBorderStyle=FormBorderStyle.FixedToolWindow;
			Margin=new System.Windows.Forms.Padding(0);
			MaximizeBox=false;
			MinimizeBox=false;
			MinimumSize=new Size(23,14);
			Name="MySqlError";
			Opacity=0.8D;
			StartPosition=FormStartPosition.Manual;
			TopMost=true;
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}

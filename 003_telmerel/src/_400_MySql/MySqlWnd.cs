/*
 * Runs a caller-supplied database procedure on a background worker while a small topmost window
 * shows a message and a loading image, then closes itself. FormShown first checks network
 * availability. Without a network, it shows a MySqlError dialog and sets Result to ERROR. With a
 * network, the worker opens a connection, passes it and pobj to the delegate, and stores the
 * outcome in Result, and the completion handler closes the window.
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
	///  モーダルウインドウ・プログラム作成用
	/// </summary>
	public class MySqlWnd:Form {
		/// <summary>
		/// Work that runs on the background thread with an open connection. Its return value
		/// becomes Result.Obj, and any exception it throws becomes an ERROR result.
		/// </summary>
		public delegate object Proc(object value,MySqlConnection con);

		#region デザイナで生成されたコード

		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.IContainer components=null;

		private const int TIMEOUT=180000;
		private const int WIDTH=304;
		private const int HEIGHT=120;
		private const int HEIGHTNONBUTTON=80;

		private BackgroundWorker bkw;
		private Proc p;
		public object pobj;
		/// <summary>
		/// Starts as NONE and stays NONE if no delegate was given. Otherwise dowork sets it to OK
		/// or ERROR, or FormShown sets it to ERROR when no network is found.
		/// </summary>
		public MySql.WNDSQL Result;
		private MySql mysql;
		internal System.Windows.Forms.Label label7;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.Button button1;

		#endregion

		/// <summary>
		/// フォームの初期化
		/// </summary>
		public MySqlWnd(string _message,Image _ajaxloader,object _pobj,Proc _p,MySql _mysql) {
			InitializeComponent();
			Cursor=Cursors.WaitCursor;

			ShowInTaskbar=false;
			Size=new Size(WIDTH,HEIGHT);
			StartPosition=FormStartPosition.CenterParent;

			pobj=_pobj;
			p=_p;
			mysql=_mysql;
			label7.Text=_message;
			pictureBox1.Image=_ajaxloader;

			Shown+=FormShown;
			ResizeEnd+=FormResized;

			//非同期処理初期化
			bkw=new BackgroundWorker();
			//バックグランド処理中に進捗を報告するように
			bkw.WorkerReportsProgress=true;
			//実際の処理
			bkw.DoWork+=dowork;
			//バックグランド処理終了後に行う処理を設定
			bkw.RunWorkerCompleted+=complete;
			//進捗が変化したときの処理
			bkw.ProgressChanged+=progresschange;
			// Positions are computed here for the 304-by-120 size. The later switch to
			// HEIGHTNONBUTTON doesn't re-run this, since only ResizeEnd is hooked.
			FormResizedSub();

			//戻り値の初期化
			Result=new MySql.WNDSQL { Status=MySql.WNDSQLSTATUS.NONE,Message="",Obj=null };

			buttoninit(button1);
			button1.Click+=Button1_Click;
			Cursor=Cursors.Default;
			// Hiding the button and shortening the window to HEIGHTNONBUTTON leaves only the
			// message and the loading image.
			button1.Visible=false;
			Height=HEIGHTNONBUTTON;
		}

		/// <summary>
		/// OnShown
		/// </summary>
		private void FormShown(object sender,EventArgs e) {
			Refresh();
			Application.DoEvents();
			//ラベル部分にフォーカスを設定
			ActiveControl=null;
			// The worker starts only after the window has painted, so the message stays visible
			// while the work runs.
			if(NetworkInterface.GetIsNetworkAvailable()) {
				//非同期処理開始
				bkw.RunWorkerAsync();
			} else {
				// The error window opens 20 pixels right of and 40 pixels below this window's
				// corner and blocks until dismissed. This window then closes without the worker
				// ever starting.
				MySqlError wnd=new MySqlError("インターネットに接続できません。","(ネットワークを確認してください)",new Point(Left+20,Top+40));
				wnd.ShowDialog(this);
				Result=new MySql.WNDSQL { Status=MySql.WNDSQLSTATUS.ERROR,Message="インターネット接続エラー",Obj=null };
				Close();
			}
		}

		/// <summary>
		/// DoWorkイベントハンドラ
		/// </summary>
		private void dowork(object sender,DoWorkEventArgs e) {
			// Runs on a worker thread and touches no controls; it writes only Result, and finishes
			// doing so before RunWorkerCompleted fires.
			if(p!=null) {
				try {
					// If Connect, the delegate or Close throws, the catch replaces Result with
					// ERROR and the exception's message. The using block disposes the connection
					// either way.
					using(MySqlConnection con=mysql.Connect()) {
						Result=new MySql.WNDSQL {
							Status=MySql.WNDSQLSTATUS.OK,
							Message="",
							Obj=p(pobj,con)
						};
						mysql.Close();
					}
				} catch(Exception ex) {
					Result=new MySql.WNDSQL {
						Status=MySql.WNDSQLSTATUS.ERROR,
						Message=ex.Message,
						Obj=null
					};
				}
			}
		}
		/// <summary>
		/// 進捗が変化したときの処理
		/// </summary>
		private void progresschange(object sender,ProgressChangedEventArgs e) {
		}
		/// <summary>
		/// 非同期処理完了
		/// </summary>
		private void complete(object sender,RunWorkerCompletedEventArgs e) {
			// RunWorkerCompleted is raised on the thread that started the worker (here the UI
			// thread, from FormShown), so Close ends the modal window from there.
			Close();
		}

		/// <summary>
		/// サイズ変更時
		/// </summary>
		private void FormResized(object sender,EventArgs e) {
			FormResizedSub();
		}
		private void FormResizedSub() {
			// Example: at width 304, the label is 273 wide with left (304-273)/2=15. At height
			// 120, its top is 12, and the 31-pixel image sits at left 136, top 40.
			label7.Width=(int)(Width*0.9);
			label7.Left=(Width-label7.Width)/2;
			label7.Top=(int)(Height*0.1);
			pictureBox1.Left=(Width-pictureBox1.Width)/2;
			pictureBox1.Top=Height/3;
		}

		/// <summary>
		/// ボタンクリック
		/// </summary>
		private void Button1_Click(object sender,EventArgs e) {

		}


		#region ボタン制御

		/// <summary>
		/// ボタン独自作成
		/// </summary>
		public void buttoninit(Button btn) {
			// The resting state is white on black. The handlers invert it on press and click and
			// show dim gray while the pointer moves over the button.
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Black;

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
		private void buttonmousedown(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.Black;
			btn.BackColor=Color.White;
		}
		private void buttonmouseleave(object sender,EventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Black;
		}
		private void buttonmousemove(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.DimGray;
		}
		private void buttonmouseup(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.White;
			btn.BackColor=Color.Black;
		}
		private void buttonmouseclick(object sender,MouseEventArgs e) {
			Button btn=(Button)sender;
			btn.ForeColor=Color.Black;
			btn.BackColor=Color.White;
		}
		#endregion
		#region ボタンの見た目
		/// <summary>
		/// Same drawing as the error window's button, with black in place of maroon. Exceptions
		/// thrown while painting are likewise discarded.
		/// </summary>
		private void buttonpaint(object sender,PaintEventArgs e) {
			try {
				//ボタン
				Button btn=(Button)sender;
				//グラフィック
				Graphics g=e.Graphics;
				using(SolidBrush brush=new SolidBrush(Color.Black)) {
					g.FillRectangle(brush,new Rectangle(0,0,btn.Width,btn.Height));
					int left=1;
					int top=1;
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
			pictureBox1=new PictureBox();
			button1=new Button();
			((ISupportInitialize)pictureBox1).BeginInit();
			SuspendLayout();
			// 
			// label7
			// 
			label7.BackColor=Color.Black;
			label7.Font=new Font("ＭＳ ゴシック",12F,FontStyle.Bold,GraphicsUnit.Point,128);
			label7.ForeColor=Color.White;
			label7.Location=new Point(2,16);
			label7.Margin=new System.Windows.Forms.Padding(0,0,0,0);
			label7.Name="label7";
			label7.Size=new Size(296,26);
			label7.TabIndex=722;
			label7.Text="新しいアカウントの取得(確認中)";
			label7.TextAlign=ContentAlignment.MiddleCenter;
			// 
			// pictureBox1
			// 
			pictureBox1.Location=new Point(135,47);
			pictureBox1.Margin=new System.Windows.Forms.Padding(0,0,0,0);
			pictureBox1.Name="pictureBox1";
			pictureBox1.Size=new Size(31,31);
			pictureBox1.SizeMode=PictureBoxSizeMode.AutoSize;
			pictureBox1.TabIndex=723;
			pictureBox1.TabStop=false;
			// 
			// button1
			// 
			button1.Anchor=((AnchorStyles)((AnchorStyles.Bottom|AnchorStyles.Right)));
			button1.BackColor=Color.Black;
			button1.ForeColor=Color.White;
			button1.Location=new Point(118,85);
			button1.Margin=new System.Windows.Forms.Padding(0,0,0,0);
			button1.Name="button1";
			button1.Size=new Size(64,26);
			button1.TabIndex=724;
			button1.Text="中止";
			button1.UseVisualStyleBackColor=false;
			// 
			// MySqlWnd
			// 
			AutoScaleDimensions=new SizeF(96F,96F);
			AutoScaleMode=AutoScaleMode.Dpi;
			BackColor=Color.Black;
			ClientSize=new Size(302,118);
			ControlBox=false;
			Controls.Add(button1);
			Controls.Add(pictureBox1);
			Controls.Add(label7);
			ForeColor=Color.Black;
			FormBorderStyle=FormBorderStyle.FixedToolWindow;
			Margin=new System.Windows.Forms.Padding(0,0,0,0);
			MaximizeBox=false;
			MinimizeBox=false;
			Name="MySqlWnd";
			Opacity=0.7D;
			StartPosition=FormStartPosition.Manual;
			TopMost=true;
			((ISupportInitialize)pictureBox1).EndInit();
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion
	}
}

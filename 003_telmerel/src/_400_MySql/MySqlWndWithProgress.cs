/*
 * Shows a small topmost, semi-transparent progress window and, once it is shown, runs the caller's
 * Proc on an opened MySqlConnection. The Proc gets callbacks to read the cancel flag, set the
 * bar's maximum and advance the bar. The outcome goes into Result: ERROR with a message when no
 * network interface is up or anything throws, otherwise ABORT or OK with the Proc's return value.
 * The window closes itself afterwards, so Result is read after it closes.
 */
using MySql.Data.MySqlClient;
using System;
using System.Drawing;
using System.Net.NetworkInformation;
using System.Windows.Forms;

namespace _400_MySql {
	/// <summary>
	///  MySqlWnd にプログレスバーと中止ボタンを付けたもの。Proc は表示後に UI スレッドで動き
	///  (Proc 側が Application.DoEvents を呼ぶ)、中止後は ProcCancel が true を返し結果は ABORT。
	/// </summary>
	public class MySqlWndWithProgress:Form {
		public delegate object Proc(object value,MySql.ProcCancel pcancel,MySql.ProcPbInit pinit,MySql.ProcPbUpdate pupdate,MySqlConnection con);

		private Proc p;
		private object pobj;
		private MySql mysql;
		private bool cancel=false;
		public MySql.WNDSQL Result;
		private Label label7;
		private PictureBox pictureBox1;
		private ProgressBar progressBar1;
		private Button button1;

		public MySqlWndWithProgress(string _message,Image _ajaxloader,object _pobj,Proc _p,MySql _mysql,bool _cancelbutton) {
			InitializeComponent();
			pobj=_pobj;
			p=_p;
			mysql=_mysql;
			label7.Text=_message;
			pictureBox1.Image=_ajaxloader;
			pictureBox1.Left=(ClientSize.Width-pictureBox1.Width)/2;
			button1.Visible=_cancelbutton;
			// Without a cancel button the window shrinks by the button's height plus its margin.
			if(!_cancelbutton) Height-=button1.Height+6;
			Result=new MySql.WNDSQL { Status=MySql.WNDSQLSTATUS.NONE,Message="",Obj=null };
			button1.Click+=(s,e) => cancel=true;
			Shown+=FormShown;
		}

		private void FormShown(object sender,EventArgs e) {
			Refresh();
			Application.DoEvents();
			ActiveControl=null;
			if(!NetworkInterface.GetIsNetworkAvailable()) {
				new MySqlError("インターネットに接続できません。","(ネットワークを確認してください)",new Point(Left+20,Top+40)).ShowDialog(this);
				Result=new MySql.WNDSQL { Status=MySql.WNDSQLSTATUS.ERROR,Message="インターネット接続エラー",Obj=null };
			} else if(p!=null) {
				try {
					using(MySqlConnection con=mysql.Connect()) {
						object o=p(pobj,() => cancel,pbInit,pbUpdate,con);
						// The flag is read after the Proc returns, so a Proc that finishes despite
						// a cancel still gives ABORT, with its return value kept in Obj.
						Result=new MySql.WNDSQL { Status=cancel ? MySql.WNDSQLSTATUS.ABORT : MySql.WNDSQLSTATUS.OK,Message="",Obj=o };
						mysql.Close();
					}
				} catch(Exception ex) {
					Result=new MySql.WNDSQL { Status=MySql.WNDSQLSTATUS.ERROR,Message=ex.Message,Obj=null };
				}
			}
			Close();
		}

		private void pbInit(int max) {
			// A max of 0 or less becomes 1.
			progressBar1.Maximum=Math.Max(max,1);
			progressBar1.Value=0;
		}

		private void pbUpdate() {
			// Extra updates past the maximum are ignored instead of throwing.
			if(progressBar1.Value<progressBar1.Maximum) progressBar1.Value++;
		}

		private void InitializeComponent() {
			label7=new Label { BackColor=Color.Black,ForeColor=Color.White,Font=new Font("ＭＳ ゴシック",12F,FontStyle.Bold,GraphicsUnit.Point,128),
				Location=new Point(15,12),Size=new Size(273,26),TextAlign=ContentAlignment.MiddleCenter };
			pictureBox1=new PictureBox { Location=new Point(135,42),Size=new Size(31,31),SizeMode=PictureBoxSizeMode.AutoSize };
			progressBar1=new ProgressBar { Name="progressBar1",Location=new Point(15,80),Size=new Size(273,14) };
			button1=new Button { Name="button1",Text="中止",Location=new Point(118,102),Size=new Size(64,26),FlatStyle=FlatStyle.Flat,ForeColor=Color.White,BackColor=Color.Black };
			button1.FlatAppearance.BorderColor=Color.White;
			SuspendLayout();
			AutoScaleDimensions=new SizeF(96F,96F);
			AutoScaleMode=AutoScaleMode.Dpi;
			BackColor=Color.Black;
			Size=new Size(304,166);
			ControlBox=false;
			Controls.AddRange(new Control[] { button1,progressBar1,pictureBox1,label7 });
			FormBorderStyle=FormBorderStyle.FixedToolWindow;
			MaximizeBox=false;
			MinimizeBox=false;
			Name="MySqlWndWithProgress";
			Opacity=0.7D;
			ShowInTaskbar=false;
			StartPosition=FormStartPosition.CenterParent;
			TopMost=true;
			ResumeLayout(false);
		}
	}
}

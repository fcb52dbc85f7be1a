/*
 * Runs a mostly hidden tray window that watches a separate server process. Thirty seconds after
 * construction a 10-second timer takes over, and on each tick it checks whether a process named
 * telbevex4server exists, starting the executable if not. It then sends a CHK line over TCP to the
 * local IPv4 address on port 58001, and sends RESTART if the reply does not begin with OK. Closing
 * the window only hides it to the tray unless Windows is shutting down or the quit button was
 * pressed.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.Diagnostics;
using TcpUdp;
using _900VB6LIKEMODULES;

namespace telbevex4 {

	public class wndMain : System.Windows.Forms.Form {
		private _900_VB6Modules v6;
		private const string SERVERPROG = "telbevex4server";
		/// <summary>
		/// Both the CHK and RESTART requests go to this port on hostip.
		/// </summary>
		private const int SERVERCHECKPORT = 58001;
		private TcpUdpCommunicator tcp;
		private string hostip;

		/// <summary>
		/// Set only by button3_click, so form_FormClosing lets the close go through.
		/// </summary>
		private bool quit;

		private System.ComponentModel.IContainer components;
		internal Label Label36;
		internal Label Label35;
		private Button button2;
		private Button button3;
		internal Label label1;
		private NotifyIcon notifyIcon1 = new NotifyIcon();
		private Timer timer1 = new Timer();
		private Timer timer3 = new Timer();

		#region デザイナ


		public wndMain() {
			//
			// Windows フォーム デザイナ サポートに必要です。
			//

			InitializeComponent();
			//
			v6 = new _900_VB6Modules(
				Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc,
				Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
			//
			Icon = Properties.Resources.telbevex3server;
			Text = "TELBEVEX4 CTI SERVER STARTUP";
			StartPosition = FormStartPosition.CenterScreen;
			v6.windowChkCenter(this);
			v6.windowSetTabs(this);
			KeyPreview = true;
			//
			Shown += form_shown;
			FormClosing += form_FormClosing;
			//
			notifyIcon1.Icon = Properties.Resources.telbevex3server;
			notifyIcon1.Text = Text;
			notifyIcon1.MouseClick += notifyIcon1_mouseclick;
			notifyIcon1.MouseDoubleClick += notifyIcon1_mouseclick;
			//
			timer1.Interval = 30000;//30s
			timer1.Tick += timer1_tick;
			timer1.Enabled = true;
			timer3.Interval = 10000;//10s
			timer3.Tick += timer3_tick;
			timer3.Enabled = false;
			//
			button2.Click += button2_click;
			button3.Click += button3_click;
			//
			tcp = new TcpUdpCommunicator();
			tcp.Enc = System.Text.Encoding.UTF8;
			//
			WindowState = FormWindowState.Minimized;
		}
		private void form_shown(object sender, EventArgs e) {
			ActiveControl = button2;
			// Keeps the first IPv4 address of this host; if there is none, hostip stays null.
			foreach (IPAddress p in Dns.GetHostEntry(Dns.GetHostName()).AddressList) {
				if (p.AddressFamily == AddressFamily.InterNetwork) {
					hostip = p.ToString();
					break;
				}
			}
			taskTrayIn();
		}

		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			Label36 = new Label();
			Label35 = new Label();
			button2 = new Button();
			button3 = new Button();
			label1 = new Label();
			SuspendLayout();
			//
			// Label36
			//
			Label36.BackColor = System.Drawing.Color.Gray;
			Label36.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			Label36.ForeColor = System.Drawing.Color.White;
			Label36.Location = new System.Drawing.Point(12, 9);
			Label36.Name = "Label36";
			Label36.Size = new System.Drawing.Size(502, 23);
			Label36.TabIndex = 412;
			Label36.Text = "TELBEVEX4 SERVER STARTUP";
			Label36.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// Label35
			//
			Label35.BackColor = System.Drawing.Color.LightGray;
			Label35.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			Label35.Location = new System.Drawing.Point(6, 6);
			Label35.Name = "Label35";
			Label35.Size = new System.Drawing.Size(516, 29);
			Label35.TabIndex = 411;
			Label35.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			//
			// button2
			//
			button2.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			button2.Location = new System.Drawing.Point(435, 109);
			button2.Name = "button2";
			button2.Size = new System.Drawing.Size(87, 29);
			button2.TabIndex = 414;
			button2.Text = "閉じる";
			button2.UseVisualStyleBackColor = true;
			//
			// button3
			//
			button3.Font = new System.Drawing.Font("MS UI Gothic", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			button3.Location = new System.Drawing.Point(334, 109);
			button3.Name = "button3";
			button3.Size = new System.Drawing.Size(99, 29);
			button3.TabIndex = 415;
			button3.Text = "常駐終了";
			button3.UseVisualStyleBackColor = true;
			//
			// label1
			//
			label1.BackColor = System.Drawing.Color.Transparent;
			label1.Font = new System.Drawing.Font("ＭＳ ゴシック", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
			label1.ForeColor = System.Drawing.Color.Black;
			label1.Location = new System.Drawing.Point(13, 39);
			label1.Name = "label1";
			label1.Size = new System.Drawing.Size(502, 71);
			label1.TabIndex = 416;
			label1.Text = "※\u3000タスクマネージャーまたはスタートアップフォルダで\r\n\u3000\u3000本プログラム(telbevex4serverstartup.exe)を自動起動。\r\n\u3000\u3000ＰＣはタスクマネージャーで毎日(夜間など)に再起動\r\n\u3000\u3000するよう設定する。\r\n";
			//
			// wndMain
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(528, 146);
			Controls.Add(label1);
			Controls.Add(button3);
			Controls.Add(button2);
			Controls.Add(Label36);
			Controls.Add(Label35);
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "wndMain";
			Text = "Form1";
			ResumeLayout(false);
		}
		#endregion
		#region タスクトレイ 
		//
		private void notifyIcon1_mouseclick(object sender, MouseEventArgs e) {
			taskTrayOut();
		}
		private void taskTrayIn() {
			WindowState = FormWindowState.Minimized;
			notifyIcon1.Visible = true;
			notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
			notifyIcon1.BalloonTipText = Application.ProductName;
			notifyIcon1.Text = notifyIcon1.BalloonTipText;
			notifyIcon1.ShowBalloonTip(500);
			ShowInTaskbar = false;
			// Opacity 0 with ShowInTaskbar false hides the window while it stays open.
			Opacity = 0;
		}
		private void taskTrayOut() {
			Visible = true;
			WindowState = FormWindowState.Normal;
			notifyIcon1.Visible = false;
			Opacity = 100;
			ShowInTaskbar = true;
			Activate();
		}

		//フォームを閉じるときの処理
		private void form_FormClosing(object sender, FormClosingEventArgs e) {
			//シャットダウンと常駐終了以外はフォームを閉じずタスクトレイに格納する
			if ((e.CloseReason != CloseReason.WindowsShutDown) && (!quit)) {
				taskTrayIn();
				e.Cancel = true;
			} else {
				notifyIcon1.Visible = false;
			}
		}

		#endregion
		//
		private void button2_click(object sender, EventArgs e) {
			taskTrayIn();
		}
		private void button3_click(object sender, EventArgs e) {
			quit = true;
			Close();
		}
		private void timer1_tick(object sender, EventArgs e) {
			timer1.Enabled = false;
			timer3.Enabled = true;
		}
		private void timer3_tick(object sender, EventArgs e) {
			// Turned off during the check, so the next 10-second wait starts only after this check
			// finishes.
			timer3.Enabled = false;
			if (Process.GetProcessesByName(SERVERPROG).Length != 0) {
				if (!checkserver()) restartserver();
			} else {
				if (v6.lenDir("telbevex4server.exe")) {
					//起動のみ。Ｗｉｎｄｏｗｓによる起動待ち。
					try {
						// Any exception from starting the process is ignored, and the liveness
						// check below still runs.
						Process.Start("telbevex4server.exe");
					} catch (Exception) {
					}
					if (!checkserver()) restartserver();
				} else {
					v6.sxMsgBoxCritical("TELBEVEX4SERVER.EXE NOT FOUND ", "ERROR");
				}
			}
			timer3.Enabled = true;
		}
		//サーバー生存チェック
		private bool checkserver() {
			// Only a reply starting with "OK" counts as alive. For example, "OK\r\n" passes, while
			// "NG" or an empty reply leads timer3_tick to request a restart.
			return tcp.tcpSendWithResponce(hostip, SERVERCHECKPORT, "CHK\r\n").StartsWith("OK");
		}
		private bool restartserver() {
			return tcp.tcpSendWithResponce(hostip, SERVERCHECKPORT, "RESTART\r\n").StartsWith("OK");
		}
	}
}

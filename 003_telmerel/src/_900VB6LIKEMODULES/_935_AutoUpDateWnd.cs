/*
 * Shows a small borderless, 75%-opaque, topmost window at the top-right of the primary screen
 * while a BackgroundWorker checks for and optionally fetches an update. FormShown starts the
 * worker. dowork checks connectivity, then Chk compares the server's latest date string with the
 * local one, may ask the user, and calls download. download fetches a zip into the temp folder,
 * extracts it, and sets DownLoad and DownLoadPath when upd.exe is present. When the worker ends,
 * complete closes the window. Worker-side UI changes go through Invoke, while the WebClient
 * completion only sets a flag that download polls.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES {

    public partial class _935_AutoUpDateWnd : Form {

        private const string wndtxt = "最新版の更新";
        private readonly string WebBase = "";
        private readonly string appKey = "";
        private readonly string latestupdate = "";
        private _900_VB6Modules v6;
        /// <summary>
        /// Set only by downloadClient_DownloadFileCompleted, which runs after success, error or
        /// cancel alike, so download uses it only to stop waiting.
        /// </summary>
        private bool downloadComplete;
        private WebClient downloadClient = new WebClient();
        private BackgroundWorker bkw = new BackgroundWorker();

        private bool msgChk;
        private _935_AutoUpDate _upd;
        private IWin32Window wnd;
        private Image LoadIcon;

        /// <summary>
        /// Becomes true only when extraction had no write failures and upd.exe was found;
        /// DownLoadPath is set at the same moment.
        /// </summary>
        public bool DownLoad { get; set; }

        public string DownLoadPath { get; set; }

        /// <summary>
        /// Filled by Chk with the server's reply whenever that reply does not start with "NG", even
        /// when it is not newer than the local value.
        /// </summary>
        public string DownLoadLatestDate { get; set; }

        public _935_AutoUpDateWnd(string _webbase, string _appkey, string _lastestupdate, bool _msgChk,
                                    Image _loadericon, _900_VB6Modules _v6, IWin32Window _wnd) {
            InitializeComponent();

            WebBase = _webbase;
            appKey = _appkey;
            DownLoad = false;
            DownLoadPath = "";
            DownLoadLatestDate = "";
            latestupdate = _lastestupdate;
            msgChk = _msgChk;
            v6 = _v6;
            wnd = _wnd;
            LoadIcon = _loadericon;

            // _upd receives this window; Chk asks it for the server's latest date.
            _upd = new _935_AutoUpDate(_loadericon, _v6, this);
            TopMost = true;
            try {
                // Places the window flush to the right edge: on a 1920-px-wide screen with the
                // 200-px borderless width, _x is 1720. If this throws, the default location stays,
                // but finally still shows the preparing text, lowers the label 7 px and hides the
                // bar; download later raises the label by 7 again.
                Rectangle scrRect = Screen.PrimaryScreen.Bounds;
                int _x = scrRect.Width - this.Width;
                this.Location = new Point(_x, 0);
                this.TopMost = true;
            } catch (Exception) {
            } finally {
                label1.Text = "準備中・・・";
                label1.Location = new Point(label1.Location.X, label1.Location.Y + 7);
                PB1.Visible = false;
            }

            bkw.WorkerReportsProgress = true;
            bkw.DoWork += dowork;
            bkw.RunWorkerCompleted += complete;
            bkw.ProgressChanged += progresschange;
            // The check starts only from FormShown, so the window is visible and painted before
            // any network work begins.
            Shown += FormShown;
            downloadClient.DownloadProgressChanged += downloadClient_DownloadProgressChanged;
            downloadClient.DownloadFileCompleted += downloadClient_DownloadFileCompleted;
        }

        private void FormShown(object sender, EventArgs e) {
            pictureBox1.Image = LoadIcon;

            label1.Text = "最新版をﾁｪｯｸ中・・・";
            label1.Refresh();

            Refresh();
            // Pumps pending paints so the icon and checking text appear before the worker takes
            // over.
            Application.DoEvents();

            // Mono posts every WinForms completion to its first UI thread, which waits in _935_AutoUpDate.update for
            // this window: with no context here the worker completes on the pool and Close reaches this window's thread.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            bkw.RunWorkerAsync();
            Application.DoEvents();
            // Invoke marshals to this window's thread to reactivate the caller's window; _wnd is
            // cast to Form, so only a Form may be passed there.
            Invoke(new formDelegate(() => {
                if (wnd != null) {
                    ((Form)wnd).Activate();
                }
            }));
        }

        /// <summary>
        /// Runs on a pool thread. Message boxes appear only when msgChk is true, so with it false
        /// every outcome is silent. Every branch returns normally, which lets complete close the
        /// window.
        /// </summary>
        private void dowork(object sender, DoWorkEventArgs e) {
            if (v6.chkInterNet()) {
                if (Chk()) {
                    bool chk = true;
                    if (msgChk) {
                        // Only DialogResult.OK counts as consent; any other answer skips the
                        // download.
                        chk = (v6.sxMsgBoxYesNo("最新版が提供されています。\r\n今すぐ更新しますか？",
                            wndtxt) == DialogResult.OK); /*1:OK,2:ｷｬﾝｾﾙ*/
                    }
                    if (chk) {
                        download();
                        // Checks the DownLoad property rather than download's return value; both
                        // are set together, so they agree.
                        if (!DownLoad && msgChk) {
                            v6.sxMsgBoxCritical("ダウンロードに失敗しました。\r\n(中止します)",
                                wndtxt);
                        }
                    }
                } else {
                    if (msgChk) {
                        v6.sxMsgBoxInfo(
                            "最新版は提供されていません\r\n現在最新の状態です。", wndtxt);
                    }
                }
            } else {
                if (msgChk) {
                    v6.sxMsgBoxCritical(
                        "インターネット通信ができません。\r\n(中止します)",
                        wndtxt);
                }
            }
        }
        private void progresschange(object sender, ProgressChangedEventArgs e) {
            Refresh();
            Application.DoEvents();
        }
        /// <summary>
        /// Runs after dowork returns, or after it throws, so the window always closes once the
        /// worker ends.
        /// </summary>
        private void complete(object sender, RunWorkerCompletedEventArgs e) {
            this.Close();
        }
        /// <summary>
        /// A reply starting with "NG" means no update. Otherwise the reply must sort after the
        /// local value under string.CompareTo: "0102" against "0101" gives a positive result, so
        /// this returns true, while identical strings give 0 and false.
        /// </summary>
        private bool Chk() {
            bool refval = false;
            string latestD = _upd.GetLatestupdate(appKey);
            if (!latestD.StartsWith("NG")) {
                DownLoadLatestDate = latestD;
                if (DownLoadLatestDate.CompareTo(latestupdate) > 0) {
                    refval = true;
                }
            }
            return refval;
        }

        private bool download() {
            bool refval = false;

            // download runs on the worker thread, so control changes go through Invoke. This
            // raises the label back by the 7 px the constructor added and resets the bar to 0 of
            // 100.
            Invoke(new formDelegate(() => {
                label1.Text = "ダウンロード中・・・";
                label1.Location = new Point(label1.Location.X, label1.Location.Y - 7);
                // ﾌﾟﾛｸﾞﾚｽﾊﾞｰの初期化
                PB1.Minimum = 0;          // 最小値を設定
                PB1.Maximum = 100;        // 最大値を設定
                PB1.Value = 0;            // 現在の値を設定
                PB1.Visible = true;
                Refresh();
                Application.DoEvents();
            }));
            // The folder is the temp path plus appKey plus "upd", and the archive uses the same
            // name plus ".zip"; any earlier archive is passed to v6.kill first.
            string url = WebBase + @"/SimpleDownload?appkey=" + appKey;
            string savefolder = System.IO.Path.GetTempPath() + appKey + "upd";
            string uppath = savefolder + ".zip";
            v6.kill(uppath);
            // As in FormShown: this pool thread may still hold the WinForms context of earlier work, which would post
            // the completion to the UI thread that waits for this window.
            System.Threading.SynchronizationContext.SetSynchronizationContext(null);
            downloadClient.DownloadFileAsync(new Uri(url), uppath);
            // Polls every 10 ms until the completion flag is set. Progress events Invoke onto this
            // window's thread in the meantime.
            while (true) {
                if (downloadComplete) { break; } else {
                    v6.sleep(10);
                    Application.DoEvents();
                }
            }
            // Extraction runs only when v6.lenDir accepts the downloaded zip. savefolder goes
            // through v6.kill and v6.mkFolder first.
            if (v6.lenDir(uppath)) {
                //解凍処理
                v6.kill(savefolder);
                v6.mkFolder(savefolder);
                Application.DoEvents();
                bool chk = true;
                try {
                    using (_902_ZipArchiveNonDll archive =
                        _902_ZipArchiveNonDll.OpenOnFile(
                            uppath, System.IO.FileMode.Open,
                            System.IO.FileAccess.Read, System.IO.FileShare.Read, false)) {
                        // Each entry is buffered fully in memory in 65535-byte reads, then written
                        // in one block. v6.getShortFileName flattens the entry into savefolder. A
                        // failed write clears chk, but the loop continues with the remaining
                        // entries.
                        foreach (_902_ZipArchiveNonDll.ZipFileInfo entry in archive.Files) {
                            using (System.IO.Stream stream = entry.GetStream(System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                                byte[] buf = new byte[65535];
                                using (
                                    System.IO.MemoryStream outMemoryStream =
                                    new System.IO.MemoryStream()) {
                                    int read;
                                    while (true) {
                                        read = stream.Read(buf, 0, buf.Length);
                                        if (read <= 0) {
                                            break;
                                        }
                                        outMemoryStream.Write(
                                            buf, 0, read);
                                    }

                                    string outfile = savefolder + @"\" + v6.getShortFileName(entry.Name);
                                    try {
                                        using (System.IO.FileStream outFileStream =
                                            new System.IO.FileStream(
                                            outfile,
                                            System.IO.FileMode.Create)) {
                                            var onebuff =
                                            new byte[outMemoryStream.Length];
                                            outMemoryStream.Seek(
                                                0, System.IO.SeekOrigin.Begin);
                                            outMemoryStream.Read(
                                                onebuff, 0, onebuff.Length);
                                            outFileStream.Write(
                                                onebuff, 0, onebuff.Length);
                                            outFileStream.Close();
                                        }
                                    } catch (System.Exception) {
                                        chk = false;
                                    }
                                }
                            }
                        }
                    }
                    //解凍されているかの確認をして，されている場合は起動準備

                    string updfile = savefolder + @"\upd.exe";
                    // The non-short-circuit & evaluates both sides; success needs upd.exe plus
                    // every write having succeeded. An exception opening or reading the archive
                    // skips this and leaves DownLoad false.
                    if (v6.lenDir(updfile) & chk) {
                        this.DownLoadPath = updfile;
                        this.DownLoad = true;
                        refval = true;
                    }
                } catch (System.Exception) {
                }
            }
            return refval;
        }

        // ダウンロードの進捗を表示するメソッドを定義します。
        private void downloadClient_DownloadProgressChanged(
            object sender, DownloadProgressChangedEventArgs e) {
            Invoke(new formDelegate(() => {
                // ProgressPercentage runs 0–100, matching the Maximum set in download.
                PB1.Value = e.ProgressPercentage;
            }));
        }

        // ダウンロード完了時の処理を行うメソッドを定義します。
        private void downloadClient_DownloadFileCompleted(
            object sender, AsyncCompletedEventArgs e) {
            // No error check is made here; a failed download is caught later only by the v6.lenDir
            // checks on the zip and upd.exe.
            this.downloadComplete = true;
        }
    }
}

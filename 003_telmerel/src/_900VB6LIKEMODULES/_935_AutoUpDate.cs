/*
 * Checks a web update server for a newer build of one of several registered applications,
 * downloads it through a dialog, and hands off to a separate updater that copies the files over
 * the installed program. The class records progress under a registry-style key tree through
 * v6._getini and v6._putini. Per-application values (last check time, last update date, downloaded
 * program path) live under Regbase. The handoff values (EXENAME, EXEPATH, APPKEY) live under the
 * shared REGBASE, so UpdExecute can find the target program without knowing which application it
 * is. It can also upload a zip to the server and keep per-application file lists in a local CSV.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class _935_AutoUpDate
    {
        /// <summary>
        /// Each member's integer value is the index into appkeys, appnames and bkcolors. Adding a
        /// member therefore needs an entry at the same position in all three arrays.
        /// </summary>
        public enum APPKEY
        {
            JDC3KOUROU,                 //JDC３厚労省版
            JDC3KOUROU2,                //JDC３政府統計用
            JDC3WSCLIENT,               //JDC３WSクライアント
            JDC3WSAPP,                  //WS app
            SUKE7,                      //助太刀プロ７
            IXBERIAHOUSEI,
            NORBETOR,
            VALRANIA,                     //受注出荷
            PELDENEX,
            CALNEREX,
            TWGKENSA,                   //検査
            TWGSYUKKA,                  //出荷
            DAISEIOT4,                  //助４IOT
            BELRAVEL,                        //外注
            JALVIMEX,                        //棚卸
            QDELI5,                     //Qデリ5
            QDELI5INVOICE,              //Qデリ五請求書支払
            SPD9BELVEVO,                    //助プロ9
            FS3,                        //医師会連携支援
            KYAKUSHITSUKUN2,            //客室くん
            PELDENEX2,
            DALTEVIA,                     //助プロ９
            MTRACKING,                  //GPS
            DAISEJALROVIKTCPRINT,        //銘板印刷
            SOLVITRA,
            HOKKENOSEWORK,              //おせわ〜く
        }

        /// <summary>
        /// Server-side key strings, in enum order. AppKeyName, GetAppKey and GetBackColor look
        /// entries up by position.
        /// </summary>
        private static string[] appkeys = { "JDC3KOUROU",
            "JDC3KOUROU2",
            "JDC3WSCLIENT",
            "JDC3WSAPP",
            "SUKE7",
            "IXBERIAHOUSEI",
            "NORBETOR",
            "VALRANIA",
            "PELDENEX",
            "CALNEREX",
            "TWGKENSA",
            "TWGSYUKKA",
            "DAISEIOT4",
            "BELRAVEL",
            "JALVIMEX",
            "QDELI5",
            "QDELI5INVOICE",
            "SPD9BELVEVO",
            "FS3",
            "KYAKUSHITSUKUN2",
            "PELDENEX2",
            "DALTEVIA",
            "MTRACKING",
            "DAISEJALROVIKTCPRINT",
            "SOLVITRA",
            "HOKKENOSW"
        };

        /// <summary>
        /// Display names in enum order, returned by AppName.
        /// </summary>
        private static string[] appnames = { "JDC3厚労省妥結",
            "JDC3政府統計",
            "JDC3 WSクライアント",
            "WS APP",
            "助っ人プロ７",
            "青葉縫製業務システム",
            "若葉予約管理システム",
            "ミドリ食品受注出荷",
            "PELDENEX",
            "東山エンジニアリング",
            "TWG検査",
            "TWG出荷",
            "助４IOT",
            "西川外注管理",
            "西川棚卸",
            "Qデリ5",
            "Qデリ5仕入在庫",
            "助プロ9南部ゴム",
            "中央医師会連携支援",
            "客室くん",
            "PELDENEX2",
            "助プロ9大和",
            "北野鋼材GPS",
            "BELDETIX 東和銘板印刷",
            "大和加青葉",
            "東山おせわ～く"
        };

        /// <summary>
        /// Dialog background colours in enum order, picked by GetBackColor from the position of the
        /// matching appkeys entry.
        /// </summary>
        private static Color[] bkcolors = { Color.Peru,
            Color.DarkGoldenrod,
            Color.DarkCyan,
            Color.DimGray,
            Color.RoyalBlue,
            Color.ForestGreen,
            Color.Pink,
            Color.DarkOrange,
            Color.DarkMagenta,
            Color.ForestGreen,
            Color.RoyalBlue,
            Color.SeaGreen,
            Color.RoyalBlue,     //助プロ
            Color.ForestGreen,     //外注
            Color.ForestGreen,     //棚卸
            Color.DarkOrange,   //Qデリ5
            Color.ForestGreen,  //Qデリ5仕入在庫
            Color.RoyalBlue,    //助プロ９
            Color.DimGray,      //医師会連携支援
            Color.ForestGreen,   //客室くん
            Color.Pink,
            Color.DarkOrange,   //助プロ
            Color.RoyalBlue,
            Color.ForestGreen,
            Color.Pink,
            Color.DarkOrange
        };


        // QDELI_UPDATEURL points the update site at another server (the stand-in on this machine).
        private static readonly string WEBBASE = Environment.GetEnvironmentVariable("QDELI_UPDATEURL") ?? "http://update.example/user/";
        /// <summary>
        /// Per-application keys are built as REGBASE + key + "\\", and the updater handoff values
        /// are stored directly under REGBASE.
        /// </summary>
        private const string REGBASE = "SOFTWARE\\MITEBEX\\";
        /// <summary>
        /// Zero or a negative value disables the interval test in UpdateChk, so every call then
        /// runs a check.
        /// </summary>
        private const int UPDATECHECKINTERVAL = 14;                             //アップデートのチェック間隔 （日）

        /// <summary>
        /// Sent as the "pw" field with both the latest-update query and the upload.
        /// </summary>
        public const string PW = "YOUR_PASSWORD";
        public const string UpgProg = "upd.exe";

        public string WebBase { get; set; }
        private IWin32Window windw;
        public string AppKey { get; set; }
        public string Regbase { get; set; }
        public Image LoaderIcon { get; set; }
        public int UpdateChekcInterval { get; set; }
        public _900_VB6Modules v6 { get; set; }
        public bool IsDownLoad { get; set; }
        public Color BackColor { get; set; }

        /// <summary>
        /// The constructors without an application key pass an empty AppKey and Regbase.
        /// GetBackColor finds no match for the empty key, so the colour falls back to DimGray.
        /// </summary>
        public _935_AutoUpDate(Image _loadericon, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, "", "", _loadericon, UPDATECHECKINTERVAL, _v6, _wnd)
        {
        }
        /// <summary>
        /// AppKey comes from the appkeys table, while the registry path uses the enum member's own
        /// name. For HOKKENOSEWORK these two strings differ.
        /// </summary>
        public _935_AutoUpDate(_935_AutoUpDate.APPKEY _appkey, Image _loadericon, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, appkeys[(int)_appkey], REGBASE + _appkey.ToString() + "\\", _loadericon, UPDATECHECKINTERVAL, _v6, _wnd)
        {
        }
        public _935_AutoUpDate(string _appkey, Image _loadericon, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, _appkey, REGBASE + _appkey + "\\", _loadericon, UPDATECHECKINTERVAL, _v6, _wnd)
        {
        }

        public _935_AutoUpDate(Image _loadericon, int _updatecheckinterval, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, "", "", _loadericon, _updatecheckinterval, _v6, _wnd)
        {
        }
        public _935_AutoUpDate(_935_AutoUpDate.APPKEY _appkey, Image _loadericon, int _updatecheckinterval, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, appkeys[(int)_appkey], REGBASE + _appkey.ToString() + "\\", _loadericon, _updatecheckinterval, _v6, _wnd)
        {
        }
        public _935_AutoUpDate(string _appkey, Image _loadericon, int _updatecheckinterval, _900_VB6Modules _v6, IWin32Window _wnd) : this(WEBBASE, _appkey, REGBASE + _appkey + "\\", _loadericon, _updatecheckinterval, _v6, _wnd)
        {
        }

        /// <summary>
        /// All other constructors chain here. Only this one sets WebBase to something other than
        /// WEBBASE.
        /// </summary>
        public _935_AutoUpDate(string _webbase, string _appkey, string _regbase, Image _loadericon, int updatecheckinterval, _900_VB6Modules _v6, IWin32Window _wnd)
        {
            WebBase = _webbase;
            AppKey = _appkey;
            Regbase = _regbase;
            LoaderIcon = _loadericon;
            UpdateChekcInterval = updatecheckinterval;
            BackColor = GetBackColor(_appkey);
            v6 = _v6;
            windw = _wnd;
            IsDownLoad = false;
        }


        /// <summary>
        /// アップデートチェック条件による、アップデートチェク実行
        /// </summary>
        public bool UpdateChk()
        {
            // Runs a check only when the stored interval has passed, and never auto-starts the
            // updater.
            return UpdateChk( false);
        }
        /// <summary>
        /// With force false, the check is skipped when a last-check time is stored, the interval is
        /// positive, and v6.dateSpan of that time and interval compares greater than
        /// v6.timeToDay(). With force true, that test is bypassed. A successful download is then
        /// followed by a confirmation prompt and, on approval, by launching the downloaded program.
        /// The check time is written whether or not anything was downloaded.
        /// </summary>
        public bool UpdateChk(bool force)
        {
            bool rc = false;

            bool IsRun = true;
            if (!force)
            {
                string _dt = v6._getini(Regbase + "\\AUTOUPDATE", "LATESTUPDATECHECK");
                if (_dt.Length > 0 && UpdateChekcInterval > 0)
                {
                    if (v6.dateSpan(_dt, UpdateChekcInterval).CompareTo(v6.timeToDay()) > 0)
                    {
                        IsRun = false;
                    }
                }
            }

            if (IsRun)
            {
                rc = update(force);
                v6._putini(Regbase + "\\AUTOUPDATE", "LATESTUPDATECHECK", v6.timeNow());
                if (rc & force)
                {
                    if (UpdateInquiry())
                    {
                        Update();
                    }
                }
            }
            return rc;
        }
        //--
        private bool update(bool force)
        {
            var task = Task.Factory.StartNew(() =>
            {
                Image icon = LoaderIcon;
                // The stored LATESTUPDATE value goes to the dialog, and a new one is saved below
                // only after a download.
                _935_AutoUpDateWnd fm = new _935_AutoUpDateWnd(WebBase, AppKey, v6._getini(Regbase + "\\AUTOUPDATE", "LATESTUPDATE"), force, icon, v6, windw);
                fm.ShowDialog();

                // Paths are recorded only when v6.lenDir accepts the downloaded path, though the
                // return value still follows fm.DownLoad alone.
                if( fm.DownLoad && v6.lenDir(fm.DownLoadPath))
                {
                    v6._putini(Regbase + "\\AUTOUPDATE", "UPDATEPROGRAM", fm.DownLoadPath);
                    v6._putini(Regbase + "\\AUTOUPDATE", "LATESTUPDATE", fm.DownLoadLatestDate);

                    // These shared keys name the running program so the updater can wait for it to
                    // exit and copy into its folder.
                    v6._putini(REGBASE + "\\AUTOUPDATE", "EXENAME", Application.ProductName);
                    v6._putini(REGBASE + "\\AUTOUPDATE", "EXEPATH", Application.StartupPath);
                    v6._putini(REGBASE + "\\AUTOUPDATE", "APPKEY", AppKey);
                }
                return fm.DownLoad;
            });
            return task.Result;
        }
        //----
        /// <summary>
        /// 自動アップデートプログラムがダウンロードされているかどうかをチェックする
        /// </summary>
        public bool UpdateInquiryCheck()
        {
            // True when v6.lenDir accepts the path saved as UPDATEPROGRAM by a previous download.
            return v6.lenDir(UpdateProgram());
        }
        /// <summary>
        /// ユーザー確認の上、自動アップデートをする
        /// </summary>
        public bool UpdateInquiry()

        {
            // Returns true, and writes the handoff keys, only when a download is present and the
            // prompt returns DialogResult.OK. Launching is left to the caller through Update.
            bool rc = false;

            if ( UpdateInquiryCheck() && v6.sxMsgBoxYesNo("最新版をダウンロードしました。\n今すぐ更新しますか？", true, "UPDATE")== System.Windows.Forms.DialogResult.OK)
            {
                v6._putini(REGBASE + "\\AUTOUPDATE", "EXENAME", Application.ProductName);
                v6._putini(REGBASE + "\\AUTOUPDATE", "EXEPATH", Application.StartupPath);
                v6._putini(REGBASE + "\\AUTOUPDATE", "APPKEY", AppKey);
                rc = true;
            }
            return rc;
        }
        /// <summary>
        /// ユーザー確認なしで、自動アップデートをする
        /// </summary>
        public bool UpdateInquiry2()

        {
            // Same handoff as UpdateInquiry, but only an information box is shown and no choice is
            // offered.
            bool rc = false;

            if (UpdateInquiryCheck())
            {
                v6.sxMsgBoxInfo("最新版をダウンロードしました。\n更新します。", true, "UPDATE");
                v6._putini(REGBASE + "\\AUTOUPDATE", "EXENAME", Application.ProductName);
                v6._putini(REGBASE + "\\AUTOUPDATE", "EXEPATH", Application.StartupPath);
                v6._putini(REGBASE + "\\AUTOUPDATE", "APPKEY", AppKey);
                rc = true;
            }
            return rc;
        }

        public string UpdateProgram()
        {
            return v6._getini(Regbase + "\\AUTOUPDATE", "UPDATEPROGRAM");
        }
        public void Update()

        {
            // Does nothing when no downloaded program is recorded. A launch failure is reported in
            // a message box rather than thrown.
            if (v6.lenDir(UpdateProgram()))
            {
                try
                {
                    System.Diagnostics.Process.Start(UpdateProgram());
                }
                catch (Exception)
                {
                    v6.sxMsgBoxCritical("更新に失敗しました。", "UPDTATE");
                }
            }
        }

        public string GetLatestupdate(_935_AutoUpDate.APPKEY ap)
        {
            return GetLatestupdate(AppKeyName(ap));
        }
        /// <summary>
        /// Posts appkey and pw as form fields to WebBase + "/SimpleLatestUpdate" with a 30-second
        /// timeout and returns the response body as text. Any failure, including a timeout, yields
        /// an empty string.
        /// </summary>
        public string GetLatestupdate(string apkey)
        {
            string rc = "";
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(30000);
                    var values = new Dictionary<string, string>
                    {
                        { "appkey", apkey },
                        { "pw", _935_AutoUpDate.PW }
                    };
                    using (var content = new FormUrlEncodedContent(values))
                    { 
                        var task = client.PostAsync(new Uri(WebBase+"/SimpleLatestUpdate"), content);
                        rc = task.Result.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception)
            {
            }
            return rc;
        }
        /// <summary>
        /// Runs inside the downloaded updater. It reads the target from the shared handoff keys,
        /// waits for that program to exit, copies its own folder over the target folder, then
        /// clears the keys.
        /// </summary>
        public void UpdExecute()
        {
            string exenm = v6._getini(REGBASE + "\\AUTOUPDATE", "EXENAME");
            string exepath = v6._getini(REGBASE + "\\AUTOUPDATE", "EXEPATH");

            //起動中プロセスのチェック
            bool flg = true;
            // Polls up to 600 times with a 100 ms sleep, so about 60 seconds, while any process
            // whose name matches EXENAME case-insensitively is still running.
            for (int i = 0; flg && i < 600; i++)       //60秒間　ループ
            {
                var pcs = System.Diagnostics.Process.GetProcesses();
                flg = false;
                foreach (var process in pcs)
                {
                    // Reading a process name can throw for processes that have already exited.
                    // Those are skipped.
                    try
                    {
                        if (process.ProcessName.ToUpper().Equals(exenm.ToUpper()))
                        {
                            flg = true;
                            break;
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                v6.sleep(100);
                Application.DoEvents();
            }
            // The target is still running after the wait, so nothing is copied.
            if (flg)
            {
                v6.sxMsgBoxCritical("更新に失敗しました。", "UPDTATE");
                return;
            }

            //指定フォルダのファイルコピー
            flg = true;
            // Every file in this program's folder is copied except those whose base name equals
            // this program's own ProductName. Existing target files are deleted first.
            foreach (var file in Directory.GetFiles(Application.StartupPath, "*.*"))
            {
                if (!v6.getFileNameWithoutExtention(file).ToUpper().Equals(Application.ProductName.ToUpper()))
                {
                    var ss = exepath + "\\" + v6.getShortFileName(file);
                    try
                    {
                        if(v6.lenDir(ss))
                            File.Delete(ss);
                        Application.DoEvents();
                        File.Copy(file,ss);
                    }
                    catch (Exception)
                    {
                        // A failed file does not stop the loop, so the remaining files are still
                        // copied before failure is reported.
                        flg = false;
                    }
                }
            }
            if (!flg)
            {
                v6.sxMsgBoxCritical("更新に失敗しました。", "UPDTATE");
                return;
            }
            v6.sxMsgBoxInfo("更新しました。\r\n再度、起動してご利用ください。", "UPDTATE");
            // Clearing these keys means UpdateInquiryCheck and Update find no pending program
            // afterwards.
            v6._putini(REGBASE + "\\AUTOUPDATE", "APPKEY", "");
            v6._putini(REGBASE + "\\AUTOUPDATE", "EXENAME", "");
            v6._putini(REGBASE + "\\AUTOUPDATE", "EXEPATH", "");
            v6._putini(Regbase + "\\AUTOUPDATE", "UPDATEPROGRAM", "");
        }

        //---------

        private List<string> preferencefiles { get; set; }
        /// <summary>
        /// njcappmanager2.dat is a two-column CSV of enum integer and entry. For QDELI5, whose
        /// value is 15, a row "15,a.txt" yields "a.txt". Rows without exactly two columns are
        /// ignored.
        /// </summary>
        public List<string> PreferenceGet(_935_AutoUpDate.APPKEY appkey)
        {
            List<string> lst = new List<string>();
            string path =Application.StartupPath + "\\njcappmanager2.dat";
            Csv csv = new Csv();
            csv.Clear();
            csv.Load(path);
            foreach (List<string> cl in csv.LoadData)
            {
                if (cl.Count == 2)
                {
                    if (v6.intValue(cl[0]) == (int)appkey)
                    {
                        lst.Add(cl[1]);
                    }
                }
            }

            return lst;
        }
        /// <summary>
        /// Rewrites the whole file. Rows of other applications are kept, every existing row for
        /// appkey is dropped, and one row per entry in files is appended. The old file is deleted
        /// before saving. Rows that do not have two columns are not carried over.
        /// </summary>
        public void PreferencePut(_935_AutoUpDate.APPKEY appkey,List<string> files)
        {
            string path = Application.StartupPath + "\\njcappmanager2.dat";
            Csv csv = new Csv();
            csv.Clear();

            Csv csv2 = new Csv();
            csv2.Clear();
            csv2.Load(path);
            foreach (List<string> cl in csv2.LoadData)
            {
                if (cl.Count == 2)
                {
                    if (v6.intValue(cl[0]) != (int)appkey)
                    {
                        csv.Add(new object[] { cl[0], cl[1] });
                    }
                }
            }


            foreach (string fl in files)
            {
                csv.Add(new object[] { ((int)appkey).ToString(), fl });
            }
            v6.kill(path);
            csv.Save(path);
        }



        public string AppKeyName(_935_AutoUpDate.APPKEY ap)
        {
            return appkeys[(int)ap];
        }
        public string AppName(_935_AutoUpDate.APPKEY ap)
        {
            return appnames[(int)ap];
        }

        /// <summary>
        /// Linear search of appkeys. An unmatched string returns JDC3KOUROU (index 0), so an
        /// unknown key cannot be told apart from that application. A null argument throws.
        /// </summary>
        public _935_AutoUpDate.APPKEY GetAppKey(string appkey)
        {
            APPKEY rc = APPKEY.JDC3KOUROU;

            int u = 0;
            foreach (string s in appkeys)
            {
                if (appkey.Equals(s))
                {
                    rc = (APPKEY)u;
                    break;
                }
                u++;
            }
            return rc;
        }
        /// <summary>
        /// Uses the same search as GetAppKey, but an unmatched key gives DimGray instead of a
        /// default entry.
        /// </summary>
        public Color GetBackColor(string appkey)
        {
            Color rc = Color.DimGray;  ;

            int u = 0;
            foreach (string s in appkeys)
            {
                if (appkey.Equals(s))
                {
                    rc = bkcolors[u];
                    break;
                }
                u++;
            }
            return rc;
        }

        public bool Upload(APPKEY ap, string path)
        {
            return Upload(AppKeyName(ap), path);
        }
        /// <summary>
        /// Sends a multipart POST to WebBase + "/SimpleUpload" with "appkey" and "pw" text parts
        /// and the file as a zip part. The timeout is 900000 ms, which is 15 minutes. Returns true
        /// only when the body is exactly "OK". Any exception, such as a missing file or a timeout,
        /// returns false.
        /// </summary>
        public bool Upload(string apkey, string path)
        {
            bool rc = false;
            try
            {
                using (var client = new HttpClient())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(900000);
                    using (MultipartFormDataContent multiContent = new MultipartFormDataContent())
                    {
                        var values = new Dictionary<string, string>
                        {
                            { "appkey", apkey },
                            { "pw", _935_AutoUpDate.PW }
                        };


                        StringContent appkeyContent = new StringContent(apkey);
                        appkeyContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "appkey"
                        };
                        multiContent.Add(appkeyContent);

                        StringContent passwordContent = new StringContent(PW);
                        passwordContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                        {
                            Name = "pw"
                        };
                        multiContent.Add(passwordContent);

                        // The file stream must stay open until SendAsync has finished reading it,
                        // which is why the request is sent inside these using blocks.
                        using (FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read))
                        {
                            using (StreamContent fileUploadContent = new StreamContent(fileStream))
                            {
                                fileUploadContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("form-data")
                                {
                                    Name = "file",
                                    FileName = Path.GetFileName(path)
                                };
                                fileUploadContent.Headers.ContentType = new MediaTypeHeaderValue("application/zip");
                                multiContent.Add(fileUploadContent);

                                using (var request = new HttpRequestMessage(HttpMethod.Post, new Uri(WebBase + "/SimpleUpload")))
                                {
                                    request.Content = multiContent;
                                    using (var responseMessage = client.SendAsync(request).Result)
                                    using (var responseBody = responseMessage.Content.ReadAsStreamAsync().Result)
                                    using (var reader = new StreamReader(responseBody, Encoding.UTF8))
                                    {
                                        rc = reader.ReadToEnd().Equals("OK");
                                    }
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {

            }
            return rc;
        }
    }
}

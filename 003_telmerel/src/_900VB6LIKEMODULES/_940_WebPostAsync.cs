/*
 * Runs a multipart HTTP POST and makes the caller wait for its outcome while the Windows Forms
 * message loop keeps running. Fields and files are queued with Param and File. Post then copies
 * them into a _940_WebPostAsyncWnd shown over the owner form, or, when no form was given and a
 * network is available, into a _940_WebPostAsyncCore. Both receive PostComplete as their callback.
 * Post polls the postcompleted flag until that callback sets it, then returns Result, while
 * Response and ErrMessage hold the outcome of the last Post.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Threading;
using System.Net.NetworkInformation;

/**
HTTP POST 非同期クラス
*/
//---   namespace   ---//
namespace _900VB6LIKEMODULES
{
    //---   HTTPポスト   ---//
    public class _940_WebPostAsync : IDisposable
    {
        //---   定数定義   ---//
        public const string CONTENTTYPE_OCTET = "application/octet-stream";
        public const string CONTENTTYPE_ZIP = "application/zip";
        private Form fw;
        private Image ajaxloader;
        private string fwmessage;
        private bool cancelbutton;
        private bool postcompleted;

        public String RequestUrl {  get; set; }
        public int TimeOut { get; set; }
        public String Response { get; set; }
        public String ErrMessage { get; set; }
        public bool Result { get; set; }

        /// <summary>
        /// With no owner form, Post skips the window and sends through the core directly.
        /// </summary>
        public _940_WebPostAsync() :this(null, "", null, false) { }
        private NameValueCollection _param = new NameValueCollection();

        //---   ファイル用フィールド   ---//
        private class _File
        {
            public String name { get; set; }
            public String path { get; set; }
            public String contenttype { get; set; }
        }
        private List<_File> _files = new List<_File>();

        public _940_WebPostAsync(Form _f, string _fwmessage, Image _ajaxloader, bool _cancelbutton)
        {
            //
            this.RequestUrl = "";
            // In milliseconds, so 600000 is ten minutes. It is handed only to the window path.
            this.TimeOut = 600000;

            ParamClear();
            FileClear();
            this.Response = "";
            this.ErrMessage = "";
            this.Result = false;

            this.fw = _f;
            this.fwmessage = _fwmessage;
            this.ajaxloader = _ajaxloader;
            this.cancelbutton = _cancelbutton;

        }

        ~_940_WebPostAsync()
        {
            this.Dispose();
        }

        public void Dispose()
        {

        }

        //---   postパラメータ追加   ---//
        public void Param(string name, string value){
            // NameValueCollection keeps repeated names: Param("a","1") then Param("a","2") stores
            // both values, and Post sends each one as its own form field.
            _param.Add(name, value);
        }
        //---   postパラメータクリア   ---//
        public void ParamClear() {
            _param = new System.Collections.Specialized.NameValueCollection();
        }
        //---   ファイル添付   ---//
        public void File(string name, string path)
        {
            // Attachments without an explicit type go out as application/zip.
            File(name, path, CONTENTTYPE_ZIP);
        }
        //---   添付ファイル情報取得   ---//
        public void File(string name, string path, string contenttype)
        {
            _File info = new _File();
            info.name = name;
            info.path = path;
            info.contenttype = contenttype;
            _files.Add(info);
        }
        //---   ファイルフィールドクリア   ---//
        public void FileClear()
        {
            _files = new List<_File>();
        }
        //---   Post   ---//
        public bool Post() {
            //
            bool ret = false;

            // Reset before every call so a flag left true by an earlier Post cannot end the wait
            // at once. ErrMessage reads "NG" until the callback overwrites it.
            this.postcompleted = false;
            Response = "";
            ErrMessage = "NG";
            Result = false;

            if (this.fw != null) {
                //---   Ajax中を表示   ---//
                _940_WebPostAsyncWnd aw = new _940_WebPostAsyncWnd(this.fwmessage, this.ajaxloader, RequestUrl, new _940_WebPostAsyncWnd.Proc(PostComplete), this.fw, TimeOut, cancelbutton);

                ////---   提出項目追加   ---//
                aw.ParamClear();
                foreach (String name in _param.AllKeys) {
                    foreach (String value in _param.GetValues(name)) {
                        aw.Param(name, value);
                    }
                }
                //---   ファイルフィールドクリア   ---//
                aw.FileClear();
                foreach (_File info in _files) {
                    aw.File(info.name, info.path, info.contenttype);
                }
                // Shown as owned by fw, so it stays above the owner form.
                aw.Show(fw);

                // Blocks here until PostComplete sets postcompleted. DoEvents keeps the UI
                // painting and responding, and the short sleep keeps the loop from spinning at
                // full load.
                while (!postcompleted) {
                    Application.DoEvents();
                    try {
                        Thread.Sleep(1);
                    } catch(Exception) { }
                }

                ret = Result;

            } else if (NetworkInterface.GetIsNetworkAvailable()) {

                //---   通信可能かチェック   ---//
                try
                {
                    //---   HTTP post   ---//
                    using (_940_WebPostAsyncCore post = new _940_WebPostAsyncCore(new _940_WebPostAsyncCore.GetResponse(PostComplete))) {
                        // Only the URL is copied, so the core runs with its own TimeOut.
                        post.RequestUrl = RequestUrl;

                        //---   提出項目追加   ---//
                        post.ParamClear();
                        foreach (String name in _param.AllKeys) {
                            foreach (String value in _param.GetValues(name)) {
                                post.Param(name, value);
                            }
                        }

                        //---   ファイルフィールドクリア   ---//
                        post.FileClear();
                        foreach (_File info in _files) {
                            post.File(info.name, info.path, info.contenttype);
                        }

                        // Starts the request and returns. If setup fails, the core calls
                        // PostComplete before returning, so the wait below ends on its first
                        // check.
                        post.Post();

                        while (!postcompleted) {
                            Application.DoEvents();
                            try {
                                Thread.Sleep(10);
                            } catch (Exception) { }
                        }

                        ret = Result;
                    }

                } catch (Exception) { }

            } else {
                // Returns false without sending anything, and Response stays "".
                ErrMessage = "インターネットに接続されていません";
            }
            return ret;
        }

        /// <summary>
        /// Callback for both paths, and it may run on a worker thread. On failure Response becomes
        /// "NG" and ErrMessage takes the error text; on success ErrMessage is cleared.
        /// postcompleted is set last so the wait in Post ends only after the other fields are
        /// filled.
        /// </summary>
        private void PostComplete(Boolean result, String response, String errmessage)
        {
            Result = result;
            if (Result)
            {
                Response = response;
                ErrMessage = "";
            }
            else
            {
                Response = "NG";
                ErrMessage = errmessage;
            }
            postcompleted = true;
        }
    }
}

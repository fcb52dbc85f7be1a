/*
 * Builds and sends a multipart/form-data POST through HttpWebRequest's asynchronous calls and
 * reports the result through a GetResponse delegate. Post turns the text fields, each file's part
 * header and the closing boundary into byte arrays, sums them with the file lengths to set
 * ContentLength, and asks for the request stream. PostStreamCallBack writes those arrays and the
 * file contents in the same order, then starts the response and registers a timeout. PostComlete
 * reads the body as UTF-8. Failures caught in Post and in both callbacks are passed to grfunc with
 * false.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Cache;
using System.Collections.Generic;
using System.Collections.Specialized;

/**
HTTP POST Coreクラス
*/
//---   namespace   ---//
namespace _900VB6LIKEMODULES
{
    public class _940_WebPostAsyncCore : IDisposable
    {
        //---   定数定義   ---//
        public const int DEFAULTTIMEOUT = 10000;
        public const string CONTENTTYPE_OCTET = "application/octet-stream";
        public const string CONTENTTYPE_ZIP = "application/zip";

        /// <summary>
        /// May be null, in which case the outcome is left only in Response and ErrMessage.
        /// </summary>
        public GetResponse grfunc;

        /// <summary>
        /// Receives the success flag, the response body and the error text, in that order.
        /// </summary>
        public delegate void GetResponse(bool result, string message, string ErrMessage);
        public String RequestUrl { get; set; }	//	URL
	    public int TimeOut { get; set; }	//	タイムアウト
	    /// <summary>
	    /// When true, which is the default for the shorter constructors, Post adds an extra request
	    /// header with the value "jp".
	    /// </summary>
	    public bool Jp { get; set; }	//	日本語ヘッダー
        public String Response { get; set; }
        public String ErrMessage { get; set; }
        public String UserAgent { get; set; }

        public _940_WebPostAsyncCore(GetResponse _grfunc) : this("", _grfunc, DEFAULTTIMEOUT, true) { }
        public _940_WebPostAsyncCore(String requesturl, GetResponse _grfunc) : this(requesturl, _grfunc, DEFAULTTIMEOUT, true) { }
        public _940_WebPostAsyncCore(GetResponse _grfunc, int timeout) : this("", _grfunc, timeout, true) { }
        public _940_WebPostAsyncCore(String requesturl, GetResponse _grfunc, int timeout) : this(requesturl, _grfunc, timeout, true) { }

        public _940_WebPostAsyncCore(String _requesturl, GetResponse _grfunc, int timeout, bool jp)
        {
            //
            this.RequestUrl = _requesturl;
            this.TimeOut = timeout;
            this.Jp = jp;
            this.Response = "";
            this.ErrMessage = "";
            // Sent as the User-Agent of every request unless changed before Post.
            this.UserAgent = "MITEBEX";

            this.grfunc = _grfunc;
            this.posted = true;
        }
        ~_940_WebPostAsyncCore()
        {
            this.Dispose();
        }
        private NameValueCollection _param = new NameValueCollection();

        //---   ファイル用フィールド   ---//
        public class _File
        {
            public String name { get; set; }
            public String path { get; set; }
            public String contenttype { get; set; }
        }
        private List<_File> _files = new List<_File>();

        /// <summary>
        /// Post builds these arrays and PostStreamCallBack writes them. _files and the files on
        /// disk must therefore stay unchanged between the two calls, or the bytes written will not
        /// match ContentLength.
        /// </summary>
        private Byte[] post_startData;
        private Byte[] crlf;
        private List<Byte[]> post_headers;
        private Byte[] post_endData;
        /// <summary>
        /// True after construction and at each Post; set false only when writing the body fails.
        /// </summary>
        public Boolean posted;

        //---   postパラメータ追加   ---//
        public void Param(string name, string value){
            // Repeated names are kept, and Post emits one part for each value.
            _param.Add(name, value);
        }
        //---   postパラメータクリア   ---//
        public void ParamClear() {
            _param = new NameValueCollection();
        }
        //---   ファイル添付   ---//
        public void File(string name, string path)
        {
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
            bool ret = false;
            posted = true;
            try
            {
                //---   バウンダリ取得   ---//
                string boundary = Environment.TickCount.ToString();

                //---   HTTPリクエスト   ---//
                HttpWebRequest httpReq = (HttpWebRequest) WebRequest.Create(RequestUrl);
                //---   Method   ---//
                httpReq.Method = "POST";
                //---   UserAgent   ---//
                httpReq.UserAgent = UserAgent;
                // Both limits use the same milliseconds. The wait for the response is bounded
                // separately by the registered wait in PostStreamCallBack.
                httpReq.ReadWriteTimeout = TimeOut;
                httpReq.Timeout = TimeOut;
                // With no proxy, the request connects directly and ignores system proxy settings.
                httpReq.Proxy = null;
                // Stops any HTTP cache from serving or storing this request.
                httpReq.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
                if (Jp)
                {
                    NameValueCollection nv1 = new NameValueCollection();
                    nv1.Add("Accepts-Language", "jp");
                    httpReq.Headers.Add(nv1);
                }
                // Asks for the connection to close after the response instead of being reused.
                httpReq.KeepAlive = false;

                //--- ContentTypeを"multipart/form-data"に ---//
                httpReq.ContentType = "multipart/form-data; boundary=" + boundary;

                //---   提出項目追加   ---//
                string post = "";
                // Each value becomes "--b\r\nContent-Disposition: form-data;
                // name=\"n\"\r\n\r\nvalue\r\n". The text is then UTF-8 encoded, so non-ASCII names
                // and values count by bytes in ContentLength.
                foreach (String name in _param.AllKeys)
                {
                    foreach (String value in _param.GetValues(name)) {
                        post +=
                          "--" + boundary + "\r\n" +
                          "Content-Disposition: form-data; name=\"" + name + "\"\r\n\r\n" +
                          value + "\r\n";
                    }
                }
                post_startData = System.Text.Encoding.UTF8.GetBytes(post);
                crlf = System.Text.Encoding.UTF8.GetBytes("\r\n");

                post_headers = new List<Byte[]>();
		        //---   ファイルフィールダ   ---//
		        long filesize = 0;
                // Only the part headers are built here; the file bytes are read later. Each file
                // adds header bytes + file length + 2 for its trailing CRLF, so a 120-byte header
                // and a 1000-byte file add 1122.
                foreach (_File info in _files)
                {
                    //---   ファイル送信用データ   ---//
                    post =
                        "--" + boundary + "\r\n" +
                        "Content-Disposition: form-data; name=\"" + info.name + "\"; filename=\"" + Path.GetFileName(info.path) + "\"\r\n" +
                        "Content-Type: " + info.contenttype + "\r\n" +
                        "Content-Transfer-Encoding: binary\r\n\r\n";

                    Byte[] post_header = System.Text.Encoding.UTF8.GetBytes(post);
                    post_headers.Add(post_header);
                    // Throws for a missing file, which lands in the catch below and reaches grfunc
                    // before any request is sent.
                    long filepartlen = new FileInfo(info.path).Length;
                    filesize += post_header.Length + filepartlen + crlf.Length;
		        }

                //---   ファイルフィールド後の改行を加名   ---//
                post = "--" + boundary + "--\r\n";
                post_endData = Encoding.UTF8.GetBytes(post);

                //---   リクエストデータサイズを設定   ---//
                httpReq.ContentLength = post_startData.Length + filesize + post_endData.Length;

                // Returns at once. The body is written on a thread-pool thread in
                // PostStreamCallBack, with httpReq passed along as the state.
                httpReq.BeginGetRequestStream(new AsyncCallback(PostStreamCallBack), httpReq);

            } catch(Exception ex) {
                // Setup failures are reported synchronously, so grfunc can run before Post
                // returns.
                ErrMessage = ex.Message;
                if (grfunc != null) {
                    grfunc(false, Response, ErrMessage);
                }
            }
            return ret;
        }


        /// <summary>
        /// Writes the body in the order that was summed for ContentLength, then starts waiting for
        /// the response.
        /// </summary>
        private void PostStreamCallBack(IAsyncResult asynchronousResult) {
            HttpWebRequest httpReq = (HttpWebRequest)asynchronousResult.AsyncState;
            try
            {
                using (Stream stream = httpReq.EndGetRequestStream(asynchronousResult))
                {

                    stream.Write(post_startData, 0, post_startData.Length);

                    // Keeps post_headers aligned with _files, since Post filled both in the same
                    // order.
                    int i = 0;
                    foreach (_File info in _files)
                    {
                        stream.Write(post_headers[i], 0, post_headers[i].Length);
                        //---   ファイルを添付   ---//
                        using (FileStream fs = new FileStream(info.path, FileMode.Open, FileAccess.Read))
                        {
                            // The file is streamed in 4096-byte chunks, writing only the c bytes
                            // each Read returned; Read returns 0 only at end of file.
                            Byte[] w = new Byte[4096];

                            for (; ; )
                            {
                                int c = fs.Read(w, 0, w.Length);
                                if (c == 0)
                                {
                                    //---   読み込めなかったら終わり   ---//
                                    break;

                                }
                                else
                                {
                                    stream.Write(w, 0, c);
                                }
                            }
                            // Ends the file part before the next boundary, matching the
                            // crlf.Length counted for each file in Post.
                            stream.Write(crlf, 0, crlf.Length);
                        }
                        i++;
                    }

                    //---   終端をPOSTストリームへ書き込み   ---//
                    stream.Write(post_endData, 0, post_endData.Length);
                    // Closing finishes the request body before the response is requested.
                    stream.Close();

                    IAsyncResult ar = httpReq.BeginGetResponse(new AsyncCallback(PostComlete), httpReq);
                    // If the response handle is not signalled within TimeOut ms,
                    // ResponseTimeoutCallBack aborts the request. The pending BeginGetResponse
                    // then completes, and EndGetResponse in PostComlete throws, so a timeout still
                    // reaches grfunc as a failure. executeOnlyOnce makes the wait fire once.
                    System.Threading.ThreadPool.RegisterWaitForSingleObject(ar.AsyncWaitHandle, new System.Threading.WaitOrTimerCallback(ResponseTimeoutCallBack), httpReq, TimeOut, true);
                }
            } catch(Exception ex)
            {
                // Marks that the body could not be sent.
                posted = false;
                ErrMessage = ex.Message;
                if (grfunc != null)
                {
                    grfunc(false, Response, ErrMessage);
                }
            }
        }

        /// <summary>
        /// Runs once, either when the response arrives (timedOut false, nothing to do) or after
        /// TimeOut ms (abort).
        /// </summary>
        private static void ResponseTimeoutCallBack(object state, bool timedOut)
        {
            HttpWebRequest req = state as HttpWebRequest;
            if (timedOut && req != null)
            {
                req.Abort();
            }
        }

        //---   ポスト完了   ---//
        private void PostComlete(IAsyncResult result)
        {
            // Becomes true only after the whole body has been read.
            bool ret = false;
            HttpWebResponse httpres = null;
            try
            {
                //---   リクエスト   ---//
                httpres = (HttpWebResponse)((HttpWebRequest)result.AsyncState).EndGetResponse(result);
                using (Stream stream = httpres.GetResponseStream())
                {
                    using (StreamReader sr = new StreamReader(stream, Encoding.UTF8))
                    {
                        //---   応答   ---//
                        Response = sr.ReadToEnd();
                        ret = true;
                        sr.Close();
                    }
                    stream.Close();
                }
                httpres.Close();
            } catch(Exception ex) {
                ErrMessage = ex.Message;
                // A WebException for an HTTP error status carries the server's response, and
                // closing it releases the connection.
                WebException wex = ex as WebException;
                if (wex != null && wex.Response != null)
                {
                    wex.Response.Close();
                }
                if (httpres != null)
                {
                    httpres.Close();
                }
            }
            // Reached after success and after any caught error, on a thread-pool thread.
            if (grfunc != null) {
                grfunc(ret, Response, ErrMessage);
            }
        }

        public void Dispose()
        {

        }
    }
}

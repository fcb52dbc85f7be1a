/*
 * Sends form fields and files to a URL as one multipart/form-data POST and keeps the server's
 * reply text. Callers queue fields with Param and files with File, then call Post. Post builds the
 * field part and every file header in memory first. It adds up their byte lengths and the file
 * sizes so it can set an exact Content-Length. It then streams the body, optionally moves a
 * ProgressBar, and stores either Response or ErrMessage.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Net.Http.Headers;
using System.Net.Http;
using System.Net.Cache;
namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// Holds the queued fields and files between calls, so one instance can Post the same payload
    /// more than once.
    /// </summary>
    public class _940_WebPost : IDisposable
    {

        /// <summary>
        /// The shorter constructors pass 300000 for the timeout, which HttpWebRequest reads as
        /// milliseconds (five minutes), and true for Jp.
        /// </summary>
        public _940_WebPost() : this("", 300000, true)
        {
        }
        public _940_WebPost(string requesturl) : this(requesturl, 300000, true)
        {
        }
        public _940_WebPost(int timeout) : this("", timeout, true)
        {
        }
        public _940_WebPost(string requesturl, int timeout) : this(requesturl, timeout, true)
        {
        }
        public const string CONTENTTYPE_OCTET = "application/octet-stream";
        public const string CONTENTTYPE_ZIP = "application/zip";

        public string RequestUrl { get; set; }
        /// <summary>
        /// Used both as the overall request timeout and as the read/write timeout on the streams,
        /// in milliseconds.
        /// </summary>
        public int TimeOut { get; set; }
        /// <summary>
        /// When true, Post adds an extra request header set to "jp".
        /// </summary>
        public bool Jp { get; set; }
        public string Response { get; set; }
        public string ErrMessage { get; set; }
        public string UserAgent { get; set; }

        /// <summary>
        /// One queued upload: the form field name, the local path read at send time, and the
        /// Content-Type written in its part header.
        /// </summary>
        private class _File
        {
            public string name { get; set; }
            public string path { get; set; }
            public string contenttype { get; set; }
        }

        /// <summary>
        /// A NameValueCollection keeps repeated names, so several values under one key each become
        /// a separate form part.
        /// </summary>
        private NameValueCollection _param = new NameValueCollection();
        private List<_File> _files = new List<_File>();

        public _940_WebPost(string _requesturl, int timeout, bool jp)
        {
            RequestUrl = _requesturl;
            TimeOut = timeout;
            Jp = jp;
            Response = "";
            ErrMessage = "";
            UserAgent = "MITEBEX";
        }

        /// <summary>
        /// Adding an existing name adds a further value rather than replacing the old one.
        /// </summary>
        public void Param(string name, string value)
        {
            _param.Add(name, value);
        }

        /// <summary>
        /// Replaces the collection, so every field is dropped whatever arguments are passed.
        /// </summary>
        public void ParamClear(string name, string value)
        {
            _param = new NameValueCollection();
        }

        /// <summary>
        /// With no content type given, the file is labelled application/zip.
        /// </summary>
        public void File(string name, string path)
        {
            File(name, path, CONTENTTYPE_ZIP);
        }
        public void File(string name, string path, string contenttype)
        {
            _File a = new _File();
            a.name = name;
            a.path = path;
            a.contenttype = contenttype;
            _files.Add(a);
        }

        /// <summary>
        /// Drops every queued file regardless of the arguments.
        /// </summary>
        public void FileClear(string name, string value)
        {
            _files = new List<_File>();
        }

        public bool Post()
        {
            return Post(null);
        }

        /// <summary>
        /// Returns true only after a response body has been read into Response. Any exception is
        /// caught and its message goes to ErrMessage, so callers must check the return value rather
        /// than expect a throw.
        /// </summary>
        public bool Post(ProgressBar pb)
        {
            bool ret = false;
            try
            {
                // The boundary is a number taken from the system tick count, and it must not
                // appear inside any field value or file.
                string boundary = System.Environment.TickCount.ToString();
                Encoding enc = System.Text.Encoding.UTF8;
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(RequestUrl);
                req.Method = "POST";
                req.UserAgent = UserAgent;
                req.ReadWriteTimeout = TimeOut;
                req.Timeout = TimeOut;
                // A null proxy makes the request go straight to the host without a proxy.
                req.Proxy = null;
                req.CachePolicy = new System.Net.Cache.RequestCachePolicy(System.Net.Cache.RequestCacheLevel.NoCacheNoStore);
                if (Jp)
                {
                    NameValueCollection a = new NameValueCollection();
                    a.Add("Accepts-Language", "jp");
                    req.Headers.Add(a);
                }
                req.KeepAlive = false;
                req.ContentType = "multipart/form-data; boundary=" + boundary;
                string b = "";
                // Each value becomes a part made of a boundary line, a Content-Disposition line
                // with the key, a blank line, the value and CRLF.
                foreach (string key in _param.AllKeys)
                {
                    foreach (string v in _param.GetValues(key))
                    {
                        b +=
                            "--" + boundary + "\r\n" +
                            "Content-Disposition: form-data; name=\"" + key + "\"\r\n" +
                            "\r\n" +
                            v + "\r\n";
                    }
                }
                // Lengths are taken from the UTF-8 bytes, not the string, because non-ASCII
                // characters take more than one byte each.
                byte[] bytesAfterParam = enc.GetBytes(b);

                List<byte[]> bytesBeforeFiles = new List<byte[]>();
                long contentLength = 0;
                // The CRLF that ends each file's data is counted once per file in contentLength.
                byte[] bytesAfterFile = enc.GetBytes("\r\n");

                foreach (_File a in _files)
                {
                    b =
                        "--" + boundary + "\r\n" +
                        "Content-Disposition: form-data; name=\"" + a.name + "\"; filename=\"" + Path.GetFileName(a.path) + "\"\r\n" +
                        "Content-Type: " + a.contenttype + "\r\n" +
                        "Content-Transfer-Encoding: binary\r\n" +
                        "\r\n";
                    byte[] bytesBeforeFile = enc.GetBytes(b);
                    bytesBeforeFiles.Add(bytesBeforeFile);
                    // File sizes are read here, before sending, because Content-Length is fixed
                    // first. A file that changes size before it is streamed will no longer match
                    // the declared length.
                    long c = new FileInfo(a.path).Length;
                    contentLength += bytesBeforeFile.Length + c + bytesAfterFile.Length;
                }
                // The closing boundary has a trailing "--" and ends the body.
                b = "--" + boundary + "--\r\n";
                byte[] bytesAfterFiles = enc.GetBytes(b);

                if (pb != null)
                {
                    try
                    {
                        pb.Minimum = 0;
                        pb.Maximum = 100;
                        pb.Value = 0;
                        pb.Visible = true;
                    }
                    catch (Exception)
                    {
                    }
                }

                long totalLengthB = 0;
                // Total body size is field bytes, plus each file's header, data and CRLF, plus the
                // closing boundary. The progress percentage is computed against this figure.
                long totalLengthA = bytesAfterParam.Length + contentLength + bytesAfterFiles.Length;
                req.ContentLength = totalLengthA;
                using (Stream stream = req.GetRequestStream())
                {
                    stream.Write(bytesAfterParam, 0, bytesAfterParam.Length);
                    totalLengthB += bytesAfterParam.Length;
                    if (pb != null)
                    {
                        try
                        {
                            // Percentage of declared bytes written so far. For example, 250 of
                            // 1000 gives 25. Failures from the bar are swallowed so the upload
                            // carries on.
                            pb.Value = (int)(((double)totalLengthB / (double)totalLengthA) * 100);
                            pb.Refresh();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    int idx = 0;
                    foreach (_File a in _files)
                    {
                        // bytesBeforeFiles was filled in the same order as _files, so idx pairs
                        // each header with its file.
                        stream.Write(bytesBeforeFiles[idx], 0, bytesBeforeFiles[idx].Length);
                        totalLengthB += bytesBeforeFiles[idx].Length;
                        using (FileStream fs = new FileStream(a.path, FileMode.Open, FileAccess.Read))
                        {
                            byte[] buffer = new byte[4096];
                            int size = 0;
                            // The file is copied in 4096-byte chunks, and progress is updated
                            // after each chunk.
                            while ((size = fs.Read(buffer, 0, buffer.Length)) > 0)
                            {
                                stream.Write(buffer, 0, size);
                                totalLengthB += size;
                                if (fs.Length > 0)
                                {
                                    if (pb != null)
                                    {
                                        try
                                        {
                                            pb.Value = (int)(((double)totalLengthB / (double)totalLengthA) * 100);
                                            pb.Refresh();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                    }
                                }
                            }
                            stream.Write(bytesAfterFile, 0, bytesAfterFile.Length);
                            totalLengthB += bytesAfterFile.Length;
                        }
                        idx++;
                    }

                    stream.Write(bytesAfterFiles, 0, bytesAfterFiles.Length);
                    totalLengthB += bytesAfterFiles.Length;
                    if (pb != null)
                    {
                        try
                        {
                            pb.Value = (int)(((double)totalLengthB / (double)totalLengthA) * 100);
                            pb.Refresh();
                        }
                        catch (Exception)
                        {
                        }
                    }

                    {
                        // The whole body has been written before the response is requested. A
                        // non-success status raises WebException, which the catch block handles.
                        HttpWebResponse res = (HttpWebResponse)req.GetResponse();

                        using (Stream responseStream = res.GetResponseStream())
                        {
                            using (StreamReader reader = new StreamReader(responseStream, enc))
                            {
                                // The reply is decoded as UTF-8, whatever charset the server
                                // declares.
                                Response = reader.ReadToEnd();
                                ret = true;
                                reader.Close();
                            }
                            responseStream.Close();
                        }
                        res.Close();
                        stream.Close();
                    }
                }

                // Abort is called after the response is read, so the request is not reused.
                req.Abort();
            }
            catch (Exception ee)
            {
                // Response keeps its earlier value on failure, so it can still hold text from a
                // previous successful Post.
                ErrMessage = ee.Message;
                WebException wex = ee as WebException;
                // An error response is closed so its connection is released.
                if (wex != null && wex.Response != null)
                {
                    wex.Response.Close();
                }
            }
            return ret;
        }

        public void Dispose()
        {
        }

    }
}

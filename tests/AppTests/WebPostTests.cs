/*
 * Posts form fields and a file to a test web site through both the plain and the window-backed
 * posting classes, then checks the stored upload and the results each class reports. The WebSite
 * fixture comes from the "web" collection, and each test instance writes its own temporary file.
 * Failure cases use a URL on a free port with nothing behind it, a page that does not exist, and a
 * file that is missing. The plain class reports an empty Response on failure, while the async one
 * reports "NG" and an error message. The async one can also show that message in its error window
 * before Post returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using _900VB6LIKEMODULES;

namespace AppTests
{
    [Collection("web")]
    public class WebPostTests : IDisposable
    {
        const string App = "QDELIPOST";
        readonly WebSite web;
        /// <summary>
        /// A new GUID per instance keeps parallel or repeated runs from sharing an upload name.
        /// </summary>
        readonly string file = Path.Combine(Path.GetTempPath(), "qdeli-post-" + Guid.NewGuid().ToString("N") + ".txt");
        readonly string dead = "http://127.0.0.1:" + StandIn.FreePort() + "/user/SimpleUpload";

        public WebPostTests(WebSite w)
        {
            web = w;
            File.WriteAllText(file, "配達データ 2024/05/01");
        }

        public void Dispose()
        {
            File.Delete(file);
            // Removing the appkey folder lets the missing-file test prove that nothing reached the
            // site.
            if (Directory.Exists(Path.Combine(web.Site, App))) Directory.Delete(Path.Combine(web.Site, App), true);
        }

        /// <summary>
        /// Uploads are expected under a folder named after the appkey, keeping the posted file's
        /// own name.
        /// </summary>
        string Uploaded() => File.ReadAllText(Path.Combine(web.Site, App, Path.GetFileName(file)));

        [Fact]
        public void WebPost_SendsFieldsAndAFile()
        {
            using (var p = new _940_WebPost(web.Url("SimpleUpload")))
            {
                p.Param("appkey", App);
                p.Param("pw", _935_AutoUpDate.PW);
                p.File("file", file, _940_WebPost.CONTENTTYPE_OCTET);
                var bar = new ProgressBar();
                Assert.True(p.Post(bar));
                Assert.Equal("OK", p.Response);
                // After a successful post the progress bar ends at 100.
                Assert.Equal(100, bar.Value);
            }
            Assert.Equal("配達データ 2024/05/01", Uploaded());
        }

        [Fact]
        public void WebPostAsync_PostsBehindItsWindow()
        {
            using (var owner = new Form())
            using (var p = new _940_WebPostAsync(owner, "送信中・・・", null, true))
            {
                owner.Show();
                p.RequestUrl = web.Url("SimpleUpload");
                p.Param("appkey", App);
                p.File("file", file);
                Assert.True(p.Post());
                Assert.Equal(new[] { "OK", "" }, new[] { p.Response, p.ErrMessage });
            }
            Assert.Equal("配達データ 2024/05/01", Uploaded());
        }

        [Fact]
        public void FailedPosts_GiveFalseAndTheError()
        {
            // The dead URL makes the connection fail quickly. 5000 is passed as the second
            // constructor argument.
            using (var p = new _940_WebPost(dead, 5000))
            {
                p.Param("appkey", App);
                Assert.False(p.Post());
                Assert.NotEqual("", p.ErrMessage);
                Assert.Equal("", p.Response);
            }
            using (var p = new _940_WebPost(web.Url("NoSuchPage")))
                Assert.False(p.Post());                          // an HTTP error status

            using (var p = new _940_WebPostAsync { RequestUrl = dead })
            {
                Assert.False(p.Post());
                Assert.Equal("NG", p.Response);
                Assert.NotEqual("", p.ErrMessage);
            }
            using (var p = new _940_WebPostAsync { RequestUrl = web.Url("SimpleUpload") })
            {
                p.File("file", file + ".missing");
                Assert.False(p.Post());                          // fails before anything is sent
                // The folder is absent only because Dispose removed it after each earlier test.
                Assert.False(Directory.Exists(Path.Combine(web.Site, App)));
            }

            // With a window, the error is shown in the error window before Post returns.
            string shown = null;
            using (var owner = new Form())
            using (var p = new _940_WebPostAsync(owner, "送信中・・・", null, false) { RequestUrl = dead })
            using (StandIn.OnWindow<_940_WebPostAsyncErrorWnd>(w => { shown = string.Join("", w.Controls.OfType<Label>().Select(l => l.Text)); w.Close(); }))
            {
                owner.Show();
                Assert.False(p.Post());
                Assert.Equal("NG", p.Response);
                Assert.NotEqual("", p.ErrMessage);
                Assert.Equal(p.ErrMessage, shown);
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using _900VB6LIKEMODULES;
using Xunit;
using Xunit.Abstractions;
using Timer = System.Windows.Forms.Timer;

namespace AppTests
{
    /// <summary>Runs a stand-in of stubs/ (built with the solution) under mono until disposed.</summary>
    public sealed class StandIn : IDisposable
    {
        readonly Process p;

        public StandIn(string name, params string[] args)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\');   // tests/AppTests/bin/<config>/net48
            string config = Path.GetFileName(Path.GetDirectoryName(bin));
            string exe = Path.GetFullPath(Path.Combine(bin, "../../../../../stubs", name, "bin", config, "net48", name + ".exe"));
            p = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
                { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            string line = p.StandardOutput.ReadLine();
            if (line == null || !line.Contains("listening")) throw new InvalidOperationException(name + " did not start: " + line);
        }

        /// <summary>A line on the stand-in's stdin (telbevex4server: an incoming caller ID).</summary>
        public void Input(string line) { p.StandardInput.WriteLine(line); p.StandardInput.Flush(); }

        public void Dispose()
        {
            try { p.Kill(); p.WaitForExit(5000); } catch (Exception) { }
            p.Dispose();
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>Once the code under test shows a window of type T (modal on this thread) and it is ready, runs act on it.</summary>
        public static Timer OnWindow<T>(Action<T> act, Func<T, bool> ready = null) where T : Form
        {
            var t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible && (ready == null || ready(x)));
                if (f != null) { t.Stop(); act(f); }
            };
            t.Start();
            return t;
        }
    }

    /// <summary>
    /// The web stand-in (zip search and update site) on the port of QDELI_ZIPCODEURL, serving a fresh site folder.
    /// .ci/test sets QDELI_ZIPCODEURL and QDELI_UPDATEURL; a run without them is pointed here too, never outside.
    /// </summary>
    public sealed class WebSite : IDisposable
    {
        public readonly string Site = Path.Combine(Path.GetTempPath(), "qdeli-site-" + Guid.NewGuid().ToString("N"));
        readonly StandIn web;

        public WebSite()
        {
            if (Environment.GetEnvironmentVariable("QDELI_ZIPCODEURL") == null) Environment.SetEnvironmentVariable("QDELI_ZIPCODEURL", "http://127.0.0.1:58480/postcode/zipsearch.php");
            if (Environment.GetEnvironmentVariable("QDELI_UPDATEURL") == null) Environment.SetEnvironmentVariable("QDELI_UPDATEURL", "http://127.0.0.1:58480/user/");
            // As in the app, the test thread is the first WinForms thread, which Mono posts every completion to.
            new WindowsFormsSynchronizationContext().Dispose();
            web = new StandIn("webservices", new Uri(Environment.GetEnvironmentVariable("QDELI_ZIPCODEURL")).Port.ToString(), Site);
        }

        /// <summary>An address of the update site, as _935_AutoUpDate builds them.</summary>
        public string Url(string page) => Environment.GetEnvironmentVariable("QDELI_UPDATEURL") + "/" + page;

        public void Dispose()
        {
            web.Dispose();
            if (Directory.Exists(Site)) Directory.Delete(Site, true);
        }
    }

    [CollectionDefinition("web")]
    public class WebCollection : ICollectionFixture<WebSite> { }

    /// <summary>
    /// The web collection runs first: once the program's CTI listener has handled calls in this process, Mono at times
    /// loses the completion of a later HTTP request, which then waits for its timeout (seen, cause not found).
    /// </summary>
    public class WebFirst : ITestCollectionOrderer
    {
        public IEnumerable<ITestCollection> OrderTestCollections(IEnumerable<ITestCollection> collections) =>
            collections.OrderBy(c => c.DisplayName == "web" ? 0 : 1);
    }

    public static class Poll
    {
        // Waits (the windows' events handled) until ok, failing with what after the seconds.
        public static void Until(Func<bool> ok, string what, int seconds = 20)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!ok())
            {
                Assert.True(DateTime.Now < end, what);
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }

    /// <summary>The program's windows driven as the users drive them (the test classes take these with using static).</summary>
    public static class Ui
    {
        public static T Find<T>(Control f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];
        public static void Type(Form f, string name, string v) => Find<TextBox>(f, name).Text = v;
        public static void Pick(Form f, string name, int index) => Find<ComboBox>(f, name).SelectedIndex = index;
        public static void Press(Form f, string button) { Find<Button>(f, button).PerformClick(); Application.DoEvents(); }
        public static void Click(Form f, string name) { ((Button)f.Controls[name]).PerformClick(); }
        public static ListView List(Form f) => f.Controls.OfType<ListView>().First();

        public static T Open<T>(T f) where T : Form
        {
            f.Show();
            for (int i = 0; i < 5; i++) Application.DoEvents();
            return f;
        }

        // A key pressed on the focused control c as the message loop hands it on (pre-processing, then the control's own handling).
        public static void Stroke(Control c, Keys k)
        {
            Message m = Message.Create(c.Handle, 0x100, (IntPtr)k, IntPtr.Zero);   // WM_KEYDOWN
            if (c.PreProcessControlMessage(ref m) != PreProcessControlState.MessageProcessed)
                typeof(Control).GetMethod("WndProc", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(c, new object[] { m });
            Application.DoEvents();
        }

        // v typed into the grid's cell as a user types it (the cell made current, its edit box given the text); the edit box, still editing.
        public static Control TypeCell(DataGridView g, int row, string col, string v)
        {
            g.Focus();
            g.CurrentCell = g.Rows[row].Cells[col];
            g.BeginEdit(true);
            g.EditingControl.Text = v;
            Application.DoEvents();
            return g.EditingControl;
        }

        public static void Key(Form f, Keys k)
        {
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(f, new object[] { new KeyEventArgs(k) });
        }

        // The rows of the window's list listView1, from column skip on (column 0 of the views and the monitors is a hidden one).
        public static string[][] Rows(Form f, int skip = 0)
        {
            var lv = Find<ListView>(f, "listView1");
            return Enumerable.Range(0, lv.VirtualMode ? lv.VirtualListSize : lv.Items.Count)
                .Select(i => lv.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Skip(skip).Select(s => s.Text).ToArray()).ToArray();
        }

        // Runs each step on the topmost visible form, one step per tick, while open() is modal.
        public static T Answer<T>(Func<T> open, params Action<Form>[] steps)
        {
            var q = new Queue<Action<Form>>(steps);
            using (var t = new Timer { Interval = 300 })
            {
                t.Tick += (s, e) =>
                {
                    var f = Application.OpenForms.Cast<Form>().LastOrDefault(x => x.Visible);
                    if (f != null && q.Count > 0) { var step = q.Dequeue(); f.BeginInvoke((Action)(() => step(f))); }
                };
                t.Start();
                return open();
            }
        }

        // Once a window T shows, presses its button.
        public static Timer Answer<T>(string button) where T : Form => StandIn.OnWindow<T>(f => Find<Button>(f, button).PerformClick());

        // Once a message box shows: counted, closed.
        public static Timer CloseMessage(Action counted) => StandIn.OnWindow<wndSxMsgBox>(f => { counted(); f.Close(); });

        // Once the delete check shows: pw typed, OK.
        public static Timer Password(string pw) => StandIn.OnWindow<wndDeleteChk>(f => { f.Controls["textBox1"].Text = pw; ((Button)f.Controls["button1"]).PerformClick(); });

        // Answers every message box OK while it runs, adding its text to texts.
        public static Timer AnswerOk(List<string> texts = null)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                foreach (wndSxMsgBox f in Application.OpenForms.OfType<wndSxMsgBox>().Where(x => x.Visible).ToList())
                {
                    texts?.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)));
                    f.DialogResult = DialogResult.OK;
                    f.Close();
                }
            };
            t.Start();
            return t;
        }

        public static PrintDocument Previewed(Form preview) => Find<PrintPreviewControl>(preview, "printPreviewControl1").Document;

        // The preview is not drawing its pages (its timer may tick while Mono's preview prints them).
        public static bool PreviewReady(Form preview) => !(Previewed(preview) is sxPrintDocument d && d.PRINTSTART);

        // The dark pixels of each page of the document, printed again as preview pages.
        public static List<int> Ink(PrintDocument doc)
        {
            var pc = new PreviewPrintController();
            doc.PrintController = pc;
            doc.Print();
            return pc.GetPreviewPageInfo().Select(p => Dark((Bitmap)p.Image)).ToList();
        }

        public static int Dark(Bitmap b)
        {
            BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            var px = new int[b.Width * b.Height];
            System.Runtime.InteropServices.Marshal.Copy(d.Scan0, px, 0, px.Length);
            b.UnlockBits(d);
            return px.Count(c => (c >> 24 & 0xff) > 128 && (c >> 16 & 0xff) + (c >> 8 & 0xff) + (c & 0xff) < 300);
        }

        // Once a print preview shows and is not drawing its pages: the ink of its pages added, the preview closed (seen gets its document first).
        public static Timer OnPreview(List<int> ink, Action<PrintDocument> seen = null) => StandIn.OnWindow<wndOutputPrnPreview>(f =>
        {
            PrintDocument d = Previewed(f);
            seen?.Invoke(d);
            ink.AddRange(Ink(d));
            f.Close();
        }, PreviewReady);

        // F1 on a view, choice on its output menu TMenu: the ink of the pages previewed.
        public static List<int> Preview<TMenu>(Form view, Keys choice, Action<PrintDocument> seen = null) where TMenu : Form
        {
            var ink = new List<int>();
            using (StandIn.OnWindow<TMenu>(f => Key(f, choice)))
            using (OnPreview(ink, seen))
                Key(view, Keys.F1);
            return ink;
        }

        // F1 on a view, choice on its output menu TMenu: the CSV / Excel file written to path.
        public static void Export<TMenu>(Form view, Keys choice, string path) where TMenu : Form
        {
            using (StandIn.OnWindow<TMenu>(f => Key(f, choice)))
            using (StandIn.OnWindow<wndEXCELCSVOut>(f => { f.Controls["textBox1"].Text = path; Key(f, Keys.F1); }))
            using (StandIn.OnWindow<wndSxMsgBox>(f => f.Close()))
                Key(view, Keys.F1);
        }

        // A line to the program's listener on TCP 58009, as the CTI server or client sends it.
        public static void ToListener(string line)
        {
            using (var c = new TcpClient("127.0.0.1", 58009))
            {
                byte[] b = Encoding.UTF8.GetBytes(line + "\r\n");
                c.GetStream().Write(b, 0, b.Length);
            }
        }

        // Closes the main window and waits for its sync task to end.
        public static void CloseMain(telmerel.wndMain w)
        {
            w.Close();
            Poll.Until(() => telmerel._020_db.Instance().Canceled, "the main window's sync did not end", 30);
        }
    }
}

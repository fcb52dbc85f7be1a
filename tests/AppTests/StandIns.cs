using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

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

        /// <summary>Once the code under test shows a window of type T (modal on this thread), runs act on it.</summary>
        public static Timer OnWindow<T>(Action<T> act) where T : Form
        {
            var t = new Timer { Interval = 200 };
            t.Tick += (s, e) =>
            {
                T f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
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
}

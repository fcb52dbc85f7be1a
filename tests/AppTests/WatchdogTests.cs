using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using TcpUdp;
using Xunit;
using telbevex4;

namespace AppTests
{
    public class WatchdogTests
    {
        /// <summary>
        /// Reaches the window's private fields and its tick handler through reflection.
        /// </summary>
        const BindingFlags Priv = BindingFlags.Instance | BindingFlags.NonPublic;

        [Fact]
        public void CheckTick_StartsAMissingServerAndRestartsOneThatAnswersNG()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "watchdog-" + Guid.NewGuid().ToString("N"))).FullName;
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "telbevex4server.exe"), Path.Combine(dir, "telbevex4server.exe"));
            string cwd = Directory.GetCurrentDirectory();
            var started = new List<Process>();
            // Created here but started only in the second phase, so that finally can always stop
            // it.
            var check = new TcpListener(IPAddress.Any, 58001);
            var w = new wndMain();
            try
            {
                w.Show();
                string hostip = null;
                // The window sets hostip while being shown, so the test waits for it rather than
                // reading it at once.
                Poll.Until(() => (hostip = (string)Field(w, "hostip")) != null, "Shown set no hostip (first IPv4 of the host)");
                var tcp = new TcpUdpCommunicator { Enc = Encoding.UTF8 };
                // Nothing listens on the check port yet, so the request gets an empty answer.
                Assert.Equal("", tcp.tcpSendWithResponce(hostip, 58001, "CHK\r\n"));
                // The copied server sits in this folder, and the test expects the tick to start it
                // from here.
                Directory.SetCurrentDirectory(dir);

                // No process named telbevex4server: the tick starts telbevex4server.exe, which answers CHK.
                Assert.Empty(Process.GetProcessesByName("telbevex4server"));
                Tick(w);
                // Found children are added to started as soon as they are seen, so finally kills
                // them even if a later assertion fails.
                Poll.Until(() => { started.AddRange(Children("telbevex4server.exe")); return started.Count > 0; }, "telbevex4server.exe was not started");
                Poll.Until(() => tcp.tcpSendWithResponce(hostip, 58001, "CHK\r\n") == "OK\r\n", "the started server does not answer CHK with OK");
                // Now it runs and answers OK: the next tick starts no second one.
                Tick(w);
                // Exactly one child still runs, so the OK answer stopped the tick from starting
                // another.
                Assert.Single(Children("telbevex4server.exe"));
                Kill(started);

                // A process named telbevex4server whose check port answers NG: the tick sends RESTART.
                // Mono names a process after its executable file, so a copy of sleep takes the name.
                File.Copy("/bin/sleep", Path.Combine(dir, "telbevex4server"));
                // Sleeping for 60 seconds keeps the process alive under the server's name for the
                // whole phase.
                started.Add(Process.Start(new ProcessStartInfo(Path.Combine(dir, "telbevex4server"), "60") { UseShellExecute = false }));
                Poll.Until(() => Process.GetProcessesByName("telbevex4server").Length > 0, "the renamed process is not seen");
                // ReuseAddress lets the listener bind the port that the just-killed server was
                // using without waiting for it to be released.
                check.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                check.Start();
                var heard = new List<string>();
                // The thread expects two connections in turn. Errors are swallowed so that a
                // listener stopped during cleanup does not crash the run.
                var port = new Thread(() => { try { heard.Add(Answer(check)); heard.Add(Answer(check)); } catch (Exception) { } }) { IsBackground = true };
                port.Start();
                Tick(w);
                // A false Join means the tick did not make both connections within 10 seconds.
                Assert.True(port.Join(10000), "no CHK and RESTART on 58001");
                Assert.Equal(new[] { "CHK", "RESTART" }, heard);
                // A server that answered NG is told to restart, not replaced by a new process.
                Assert.Empty(Children("telbevex4server.exe"));
            }
            finally
            {
                check.Stop();
                // Both timers are disposed before the window closes, so neither fires during
                // teardown.
                foreach (string t in new[] { "timer1", "timer3" }) ((System.Windows.Forms.Timer)Field(w, t)).Dispose();
                ((Button)Field(w, "button3")).PerformClick();   // 常駐終了
                w.Dispose();
                // The working directory is restored before the folder is deleted. Processes are
                // killed first, so none still holds a file in it.
                Directory.SetCurrentDirectory(cwd);
                Kill(started);
                Directory.Delete(dir, true);
            }
        }

        static object Field(object o, string name) { return o.GetType().GetField(name, Priv).GetValue(o); }

        static void Tick(wndMain w) { typeof(wndMain).GetMethod("timer3_tick", Priv).Invoke(w, new object[] { null, EventArgs.Empty }); }

        // Takes one connection as the check port: returns its line, answers NG to CHK and OK to anything else.
        static string Answer(TcpListener l)
        {
            using (TcpClient c = l.AcceptTcpClient())
            {
                NetworkStream s = c.GetStream();
                string line = new StreamReader(s).ReadLine();
                byte[] b = Encoding.UTF8.GetBytes(line == "CHK" ? "NG\r\n" : "OK\r\n");
                s.Write(b, 0, b.Length);
                return line;
            }
        }

        // Child processes of this test run whose command line holds arg.
        static Process[] Children(string arg)
        {
            // Only direct children of this test process match, never processes started by other
            // runs.
            string self = Process.GetCurrentProcess().Id.ToString();
            return Process.GetProcesses().Where(p =>
            {
                try
                {
                    // In /proc/<pid>/stat the text after the closing parenthesis of the name
                    // begins " S 567 …". Splitting on spaces gives "", "S", "567", so index 2 is
                    // the parent pid. A process that ends mid-scan throws and is skipped.
                    return File.ReadAllText("/proc/" + p.Id + "/cmdline").Contains(arg)
                        && File.ReadAllText("/proc/" + p.Id + "/stat").Split(')')[1].Split(' ')[2] == self;
                }
                catch (Exception) { return false; }
            }).ToArray();
        }

        /// <summary>
        /// Waits up to 5 seconds per process and ignores errors. The list is cleared so a second
        /// call does nothing.
        /// </summary>
        static void Kill(List<Process> ps)
        {
            foreach (Process p in ps)
                try { if (!p.HasExited) { p.Kill(); p.WaitForExit(5000); } } catch (Exception) { }
            ps.Clear();
        }
    }
}

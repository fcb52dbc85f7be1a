/*
 * Listens over TCP for messages from a local CTI client process, turns incoming call data into
 * records tagged with a customer code, and handles quit requests and CTI server discovery. The
 * constructor takes this host's first IPv4 address, sets up a UTF-8 TCP receiver on the receive
 * port and registers tcpreceive as its handler. tcpreceive dispatches on the message prefix.
 * Searchctiserver broadcasts over UDP and then polls ctiserverip, which only tcpreceive fills in,
 * so discovery depends on a SERVERIP reply arriving on the receive side while the search sleeps.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using _570_CTIMODULES;
using Microsoft.Win32;

namespace telmerel
{
    public class _090_tcpservice
    {
        private TcpUdp.TcpUdpCommunicator tcpservice;

        /// <summary>
        /// Port on this host that ctiquit sends QUIT to.
        /// </summary>
        private const int TCPCTI4APPPORT = 58003;

        /// <summary>
        /// Port this service listens on for incoming messages.
        /// </summary>
        private const int TCPRECEIVEPORT = 58009;

        /// <summary>
        /// Port the discovery broadcast is sent to.
        /// </summary>
        private const int UDPPORT = 58002;

        /// <summary>
        /// First IPv4 address of this host; it stays null when the host has none.
        /// </summary>
        private string hostip;

        private _020_db db;

        private _900VB6LIKEMODULES._900_VB6Modules v6;

        /// <summary>
        /// Written by tcpreceive on SERVERIP, and cleared and read by Searchctiserver.
        /// </summary>
        private string ctiserverip;

        /// <summary>
        /// Set to true when a DATA message arrives or a server answers the search.
        /// </summary>
        public bool Enabled;

        public _090_tcpservice(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
            foreach (IPAddress item in Dns.GetHostEntry(Dns.GetHostName()).AddressList)
            {
                if (item.AddressFamily == AddressFamily.InterNetwork)
                {
                    hostip = item.ToString();
                    break;
                }
            }
            tcpservice = new TcpUdp.TcpUdpCommunicator();
            tcpservice.Enc = Encoding.UTF8;
            tcpservice.TCPReceivePort = TCPRECEIVEPORT;
            tcpservice.tcpReceiveWithResponse(tcpreceive, false);
        }

        private void tcpreceive(string msg, IPEndPoint ep, TcpClient client, NetworkStream stream)
        {
            try
            {
                string address = ep.Address.ToString();
                // QUIT1 only informs the user and then quits, and does nothing if the client
                // process isn't running.
                if (msg.StartsWith("QUIT1"))
                {
                    if (Process.GetProcessesByName("telbevex4client").Length != 0)
                    {
                        db.MsgCritical("CTIサーバーが見つかりませんでした\r\n(CTIクライアントを終了します)", "CTI ERROR");
                        ctiquit();
                    }
                }
                else if (msg.StartsWith("QUIT2"))
                {
                    // QUIT2 quits only if the client is running and the user answers yes.
                    if (Process.GetProcessesByName("telbevex4client").Length != 0 && db.MsgYesno("CTIサーバーが見つかりません\r\nCTIクライアントを終了しますか？", "CTI ERROR"))
                    {
                        ctiquit();
                    }
                }
                else if (msg.StartsWith("DATA"))
                {
                    Enabled = true;
                    db.OpenCtiWindow(false);
                    // Line breaks are removed before splitting, so the last field carries no CRLF;
                    // fields[1] to fields[3] are used and shorter messages are ignored.
                    string[] fields = msg.Replace("\r\n", "").Split(',');
                    if (fields.Length > 3)
                    {
                        // Builds the current year, the first four characters of fields[2], then
                        // fields[2] from index 5 on, then "00" and fields[1] as three digits. For
                        // fields[2] "1234x5678" and fields[1] "7" it gives year + "12345678" +
                        // "00" + "007". A fields[2] shorter than five characters throws, and the
                        // outer catch drops the message.
                        string callTime = DateTime.Now.ToString("yyyy") + fields[2].Substring(0, 4) + fields[2].Substring(5) + "00" + v6.intValue(fields[1]).ToString("000");
                        string callerId = fields[3];
                        // Empty caller IDs and those starting with ON, OF or UR are not recorded.
                        if (callerId.Length > 0 && !v6.leftStr(callerId, 2).Equals("ON") && !v6.leftStr(callerId, 2).Equals("OF") && !v6.leftStr(callerId, 2).Equals("UR"))
                        {
                            // IDs starting with P, O or C are written with code "P" and no
                            // customer lookup.
                            if (callerId.Substring(0, 1).Equals("P") || callerId.Substring(0, 1).Equals("O") || callerId.Substring(0, 1).Equals("C"))
                            {
                                db.Cti.CTIWrite(msg, callerId, "P", callTime);
                            }
                            else
                            {
                                bool unknown = true;
                                try
                                {
                                    // Any failure during the lookup is caught here, and nothing is
                                    // written for that call.
                                    string numStr = v6.getNumStr2(callerId);
                                    if (numStr.Length > 0)
                                    {
                                        // Each customer's phone, fax and handy numbers are
                                        // compared with the same number of trailing characters of
                                        // numStr; numbers of four characters or fewer are skipped.
                                        // Every match writes its own record, so one customer
                                        // matching twice, or several customers, yields several
                                        // writes. For example, numStr "0312345678" and TelNumOnly
                                        // "12345678" match on the last eight characters.
                                        foreach (_020_db_Tks.DATA item in db.Tks.List())
                                        {
                                            string telNumOnly = item.TelNumOnly;
                                            if (telNumOnly.Length > 4 && v6.rightStr(numStr, telNumOnly.Length).Equals(telNumOnly))
                                            {
                                                db.Cti.CTIWrite(msg, callerId, item.Code, callTime);
                                                unknown = false;
                                            }
                                            telNumOnly = item.FaxNumOnly;
                                            if (telNumOnly.Length > 4 && v6.rightStr(numStr, telNumOnly.Length).Equals(telNumOnly))
                                            {
                                                db.Cti.CTIWrite(msg, callerId, item.Code, callTime);
                                                unknown = false;
                                            }
                                            telNumOnly = item.HandyPhoneNumOnly;
                                            if (telNumOnly.Length > 4 && v6.rightStr(numStr, telNumOnly.Length).Equals(telNumOnly))
                                            {
                                                db.Cti.CTIWrite(msg, callerId, item.Code, callTime);
                                                unknown = false;
                                            }
                                        }
                                        // Only when no number matched is the call written as
                                        // unknown; an empty numStr writes nothing at all.
                                        if (unknown)
                                        {
                                            db.Cti.CTIWrite(msg, callerId, "不明", callTime);
                                        }
                                    }
                                }
                                catch (Exception)
                                {
                                }
                            }
                        }
                    }
                }
                else if (msg.StartsWith("SERVERIP"))
                {
                    // The sender's address is kept, not the message body.
                    ctiserverip = address;
                }
            }
            catch (Exception)
            {
            }
        }

        public void ctiquit()
        {
            // The send runs on a task, so the caller returns without waiting for it.
            Task.Factory.StartNew(delegate
            {
                tcpservice.tcpSend(hostip, TCPCTI4APPPORT, "QUIT\r\n");
            });
        }

        public void Searchctiserver()
        {
            // At most ten rounds of broadcast plus a 500 ms wait each, so about five seconds
            // before giving up.
            for (int i = 0; i < 10; i++)
            {
                // Cleared first, so a value left from earlier can't end the loop at once.
                ctiserverip = "";
                tcpservice.udpSendBroadcast(UDPPORT, "APFOUND\r\n");
                v6.sleep(500);
                if (ctiserverip.Length > 0)
                {
                    // The client is started only when it isn't already running, followed by a
                    // one-second wait.
                    if (Process.GetProcessesByName("telbevex4client").Length == 0 && v6.lenDir("telbevex4client.exe"))
                    {
                        try
                        {
                            Process.Start("telbevex4client.exe");
                        }
                        catch (Exception)
                        {
                        }
                        v6.sleep(1000);
                    }
                    v6._putini("SOFTWARE\\MITEBEX\\CTI", "TKSPOPUP", "2");
                    try
                    {
                        using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", writable: true))
                        {
                            // Registers the client under the Run key so it starts at user logon.
                            registryKey.SetValue(_570_CTI.CTIPROGNAME + "2", Application.StartupPath + "\\telbevex4client.exe");
                            registryKey.Close();
                        }
                    }
                    catch (Exception)
                    {
                    }
                    Enabled = true;
                    break;
                }
                try
                {
                    // Each round without a reply removes that Run entry; a missing value is not an
                    // error.
                    using (RegistryKey registryKey2 = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", writable: true))
                    {
                        registryKey2.DeleteValue(_570_CTI.CTIPROGNAME + "2", throwOnMissingValue: false);
                        registryKey2.Close();
                    }
                }
                catch (Exception)
                {
                }
            }
        }
    }
}

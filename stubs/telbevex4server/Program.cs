// Stand-in for telbevex4server, the CTI server (not part of this project) that the watchdog telbevex4serverstartup guards
// and that tells telmerel its incoming calls. Check port TCP 58001: "CHK" -> "OK", "RESTART" -> "OK" after really
// restarting its listener. Server search: a UDP "APFOUND" on 58002 is answered "SERVERIP" on TCP 58009 of the sender's
// host, which it keeps as a client. Calls: the real server reads caller IDs from a serial modem; here each line on stdin is
// a caller ID, sent to every client as "DATA,1,MMdd HHmm,<caller ID>" on TCP 58009.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace telbevex4server {
	static class Program {
		const int CHECKPORT = 58001, SEARCHPORT = 58002, CLIENTPORT = 58009;
		static TcpListener listener;
		static readonly List<string> clients = new List<string>();

		static void Main() {
			UdpClient search = new UdpClient(SEARCHPORT);
			new Thread(() => Search(search)) { IsBackground = true }.Start();
			new Thread(Calls) { IsBackground = true }.Start();
			StartListener();
			while (true) {
				TcpClient client;
				try {
					client = listener.AcceptTcpClient();
				} catch (SocketException) {
					continue; // the listener was restarted
				}
				using (client) {
					NetworkStream stream = client.GetStream();
					string cmd = new StreamReader(stream, Encoding.UTF8).ReadLine() ?? "";
					byte[] reply = Encoding.UTF8.GetBytes("OK\r\n");
					stream.Write(reply, 0, reply.Length);
					if (cmd.Trim() == "RESTART") {
						listener.Stop();
						StartListener();
					}
				}
			}
		}

		static void StartListener() {
			listener = new TcpListener(IPAddress.Any, CHECKPORT);
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			Console.WriteLine("telbevex4server: listening on TCP " + CHECKPORT + ", UDP " + SEARCHPORT);
		}

		static void Search(UdpClient udp) {
			while (true) {
				IPEndPoint ep = null;
				if (!Encoding.UTF8.GetString(udp.Receive(ref ep)).StartsWith("APFOUND")) continue;
				string host = ep.Address.ToString();
				lock (clients) if (!clients.Contains(host)) clients.Add(host);
				Send(host, "SERVERIP\r\n");
			}
		}

		static void Calls() {
			string tel;
			while ((tel = Console.ReadLine()) != null) {
				string line = "DATA,1," + DateTime.Now.ToString("MMdd HHmm") + "," + tel.Trim() + "\r\n";
				lock (clients) foreach (string host in clients) Send(host, line);
			}
		}

		static void Send(string host, string line) {
			try {
				using (TcpClient c = new TcpClient(host, CLIENTPORT)) {
					byte[] b = Encoding.UTF8.GetBytes(line);
					c.GetStream().Write(b, 0, b.Length);
				}
			} catch (SocketException) {
			}
		}
	}
}

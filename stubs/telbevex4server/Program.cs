// Stand-in for telbevex4server, the CTI server that the watchdog telbevex4serverstartup guards.
// The real server is not part of this project. This one answers the watchdog's check port:
// TCP 58001, "CHK" -> "OK", "RESTART" -> "OK" after really restarting its listener.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace telbevex4server {
	static class Program {
		const int CHECKPORT = 58001;
		static TcpListener listener;

		static void Main() {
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
			Console.WriteLine("telbevex4server: listening on TCP " + CHECKPORT);
		}
	}
}

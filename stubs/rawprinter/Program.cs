// Stand-in for a slip printer on TCP/IP (raw ESC/P or PC-PR201 port) that _530_pcpr sends to; no such printer
// can be had here. It takes each connection's bytes, as a printer takes a job, and appends them unchanged to a file.
// Usage: rawprinter.exe [PORT [OUTFILE]] (default 9100, printer.out); listens on 127.0.0.1 only.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace rawprinter {
	static class Program {
		static void Main(string[] args) {
			int port = args.Length > 0 ? int.Parse(args[0]) : 9100;
			string outfile = args.Length > 1 ? args[1] : "printer.out";
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("rawprinter: listening on 127.0.0.1:" + port + ", printing to " + outfile);
			while (true) {
				using (TcpClient client = listener.AcceptTcpClient())
				using (var job = new MemoryStream()) {
					try {
						client.GetStream().CopyTo(job);
					} catch (IOException) { } // a sender that breaks off still leaves what it sent
					using (var f = new FileStream(outfile, FileMode.Append)) job.WriteTo(f);
				}
			}
		}
	}
}

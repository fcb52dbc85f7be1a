/*
 * Tests the TCP request-reply and UDP broadcast paths of TcpUdpCommunicator over loopback. One
 * static listener, built once for the class, records each message in heard and replies through
 * tcpResponse, so every TCP test shares its port and reply rule. The tests check a reply arriving
 * whole, a line end split across two writes, the empty result for a reply without CRLF or a closed
 * port, and a broadcast's source port.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using TcpUdp;
using Xunit;

namespace AppTests
{
    public class TcpUdpTests
    {
        /// <summary>
        /// Written from the listener's callback and read by the tests, so each access locks it.
        /// </summary>
        static readonly List<string> heard = new List<string>();
        // Never disposed: its accept loop re-arms outside any try (TcpUdpCommunicator.cs:313), so stopping
        // it just after a reply can throw on a pool thread. It answers "OK <message>", or "NG" with no CRLF.
        static readonly TcpUdpCommunicator server = Listen();

        static TcpUdpCommunicator Listen()
        {
            var s = new TcpUdpCommunicator();
            s.tcpReceiveWithResponse((msg, ep, client, stream) =>
            {
                lock (heard) heard.Add(msg);
                // The echoed message keeps its CRLF: "A\r\n" gets "OK A\r\n", while "NG\r\n" gets
                // bare "NG".
                s.tcpResponse(msg.StartsWith("NG") ? "NG" : "OK " + msg, stream);
            }, false);
            return s;
        }

        [Fact]
        public void TcpSendWithResponce_GetsTheListenersReply()
        {
            var tcp = new TcpUdpCommunicator();
            // The sent CRLF is echoed back, so the expected reply ends in \r\n.
            Assert.Equal("OK 着信照会\r\n", tcp.tcpSendWithResponce("127.0.0.1", server.TCPReceivePort, "着信照会\r\n"));
            lock (heard) Assert.Contains("着信照会\r\n", heard);

            // the line end arriving in two pieces still ends the message
            using (var c = new TcpClient("127.0.0.1", server.TCPReceivePort))
            {
                NetworkStream s = c.GetStream();
                // Without the five-second read timeout, a listener that never saw the line end
                // would hang the test.
                s.ReadTimeout = 5000;
                s.Write(new byte[] { (byte)'A', (byte)'\r' }, 0, 2);
                // The pause makes CR and LF arrive in separate reads, so the listener has to join
                // them before it sees the line end.
                System.Threading.Thread.Sleep(300);
                s.Write(new byte[] { (byte)'\n' }, 0, 1);
                var reply = new byte[16];
                Assert.Equal("OK A\r\n", System.Text.Encoding.ASCII.GetString(reply, 0, s.Read(reply, 0, reply.Length)));
            }
        }

        [Fact]
        public void TcpSendWithResponce_GivesEmptyForUnterminatedReplyOrNoListener()
        {
            var tcp = new TcpUdpCommunicator();
            // NG is sent without CRLF, and the sender gives empty for it rather than the partial
            // text.
            Assert.Equal("", tcp.tcpSendWithResponce("127.0.0.1", server.TCPReceivePort, "NG\r\n"));
            // Binding port 0 takes a free port; stopping the listener frees it again, so the
            // connect below finds nothing listening there.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int closed = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            Assert.Equal("", tcp.tcpSendWithResponce("127.0.0.1", closed, "CHK\r\n"));
        }

        [Fact]
        public void UdpSendBroadcast_GoesToTheConfiguredAddressFromTheSendPort()
        {
            // Process-wide setting that points the broadcast at loopback so the local receiver
            // gets it.
            Environment.SetEnvironmentVariable("TCPUDP_BROADCASTADDRESS", "127.0.0.1");
            string got = null;
            IPEndPoint from = null;
            using (var rx = new TcpUdpCommunicator())
            using (var tx = new TcpUdpCommunicator())
            {
                Assert.True(rx.udpReceive((m, ep) => { from = ep; got = m; }));
                Assert.True(tx.udpSendBroadcast(rx.UDPReceivePort, "APFOUND"));
                Poll.Until(() => got != null, "no UDP datagram arrived");
                Assert.Equal("APFOUND", got);
                // The datagram's source port must be the sender's UDPSendPort.
                Assert.Equal(tx.UDPSendPort, from.Port);
            }
        }
    }
}

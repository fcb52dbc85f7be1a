/*
 * Sends and receives text over TCP and UDP, converting strings to bytes and back with one shared
 * encoding (Shift-JIS unless Enc is changed). Receiving is asynchronous: tcpReceive or
 * tcpReceiveWithResponse starts a TcpListener whose accept callback reads one message per
 * connection, hands the text and sender endpoint to the stored delegate, closes the connection and
 * then issues the next accept. udpReceive binds a UdpClient whose callback decodes each datagram
 * and re-arms itself while udpReceiveEnabled is set. Each send opens a new client. Failures are
 * caught and reported only as false or an empty or partial string, and Dispose stops the held
 * listener and UDP socket.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Net.Sockets;
using System.IO;

namespace TcpUdp
{
	public class TcpUdpCommunicator : IDisposable
	{
		/// <summary>
		/// Set by Dispose on both paths, so later calls release nothing again.
		/// </summary>
		private bool _disposed;

		/// <summary>
		/// Sockets are released only when disposing is true; the finalizer path just sets the flag.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!_disposed)
			{
				if (disposing)
				{
					if (udpReceiveSocket != null)
					{
						// Cleared before Close so the pending receive callback takes its
						// non-rearming branch instead of issuing a new BeginReceive.
						udpReceiveEnabled = false;
						udpReceiveSocket.Close();
						udpReceiveSocket = null;
					}
					if (tcpReceiveSocket != null)
					{
						// Stopping the listener makes the pending accept fail in
						// EndAcceptTcpClient, whose catch returns without re-arming, ending the
						// accept loop.
						tcpReceiveSocket.Stop();
						tcpReceiveSocket = null;
					}
				}
			}
			_disposed = true;
		}

		public void Dispose()
		{
			// Dispose(bool disposing) を実行します。引数 true は、
			// オブジェクトがアプリケーションのユーザーコードで
			// 明示的に、つまり確定的に処理中であることを
			// Dispose(bool) メソッドに伝えます。
			Dispose(true);

			// Finalize メソッドが実行されないように設定します。
			GC.SuppressFinalize(this);
		}

		// このオブジェクトが有しているアンマネージリソースを解放する Finalize メソッド
		~TcpUdpCommunicator()
		{
			// Dispose(bool disposing) を実行します。引数 false は、
			// オブジェクトがファイナライズ中であることを示します。
			Dispose(false);
		}

		#region tcp

		/// <summary>
		/// TCP受信ポート
		/// </summary>
		public const Int32 DEF_TCPRECEIVEPORT = 49186;
		private Int32 tcpReceivePort = DEF_TCPRECEIVEPORT;
		/// <summary>
		/// Shared by both TCP receive modes. True reads until the peer closes or a read fails;
		/// false also stops as soon as the buffered bytes end with CR LF.
		/// </summary>
		private bool tcpReceiveAvailableMode = true;

		/// <summary>
		/// TCP受信ポート
		/// </summary>
		public Int32 TCPReceivePort
		{
			set
			{
				tcpReceivePort = value;
			}
			get
			{
				return tcpReceivePort;
			}
		}

        /// <summary>
        /// TCPを用いてデータを受信します
        /// </summary>
        /// <param name="callback">受信時に実行するメソッド</param>
        /// <param name="_tcpReceiveAvailableMode">受信モードを指定します。True : 途中で受信が途切れた時にそのまま受信を終了します</param>
        /// <returns></returns>
        public bool tcpReceive(TcpUdpCommunicator.tcpCallBack callback, bool _tcpReceiveAvailableMode)
		{
			// Uses the port held by TCPReceivePort (49186 unless changed).
			return tcpReceive(tcpReceivePort, callback, _tcpReceiveAvailableMode);
		}
        /// <summary>
        /// TCPを用いてデータを受信します
        /// </summary>
        /// <param name="port">受信ポート</param>
        /// <param name="callback">受信時に実行するメソッド</param>
        /// <param name="_tcpReceiveAvailableMode">受信モードを指定します。True : 途中で受信が途切れた時にそのまま受信を終了します</param>
        /// <returns></returns>
        public bool tcpReceive(Int32 port, TcpUdpCommunicator.tcpCallBack callback, bool _tcpReceiveAvailableMode)
		{
			// Stays false if binding or starting fails, for example when the port is already in
			// use.
			Boolean _tcpReceive = false;
			try
			{
				// Read by tcpReceiveThread for every later connection, so calling again swaps the
				// callback and mode for connections still to come.
				_tcpcallback = callback;

				tcpReceiveAvailableMode = _tcpReceiveAvailableMode;

				// Any previous listener is stopped so the port can be bound again; its own accept
				// loop then ends through the failing EndAcceptTcpClient.
				if (tcpReceiveSocket != null) tcpReceiveSocket.Stop();
				tcpReceiveSocket = new TcpListener(new IPEndPoint(IPAddress.Any, port));
				tcpReceiveSocket.Start();
				// The listener itself is passed as state, so the callback completes and re-arms on
				// the listener that accepted, not on whatever the field holds later.
				tcpReceiveSocket.BeginAcceptTcpClient(new AsyncCallback(tcpReceiveThread), tcpReceiveSocket);

				_tcpReceive = true;
			}
            catch (Exception)
			{
			}
			return _tcpReceive;
		}

		private readonly object tcpReceivesync = new object();
		/// <summary>
		/// Handles one accepted connection on a thread-pool thread. The next accept is issued only
		/// at the end, so connections on one listener are served one after another.
		/// </summary>
		private void tcpReceiveThread(IAsyncResult ar)
		{
			TcpListener tcpListener = null;
			TcpClient hTcpClient = null;
			try
			{
				lock (tcpReceivesync)
				{
					tcpListener = (TcpListener)ar.AsyncState;
					hTcpClient = tcpListener.EndAcceptTcpClient(ar);
				}
			}
			catch
			{
				return;
			}
			try
			{
				using (NetworkStream stream = hTcpClient.GetStream())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						byte[] bytes = new byte[1024];
						int bytesRead = 0;

						// Read returns 0 when the peer shuts down its sending side; a read
						// exception also ends the loop, but bytes gathered so far are still
						// delivered.
						if (tcpReceiveAvailableMode == true)
						{
							try
							{
								while ((bytesRead = stream.Read(bytes, 0, bytes.Length)) > 0)
								{
									ms.Write(bytes, 0, bytesRead);
								}
							}
                            catch (Exception)
                            {
                            }

						}
						else
						{
							try
							{
								while ((bytesRead = stream.Read(bytes, 0, bytes.Length)) > 0)
								{
									ms.Write(bytes, 0, bytesRead);

									// The whole buffer is checked each time, so a terminator split
									// across reads is still found: "AB\r" then "\n" ends in 0x0D
									// 0x0A and breaks, and the CR LF stays in the text.
									byte[] bin = ms.ToArray();
									int ml = bin.Length;

									// At least two bytes are needed before the last pair can be
									// compared.
									if (ml <= 1) continue;

									byte c0 = bin[ml - 2];
									byte c1 = bin[ml - 1];

									if ((c0 == '\r') && (c1 == '\n')) break;
								}
							}
                            catch (Exception)
                            {
                            }

						}

						// Decoding all bytes at once keeps multibyte characters that straddle
						// reads intact; with no bytes the callback still runs with an empty
						// string.
						string receiveText = enc.GetString(ms.ToArray());

						ms.Close();

						IPEndPoint ep = (IPEndPoint)(hTcpClient.Client.RemoteEndPoint);

						// Runs synchronously on this thread; an exception from it is swallowed by
						// the outer catch and the next accept is still issued.
						_tcpcallback(receiveText, ep);

					}
					stream.Close();
				}
				hTcpClient.Close();

			}
            catch (Exception)
			{
			}
			// Re-armed only after the connection is closed, which serializes handling.
			tcpListener.BeginAcceptTcpClient(new AsyncCallback(tcpReceiveThread), tcpListener);
		}

		/// <summary>
		/// Kept apart from _tcpcallback, but both modes share tcpReceiveSocket, so starting one
		/// mode stops the other's listener.
		/// </summary>
		private TcpUdpCommunicator.tcpCallBackWithResponse _tcpcallbackwithresponse;
		public bool tcpReceiveWithResponse(TcpUdpCommunicator.tcpCallBackWithResponse callback, Boolean _tcpReceiveAvailableMode)
		{
			return tcpReceiveWithResponse(tcpReceivePort, callback, _tcpReceiveAvailableMode);
		}
		public bool tcpReceiveWithResponse(Int32 port, TcpUdpCommunicator.tcpCallBackWithResponse callback, Boolean _tcpReceiveAvailableMode)
		{
			Boolean _tcpReceive = false;
			try
			{
				_tcpcallbackwithresponse = callback;

				tcpReceiveAvailableMode = _tcpReceiveAvailableMode;

				if (tcpReceiveSocket != null) tcpReceiveSocket.Stop();
				tcpReceiveSocket = new TcpListener(new IPEndPoint(IPAddress.Any, port));
				tcpReceiveSocket.Start();
				tcpReceiveSocket.BeginAcceptTcpClient(new AsyncCallback(tcpReceiveThreadWithResponse), tcpReceiveSocket);

				_tcpReceive = true;
			}
            catch (Exception)
			{
			}
			return _tcpReceive;
		}

		private void tcpReceiveThreadWithResponse(IAsyncResult ar)
		{
			TcpListener tcpListener = null;
			TcpClient hTcpClient = null;
			try
			{
				lock (tcpReceivesync)
				{
					tcpListener = (TcpListener)ar.AsyncState;
					hTcpClient = tcpListener.EndAcceptTcpClient(ar);
				}
			}
			catch
			{
				return;
			}
			try
			{
				using (NetworkStream stream = hTcpClient.GetStream())
				{
					using (MemoryStream ms = new MemoryStream())
					{
						// Only the read chunk size differs from tcpReceiveThread; the stop rules
						// are the same.
						byte[] bytes = new byte[4096];
						int bytesRead = 0;

						if (tcpReceiveAvailableMode == true)
						{
							try
							{
								while ((bytesRead = stream.Read(bytes, 0, bytes.Length)) > 0)
								{
									ms.Write(bytes, 0, bytesRead);
								}

							}
                            catch (Exception)
                            {
							}

						}
						else
						{
							try
							{
								while ((bytesRead = stream.Read(bytes, 0, bytes.Length)) > 0)
								{
									ms.Write(bytes, 0, bytesRead);
									byte[] bin = ms.ToArray();
									int ml = bin.Length;
									if (ml <= 1) continue;

									byte c0 = bin[ml - 2];
									byte c1 = bin[ml - 1];

									if ((c0 == '\r') && (c1 == '\n')) break;
								}


                            }
                            catch (Exception)
                            {
							}

						}

						string receiveText = enc.GetString(ms.ToArray());
						ms.Close();
						IPEndPoint ep = (IPEndPoint)(hTcpClient.Client.RemoteEndPoint);
						// The client and stream are still open here, so the callback can answer
						// through tcpResponse; both are closed once it returns.
						_tcpcallbackwithresponse(receiveText, ep, hTcpClient, stream);
					}

					stream.Close();
				}
				hTcpClient.Close();


			}
            catch (Exception)
			{
			}
			tcpListener.BeginAcceptTcpClient(new AsyncCallback(tcpReceiveThreadWithResponse), tcpListener);
		}

		/// <summary>
		/// Writes the encoded text with no terminator added, so a reply read by tcpSendWithResponce
		/// must end with CR LF itself. Exceptions are not caught here.
		/// </summary>
		public void tcpResponse(string sstr, NetworkStream stream)
		{
			byte[] resBytes = enc.GetBytes(sstr);
			stream.Write(resBytes, 0, resBytes.GetLength(0));
			stream.Flush();
		}

		/// <summary>
		/// TCPを用いてデータを送信します
		/// </summary>
		/// <param name="toIp">送信先のIPアドレス</param>
		/// <param name="port">送信先のポート番号</param>
		/// <param name="sstr">送信内容</param>
		/// <returns></returns>
		public Boolean tcpSend(string toIp, Int32 port, string sstr)
		{
			// Becomes true only after the text is written and flushed without an exception.
			Boolean _tcpSend = false;
			try
			{
				// The constructor connects synchronously; each call uses its own connection,
				// closed when the using block ends.
				using (TcpClient tc = new TcpClient(toIp, port))
				{
					using (NetworkStream stream = tc.GetStream())
					{
						byte[] resBytes = enc.GetBytes(sstr);
						stream.Write(resBytes, 0, resBytes.GetLength(0));
						stream.Flush();
						stream.Close();
					}
					tc.Close();
				}

				_tcpSend = true;
			}
            catch (Exception)
			{
			}
			return _tcpSend;
		}

		/// <summary>
		/// In seconds; multiplied by 1000 because ReadTimeout takes milliseconds.
		/// </summary>
		public int TCPSENDRESPONCETIMEOUT = 10;
		/// <summary>
		/// Sends the text, then reads until the peer closes. A reply ending in CR LF is returned as
		/// is, any other complete reply becomes empty, and on a timeout or error the text gathered
		/// so far is returned.
		/// </summary>
		public string tcpSendWithResponce(string toIp, Int32 port, string sstr)
		{

			string src = "";
			try
			{
				using (TcpClient tc = new TcpClient(toIp, port))
				{
					using (NetworkStream stream = tc.GetStream())
					{
						byte[] resBytes = enc.GetBytes(sstr);
						stream.Write(resBytes, 0, resBytes.GetLength(0));
						stream.Flush();

						byte[] bytes = new byte[4096];
						int bytesRead = 0;
						src = "";
						// The Decoder carries state between chunks, so a double-byte character
						// split across two reads decodes correctly.
						Decoder dec = enc.GetDecoder();
						while (true)
						{
							stream.ReadTimeout = TCPSENDRESPONCETIMEOUT * 1000;
							bytesRead = stream.Read(bytes, 0, bytes.Length);
							if (bytesRead == 0) // たまに帰ってこない対策
							{
								// "OK\r\n" is returned unchanged, while "OK" or an empty reply
								// yields "".
								if ((src.Length > 1) && (src.Substring(src.Length - 2, 2).Equals("\r\n")))
								{
									break;
								}
								else
								{
									src = "";
									break;
								}
							}

							using (MemoryStream ms = new MemoryStream())
							{
								ms.Write(bytes, 0, bytesRead);
								byte[] chunk = ms.ToArray();
								char[] chars = new char[dec.GetCharCount(chunk, 0, chunk.Length)];
								int charCount = dec.GetChars(chunk, 0, chunk.Length, chars, 0);
								src = src + new string(chars, 0, charCount);
								ms.Close();
							}
						}


						stream.Close();
					}
					tc.Close();
				}

			}
            catch (Exception)
			{
			}
			return src;
		}
        #endregion

        #region UDP

        /// <summary>
        /// UDP受信ポート
        /// </summary>
        public const Int32 DEF_UDPRECEIVEPORT = 49180;
		/// <summary>
		/// Used by the udpReceive overload that takes no port.
		/// </summary>
		private Int32 udpReceivePort = DEF_UDPRECEIVEPORT;
		/// <summary>
		/// UDP送信ポート
		/// </summary>
		public const Int32 DEF_UDPSENDPORT = 49181;
		/// <summary>
		/// Local source port for sends that do not name one; it differs from the receive port, so
		/// both can be bound at once.
		/// </summary>
		private Int32 udpSendPort = DEF_UDPSENDPORT;

		// TCPUDP_BROADCASTADDRESS points the broadcast elsewhere (127.0.0.1 for runs on one machine).
		private string broadcastipaddress = Environment.GetEnvironmentVariable("TCPUDP_BROADCASTADDRESS") ?? "255.255.255.255";

		#region "UDP受信用プロパティ"

		/// <summary>
		/// UDP受信ポート
		/// </summary>
		public Int32 UDPReceivePort
		{
			set
			{
				udpReceivePort = value;
			}
			get
			{
				return udpReceivePort;
			}
		}
		/// <summary>
		/// UDP送信ポート
		/// </summary>
		public Int32 UDPSendPort
		{
			set
			{
				udpSendPort = value;
			}
			get
			{
				return udpSendPort;
			}
		}

		#endregion

		#region "UDP受信メソッド"

		/// <summary>
		/// UDPポートにきたデータを受信します
		/// </summary>
		/// <param name="callback">受信時処理メソッド名</param>
		/// <returns></returns>
        public bool udpReceive(TcpUdpCommunicator.udpCallBack callback)
		{

			return udpReceive(udpReceivePort, callback);
		}
        /// <summary>
        /// UDPポートにきたデータを受信します
        /// </summary>
        /// <param name="port">受信ポート番号</param>
        /// <param name="callback">受信時処理メソッド名</param>
        /// <returns></returns>
        public bool udpReceive(Int32 port, TcpUdpCommunicator.udpCallBack callback)
		{
			Boolean _udpReceive = false;
			try
			{
				_udpcallback = callback;
				// Binds on all local addresses; if the port is taken the constructor throws and
				// false is returned.
				UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Any, port));
				udpReceiveSocket = u;
				udpReceiveEnabled = true;
				// The socket is passed as state so the callback completes and re-arms on this
				// exact client.
				udpReceiveSocket.BeginReceive(new AsyncCallback(udpReceiveCallback), u);
				_udpReceive = true;
			}
            catch (Exception)
			{
            }
			return _udpReceive;
		}


		/// <summary>
		/// Set by udpReceive, cleared by Dispose, and checked by each receive callback.
		/// </summary>
		private bool udpReceiveEnabled;

		/// <summary>
		/// udp受信時の処理
		/// </summary>
		/// <param name="AR"></param>
		public void udpReceiveCallback(IAsyncResult AR)
		{
			// Only filled in by EndReceive with the sender's address and port.
			IPEndPoint sourceEP = new IPEndPoint(IPAddress.Any, 0);
			try
			{
				// While enabled, decode and callback errors are caught inside, so the next
				// BeginReceive is still issued. Once disabled, EndReceive only completes the
				// pending call, and the error from a closed socket falls to the outer catch.
				if (udpReceiveEnabled)
				{

					try
					{
						Byte[] receiveBytes = ((UdpClient)AR.AsyncState).EndReceive(AR, ref sourceEP);

						string receiveText = enc.GetString(receiveBytes);

						_udpcallback(receiveText, sourceEP);
					}
					catch (Exception)
					{
					}

					((UdpClient)AR.AsyncState).BeginReceive(new AsyncCallback(udpReceiveCallback), AR.AsyncState);
				}
				else
                {

                    ((UdpClient)AR.AsyncState).EndReceive(AR, ref sourceEP);
				}
			}
            catch (Exception)
			{
			}

		}

		#endregion

		#region "UDP送信メソッド"

		/// <summary>
		/// 指定ポートにデータを送信します(IPはブロードキャストアドレス)
		/// </summary>
		/// <param name="toPort">送信ポート番号</param>
		/// <param name="sstr">送信内容</param>
		/// <returns></returns>
		public Boolean udpSendBroadcast( Int32 toPort, string sstr)
		{

			// The broadcast address comes from the environment variable, read once when the object
			// is created, else 255.255.255.255.
			return udpSend(broadcastipaddress, toPort, sstr, udpSendPort);
		}
/// <summary>
/// 指定ポートにデータを送信します(送信元ポートも指定)
/// </summary>
/// <param name="toPort">送信ポート番号</param>
/// <param name="sstr">送信内容</param>
/// <param name="sendport">送信元ポート番号</param>
/// <returns></returns>
        public Boolean udpSendBroadcast(Int32 toPort, string sstr, int sendport)
		{

			return udpSend(broadcastipaddress, toPort, sstr, sendport);
		}
		/// <summary>
		/// 指定ポートにデータを送信します
		/// </summary>
		/// <param name="toIp">送信先IPアドレス</param>
		/// <param name="toPort">送信先ポート番号</param>
		/// <param name="sstr">送信内容</param>
		/// <returns></returns>
		public Boolean udpSend(string toIp, Int32 toPort, string sstr)
		{

			return udpSend(toIp, toPort, sstr, udpSendPort);
		}

        /// <summary>
        /// 指定ポートにデータを送信します
        /// </summary>
        /// <param name="toIp">送信先IPアドレス</param>
        /// <param name="toPort">送信先ポート番号</param>
        /// <param name="sstr">送信内容</param>
        /// <param name="sendport">送信元ポート番号</param>
        /// <returns></returns>
        public Boolean udpSend(string toIp, Int32 toPort, string sstr, int sendport)
		{
			Boolean _udpSend = false;
			try
			{
				// Binding the source port each call means a send fails, returning false, while
				// another socket holds that port.
				using (UdpClient u = new UdpClient(new IPEndPoint(IPAddress.Any, sendport)))
				{
					Byte[] sendBytes = enc.GetBytes(sstr);
					u.Send(sendBytes, sendBytes.GetLength(0), toIp, toPort);
					u.Close();

					_udpSend = true;
				}
			}
			catch (Exception)
			{
			}
			return _udpSend;
		}

		#endregion
		#endregion

		/// <summary>
		/// 文字列のエンコーディングを取得または設定します。
		/// </summary>
		public System.Text.Encoding Enc
		{
			// Applies to all later encoding and decoding, including receive callbacks that run
			// afterwards.
			set
			{
				enc = value;
			}
			get
			{

				return enc;
			}
		}

		/// <summary>
		/// テキストエンコーディングを定義します
		/// </summary>
		private System.Text.Encoding enc = System.Text.Encoding.GetEncoding("SHIFT-JIS");

		public string getIpAddress()
		{

			string ret = "";
			foreach (System.Net.IPAddress ipTmp in System.Net.Dns.GetHostAddresses(System.Net.Dns.GetHostName()))
			{
				if (ipTmp.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
				{
					ret = ipTmp.ToString();
				}
			}
			return ret;
		}

		/// <summary>
		/// Gets the decoded text and the remote endpoint of the TCP sender.
		/// </summary>
		public delegate void tcpCallBack(string message, System.Net.IPEndPoint ep);
		private tcpCallBack _tcpcallback;
		/// <summary>
		/// Also gets the open client and stream, which are valid only during the call.
		/// </summary>
		public delegate void tcpCallBackWithResponse(string message, IPEndPoint ep, TcpClient tcpclient, NetworkStream stream);
		public delegate void udpCallBack(string message, System.Net.IPEndPoint ep);
		private udpCallBack _udpcallback;

		/// <summary>
		/// Only the most recent UDP receive socket is held; Dispose closes it.
		/// </summary>
		private System.Net.Sockets.UdpClient udpReceiveSocket;
		/// <summary>
		/// Shared by both TCP receive modes, so only one listener is held at a time.
		/// </summary>
		private System.Net.Sockets.TcpListener tcpReceiveSocket;

	}
}

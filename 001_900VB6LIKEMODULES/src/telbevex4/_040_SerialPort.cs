/*
 * Collects framed records from a numbered COM port and hands each one to a callback. Open sets up
 * and opens the port, and the DataReceived handler builds up printable bytes until an ETX byte
 * ends a record. It then replies with ACK and starts a new record.
 */
using System;
using System.IO.Ports;
using System.Text;
using System.Threading.Tasks;
using _900VB6LIKEMODULES;

namespace telbevex4 {

  public class _040_SerialPort {

    /// <summary>
    /// The callback runs on a pool task, not on the serial event thread.
    /// </summary>
    public delegate void CATCH(int port, string datetime, string telnumber);

    public int Port;

    public SerialPort SerialConnection;

    public bool Enabled;

    private string readstringbuffer;

    private _900_VB6Modules v6;

    private CATCH catchtelnumber;

    public _040_SerialPort(int port, CATCH _catchtelnumber, _900_VB6Modules _v6) {
      Port = port;
      SerialConnection = new SerialPort();
      SerialConnection.DataReceived += datareceived;
      readstringbuffer = "";
      catchtelnumber = _catchtelnumber;
      v6 = _v6;
    }

    public bool Open() {
      bool result = true;
      // Closes the port first, so the settings below can be applied even if it is already open.
      Close();
      try {
        SerialConnection.PortName = "COM" + Port.ToString();
        SerialConnection.BaudRate = 9600;
        SerialConnection.Parity = Parity.Even;
        SerialConnection.DataBits = 7;
        SerialConnection.StopBits = StopBits.One;
        SerialConnection.Handshake = Handshake.RequestToSend;
        SerialConnection.Encoding = Encoding.GetEncoding(20127);
        try {
          SerialConnection.Open();
          // Enabled becomes true only when the open succeeds. On any failure Close has left it
          // false, and Open returns false.
          Enabled = true;
        } catch (Exception) {
          result = false;
        }
      } catch (Exception) {
        result = false;
      }
      return result;
    }

    public bool Close() {
      bool result = false;
      try {
        if (SerialConnection.IsOpen) {
          SerialConnection.Close();
        }
        // Close also returns true when the port was not open.
        result = true;
        Enabled = false;
      } catch (Exception) { }
      return result;
    }

    private void datareceived(object sender, SerialDataReceivedEventArgs e) {
      SerialPort SP = (SerialPort)sender;
      byte[] buf = new byte[1024];
      int len = SP.Read(buf, 0, buf.Length);
      try {
        for (int i = 0; i < len; i++) {
          switch (buf[i]) {
            case 0x02: //STX
            continue;
            case 0x06: //ACK
            continue;
            case 0x15: //NAK
            continue;
            case 0x03: //ETX
            if (buf.Length != 0) {
              // Takes a copy of the record before the buffer is cleared below.
              string _readstringbuffer = readstringbuffer;
              Task.Factory.StartNew(() => {
                // For example, a 15-character record gives characters 0-8 as the date-time and
                // Min(20, 6) = 6 characters as the number. Records of 10 characters or fewer are
                // dropped.
                if (_readstringbuffer.Length > 10) {
                  int _port = Port;
                  string _datetime = v6.srTrim(_readstringbuffer.Substring(0, 9));
                  string _telnumber = v6.srTrim(_readstringbuffer.Substring(9, Math.Min(20, _readstringbuffer.Length - 9)));
                  catchtelnumber(_port, _datetime, _telnumber);
                }
              });
            }
            sendack();
            readstringbuffer = "";
            continue;
            case 0x04: //EOT
            continue;
            case 0x05: //ENQ
            continue;
            default:
            break;
          }
          // Other bytes below 32 are dropped. The buffer stays across events, so a record split
          // over several reads is joined.
          if (buf[i] >= 32) {
            readstringbuffer += ((char)buf[i]).ToString();
          }
        }
      } catch (Exception) { }
    }

    private void sendack() {
      byte[] buf = new byte[1] { 0x06 };
      try {
        SerialConnection.Write(buf, 0, buf.GetLength(0));
      } catch (Exception) { }
    }

  }

}

/*
 * Turns text and a few fixed control sequences into printer command bytes for one of two command
 * sets. Every non-null result is appended to a shared in-memory send buffer. The whole buffer is
 * later delivered through a serial port, a TCP connection or the Windows print spooler in raw
 * mode. Preset stores the destination, the command set and the settings, taking serial settings as
 * numbers or as display strings, and the parameterless SendStr reads them back. So the usual order
 * is Preset, then any toSendBytes calls, then Flush or SendStr. Each delivery replaces the buffer
 * with an empty one, and the serial port or TCP connection is opened and closed around every send.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.IO.Ports;

namespace _500PRNMODULES
{
    /// <summary>
    /// One instance holds the settings and the pending bytes between calls, so text must be built
    /// and sent through the same instance.
    /// </summary>
    public class _530_pcpr
    {

        /// <summary>
        /// Null until the first non-null conversion is appended. After a send it is replaced by a
        /// new empty stream, never set back to null. While it is null, the buffered SendStr returns
        /// false without contacting any device.
        /// </summary>
        private MemoryStream sendBuffer;

        /// <summary>
        /// Only PCPR201 and ESCP have cases in the conversion switches. WPS reaches the default
        /// branches, so conversions return null and append nothing.
        /// </summary>
        public enum CODE
        {
            PCPR201, ESCP, WPS
        }

        /// <summary>
        /// ESCP is used until Preset or the Code setter chooses otherwise.
        /// </summary>
        private CODE _code = CODE.ESCP;
        public CODE Code { get { return _code; } set { _code = value; } }
        /// <summary>
        /// In toPCPR each value becomes two ASCII digit bytes after ESC e: NORMAL '1','1', TATE2
        /// '2','1', YOKO2 '1','2', BAIKAKU4 '2','2'. In toESCP each becomes one byte after GS !:
        /// 0x00, 0x01, 0x10, 0x11.
        /// </summary>
        public enum BOLD
        {
            NORMAL,TATE2,YOKO2,BAIKAKU4
        }
        /// <summary>
        /// toESCP writes LEFT, CENTER and RIGHT as 0x00, 0x01 and 0x02 after the bytes 0x1B 0x61.
        /// Overloads that omit it use CENTER.
        /// </summary>
        public enum CENTERING
        {
            LEFT, CENTER, RIGHT
        }
        /// <summary>
        /// Chooses the branch in the byte-array SendStr: COM goes through the SerialPort, TCPIP
        /// through a TcpClient and PRN through the spooler.
        /// </summary>
        public enum OUTPUT
        {
           COM,TCPIP,PRN
        }
        /// <summary>
        /// Starts as COM, the first enum value, until Preset or the Output setter assigns it.
        /// </summary>
        private OUTPUT _output;
        public OUTPUT Output { get { return _output; } set { _output = value; } }
        /// <summary>
        /// Parsed serial settings. port is a bare number that ComPortOpen prefixes with COM, so 3
        /// opens COM3.
        /// </summary>
        public struct COM
        {
            public int port;
            public int baudrate;
            public Parity parity;
            public int databits;
            public StopBits stopbits;
            public Handshake handshake;
        }
        /// <summary>
        /// These display strings are also the values ComPortConversion compares with, by exact
        /// match. A baud rate not listed, such as "115200", falls back to 9600.
        /// </summary>
        public static string[] comBaudrateList = {
            "110","300","600","1200","2400","9600","14400","19200",
            "28800","38400","56000","128000","256000" };
        /// <summary>
        /// Must stay identical to the literals tested in ComPortConversion; any other text gives
        /// Parity.Even.
        /// </summary>
        public static string[] comParityList = {
           "偶数","マーク","なし","奇数","スペース" };
        /// <summary>
        /// Matched exactly in ComPortConversion; any other text gives 7 data bits.
        /// </summary>
        public static string[] comDataBitsList = { 
            "4","5","6","7","8" };
        /// <summary>
        /// Same texts as the branches in ComPortConversion; any other text gives StopBits.One.
        /// </summary>
        public static string[] comStopBitsList = { 
            "1","1.5","2","なし" };
        /// <summary>
        /// Same texts as the branches in ComPortConversion; any other text gives
        /// Handshake.RequestToSend, the same result as "RTS/CTS".
        /// </summary>
        public static string[] comHandShakeList = {
            "XOn/Xoff","RTS/CTS","RTS/CTS-Xon/XOff","なし" };
        /// <summary>
        /// The port stays a string and is parsed by intValue only when tcpipSendStr connects, so
        /// non-numeric text becomes port 0.
        /// </summary>
        public struct TCPIP
        {
            public string address;
            public string port;
        }
        /// <summary>
        /// name is the spooler printer name handed to OpenPrinter.
        /// </summary>
        public struct PRINTER
        {
            public string name;
        }
        private COM _comportSetting;
        /// <summary>
        /// COM, TCPIP and PRINTER are structs, so these getters return copies. A caller changes a
        /// setting by assigning a whole struct, not one field through the property.
        /// </summary>
        public COM ComPortSetting { get { return _comportSetting; } set { _comportSetting = value; } }
        private TCPIP _tcpipSetting;
        public TCPIP TCPIPSetting { get { return _tcpipSetting; } set { _tcpipSetting = value; } }
        private PRINTER _printerPortSetting;
        public PRINTER PrnterPortSetting { get { return _printerPortSetting; } set { _printerPortSetting = value; } }
        /// <summary>
        /// One SerialPort is kept per instance and reused. ComPortOpen closes it, sets its
        /// properties and opens it, and comPortSendStr closes it again after each write.
        /// </summary>
        private System.IO.Ports.SerialPort com = new SerialPort();
        public _530_pcpr()        {        }
        /// <summary>
        /// Stores the settings for all three destinations regardless of output, so changing Output
        /// later sends with the values already stored here.
        /// </summary>
        public void Preset(OUTPUT output,CODE code, int comport, int baudrate, Parity parity, int databits,
                            StopBits stopbits, Handshake handshake,
                            string address, string port,
                            string printerDrvName)
        {
            _output = output;
            _code = code;
            ComPortSet(comport, baudrate, parity, databits, stopbits, handshake);
            _tcpipSetting.address = address;
            _tcpipSetting.port = port;
            _printerPortSetting.name = printerDrvName;
        }
        /// <summary>
        /// Turns the display strings into a COM struct first. Null port and baud text are tolerated
        /// (port becomes 0, baud 9600), and null data-bit text gives 7. A null parity, stop-bit or
        /// handshake string throws NullReferenceException from Equals.
        /// </summary>
        public void Preset(OUTPUT output,CODE code, string comport, string baudrate, 
                                                    string parity, string databits,
            string stopbits, string handshake, 
            string address, string port,
            string printerDrvName)
        {
            COM comset = ComPortConversion(comport, baudrate, parity, databits, stopbits, handshake);
            Preset(output, code, comset.port, comset.baudrate, comset.parity, comset.databits,
                comset.stopbits, comset.handshake,
                address, port,
                printerDrvName);
            
        }
        /// <summary>
        /// Sends everything buffered with the stored settings and drops the success flag; call
        /// SendStr directly when the result matters.
        /// </summary>
        public void Flush()
        {
            SendStr();
        }
        #region 変換
        /// <summary>
        /// Overloads without a code use _code, and those without bold or center supply NORMAL and
        /// CENTER. All end in the four-argument form, so every one of them also appends to the send
        /// buffer.
        /// </summary>
        public byte[] toSendBytes(string str)
        {
            return toSendBytes(_code, str);
        }
        public byte[] toSendBytes(string str, BOLD bold)
        {
            return toSendBytes(_code, str, bold);
        }
        public byte[] toSendBytes(string str, CENTERING center)
        {
            return toSendBytes(_code, str, center);
        }
        public byte[] toSendBytes(string str, BOLD bold, CENTERING center)
        {
            return toSendBytes(_code, str, bold, center);
        }
        public byte[] toSendBytes(CODE code, string str)
        {
            return toSendBytes(code, str, BOLD.NORMAL, CENTERING.CENTER);
        }
        public byte[] toSendBytes(CODE code, string str, BOLD bold)
        {
            return toSendBytes(code, str, bold, CENTERING.CENTER);
        }
        public byte[] toSendBytes(CODE code, string str, CENTERING center)
        {
            return toSendBytes(code, str, BOLD.NORMAL, center);
        }
        /// <summary>
        /// Half-width kana are widened by kanahantozen before encoding, so both encoders see only
        /// full-width kana, which take the two-byte path. The result is both returned and appended
        /// to the buffer, so bytes a caller writes out itself are also sent again by a later Flush.
        /// For WPS, ret stays null, nothing is buffered and null is returned.
        /// </summary>
        public byte[] toSendBytes(CODE code, string str, BOLD bold, CENTERING center)
        {
            byte[] ret = null;
            switch (code)
            {
                case CODE.PCPR201:
                    ret = toPCPR(kanahantozen(str),bold,center);
                    break;
                case CODE.ESCP:
                    ret = toESCP(kanahantozen(str), bold, center);
                    break;
                default:
                    break;
            }
            // MemoryStream.Write copies the bytes, so changing the returned array afterwards does
            // not alter what is buffered.
            toSendBytesWriteBuffer(ret);
            return ret;
        }
        public string kanahantozen(string  s)
        {
            string ret="";

            // The two tables are paired by index and must keep the same length (58 characters
            // each): the half-width character at index j becomes the full-width one at index j.
            // Voiced marks are not merged, so "ｶﾞ" becomes "カ゛", two characters, not "ガ".
            // Characters not in the table pass through unchanged. A null argument throws
            // NullReferenceException, and an empty string returns an empty string.
            string zenkana = "アイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワヲン゛゜ァィゥェォャュョッー";
            string hankana = "ｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜｦﾝﾞﾟｧｨｩｪｫｬｭｮｯｰ";

            // Each position is taken as a one-character substring, so a surrogate pair is split
            // into two halves that match nothing and are rejoined unchanged in ret.
            for (int i = 0; i < s.Length; i++)
            {
                string t = s.Substring(i, 1);
                // There is no break after a match, but the replacement is full-width and cannot
                // match any later half-width entry, so at most one substitution happens per
                // character.
                for(int j=0;j<hankana.Length;j++)
                {
                    if (t.Equals(hankana.Substring(j, 1)))
                    {
                        t = zenkana.Substring(j, 1);
                    }
                }
                ret += t;
            }
            return ret;
        }
        /// <summary>
        /// Creates the buffer on first use. A null array, as produced for WPS, is ignored rather
        /// than creating an empty stream.
        /// </summary>
        private void toSendBytesWriteBuffer(byte[] ret)
        {
            if (ret != null)
            {
                if (sendBuffer == null)
                {
                    sendBuffer = new MemoryStream();
                }
                // The stream grows as needed, so repeated calls concatenate their bytes in call
                // order, and that order is the order the printer receives them.
                sendBuffer.Write(ret, 0, ret.GetLength(0));
            }
        }
        /// <summary>
        /// Builds one PCPR201 block: a fixed prefix, a size selection, then the text split into
        /// runs of one-byte and two-byte characters. Two-byte runs are sent as JIS codes between
        /// ESC K and ESC H. Trace for "AB漢字C": 0x41 and 0x42 are written directly and 漢字 collects
        /// in buff. When C arrives, ESC K, the JIS bytes of 漢字 and ESC H are written, then 0x43.
        /// </summary>
        private byte[] toPCPR(string str, BOLD bold,CENTERING center)
        {
            byte[] ret;
            using (MemoryStream ms = new MemoryStream())
            {
                // A backslash becomes the full-width yen sign, a two-byte Shift_JIS character, so
                // it is printed through the JIS run rather than as a single byte.
                str=str.Replace("\\", "￥");

                // The prefix is FS B, then ESC H, then ESC e followed by the two size digits. A
                // BOLD value outside the enum writes ESC e with no digits.
                ms.WriteByte(0x1c);
                ms.WriteByte(0x42); //漢字モード

                ms.WriteByte(0x1b);//ESC
                ms.WriteByte(0x48);//H
                ms.WriteByte(0x1b);//ESC
                ms.WriteByte(0x65);//e
                switch (bold)
                {
                    case BOLD.NORMAL:
                        ms.WriteByte(0x31);//1 
                        ms.WriteByte(0x31);//1
                        break;
                    case BOLD.TATE2:
                        ms.WriteByte(0x32);//2 
                        ms.WriteByte(0x31);//1
                        break;
                    case BOLD.YOKO2:
                        ms.WriteByte(0x31);//1
                        ms.WriteByte(0x32);//2 
                        break;
                    case BOLD.BAIKAKU4:
                        ms.WriteByte(0x32);//2 
                        ms.WriteByte(0x32);//2
                        break;
                    default:
                        break;
                }
                // mode is the Shift_JIS byte count of the previous character and starts at 1. Text
                // that begins with kanji therefore only switches mode without writing anything,
                // because the run header is written when the run is flushed.
                int mode = 1;
                string buff = "";
                for (int i = 0; i < str.Length; i++)
                {
                    string s = str.Substring(i, 1);
                    // The Shift_JIS byte count classifies each character: 1 for ASCII, 2 for kanji
                    // and full-width kana.
                    int n=Encoding.GetEncoding("Shift_JIS").GetByteCount(s);
                    if (mode != n)
                    {
                        // Only a switch back to one-byte text closes a run: the buffered
                        // characters are written after ESC K as JIS codes and ESC H follows. A
                        // switch into two-byte text writes nothing.
                        if (n == 1) //ASCII
                        {
                            if (buff.Length > 0)
                            {
                                ms.WriteByte(0x1b); //ESC
                                ms.WriteByte(0x4B); //K
                                byte[] b = jisKanjiByteArray(buff);
                                ms.Write(b, 0, b.GetLength(0));

                            }
                            ms.WriteByte(0x1b);//ESC
                            ms.WriteByte(0x48);//H
                            buff = "";
                        }
                        mode = n;
                    }
                    
                    if (mode == 2)
                    {
                        buff += s;
                    }
                    else
                    {
                        // A one-byte character is written as the low byte of its UTF-16 code unit,
                        // which equals the character code for ASCII; 'A' gives 0x41.
                        byte[] b = Encoding.Unicode.GetBytes(s);
                        ms.WriteByte(b[0]);
                    }
                }
                // A run still open when the string ends is flushed the same way, so every ESC K
                // block is closed by ESC H.
                if (buff.Length > 0)
                {
                    ms.WriteByte(0x1b); //ESC
                    ms.WriteByte(0x4B); //K
                    byte[] b = jisKanjiByteArray(buff);
                    ms.Write(b, 0, b.GetLength(0));
                    ms.WriteByte(0x1b);//ESC
                    ms.WriteByte(0x48);//H
                }

                // The seek is needed because writing leaves the position at the end. The loop then
                // copies exactly ms.Length bytes into the result before the stream is disposed.
                ret = new byte[ms.Length];
                ms.Seek(0, SeekOrigin.Begin);
                for (int i = 0; i < ms.Length; i++)
                {
                    ret[i] = System.Convert.ToByte(ms.ReadByte());
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the same run splitting as toPCPR with different framing: ESC a plus the alignment
        /// byte, ESC ! 0x08, GS ! plus the size byte, then the text. Each two-byte run is sent as
        /// Shift_JIS bytes between FS &amp; FS C 0x01 and FS . (0x1C 0x2E). Trace for "A漢" with
        /// defaults: 1B 61 01, 1B 21 08, 1D 21 00, 41, then 1C 26 1C 43 01, the Shift_JIS bytes of
        /// 漢, 1C 2E.
        /// </summary>
        private byte[] toESCP(string str, BOLD bold, CENTERING center)
        {
            byte[] ret;
            using (MemoryStream ms = new MemoryStream())
            {
                // As in toPCPR, a backslash is sent as a full-width yen sign inside a two-byte
                // run.
                str = str.Replace("\\", "￥");

                ms.WriteByte(0x1b);
                ms.WriteByte(0x61); //文字揃え

                switch(center)
                {
                    case CENTERING.LEFT:
                        ms.WriteByte(0x00);
                        break;
                    case CENTERING.CENTER:
                        ms.WriteByte(0x01);
                        break;
                    case CENTERING.RIGHT:
                        ms.WriteByte(0x02);
                        break;
                    default:break;
                }
                // ESC ! 0x08 is written before every text block whatever bold is; BOLD only
                // chooses the byte after GS !.
                ms.WriteByte(0x1b);
                ms.WriteByte(0x21);
                ms.WriteByte(0x08);
                ms.WriteByte(0x1D);
                ms.WriteByte(0x21);
                switch (bold)
                {
                    case BOLD.NORMAL:
                        ms.WriteByte(0x00);
                        break;
                    case BOLD.TATE2:
                        ms.WriteByte(0x01);
                        break;
                    case BOLD.YOKO2:
                        ms.WriteByte(0x10);
                        break;
                    case BOLD.BAIKAKU4:
                        ms.WriteByte(0x11);
                        break;
                    default:
                        break;
                }
                int mode = 1;
                string buff = "";
                for (int i = 0; i < str.Length; i++)
                {
                    string s = str.Substring(i, 1);
                    int n = Encoding.GetEncoding("Shift_JIS").GetByteCount(s);
                    if (mode != n)
                    {
                        if (n == 1) //ASCII
                        {
                            if (buff.Length > 0)
                            {
                                ms.WriteByte(0x1C);
                                ms.WriteByte(0x26);
                                ms.WriteByte(0x1C);
                                ms.WriteByte(0x43);
                                ms.WriteByte(0x01);

                                // Unlike toPCPR, the run is sent as plain Shift_JIS bytes, so no
                                // escape-sequence stripping is needed.
                                byte[] b = Encoding.GetEncoding("Shift_JIS").GetBytes(buff);
                                ms.Write(b, 0, b.GetLength(0));
                            }
                            ms.WriteByte(0x1C);
                            ms.WriteByte(0x2E);
                            buff = "";
                        }
                        mode = n;
                    }

                    if (mode == 2)
                    {
                        buff += s;
                    }
                    else
                    {
                        byte[] b = Encoding.Unicode.GetBytes(s);
                        ms.WriteByte(b[0]);
                    }
                }
                // Closes a run that reaches the end of the string, so every FS & block ends with
                // FS .
                if (buff.Length > 0)
                {
                    ms.WriteByte(0x1C);
                    ms.WriteByte(0x26);
                    ms.WriteByte(0x1C);
                    ms.WriteByte(0x43);
                    ms.WriteByte(0x01);

                    byte[] b = Encoding.GetEncoding("Shift_JIS").GetBytes(buff);
                    ms.Write(b, 0, b.GetLength(0));
                    ms.WriteByte(0x1C);
                    ms.WriteByte(0x2E);
                }
                
                ret = new byte[ms.Length];
                ms.Seek(0, SeekOrigin.Begin);
                for (int i = 0; i < ms.Length; i++)
                {
                    ret[i] = System.Convert.ToByte(ms.ReadByte());
                }
            }
            return ret;
        }
        #endregion

        #region  一連の制御文字列
        /// <summary>
        /// Each method in this region returns a fixed command for PCPR201 or ESCP and null for WPS.
        /// Like toSendBytes, each also appends its bytes to the send buffer, so its position among
        /// the calls decides where it lands in the output.
        /// </summary>
        public byte[] toSendBytes_InitializePrinter()
        {
            return toSendBytes_InitializePrinter(_code);
        }
        public byte[] toSendBytes_InitializePrinter(CODE code)
        {
            byte[] ret = null;
            switch (code)
            {
                case CODE.PCPR201:
                    ret = new byte[] { 0x1B, 0x63, 0x31 };
                    break;
                case CODE.ESCP:
                    ret = new byte[] { 0x1B, 0x40 };
                    break;
                default:
                    break;
            }
            toSendBytesWriteBuffer(ret);
            return ret;
        }
        public byte[] toSendBytes_6inchCR()
        {
            return toSendBytes_6inchCR(_code);
        }
        public byte[] toSendBytes_6inchCR(CODE code)
        {
            byte[] ret = null;
            switch (code)
            {
                case CODE.PCPR201:
                    ret = new byte[] { 0x1B, 0x41 };
                    break;
                case CODE.ESCP:
                    ret = new byte[] { 0x1B, 0x32 };
                    break;
                default:
                    break;
            }
            toSendBytesWriteBuffer(ret);
            return ret;
        }
        public byte[] toSendBytes_8inchCR()
        {
            return toSendBytes_8inchCR(_code);
        }
        public byte[] toSendBytes_8inchCR(CODE code)
        {
            byte[] ret = null;
            switch (code)
            {
                case CODE.PCPR201:
                    ret = new byte[] { 0x1B, 0x42 };
                    break;
                case CODE.ESCP:
                    ret = new byte[] { 0x1B, 0x30 };
                    break;
                default:
                    break;
            }
            toSendBytesWriteBuffer(ret);
            return ret;
        }
        #endregion

        #region 出力

        /// <summary>
        /// Uses the settings stored by Preset, the setters or an earlier send. ComPortOpen,
        /// tcpipSendStr and prnPortSendStr each overwrite the stored values with the ones they are
        /// given.
        /// </summary>
        public bool SendStr()
        {
            return SendStr(_output, _code,_comportSetting.port, _comportSetting.baudrate, _comportSetting.parity, _comportSetting.databits,
                            _comportSetting.stopbits, _comportSetting.handshake,
                            _tcpipSetting.address, _tcpipSetting.port,
                            _printerPortSetting.name);
        }
        /// <summary>
        /// Does nothing and returns false while the buffer is null. Otherwise it copies the whole
        /// buffer into an array and hands it to the byte-array overload, which sends and then
        /// empties the buffer.
        /// </summary>
        public bool SendStr(OUTPUT output,CODE code, int comport, int baudrate, Parity parity, int databits,
                            StopBits stopbits, Handshake handshake, 
                            string address, string port,
                            string printerDrvName)
        {
            bool ret = false;
            if (sendBuffer != null) {
                byte[] byteArrayStr = new byte[sendBuffer.Length];
                // Writes leave the position at the end. Without this seek, ReadByte would return
                // -1 and Convert.ToByte would throw OverflowException.
                sendBuffer.Seek(0, SeekOrigin.Begin);
                for (int i = 0; i < sendBuffer.Length; i++)
                {
                    byteArrayStr[i] = System.Convert.ToByte(sendBuffer.ReadByte());
                }
                ret=SendStr(output, code, comport, baudrate, parity, databits,
                            stopbits, handshake,
                            address, port,
                            printerDrvName, byteArrayStr);
            }
            return ret;
        }
        /// <summary>
        /// Converts display strings with ComPortConversion and forwards them; the same null rules
        /// apply as in the string Preset.
        /// </summary>
        private bool SendStr(OUTPUT output,CODE code, string comport, string baudrate, string parity, string databits, 
                            string stopbits, string handshake, 
                            string address, string port, 
                            string printerDrvName)
        {
            COM comset=ComPortConversion(comport, baudrate, parity, databits, stopbits, handshake);
            return SendStr(output, code, comset.port, comset.baudrate, comset.parity, comset.databits,
                               comset.stopbits, comset.handshake, 
                               address, port, 
                               printerDrvName);
        }
        /// <summary>
        /// Dispatches on output; an OUTPUT outside the enum sends nothing and returns false.
        /// </summary>
        public bool SendStr(OUTPUT output, CODE code, int comport, int baudrate, Parity parity, int databits, 
                            StopBits stopbits, Handshake handshake, 
                            string address, string port, 
                            string printerDrvName, byte[] bytes)
        {
            bool ret = false;
            switch (output)
            {
                case OUTPUT.COM:
                    ret = comPortSendStr(comport, baudrate, parity, databits, 
                                            stopbits, handshake, bytes);
                    break;
                case OUTPUT.TCPIP:
                    ret = tcpipSendStr(address, port, bytes);
                    break;
                case OUTPUT.PRN:
                    ret = prnPortSendStr(printerDrvName, bytes);
                    break;
                default:break;
            }
            // The buffer is emptied whether or not the send succeeded, and also when this overload
            // is called with bytes that did not come from the buffer, so anything buffered is
            // discarded either way.
            if (sendBuffer != null)
            {
                sendBuffer.Close();
                sendBuffer.Dispose();
                sendBuffer = new MemoryStream();
            }
            return ret;
        }
        private bool SendStr(OUTPUT output,CODE code, string comport, string baudrate, string parity, string databits, 
            string stopbits, string handshake, 
            string address, string port, 
            string printerDrvName, byte[] bytes)
        {
            COM comset = ComPortConversion(comport, baudrate, parity, databits, stopbits, handshake);
            return SendStr(output, code, comset.port, comset.baudrate, comset.parity, comset.databits,
                                comset.stopbits, comset.handshake, 
                                address, port, 
                                printerDrvName, bytes);

        }
        #endregion
        #region COM
        /// <summary>
        /// Closes any open port first so new settings can be applied. The settings are stored in
        /// _comportSetting, which the property assignments then read. Any exception while setting
        /// properties or opening leaves ret false, so the caller only learns that opening failed.
        /// </summary>
        private bool ComPortOpen(int port, int baudrate, System.IO.Ports.Parity parity, int databits,
                            System.IO.Ports.StopBits stopbits, System.IO.Ports.Handshake handshake)
        {
            bool ret = false;
            ComPortClose();
            ComPortSet(port, baudrate, parity, databits, stopbits, handshake);
            try
            {
                // Encoding affects only string writes; Write with a byte array sends the bytes as
                // given. PortName is built from the stored number, so port 0 from unparsable text
                // becomes COM0.
                com.Encoding = Encoding.ASCII;
                //通信ポート
                com.PortName = "COM" +  _comportSetting.port.ToString();
                //通信速度
                com.BaudRate = _comportSetting.baudrate;
                //パリティ
                com.Parity = _comportSetting.parity;
                //データビット
                com.DataBits = _comportSetting.databits;
                //ストップビット
                com.StopBits = _comportSetting.stopbits;
                //フロー制御
                com.Handshake = _comportSetting.handshake;
                
                //ポートのオープン
                com.Open();
                //ポートがオープンしたかどうかを取得
                ret = com.IsOpen;

            }
            catch (Exception ex)
            {
            }
            return ret;
        }
        public bool ComPortOpen(string portStr, string baudrateStr, string parityStr, string databitsStr, 
                            string stopbitsStr, string handshakeStr)
        {
            COM comset = ComPortConversion(portStr, baudrateStr, parityStr, databitsStr, stopbitsStr, handshakeStr);
            return ComPortOpen(comset.port, comset.baudrate, comset.parity, comset.databits,
                               comset.stopbits, comset.handshake);
        }
         
        /// <summary>
        /// Every field starts from a default and is replaced only on an exact text match, so
        /// unknown text never fails. The defaults are 9600 baud, Even parity, 7 data bits, one stop
        /// bit and RequestToSend. Example: ("3", "19200", "なし", "8", "1", "なし") gives port 3, 19200
        /// baud, Parity.None, 8 data bits, StopBits.One and Handshake.None.
        /// </summary>
        public COM ComPortConversion(string portStr, string baudrateStr,string parityStr, string databitsStr, 
                            string stopbitsStr, string handshakeStr)
        {
            COM comset;
            comset.port = intValue(portStr);
            comset.baudrate = 9600;
            foreach (string s in comBaudrateList)
            {
                if (s.Equals(baudrateStr))
                {
                    // intValue always succeeds here because every list entry is numeric.
                    comset.baudrate = intValue(s);
                    break;
                }

            }
            comset.parity = Parity.Even;
            if (parityStr.Equals("偶数"))
            {
                comset.parity = Parity.Even;
            }
            else if (parityStr.Equals("マーク"))
            {
                comset.parity = Parity.Mark;
            }
            else if (parityStr.Equals("なし"))
            {
                comset.parity = Parity.None;
            }
            else if (parityStr.Equals("奇数"))
            {
                comset.parity = Parity.Odd;
            }
            else if (parityStr.Equals("スペース"))
            {
                comset.parity = Parity.Space;
            }
            comset.databits = 7;
            foreach (string s in comDataBitsList)
            {
                if (s.Equals(databitsStr))
                {
                    comset.databits = intValue(s);
                    break;
                }

            }
            comset.stopbits = System.IO.Ports.StopBits.One;
            if (stopbitsStr.Equals("1"))
            {
                comset.stopbits = System.IO.Ports.StopBits.One;
            }
            else if (stopbitsStr.Equals("1.5"))
            {
                comset.stopbits = System.IO.Ports.StopBits.OnePointFive;
            }
            else if (stopbitsStr.Equals("2"))
            {
                comset.stopbits = System.IO.Ports.StopBits.Two;
            }
            else if (stopbitsStr.Equals("なし"))
            {
                comset.stopbits = System.IO.Ports.StopBits.None;
            }
            comset.handshake = Handshake.RequestToSend;
            if (handshakeStr.Equals("XOn/Xoff"))
            {
                comset.handshake = Handshake.XOnXOff;
            }
            else if (handshakeStr.Equals("RTS/CTS"))
            {
                comset.handshake = Handshake.RequestToSend;
            }
            else if (handshakeStr.Equals("RTS/CTS-Xon/XOff"))
            {
                comset.handshake = Handshake.RequestToSendXOnXOff;
            }
            else if (handshakeStr.Equals("なし"))
            {
                comset.handshake = Handshake.None;
            }
            return comset;

        }
        private void ComPortSet(int port, int baudrate, System.IO.Ports.Parity parity, int databits, 
                            System.IO.Ports.StopBits stopbits, System.IO.Ports.Handshake handshake)
        {
            _comportSetting.port = port;
            _comportSetting.baudrate = baudrate;
            _comportSetting.parity = parity;
            _comportSetting.databits = databits;
            _comportSetting.stopbits = stopbits;
            _comportSetting.handshake = handshake;
        }
        /// <summary>
        /// Checks IsOpen first, so it can be called before any port was ever opened.
        /// </summary>
        private bool ComPortClose()
        {
            bool ret = false;
            if (com.IsOpen)
            {
                try
                {
                    //ポートのクローズ
                    com.Close();

                }
                catch (Exception ex)
                {
                }
            }
            return ret;


        }
        /// <summary>
        /// Opens the shared port with the given settings, writes and closes it again, so the port
        /// is held only for one send. If opening fails, nothing is written and false is returned.
        /// </summary>
        private bool comPortSendStr(int port, int baudrate, System.IO.Ports.Parity parity, int databits,
                                    System.IO.Ports.StopBits stopbits, System.IO.Ports.Handshake handshake,
                                    byte[] bytes)
        {
            bool ret = false;
            ComPortClose();
            //ポートオープン、ポートセット
            if (ComPortOpen(port, baudrate, parity, databits,
                               stopbits, handshake))
            {
                
                ret = comPortSendStr(bytes);
                
                ComPortClose();
            }
            return ret;
        }
        private bool comPortSendStr(string portStr, string baudrateStr, string parityStr, string databitsStr, 
                            string stopbitsStr, string handshakeStr,
                            byte[] bytes)
        {
            COM comset = ComPortConversion(portStr, baudrateStr, parityStr, databitsStr, stopbitsStr, handshakeStr);
            return comPortSendStr(comset.port, comset.baudrate, comset.parity, comset.databits,
                                   comset.stopbits, comset.handshake, bytes);
        }
        /// <summary>
        /// Returns true only when bytes is non-null, the port is open and Write returned without an
        /// exception.
        /// </summary>
        private bool comPortSendStr(byte[] bytes)
        {
            bool ret = false;
            if (bytes != null)
            {
                if (com.IsOpen)
                {
                    try
                    {
                        //バイナリーデータを送信する

                        com.Write(bytes, 0, bytes.GetLength(0));
                        ret = true;
                        
                    }
                    catch (Exception ex)
                    {
                    }
                }
            }
            return ret;
        }
        #endregion
       
        #region TCPIP
        /// <summary>
        /// Stores the address and port first, so they become the settings for later parameterless
        /// sends even if connecting fails. A connection is made per call, the whole array is
        /// written, and the using blocks close the stream and client. Any exception gives false,
        /// and null bytes give false without connecting.
        /// </summary>
        private bool tcpipSendStr(string address, string port, byte[] bytes)
        {
            bool ret = false;
            _tcpipSetting.address = address;
            _tcpipSetting.port = port;
            if (bytes != null)
            {
                try
                {
                    //接続クライアントの作成

                    using (TcpClient tcpc = new TcpClient())
                    {
                        //サーバーに接続
                        tcpc.Connect(_tcpipSetting.address, intValue(_tcpipSetting.port));
                        //ストリームを取得

                        using (NetworkStream ns = tcpc.GetStream())
                        {
                            //バイナリーで送信
                            ns.Write(bytes, 0, bytes.GetLength(0));
                            ret = true;
                            //ストリームを閉じる
                            ns.Close();
                        }
                        //サーバーとの接続を閉じる
                        tcpc.Close();
                    }
                    ret = true;
                }
                catch (Exception ex)
                {
                }
            }
            return ret;
        }
        #endregion


        #region Driver
        /// <summary>
        /// Stores the printer name for later sends. Null or empty input returns true without
        /// contacting the spooler.
        /// </summary>
        private bool prnPortSendStr(string printerDrvName, byte[] bytes)
        {
            _printerPortSetting.name=printerDrvName;
            bool ret = true;
            if (bytes != null && bytes.Length > 0)
            {
                // The bytes are copied to unmanaged memory because SendBytesToPrinter takes a
                // pointer. Marshal.SizeOf of a byte is 1, so cBytes equals bytes.Length; 120 bytes
                // allocate 120.
                int cBytes = Marshal.SizeOf(bytes[0]) * bytes.Length;
                IntPtr pBytes = Marshal.AllocHGlobal(cBytes);
                // The finally block frees the unmanaged copy even when the spooler call throws.
                try
                {
                    Marshal.Copy(bytes, 0, pBytes, bytes.Length);
                    ret = RawPrintOut.SendBytesToPrinter(_printerPortSetting.name, pBytes, cBytes);
                }
                finally
                {
                    Marshal.FreeHGlobal(pBytes);
                }
            }
            return ret;
        }
        #endregion

        //文字列
        private int intValue(string str)
        {
            // Returns 0 for null, empty or non-numeric text, since TryParse sets its out value to
            // 0 on failure; "12" gives 12, "12a" gives 0.
            int ret = 0;
            int.TryParse(str, out ret);
            return ret;
        }


        #region JIS漢字用の文字コードへの変換（かなり強引な変換である点に注意）
        //--------------------------------------------------
        //--- JIS漢字用の文字コードへの変換（かなり強引な変換である点に注意）---
        //--------------------------------------------------
        byte[] jisKanjiByteArray(string str)
        {
            // Encodes with ISO-2022-JP and drops the escape sequences that switch character sets,
            // leaving bare two-byte JIS codes for the ESC K run in toPCPR. Example: 漢 encodes as
            // ESC $ B, 0x34 0x41, ESC ( B, and only 0x34 0x41 remains.
            byte[] bytear = Encoding.GetEncoding("iso-2022-jp").GetBytes(str);

            byte[] tmpEnc = new byte[bytear.GetLength(0)];
            int i = 0, j = 0;
            // For each recognised sequence, i is moved onto the sequence's last byte and the loop
            // increment steps past it; i += 2 skips the three-byte ESC $ B.
            for (i = 0; i < bytear.GetLength(0); i++)
            {
                byte firstByte = bytear[i];
                //漢字コード
                if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x40))
                {
                    i += 2;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x42))
                {
                    i += 2;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x26) && (nextbyte(bytear, i + 2) == 0x40) && (nextbyte(bytear, i + 3) == 0x1b) && (nextbyte(bytear, i + 4) == 0x24) && (nextbyte(bytear, i + 5) == 0x42))
                {
                    i += 5;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x28) && (nextbyte(bytear, i + 3) == 0x44))
                {
                    i += 3;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x28) && (nextbyte(bytear, i + 3) == 0x4F))
                {
                    i += 3;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x28) && (nextbyte(bytear, i + 3) == 0x51))
                {
                    i += 3;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x24) && (nextbyte(bytear, i + 2) == 0x28) && (nextbyte(bytear, i + 3) == 0x50))
                {
                    i += 3;
                    continue;
                }  //ASCII

                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x28) && (nextbyte(bytear, i + 2) == 0x4A))
                {
                    i += 2;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x28) && (nextbyte(bytear, i + 2) == 0x49))
                {
                    i += 2;
                    continue;
                }
                else if ((firstByte == 0x1b) && (nextbyte(bytear, i + 1) == 0x28) && (nextbyte(bytear, i + 2) == 0x42))
                {
                    i += 2;
                    continue;
                }
                else
                {
                    // Any byte that does not start one of the listed sequences is copied,
                    // including an ESC that begins some other sequence.
                    tmpEnc[j] = firstByte;
                    j++;
                }
            }
            //エスケープシーケンスを削除した文字列
            byte[] newbyte = new byte[j];
            // tmpEnc was sized for the full encoding and only j bytes were kept, so the result is
            // trimmed to exactly j.
            for (int k = 0; k < j; k++)
            {
                newbyte[k] = tmpEnc[k];
            }
            return newbyte;
        }
        /// <summary>
        /// Returns 0 past the end, which never equals the byte values being tested. A sequence cut
        /// off at the end of the array is therefore copied as data, and no index goes out of range.
        /// </summary>
        private byte nextbyte(byte[] bytes, int n)
        {
            byte ret = 0;
            if (n < bytes.GetLength(0))
            {
                ret = bytes[n];
            }
            return ret;
        }
        /// <summary>
        /// Wraps the Windows spooler functions in winspool.drv; prnPortSendStr reaches it through
        /// SendBytesToPrinter.
        /// </summary>
        class RawPrintOut
        {
            /// <summary>
            /// Level-1 document info for StartDocPrinterA. The sequential layout and LPStr fields
            /// match the ANSI entry points. A null pOutputFile sends the job to the printer rather
            /// than to a file.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
            public class DOCINFOA
            {
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDocName;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pOutputFile;
                [MarshalAs(UnmanagedType.LPStr)]
                public string pDataType;
            }
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "OpenPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool OpenPrinter([MarshalAs(UnmanagedType.LPStr)] string szPrinter, out IntPtr hPrinter, IntPtr pd);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "ClosePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool ClosePrinter(IntPtr hPrinter);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterA", SetLastError = true, CharSet = CharSet.Ansi, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool StartDocPrinter(IntPtr hPrinter, Int32 level, [In, MarshalAs(UnmanagedType.LPStruct)] DOCINFOA di);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "EndDocPrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool EndDocPrinter(IntPtr hPrinter);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "StartPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool StartPagePrinter(IntPtr hPrinter);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "EndPagePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool EndPagePrinter(IntPtr hPrinter);
            /// <summary>P/Invoke:</summary>
            [DllImport("winspool.Drv", EntryPoint = "WritePrinter", SetLastError = true, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
            public static extern bool WritePrinter(IntPtr hPrinter, IntPtr pBytes, Int32 dwCount, out Int32 dwWritten);

            // SendBytesToPrinter()
            // When the function is given a printer name and an unmanaged array
            // of bytes, the function sends those bytes to the print queue.
            // Returns true on success, false on failure.
            public static bool SendBytesToPrinter(string szPrinterName, IntPtr pBytes, Int32 dwCount)
            {
                // Calls run in spooler order: open, start document, start page, write, then end
                // page, end document and close. Each ending call runs only when its matching start
                // succeeded, so a failure part-way still releases what was opened.
                Int32 dwError = 0, dwWritten = 0;
                // szPrinterName is normalised to Unicode form C before OpenPrinter; a null name
                // throws NullReferenceException there.
                IntPtr hPrinter = new IntPtr(0);
                DOCINFOA di = new DOCINFOA();
                bool bSuccess = false; // Assume failure unless you specifically succeed.
                di.pDocName = "MITEBEX PCPR-ESCP";
                // Data type RAW makes the spooler pass the bytes to the printer unchanged, which
                // is what lets the command bytes built above reach the device.
                di.pDataType = "RAW";
                
                // Open the printer.
                if (OpenPrinter(szPrinterName.Normalize(), out hPrinter, IntPtr.Zero))
                {
                    // Start a document.
                    if (StartDocPrinter(hPrinter, 1, di))
                    {
                        // Start a page.
                        if (StartPagePrinter(hPrinter))
                        {
                            // Write your bytes.
                            bSuccess = WritePrinter(hPrinter, pBytes, dwCount, out dwWritten);
                            // bSuccess reflects WritePrinter alone; failures in the ending calls
                            // do not change the result.
                            EndPagePrinter(hPrinter);
                        }
                        EndDocPrinter(hPrinter);
                    }
                    ClosePrinter(hPrinter);
                }
                // If you did not succeed, GetLastError may give more information
                // about why not.
                if (bSuccess == false)
                {
                    // SetLastError = true on the imports is what makes this value available after
                    // a failed spooler call.
                    dwError = Marshal.GetLastWin32Error();
                }
                return bSuccess;
            }

            // SendFileToPrinter()
            // When the function is given a file name, it opens the file,
            // reads it into a byte array, then calls SendBytesToPrinter to send the bytes to the printer.
            // Returns true on success, false on failure.
            public static bool SendFileToPrinter(string szPrinterName, string szFileName)
            {
                // Open the file.
                FileStream fs = new FileStream(szFileName, FileMode.Open);
                // Create a BinaryReader on the file.
                BinaryReader br = new BinaryReader(fs);

                // The whole file is read into memory, copied into CoTaskMem memory in one piece,
                // sent, and the unmanaged copy is freed afterwards.
                Byte[] bytes = new Byte[fs.Length];
                bool success = false;
                // Unmanaged pointer.
                IntPtr pUnmanagedBytes = new IntPtr(0);
                int nLength;

                nLength = Convert.ToInt32(fs.Length);
                // Read contents of the file into the array.
                bytes = br.ReadBytes(nLength);
                // Allocate some unmanaged memory for those bytes.
                pUnmanagedBytes = Marshal.AllocCoTaskMem(nLength);
                // Copy the managed byte array into the unmanaged array.
                Marshal.Copy(bytes, 0, pUnmanagedBytes, nLength);
                // Send the unmanaged bytes to the printer.
                success = SendBytesToPrinter(szPrinterName, pUnmanagedBytes, nLength);
                // Free the unmanaged memory that you allocated earlier.
                Marshal.FreeCoTaskMem(pUnmanagedBytes);

                return success;
            }

            // When the function is given a string and a printer name,
            // the function sends the string to the specified printer.
            // Returns true on success, false on failure.
            public static bool SendStringToPrinter(string szPrinterName, string szString)
            {
                // The string is converted to the system ANSI code page by StringToCoTaskMemAnsi
                // before sending, and that buffer is freed after the send.
                IntPtr pBytes;
                Int32 cchLength;

                // How many characters are in the string?
                cchLength = szString.Length;
                // Assume that the printer is expecting ANSI text, and then convert
                // the string to ANSI text.
                pBytes = Marshal.StringToCoTaskMemAnsi(szString);
                // Send the converted ANSI string to the printer.
                SendBytesToPrinter(szPrinterName, pBytes, cchLength);
                Marshal.FreeCoTaskMem(pBytes);
                return true;
            }

            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            private struct DOCINFOW
            {
                [MarshalAs(UnmanagedType.LPWStr)]
                public string pDocName;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string pOutputFile;
                [MarshalAs(UnmanagedType.LPWStr)]
                public string pDataType;
            }

        }
        #endregion
    }
}

using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using Xunit;
using _500PRNMODULES;

namespace AppTests
{
    public class RawPrinterTests : IDisposable
    {
        readonly int port = StandIn.FreePort();
        readonly string paper = Path.GetTempFileName();
        readonly StandIn printer;

        public RawPrinterTests() { printer = new StandIn("rawprinter", port.ToString(), paper); }

        public void Dispose()
        {
            printer.Dispose();
            File.Delete(paper);
        }

        _530_pcpr Printer(_530_pcpr.CODE code)
        {
            var p = new _530_pcpr();
            p.Preset(_530_pcpr.OUTPUT.TCPIP, code, "3", "9600", "偶数", "7", "1", "RTS/CTS", "127.0.0.1", port.ToString(), "");
            return p;
        }

        byte[] Printed(int length)
        {
            Poll.Until(() => new FileInfo(paper).Length >= length, "the printer stand-in got fewer than " + length + " bytes");
            return File.ReadAllBytes(paper);
        }

        [Fact]
        public void EscpJob_ReachesTheTcpPrinterAsBuilt()
        {
            _530_pcpr p = Printer(_530_pcpr.CODE.ESCP);
            p.toSendBytes_InitializePrinter();
            p.toSendBytes("ﾃｽﾄ漢字 A1\r\n");
            p.Flush();
            byte[] job = {
                0x1B, 0x40,                                                 // initialize
                0x1B, 0x61, 0x01, 0x1B, 0x21, 0x08, 0x1D, 0x21, 0x00,       // centred, normal size
                0x1C, 0x26, 0x1C, 0x43, 0x01,                               // kanji on, Shift_JIS
                0x83, 0x65, 0x83, 0x58, 0x83, 0x67, 0x8A, 0xBF, 0x8E, 0x9A, // テスト漢字 (half-width kana widened)
                0x1C, 0x2E, 0x20, 0x41, 0x31, 0x0D, 0x0A };                 // kanji off, " A1" CR LF
            Assert.Equal(job, Printed(job.Length));
        }

        [Fact]
        public void Pcpr201_SendsKanjiAsJisRuns_AndScalesTheText()
        {
            _530_pcpr p = Printer(_530_pcpr.CODE.PCPR201);
            // The returned arrays are checked as built; SendStr must then deliver the queued init
            // and text in that order, init first.
            byte[] init = p.toSendBytes_InitializePrinter(), text = p.toSendBytes("A漢字ｶﾅ1", _530_pcpr.BOLD.BAIKAKU4);
            Assert.Equal(new byte[] { 0x1B, 0x63, 0x31 }, init);
            Assert.Equal(new byte[] { 0x1C, 0x42, 0x1B, 0x48, 0x1B, 0x65, 0x32, 0x32, 0x41, 0x1B, 0x4B, 0x34, 0x41, 0x3B, 0x7A, 0x25, 0x2B, 0x25, 0x4A, 0x1B, 0x48, 0x31 }, text);
            Assert.True(p.SendStr());
            Assert.Equal(init.Concat(text).ToArray(), Printed(init.Length + text.Length));
        }

        [Fact]
        public void NothingQueued_WpsAndAFailedSend_PrintNothing()
        {
            _530_pcpr p = Printer(_530_pcpr.CODE.ESCP);
            // With an empty queue SendStr reports false and nothing reaches the file.
            Assert.False(p.SendStr());                                       // nothing queued yet
            Assert.Null(p.toSendBytes(_530_pcpr.CODE.WPS, "x"));             // WPS builds no bytes
            p.toSendBytes("lost");
            // A fresh FreePort number has no listener, so this send fails. The queued "lost" must
            // not carry over: the later successful send prints only the two bytes queued after it.
            Assert.False(p.SendStr(_530_pcpr.OUTPUT.TCPIP, _530_pcpr.CODE.ESCP, 0, 9600, Parity.Even, 7, StopBits.One, Handshake.RequestToSend,
                "127.0.0.1", StandIn.FreePort().ToString(), ""));            // printer down: the job is dropped
            p.toSendBytes_6inchCR();
            Assert.True(p.SendStr(_530_pcpr.OUTPUT.TCPIP, _530_pcpr.CODE.ESCP, 0, 9600, Parity.Even, 7, StopBits.One, Handshake.RequestToSend,
                "127.0.0.1", port.ToString(), ""));
            Assert.Equal(new byte[] { 0x1B, 0x32 }, Printed(2));

            _530_pcpr.COM c = p.ComPortConversion("3", "19200", "なし", "8", "1.5", "XOn/Xoff");
            Assert.Equal(new object[] { 3, 19200, Parity.None, 8, StopBits.OnePointFive, Handshake.XOnXOff }, new object[] { c.port, c.baudrate, c.parity, c.databits, c.stopbits, c.handshake });
            // "COM3" is not a bare number, so port is 0. 12345, 9 data bits and the "?" entries
            // are not accepted values, so they fall back to 9600, 7, Even, One and RequestToSend.
            c = p.ComPortConversion("COM3", "12345", "?", "9", "?", "?");   // unknown entries take the defaults
            Assert.Equal(new object[] { 0, 9600, Parity.Even, 7, StopBits.One, Handshake.RequestToSend }, new object[] { c.port, c.baudrate, c.parity, c.databits, c.stopbits, c.handshake });
        }
    }
}

/*
 * Tests that drive the printing classes directly, or through the preview and public
 * printer-setting windows, rendering onto preview pages instead of paper. InkCounter is a
 * PreviewPrintController that stores the dark pixel count of each page when a job ends; a test
 * attaches it either to a new sxPrintDocument or, through reflection, to the private sxPd document
 * of a slip printer. Settings are written under the scratch key KEY, which Dispose removes. Other
 * tests check how settingGet replaces values the printers cannot use, the JAN check digits and
 * bars, and what the windows store or leave unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using _500PRNMODULES;
using _900VB6LIKEMODULES;
using static AppTests.Ui;

namespace AppTests
{
    // Printing goes to the stand-in printer of stubs/setup-printer.sh (the default CUPS queue QDELIPRN).
    public class PrintTests : IDisposable
    {
        /// <summary>
        /// A scratch key; Dispose deletes it with all its subkeys, and the false argument keeps a
        /// missing key from throwing.
        /// </summary>
        const string KEY = @"SOFTWARE\MITEBEX\QDELITEST";
        readonly _900_VB6Modules v6 = new _900_VB6Modules();

        public void Dispose() { Registry.CurrentUser.DeleteSubKeyTree(KEY, false); }

        /// <summary>Renders each job as preview pages and keeps the number of dark pixels of every page.</summary>
        class InkCounter : PreviewPrintController
        {
            public readonly List<int> Ink = new List<int>();

            public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
            {
                base.OnEndPrint(document, e);
                // The lock matters because the bill printer ends its jobs on a worker thread while
                // the test reads Ink under the same lock; Dark comes from Ui.
                lock (Ink) foreach (PreviewPageInfo p in GetPreviewPageInfo()) Ink.Add(Dark((Bitmap)p.Image));
            }
        }

        // The slip printers print through their own private document; the test puts a preview controller on it.
        static InkCounter Preview(object printer)
        {
            var ink = new InkCounter();
            ((sxPrintDocument)printer.GetType().GetField("sxPd", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(printer)).PrintController = ink;
            return ink;
        }

        [Fact]
        public void Printers_DrawTheirPages()
        {
            // _500_Prn: address labels, 7 records on a 2 x 3 sheet give 2 pages.
            var prn = new _500_Prn();
            // A 2 × 3 sheet holds 6 labels, so the 7 records give one full page and a second page
            // with one label.
            prn.LabelX = 2; prn.LabelY = 3; prn.LabelYohakuX = 5; prn.LabelYohakuY = 5;
            prn.LabelSheetWidth = 100; prn.LabelSheetHeight = 90; prn.LabelMojiPortLate = 0;
            prn.LabelPrintMarigin(0, 0);
            // Prepared for all 7 records before any LabelDataSet.
            prn.LabelDataInitialize(7, 1);
            var cell = new _500_Prn.SEALTMPLATETYPE[1];
            for (int i = 0; i < 7; i++)
            {
                // The cell is re-initialised for every record before its fields are set, so
                // nothing carries over from the previous label.
                cell[0] = prn.label_preference_init(cell[0]);
                cell[0].k = 2; cell[0].x1 = 10; cell[0].y1 = 10; cell[0].x2 = 90; cell[0].y2 = 40;
                cell[0].str1 = "山田太郎" + i;
                prn.LabelDataSet(cell, i);
            }
            // Set to 0 so that label_prnpage starts at the first record.
            prn.LabelPrnLine = 0;
            var pd = new sxPrintDocument();
            var labels = new InkCounter();
            pd.PrintController = labels;
            pd.PrintPage += prn.label_prnpage;
            pd.Print();
            Assert.Equal(2, labels.Ink.Count);
            // The full first page must carry more ink than the one-label second page, and more
            // than 200 shows the second page was drawn at all.
            Assert.True(labels.Ink[1] > 200 && labels.Ink[0] > labels.Ink[1], string.Join(",", labels.Ink));

            // _503: a delivery slip (format 1, Windows printer) on the sheet of three slots, printed by PrintFlush.
            var inv = new _503_PrnWholeSaleInvoice(v6);
            // The counter is attached before Print, so that every page of the job is counted.
            InkCounter slips = Preview(inv);
            _503_PrnWholeSaleInvoice.SETTING set = inv.settingGet(KEY + @"\NHS1", "");
            inv.Print(inv.ndSamle(1, "本", 1), set);
            // Print only queues the slip; nothing is rendered until PrintFlush.
            Assert.Empty(slips.Ink);
            inv.PrintFlush();
            Assert.Single(slips.Ink);
            Assert.True(slips.Ink[0] > 5000, slips.Ink[0].ToString());

            // _504: a wholesale bill is queued as the customer copy and the 控 copy and printed by a worker thread.
            var bill = new _504_PrnWholeSaleBill(v6);
            InkCounter bills = Preview(bill);
            bill.Print(bill.ndSamle(1, "本", 1), bill.settingGet(KEY + @"\SKS1", ""));
            // The worker thread finishes on its own time, so the test polls for both pages under
            // the same lock OnEndPrint uses.
            Poll.Until(() => { lock (bills.Ink) return bills.Ink.Count == 2; }, "the bill and its copy were not printed", 60);
            Assert.All(bills.Ink, n => Assert.True(n > 5000, n.ToString()));
        }

        [Fact]
        public void Jan_CheckDigitsAndBars()
        {
            var jan = new _520_Jan();
            // EAN-13 weights 1,3 from the left: 4+27+0+3+2+9+4+15+6+21+8+27 = 126, and (10 − 6)
            // gives check digit 4.
            Assert.Equal("4", jan.ChkDigit("490123456789"));
            Assert.Equal("4", jan.ChkDigit("4901234567894"));              // a given check digit is ignored
            Assert.Equal("0", jan.ChkDigit("49012"));
            Assert.Equal("", jan.ChkDigit(""));
            // Prefix 1 and a new GTIN check digit: weights 3,1 on 1490123456789 sum to 129, giving
            // 1.
            Assert.Equal("14901234567891", jan.Jan13ToGtin("4901234567894"));
            Assert.Equal("1", jan.ChkDigit("1490123456789", _520_Jan.CODETYPE.GTIN));
            Assert.Equal("4901234567894", jan.GtinToJan13("14901234567891"));
            // Input too short for a JAN code is returned unchanged.
            Assert.Equal("123", jan.Jan13ToGtin("123"));

            // 95 modules of 2 px each (90% of the width), EAN-13 of 4901234567894.
            using (var b = new Bitmap(220, 30))
            {
                // The width is chosen so that 90% of it is 190 px, or 2 px per module; the test
                // samples the middle pixel of each module on row 15.
                using (Graphics g = Graphics.FromImage(b)) { g.Clear(Color.White); jan.Prn("4901234567894", 0, 0, 95 * 2 / 0.9f, 30, g); }
                string bars = new string(Enumerable.Range(0, 95).Select(i => b.GetPixel(i * 2 + 1, 15).R < 128 ? '1' : '0').ToArray());
                // The expected EAN-13 pattern: guard 101, six left digits, centre 01010, six right
                // digits, guard 101, 95 modules in all.
                Assert.Equal("10100010110100111001100100100110100001001110101010100111010100001000100100100011101001011100101", bars);
            }
        }

        [Fact]
        public void SlipSettings_FallBackToWhatThePrintersHandle()
        {
            var inv = new _503_PrnWholeSaleInvoice(v6);
            // Each value here is one the printer cannot use, and settingGet must replace it: code
            // 3 with ESCP on a COM port, format 9 with 1, colour mode 5 with "2", and the unknown
            // printer with the default one.
            v6._putini(KEY, "OUTPUTPORT", "2");
            v6._putini(KEY, "CODE", "3");          // WPS is for a Windows printer only
            v6._putini(KEY, "FORMAT", "9");
            v6._putini(KEY, "COLORMODE", "5");
            v6._putini(KEY, "PRINTER", "NOSUCHPRINTER");
            _503_PrnWholeSaleInvoice.SETTING s = inv.settingGet(KEY, "");
            Assert.Equal(_530_pcpr.OUTPUT.COM, s.output);
            Assert.Equal(_530_pcpr.CODE.ESCP, s.code);
            Assert.Equal(1, s.format);
            Assert.Equal("2", s.colorMode);
            Assert.Equal("QDELIPRN", s.printer.name);   // unknown printer -> the default one

            // Back on the Windows printer, the same code 3 is kept as WPS.
            v6._putini(KEY, "OUTPUTPORT", "0");
            s = inv.settingGet(KEY, "");
            Assert.Equal(_530_pcpr.OUTPUT.PRN, s.output);
            Assert.Equal(_530_pcpr.CODE.WPS, s.code);

            var pb = new _500_Prn();
            // A zero value falls back to the given default, and 40.7 lines are cut down to 40.
            Assert.Equal("12", pb.PrnGetValueFontStr(0, 12));
            Assert.Equal(56, pb.prnGetValueLineMax(0, _500_Prn.DEFAULTPRNLINEMAX_TATE));
            Assert.Equal(40, pb.prnGetValueLineMax(40.7f, _500_Prn.DEFAULTPRNLINEMAX_TATE));
        }

        [Fact]
        public void Preview_ShowsPagesAndPrintsAfterConfirmation()
        {
            var pd = new sxPrintDocument();
            int pages = 0, settings = 0;
            // Each run of the job prints pages until PrnLine reaches PrnMax, so 3 pages; pages
            // counts previews and the real print together.
            pd.PrintPage += (s, e) =>
            {
                e.Graphics.DrawString("一覧 " + pd.PrnLine, new Font("MS UI Gothic", 20), Brushes.Black, 100, 100);
                pages++;
                e.HasMorePages = ++pd.PrnLine < pd.PrnMax;
            };
            pd.PrnMax = 3;
            int shown = 0, previewed = 0;
            // Answer shows the dialog and handles each window that opens, in turn, with the next
            // handler: the preview, the re-shown preview, and two message boxes.
            Answer(() => new wndOutputPrnPreview("一覧", KEY, pd, () => settings++, null, null, null, null, null, null, null, null).ShowDialog(),
                f => { shown = pages; Key(f, Keys.F4); },
                f => Click(f, "button2"),                         // S+F1: the caller's printer setting, then a new preview
                f => { previewed = pages; Click(f, "button1"); }, // F1: print
                f => Click(f, "Button1"),                         // confirm 印刷します
                f => Click(f, "Button1"));                        // 印刷しました
            // The first preview rendered 3 pages, and the new preview after the setting callback
            // brought the count to at least 6.
            Assert.Equal(3, shown);
            Assert.Equal(1, settings);
            Assert.True(previewed >= 6, previewed.ToString());
            Assert.True(pd.PRINTEND);
            // The confirmed print rendered the 3 pages once more, and the preview stored a WIDTH
            // under its key.
            Assert.Equal(3, pages - previewed);
            Assert.NotEqual("", v6._getini(KEY, "WIDTH"));
        }

        [Fact]
        public void PublicPrinterSetting_WritesTheValuesThePrintsRead()
        {
            // A value set before the window opens, to check that saving keeps it.
            v6._putini(KEY, "LINEMAX", "50");
            string printers = "";
            Answer(() => new wndOutputPrnSetting_Public(KEY, "一般帳票プリンタ設定", v6, null).ShowDialog(),
                f =>
                {
                    var c = (ComboBox)f.Controls["comboBox1"];
                    printers = c.SelectedItem + "/" + c.Items.Count;
                    f.Controls["FONTSIZE"].Text = "10.5";
                    f.Controls["TOPMARGIN"].Text = "20";
                    Key(f, Keys.F5);
                });
            // The combo opens on the default printer and lists every installed printer.
            Assert.Equal("QDELIPRN/" + PrinterSettings.InstalledPrinters.Count, printers);
            Assert.Equal("QDELIPRN", v6._getini(KEY, "PRINTER"));
            Assert.Equal("10.5", v6._getini(KEY, "FONTSIZE"));
            Assert.Equal("50", v6._getini(KEY, "LINEMAX"));
            Assert.Equal("20", v6._getini(KEY, "TOPMARGIN"));
            // LEFTMARGIN, left blank, reads back empty.
            Assert.Equal("", v6._getini(KEY, "LEFTMARGIN"));

            // F9 closes with Cancel and writes nothing, so LINEMAX keeps 50.
            Assert.Equal(DialogResult.Cancel, Answer(() => new wndOutputPrnSetting_Public(KEY, "一般帳票プリンタ設定", v6, null).ShowDialog(),
                f => { f.Controls["LINEMAX"].Text = "10"; Key(f, Keys.F9); }));
            Assert.Equal("50", v6._getini(KEY, "LINEMAX"));
        }
    }
}

/*
 * Runs the export window on a small in-memory list and checks the files it writes. Window builds
 * the window with a data delegate that copies ROWS into the window's string grid under a heading
 * row. Export enters a path in the window, presses F1 and then runs any further steps through
 * Ui.Answer. The tests compare the CSV text and the xlsx cells, and check that a stop or a
 * reported error leaves no file. Each test instance gets its own temporary directory, which
 * Dispose deletes with everything in it.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ClosedXML.Excel;
using Xunit;
using _900VB6LIKEMODULES;
using static AppTests.Ui;

namespace AppTests
{
    public class ExportTests : IDisposable
    {
        /// <summary>
        /// The Guid in "N" format gives each test instance its own folder, so no two instances
        /// share output files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "qdeliexport" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The leading zeros, the space, the comma inside "1,234" and the empty field exercise
        /// quoting and text cells.
        /// </summary>
        static readonly string[][] ROWS = { new[] { "00012", "山田 太郎", "1,234" }, new[] { "00013", "佐藤", "" } };
        /// <summary>
        /// Counts calls of the delegate passed after the field count; the first test expects one
        /// call for one CSV export.
        /// </summary>
        int dataSets;

        public ExportTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        // The list view's side: row 0 = headings, then the rows, polling STOP after each one.
        wndEXCELCSVOut Window(bool excelMode, bool xlsx, Func<wndEXCELCSVOut, bool> wait = null)
        {
            // n is ROWS.Length (2) and fields is 3, so with the heading row the delegate fills
            // rows 0 to 2 of d.
            return new wndEXCELCSVOut("得意先一覧", "得意先一覧", excelMode,
                (IWin32Window owner, ref string[,] d, int n, int fields, object pb) =>
                {
                    // The cast works only because the window passes itself as the owner.
                    var w = (wndEXCELCSVOut)owner;
                    d[0, 0] = "コード"; d[0, 1] = "名前"; d[0, 2] = "金額";
                    for (int i = 0; i < n; i++)
                    {
                        for (int c = 0; c < fields; c++) d[i + 1, c] = ROWS[i][c];
                        ((ProgressBar)pb).Value++;
                        // DoEvents lets a pending F9 run so that STOP can be set before the next
                        // row is read.
                        Application.DoEvents();
                        if (w.STOP) break;
                    }
                    // Without wait this returns false, the success case. A wait that returns true
                    // reports an error to the window.
                    return wait != null && wait(w);
                },
                () => ROWS.Length, () => 3, () => dataSets++, xlsx, null, null, null, null, null, null, null, null);
        }

        string Export(wndEXCELCSVOut w, string file, params Action<Form>[] after)
        {
            string path = Path.Combine(dir, file);
            // With two caller steps, steps has three entries; CopyTo puts the caller's steps from
            // index 1, after the path and F1 step.
            var steps = new Action<Form>[after.Length + 1];
            steps[0] = f => { f.Controls["textBox1"].Text = path; Key(f, Keys.F1); };
            after.CopyTo(steps, 1);
            Answer(() => w.ShowDialog(), steps);
            // The path comes back even when nothing was written, so the tests can assert that the
            // file is absent.
            return path;
        }

        /// <summary>
        /// Every field is quoted, including the empty one, and each line ends with CRLF, the last
        /// line too.
        /// </summary>
        const string CSV = "\"コード\",\"名前\",\"金額\"\r\n\"00012\",\"山田 太郎\",\"1,234\"\r\n\"00013\",\"佐藤\",\"\"\r\n";

        [Fact]
        public void Export_WritesCsvAndXlsxFromTheListsDelegates()
        {
            string csv = Export(Window(false, true), "a.csv", f => Click(f, "Button1"));   // 出力しました
            Assert.Equal(CSV, File.ReadAllText(csv, Encoding.GetEncoding(932)));
            Assert.Equal(1, dataSets);

            string xlsx = Export(Window(true, true), "a.xlsx", f => Click(f, "Button1"));
            using (var wb = new XLWorkbook(xlsx))
            {
                IXLWorksheet ws = wb.Worksheet(1);
                Assert.Equal("コード", ws.Cell(1, 1).GetString());
                Assert.Equal("00012", ws.Cell(2, 1).GetString());
                // The code stays a text cell, so the leading zeros survive.
                Assert.Equal(XLDataType.Text, ws.Cell(2, 1).DataType);
                Assert.Equal("1,234", ws.Cell(2, 3).GetString());
                Assert.Equal("佐藤", ws.Cell(3, 2).GetString());
                // Row 3 is the last used row: one heading row plus two data rows.
                Assert.Equal(3, ws.LastRowUsed().RowNumber());
            }
        }

        [Fact]
        public void Export_OldExcelGetsCsv_StopAndErrorsWriteNothing()
        {
            // XLFORMAT 2 (old .xls, which ClosedXML cannot write): the Excel output is CSV.
            var old = Window(true, false);
            Assert.EndsWith("得意先一覧.csv", old.Controls["textBox1"].Text);
            Assert.Equal(CSV, File.ReadAllText(Export(old, "b.csv", f => Click(f, "Button1")), Encoding.GetEncoding(932)));

            // F9 while the rows are read stops the output; the window stays until F9 again.
            string stopped = Export(Window(false, true, w =>
                {
                    // The loop waits until the F9 step sets STOP, giving up after 20 seconds, and
                    // sleeps 20 ms per turn.
                    for (DateTime end = DateTime.Now.AddSeconds(20); !w.STOP && DateTime.Now < end;) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
                    return false;
                }), "c.csv",
                f => Key(f, Keys.F9),
                f => Click(f, "Button1"),                           // 出力を中止しました
                f => Key(f, Keys.F9));
            Assert.False(File.Exists(stopped));

            // getData reporting an error: nothing is written.
            string failed = Export(Window(false, true, w => true), "d.csv", f => Click(f, "Button1"), f => Key(f, Keys.F9));
            Assert.False(File.Exists(failed));
        }
    }
}

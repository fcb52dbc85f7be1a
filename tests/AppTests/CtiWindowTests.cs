/*
 * Drives the call-list window wndCTI and the function-choice window wndCTIFunctionSel on their
 * own, with no database behind them. Open builds a two-row call log in memory and hands wndCTI one
 * accessor lambda per column, plus an open callback that records which call was chosen. Each test
 * shows a window modally through Answer and acts on it from a handler. It then checks what the
 * callback recorded, or what the window wrote under the test registry key. Dispose deletes that
 * key tree, so stored column and font settings do not carry over to the next test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using _570_CTIMODULES;
using _900VB6LIKEMODULES;
using static AppTests.Ui;

namespace AppTests
{
    public class CtiWindowTests : IDisposable
    {
        /// <summary>
        /// Window settings go under QDELITEST rather than the app's own CTI key, and Dispose
        /// removes the whole QDELITEST tree.
        /// </summary>
        const string KEY = @"SOFTWARE\MITEBEX\QDELITEST\CTI";
        /// <summary>
        /// The same registry helper is handed to both windows and used by the tests to read back
        /// what they stored.
        /// </summary>
        readonly _900_VB6Modules v6 = new _900_VB6Modules();
        /// <summary>
        /// One "id,tel,code,popuped" entry per call the window asks to open.
        /// </summary>
        readonly List<string> opened = new List<string>();

        /// <summary>
        /// With false as the second argument, nothing is thrown when the key was never created.
        /// </summary>
        public void Dispose() { Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\QDELITEST", false); }

        // The call log as the host keeps it: one row per incoming call.
        wndCTI Open()
        {
            // Columns added by name alone are string columns, which the (string) casts in the
            // accessors rely on.
            var t = new DataTable();
            foreach (string c in new[] { "IndexStr", "TIME", "TEL", "CODE", "NAME" }) t.Columns.Add(c);
            // POPUPED and FLAG must be typed bool, or the (bool) casts in the accessors would
            // fail.
            t.Columns.Add("POPUPED", typeof(bool));
            t.Columns.Add("FLAG", typeof(bool));
            // One known customer whose call has popped up, and one unknown caller ("不明", empty
            // name) that has not.
            t.Rows.Add("1", "05/01 09:12", "0312345678", "00000012", "山田太郎", true, false);
            t.Rows.Add("2", "05/01 10:40", "0901111222", "不明", "", false, false);
            // The data source ignores the table it is given and returns the same one each time.
            return new wndCTI("得意先", KEY, "CTI", dt => t,
                (i, dt) => (string)dt.Rows[i]["IndexStr"], (i, dt) => (string)dt.Rows[i]["TIME"], (i, dt) => (string)dt.Rows[i]["TEL"],
                (i, dt) => (string)dt.Rows[i]["CODE"], (i, dt) => (string)dt.Rows[i]["NAME"],
                (i, dt) => (bool)dt.Rows[i]["POPUPED"], (i, dt) => (bool)dt.Rows[i]["FLAG"],
                (id, tel, code, popuped, flag, v, w) => opened.Add(id + "," + tel + "," + code + "," + popuped), v6);
        }

        [Fact]
        public void CallList_ShowsTheCallsAndOpensTheChosenOne()
        {
            string rows = "";
            int wheeled = -1;
            Answer(() => Open().ShowDialog(),
                f =>
                {
                    string[][] r = Rows(f, 1);
                    // The row count, then each row's cells joined by "|". The second row's empty
                    // name leaves a trailing "|", as the expected string at the assertion shows.
                    rows = r.Length + ":" + string.Join("|", r[0]) + ":" + string.Join("|", r[1]);
                    var lv = Find<ListView>(f, "listView1");
                    lv.Items[0].Selected = true;
                    // Calls the protected wheel handler on the form. Its Delta of -120 is one
                    // notch down, which moves the selection from row 0 to row 1.
                    typeof(Control).GetMethod("OnMouseWheel", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                        .Invoke(f, new object[] { new MouseEventArgs(MouseButtons.None, 0, 0, 0, -120) });   // one notch down
                    wheeled = lv.SelectedIndices[0];
                    // Choosing the second call passes its IndexStr "2" and its POPUPED value False
                    // to the open callback.
                    lv.Items[1].Selected = true;
                    Click(f, "button1");                               // Enter on the list
                },
                f => f.Close());
            Assert.Equal("2:05/01 09:12|0312345678|00000012|山田太郎:05/01 10:40|0901111222|不明|", rows);
            Assert.Equal(1, wheeled);   // the next call
            Assert.Equal(new[] { "2,0901111222,不明,False" }, opened);

            // F2 on the function choice sets result to 2.
            Assert.Equal(2, Answer(() => { var w = new wndCTIFunctionSel("得意先", v6); w.ShowDialog(); return w.result; }, f => Key(f, Keys.F2)));
            var sel = new wndCTIFunctionSel("得意先", v6);
            // Escape cancels the dialog and leaves result at -1.
            Assert.Equal(DialogResult.Cancel, Answer(() => sel.ShowDialog(), f => Key(f, Keys.Escape)));
            Assert.Equal(-1, sel.result);
        }

        [Fact]
        public void CallList_KeepsHiddenFieldsAndFontSize()
        {
            int codeWidth = -1;
            // Clicking the code label stores LBLSTATUS2 = "1" and LBLSTATUS1 = "0". When the
            // window opens again, the code column has width 0.
            Answer(() => Open().ShowDialog(), f =>
            {
                ((Label)f.Controls["vLblCode"]).GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(f.Controls["vLblCode"], new object[] { EventArgs.Empty });
                // fontButton9 stores FONTSIZE "9".
                Click(f, "fontButton9");
                f.Close();
            });
            Assert.Equal("1", v6._getini(KEY, "LBLSTATUS2"));
            Assert.Equal("0", v6._getini(KEY, "LBLSTATUS1"));
            Assert.Equal("9", v6._getini(KEY, "FONTSIZE"));
            Answer(() => Open().ShowDialog(), f => { codeWidth = Find<ListView>(f, "listView1").Columns[3].Width; f.Close(); });
            Assert.Equal(0, codeWidth);
        }
    }
}

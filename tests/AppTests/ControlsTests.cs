/*
 * Builds a form holding a virtual-mode LVSearch and two LabelBlink labels, shows it, and checks
 * that one label blinks by visibility and the other by fore color, and that countPerPage counts
 * the rows that fit.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using _900VB6LIKEMODULES;
using static AppTests.Ui;

namespace AppTests
{
    public class ControlsTests
    {
        [Fact]
        public void ListAndBlinkingLabel_WorkOnAForm()
        {
            using (var f = new Form { ClientSize = new Size(300, 300) })
            {
                var lv = new LVSearch { View = View.Details, Dock = DockStyle.Fill, VirtualMode = true, VirtualListSize = 100 };
                lv.Columns.Add("コード", 120);
                lv.RetrieveVirtualItem += (s, e) => e.Item = new ListViewItem("item" + e.ItemIndex);
                var blink = new LabelBlink { Text = "着信中", Blink = true, Interval = 100, Dock = DockStyle.Top };
                var colors = new LabelBlink { Text = "未入金", Blink = true, Interval = 100, Mode = LabelBlink.BlinkMode.BLINK, ForeColor = Color.Black, BlinkForeColor = Color.Red, Dock = DockStyle.Bottom };
                f.Controls.AddRange(new Control[] { lv, blink, colors });
                Open(f);
                var seen = new List<string>();
                // The handlers are attached after Open, and the polling waits until each of the
                // four changes has been seen at least once.
                blink.VisibleChanged += (s, e) => seen.Add("v" + blink.Visible);
                colors.ForeColorChanged += (s, e) => seen.Add(colors.ForeColor.Name);
                Poll.Until(() => new[] { "vFalse", "vTrue", "Red", "Black" }.All(seen.Contains), "the labels did not blink");

                int rowTop = lv.GetItemRect(lv.TopItem.Index).Top;
                // Counts the items lying wholly inside the client area from the first visible
                // row's top down, which leaves the column header out.
                int fit = Enumerable.Range(0, 100).Count(i => lv.GetItemRect(i).Top >= rowTop && lv.GetItemRect(i).Bottom <= lv.ClientSize.Height);
                Assert.InRange(fit, 5, 30);
                Assert.Equal(fit, lv.countPerPage());
                lv.VirtualListSize = 3;
                // With 3 items the count is capped at VirtualListSize.
                Assert.Equal(3, lv.countPerPage());                  // never more than the list holds

                Assert.Contains("vFalse", seen);
                Assert.Contains("vTrue", seen);
                Assert.Contains("Red", seen);
                Assert.Contains("Black", seen);
            }
        }
    }
}

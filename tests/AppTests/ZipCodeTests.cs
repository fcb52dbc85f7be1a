/*
 * Looks up addresses by postcode and postcodes by address through the web-backed lookup, with its
 * settings kept in a test key of the current user's registry. Several hits open a selection
 * window. The tests drive that window with handlers that pick a row or close it, and they read its
 * size, which is stored as registry strings. One test covers catch-all entries, company entries
 * and searches with no hit. The last test drives the customer ledger window, whose boxes trigger
 * the same lookups when Enter is pressed.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using _900VB6LIKEMODULES;
using telmerel;
using static AppTests.Ui;

namespace AppTests
{
    [Collection("web")]
    public class ZipCodeTests : System.IDisposable
    {
        const string Reg = @"SOFTWARE\MITEBEX\QDELITEST\ZIPCODE";
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets a fresh lookup object.
        /// </summary>
        readonly _802_ZipCodeWeb zip = new _802_ZipCodeWeb(Reg, new _900_VB6Modules());

        /// <summary>
        /// The whole test tree is deleted, and false means no error if it was never created. This
        /// way a window size stored by one test never reaches another.
        /// </summary>
        public void Dispose() => Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\MITEBEX\QDELITEST", false);

        [Fact]
        public void Search_GivesTheAddressOfAPostcode_AndThePostcodeOfAnAddress()
        {
            _802_ZipCodeWeb.ZIP z = zip.Search("100-0001", null);
            Assert.True(z.enabled);
            // zipcode holds the seven digits and zipcode7 the hyphenated form. oldzipcode is empty
            // for this entry.
            Assert.Equal(new[] { "1000001", "100-0001", "13", "東京都", "千代田区", "千代田", "トウキョウト", "チヨダク", "" },
                new[] { z.zipcode, z.zipcode7, z.prefcode, z.pref, z.addr1, z.addr2, z.prefkana, z.addr1kana, z.oldzipcode });
            Assert.Equal("160-0022", zip.SearchFromAddr("東京都", "新宿区", "新宿３－３８－１", null).zipcode7);
        }

        [Fact]
        public void SeveralHits_AreChosenInTheSelectWindow_CancelGivesNothing()
        {
            _802_ZipCodeWeb.ZIP z;
            bool rowsSeen = false;
            Size size = Size.Empty;
            using (StandIn.OnWindow<wndZipCodeWebSelect>(w =>
            {
                ListView lv = w.Controls.OfType<ListView>().Single();
                // No size stored yet (a new machine): the window opens at least at its minimum, its rows in view.
                rowsSeen = w.Width >= w.MinimumSize.Width && w.Height >= w.MinimumSize.Height && lv.Items[1].Bounds.Bottom <= lv.ClientSize.Height;
                lv.Items[1].Selected = true;
                // Clicking this button takes the selected row as the result.
                w.Controls.OfType<Button>().Single(b => b.Text == "F7:決定").PerformClick();
            }))
                z = zip.SearchFromAddr("北海道", "札幌市中央区", null);
            Assert.True(rowsSeen);
            // Sorted by code, the second row is 大通西, with the parentheses of its name dropped.
            Assert.Equal(new[] { "060-0042", "大通西１～１９丁目" }, new[] { z.zipcode7, z.addr2 });

            // A stored size is the one it opens at.
            Registry.CurrentUser.CreateSubKey(Reg + @"\WNDSELECT").SetValue("HEIGHT", "500");
            Registry.CurrentUser.CreateSubKey(Reg + @"\WNDSELECT").SetValue("WIDTH", "600");
            // Clicking the button labelled F9 closes the window without choosing a row.
            using (StandIn.OnWindow<wndZipCodeWebSelect>(w => { size = w.Size; w.Controls.OfType<Button>().Single(b => b.Text == "F9:閉じる").PerformClick(); }))
                z = zip.Search("600-8216", null);
            Assert.Equal(new Size(600, 500), size);
            // A cancelled choice gives a disabled result with an empty code.
            Assert.False(z.enabled);
            Assert.Equal("", z.zipcode);
        }

        [Fact]
        public void Results_DropTheCatchAllPhrase_KeepCompanies_AndNoHitIsDisabled()
        {
            _802_ZipCodeWeb.ZIP z = zip.SearchFromAddr("北海道札幌市中央区南１条西５丁目", null);
            // A catch-all entry for the whole ward keeps its code but leaves addr2 empty.
            Assert.Equal(new[] { "060-0000", "" }, new[] { z.zipcode7, z.addr2 });

            z = zip.Search("1008994", null);
            // Company entries set the company flag and carry their own name. A plain area code
            // such as 1000001 does not.
            Assert.True(z.company);
            Assert.Equal(new[] { "東京中央郵便局", "トウキョウチュウオウユウビンキョク", "丸の内", "" }, new[] { z.companyname, z.companynamekana, z.addr2, z.addr3 });
            Assert.False(zip.Search("1000001", null).company);

            // A missing code and an address with no match both give a disabled result.
            Assert.False(zip.Search("9999999", null).enabled);
            Assert.False(zip.SearchFromAddr("沖縄県那覇市", null).enabled);
        }

        // The customer ledger looks up each box as the user leaves it with Enter.
        [Fact]
        public void CustomerLedger_FillsTheAddressOfAPostcode_AndThePostcodeOfAnAddress()
        {
            var w = Open(new wndTks(0, 0, "", "", "", TestDb.Db));
            // Focusing the box, setting its text and pressing Return runs the lookup that the
            // ledger triggers on leaving a box.
            void Enter(string box, string text) { var t = Find<TextBox>(w, box); t.Focus(); t.Text = text; Key(w, Keys.Return); }
            string[] Boxes() => new[] { "txtPostCode", "txtAddr1", "txtAddr2" }.Select(b => Find<TextBox>(w, b).Text).ToArray();

            Enter("txtPostCode", "1000001");
            // The ledger writes prefecture, city and town together into the first address box and
            // leaves the second empty.
            Assert.Equal(new[] { "100-0001", "東京都千代田区千代田", "" }, Boxes());
            using (StandIn.OnWindow<wndZipCodeWebSelect>(f =>
            {
                f.Controls.OfType<ListView>().Single().Items[1].Selected = true;
                f.Controls.OfType<Button>().Single(b => b.Text == "F7:決定").PerformClick();
            }))
                Enter("txtPostCode", "600-8216");
            // Several hits open the selection window, and the second row chosen there fills the
            // boxes.
            Assert.Equal(new[] { "600-8216", "京都府京都市下京区烏丸通七条下る東塩小路町", "" }, Boxes());

            // Unlike Enter, these lines press no Return here, so only the last box runs a lookup.
            // That lookup searches by the address in both boxes.
            Type(w, "txtPostCode", "");
            Type(w, "txtAddr1", "東京都新宿区新宿");
            Enter("txtAddr2", "３－３８－１");
            Assert.Equal(new[] { "160-0022", "東京都新宿区新宿", "３－３８－１" }, Boxes());
            w.Close();
        }
    }
}

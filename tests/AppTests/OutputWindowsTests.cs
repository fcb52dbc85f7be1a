/*
 * Tests that open the program's output menus and printer-setting windows, press their function
 * keys through the shared Ui helpers, and check what each window returns or stores. Settings land
 * either in registry values read back through v6._getini or in SystemSetting values read through
 * db.Sys, and most assertions read them back through the classes that print with them. Keep
 * snapshots a real program key before a test changes it, and Dispose replays those snapshots and
 * then deletes the scratch key KEY. The label and postcard tests hand OnPreview a list and expect
 * one ink count per printed page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using _500PRNMODULES;
using _900VB6LIKEMODULES;
using telmerel;
using Xunit;
using static AppTests.Ui;

namespace AppTests
{
    // Output menus, printer-setting dialogs and the label/postcard printing, driven through their windows.
    public class OutputWindowsTests : IDisposable
    {
        /// <summary>
        /// KEY is a scratch tree that Dispose deletes, while Q is the prefix of the program's own
        /// keys, whose values a test must restore through Keep before changing them.
        /// </summary>
        const string KEY = @"SOFTWARE\MITEBEX\QDELITESTOUTPUT", Q = @"SOFTWARE\MITEBEX\QDELI5\";
        readonly _020_db db = TestDb.Db;
        readonly _900_VB6Modules v6;
        /// <summary>
        /// Restore actions queued by Keep, run in Dispose in the order they were added.
        /// </summary>
        readonly List<Action> undo = new List<Action>();

        public OutputWindowsTests() { v6 = db.v6; }

        public void Dispose()
        {
            // Restores run before the scratch tree is deleted; the false argument means a test
            // that never wrote under KEY does not make Dispose throw.
            undo.ForEach(a => a());
            Registry.CurrentUser.DeleteSubKeyTree(KEY, false);
        }

        // the program's own registry key and SystemSetting values come back after the test
        void Keep(string key, params string[] sysNames)
        {
            Dictionary<string, object> vals;
            // CreateSubKey opens the key or creates it, so the snapshot works, and is simply
            // empty, for a key that did not exist yet.
            using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key)) vals = k.GetValueNames().ToDictionary(n => n, n => k.GetValue(n));
            // Each named SystemSetting is read now, while it still holds the program's value.
            var sys = sysNames.ToDictionary(n => n, n => db.Sys.GetValue(key, n));
            undo.Add(() =>
            {
                // The whole tree is deleted first, so values and subkeys the test added disappear;
                // only the key's own snapshot values are written back, not subkeys.
                Registry.CurrentUser.DeleteSubKeyTree(key, false);
                using (RegistryKey k = Registry.CurrentUser.CreateSubKey(key)) foreach (var v in vals) k.SetValue(v.Key, v.Value);
                // Each saved SystemSetting is rebuilt with db.Sys.Set and handed to db.Sys.Add as
                // one list.
                db.Sys.Add(sys.Select(s => db.Sys.Set(0, key, s.Key, s.Value)).ToList());
            });
        }

        /// <summary>
        /// Two customers with different names and addresses, the second with an addr2, so the pages
        /// printed for them are expected to differ.
        /// </summary>
        static List<_010_Module.TKSLISTDType> TwoCustomers() => new List<_010_Module.TKSLISTDType>
        {
            new _010_Module.TKSLISTDType { code = "101", name = "山田太郎", kana = "ﾔﾏﾀﾞﾀﾛｳ", keisyo = "様", postCode = "100-0001", addr1 = "東京都千代田区千代田1-1", addr2 = "" },
            new _010_Module.TKSLISTDType { code = "102", name = "鈴木花子", kana = "ｽｽﾞｷﾊﾅｺ", keisyo = "様", postCode = "530-0001", addr1 = "大阪府大阪市北区梅田2-2", addr2 = "梅田ビル3階" },
        };

        [Fact]
        public void OutputMenus_ReturnTheChoiceOfTheirFunctionKey()
        {
            // Counts calls of the printer-setting callback handed to the menu.
            int settings = 0;
            var w = Open(new wndOutputPrnSel(0, 0, 800, 600, "一覧", Color.Red, () => settings++, db));
            Key(w, Keys.F1 | Keys.Shift);                 // S+F1: the caller's printer setting, the menu stays
            Assert.Equal(1, settings);
            Assert.True(w.Visible);
            // F3 both sets the choice 3 and closes the menu with OK.
            Key(w, Keys.F3);
            Assert.Equal(3, w.result);
            Assert.Equal(DialogResult.OK, w.DialogResult);

            var w2 = Open(new wndOutputPrnSel2(0, 0, 800, 600, "一覧", Color.Red, () => { }, db));
            Key(w2, Keys.F5);
            Assert.Equal(5, w2.result);

            var w3 = Open(new wndMonitorDeliveriOutputSel(0, 0, 800, 600, "配達順路表", () => { }, db));
            Key(w3, Keys.Escape);
            Assert.Equal(-1, w3.result);
            Assert.Equal(DialogResult.Cancel, w3.DialogResult);

            var w4 = Open(new wndJyunro_Tpw_OutputSel(0, 0, 800, 600, db));
            Key(w4, Keys.F3);                             // no third choice here
            Assert.True(w4.Visible);
            Key(w4, Keys.F5);
            Assert.Equal(5, w4.Result);

            var w5 = Open(new wndOutputPrnSetting_NSSel(100, 100, db));
            Assert.Equal(new Point(100, 100), w5.Location);
            Key(w5, Keys.F2);
            Assert.Equal(2, w5.result);

            // The search window is given the base key KEY\NHS, and button3 shows the name stored
            // under KEY\NHS3, so slot 3 is the base key with 3 appended.
            v6._putini(KEY + @"\NHS3", "SETTINGNAME", "本店用");
            var w6 = Open(new wndOutputPrnSetting_NHSSearch(8, null, KEY + @"\NHS", null, v6));
            Assert.Contains("本店用", w6.Controls["button3"].Text);
            Key(w6, Keys.F3);
            // The chosen slot comes back as the string code, not an int.
            Assert.Equal("3", w6.SelectedCode);
        }

        [Fact]
        public void DeliverySetting_IsWhatTheRouteSheetPrintsWith()
        {
            // Only registry values are saved here, because the route-sheet setting writes no
            // SystemSetting.
            Keep(Q + @"PRINTER\DELIVERY");
            var w = Open(new wndOutputPrnSetting_Delivery(db));
            // The printer combo opens on the printer _500_Prn reports as enabled for an empty
            // name, and F5 stores that same name.
            Assert.Equal(new _500_Prn().prnGetEnabledPrinter(""), ((ComboBox)w.Controls["PRINTER"]).SelectedItem);
            // Stored values are one more than the picked index: SIZE index 1 is stored as "2",
            // FONTSIZE index 2 as "3".
            Pick(w, "SIZE", 1);
            Pick(w, "FONTSIZE", 2);
            w.Controls["LINEMAX"].Text = "40";
            Key(w, Keys.F5);
            Assert.Equal(DialogResult.OK, w.DialogResult);
            Assert.Equal("2", v6._getini(Q + @"PRINTER\DELIVERY", "SIZE"));
            Assert.Equal("3", v6._getini(Q + @"PRINTER\DELIVERY", "FONTSIZE"));
            Assert.Equal("40", v6._getini(Q + @"PRINTER\DELIVERY", "LINEMAX"));
            Assert.Equal(new _500_Prn().prnGetEnabledPrinter(""), v6._getini(Q + @"PRINTER\DELIVERY", "PRINTER"));

            // A second window reads the stored "2" back as index 1.
            var w2 = Open(new wndOutputPrnSetting_Delivery(db));
            Assert.Equal(1, ((ComboBox)w2.Controls["SIZE"]).SelectedIndex);
            w2.Controls["LINEMAX"].Text = "10";
            Key(w2, Keys.F9);                             // closing without F5 keeps what was stored
            Assert.Equal("40", v6._getini(Q + @"PRINTER\DELIVERY", "LINEMAX"));
        }

        [Fact]
        public void BillSetting_GoesWhereTheBillPrinterReadsIt()
        {
            string bill = Q + @"PRINTER\BILL";
            // The bill window writes these three to SystemSetting, so they are saved along with
            // the registry values.
            Keep(bill, "FORMAT", "TITLEMAGNIFICATION", "HONSUPRN");
            var w = Open(new wndOutputPrnSetting_Bill(db));
            Pick(w, "FORMAT", 2);
            Pick(w, "HONSUPRN", 1);
            // COLORCODE index 4 is stored as "5", in the registry only.
            Pick(w, "COLORCODE", 4);
            w.Controls["TITLEMAGNIFICATION"].Text = "150";
            Key(w, Keys.F5);
            Assert.Equal("3", db.Sys.GetValue(bill, "FORMAT"));
            Assert.Equal("2", db.Sys.GetValue(bill, "HONSUPRN"));
            Assert.Equal("5", v6._getini(bill, "COLORCODE"));
            Assert.Equal("150", v6._getini(bill, "TITLEMAGNIFICATION"));   // read from both stores
            Assert.Equal("150", db.Sys.GetValue(bill, "TITLEMAGNIFICATION"));
            // The bill printer is re-initialised so that it reads the FORMAT just saved.
            db.PrnBill.prnBillinitialize();
            Assert.Equal(3, db.PrnBill.FormatMaxLine);    // format 3 puts three bills on a sheet
        }

        [Fact]
        public void SlipSettings_AreReadBySettingGet_AndNotResetAfterSaving()
        {
            // A slot under the scratch key, so nothing has to be restored.
            string nhs = KEY + @"\NHS1";
            var p = new _503_PrnWholeSaleInvoice(v6);
            // Called with the shop's address lines and name before the window opens, so the window
            // shows 本店 in NAME.
            p.settingReadreg(1, nhs, "住所1", "住所2", "本店", "TEL:03");
            var w = Open(new wndOutputPrnSetting_NHS(1, nhs, "", "本", 1, () => false, null, v6));
            Assert.Equal(4, ((ComboBox)w.Controls["FORMAT"]).Items.Count);   // formats 5 and 6 only with the extra format
            Assert.Equal("本店", w.Controls["NAME"].Text);
            // FORMAT index 3 is read back as format 4, OUTPUTPORT index 1 as COM, and COMPORT 3 as
            // com.port 3.
            Pick(w, "FORMAT", 3);
            Pick(w, "OUTPUTPORT", 1);
            w.Controls["COMPORT"].Text = "3";
            Key(w, Keys.F5);
            p.settingReadreg(1, nhs, "", "", "", "");          // what each print does first
            _503_PrnWholeSaleInvoice.SETTING s = p.settingGet(nhs, "");
            Assert.Equal(4, s.format);
            Assert.Equal(_530_pcpr.OUTPUT.COM, s.output);
            Assert.Equal(3, s.com.port);
            Assert.Equal("本店", s.name);

            string sks = KEY + @"\SKS2";
            // The bill setting uses slot 2 under the scratch key.
            var w2 = Open(new wndOutputPrnSetting_SKS(2, sks, "", "本", 1, new _504_PrnWholeSaleBill.ZANDAKAZEROMODE(), null, v6));
            Pick(w2, "GOUKEISEIKYUSYO", 1);
            w2.Controls["INFO1"].Text = "いつもありがとうございます";
            Key(w2, Keys.F5);
            _504_PrnWholeSaleBill.SETTING s2 = new _504_PrnWholeSaleBill(v6).settingGet(sks, "");
            // GOUKEISEIKYUSYO index 1 is read back as seikyuTypeInt 2, and saving also marks the
            // slot with SET "1".
            Assert.Equal(2, s2.seikyuTypeInt);
            Assert.Equal("いつもありがとうございます", s2.info1);
            Assert.Equal("1", v6._getini(sks, "SET"));
        }

        [Fact]
        public void ShopAndCompanySettings_AreWhatTheReportsPrint()
        {
            // The shop window writes these keys and SystemSettings, so all three are restored
            // after the test.
            Keep(Q + "COMMON", "TAXPAR2");
            Keep(Q + "INVOICE", "INVOICEMODE");
            Keep(Q + @"PRINTER\AS", "SET", "NAME");
            var w = Open(new wndPreference_Shop(db));
            w.Controls["SHOPNAME"].Text = "ミテベックス弁当";
            w.Controls["TAXPAR2"].Text = "10.0";
            // INVOICE index 0 turns invoice mode on, as InvoiceMode reports afterwards.
            Pick(w, "INVOICE", 0);
            Key(w, Keys.F5);
            Assert.Equal("ミテベックス弁当", db.Md.asCompany().name);
            // The TAXPAR2 text "10.0" is read back as 10m for a date in 2024.
            Assert.Equal(10m, db.Tax.Tax2("2024/04/01"));
            Assert.True(db.Tax.InvoiceMode());

            var w2 = Open(new wndOutputPrnSetting_As(db));
            // With SET index 0, asCompany takes its name from this window.
            Pick(w2, "SET", 0);
            w2.Controls["NAME"].Text = "株式会社 配食";
            Key(w2, Keys.F5);
            Assert.Equal("株式会社 配食", db.Md.asCompany().name);   // SET 1: the company data instead of the shop

            var w3 = Open(new wndOutputPrnSetting_As(db));
            // With SET index 1, asCompany goes back to the shop name stored above.
            Pick(w3, "SET", 1);
            Key(w3, Keys.F5);
            Assert.Equal("ミテベックス弁当", db.Md.asCompany().name);
        }

        [Fact]
        public void LabelPrinting_DrawsTheListOnTheSheetsOfTheLabelSetting()
        {
            // The template file is deleted first, so the window starts from an empty setting.
            string label = KEY + @"\LABEL", path = Path.Combine(Path.GetTempPath(), "LABELPREFERENCE_TEST.TXT");
            File.Delete(path);
            var w = Open(new wndOutputPrnSetting_Label(label, path, "ラベル印刷プリンタ設定", "得意先", v6, null));
            Assert.Equal("2", w.Controls["LABELX"].Text);          // an empty setting starts from 2 × 6
            w.Controls["LABELY"].Text = "1";
            w.Controls["LABELX"].Text = "1";                       // one label a page
            Key(w, Keys.F5);
            Assert.Equal("1", v6._getini(label, "INITIALIZE"));
            var t = new _500_Prn.SEALTMPLATETYPE[10];
            // F5 also writes the template file at path, which the preference reader then loads.
            Assert.Equal(5, db.Md.prnSetting_label_preference_get(path, ref t, 10));

            var ink = new List<int>();
            OnPreview(ink);
            // The list window gets the same key and template file, so F2 prints with the
            // one-label-a-page setting to the preview.
            var p = Open(new wndTksDMListOutputLabelPrn(TwoCustomers(), 2, label, path, db));
            Key(p, Keys.F2);
            Assert.Equal(2, ink.Count);
            // More than 300 dark pixels shows that text was drawn on each page; the message lists
            // all counts.
            Assert.All(ink, n => Assert.True(n > 300, string.Join(",", ink)));
            Assert.NotEqual(ink[0], ink[1]);                      // each label its own customer
            File.Delete(path);
        }

        [Fact]
        public void PostcardPrinting_DrawsOneCardACustomer()
        {
            string hagaki = KEY + @"\HAGAKI", path = Path.Combine(Path.GetTempPath(), "HAGAKIPREFERENCE_TEST.TXT");
            File.Delete(path);
            // The shop values are looked up under KEY\COMMON by the value names passed to both
            // windows.
            v6._putini(KEY + @"\COMMON", "SHOPNAME", "ミテベックス弁当");
            int shop = 0;
            var w = Open(new wndOutputPrnSetting_Hagaki(hagaki, path, "ハガキ宛名印刷プリンタ設定", () => shop++, null, null, null, null, null, null,
                KEY + @"\COMMON", "SHOPZIPCODE", "SHOPADDR1", "SHOPADDR2", "SHOPNAME", "SHOPTEL", "SHOPFAX", v6, null));
            // F6 calls the shop-setting callback without closing the window.
            Key(w, Keys.F6);
            Assert.Equal(1, shop);
            Key(w, Keys.F5);
            Assert.Equal("1", v6._getini(hagaki, "INITIALIZE"));

            var ink = new List<int>();
            OnPreview(ink);
            var p = Open(new wndTksDMListOutputHagakiPrn(TwoCustomers(), 2, hagaki, path, KEY + @"\COMMON", "SHOPZIPCODE", "SHOPADDR1", "SHOPADDR2", "SHOPNAME", "SHOPTEL", "SHOPFAX", db));
            Key(p, Keys.F2);
            // One page per customer: two customers give two pages.
            Assert.Equal(2, ink.Count);
            Assert.All(ink, n => Assert.True(n > 300, string.Join(",", ink)));
            File.Delete(path);
        }
    }
}

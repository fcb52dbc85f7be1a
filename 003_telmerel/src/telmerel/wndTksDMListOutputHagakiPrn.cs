/*
 * Prints the address sides of postcards for a list of customers. The constructor loads up to
 * HAGAKIDATAMAX template entries from preferencePath and fills a copy of them per customer through
 * Str, using that customer's fields or the shop information read from shopRegKey. Each filled copy
 * is passed to prn by index. Setup applies the printer settings from regKey just before each print
 * or preview, and prn's page handler draws the cards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Prints the address side of postcards for a customer list with the postcard settings
    /// (wndOutputPrnSetting_Hagaki), one card a page, the sender from the shop information of
    /// shopRegKey. F1 prints, F2 shows the preview, S+F1 opens the postcard settings; the window
    /// closes after either.
    /// </summary>
    public class wndTksDMListOutputHagakiPrn : wndOutputSelBase
    {
        private readonly _020_db db;
        private readonly string regKey;
        private readonly _500_Prn prn = new _500_Prn();
        private readonly sxPrintDocument pd = new sxPrintDocument();

        public wndTksDMListOutputHagakiPrn(List<_010_Module.TKSLISTDType> data, int dataSize, string _regKey, string preferencePath,
            string shopRegKey, string zipCodeName, string addr1Name, string addr2Name, string shopNameName, string telName, string faxName, _020_db _db)
            : base(_db.v6, "ハガキ宛名印刷", dataSize + "件のハガキ宛名", Color.Empty, _db.Md.prnSetting_hagaki, Rectangle.Empty, "F1:印刷", "F2:プレビュー")
        {
            db = _db;
            regKey = _regKey;
            Icon = Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.CenterScreen;
            string addr2 = v6._getini(shopRegKey, addr2Name);
            // The order matters because Str returns shop[k - 4] for kinds 4-8. Index 0 is the
            // postcode, 1 the address (addr2 on a new line when present), 2 the shop name, 3 TEL
            // and 4 FAX.
            string[] shop = { v6._getini(shopRegKey, zipCodeName), v6._getini(shopRegKey, addr1Name) + (addr2.Length > 0 ? "\n" + addr2 : ""),
                v6._getini(shopRegKey, shopNameName), v6._getini(shopRegKey, telName), v6._getini(shopRegKey, faxName) };
            var t = new _500_Prn.HAGAKITMPLATETYPE[_500_Prn.HAGAKIDATAMAX];
            // n is the number of template entries read, and only those are filled for each
            // customer.
            int n = db.Md.prnSetting_hagaki_preference_get(preferencePath, ref t, t.Length);
            prn.HagakiDataInitialize(dataSize, n);
            for (int i = 0; i < dataSize; i++)
            {
                // Clone gives each customer a new array; a kind 9 entry returns its own str1
                // unchanged.
                var row = (_500_Prn.HAGAKITMPLATETYPE[])t.Clone();
                for (int j = 0; j < n; j++) row[j].str1 = Str(row[j].k, row[j].str1, data[i], shop);
                prn.HagakiDataSet(row, i);
            }
            // Resetting the line counter at each BeginPrint lets a print after a preview start
            // again from the first card.
            pd.BeginPrint += (s, e) => prn.HagakiPrnLine = 0;
            pd.PrintPage += prn.hagaki_prnpage;
        }

        // Kinds as hagaki_draw_sheet shows them in its editor: 1-3 the customer's postcode,
        // address and name with honorific, 4-8 the sender's postcode, address, name, TEL, FAX,
        // 9 the entry's own text.
        private static string Str(int k, string own, _010_Module.TKSLISTDType c, string[] shop)
        {
            switch (k)
            {
                case 1: return c.postCode;
                case 2: return c.addr2.Length > 0 ? c.addr1 + "\n" + c.addr2 : c.addr1;
                case 3: return c.name + " " + c.keisyo;
                // For example, k = 6 returns shop[2], the shop name.
                case 4: case 5: case 6: case 7: case 8: return shop[k - 4];
                default: return own;
            }
        }

        private void Setup()
        {
            prn.HagakiMojiPortLate = v6.intValue(v6._getini(regKey, "MOJIPORTLATE"));
            prn.HagakiSheetWidth = _500_Prn.HAGAKIYOKO;
            prn.HagakiSheetHeight = _500_Prn.HAGAKITATE;
            prn.HagakiPrintMarigin(v6.intValue(v6._getini(regKey, "LEFTMARGIN")), v6.intValue(v6._getini(regKey, "TOPMARGIN")));
            pd.PrinterSettings.PrinterName = prn.prnGetEnabledPrinter(v6._getini(regKey, "PRINTER"));
            // The last JapanesePostcard size the printer lists is taken; if it lists none, the
            // default paper stays.
            foreach (PaperSize p in pd.PrinterSettings.PaperSizes) if (p.Kind == PaperKind.JapanesePostcard) pd.DefaultPageSettings.PaperSize = p;
            pd.DefaultPageSettings.Landscape = false;
        }

        protected override void functionMenu(int index)
        {
            if (index == 1 || index == 2) Setup();
            if (index == 1) pd.Print();
            if (index == 2)
            {
                // The preview's settings callback reopens the postcard settings and runs Setup
                // again, so the preview follows the new settings.
                new wndOutputPrnPreview(Text, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, () => { db.Md.prnSetting_hagaki(); Setup(); }, Properties.Resources.qdeliicon,
                    Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(this);
            }
            base.functionMenu(index);
        }
    }
}

/*
 * Prints address labels for a list of customers. The constructor loads up to LABELDATAMAX template
 * entries from preferencePath and fills a copy per customer through Str from that customer's
 * fields, passing it to prn by index. Setup reads the sheet layout from regKey each time F1 or F2
 * runs, and prn's page handler places the labels.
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
    /// Prints address labels of a customer list with the label settings (wndOutputPrnSetting_Label):
    /// each customer fills one label of the template, A4 sheets of LABELX × LABELY. F1 prints,
    /// F2 shows the preview, S+F1 opens the label settings; the window closes after either.
    /// </summary>
    public class wndTksDMListOutputLabelPrn : wndOutputSelBase
    {
        private readonly _020_db db;
        private readonly string regKey;
        private readonly _500_Prn prn = new _500_Prn();
        private readonly sxPrintDocument pd = new sxPrintDocument();

        public wndTksDMListOutputLabelPrn(List<_010_Module.TKSLISTDType> data, int dataSize, string _regKey, string preferencePath, _020_db _db)
            : base(_db.v6, "宛名ラベル印刷", dataSize + "件の宛名ラベル", Color.Empty, _db.Md.prnSetting_label, Rectangle.Empty, "F1:印刷", "F2:プレビュー")
        {
            db = _db;
            regKey = _regKey;
            Icon = Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.CenterScreen;
            var t = new _500_Prn.SEALTMPLATETYPE[_500_Prn.LABELDATAMAX];
            // Only the n entries read are filled for each customer.
            int n = db.Md.prnSetting_label_preference_get(preferencePath, ref t, t.Length);
            prn.LabelDataInitialize(dataSize, n);
            for (int i = 0; i < dataSize; i++)
            {
                var row = (_500_Prn.SEALTMPLATETYPE[])t.Clone();
                // For example, kind 5 with an empty addr2 gives addr1 alone, and otherwise addr1,
                // a line break, then addr2.
                for (int j = 0; j < n; j++) row[j].str1 = Str(row[j].k, row[j].str1, data[i]);
                prn.LabelDataSet(row, i);
            }
            // The counter returns to 0 at each BeginPrint, so a print after a preview starts at
            // the first customer.
            pd.BeginPrint += (s, e) => prn.LabelPrnLine = 0;
            pd.PrintPage += prn.label_prnpage;
        }

        // Kinds as label_draw_sheet shows them in its editor: 1 code, 2 name, 3 kana, 4 postcode,
        // 5 address, 6 honorific, 7 the entry's own text.
        private static string Str(int k, string own, _010_Module.TKSLISTDType c)
        {
            switch (k)
            {
                case 1: return c.code;
                case 2: return c.name;
                case 3: return c.kana;
                case 4: return c.postCode;
                case 5: return c.addr2.Length > 0 ? c.addr1 + "\n" + c.addr2 : c.addr1;
                case 6: return c.keisyo;
                default: return own;
            }
        }

        // The sheet as the settings stand at the time of printing.
        private void Setup()
        {
            Func<string, string> get = name => v6._getini(regKey, name);
            // The cell size comes from the same settings through wndOutputPrnSetting_Label.Cell
            // and becomes the size of one label.
            SizeF cell = wndOutputPrnSetting_Label.Cell(get, v6);
            // A count of 0 or less becomes 1, so every sheet has at least one label across and one
            // down.
            prn.LabelX = Math.Max(1, v6.intValue(get("LABELX")));
            prn.LabelY = Math.Max(1, v6.intValue(get("LABELY")));
            prn.LabelYohakuX = v6.floatValue(get("YOHAKUX"));
            prn.LabelYohakuY = v6.floatValue(get("YOHAKUY"));
            prn.LabelSheetWidth = cell.Width;
            prn.LabelSheetHeight = cell.Height;
            prn.LabelMojiPortLate = v6.intValue(get("MOJIPORTLATE"));
            prn.LabelPrintMarigin(v6.intValue(get("LEFTMARGIN")), v6.intValue(get("TOPMARGIN")));
            pd.PrinterSettings.PrinterName = prn.prnGetEnabledPrinter(get("PRINTER"));
            // A4 is chosen when the printer lists it; otherwise the default paper stays.
            foreach (PaperSize p in pd.PrinterSettings.PaperSizes) if (p.Kind == PaperKind.A4) pd.DefaultPageSettings.PaperSize = p;
            pd.DefaultPageSettings.Landscape = false;
        }

        protected override void functionMenu(int index)
        {
            if (index == 1 || index == 2) Setup();
            if (index == 1) pd.Print();
            if (index == 2)
            {
                // After the settings window closes, Setup runs again so the preview uses the new
                // layout.
                new wndOutputPrnPreview(Text, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, () => { db.Md.prnSetting_label(); Setup(); }, Properties.Resources.qdeliicon,
                    Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc, Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4).ShowDialog(this);
            }
            base.functionMenu(index);
        }
    }
}

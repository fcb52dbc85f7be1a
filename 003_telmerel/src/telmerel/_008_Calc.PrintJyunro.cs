// 配達順路表（TPW）の印刷
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _008_Calc
    {
        /// <summary>a blank row of the TPW route sheet (3 delivery and 3 collection items)</summary>
        public _020_db_CourseBase.JyunroListDType DataInit_DType()
        {
            // Prints or previews the delivery route sheet from an array of route rows. The
            // portrait layout gives each customer a block of lines; the landscape layout gives
            // each customer one line. printJyunro first drops empty rows. When money figures are
            // requested, it computes each customer's bill, payments and balance over one database
            // connection and keeps them in a list indexed like the rows. It then sets up the
            // document from the PRINTER\PUBLIC registry settings. The PrintPage handler draws a
            // header and as many rows as fit on the page, and pd.PrnLine, kept across pages, tells
            // it where to resume.
            return new _020_db_CourseBase.JyunroListDType
            {
                TksCode = "", KihonCode = "", KihonName = "", Bikou1 = "", Bikou2 = "", YouBi = "", HEdit = 0,
                HCode = new[] { "", "", "" }, HName = new[] { "", "", "" }, HCount = new[] { "", "", "" },
                KCode = new[] { "", "", "" }, KName = new[] { "", "", "" }, KCount = new[] { "", "", "" }, HKInputDate = new[] { "", "", "" }
            };
        }

        /// <summary>
        /// Route sheet, A4 portrait, one block per customer (delivery items, memo, collection
        /// items). flag (the window's 金額・入金情報 box) adds each customer's last bill, the payments
        /// since, the balance and the last payment date. preview false prints, true previews (the
        /// window's choices 1/2). Printer and font: the general report settings (PRINTER\PUBLIC).
        /// </summary>
        public void PrintJyunro1(_020_db_CourseBase.JyunroListDType[] D, int DSize, bool flag, bool preview)
        {
            printJyunro(D, DSize, flag, preview, false);
        }

        /// <summary>the same sheet on A4 landscape, one line per customer (choices 4/5)</summary>
        public void PrintJyunro2(_020_db_CourseBase.JyunroListDType[] D, int DSize, bool flag, bool preview)
        {
            printJyunro(D, DSize, flag, preview, true);
        }

        void printJyunro(_020_db_CourseBase.JyunroListDType[] D, int DSize, bool flag, bool preview, bool landscape)
        {
            const string title = "配達順路表";
            // Only real printing asks for confirmation; a preview opens without asking.
            if (!preview && v6.sxMsgBox(title + "を印刷します", 17, title) != DialogResult.OK) return;
            // Take(DSize) ignores array entries past the count in use. Null rows and rows with a
            // blank customer code are dropped, so the printed No column counts only the kept rows.
            List<_020_db_CourseBase.JyunroListDType> rows = D.Take(DSize).Where(x => x != null && v6.srTrim(x.TksCode).Length > 0).ToList();
            // Holds one entry per kept row in the same order, because the page handler reads
            // money[pd.PrnLine].
            List<string[]> money = new List<string[]>();
            if (flag)
            {
                using (MySqlConnection con = db.MySql.Connect())
                {
                    List<DBBILLINDEX> index = BillDbList(con);
                    foreach (var r in rows)
                    {
                        // When the customer has no bill, last is "". The bill is then 0 and the
                        // payment sum uses an empty start date in ListSub.
                        string last = seikyu_getLastDate(r.TksCode, index, con);
                        decimal bill = last.Length > 0 ? seikyu_getSeikyugaku_x(r.TksCode, last, index, null, con) : 0;
                        // Payments are summed from the day after the last bill date, so payments
                        // dated on the bill day itself are left out.
                        decimal paid = db.Payment.ListSub(r.TksCode, last.Length > 0 ? v6.dateSpan(last, 1) : "", "", con).Sum(x => v6.decimalValue(x.Kingaku));
                        // Stores four values: bill, paid, balance (bill minus paid, e.g. 12,000 -
                        // 5,000 = 7,000) and the latest payment date.
                        money.Add(new[] { v6.setNumStringTxt(bill), v6.setNumStringTxt(paid), v6.setNumStringTxt(bill - paid), v6.dateShort8(db.Payment.GetLatestDate(r.TksCode, con)) });
                    }
                }
            }

            string reg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\PUBLIC";
            _500_Prn pb = new _500_Prn();
            sxPrintDocument pd = new sxPrintDocument();
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(reg, "PRINTER"));
            // Picks the A4 entry from the printer's sizes; if there are several, the last one
            // wins. If there is none, the default paper size is kept.
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                if (ps.Kind == PaperKind.A4) pd.DefaultPageSettings.PaperSize = ps;
            }
            pd.DefaultPageSettings.Landscape = landscape;
            // Negative margin settings are clamped to 0.
            pd.DefaultPageSettings.Margins.Top = System.Math.Max(0, v6.intValue(v6._getini(reg, "TOPMARGIN")));
            pd.DefaultPageSettings.Margins.Left = System.Math.Max(0, v6.intValue(v6._getini(reg, "LEFTMARGIN")));
            // PrnMax is the number of rows to print; PrnLine counts the printed rows across all
            // pages.
            pd.PrnMax = rows.Count;
            // The timestamp is taken once, so every page shows the same time.
            string now = v6.timeNow();
            pd.PrintPage += (s, e) =>
            {
                Graphics g = e.Graphics;
                g.PageUnit = GraphicsUnit.Pixel;
                string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
                if (fontName.Length == 0) fontName = _500_Prn.fontGothic;
                // The font size is read with 12 passed as the fallback, and landscape scales it by
                // 0.9, so 12 becomes 10.8. The font is created and disposed on each page.
                using (Font f = new Font(fontName, v6.floatValue(pb.PrnGetValueFontStr(v6.floatValue(v6._getini(reg, "FONTSIZE")), 12)) * (landscape ? 0.9f : 1f)))
                {
                    _500_Prn.PRNBASICSETTING k = pb.prnBasicSettingInitialize(e, g, f);
                    // The landscape layout reads the LINEMAXPORTLATE key with the YOKO default;
                    // the portrait layout reads LINEMAX with the TATE default.
                    int maxLine = pb.prnGetValueLineMax(v6.floatValue(v6._getini(reg, landscape ? "LINEMAXPORTLATE" : "LINEMAX")), landscape ? _500_Prn.DEFAULTPRNLINEMAX_YOKO : _500_Prn.DEFAULTPRNLINEMAX_TATE);
                    // Sets the lines per customer: 1 in landscape, 3 in portrait with money (the
                    // extra money line), otherwise 2. With a maxLine of 60, portrait with money
                    // places rows at n = 2, 5, … 56, which is 19 customers per page.
                    int block = landscape ? 1 : flag ? 3 : 2;
                    float right = landscape ? 146 : 94;
                    // Each field is drawn at its own column (the font may be proportional).
                    System.Action<float, float, string> put = (x, y, t) => pb.prn2ge(x, y, t ?? "", g, f, Brushes.Black, k);
                    float[] hx = landscape ? new float[] { 45, 57, 69 } : new float[] { 54, 67, 80 };
                    // In portrait, the collection items reuse the delivery columns, one line lower
                    // (n + 1).
                    float[] kx = landscape ? new float[] { 81, 93, 105 } : hx;
                    // The page number is counted on the document, so it keeps rising across
                    // PrintPage calls.
                    pd.TotalPageCount++;
                    put(1, 0, title);
                    put(right - 28, 0, now + "  P." + pd.TotalPageCount);
                    pb.prnL3geBox(1, 1, right, 2, g, f, Brushes.Gainsboro, k);
                    string[] head = { "No", "コード", "得意先名", "基本", "配達1", "配達2", "配達3" };
                    // These are the columns for the first four head labels only; the three
                    // delivery labels use hx.
                    float[] headX = { 1, 4, 13, landscape ? 31 : 35 };
                    for (int i = 0; i < 4; i++) put(headX[i], 1, head[i]);
                    for (int i = 0; i < 3; i++) put(hx[i], 1, head[4 + i]);
                    if (landscape)
                    {
                        for (int i = 0; i < 3; i++) put(kx[i], 1, "回収" + (i + 1));
                        if (flag)
                        {
                            put(118, 1, "請求額");
                            put(128, 1, "入金額");
                            put(138, 1, "残額");
                        }
                        else put(118, 1, "備考");
                    }
                    else put(48, 1, "曜日");
                    int n = 2;
                    // Stops at the end of the rows or when the next whole block would pass
                    // maxLine. A block is never split across pages.
                    while (pd.PrnLine < pd.PrnMax && n + block <= maxLine)
                    {
                        var r = rows[pd.PrnLine];
                        put(1, n, v6.prnRightStr((pd.PrnLine + 1).ToString(), 3));
                        put(4, n, v6.prnRightStr(r.TksCode, 6));
                        put(13, n, v6.prnLeftStr(db.Tks.GetName(r.TksCode), landscape ? 16 : 20));
                        put(landscape ? 31 : 35, n, v6.prnLeftStr(r.KihonName, 12));
                        // Adds "×count" only when a count is present, so name "A" with count "2"
                        // prints "A×2". The result is cut to 12 characters.
                        System.Func<string, string, string> item = (nm, ct) => v6.prnLeftStr(nm + (v6.srTrim(ct).Length > 0 ? "×" + ct : ""), 12);
                        for (int i = 0; i < 3; i++)
                        {
                            put(hx[i], n, item(r.HName[i], r.HCount[i]));
                            put(kx[i], landscape ? n : n + 1, item(r.KName[i], r.KCount[i]));
                        }
                        // mo is null without money figures and is read only when flag is set.
                        string[] mo = flag ? money[pd.PrnLine] : null;
                        if (landscape)
                        {
                            // Bill, paid and balance go 10 columns apart starting at 118. The
                            // landscape line has no room for the last payment date.
                            if (flag) for (int i = 0; i < 3; i++) put(118 + i * 10, n, v6.prnRightStr(mo[i], 8));
                            else put(118, n, v6.prnLeftStr(r.Bikou1, 28));
                        }
                        else
                        {
                            put(48, n, v6.prnLeftStr(r.YouBi, 6));
                            put(13, n + 1, v6.prnLeftStr(r.Bikou1 + " " + r.Bikou2, 34));
                            put(48, n + 1, "回収");
                            if (flag) put(13, n + 2, "請求額 " + mo[0] + "  入金額 " + mo[1] + "  残額 " + mo[2] + "  最終入金 " + mo[3]);
                        }
                        // Draws a separator under the block, at the line where the next customer
                        // starts.
                        pb.prnL3ge(1, n + block, right, n + block, g, f, Pens.Gray, k);
                        n += block;
                        pd.PrnLine++;
                    }
                    // Requests another page while rows remain, unless printing has been stopped
                    // through pd.Stop.
                    e.HasMorePages = pd.PrnLine < pd.PrnMax && !pd.Stop;
                }
            };
            if (preview)
            {
                wndOutputPrnPreview w = new wndOutputPrnPreview(title, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, new wndOutputPrnPreview.printerSetting(db.Md.prnSetting_public),
                    Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc,
                    Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
                w.ShowDialog();
            }
            else
            {
                pd.Print();
                // After Print returns, pd.Stop decides whether the message reports a stopped job
                // or a completed one.
                v6.sxMsgBox(pd.Stop ? "印刷を中止しました" : "印刷しました", 4, title);
            }
        }
    }
}

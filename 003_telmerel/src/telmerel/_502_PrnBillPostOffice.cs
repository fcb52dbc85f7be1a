// 請求書（郵便局払込取扱票付き）の印刷
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Bills with a post-office payment slip, one A4 sheet (white paper) per bill: the bill above
    /// the cut line, the 払込取扱票 / 払込金受領証 below it. Like _501_PrnBill: prnBill queues a bill,
    /// prnBillFree prints (or previews) the queue. Printer and offsets (mm): registry
    /// PRINTER\BILLPOSTOFFICE PRINTER, TOPMARGIN, LEFTMARGIN; the shop's account: SystemSetting
    /// PRINTER\BILLPOSTOFFICE KOUZA (口座記号番号) and KANYUSYA (加入者名, "" = COMMON SHOPNAME).
    /// </summary>
    public class _502_PrnBillPostOffice
    {
        /// <summary>
        /// Registry key for the printer name and the LEFTMARGIN / TOPMARGIN offsets, and also the
        /// key under which db.Sys keeps KOUZA and KANYUSYA.
        /// </summary>
        public const string pReg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILLPOSTOFFICE";
        const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
        const string title = "請求書(郵便局払込)";
        _020_db db;
        _900_VB6Modules v6;
        /// <summary>
        /// Used here only to resolve the printer name through prnGetEnabledPrinter.
        /// </summary>
        _500_Prn pb = new _500_Prn();
        /// <summary>
        /// Queue filled by prnBill and swapped out by prnBillFree, so it holds only bills not yet
        /// handed to a print job.
        /// </summary>
        List<_008_Calc.K_SEIKYUDATATYPE> buf = new List<_008_Calc.K_SEIKYUDATATYPE>();

        public _502_PrnBillPostOffice(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        /// <summary>Number of bills queued and not yet printed.</summary>
        public int BufPageSize => buf.Count;

        public void prnBill(_008_Calc.K_SEIKYUDATATYPE sd)
        {
            // The queue gets a separate object filled by seikyuData_Copy, not sd itself.
            _008_Calc.K_SEIKYUDATATYPE c = new _008_Calc.K_SEIKYUDATATYPE();
            db.Calc.seikyuData_Copy(sd, ref c);
            buf.Add(c);
        }

        /// <summary>Prints (preview false) or previews the queued bills and empties the queue.</summary>
        public void prnBillFree(bool preview)
        {
            // An empty queue opens no preview window and starts no print job.
            if (buf.Count == 0) return;
            // The PrintPage handler reads this captured list, not buf, so buf can be replaced at
            // once and the queue is emptied before printing starts.
            List<_008_Calc.K_SEIKYUDATATYPE> bills = buf;
            buf = new List<_008_Calc.K_SEIKYUDATATYPE>();
            sxPrintDocument pd = new sxPrintDocument();
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(pReg, "PRINTER"));
            // Takes the A4 entry the printer lists (the last, if it lists several); if none is
            // listed, the default paper size stays.
            foreach (PaperSize ps in pd.PrinterSettings.PaperSizes)
            {
                if (ps.Kind == PaperKind.A4) pd.DefaultPageSettings.PaperSize = ps;
            }
            pd.DefaultPageSettings.Landscape = false;
            // PrnMax and PrnLine count the pages: the handler prints bills[PrnLine], so PrnLine
            // must start at 0. With 3 bills, pages use 0, 1 and 2; after the third, PrnLine is 3
            // and HasMorePages turns false. A set Stop also ends the job early.
            pd.PrnMax = bills.Count;
            pd.PrintPage += (s, e) =>
            {
                page(e, bills[pd.PrnLine]);
                pd.PrnLine++;
                e.HasMorePages = pd.PrnLine < pd.PrnMax && !pd.Stop;
            };
            if (preview)
            {
                // The preview window gets the document and db.Md.prnSetting_BillPostOffice as its
                // printer-setting callback.
                wndOutputPrnPreview w = new wndOutputPrnPreview(title, @"SOFTWARE\MITEBEX\QDELI5\PRNPREVIEW", pd, new wndOutputPrnPreview.printerSetting(db.Md.prnSetting_BillPostOffice),
                    Properties.Resources.qdeliicon, Properties.Resources.Ba, Properties.Resources.Bb, Properties.Resources.Bc,
                    Properties.Resources.info1, Properties.Resources.info2, Properties.Resources.info3, Properties.Resources.info4);
                w.ShowDialog();
            }
            else
            {
                pd.Print();
            }
        }

        // One sheet, laid out in millimetres from the paper's top-left corner (drawn in 1/100 inch).
        void page(PrintPageEventArgs e, _008_Calc.K_SEIKYUDATATYPE s)
        {
            Graphics g = e.Graphics;
            // With Display units on a printer, coordinates are in 1/100 inch; u converts
            // millimetres to that unit (about 3.937), so 15 mm becomes about 59.06.
            g.PageUnit = GraphicsUnit.Display;
            const float u = 100f / 25.4f;
            // The registry margin in mm is converted, then HardMarginX is subtracted so x is
            // measured from the paper edge, not the printable area. LEFTMARGIN 2 with HardMarginX
            // 16 gives ox = 7.87 - 16 = -8.13.
            float ox = v6.floatValue(v6._getini(pReg, "LEFTMARGIN")) * u - e.PageSettings.HardMarginX;
            float oy = v6.floatValue(v6._getini(pReg, "TOPMARGIN")) * u - e.PageSettings.HardMarginY;
            // An empty GOTHIC setting falls back to _500_Prn.fontGothic.
            string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\PRINTER", "GOTHIC");
            if (fontName.Length == 0) fontName = _500_Prn.fontGothic;
            string kouza = db.Sys.GetValue(pReg, "KOUZA");
            string kanyusya = db.Sys.GetValue(pReg, "KANYUSYA");
            // An empty 加入者名 setting prints the shop name from COMMON instead.
            if (kanyusya.Length == 0) kanyusya = v6._getini(COMMON, "SHOPNAME");
            // A null customer name still prints the " 様" suffix.
            string name = (s.tksName ?? "") + " 様";
            StringFormat right = new StringFormat { Alignment = StringAlignment.Far };
            using (Font big = new Font(fontName, 18, FontStyle.Bold))
            using (Font f = new Font(fontName, 10))
            using (Font sm = new Font(fontName, 8))
            using (Pen dash = new Pen(Color.Black, 1) { DashStyle = DashStyle.Dash })
            using (Pen thin = new Pen(Color.Black, 1))
            {
                // Draws text with its top-left corner at (x, y) in mm from the offset origin; null
                // text draws as "".
                Action<string, Font, float, float> str = (t, ft, x, y) => g.DrawString(t ?? "", ft, Brushes.Black, ox + x * u, oy + y * u);
                // right-aligned at x + w from a point: Mono's printer graphics drop text laid out in a rectangle
                Action<string, float, float, float> num = (t, x, y, w) => g.DrawString(t ?? "", f, Brushes.Black, new PointF(ox + (x + w) * u, oy + y * u), right);
                // Rectangles and lines are also given in mm and scaled by u, so the layout below
                // is written entirely in millimetres.
                Action<Pen, float, float, float, float> box = (p, x, y, w, h) => g.DrawRectangle(p, ox + x * u, oy + y * u, w * u, h * u);
                Action<Pen, float, float, float, float> line = (p, x1, y1, x2, y2) => g.DrawLine(p, ox + x1 * u, oy + y1 * u, ox + x2 * u, oy + y2 * u);

                // 請求書
                str("御請求書", big, 85, 12);
                str(s.addr, f, 15, 28);
                str(name, big, 15, 34);
                str("お客様番号 " + s.tksCode + "    ご請求期間 " + s.date1 + " ～ " + s.date2, f, 15, 48);
                // Shop name, address (SHOPADDR1 and SHOPADDR2 joined) and phone go at x 130 mm, on
                // rows at y 24, 29 and 34.
                string[] shop = { v6._getini(COMMON, "SHOPNAME"), v6._getini(COMMON, "SHOPADDR1") + v6._getini(COMMON, "SHOPADDR2"), "TEL " + v6._getini(COMMON, "SHOPTEL") };
                for (int i = 0; i < shop.Length; i++) str(shop[i], f, 130, 24 + i * 5);
                string[] head = { "前回ご請求額", "ご入金額", "繰越額", "お買上額", "消費税", "ご請求金額" };
                // s4 (消費税) is printed as stored, while the other five amounts go through
                // setNumStringTxt.
                string[] val = { v6.setNumStringTxt(s.s0), v6.setNumStringTxt(s.s1), v6.setNumStringTxt(s.s2), v6.setNumStringTxt(s.s3), s.s4, v6.setNumStringTxt(s.s5) };
                for (int i = 0; i < 6; i++)
                {
                    // Six cells, each 30 mm wide, span x 15 to 195. Each has a 6 mm header row at
                    // y 58 and an 8 mm value row at y 64; values end 1 mm inside the right border.
                    // For example, i = 5 gives a box at x 165 with its value ending at x 194.
                    box(thin, 15 + i * 30, 58, 30, 6);
                    box(thin, 15 + i * 30, 64, 30, 8);
                    str(head[i], sm, 16 + i * 30, 59);
                    num(val[i], 15 + i * 30, 66, 29);
                }
                str("品名", sm, 15, 77);
                str("数量", sm, 128, 77);
                str("単価", sm, 153, 77);
                str("金額", sm, 188, 77);
                // The rule under the column headings ends at x 195, matching the right edge of the
                // summary cells.
                line(thin, 15, 82, 195, 82);
                float y = 83;
                // Only the first mDataSize entries are considered; entries with null data or a
                // zero amount are skipped, and at most 14 lines print. At 5 mm each, starting at y
                // 83, the last line lands at y 148, above the messages at y 156. A null mData
                // gives no lines.
                foreach (_008_Calc.K_KEIYAKUSDATATYPE l in (s.mData ?? new _008_Calc.K_KEIYAKUSDATATYPE[0]).Take(s.mDataSize).Where(x => x.data != null && x.kingaku() != 0).Take(14))
                {
                    str(l.itemName, f, 15, y);
                    // The "0.##" format drops trailing zeros: 3 prints "3" and 2.5 prints "2.5".
                    num(l.totalCount().ToString("0.##"), 115, y, 20);
                    num(v6.setNumStringTxt2(l.tanka), 140, y, 20);
                    num(v6.setNumStringTxt(l.kingaku()), 170, y, 25);
                    y += 5;
                }
                string[] msg = { s.message1, s.message2, s.message3 };
                // The three message lines land at y 156, 161 and 166, all above the cut line at y
                // 175.
                for (int i = 0; i < msg.Length; i++) str(msg[i], f, 15, 156 + i * 5);

                // 切り取り線
                line(dash, 0, 175, 210, 175);
                // The label sits 4 mm above the dashed cut line, near the middle of the 210 mm
                // width.
                str("きりとり", sm, 98, 171);

                // 払込取扱票（左）と払込金受領証（右）
                str("払込取扱票", big, 15, 182);
                str("払込金受領証", big, 145, 182);
                // The vertical dashed line at x 140 separates the slip (x 15–135) from the receipt
                // (x 145–200).
                line(dash, 140, 180, 140, 290);
                // Each row holds a caption and a value, drawn on both halves. The ご依頼人 value uses
                // "\n" to put the name on a second line.
                string[][] slip =
                {
                    new[] { "口座記号番号", kouza },
                    new[] { "加入者名", kanyusya },
                    new[] { "金額", "￥" + v6.setNumStringTxt(s.s5) },
                    new[] { "ご依頼人", (s.addr ?? "") + "\n" + name },
                };
                for (int i = 0; i < slip.Length; i++)
                {
                    // Rows are 16 mm high and start at y 194, 210, 226 and 242; the last one ends
                    // at y 258, where the 通信欄 box begins.
                    float top = 194 + i * 16;
                    box(thin, 15, top, 120, 16);
                    str(slip[i][0], sm, 16, top + 1);
                    str(slip[i][1], f, 42, top + 5);
                    box(thin, 145, top, 55, 16);
                    str(slip[i][0], sm, 146, top + 1);
                    // On the receipt side the value uses the small font and sits closer to the
                    // caption, to fit the 55 mm box.
                    str(slip[i][1], sm, 146, top + 6);
                }
                // The 24 mm 通信欄 box ends at y 282, inside the 290 mm end of the vertical dashed
                // line.
                box(thin, 15, 258, 120, 24);
                str("通信欄", sm, 16, 259);
                str("お客様番号 " + s.tksCode + "\n" + s.y + "年" + s.m + "月分 (" + s.date1 + "～" + s.date2 + ")", f, 18, 265);
            }
        }
    }
}

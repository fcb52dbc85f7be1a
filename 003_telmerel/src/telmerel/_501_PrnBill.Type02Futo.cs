/*
 * Prints one billing record as a bill on a single page. prnFuto stores the record in buf and sets
 * _dataPrint. prnFutoStart then reads the printer, paper, margin, colour and font settings from
 * fReg, attaches prnPageTypeFuto and runs pd.Print. That handler scales the layout to the page and
 * calls billPageOutLine_type01 for the ruled form and billPageOutLine_data for the shop-name
 * template; when data is printed it also calls billPageTitles_type01 and the totals and line-data
 * routines. billPageOutLine_type01 and billPageTitles_type01 work in a fixed grid BILL_YOKO wide
 * and 10500 tall and scale every coordinate by width/BILL_YOKO and height/10500. The pens, brushes
 * and font names set in prnFutoStart, and the YOKO, TATE and formatMaxLine values set in
 * prnFutoinitialize, are fields the page handlers read, so both methods must run before a page is
 * drawn. prnPageType02 is a second page handler that draws a receipt and a bill side by side for
 * each of pd.PrnMax records.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel {
    public partial class _501_PrnBill {
        //=================================================
        public void billPageOutLine_type01(
                int left, int top,                  //印刷描画開始左上位置
                int width, int height,              //印字領域のサイズ
                Graphics g,                         //印刷情報
                int strMag,                         //文字の拡大縮小率
                int honsuPrn, int tankaPrn,         //請求書の本数・単価印刷=1・非印刷=2
                bool backColorMode,                 //背景塗りつぶし有=true
                _008_Calc.K_SEIKYUDATATYPE s        //印刷データ
                ) {
            // These two ratios map layout units to device units; e.g. an area 827 units tall gives
            // tate = 827/10500 ≈ 0.0788, so layout y 2120 lands at top + 167.
            double yoko = (double)width / BILL_YOKO;
            double tate = (double)height / 10500;
            // backColorMode controls only the shaded fills; every line, frame and label below is
            // drawn in both modes.
            if (backColorMode) {
                g.FillRectangle(backGroundBrush,
                        left + (int)(6200 * yoko), top + (int)(600 * tate),
                        (int)(2300 * yoko), (int)(760 * tate)
                        );
            }
            // Outline sits 20 units inside the shaded period box, at (6220,620) with size
            // 2260×720; billPageTitles_type01 draws the period text at x 6400 inside it.
            g.DrawRectangle(
                    backGroundLinePen,
                    left + (int)(6220 * yoko), top + (int)(620 * tate),
                    (int)(2260 * yoko), (int)(720 * tate)
                    );
            //得意先名
            if (backColorMode) {
                // Customer name block spans x 300–5655 and y 1700–2540, two grid rows, where
                // billPageTitles_type01 right-aligns the name to end at x 5600.
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(1700 * tate),
                        (int)(5355 * yoko), (int)(840 * tate)
                        );
            }
            //金額表示以下
            if (backColorMode) {
                // Shades every other 420-unit row of the upper grid (2120, 2960, 3800); the 2120
                // row holds the weekdays printed 430 units below the day numbers at 1720.
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(2120 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(2960 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(3800 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
            }
            // Starts at x 5655 rather than 300 so the rule does not cut through the two-row
            // customer name block.
            g.DrawLine(backGroundLinePen,
                left + (int)(5655 * yoko), top + (int)(2120 * tate),
                left + (int)(17150 * yoko), top + (int)(2120 * tate));
            // Six rules 420 apart at 2540, 2960, 3380, 3800, 4220 and 4640; the last lies under
            // the bold separator drawn further down.
            for (int i = 0; i < 6; i++) {
                int ty = top + (int)((2540 + i * 420) * tate);
                g.DrawLine(backGroundLinePen,
                    left + (int)(300 * yoko), ty,
                    left + (int)(17150 * yoko), ty);
            }
            //金額表示以上
            //品名表示以下
            if (backColorMode) {
                // Same alternating shading for the lower grid; its 5100 row holds the weekdays of
                // the later dates (4680 + 430).
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(5100 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(5940 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
                g.FillRectangle(backGroundBrush,
                        left + (int)(300 * yoko), top + (int)(6780 * tate),
                        (int)(16850 * yoko), (int)(420 * tate)
                        );
            }
            // Ends at x 12540, the right edge of the last lower day column, so the quantity, price
            // and amount header from 4640 to 5520 stays one undivided cell.
            g.DrawLine(backGroundLinePen,
                    left + (int)(300 * yoko), top + (int)(5100 * tate),
                    left + (int)(12540 * yoko), top + (int)(5100 * tate));
            // Rules at 5520, 5940, 6360, 6780, 7200 and 7620; the last sits two units above the
            // bold 7622 line.
            for (int i = 0; i < 6; i++) {
                int a = top + (int)((5520 + i * 420) * tate);
                g.DrawLine(backGroundLinePen, left + (int)(300 * yoko), a, left + (int)(17150 * yoko), a);
            }
            //品名表示以上
            //金額表示下線
            if (backColorMode) {
                // Shades the header cell of the quantity, unit price and amount columns, x
                // 12540–17130 and y 4640–5460.
                g.FillRectangle(backGroundBrush,
                        left + (int)(12540 * yoko), top + (int)(4640 * tate),
                        (int)(4590 * yoko), (int)(820 * tate)
                        );
            }
            // Bold outer frame from (300,1700) to (17150,8600); the grid lines above all fall
            // inside it.
            g.DrawRectangle(backGroundLinePenBold,
                    left + (int)(300 * yoko), top + (int)(1700 * tate),
                    (int)(16850 * yoko), (int)(6900 * tate));
            //項目表示行
            g.DrawLine(backGroundLinePenBold, left + (int)(300 * yoko), top + (int)(4640 * tate), left + (int)(17150 * yoko), top + (int)(4640 * tate));
            //備考表示
            g.DrawLine(backGroundLinePen, left + (int)(300 * yoko), top + (int)(8040 * tate), left + (int)(11775 * yoko), top + (int)(8040 * tate));
            //入金分表示
            g.DrawLine(backGroundLinePenBold, left + (int)(300 * yoko), top + (int)(7622 * tate), left + (int)(17150 * yoko), top + (int)(7622 * tate));
            // With shading on, the total box (x 11775–13355, y 7620–8600) is filled in the text
            // colour so the 御請求額 label, drawn in white below, shows on it; without shading the box
            // is only outlined.
            if (backColorMode) {
                //全体額を白抜き
                g.FillRectangle(backGroundStringPen,
                        left + (int)(11775 * yoko), top + (int)(7620 * tate), (int)(1580 * yoko), (int)(980 * tate));
            } else {
                g.DrawRectangle(backGroundLinePen,
                        left + (int)(11775 * yoko), top + (int)(7620 * tate), (int)(1580 * yoko), (int)(980 * tate));
            }
            //縦線
            for (int i = 0; i < 16; i++) {
                // Upper grid: 16 lines from x 5655 to 17130 (5655 + 15×765) bound the 15 columns
                // where the first 15 dates print, each 130 units inside its column.
                int x = left + (int)((5655 + i * 765) * yoko);
                g.DrawLine(backGroundLinePen, x, top + (int)(1700 * tate), x, top + (int)(4640 * tate));
            }
            //日付部表示線
            for (int i = 0; i < 17; i++) {
                // Lower grid: 17 lines from x 1065 to 13305; together with the frame edge at 300
                // they bound 16 date columns, and the last line at 13305 is the left edge of the
                // unit price column.
                int x = left + (int)((1065 + i * 765) * yoko);
                g.DrawLine(backGroundLinePen, x, top + (int)(4640 * tate), x, top + (int)(7580 * tate));
            }
            // Settings outside 1 and 2, such as 0 from an empty value, fall back to 1, so the
            // column prints by default; tankaPrn below follows the same rule.
            if (honsuPrn < 1 || honsuPrn > 2) {
                honsuPrn = 1;
            }
            if (honsuPrn == 1) {
                // Rule at x 13305 between the quantity and unit price columns, drawn only when
                // quantities print.
                g.DrawLine(backGroundLinePen, left + (int)(13305 * yoko), top + (int)(4640 * tate), left + (int)(13305 * yoko), top + (int)(7580 * tate));
            }
            if (tankaPrn < 1 || tankaPrn > 2) {
                tankaPrn = 1;
            }
            if (tankaPrn == 1) {
                // Rule at x 14835 between unit price and amount, drawn only when prices print.
                g.DrawLine(backGroundLinePen, left + (int)(14835 * yoko), top + (int)(4640 * tate), left + (int)(14835 * yoko), top + (int)(7580 * tate));
            }
            // Dividers of the bottom summary row, y 7580–8600; the 2978 line starts at 7600
            // instead.
            g.DrawLine(backGroundLinePen, left + (int)(2978 * yoko), top + (int)(7600 * tate), left + (int)(2978 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen, left + (int)(5655 * yoko), top + (int)(7580 * tate), left + (int)(5655 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen, left + (int)(7950 * yoko), top + (int)(7580 * tate), left + (int)(7950 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen, left + (int)(10245 * yoko), top + (int)(7580 * tate), left + (int)(10245 * yoko), top + (int)(8600 * tate));
            //
            float mag = (float)strMag / 100.0f;
            // strMag is a percentage, so 85 gives mag 0.85 and the 11.5-point honorific prints at
            // about 9.8 points; every label font below is scaled the same way.
            using (Font f = new Font(gothicFont, 11.5f * (float)mag, FontStyle.Bold)) {
                g.DrawString("様", f, backGroundStringPen,
                        (float)(left + (int)(5600 * yoko)), (float)(top + (int)(980 * tate)));
                using (Font f2 = new Font(gothicFont, 10.0f * (float)mag, FontStyle.Bold)) {
                    // The white label can only be read on the filled total box drawn when shading
                    // is on; otherwise it uses the normal text brush.
                    if (backColorMode) {
                        g.DrawString("御請求額", f2, Brushes.White,
                            (float)(left + (int)(11730 * yoko)), (float)(top + (int)(7870 * tate)));
                    } else {
                        g.DrawString("御請求額", f2, backGroundStringPen,
                            (float)(left + (int)(11730 * yoko)), (float)(top + (int)(7870 * tate)));
                    }
                    using (Font f3 = new Font(gothicFont, 9.0f * (float)mag, FontStyle.Bold)) {
                        // 月分 follows the YY/MM text that billPageTitles_type01 draws at x 6400
                        // under the same ChkWeekly and ChkDouble condition.
                        if (ChkWeekly(s) && ChkDouble(s)) {
                            g.DrawString("月分", f3, backGroundStringPen,
                                (float)(left + (int)(7700 * yoko)), (float)(top + (int)(840 * tate)));
                        }
                        g.DrawString("商\u3000\u3000\u3000品\u3000\u3000\u3000名", f3, backGroundStringPen,
                                (float)(left + (int)(1400 * yoko)), (float)(top + (int)(1950 * tate)));
                        if (honsuPrn == 1) {
                            // An empty default unit name falls back to 本, which makes the header
                            // 本数.
                            string un = db.Unit.GetDefault();
                            if (un.Length == 0) {
                                un = "本";
                            }
                            g.DrawString(un + "数", f3, backGroundStringPen,
                                (float)(left + (int)(12500 * yoko)), (float)(top + (int)(4940 * tate)));
                        }
                        if (tankaPrn == 1) {
                            g.DrawString("単 価", f3, backGroundStringPen,
                                (float)(left + (int)(13605 * yoko)), (float)(top + (int)(4940 * tate)));
                        }
                        g.DrawString("金\u3000\u3000額", f3, backGroundStringPen,
                                (float)(left + (int)(15300 * yoko)), (float)(top + (int)(4940 * tate)));
                        g.DrawString("お 買 上 額", f3, backGroundStringPen,
                                (float)(left + (int)(8100 * yoko)), (float)(top + (int)(7700 * tate)));
                        g.DrawString("消費税額", f3, backGroundStringPen,
                                (float)(left + (int)(10300 * yoko)), (float)(top + (int)(7700 * tate)));
                    }
                }
            }
        }
        //--------------------------------------
        public void billPageOutLine_data(
                int left, int top,                //印刷描画開始左上位置
                int width, int height,            //印字領域のサイズ
                Graphics g,                       //印刷情報
                int strMag,                       //文字の拡大縮小率
                SHOPNAMETMPLATETYPE[] d, int dSize, //得意先名データ
                bool tmplateMode, int mMode,                 //保存テンプレート名
                int mmx, int mmy
                ) {
            // Passes the bill's whole logical size, not per-unit ratios, to pageOutLine_data_Sub
            // together with the constant 2 and the template arguments unchanged; that method does
            // the drawing.
            double yoko = BILL_YOKO;
            double tate = 10500;
            pageOutLine_data_Sub(left, top, width, height, g, strMag, d, dSize, yoko, tate, 2, tmplateMode, mMode, mmx,mmy);
        }
        //======================================================
        private void prnPageType02(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Display;
            int pw = e.PageBounds.Width;
            int ph = e.PageBounds.Height;
            // Half the gap between the page bounds and the printable clip area; it is the
            // printer's hard-margin offset, subtracted from every drawing position below.
            int xAdd = (int)(((double)pw - g.VisibleClipBounds.Width) / 2.0);
            int yAdd = (int)(((double)ph - g.VisibleClipBounds.Height) / 2.0);
            double magYoko = (double)pw / (double)YOKO;
            double magTate = (double)ph / (double)(TATE * formatMaxLine);
            // Margin settings are multiplied by 100 into layout units; subtracting them from xAdd
            // and yAdd moves the drawing right and down, because both are later subtracted from
            // positions.
            xAdd -= (int)(leftMargin * 100.0 * magYoko);
            yAdd -= (int)(topMargin * 100.0 * magTate);
            e.HasMorePages = false;
            SHOPNAMETMPLATETYPE[] tmplate = new SHOPNAMETMPLATETYPE[DATAMAX];
            int tmplateSize = 0;
            // The shop-name template is read again on every page from BILLPREFERENCE.TXT in the
            // data folder into a DATAMAX-sized array, with tmplateSize filled in by the read.
            preference_read(db.datapath() + "\\BILLPREFERENCE.TXT", ref tmplate, ref tmplateSize);
            _012_Point.POINTCONDITIONS pc = db.Point.getConditions();
            int strMag = 85;
            //
            for (int i = 0; i < pd.PrnMax; i++) {
                // Each record gets a band ph/formatMaxLine device units tall; record i starts i
                // bands down plus 7.8 units, corrected by yAdd.
                int currPos = (int)((7.8) + (double)((double)ph / (double)formatMaxLine) * i) - yAdd;
                int yoko1;
                // Each form is 90.2% of a band tall, which leaves a gap between stacked forms.
                int tate1 = (int)(magTate * TATE * 0.902);
                bool prnOk = true;
                // During data printing, records flagged whitePaper are skipped and their band
                // stays blank.
                if (_dataPrint && buf[i].whitePaper) {
                    prnOk = false;
                }
                if (prnOk) {
                    bool zandakaPrn = true;
                    // With data printing, the previous-balance flag comes from the customer
                    // record. Otherwise it comes from the ZENKAIZANDAKA setting, where values
                    // other than 1 and 2 count as 1 and only 1 prints the balance.
                    if (_dataPrint) {
                        zandakaPrn = db.Tks.GetZandakaPrn(buf[i].tksCode);
                    } else {
                        int zenkaiZandaka = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "ZENKAIZANDAKA"));
                        if (zenkaiZandaka < 1 || zenkaiZandaka > 2) {
                            zenkaiZandaka = 1;
                        }
                        if (zenkaiZandaka != 1) {
                            zandakaPrn = false;
                        }
                    }
                    // The receipt is placed at layout x 1400 with width 4300, and the bill at x
                    // 5800 with width 15900, both in the same band.
                    if (_outlinePrint) {
                        yoko1 = (int)(magYoko * 1400.0);
                        receiptPageOutLine_type01(
                            yoko1 - xAdd, currPos,
                            (int)(magYoko * 4300.0), tate1,
                            g, strMag, zandakaPrn,
                            v6.intValue(v6._getini(pReg, "RECEIPT")),
                            v6._getini(pReg, "RECEIPTSTRING"),
                            buf[i]);
                    }
                    // A SHOPNAME setting of 2 suppresses the shop-name template; any other value,
                    // including 0, draws it.
                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {
                        yoko1 = (int)(magYoko * 1400.0);
                        receiptPageOutLine_data(
                            yoko1 - xAdd, currPos,
                            (int)(magYoko * 4300.0), tate1, g, strMag,
                            tmplate, tmplateSize,
                            false,0,0,0);
                    }
                    if (_dataPrint) {
                        yoko1 = (int)(magYoko * 1400.0);
                        receiptPageTitles_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 4300.0), tate1, g, strMag, buf[i]);
                    }
                    if (_outlinePrint) {
                        yoko1 = (int)(magYoko * 5800.0);
                        billPageOutLine_type01(
                            yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1,
                            g, strMag,
                            v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN")),
                            v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN")),
                            buf[i]);
                    }
                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {
                        yoko1 = (int)(magYoko * 5800.0);
                        billPageOutLine_data(
                            yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag,
                            tmplate, tmplateSize,
                            false, 0, 0, 0);
                    }
                    // Titles, totals and line data use the same origin and size as the outline, so
                    // their layout coordinates line up with the ruled grid.
                    if (_dataPrint) {
                        yoko1 = (int)(magYoko * 5800.0);
                        billPageTitles_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag, buf[i],
                            v6.intValue(v6._getini(pReg, "COLOR")));

                        billPageTotalKingaku_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag, buf[i]);
                        billPageLineData_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag,
                            buf[i], v6.intValue(v6._getini(pReg, "COLOR")), pc);
                    }
                }
            }
        }
        //--------------------
        public void prnFutoinitialize() {
            // One record per page on a 23000 × 12000 layout; prnPageTypeFuto divides by YOKO and
            // by TATE × formatMaxLine, so this must run before printing.
            formatType = 98;
            formatMaxLine = 1;
            TATE = 12000;
            YOKO = 23000;
        }
        //--------------------
        public void prnFuto(
                _008_Calc.K_SEIKYUDATATYPE sd,
                bool dataPrint
                ) {
            calc.seikyuData_Copy(sd, ref buf[bufSize]);
            // Must be set before prnFutoStart, because the page handler reads it to choose between
            // drawing the data and drawing only the blank form.
            _dataPrint = dataPrint;
            prnFutoStart();
        }
        //--------------------
        private void prnFutoStart() {
            // The printer name setting passes through pb.prnGetEnabledPrinter before it is
            // applied.
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(fReg, "PRINTER"));
            string str = v6._getini(fReg, "PAPERSIZE");
            // Paper size is matched by exact name; if no installed size has that name, the
            // printer's default paper size is kept.
            foreach (var entry in pd.PrinterSettings.PaperSizes) {
                System.Drawing.Printing.PaperSize pageSize = (System.Drawing.Printing.PaperSize)entry;
                if (pageSize.PaperName.Equals(str)) {
                    pd.DefaultPageSettings.PaperSize = pageSize;      //サイズをセット
                    break;
                }
            }
            if (v6.intValue(v6._getini(fReg, "LANDSCAPE")) == 1) {
                pd.DefaultPageSettings.Landscape = false;
            } else {
                pd.DefaultPageSettings.Landscape = true;                //縦にする
            }
            // The handler is attached only for this job and detached in the finally block, so a
            // later call does not add a second copy that would draw each page twice.
            pd.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(prnPageTypeFuto);
            //
            topMargin = v6.intValue(v6._getini(fReg, "TOPMARGIN"));
            // Margins are kept as whole numbers and scaled by 100 in the page handler; the
            // document's own top and left margins are set to zero.
            leftMargin = v6.intValue(v6._getini(fReg, "LEFTMARGIN"));
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.PrinterSettings.Copies = 1;       //部数
            //
            backGroundLinePen?.Dispose();
            // Pens from an earlier call are disposed before new ones are made; the brushes come
            // from the shared static Brushes set and are not disposed.
            backGroundLinePenBold?.Dispose();
            backGroundLinePen = new Pen(Color.Black, 0.3f);
            backGroundLinePenBold = new Pen(Color.Black, 1.5f);
            backGroundStringPen = Brushes.Black;                       //背景白抜き指定時の文字色
            backGroundBrush = Brushes.Gainsboro;                       //背景塗りつぶし色
            // Colour is used only when COLOR is 1. COLORCODE 2–5 picks DodgerBlue, Green,
            // DarkGoldenrod or MediumVioletRed lines and text with a matching pale fill; any other
            // code keeps black lines and Gainsboro fill.
            if (v6.intValue(v6._getini(fReg, "COLOR")) == 1) {
                switch (v6.intValue(v6._getini(fReg, "COLORCODE"))) {
                case 2:
                    backGroundLinePen.Dispose();
                    backGroundLinePenBold.Dispose();
                    backGroundLinePen = new Pen(Color.DodgerBlue, 0.3f);
                    backGroundLinePenBold = new Pen(Color.DodgerBlue, 1.5f);
                    backGroundStringPen = Brushes.DodgerBlue;               //背景白抜き指定時の文字色
                    backGroundBrush = Brushes.LightCyan;                    //背景塗りつぶし色
                    break;
                case 3:
                    backGroundLinePen.Dispose();
                    backGroundLinePenBold.Dispose();
                    backGroundLinePen = new Pen(Color.Green, 0.3f);
                    backGroundLinePenBold = new Pen(Color.Green, 1.5f);
                    backGroundStringPen = Brushes.Green;                    //背景白抜き指定時の文字色
                    backGroundBrush = Brushes.PaleGreen;                    //背景塗りつぶし色
                    break;
                case 4:
                    backGroundLinePen.Dispose();
                    backGroundLinePenBold.Dispose();
                    backGroundLinePen = new Pen(Color.DarkGoldenrod, 0.3f);
                    backGroundLinePenBold = new Pen(Color.DarkGoldenrod, 1.5f);
                    backGroundStringPen = Brushes.DarkGoldenrod;            //背景白抜き指定時の文字色
                    backGroundBrush = Brushes.Moccasin;                     //背景塗りつぶし色
                    break;
                case 5:
                    backGroundLinePen.Dispose();
                    backGroundLinePenBold.Dispose();
                    backGroundLinePen = new Pen(Color.MediumVioletRed, 0.3f);
                    backGroundLinePenBold = new Pen(Color.MediumVioletRed, 1.5f);
                    backGroundStringPen = Brushes.MediumVioletRed;          //背景白抜き指定時の文字色
                    backGroundBrush = Brushes.LavenderBlush;                //背景塗りつぶし色
                    break;
                }
            }
            // Empty font settings fall back to the defaults held in _500_Prn.
            gothicFont = v6._getini(fReg, "GOTHIC");
            if (gothicFont.Length == 0) {
                gothicFont = _500_Prn.fontGothic;
            }
            mincyoFont = v6._getini(fReg, "MINCYO");
            if (mincyoFont.Length == 0) {
                mincyoFont = _500_Prn.fontMincyo;
            }

            // Limits pd to one record and clears its PB1, BUTTON1 and TOTALPAGELABEL references
            // before printing.
            pd.PrnMax = 1;
            pd.PrnKensu = 1;
            pd.PB1 = null;
            pd.BUTTON1 = null;
            pd.TOTALPAGELABEL = null;
            try {
                // If printing throws, the finally block still runs, so the handler is detached
                // either way.
                pd.Print();
            } finally {
                pd.PrintPage -= new System.Drawing.Printing.PrintPageEventHandler(prnPageTypeFuto);
            }
        }
        //--------------------
        private void prnPageTypeFuto(object sender, System.Drawing.Printing.PrintPageEventArgs e) {
            Graphics g = e.Graphics;
            g.PageUnit = GraphicsUnit.Display;
            int pw = e.PageBounds.Width;
            int ph = e.PageBounds.Height;
            int xAdd = (int)(((double)pw - g.VisibleClipBounds.Width) / 2.0);
            int yAdd = (int)(((double)ph - g.VisibleClipBounds.Height) / 2.0);
            // E.g. a page 1169 units wide with YOKO 23000 gives magYoko ≈ 0.0508, so the bill's
            // 15900-unit width becomes about 808 device units and its left edge at 4000 about 203.
            double magYoko = (double)pw / (double)YOKO;
            double magTate = (double)ph / (double)(TATE * formatMaxLine);
            xAdd -= (int)(leftMargin * 100.0 * magYoko);
            yAdd -= (int)(topMargin * 100.0 * magTate);
            e.HasMorePages = false;
            SHOPNAMETMPLATETYPE[] tmplate = new SHOPNAMETMPLATETYPE[DATAMAX];
            int tmplateSize = 0;
            preference_read(db.datapath() + "\\BILLPREFERENCE.TXT", ref tmplate, ref tmplateSize);
            _012_Point.POINTCONDITIONS pc = db.Point.getConditions();
            int strMag = 85;
            // strMag2 100 sizes only the customer name; the value 85 scales every other text.
            int strMag2 = 100;
            for (int i = 0; i < formatMaxLine; i++) {
                // Integer division of the page height; with formatMaxLine 1 the single record
                // starts at -yAdd.
                int currPos = (0) + ph / formatMaxLine * i - yAdd;
                int yoko1;
                // Unlike prnPageType02, the form uses the full band height.
                int tate1 = (int)(magTate * TATE);
                bool prnOk = true;
                if (_dataPrint && buf[i].whitePaper) {
                    prnOk = false;
                }
                if (prnOk) {
                    bool backloundPrn = false;
                    // BACKCOLOR 1 turns on the shaded fills of billPageOutLine_type01; any other
                    // value draws lines only.
                    if (v6.intValue(v6._getini(fReg, "BACKCOLOR")) == 1) {
                        backloundPrn = true;
                    }
                    yoko1 = (int)(magYoko * 4000.0);
                    billPageOutLine_type01(
                        yoko1 - xAdd, currPos,
                        (int)(magYoko * 15900.0), tate1,
                        g, strMag,
                        v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN")),
                        v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN")),
                        backloundPrn,
                        buf[i]);
                    // The SHOPNAME flag is read from fReg here: a value of 2 leaves out the
                    // template, and any other value draws it.
                    if (v6.intValue(db.Sys.GetValue(fReg, "SHOPNAME")) != 2) {
                        billPageOutLine_data(
                            yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag,
                            tmplate, tmplateSize,
                            false, 0, 0, 0);
                    }
                    if (_dataPrint) {
                        // A non-empty TITLE setting overwrites the record's title in buf before
                        // the titles are drawn.
                        string ss = db.Sys.GetValue(fReg, "TITLE");
                        if (ss.Length > 0) {
                            buf[i].title = ss;
                        }
                        yoko1 = (int)(magYoko * 4000.0);
                        billPageTitles_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1,
                            g, strMag,strMag2,
                            buf[i],
                            v6.intValue(v6._getini(fReg, "COLOR")));
                        billPageTotalKingaku_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag, buf[i]);
                        billPageLineData_type01(yoko1 - xAdd, currPos,
                            (int)(magYoko * 15900.0), tate1, g, strMag, 
                            buf[i], v6.intValue(v6._getini(fReg, "COLOR")), pc);
                    }
                }
            }
        }
        
        /// <summary>
        /// Overload for callers with a single size percentage: it passes strMag as both the general
        /// text scale and the customer-name scale.
        /// </summary>
        public void billPageTitles_type01(
            int left, int top,		//印刷描画開始左上位置
            int width, int height,    //印字領域のサイズ
            Graphics g,               //印刷情報
            int strMag,		//文字の拡大縮小率
            _008_Calc.K_SEIKYUDATATYPE s,			//印刷データ
            int colorMode                           //請求書2=カラーモード時、日付部を白黒にする
        ) {
            billPageTitles_type01(left, top, width, height, g,
                                        strMag, strMag, s, colorMode);
        }
        //---------------------------------------
        public void billPageTitles_type01(
            int left, int top,		//印刷描画開始左上位置
            int width, int height,    //印字領域のサイズ
            Graphics g,               //印刷情報
            int strMag,		//文字の拡大縮小率
            int strMag2,		//文字の拡大縮小率
            _008_Calc.K_SEIKYUDATATYPE s,			//印刷データ
            int colorMode                           //請求書2=カラーモード時、日付部を白黒にする
        ) {
            // Same layout-to-device ratios as billPageOutLine_type01, so positions here line up
            // with the ruled grid.
            double yoko = (double)width / BILL_YOKO;
            double tate = (double)height / 10500;
            float mag = (float)strMag / 100.0f;
            float mag2 = (float)strMag2 / 100.0f;
            float magDef = 13.0f;
            // TITLEMAGNIFICATION is a percentage of the 13-point base; e.g. 50 gives 6.5 points,
            // while 0 or a negative value keeps 13.
            float magTitle = v6.floatValue(v6._getini(pReg, "TITLEMAGNIFICATION"));
            if (magTitle > 0.0f) {
                magDef *= magTitle / 100.0f;
            }
            // Titles of 3 points or less are skipped; e.g. a setting of 20 gives 2.6 points and no
            // title.
            if (magDef > 3.0f) {
                //タイトル
                double tMargin = v6.doubleValue(v6._getini(pReg, "TITLETOPMARGIN"));
                // TITLETOPMARGIN is multiplied by 100 into layout units and added to the 440 base
                // line.
                tMargin *= 100;
                using (Font f = new Font(mincyoFont, magDef * mag, FontStyle.Bold)) {
                    g.DrawString(
                        s.title,                             //文字列
                        f,                                  //フォント
                        Brushes.Black,                      //塗りかた
                        (float)(left + (int)(300 * yoko)),      //左位置
                        (float)(top + (int)((tMargin + 440) * tate))      //上位置
                        );
                }
            }
            string message1 = s.message1;
            string message2 = s.message2;
            string message3 = s.message3;
            // Message colours are parsed from the record and fall back to black.
            Color message1Color = v6.rgbFromStr(s.messageColor1, Color.Black);
            Color message2Color = v6.rgbFromStr(s.messageColor2, Color.Black);
            Color message3Color = v6.rgbFromStr(s.messageColor3, Color.Black);
            // The message font defaults to the bill window's FONT setting.
            string now_font = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\WNDBILL", "FONT");
            // When any sub-title or bank field is present, the three message lines are replaced:
            // the sub-titles go on lines one and two, bank name and branch on line three, all in
            // black and in the Mincho font.
            if (s.titleSub1.Length > 0 || s.titleSub2.Length > 0 || s.bankName.Length > 0 || s.bankShitenName.Length > 0) {
                message1 = s.titleSub1;
                message2 = s.titleSub2;
                message3 = s.bankName;
                // Example: bank "A" with branch "B" gives "A B"; a branch alone gives "B" with no
                // leading space.
                if (s.bankShitenName.Length > 0) {
                    if (message3.Length > 0) {
                        message3 += " ";
                    }
                    message3 += s.bankShitenName;
                }
                message1Color = Color.Black;
                message2Color = Color.Black;
                message3Color = Color.Black;
                now_font = mincyoFont;
            }
            // All three lines share one font at 10 × mag points and are stacked at y 450, 820 and
            // 1200 from x 8700.
            using (Font f = new Font(now_font, 10 * mag)) {
                using (Brush a = new SolidBrush(message1Color)) {
                    g.DrawString(message1,                              //文字列
                        f,                                  //フォント
                        a,                                  //塗りかた
                        (float)(left + (int)(8700 * yoko)),      //左位置
                        (float)(top + (int)(450 * tate))      //上位置
                        );
                }
                using (Brush a = new SolidBrush(message2Color)) {
                    g.DrawString(message2,                              //文字列
                        f,                                  //フォント
                        a,                                  //塗りかた
                        (float)(left + (int)(8700 * yoko)),      //左位置
                        (float)(top + (int)(820 * tate))      //上位置
                        );
                }
                using (Brush a = new SolidBrush(message3Color)) {
                    g.DrawString(message3,                              //文字列
                        f,                                  //フォント
                        a,                                  //塗りかた
                        (float)(left + (int)(8700 * yoko)),      //左位置
                        (float)(top + (int)(1200 * tate))      //上位置
                        );
                }
            }
            if (ChkWeekly(s) && ChkDouble(s)) {
                // Example: y 2019 and m 7 give "2019".Substring(2,2) + "/07" = "19/07"; the
                // outline adds 月分 after it.
                string d3 = s.y.ToString("0000").Substring(2, 2) + "/" + s.m.ToString("00");
                using (Font f = new Font(mincyoFont, 12 * mag, FontStyle.Bold)) {
                    g.DrawString(d3,            //文字列
                        f,                      //フォント
                        Brushes.Black, //塗りかた
                        (float)(left + (int)(6400 * yoko)),      //左位置
                        (float)(top + (int)(760 * tate))      //上位置
                        );
                }
            } else {
                using (Font f = new Font(mincyoFont, 9 * mag, FontStyle.Bold)) {
                    // Dates are taken as yyyy/MM/dd, so Substring(5, 5) keeps MM/dd; e.g.
                    // 2019/10/05 prints as 10/05～.
                    if (v6.isDate(s.date1)) {
                        g.DrawString(s.date1.Substring(5, 5) + "～",            //文字列
                            f,                      //フォント
                            Brushes.Black, //塗りかた
                            (float)(left + (int)(6400 * yoko)),      //左位置
                            (float)(top + (int)(700 * tate))      //上位置
                            );
                    }
                    if (v6.isDate(s.date2)) {
                        string kjgd = "";
                        // When the start date is missing, the end date carries the ～ itself, so
                        // the range still reads as open at the start.
                        if (!v6.isDate(s.date1)) {
                            kjgd += "～";
                        }
                        kjgd += s.date2.Substring(5, 5);
                        g.DrawString(kjgd,            //文字列
                            f,                      //フォント
                            Brushes.Black, //塗りかた
                            (float)(left + (int)(7100 * yoko)),      //左位置
                            (float)(top + (int)(950 * tate))      //上位置
                            );
                    }
                }
            }
            //コースコード・コース名
            if (s.hCourseCode.Length > 0 || s.hCourseName.Length > 0) {
                // The course line starts at x 6300, on the same y as the customer address.
                using (Font f = new Font(mincyoFont, 8.5f * mag, FontStyle.Regular)) {
                    g.DrawString(s.hCourseCode + ":" + s.hCourseName,              //文字列
                        f,                                  //フォント
                        Brushes.Black,                      //塗りかた
                        (float)(left + (int)(6300 * yoko)),      //左位置
                        (float)(top + (int)(1370 * tate))      //上位置
                        );
                }
            }
            //得意先名
            float ff;
            // Tries sizes from 13.5 down to 3.5 points in half-point steps and draws with the
            // first size narrower than RECEIPT_YOKO layout units, right-aligned to end at x 5600;
            // if no size fits, the name is not drawn.
            for (ff = 13.5f; ff > 3.0f; ff -= 0.5f) {
                using (Font f = new Font(mincyoFont, ff * mag2, FontStyle.Bold)) {
                    using (StringFormat a = new StringFormat()) {
                        // DATAMAX is passed as the layout width limit for the measurement.
                        SizeF d2 = g.MeasureString(s.tksName, f, DATAMAX, a);
                        if (d2.Width < RECEIPT_YOKO * yoko) {
                            g.DrawString(s.tksName,              //文字列
                                f,                                  //フォント
                                Brushes.Black,                      //塗りかた
                                (float)(left + (int)((5600) * yoko - d2.Width)),      //左位置
                                (float)(top + (int)(900 * tate))      //上位置
                                );
                            break;
                        }
                    }
                }
            }
            //得意先住所
            if (s.addr.Length > 0) {
                using (Font f = new Font(mincyoFont, 8.5f * mag)) {
                    using (StringFormat a = new StringFormat()) {
                        // Measured so the address, in parentheses, can be right-aligned to end at
                        // x 6400.
                        SizeF d2 = g.MeasureString("(" + s.addr + ")", f, DATAMAX, a);
                        g.DrawString("(" + s.addr + ")", //文字列
                            f,                      //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(6400 * yoko - d2.Width)),      //左位置
                            (float)(top + (int)(1370 * tate))      //上位置
                            );
                    }
                }
            }
            //消費税の税率毎金額の出力(一時的処理措置)
            if (s.date2.CompareTo("2019/10/01") >= 0 && db.Tax.InvoiceMode()) {
                using (Font f = new Font(mincyoFont, 8.5f * mag)) {
                    List<MINVOICE> d4 = new List<MINVOICE>();
                    // Rows are built only for rates with non-zero tax: a non-zero s4a adds the
                    // note line and the first-rate row, and a non-zero s4b adds the second-rate
                    // row.
                    if (v6.decimalValue(v6.getNumStr(s.s4a)) != (decimal)0) {
                        d4.Add(new MINVOICE() { str1 = "※は軽減税率対象です。", str2 = "", str3 = "", str4 = "", });
                    }
                    if (v6.decimalValue(v6.getNumStr(s.s4a)) != (decimal)0) {
                        d4.Add(new MINVOICE() { str1 = db.Tax.Tax1("") + "%対象", str2 = v6.setNumStringTxt2(s.s3a) + "円", str3 = "消費税", str4 = v6.setNumStringTxt2(s.s4a) + "円", });
                    }
                    if (v6.decimalValue(v6.getNumStr(s.s4b)) != (decimal)0) {
                        d4.Add(new MINVOICE() { str1 = db.Tax.Tax2("2019/10/01") + "%対象", str2 = v6.setNumStringTxt2(s.s3b) + "円", str3 = "消費税", str4 = v6.setNumStringTxt2(s.s4b) + "円", });
                    }
                    // Rows start at layout y 8734 plus 16 device units. kjg2 is added after
                    // scaling, so each further row moves 12 device units down whatever tate is;
                    // with both taxes non-zero the three rows sit at offsets 16, 28 and 40.
                    double kjg2 = 16;
                    float kjgf = 8734.0f;
                    if (v6.intValue(v6._getini(pReg, "POINT")) == 1) {
                        kjg2 = 16;
                    }
                    foreach (MINVOICE j in d4) {
                        g.DrawString(j.str1,              //文字列
                            f,                                  //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(300 * yoko)),      //左位置
                            (float)(top + (int)(kjgf * tate + kjg2))      //上位置
                        );
                        // The amount strings go through prnRightStr with widths 10 and 8 before
                        // being drawn at x 2000 and 4800.
                        g.DrawString(v6.prnRightStr(j.str2, 10),              //文字列
                            f,                                  //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(2000 * yoko)),      //左位置
                            (float)(top + (int)(kjgf * tate + kjg2))      //上位置
                         );
                        g.DrawString(j.str3,              //文字列
                            f,                                  //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(3800 * yoko)),      //左位置
                            (float)(top + (int)(kjgf * tate + kjg2))      //上位置
                        );
                        g.DrawString(v6.prnRightStr(j.str4, 8),              //文字列
                            f,                                  //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(4800 * yoko)),      //左位置
                            (float)(top + (int)(kjgf * tate + kjg2))      //上位置
                        );
                        kjg2 += 12;
                    }
                }
                // In invoice mode the customer number prints only when the POINT setting is not 1;
                // outside invoice mode it always prints at y 8720.
                if (v6.intValue(v6._getini(pReg, "POINT")) != 1) {
                    using (Font f = new Font(mincyoFont, 10 * mag)) {
                        using (StringFormat a = new StringFormat()) {
                            g.DrawString("(No." + s.tksCode + ")",              //文字列
                                f,                                  //フォント
                                Brushes.Black,                      //塗りかた
                                (float)(left + (int)(300 * yoko)),      //左位置
                                (float)(top + (int)((8720) * tate))      //上位置
                            );
                        }
                    }
                }
            } else {
                using (Font f = new Font(mincyoFont, 10 * mag)) {
                    using (StringFormat a = new StringFormat()) {
                        g.DrawString("(No." + s.tksCode + ")",              //文字列
                            f,                                  //フォント
                            Brushes.Black,                      //塗りかた
                            (float)(left + (int)(300 * yoko)),      //左位置
                            (float)(top + (int)((8720) * tate))      //上位置
                        );
                    }
                }
            }
            //日付
            using (Font f = new Font(mincyoFont, 10 * mag)) {
                // Stops after 31 entries or at the first date that sorts after date2 as a string;
                // entries that fail v6.isDate are skipped without ending the loop.
                for (int i = 0; i < 31 && s.date[i].CompareTo(s.date2) <= 0; i++) {
                    if (v6.isDate(s.date[i])) {
                        //日付
                        int ii = v6.intValue(s.date[i].Substring(8, 2));
                        string d3 = v6.prnRightStr(ii.ToString(), 2);
                        // In C# 0430 is the decimal literal 430. Entries 15 and later go to the
                        // lower grid: entry 15 at x 430 and entry 30 at 430 + 15×765 = 11905, each
                        // 130 units inside its column. Entries 0–14 use the upper grid from x 5785
                        // at y 1720.
                        int px = 0430 + (i - 15) * 765;
                        int py = 4680;
                        if (i < 15) {
                            px = 5785 + i * 765;
                            py = 1720;
                        }
                        //曜日
                        string d4 = v6.getWeekDayStr(s.date[i], "");
                        //
                        using (Brush pp = new SolidBrush(Color.Black)) {
                            using (Brush pp2 = new SolidBrush(Color.Blue)) {
                                using (Brush pp3 = new SolidBrush(Color.Red)) {
                                    Brush br = pp;          //通常は黒
                                    // colorMode 2 keeps every date black. Otherwise holidays and
                                    // weekday number 0 are red and weekday number 6 is blue, and
                                    // the holiday check is tested first.
                                    if (colorMode != 2) {
                                        if (calc.chkHoliday(s.date[i])) {
                                            br = pp3;
                                        } else {
                                            switch (v6.getWeekDayNumber(s.date[i])) {
                                            case 0: br = pp3; break;
                                            case 6: br = pp2; break;
                                            }
                                        }
                                    }
                                    g.DrawString(d3,            //文字列
                                        f,                      //フォント
                                        br,     //塗りかた
                                        (float)(left + (int)(px * yoko)),      //左位置
                                        (float)(top + (int)(py * tate))      //上位置
                                    );
                                    // The weekday is drawn 430 units below the day number, in the
                                    // shaded row of the grid.
                                    g.DrawString(d4,            //文字列
                                        f,                      //フォント
                                        br, //塗りかた
                                        (float)(left + (int)(px * yoko)),      //左位置
                                        (float)(top + (int)((py + 430) * tate))      //上位置
                                    );
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}

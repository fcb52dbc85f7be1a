/*
 * Renders a three-part payment, receipt and bill form onto a GDI+ printer page. prnPageType05 is
 * the print-page handler: for each form slot stacked down the page, it works out a slot rectangle
 * and calls the outline and data routines for the payment, receipt and bill panels from left to
 * right. The bill panel is filled by prnPageType05_Title_Bill (messages, period, customer, codes
 * and a day calendar) and by prnPageType05_Kingaku_Bill (balance and amount fields), and
 * paymentPageTitles_type01 fills a payment slip in the same style. Every routine scales fixed
 * layout coordinates by factors w and h, taken from the panel size, and multiplies font sizes by
 * strMag/100. Amount fields print asterisks when the record is flagged continued, and outlines are
 * drawn before data so the text overlays them.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using telmerel.Properties;
using _900VB6LIKEMODULES;

namespace telmerel {
    public partial class _501_PrnBill {
        /// <summary>
        /// Draws the payment-slip fields of one billing record s into the rectangle at left, top.
        /// Layout units span PAYMENT_YOKO across and 10500 down, so a coordinate of 5600 lands at
        /// left + 5600 * w.
        /// </summary>
        public void paymentPageTitles_type01(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, _012_Point.POINTCONDITIONS pConditions) {
            double w = width / PAYMENT_YOKO;
            double h = height / 10500.0;
            // strMag is a percentage: 100 keeps the nominal point sizes, and 120 would turn 10pt
            // text into 12pt.
            float p = (float)strMag / 100;
            using (Font f = new Font(mincyoFont, 10 * p))
            using (StringFormat sf = new StringFormat())
            using (SolidBrush sb = new SolidBrush(Color.Black)) {
                //コースＮＯ、回数
                g.DrawString(s.hCourseCode + ":" + s.hCourseName, f, Brushes.Black, left + (int)(1550 * w), top + (int)(1040 * h));
                g.DrawString(s.hCourseCount, f, Brushes.Black, left + (int)(1550 * w), top + (int)(1420 * h));

                string buf2 = "(No." + s.tksCode + ")";
                // Subtracting the measured width from 5600 right-aligns the customer number at
                // that edge, whatever its length.
                SizeF size2 = g.MeasureString(buf2, f, DATAMAX, sf);
                g.DrawString(buf2, f, Brushes.Black, left + (int)(5600 * w) - size2.Width, top + (int)(1420 * h));

                //得意先名
                for (float i = 14; i > 3; i -= 0.5F) {
                    using (Font ff = new Font(mincyoFont, i * p, FontStyle.Bold))
                    {
                        SizeF size2a = g.MeasureString(s.tksName, ff, DATAMAX, sf);
                        if (size2a.Width < 3650 * w) {
                            g.DrawString(s.tksName, ff, Brushes.Black, left + (int)(5200 * w - size2a.Width), top + (int)(2180 * h));
                            break;
                        }
                    }
                }

                g.DrawString(s.tel, f, Brushes.Black, left + (int)(2280 * w), top + (int)(2740 * h));

                //集金方法
                string j = db.PaymentClass.GetName(s.paymentClassCode);
                g.DrawString(j, f, Brushes.Black, left + (int)(2280 * w), top + (int)(3100 * h));

                // When both ChkWeekly and ChkDouble hold, the slip shows a two-digit year and the
                // month, e.g. y = 2024, m = 3 prints "24" and "03". Otherwise a date range goes in
                // the same band.
                if (ChkWeekly(s) && ChkDouble(s)) {
                    //年　月 
                    string buf3 = s.y.ToString("0000").Substring(2, 2);
                    g.DrawString(buf3, f, Brushes.Black, left + (int)(3480 * w), top + (int)(3100 * h));

                    string buf4 = s.m.ToString("00");
                    g.DrawString(buf4, f, Brushes.Black, left + (int)(4480 * w), top + (int)(3100 * h));
                }
                else {
                    //期間
                    string n = "";
                    if (v6.isDate(s.date1))
                        n += s.date1.Substring(5, 5) + "～";
                    if (v6.isDate(s.date2)) {
                        if (n.Length == 0)
                            n += "～";
                        n += s.date2.Substring(5, 5);
                    }
                    using (Font f2 = new Font(mincyoFont, 8.5F * p)) {
                        if (n.Length > 0)
                            g.DrawString(n, f2, Brushes.Black, left + (int)(3400 * w), top + (int)(3150 * h));
                    }
                }
                // Loops over the form's maxLine rows but fills only the first mDataSize. Rows are
                // 430 units apart, so row 2's name sits at 3550 + 860 = 4410 and its figures at
                // 6070 + 860 = 6930.
                for (int a = 0; a < maxLine; a++) {
                    if (a < s.mDataSize) {
                        //明細品名
                        int ty = 3550 + a * 430;
                        string muname = s.mData[a].itemName;
                        // Names longer than 20 by lenB are narrowed with vbStrNarrow and then cut
                        // to 20 by prnLeftStr, keeping them inside the name column.
                        if (v6.lenB(muname) > 20) {
                            muname = v6.prnLeftStr(v6.vbStrNarrow(muname), 20);
                        }
                        g.DrawString(muname, f, Brushes.Black, left + (int)(1540 * w), top + (int)(ty * h));

                        //明細数量
                        ty = 6070 + a * 430;
                        // When Tpw is enabled and db.Item.TsukiGime is true for the item, the row
                        // shows a parenthesised default quantity and a unit price instead of a
                        // counted quantity and an amount.
                        if (db.Tpw.Enabled() && db.Item.TsukiGime(s.mData[a].itemCode)) {
                            string fee_kakuYosan = "";
                            string fee_kakuKata = "";
                            _020_db_Item.DATA ii = db.Item.Get(s.mData[a].itemCode);
                            if (ii != null) {
                                var defaultvalue = v6.decimalValue(ii.defaultvalue);
                                var fee_kata = db.Item.GetTanka(s.mData[a].itemCode, s.tksCode);
                                // With automatic bill making on, a customer whose autotsukigime is
                                // 0 and who has an autotsukigimeitem value supplies its own
                                // quantity and price, overriding the item defaults.
                                if (db.Tpw.AutoSeikyuMake()) {
                                    var tdr = db.Tks.Get(s.tksCode); ;
                                    if (tdr != null) {
                                        if (v6.intValue(tdr.autotsukigime) == 0 && tdr.autotsukigimeitem.Length > 0) {
                                            defaultvalue = v6.decimalValue(tdr.autotsukigimekite);
                                            fee_kata = v6.decimalValue(tdr.autotsukigimekata);
                                        }
                                    }
                                }
                                // A zero quantity or price leaves its string empty, so that column
                                // prints nothing even though MeasureString and DrawString still
                                // run.
                                if (defaultvalue != decimal.Zero) {
                                    fee_kakuYosan = "(" + defaultvalue.ToString() + ")";
                                }
                                if (fee_kata != decimal.Zero) {
                                    fee_kakuKata = v6.setNumStringTxt2(fee_kata);
                                }
                            }
                            SizeF sz1 = g.MeasureString(fee_kakuYosan, f, DATAMAX, sf);
                            g.DrawString(fee_kakuYosan, f, Brushes.Black, left + (int)(2460 * w) - sz1.Width, top + (int)(ty * h));
                            // hasMoreColumn replaces the price with asterisks, while the
                            // parenthesised quantity still prints.
                            if (s.hasMoreColumn)
                                fee_kakuKata = "**,***";
                            sz1 = g.MeasureString(fee_kakuKata, f, DATAMAX, sf);
                            g.DrawString(fee_kakuKata, f, Brushes.Black, left + (int)(3800 * w) - sz1.Width, top + (int)(ty * h));
                        }
                        else {
                            // For ordinary items, quantity is right-aligned at 2280 and amount at
                            // 3800. A zero value skips its column.
                            decimal sl = s.mData[a].totalCount();
                            if (sl != decimal.Zero) {
                                string cntStr = sl.ToString();
                                if (s.hasMoreColumn)
                                    cntStr = "--";
                                // The point-item check runs after the hasMoreColumn mask, so a
                                // point item shows "(P)" even when the row would otherwise show
                                // "--".
                                if (db.Point.checkPointItem(s.mData[a].itemCode, pConditions))
                                    cntStr = "(P)";
                                var s2 = g.MeasureString(cntStr, f, DATAMAX, sf);
                                g.DrawString(cntStr, f, Brushes.Black, left + (int)(2280 * w) - s2.Width, top + (int)(ty * h));
                            }

                            //明細金額
                            decimal sp = s.mData[a].kingaku();
                            if (sp != decimal.Zero) {
                                string kinStr = v6.setNumStringTxt(sp.ToString());
                                if (s.hasMoreColumn)
                                    kinStr = "**,***";
                                var s2 = g.MeasureString(kinStr, f, DATAMAX, sf);

                                g.DrawString(kinStr, f, Brushes.Black, left + (int)(3800 * w) - s2.Width, top + (int)(ty * h));
                            }
                        }
                    }
                }

                //ゼロ文字
                var zr = md.zandakaZeroMode();

                //前回残高
                if (s.continued) {
                    // A continued record masks the previous balance. Otherwise a nonzero s2 prints
                    // formatted, and a zero one prints "0" only when zr.S2 is false.
                    string s1t = "***,***";
                    var sz1t = g.MeasureString(s1t, f, DATAMAX, sf);
                    g.DrawString(s1t, f, Brushes.Black, left + (int)(5600 * w) - sz1t.Width, top + (int)(6070 * h));
                }
                else if (s.s2 != decimal.Zero) {
                    string s1t = v6.setNumStringTxt(s.s2.ToString());
                    var sz1t = g.MeasureString(s1t, f, DATAMAX, sf);
                    g.DrawString(s1t, f, Brushes.Black, left + (int)(5600 * w) - sz1t.Width, top + (int)(6070 * h));
                }
                else if (zr.S2 == false) {
                    string s1t = "0";
                    var sz1t = g.MeasureString(s1t, f, DATAMAX, sf);
                    g.DrawString(s1t, f, Brushes.Black, left + (int)(5600 * w) - sz1t.Width, top + (int)(6070 * h));
                }

                //税
                if (s.continued) {
                    string ss3 = "***,***";
                    var szz = g.MeasureString(ss3, f, DATAMAX, sf);
                    g.DrawString(ss3, f, Brushes.Black, left + (int)(5600 * w) - szz.Width, top + (int)(6910 * h));
                }
                else {
                    // s3 prints only when nonzero; unlike the previous balance, it has no
                    // zero-mode fallback.
                    if (s.s3 != decimal.Zero) {
                        string ss3 = v6.setNumStringTxt(s.s3.ToString());
                        var szz = g.MeasureString(ss3, f, DATAMAX, sf);
                        g.DrawString(ss3, f, Brushes.Black, left + (int)(5600 * w) - szz.Width, top + (int)(6910 * h));
                    }
                }

                //請求合計
                if (s.continued) {
                    string s4__ = "*,***";
                    var sz1_ = g.MeasureString(s4__, f, DATAMAX, sf);
                    g.DrawString(s4__, f, Brushes.Black, left + (int)(5600 * w) - sz1_.Width, top + (int)(7750 * h));
                }
                else if (s.s4.Length > 0) {
                    var sz4 = g.MeasureString(s.s4, f, DATAMAX, sf);
                    int left1 = 5600;
                    // A value containing "(" is aligned 200 units further right, at 5800 instead
                    // of 5600.
                    if (s.s4.Contains("(")) {
                        left1 = 5800;
                    }
                    g.DrawString(s.s4, f, Brushes.Black, left + (int)(left1 * w) - sz4.Width, top + (int)(7750 * h));
                }

                //本体金額
                using (Font f18 = new Font(mincyoFont, 18 * p, FontStyle.Bold)) {
                    // s5 prints in 18pt bold with its right edge at 5700. Continued masks it, and
                    // zero prints nothing.
                    if (s.continued) {
                        string s5 = "***,***";
                        var sz5 = g.MeasureString(s5, f18, DATAMAX, sf);
                        g.DrawString(s5, f18, Brushes.Black, left + (int)(5700 * w) - sz5.Width, top + (int)(8400 * h));
                    }
                    else {
                        if (s.s5 != decimal.Zero) {
                            string s5 = v6.setNumStringTxt(s.s5.ToString());
                            var sz5 = g.MeasureString(s5, f18, DATAMAX, sf);
                            g.DrawString(s5, f18, Brushes.Black, left + (int)(5700 * w) - sz5.Width, top + (int)(8400 * h));
                        }
                    }
                }

                /* メッセージ4/5 */
                int lines2_kaisu = 2;
                // With barcode payment on, a 13-digit code is built from "2", the customer's index
                // padded to five digits, s5 padded to six digits, and the digit from jan.ChkDigit.
                // For example, index 42 and s5 = 3500 give "200042003500" followed by the check
                // digit.
                if (md.barcodePaymentEnabled()) {
                    var jtks = db.Tks.GetIndex(s.tksCode);
                    string jan13 = "2" + v6.intValue(jtks).ToString("00000");
                    jan13 += s.s5.ToString("000000");
                    jan13 += jan.ChkDigit(jan13);

                    // An index above 99999, or an amount of a million or more, lengthens the
                    // string past 13, and then the barcode is not drawn.
                    if (jan13.Length == 13) {
                        int xPos = left + (int)(1600 * w);
                        int xYos = top + (int)(9450 * h);
                        jan.Prn(jan13, xPos, xYos, (int)(4500 * w), (int)(550 * h), g);
                    }
                    // The barcode sits in the band where message5 would go, so with barcodes on
                    // only message4 prints. Otherwise message4 and message5 print 410 units apart,
                    // at 9050 and 9460.
                    lines2_kaisu = 1;
                }
                string[] mess = { s.message4, s.message5 };
                for (int line = 0; line < lines2_kaisu; line++)
                    g.DrawString(mess[line], f, Brushes.Black, left + (int)(2400 * w), top + (int)((9050 + line * 410) * h));
            }
        }

        /// <summary>
        /// Print-page handler that lays out pd.PrnMax form slots on a single page, each slot
        /// holding the payment, receipt and bill panels for one buf entry.
        /// </summary>
        void prnPageType05(object sender, PrintPageEventArgs e) {
            var g = e.Graphics;
            // For printers the Display unit is 1/100 inch, the same unit PageBounds uses, so page
            // and clip sizes can be subtracted directly.
            g.PageUnit = GraphicsUnit.Display;
            int x1 = e.PageBounds.Width;
            int y1 = e.PageBounds.Height;
            // x0 and y0 are half the gap between the page and its printable area, i.e. the hard
            // margin on each side. Subtracting them measures layout coordinates from the physical
            // page edge.
            int x0 = (int)((x1 - g.VisibleClipBounds.Width) / 2);
            int y0 = (int)((y1 - g.VisibleClipBounds.Height) / 2);
            // w maps YOKO layout units onto the page width, and h maps TATE units onto one slot's
            // height. With formatMaxLine 2, for example, each slot gets half the page.
            double w = (double)x1 / (double)YOKO;
            double h = (double)y1 / (double)(TATE * formatMaxLine);
            // leftMargin and topMargin are multiplied by 100 into layout units before scaling.
            // Lowering x0 and y0 shifts every panel right and down by that amount.
            x0 -= (int)(leftMargin * 100 * w);
            y0 -= (int)(topMargin * 100 * h);
            // All slots are drawn on this one page; the handler never asks for another.
            e.HasMorePages = false;
            const int shopnameMaxLine = DATAMAX;
            SHOPNAMETMPLATETYPE[] shopList = new SHOPNAMETMPLATETYPE[shopnameMaxLine];
            int shopLineMax = 0;
            // Shop greeting lines are read from BILLPREFERENCE.TXT in the data folder into
            // shopList and shopLineMax, then passed to both outline routines below.
            preference_read(db.datapath() + "\\BILLPREFERENCE.TXT", ref shopList, ref shopLineMax);  //請求書ご挨拶文
            var param = db.Point.getConditions();

            int strMag = 100;

            // Slot i starts at y1 / formatMaxLine * i with integer division. For a page 1100 high
            // with 2 slots, the second slot starts at 550 minus y0.
            for (int i = 0; i < pd.PrnMax; i++) {
                int top = y1 / formatMaxLine * i - y0;
                int height = (int)(h * TATE);

                bool onepagePrn = true;
                // With data printing on, a record flagged whitePaper leaves its whole slot empty,
                // outlines included.
                if (_dataPrint && buf[i].whitePaper)
                    onepagePrn = false;

                if (onepagePrn) {
                    if (_dataPrint) {
                        // The three panels sit side by side in layout units: payment from 0 with
                        // width 8000, receipt from 8100 with width 6400, and bill from 14500 with
                        // width 16200. Payment and receipt are raised 250 units, the bill 150.
                        prnPageType05_Data_Payment(0 - x0, top - (int)(h * 250), (int)(w * 8000), height, g, strMag, buf[i], param);
                    }

                    // A SHOPNAME setting of 2 suppresses the receipt outline, so only the data
                    // lands on that panel; the same test guards the bill outline below.
                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {
                        receiptPageOutLine_data((int)(w * 8100) - x0, top - (int)(h * 250), (int)(w * 6400),
                            height, g, strMag, shopList, shopLineMax, false, 0, 0, 0);
                    }

                    if (_dataPrint) {
                        prnPageType05_Data_Receipt((int)(w * 8100) - x0, top - (int)(h * 250), (int)(w * 6400),
                            height, g, strMag, buf[i]);
                    }

                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {
                        //請求書
                        billPageOutLine_data((int)(w * 14500) - x0, top - (int)(h * 150), (int)(w * 16200),
                            height, g, strMag, shopList, shopLineMax, false, 0, 0, 0);
                    }

                    // Bill data is drawn after its outline in three passes (title, amounts,
                    // details), with the COLOR setting passed to the title and detail passes.
                    if (_dataPrint) {
                        prnPageType05_Title_Bill((int)(w * 14500) - x0, top - (int)(h * 150), (int)(w * 16200),
                            height, g, strMag, buf[i], v6.intValue(v6._getini(pReg, "COLOR")));
                        prnPageType05_Kingaku_Bill((int)(w * 14500) - x0, top - (int)(h * 150), (int)(w * 16200),
                            height, g, strMag, buf[i]);
                        prnPageType05_Data_Bill((int)(w * 14500) - x0, top - (int)(h * 150), (int)(w * 16200),
                            height, g, strMag, buf[i], v6.intValue(v6._getini(pReg, "COLOR")), param);
                    }
                }
            }
        }

        /* 窓無し用印刷処理 */
        public void prnPageType05_OutLine(int left, int top, int width, int height, Graphics g) {
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            //罫線
            try {
                // Draws the form image stretched to the rectangle with bicubic interpolation. Any
                // exception is swallowed, leaving the area blank instead of stopping the print.
                using (Bitmap img = new Bitmap(Resources.zalvenorA4half)) {
                    g.DrawImage(img, left, top, width, height);
                    img.Dispose();
                }
            }
            catch (Exception) {
            }
        }

        /* 窓無し用印刷処理 請求書 */
        public void prnPageType05_OutLine_Bill(int left, int top, int width, int height, Graphics g) {
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            //罫線
            try {
                // Same as the routine above, using the bill image; a failure likewise leaves the
                // area blank.
                using (Bitmap img = new Bitmap(Resources.zalvenorA4Bill)) {
                    g.DrawImage(img, left, top, width, height);
                    img.Dispose();
                }
            }
            catch (Exception) {
            }
        }

        /// <summary>
        /// Draws the bill panel's text and calendar on a layout 15120 units wide and 10500 high,
        /// with sizes scaled by strMag.
        /// </summary>
        public void prnPageType05_Title_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode) {
            double w = width / 15120.0;
            double h = height / 10500.0;
            float p = (float)strMag / 100;
            float s6 = 9.5F;
            float s5 = 10F;
            float s4 = 14F;
            float s3 = 9F;
            float s2 = 8F;
            float s1 = 8F;
            FontStyle style6 = FontStyle.Regular;
            FontStyle style5 = FontStyle.Bold;
            FontStyle style4 = FontStyle.Bold;
            FontStyle style3 = FontStyle.Regular;
            FontStyle style2 = FontStyle.Regular;
            FontStyle style1 = FontStyle.Regular;

            // The large-font option raises most sizes; for example, the customer name starts at
            // 16pt instead of 14pt and the calendar at 10pt instead of 8pt.
            if (md.zalvenoropt_font_large_Enabled()) {
                s6 = 10F + 0.0F;
                s5 = 12;
                s4 = 16F;
                s3 = 9.5F;
                s2 = 10F;
                s1 = 11F;
                style6 = FontStyle.Regular;
                style5 = FontStyle.Bold;
                style4 = FontStyle.Bold;
                style3 = FontStyle.Regular;
                style2 = FontStyle.Regular;
                style1 = FontStyle.Regular;
            }

            // By default, line two is message1 and line three is message2 plus message3. Each line
            // takes its colour from rgbFromStr, falling back to black, in the typeface read from
            // the FONT setting.
            string buf2 = s.message1;
            string buf3 = s.message2;
            if (s.message3.Length > 0) {
                buf3 += " " + s.message3;
            }
            Color buf21 = v6.rgbFromStr(s.messageColor1, Color.Black);
            Color buf31 = v6.rgbFromStr(s.messageColor2, Color.Black);

            string fnt = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\WNDBILL", "FONT");
            // If any subtitle or bank field is set, these replace the messages. Line two becomes
            // titleSub1, and line three becomes titleSub2 plus bank and branch, joined by spaces,
            // all black in the mincho font. For example, titleSub2 "A", bank "B" and branch "C"
            // give "A B C".
            if (s.titleSub1.Length > 0 || s.titleSub2.Length > 0 || s.bankName.Length > 0 || s.bankShitenName.Length > 0) {
                buf2 = s.titleSub1;
                buf3 = s.titleSub2;
                string buf4 = s.bankName;
                if (s.bankShitenName.Length > 0) {
                    if (buf4.Length > 0)
                        buf4 += " ";
                    buf4 += s.bankShitenName;
                }
                if (buf4.Length > 0) {
                    buf3 = buf3 + " " + buf4;
                }
                buf21 = Color.Black;
                buf31 = Color.Black;
                fnt = mincyoFont;
            }

            using (Font f6 = new Font(fnt, s6 * p, style6)) {
                using (Brush b2 = new SolidBrush(buf21))
                    g.DrawString(buf2, f6, b2, left + (int)(2900 * w), top + (int)(9150 * h));
                bool pointFlag = true;
                // For a customer in point mode, unless the POINT setting is 2, line three is left
                // out and POINT is written as 1 while drawing.
                if (db.Tks.GetPointMode(s.tksCode) && v6.intValue(v6._getini(pReg, "POINT")) != 2) {
                    v6._putini(pReg, "POINT", "1");
                    pointFlag = false;
                }

                if (pointFlag) {
                    using (Brush b3 = new SolidBrush(buf31))
                        g.DrawString(buf3, f6, b3, left + (int)(2900 * w), top + (int)(9480 * h));
                }
            }

            using (Font f5 = new Font(mincyoFont, s5 * p, style5)) {
                // The large-font layout moves the year and month 100 units left.
                if (md.zalvenoropt_font_large_Enabled() == false) {
                    g.DrawString(s.y.ToString("0000"), f5, Brushes.Black, left + (int)(4400 * w), top + (int)(2350 * h));
                    g.DrawString(v6.prnRightStr(s.m.ToString(), 2), f5, Brushes.Black, left + (int)(5600 * w), top + (int)(2350 * h));
                }
                else {
                    g.DrawString(s.y.ToString("0000"), f5, Brushes.Black, left + (int)(4300 * w), top + (int)(2350 * h));
                    g.DrawString(v6.prnRightStr(s.m.ToString(), 2), f5, Brushes.Black, left + (int)(5500 * w), top + (int)(2350 * h));
                }
            }

            // The period is built from the month and day at positions 5 and 8 of date1 and date2;
            // for example, "2024/03/05" gives "3 月 5 日". A date too short makes Substring throw,
            // and the catch then drops the period line.
            try {
                //請求データ期間
                string BuffGetu = "( " + v6.intValue(s.date1.Substring(5, 2)) + " 月 " + v6.intValue(s.date1.Substring(8, 2)) + " 日 ～ " + v6.intValue(s.date2.Substring(5, 2)) + " 月 " + v6.intValue(s.date2.Substring(8, 2)) + " 日 )";
                // The large-font form drops the spaces so the wider glyphs take up a similar
                // width.
                if (md.zalvenoropt_font_large_Enabled()) {
                    BuffGetu = "(" + v6.intValue(s.date1.Substring(5, 2)) + "月" + v6.intValue(s.date1.Substring(8, 2)) + "日～" + v6.intValue(s.date2.Substring(5, 2)) + "月" + v6.intValue(s.date2.Substring(8, 2)) + "日)";
                }
                if (md.zalvenoropt_font_large_Enabled() == false) {
                    using (Font f1 = new Font(mincyoFont, s1 * p, style1)) {
                        g.DrawString(v6.prnRightStr(BuffGetu, 20), f1, Brushes.Black, left + (int)(6200 * w), top + (int)(900 * h));
                    }
                }
                else {
                    using (Font f1 = new Font(mincyoFont, s1 * p, style1)) {
                        g.DrawString(v6.prnRightStr(BuffGetu, 20), f1, Brushes.Black, left + (int)(5800 * w), top + (int)(900 * h));
                    }
                }
            }
            catch (Exception) {
            }

            // Uses the same shrink-to-fit as the payment slip, starting at s4 and fitting within
            // RECEIPT_YOKO units, right-aligned at 5000.
            for (float c = s4; c > 3; c -= 0.5F) {
                using (Font f4 = new Font(mincyoFont, c * p, style4)) {
                    using (StringFormat sf = new StringFormat()) {
                        SizeF size1 = g.MeasureString(s.tksName, f4, DATAMAX, sf);
                        if (size1.Width < RECEIPT_YOKO * w) {
                            g.DrawString(s.tksName, f4, Brushes.Black, left + (int)(5000 * w - size1.Width), top + (int)(800 * h));
                            break;
                        }
                    }
                }
            }

            {
                using (Font f1 = new Font(mincyoFont, 9 * p)) {
                    using (Font f3 = new Font(mincyoFont, 8 * p)) {
                        g.DrawString("ｺｰｽNo:", f3, Brushes.Black, left + (int)(6800 * w), top + (int)(1800 * h));
                    }
                }

                // Customer code, course code and course count stack 400 units apart at x 7800,
                // with the payment method name in brackets below, at 2600.
                using (Font f3 = new Font(mincyoFont, s3 * p, style3)) {
                    using (StringFormat sf = new StringFormat()) {
                        g.DrawString(s.tksCode.ToString(), f3, Brushes.Black, left + (int)(7800 * w), top + (int)(1350 * h));

                        using (Font f2 = new Font(mincyoFont, 8 * p)) {
                            g.DrawString("ｺｰｽNo:", f2, Brushes.Black, left + (int)(6800 * w), top + (int)(1800 * h));
                        }
                        g.DrawString(s.hCourseCode.ToString(), f3, Brushes.Black, left + (int)(7800 * w), top + (int)(1750 * h));

                        g.DrawString(s.hCourseCount.ToString(), f3, Brushes.Black, left + (int)(7800 * w), top + (int)(2150 * h));
                    }
                    //支払方法
                    var sss = db.PaymentClass.GetName(s.paymentClassCode);
                    g.DrawString("[" + sss + "]", f3, Brushes.Black, left + (int)(7800 * w), top + (int)(2600 * h));
                }

                //日づけの印刷
                using (Font f2 = new Font(mincyoFont, s2 * p, style2)) {
                    int i;
                    // Walks s.date while each entry is no later than date2 by string comparison,
                    // up to 31 entries. Entries that are not dates are skipped but still use up
                    // their position.
                    for (i = 0; s.date[i].CompareTo(s.date2) <= 0 && i < 31; i++) {
                        if (!v6.isDate(s.date[i])) continue;

                        int j = v6.intValue(s.date[i].Substring(8, 2));
                        string dayStr = v6.prnRightStr(j.ToString(), 2);
                        // The first 15 entries run along the row at 3080 starting from x 5650, and
                        // later ones along the row at 5900 from x 960, each 530 apart. For
                        // example, i = 3 lands at 7240 on the upper row and i = 20 at 3610 on the
                        // lower.
                        int ii = 960 + (i - 15) * 530;
                        int top1 = 5900;
                        if (i < 15) {
                            ii = 5650 + i * 530;
                            top1 = 3080;
                        }
                        string bufWeek = v6.getWeekDayStr(s.date[i], "");
                        using (Brush BlkBrush = new SolidBrush(Color.Black))
                        using (Brush BluBrush = new SolidBrush(Color.Blue))
                        using (Brush RedBrush = new SolidBrush(Color.Red)) {
                            Brush myBrush = BlkBrush;
                            // Colour mode 2 prints every day black. Otherwise holidays are red,
                            // Saturdays blue and Sundays red, and the holiday check takes
                            // precedence over the weekday.
                            if (colorMode != 2) {
                                if (calc.chkHoliday(s.date[i]))
                                    myBrush = RedBrush;
                                else
                                    switch (v6.getWeekDayNumber(s.date[i])) {
                                        case 6:    //土
                                            myBrush = BluBrush;
                                            break;
                                        case 0:    //日
                                            myBrush = RedBrush;
                                            break;
                                    }
                            }
                            g.DrawString(dayStr, f2, myBrush, left + (int)(ii * w), top + (int)(top1 * h));

                            // The weekday is printed 290 units below the day number, or 310 with
                            // large fonts.
                            int ofs = 0;
                            if (md.zalvenoropt_font_large_Enabled())
                                ofs = 20;
                            g.DrawString(bufWeek, f2, myBrush, left + (int)(ii * w), top + (int)((top1 + ofs + 290) * h));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the bill's money fields along row 8700 (previous balance, the s4 value and s5) and
        /// repeats s5 in a large font near the top.
        /// </summary>
        public void prnPageType05_Kingaku_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s) {
            double w = width / 15120.0;
            double h = height / 10500.0;
            float p = (float)strMag / 100;
            float s3 = 9;
            float s2 = 10.5F;
            float s1 = 16F;
            FontStyle style3 = FontStyle.Regular;
            FontStyle style2 = FontStyle.Bold;
            FontStyle style1 = FontStyle.Bold;
            if (md.zalvenoropt_font_large_Enabled()) {
                s3 = 11;
                s2 = 12.5F;
                s1 = 17;
                style3 = FontStyle.Regular;
                style2 = FontStyle.Bold;
                style1 = FontStyle.Bold;
            }
            // With zandakaZeroMode S2 false, a zero previous balance prints as a backslash
            // followed by 0 rather than being left blank.
            var zr = md.zandakaZeroMode();

            using (Font f3 = new Font(mincyoFont, s3 * p, style3)) {
                using (Font f2 = new Font(mincyoFont, s2 * p, style2)) {
                    using (Font f1 = new Font(mincyoFont, s1 * p, style1)) {
                        using (StringFormat sf = new StringFormat()) {
                            //前回残高
                            if (s.continued) {
                                // Each field is right-aligned by subtracting its measured width
                                // from a fixed edge. Continued records show asterisks instead of
                                // figures.
                                string buf1 = "*,***,***";
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(5000 * w - size1.Width), top + (int)(8700 * h));
                            }
                            else if (s.s2 != decimal.Zero) {
                                string buf1 = "\\" + v6.setNumStringTxt(s.s2.ToString());
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(5000 * w - size1.Width), top + (int)(8700 * h));
                            }
                            else if (zr.S2 == false) {
                                string buf1 = "\\0";
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(5000 * w - size1.Width), top + (int)(8700 * h));
                            }

                            //税額
                            if (s.continued) {
                                string buf1 = "*,***";
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(11700 * w - size1.Width), top + (int)(8700 * h));
                            }
                            else if (s.s4.Length > 0) {
                                // s4 is passed through getNumStr and given a backslash prefix. If
                                // s4 contains "(", the result is wrapped in parentheses and its
                                // right edge moves from 9000 to 9100.
                                string buf1 = "\\" + v6.getNumStr(s.s4);

                                int left1 = 9000;
                                if (s.s4.Contains("(")) {
                                    left1 = 9100;
                                    buf1 = "(" + buf1 + ")";
                                }

                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left + (int)(left1 * w - size1.Width), top + (int)(8700 * h));
                            }
                            //請求合計
                            if (s.continued) {
                                string buf1 = "*,***,***";
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(13400 * w - size1.Width), top + (int)(8700 * h));
                            }
                            else if (s.s5 != decimal.Zero) {
                                string buf1 = "\\" + v6.setNumStringTxt(s.s5.ToString());
                                var size1 = g.MeasureString(buf1, f2, DATAMAX, sf);
                                g.DrawString(buf1, f2, Brushes.Black, left +
                                    (int)(13400 * w - size1.Width), top + (int)(8700 * h));
                            }

                            // The total is repeated in the large f1 font with its right edge at
                            // 3500. A zero s5 leaves both total fields empty.
                            if (s.continued) {
                                string buf1 = "*,***,***";
                                var size1 = g.MeasureString(buf1, f1, DATAMAX, sf);
                                g.DrawString(buf1, f1, Brushes.Black, left +
                                    (int)(3500 * w - size1.Width), top + (int)(2150 * h));
                            }
                            else if (s.s5 != decimal.Zero) {
                                string buf1 = v6.setNumStringTxt(s.s5.ToString());
                                var size1 = g.MeasureString(buf1, f1, DATAMAX, sf);
                                g.DrawString(buf1, f1, Brushes.Black, left +
                                    (int)(3500 * w - size1.Width), top + (int)(2150 * h));
                            }
                        }
                    }
                }
            }
        }
    }
}

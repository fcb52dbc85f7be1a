/*
 * Draws the type-07 receipt and bill parts of a billing form onto a GDI+ Graphics: a pre-printed
 * look for the receipt (boxes, headings, fixed wording), then the receipt's data, and separately
 * the bill's data with detail lines, totals, an optional barcode and messages. Every method maps a
 * fixed logical grid onto the given rectangle: horizontal units are scaled by width over
 * RECEIPT_YOKO or PAYMENT_YOKO, vertical units by height over 10500, and font sizes by strMag as a
 * percentage. The outline method fills its whole rectangle with the background brush, so it has to
 * be drawn before the receipt data or it covers that text. Amounts are right-aligned by
 * subtracting their measured width from a fixed logical right edge, and a record flagged continued
 * prints star placeholders instead of figures.
 */
using System;
using System.Drawing;
using static telmerel._020_db;
using static _900VB6LIKEMODULES._900_VB6Modules;

namespace telmerel {
    public partial class _501_PrnBill {
        #region "請求書タイプ07用"

        //領収書の背景印刷
        public void prnPageType07_OutLine_Receipt(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, bool zenkai, int receiptStrMode, string receiptString) {
            // Logical-to-device scale factors: when width equals RECEIPT_YOKO and height is 10500,
            // wari and hari are both 1 and every coordinate below is used as written; half that
            // size gives 0.5 and everything shrinks proportionally.
            double wari = ((double)width) / RECEIPT_YOKO;
            double hari = ((double)height) / 10500;

            //背景
            g.FillRectangle(backGroundBrush, left, top, width, height);

            //コース・届け先番号枠
            g.FillRectangle(Brushes.White, left + (int)(210 * wari), top + (int)(1000 * hari), (int)(4900 * wari), (int)(840 * hari));
            // The box is filled white first and then outlined, so its border stays visible on top
            // of the background fill drawn just above.
            g.DrawRectangle(backGroundLinePen, left + (int)(210 * wari), top + (int)(1000 * hari), (int)(4900 * wari), (int)(840 * hari));
            // Splits the course box into two rows; the data method prints the course at 1040 and
            // the delivery number at 1420, which is this divider's height.
            g.DrawLine(backGroundLinePen, left + (int)(210 * wari), top + (int)(1420 * hari), left + (int)(5100 * wari), top + (int)(1420 * hari));

            //届け先名下線
            g.DrawLine(backGroundLinePen, left + (int)(210 * wari), top + (int)(2700 * hari), left + (int)(5110 * wari), top + (int)(2700 * hari));

            //年月枠
            g.FillRectangle(Brushes.White, left + (int)(210 * wari), top + (int)(4000 * hari), (int)(1900 * wari), (int)(800 * hari));
            // The year/month box uses the bold pen, like the amount box below, while the course
            // box uses the normal pen.
            g.DrawRectangle(backGroundLinePenBold, left + (int)(210 * wari), top + (int)(4000 * hari), (int)(1900 * wari), (int)(800 * hari));

            //領収金額枠
            g.FillRectangle(Brushes.White, left + (int)(210 * wari), top + (int)(5000 * hari), (int)(4800 * wari), (int)(1150 * hari));
            // The amount box is 1150 units tall so the large 20-point figure drawn by the data
            // method at 5200 fits inside it.
            g.DrawRectangle(backGroundLinePenBold, left + (int)(210 * wari), top + (int)(5000 * hari), (int)(4800 * wari), (int)(1150 * hari));
            // Paints a solid label block over the left part of the amount box with the same brush
            // used for background text, so the two labels below can be drawn in white on it.
            g.FillRectangle(backGroundStringPen, left + (int)(200 * wari), top + (int)(5000 * hari), (int)(1100 * wari), (int)(1150 * hari));

            // strMag is a percentage: 100 gives mag 1.0 and 150 gives 1.5, making the 17-point
            // title 25.5 points.
            float mag = ((float)strMag) / 100;

            // titleFont stays open for the whole block because the yen sign inside the label block
            // below is drawn with it as well.
            using (Font titleFont = new Font(gothicFont, 17 * mag, FontStyle.Bold)) {
                //見出し
                g.DrawString("領 収 証", titleFont, backGroundStringPen, left + (int)(1300 * wari), top + (int)(400 * hari));

                using (Font labelFont = new Font(gothicFont, 13 * mag, FontStyle.Bold)) {
                    // Drawn in white so the labels read against the filled block painted just
                    // above.
                    g.DrawString("領収", labelFont, Brushes.White, left + (int)(150 * wari), top + (int)(5090 * hari));
                    g.DrawString("金額", labelFont, Brushes.White, left + (int)(150 * wari), top + (int)(5590 * hari));
                    g.DrawString("\\", titleFont, backGroundStringPen, left + (int)(1210 * wari), top + (int)(RECEIPT_YOKO * hari));
                }

                //敬称
                using (Font honorFont = new Font(gothicFont, 11.5f * mag, FontStyle.Bold)) {
                    // The honorific sits at logical x 4600, which is the right edge the data
                    // method aligns the delivery name against, so the name ends just before it.
                    g.DrawString("様", honorFont, backGroundStringPen, left + (int)(4600 * wari), top + (int)(2300 * hari));
                }

                //区分見出し
                using (Font kubunFont = new Font(gothicFont, 10 * mag, FontStyle.Bold)) {
                    // Only the heading is drawn here; the data method prints the payment class
                    // name next to it at the same height.
                    g.DrawString("区分", kubunFont, backGroundStringPen, left + (int)(150 * wari), top + (int)(3100 * hari));
                }

                //金額見出し
                using (Font smallFont = new Font(gothicFont, 8 * mag, FontStyle.Bold)) {
                    // The previous-balance heading depends only on the zenkai argument; whether a
                    // balance figure is printed is decided separately in the data method.
                    if (zenkai) {
                        g.DrawString("前回残高", smallFont, backGroundStringPen, left + (int)(2100 * wari), top + (int)(3600 * hari));
                    }

                    // These two headings are always drawn and line up with the purchase and tax
                    // amounts printed at 4000 and 4450 by the data method.
                    g.DrawString("お買上額", smallFont, backGroundStringPen, left + (int)(2100 * wari), top + (int)(4050 * hari));
                    g.DrawString("消費税額", smallFont, backGroundStringPen, left + (int)(2100 * wari), top + (int)(4500 * hari));
                }

                //領収文言
                if (receiptStrMode != 2) {
                    // An empty receiptString falls back to the default wording; the replacement
                    // only changes the local parameter.
                    if (receiptString.Length == 0) {
                        receiptString = "上記金額、正に領収いたしました。";
                    }

                    // This wording uses the Mincho font, unlike the Gothic headings above.
                    using (Font receiptFont = new Font(mincyoFont, 8.5f * mag, FontStyle.Bold)) {
                        g.DrawString("年　　月　　日", receiptFont, backGroundStringPen, left + (int)(2600 * wari), top + (int)(6300 * hari));
                        // The wording is passed through v6.prnRightStr with 32 before printing at
                        // the left edge of the receipt.
                        g.DrawString(v6.prnRightStr(receiptString, 32), receiptFont, backGroundStringPen, left + (int)(50 * wari), top + (int)(6720 * hari));
                    }
                }
            }
        }

        //領収書のデータ部印刷
        //最後でdisposeしてます。
        public void prnPageType07_Data_Receipt(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s) {
            //4000で印刷された時に、これくらいの印刷になるように計算してる。
            double wari = ((double)width) / RECEIPT_YOKO;
            // Uses the same scaling as the outline method, so data positions here line up with the
            // boxes it drew when both get the same rectangle.
            double hari = ((double)height) / 10500;
            float mag = ((float)strMag) / 100;

            // These three objects are created without using blocks and are disposed together at
            // the end of the method.
            System.Drawing.Font font = new System.Drawing.Font(mincyoFont, 10f * mag);
            System.Drawing.StringFormat strFormat = new System.Drawing.StringFormat();
            System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(Color.Black);

            //コース[固定]
            g.DrawString(s.hCourseCode + ":" + s.hCourseName, font, Brushes.Black, (int)left + (int)(400 * wari), (int)top + (int)(1040 * hari));

            //届け先番号
            g.DrawString(s.hCourseCount, font, Brushes.Black, (int)left + (int)(400 * wari), (int)top + (int)(1420 * hari));

            //届け先№
            string strtks = "(No." + s.tksCode + ")";
            // Measured so the "(No.x)" text can be right-aligned: it ends at logical x 5000
            // whatever its length.
            SizeF sfNo = g.MeasureString(strtks, font, DATAMAX, strFormat);
            g.DrawString(strtks, font, Brushes.Black, (int)left + (int)(5000 * wari) - sfNo.Width, (int)top + (int)(1420 * hari));

            //届け先名
            for (Single ss = 14; ss > 3; ss -= 0.5f) {
                //文字大きさ調整
                using (Font bigFont = new Font(mincyoFont, ss * mag, FontStyle.Bold)) {
                    // The loop tries sizes from 14 points down in 0.5 steps to 3.5 (22 sizes) and
                    // stops at the first one narrower than 4200 logical units; if even 3.5 points
                    // is too wide, no name is printed.
                    SizeF sfBig = g.MeasureString(s.tksName, bigFont, 1000, strFormat);
                    if (sfBig.Width < (4200 * wari)) {
                        // Right-aligned so the name ends at logical 4600, next to the honorific
                        // from the outline method.
                        g.DrawString(s.tksName, bigFont, Brushes.Black, (int)left + (int)((4600 * wari) - sfBig.Width), (int)top + (int)(2180 * hari));
                        break;
                    }
                }
            }

            //区分
            string sPayment = db.PaymentClass.GetName(s.paymentClassCode);
            // The payment class code is turned into its display name before printing in the area
            // headed by the outline.
            g.DrawString(sPayment, font, Brushes.Black, (int)left + (int)(980 * wari), (int)top + (int)(3100 * hari));

            //年月
            if (ChkWeekly(s) && ChkDouble(s)) {
                //週間配送週間
                using (var wfont = new Font(gothicFont, 10 * mag, FontStyle.Bold)) {
                    g.DrawString("月分", wfont, backGroundStringPen, (int)left + (int)(1300 * wari), (int)top + (int)(4250 * hari));
                    // Year and month become a short "yy/MM" label: the year is padded to four
                    // digits and its last two kept, so y 5 gives "05" and m 3 gives "03".
                    string year = s.y.ToString("0000").Substring(2, 2) + "/" + s.m.ToString("00");
                    using (var yfont = new Font(mincyoFont, 11 * mag, FontStyle.Bold)) {
                        g.DrawString(year, yfont, Brushes.Black, (int)left + (int)(200 * wari), (int)top + (int)(4200 * hari));
                    }
                }
            } else {
                //期間の印刷
                using (var wfont = new Font(mincyoFont, 10 * mag, FontStyle.Bold)) {
                    // date1 and date2 are printed on two separate lines; isDate guards each one,
                    // and Substring(5, 5) needs at least ten characters.
                    if (v6.isDate(s.date1)) {
                        string str1 = s.date1.Substring(5, 5) + "～";
                        g.DrawString(str1, wfont, Brushes.Black, (int)left + (int)(200 * wari), (int)top + (int)(4050 * hari));
                    }

                    if (v6.isDate(s.date2)) {
                        string str2 = "";
                        // When only the end date is valid, a leading tilde is added so the line
                        // still reads as a range ending on that date.
                        if (!v6.isDate(s.date1)) {
                            str2 += "～";
                        }

                        str2 += s.date2.Substring(5, 5);
                        g.DrawString(str2, wfont, Brushes.Black, (int)left + (int)(700 * wari), (int)top + (int)(4350 * hari));
                    }
                }
            }

            //繰越等＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
            _010_Module.ZANDAKAZEROMODE zero = md.zandakaZeroMode();
            //前回残高
            if (db.Tks.GetZandakaPrn(s.tksCode)) {
                //--------------------------
                //　前回残高
                //--------------------------
                if (s.continued) {
                    //一行目継続
                    string str = "***,***";
                    // In continued mode the amount slots get star placeholders of the same shape
                    // in place of figures.
                    SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                    g.DrawString(str, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(3550 * hari));
                } else if (s.s2 != 0) {
                    string strS2 = s.s2.ToString();
                    // The raw number is formatted with v6.setNumStringTxt before measuring, so the
                    // right alignment uses the width of the formatted text.
                    strS2 = v6.setNumStringTxt(strS2);
                    SizeF sf = g.MeasureString(strS2, font, DATAMAX, strFormat);
                    g.DrawString(strS2, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(3550 * hari));
                } else {
                    //0表示
                    if (zero.S2 == false) {
                        string strS2 = "0";
                        SizeF sf = g.MeasureString(strS2, font, DATAMAX, strFormat);
                        g.DrawString(strS2, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(3550 * hari));
                    }
                }
            }


            //お買上等＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
            //お買上
            if (s.continued) {
                //2行目継続
                string str = "***,***";
                SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                g.DrawString(str, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(4000 * hari));
            } else if (s.s3 != 0) {
                string strS3 = s.s3.ToString();
                strS3 = v6.setNumStringTxt(strS3);
                SizeF sf = g.MeasureString(strS3, font, DATAMAX, strFormat);
                g.DrawString(strS3, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(4000 * hari));
            }

            //内消費税
            if (s.continued) {
                //2行目継続
                string str = "*,***";
                SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                g.DrawString(str, font, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(4450 * hari));
            } else if (s.s4.Length > 0) {
                string strS4 = s.s4;
                SizeF sf = g.MeasureString(strS4, font, DATAMAX, strFormat);
                int point = 5000;
                // A tax string containing "(" has its right edge moved from 5000 to 5200, letting
                // the bracketed part extend 200 units past the other amounts.
                if (strS4.Contains("(")) {
                    point = 5200;
                }

                g.DrawString(strS4, font, Brushes.Black, (int)left + (int)((point * wari) - sf.Width), (int)top + (int)(4450 * hari));
            }

            //領収書
            using (Font fonti = new Font(mincyoFont, 20 * mag, FontStyle.Bold)) {
                //２行目継続
                if (s.continued) {
                    string str = "***,***";
                    SizeF sf = g.MeasureString(str, fonti, DATAMAX, strFormat);
                    g.DrawString(str, fonti, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(5200 * hari));
                } else if (s.s5 != 0) {
                    string strS5 = s.s5.ToString();
                    strS5 = v6.setNumStringTxt(strS5);
                    SizeF sf = g.MeasureString(strS5, fonti, DATAMAX, strFormat);
                    g.DrawString(strS5, fonti, Brushes.Black, (int)left + (int)((5000 * wari) - sf.Width), (int)top + (int)(5200 * hari));
                }
            }

            sb.Dispose();
            strFormat.Dispose();
            font.Dispose();
        }


        //請求書のデータ部印刷
        //最後でdisposeしてます。
        public void prnPageType07_Data_Payment(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, _012_Point.POINTCONDITIONS pConditions) {
            //4000で印刷された時に、これくらいの印刷になるように計算してる。
            double wari = ((double)width) / PAYMENT_YOKO;
            // The bill side uses PAYMENT_YOKO for its horizontal scale, so its coordinates are not
            // interchangeable with the receipt's.
            double hari = ((double)height) / 10500;
            float mag = ((float)strMag) / 100;

            System.Drawing.Font font = new System.Drawing.Font(mincyoFont, 10 * mag);
            System.Drawing.StringFormat strFormat = new System.Drawing.StringFormat();
            System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(Color.Black);

            //コース[固定]
            g.DrawString(s.hCourseCode + ":" + s.hCourseName, font, Brushes.Black, (int)left + (int)(1550 * wari), (int)top + (int)(1040 * hari));

            //届け先番号
            g.DrawString(s.hCourseCount, font, Brushes.Black, (int)left + (int)(1550 * wari), (int)top + (int)(1420 * hari));


            //届け先№
            string strtks = "(No." + s.tksCode + ")";
            SizeF sfNo = g.MeasureString(strtks, font, DATAMAX, strFormat);
            g.DrawString(strtks, font, Brushes.Black, (int)left + (int)(5600 * wari) - sfNo.Width, (int)top + (int)(1420 * hari));

            //届け先名
            for (Single ss = 14; ss > 3; ss -= 0.5f) {
                //文字大きさ調整
                using (Font bigFont = new Font(mincyoFont, ss * mag, FontStyle.Bold)) {
                    // Same shrink-to-fit search as the receipt name, but with a 3650-unit width
                    // limit and a right edge of 5200.
                    SizeF sfBig = g.MeasureString(s.tksName, bigFont, 1000, strFormat);
                    if (sfBig.Width < (3650 * wari)) {
                        g.DrawString(s.tksName, bigFont, Brushes.Black, (int)left + (int)((5200 * wari) - sfBig.Width), (int)top + (int)(2180 * hari));
                        break;
                    }
                }
            }
            //電話番号
            g.DrawString(s.tel, font, Brushes.Black, (int)left + (int)(2280 * wari), (int)top + (int)(2740 * hari));

            //区分
            string sPayment = db.PaymentClass.GetName(s.paymentClassCode);
            g.DrawString(sPayment, font, Brushes.Black, (int)left + (int)(2280 * wari), (int)top + (int)(3100 * hari));

            //年月
            if (ChkWeekly(s) && ChkDouble(s)) {
                using (var wfont = new Font(gothicFont, 10 * mag, FontStyle.Bold)) {
                    // For the weekly case the year and month headings are drawn in background
                    // colour and the two-digit values placed beside them.
                    g.DrawString("年", wfont, backGroundStringPen, (int)left + (int)(3900 * wari), (int)top + (int)(3100 * hari));
                    g.DrawString("月分", wfont, backGroundStringPen, (int)left + (int)(4800 * wari), (int)top + (int)(3100 * hari));
                }

                string year = s.y.ToString("0000").Substring(2, 2);
                g.DrawString(year, font, Brushes.Black, (int)left + (int)(3400 * wari), (int)top + (int)(3100 * hari));
                string month = s.m.ToString("00");
                g.DrawString(month, font, Brushes.Black, (int)left + (int)(4400 * wari), (int)top + (int)(3100 * hari));
            } else {
                // Non-weekly records join both dates into one string, "start～end", "start～" or
                // "～end", and skip drawing when neither date is valid.
                using (var wfont = new Font(mincyoFont, 8.5f * mag)) {
                    string str = "";
                    if (v6.isDate(s.date1)) {
                        str += s.date1.Substring(5, 5) + "～";
                    }

                    if (v6.isDate(s.date2)) {
                        if (str.Length == 0) {
                            str += "～";
                        }

                        str += s.date2.Substring(5, 5);
                    }

                    if (str.Length > 0) {
                        g.DrawString(str, wfont, Brushes.Black, (int)left + (int)((3400) * wari), (int)top + (int)((3150) * hari));
                    }
                }
            }

            //請求データ明細
            for (int i = 0; i < this.maxLine; i++) {
                // Lines stop at whichever is smaller, maxLine or mDataSize, so short data leaves
                // the remaining rows empty.
                if (i >= s.mDataSize) {
                    break;
                }

                //品名[固定値]
                int point = 3540 + (i * 420);
                //品名
                string str = s.mData[i].itemName;
                // Names longer than 19 by v6.lenB are narrowed with v6.vbStrNarrow and then cut to
                // 19 by v6.prnLeftStr; shorter names print unchanged.
                if (v6.lenB(str) > 19) {
                    str = v6.prnLeftStr(v6.vbStrNarrow(str), 19);
                }

                g.DrawString(str, font, Brushes.Black, (int)left + (int)((1480) * wari), (int)top + (int)(point * hari));

                //数量
                point = 6050 + (i * 420);
                decimal suryo = s.mData[i].totalCount();
                // A zero quantity leaves its slot blank.
                if (suryo != 0) {
                    string strSuryo = suryo.ToString();
                    // hasMoreColumn replaces the quantity with "--", and a point-eligible item
                    // then overrides both with "(P)".
                    if (s.hasMoreColumn) {
                        strSuryo = "--";
                    }

                    //ポイント対象商品
                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions) == true) {
                        strSuryo = "(P)";
                    }

                    SizeF sf = g.MeasureString(strSuryo, font, DATAMAX, strFormat);
                    // Quantities are right-aligned to logical 2280 and amounts to 3820, keeping
                    // both columns flush whatever their widths.
                    g.DrawString(strSuryo, font, Brushes.Black, (int)left + (int)((2280 * wari) - sf.Width), (int)top + (int)(point * hari));
                }

                //金額
                decimal kin = s.mData[i].kingaku();
                if (kin != 0) {
                    string strKin = v6.setNumStringTxt(kin.ToString());
                    // With hasMoreColumn the formatted amount is replaced by a fixed star
                    // placeholder.
                    if (s.hasMoreColumn) {
                        strKin = "**,***";
                    }

                    // Amount text longer than six characters is passed through v6.getNumStr before
                    // measuring.
                    if (strKin.Length > 6) {
                        strKin = v6.getNumStr(strKin);
                    }

                    SizeF sf = g.MeasureString(strKin, font, DATAMAX, strFormat);
                    g.DrawString(strKin, font, Brushes.Black, (int)left + (int)((3820 * wari) - sf.Width), (int)top + (int)(point * hari));
                }
            }

            //繰越等＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝＝
            _010_Module.ZANDAKAZEROMODE zero = md.zandakaZeroMode();
            //前回残高
            if (s.continued) {
                //1行目継続
                string str = "***,***";
                SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                // Bill totals are right-aligned to 5640, further right than on the receipt, and
                // follow the same continued, non-zero and zero-mode rules.
                g.DrawString(str, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(6000 * hari));
            } else if (s.s2 != 0) {
                string strS2 = s.s2.ToString();
                strS2 = v6.setNumStringTxt(strS2);
                SizeF sf = g.MeasureString(strS2, font, DATAMAX, strFormat);
                g.DrawString(strS2, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(6000 * hari));
            } else {
                //0表示
                if (zero.S2 == false) {
                    string strS2 = "0";
                    SizeF sf = g.MeasureString(strS2, font, DATAMAX, strFormat);
                    g.DrawString(strS2, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(6000 * hari));
                }
            }

            //お買上
            if (s.continued) {
                //1行目継続
                string str = "***,***";
                SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                g.DrawString(str, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(6840 * hari));
            } else if (s.s3 != 0) {
                string strS3 = s.s3.ToString();
                strS3 = v6.setNumStringTxt(strS3);
                SizeF sf = g.MeasureString(strS3, font, DATAMAX, strFormat);
                g.DrawString(strS3, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(6840 * hari));
            }

            //消費税
            //2行目継続
            if (s.continued) {
                string str = "*,***";
                SizeF sf = g.MeasureString(str, font, DATAMAX, strFormat);
                g.DrawString(str, font, Brushes.Black, (int)left + (int)((5640 * wari) - sf.Width), (int)top + (int)(7640 * hari));
            } else if (s.s4.Length > 0) {
                    SizeF sf = g.MeasureString(s.s4, font, DATAMAX, strFormat);
                    int point = 5640;
                    // As on the receipt, a bracketed tax string gets a right edge 200 units
                    // further right, here 5840 instead of 5640.
                    if (s.s4.Contains("(")) {
                        point = 5840;
                    }

                    g.DrawString(s.s4, font, Brushes.Black, (int)left + (int)(((point) * wari) - sf.Width), (int)top + (int)(7640 * hari));
                }

            //--------------------------------------
            //ご請求額
            //--------------------------------------
            using (var fonti = new Font(mincyoFont, 14 * mag, FontStyle.Bold)) {
                if (s.continued) {
                    //2行目継続
                    string str = "***,***";
                    SizeF sf = g.MeasureString(str, fonti, DATAMAX, strFormat);
                    // The billed total uses a 14-point bold font and the widest right edge, 5760;
                    // a zero total prints nothing.
                    g.DrawString(str, fonti, Brushes.Black, (int)left + (int)((5760 * wari) - sf.Width), (int)top + (int)(8560 * hari));
                } else if (s.s5 != 0) {
                    string strS5 = s.s5.ToString();
                    strS5 = v6.setNumStringTxt(strS5);
                    SizeF sf = g.MeasureString(strS5, fonti, DATAMAX, strFormat);
                    g.DrawString(strS5, fonti, Brushes.Black, (int)left + (int)((5760 * wari) - sf.Width), (int)top + (int)(8560 * hari));
                }
            }

            //メッセージ行数
            int nNyu = 2;
            //=================
            // バーコード作成
            //=================
            //バーコード文字部分作成
            if (md.barcodePaymentEnabled()) {
                // The code is assembled as "2", the customer index padded to five digits, the
                // total padded to six, and a check digit from jan.ChkDigit.
                string barCode = "2";
                var index = db.Tks.GetIndex(s.tksCode);
                barCode += v6.intValue(index).ToString("00000");
                // Padding to six digits keeps the code fixed-length only for totals 0 to 999999; a
                // negative total such as -123 gives "-000123", which is seven characters.
                string s5 = s.s5.ToString("000000");
                barCode += s5;
                barCode += jan.ChkDigit(barCode);

                // Only a 13-character code (1+5+6+1) is printed; an index over 99999 or a total
                // outside six digits makes it longer and the barcode is skipped.
                if (barCode.Length == 13) {
                    //印刷側大きさ
                    int ox = (int)left + (int)(1600 * wari);
                    int oy = (int)top + (int)(9450 * hari);
                    // The barcode is drawn in a 4500 by 550 logical box starting at 9450, the area
                    // the second message row would use.
                    jan.Prn(barCode, ox, oy, (int)(4500 * wari), (int)(550 * hari), g);
                    // With a barcode printed only one message row is left, so message5 is not
                    // drawn.
                    nNyu = 1;
                }
            }


            //メッセージ 2行あるよ。
            string[] s0 = new string[2];
            s0[0] = s.message4;
            s0[1] = s.message5;
            for (int i = 0; i < nNyu; i++) {
                // Message rows are 410 units apart, at 9050 and 9460, drawn in the shared Mincho
                // font.
                g.DrawString(s0[i], font, Brushes.Black, (int)left + (int)(2400 * wari), (int)top + (int)((9050 + (i * 410)) * hari));
            }

            // Releases the three objects created at the start of the method; the fonts from using
            // blocks are already disposed.
            sb.Dispose();
            strFormat.Dispose();
            font.Dispose();
        }

        #endregion
    }
}

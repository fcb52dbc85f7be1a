/*
 * Draws the data layers for two page layouts with GDI+. Each method maps a fixed design grid onto
 * a caller-given rectangle: x is scaled by width over the design width (15120, 29700 or
 * RECEIPT_YOKO) and y by height over 10500. The Type05 bill, receipt and payment methods print one
 * K_SEIKYUDATATYPE record as item rows, a day-by-day grid, totals and messages. prnPageType06 is
 * the PrintPage handler; it splits the sheet into formatMaxLine slots and, for each record in buf,
 * calls the Type06 drawing methods at fixed offsets inside the slot. The OutLine methods draw a
 * background bitmap stretched over a given rectangle.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Windows.Forms;
using telmerel.Properties;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Prints the item rows of one bill. Each row shows the item name, one cell per day up to
        /// date2, a count, a unit price and an amount. Colour, point items and several printing
        /// options change what each cell shows. Every position is given in the 15120 × 10500 design
        /// grid and scaled by ratioX and ratioY, so a width of 7560 gives ratioX 0.5, and design x
        /// 1000 lands 500 units right of left.
        /// </summary>
        public void prnPageType05_Data_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode, _012_Point.POINTCONDITIONS pConditions)
        {
            //----------------
            // 印字領域計算
            //----------------
            double ratioX = width / (double)15120;         // 印字領域 Width 基準値との比率
            // strMag is a percentage, so 100 gives mag 1.0. It scales only the font sizes, never
            // the positions.
            double ratioY = height / (double)10500;        // 印字領域 Height 基準値との比率
            float mag = strMag / (float)100;        // 文字ピッチ倍率

            // f1 sets the size of the row font. f2 sets the size of the point summary line at the
            // end of the method.
            float f1 = (float)8.0;
            float f2 = (float)9.5;

            FontStyle fs1 = FontStyle.Regular;
            FontStyle fs2 = FontStyle.Regular;

            // In large-font mode both sizes become 10. Their styles stay Regular, so only the size
            // changes.
            if (md.zalvenoropt_font_large_Enabled())
            {
                f1 = (float)10.0;
                f2 = (float)10.0;

                fs1 = FontStyle.Regular;
                fs2 = FontStyle.Regular;
            }

            // Both labels are read once per call. They become cell text for the CANCEL and
            // STOP_START day states. Later they are compared back against the cell text to choose
            // the red or green brush, so the two values need to differ from each other and from
            // any number or date string a cell can show.
            string strKyuhai = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KYUHAI");
            string strKaiyaku = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KAIYAKU");

            using (var fBillData = new System.Drawing.Font(mincyoFont, f1 * mag, fs1))
            using (var drawFormat = new StringFormat()) // 表示書式の生成
            using (Brush brBlack = new SolidBrush(Color.Black)) // 黒ブラシの生成
            using (Brush brBlue = new SolidBrush(Color.Blue)) // 青ブラシの生成
            using (Brush brRed = new SolidBrush(Color.Red)) // 赤ブラシの生成
            using (Brush brGreen = new SolidBrush(Color.Green)) // 緑ブラシの生成
            {
                // maxLine sets how many row slots the form has. Only the first mDataSize of them
                // have data; the rest are skipped.
                for (int pPageLine = 0; pPageLine < maxLine; pPageLine++)
                {
                    if (pPageLine < s.mDataSize)
                    {
                        // Row y in design units: 3750 plus 360 per row. Row 0 sits at 3750 and row
                        // 2 at 4470. aginX is kept unchanged because it anchors both the day grid
                        // and the lower band.
                        int aginX = 3750 + (pPageLine * 360);
                        int wagin = aginX;
                        string wbuf = s.mData[pPageLine].itemName;
                        // The same number, 22, is used for the v6.lenB test and as the
                        // v6.prnLeftStr argument applied to the v6.vbStrNarrow form of the name.
                        if (v6.lenB(wbuf) > 22)
                        {
                            wbuf = v6.prnLeftStr(v6.vbStrNarrow(wbuf), 22);
                        }
                        // date2 is compared as a string. This orders correctly only while both
                        // strings use the same zero-padded year/month/day form.
                        if (s.date2.CompareTo("2019/10/01") >= 0)
                        {
                            if (db.Tax.InvoiceMode())
                            {
                                /* 8%品目印 */
                                int taxmode = db.Item.GetTaxMode(s.mData[pPageLine].itemCode);
                                // Only items whose tax mode is r or s get the "(※)" suffix. The
                                // result is then passed through v6.prnLeftStr with 24, two more
                                // than the plain limit, to make room for the mark.
                                if (taxmode == (int)Module99.TAXKINDCODE.r || taxmode == (int)Module99.TAXKINDCODE.s)
                                {
                                    wbuf = v6.prnLeftStr(v6.vbStrNarrow(wbuf) + "(※)", 24);
                                }
                            }
                        }
                        // The name column is always black and left-aligned at design x 1000.
                        g.DrawString(wbuf, fBillData, Brushes.Black, (float)(left + (int)(1000 * ratioX)), (float)(top + (int)(wagin * ratioY)));

                        // The loop walks the date slots in order and stops at the first slot later
                        // than date2, or after 31 slots, so columns past the bill's end date are
                        // never drawn.
                        for (int j = 0; (s.date[j].CompareTo(s.date2) <= 0 && j < 31); j++)
                        {
                            // Slots for which v6.isDate is false leave their cell empty, but later
                            // slots are still visited.
                            if (v6.isDate(s.date[j]))
                            {
                                string wwork = "";
                                // For a point item, every day cell stays blank whatever its edit
                                // state.
                                if (db.Point.checkPointItem(s.mData[pPageLine].itemCode, pConditions))
                                {
                                    wwork = "";
                                }
                                else
                                {
                                    double dblData = v6.doubleValue(s.mData[pPageLine].data[j]);
                                    // edit[j] sets what the cell shows. STOP shows nothing. BILL
                                    // shows the row's own date[j] text. CANCEL shows the first
                                    // label, but only when data[j] is non-zero. STOP_START always
                                    // shows the second label. Any other state shows the numeric
                                    // value, and only when it is non-zero.
                                    switch (s.mData[pPageLine].edit[j])
                                    {
                                        case _008_Calc.KEIYAKUDATATYPE.STOP:
                                            break;
                                        case _008_Calc.KEIYAKUDATATYPE.BILL:
                                            wwork = s.mData[pPageLine].date[j];
                                            break;
                                        case _008_Calc.KEIYAKUDATATYPE.CANCEL:
                                            if (dblData != (double)0) wwork = strKyuhai;

                                            break;
                                        case _008_Calc.KEIYAKUDATATYPE.STOP_START:
                                            wwork = strKaiyaku;
                                            break;
                                        default:
                                            if (dblData != (double)0) wwork = dblData.ToString();

                                            break;

                                    }

                                }

                                // Days 0–14 fill the upper band: x starts at 5700 and steps by
                                // 530, so day 14 lands at 13120. Days 15 and later move 2830 units
                                // down and restart at 950. Day 20 gives 950 + 5 × 530 = 3600.
                                int dayX = 950 + ((j - 15) * 530);
                                int dayY = aginX + 2830;
                                if (j < 15)
                                {
                                    dayX = 5700 + (j * 530);
                                    dayY = aginX;
                                }
                                int yureX = 0;
                                // The x position is nudged by text length so the cells line up.
                                // Empty or 2-character text is not moved. 1 character moves 120
                                // right and 3 characters move 110 left. Longer text moves 220 left
                                // per character beyond 3, so a 5-character value moves 440 left.
                                switch (wwork.Length)
                                {
                                    case 0:
                                    case 2:
                                        break;
                                    case 1:
                                        yureX = 120;
                                        break;
                                    case 3:
                                        yureX = -110;
                                        break;
                                    default:
                                        yureX = (wwork.Length - 3) * -220;
                                        break;
                                }
                                // When colorMode is 2 every cell is black. Otherwise the first
                                // matching rule wins. The CANCEL label is red, the STOP_START
                                // label is green, a date for which calc.chkHoliday is true is red,
                                // and v6.getWeekDayNumber 0 is red and 6 is blue.
                                Brush brDay = brBlack;
                                if (colorMode != 2)
                                {
                                    if (wwork.Equals(strKyuhai))
                                    {
                                        brDay = brRed;
                                    }
                                    else if (wwork.Equals(strKaiyaku))
                                    {
                                        brDay = brGreen;
                                    }
                                    else if (calc.chkHoliday(s.date[j]))
                                    {
                                        brDay = brRed;
                                    }
                                    else
                                    {
                                        switch (v6.getWeekDayNumber(s.date[j]))
                                        {
                                            case 0:
                                                brDay = brRed;
                                                break;
                                            case 6:
                                                brDay = brBlue;
                                                break;
                                        }
                                    }

                                }
                                // The nudge is added in design units before scaling, so it shrinks
                                // with the print area just like the position does.
                                g.DrawString(wwork, fBillData, brDay, (float)(left + (int)((dayX + yureX) * ratioX)), (float)(top + (int)(dayY * ratioY)));
                            }

                        }
                        // From here on the count, price and amount columns share the lower band y,
                        // 2830 below the row's upper band.
                        wagin = aginX + 2830;
                        // HONSUPRN is read again for every row. Any value other than 1 or 2,
                        // including a non-numeric one that v6.intValue turns into something
                        // outside that range, is treated as 1. Only 1 prints the count; 2
                        // suppresses it.
                        int pTotalCountPrn = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                        if (pTotalCountPrn < 1 || pTotalCountPrn > 2)
                        {
                            pTotalCountPrn = 1;
                        }
                        if (pTotalCountPrn == 1)
                        {
                            decimal totalCount = s.mData[pPageLine].totalCount();
                            // A zero count prints nothing. Otherwise the number is replaced by
                            // "--" when hasMoreColumn is set, and by "(P)" for a point item. The
                            // point check comes second, so "(P)" wins over "--".
                            if (totalCount != decimal.Zero)
                            {
                                string wtkei = totalCount.ToString();
                                if (s.hasMoreColumn)
                                {
                                    wtkei = "--";
                                }
                                if (db.Point.checkPointItem(s.mData[pPageLine].itemCode, pConditions))
                                {
                                    wtkei = "(P)";
                                }
                                // The text is right-aligned by drawing it at the scaled right edge
                                // minus its measured width. Here the edge is 10250, so a value 40
                                // units wide at ratioX 1 starts at 10210.
                                SizeF sz1 = g.MeasureString(wtkei, fBillData, DATAMAX, drawFormat);
                                g.DrawString(wtkei, fBillData, Brushes.Black, (float)(left + (int)((10250 * ratioX) - sz1.Width)), (float)(top + (int)(wagin * ratioY)));
                            }
                        }

                        // TANKAPRN follows the same rule as HONSUPRN: values outside 1–2 become 1,
                        // and only 1 prints the heading and the price.
                        int pTankaPrn = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                        if (pTankaPrn < 1 || pTankaPrn > 2)
                        {
                            pTankaPrn = 1;
                        }
                        if (pTankaPrn == 1)
                        {
                            using (var f8 = new System.Drawing.Font(mincyoFont, (float)8.0 * mag))
                            {
                                // The heading sits at a fixed design point (10800, 6080) rather
                                // than on the row's y. It uses its own 8-point font, scaled by
                                // mag, which is disposed right after.
                                g.DrawString("単 価", f8, Brushes.Black, (float)(left + (int)(10800 * ratioX)), (float)(top + (int)(6080 * ratioY)));
                            }
                            // A point item shows "(P)" instead of its price. Otherwise a zero
                            // price prints nothing. Both are right-aligned at 11700.
                            if (db.Point.checkPointItem(s.mData[pPageLine].itemCode, pConditions))
                            {
                                string wtanka = "(P)";
                                SizeF sz1 = g.MeasureString(wtanka, fBillData, DATAMAX, drawFormat);
                                g.DrawString(wtanka, fBillData, Brushes.Black, (float)(left + (int)(11700 * ratioX - sz1.Width)), (float)(top + (int)(wagin * ratioY)));
                            }
                            else if (s.mData[pPageLine].tanka != decimal.Zero)
                            {
                                string wtanka = s.mData[pPageLine].tanka.ToString();
                                SizeF sz1 = g.MeasureString(wtanka, fBillData, DATAMAX, drawFormat);
                                g.DrawString(wtanka, fBillData, Brushes.Black, (float)(left + (int)(11700 * ratioX - sz1.Width)), (float)(top + (int)(wagin * ratioY)));
                            }
                        }

                        // The amount is right-aligned at 13400. When hasMoreColumn is set it is
                        // masked with "*,***,***". Unlike the count column, point items still show
                        // their amount.
                        decimal kingaku = s.mData[pPageLine].kingaku();
                        if (kingaku != decimal.Zero)
                        {
                            string wkingaku = v6.setNumStringTxt(kingaku.ToString());
                            if (s.hasMoreColumn)
                            {
                                wkingaku = "*,***,***";
                            }
                            SizeF sz1 = g.MeasureString(wkingaku, fBillData, DATAMAX, drawFormat);
                            g.DrawString(wkingaku, fBillData, Brushes.Black, (float)(left + (int)((13400 * ratioX) - sz1.Width)), (float)(top + (int)(wagin * ratioY)));
                        }
                    }
                }
            }

            // The point line is printed only when the customer's point mode is on and the POINT
            // value is not 2. Before drawing, POINT is written back as "1", so after this call it
            // is 1 unless it was already 2.
            if (db.Tks.GetPointMode(s.tksCode))
            {
                if (v6.intValue(v6._getini(pReg, "POINT")) != 2)
                {
                    v6._putini(pReg, "POINT", "1");
                    using (var fPL = new System.Drawing.Font(mincyoFont, f2 * mag, fs2))
                    {
                        // The current points are the integer value of p3 minus that of p2. The
                        // cumulative figure is the integer value of p4.
                        g.DrawString("[今回P:" + (v6.intValue(s.p3) - v6.intValue(s.p2)) + " 累計P:" + v6.intValue(s.p4) + "]", fPL, Brushes.Black, (float)(left + (int)(2900 * ratioX)), (float)(top + (int)(9480 * ratioY)));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the receipt background image stretched over the given rectangle, using bicubic
        /// interpolation for the scaling.
        /// </summary>
        public void prnPageType05_OutLine_Receipt(int left, int top, int width, int height, Graphics g)
        {
            double ratioX = width / 29700.0;
            double ratioY = height / 10500.0;

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // Any exception while loading or drawing the image is swallowed, so the page still
            // prints without the background.
            try
            {
                // 領収書の背景
                using (Bitmap res = telmerel.Properties.Resources.zalvenorA4Receipt)
                using (Bitmap bmp = new Bitmap(res))
                {
                    g.DrawImage(bmp, left, top, width, height);
                    bmp.Dispose();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Prints one record's receipt stub: course and customer codes, the customer name shrunk to
        /// fit, the payment class, year and month, the billing period and the amount due. The x
        /// scale uses RECEIPT_YOKO and the y scale uses 10500.
        /// </summary>
        public void prnPageType05_Data_Receipt(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            //----------------
            // 印字領域計算
            //----------------
            double ratioX = width / RECEIPT_YOKO;       // 印字領域 Width 基準値との比率
            double ratioY = height / (double)10500;     // 印字領域 Height 基準値との比率
            float mag = strMag / (float)100;            // 文字ピッチ倍率

            float f10 = 10.0F;
            float f8 = 8.0F;

            float f14 = 14.0F;
            float f11 = 11.0F;

            float f9 = 9.5F;
            float f20 = 20.0F;

            FontStyle fs01 = FontStyle.Regular;
            FontStyle fs02 = FontStyle.Regular;

            FontStyle fs01b = FontStyle.Bold;
            FontStyle fs02b = FontStyle.Bold;

            FontStyle fs01r = FontStyle.Regular;
            FontStyle fs02r = FontStyle.Bold;

            // Large-font mode raises most sizes by 1 to 2 points, leaves the 8-point label size
            // unchanged, and makes the label style Bold.
            if (md.zalvenoropt_font_large_Enabled())
            {
                f10 += 1.0F; f8 += 0.0F;
                f14 += 2.0F; f11 += 1.5F;
                f9 += 1.5F; f20 += 2.0F;

                fs01 = FontStyle.Regular;
                fs02 = FontStyle.Bold;

                fs01b = FontStyle.Bold;
                fs02b = FontStyle.Bold;

                fs01r = FontStyle.Regular;
                fs02r = FontStyle.Bold;
            }

            using (var fbase = new System.Drawing.Font(mincyoFont, f10 * mag, fs01))
            using (var drawFormat = new StringFormat()) // 表示書式の生成
            using (Brush brBlack = new SolidBrush(Color.Black)) // 黒ブラシの生成
            {
                // The small label uses its own font, fs, disposed right after it is drawn. All
                // later header fields share fbase.
                using (var fs = new System.Drawing.Font(mincyoFont, f8 * mag, fs02))
                    g.DrawString("ｺｰｽNo.", fs, Brushes.Black, (float)(left + (int)(600 * ratioX)), (float)(top + (int)(1200 * ratioY)));

                g.DrawString(s.hCourseCode, fbase, Brushes.Black, (float)(left + (int)(800 * ratioX)), (float)(top + (int)(1650 * ratioY)));
                g.DrawString(s.hCourseCount, fbase, Brushes.Black, (float)(left + (int)(1600 * ratioX)), (float)(top + (int)(1650 * ratioY)));
                g.DrawString(s.tksCode, fbase, Brushes.Black, (float)(left + (int)(2500 * ratioX)), (float)(top + (int)(1650 * ratioY)));

                // Fits the customer name: it starts at f14 and steps down 0.5 point at a time
                // until the measured width is under 4200 scaled units, then right-aligns the name
                // at that edge. If nothing fits by 3.5 points, the name is not drawn.
                for (float f = f14; f > 3; f -= 0.5F)
                {
                    using (var ftks = new System.Drawing.Font(mincyoFont, f * mag, fs01b))
                    {
                        SizeF sz1 = g.MeasureString(s.tksName, ftks, DATAMAX, drawFormat);
                        if (sz1.Width < (4200 * ratioX))
                        {
                            g.DrawString(s.tksName, ftks, Brushes.Black, (float)(left + (int)((4200 * ratioX) - sz1.Width)), (float)(top + (int)(2700 * ratioY)));
                            break;
                        }
                    }
                }

                // The payment class name is looked up from paymentClassCode. It prints on the same
                // line as the course and customer codes, at x 4000.
                string wclass = db.PaymentClass.GetName(s.paymentClassCode);
                g.DrawString(wclass, fbase, Brushes.Black, (float)(left + (int)(4000 * ratioX)), (float)(top + (int)(1650 * ratioY)));

                using (var fbase2 = new System.Drawing.Font(mincyoFont, f11 * mag, fs02b))
                {
                    // The year is zero-padded to four digits. The month goes through
                    // v6.prnRightStr with width 2.
                    g.DrawString(s.y.ToString("0000"), fbase2, Brushes.Black, (float)(left + (int)(2400 * ratioX)), (float)(top + (int)(3900 * ratioY)));
                    g.DrawString(v6.prnRightStr(s.m.ToString(), 2), fbase2, Brushes.Black, (float)(left + (int)(3800 * ratioX)), (float)(top + (int)(3900 * ratioY)));
                }

                // A date string too short for these Substring calls throws. The catch then leaves
                // the period line unprinted while the rest of the receipt still prints.
                try
                {
                    // The period string reads month and day from fixed offsets 5 and 8 of date1
                    // and date2, so it expects the year/month/day layout. Large-font mode drops
                    // the spaces and uses width 26 instead of 30.
                    string work = "( " + v6.intValue(s.date1.Substring(5, 2)).ToString() + " 月 " + v6.intValue(s.date1.Substring(8, 2)).ToString() + " 日 ～ " + v6.intValue(s.date2.Substring(5, 2)).ToString() + " 月 " + v6.intValue(s.date2.Substring(8, 2)).ToString() + " 日 )";

                    if (md.zalvenoropt_font_large_Enabled())
                    {
                        work = "(" + v6.intValue(s.date1.Substring(5, 2)).ToString() + "月" + v6.intValue(s.date1.Substring(8, 2)).ToString() + "日～" + v6.intValue(s.date2.Substring(5, 2)).ToString() + "月" + v6.intValue(s.date2.Substring(8, 2)).ToString() + "日)";
                    }
                    using (var fkikan = new System.Drawing.Font(mincyoFont, f9 * mag, fs01r))
                    {
                        g.DrawString(v6.prnRightStr(work, md.zalvenoropt_font_large_Enabled() ? 26 : 30), fkikan, Brushes.Black, (float)(left + (int)(440 * ratioX)), (float)(top + (int)(4600 * ratioY)));
                    }
                }
                catch (Exception)
                {

                }

                // The amount due is s5, right-aligned at 4400. A continued record prints the mask
                // "***,***" instead, and a zero s5 with no continuation prints nothing.
                using (var fsiharai = new System.Drawing.Font(mincyoFont, f20 * mag, fs02r))
                {
                    if (s.continued)
                    {
                        string wsiharai = "***,***";
                        SizeF sz1 = g.MeasureString(wsiharai, fsiharai, DATAMAX, drawFormat);
                        g.DrawString(wsiharai, fsiharai, Brushes.Black, (float)(left + (int)(4400 * ratioX - sz1.Width)), (float)(top + (int)(5250 * ratioY)));
                    }
                    else if (s.s5 != decimal.Zero)
                    {
                        string wsiharai = v6.setNumStringTxt(s.s5.ToString());
                        SizeF sz1 = g.MeasureString(wsiharai, fsiharai, DATAMAX, drawFormat);
                        g.DrawString(wsiharai, fsiharai, Brushes.Black, (float)(left + (int)(4400 * ratioX - sz1.Width)), (float)(top + (int)(5250 * ratioY)));
                    }
                }
            }
        }

        /// <summary>
        /// Prints the payment slip for one record. It shows the header codes, the name shrunk to
        /// fit, the address and phone, the year and month, the amount due, up to maxLine item rows,
        /// a block of totals and two message lines. It uses the same RECEIPT_YOKO by 10500 grid as
        /// the receipt.
        /// </summary>
        public void prnPageType05_Data_Payment(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, _012_Point.POINTCONDITIONS pConditions)
        {
            //----------------
            // 印字領域計算
            //----------------
            double ratioX = width / RECEIPT_YOKO;       // 印字領域 Width 基準値との比率
            double ratioY = height / (double)10500;     // 印字領域 Height 基準値との比率
            float mag = strMag / (float)100;            // 文字ピッチ倍率

            float f10 = 10.0F;
            float f8 = 8.0F;
            float f14 = 14.0F;
            float f11 = 11.0F;
            float f10b = 10.0F;
            float f20 = 20.0F;

            FontStyle fs01 = FontStyle.Regular;
            FontStyle fs02 = FontStyle.Regular;

            FontStyle fs01b = FontStyle.Bold;
            FontStyle fs02b = FontStyle.Bold;

            FontStyle fs01t = FontStyle.Regular;
            FontStyle fs02t = FontStyle.Bold;

            // Unlike the receipt, large-font mode here leaves the item-row size f10b and its style
            // fs01t unchanged. It raises f20 by only 1.
            if (md.zalvenoropt_font_large_Enabled())
            {
                f10 += 1.0F; f8 += 0.0F;
                f14 += 2.0F; f11 += 1.5F;
                f20 += 1.0F;

                fs01 = FontStyle.Regular;
                fs02 = FontStyle.Bold;

                fs01b = FontStyle.Bold;
                fs02b = FontStyle.Bold;

                fs02t = FontStyle.Bold;
            }

            using (var fbase = new System.Drawing.Font(mincyoFont, f10 * mag, fs01))
            using (var drawFormat = new StringFormat()) // 表示書式の生成
            using (Brush brBlack = new SolidBrush(Color.Black)) // 黒ブラシの生成
            {
                using (var fs = new System.Drawing.Font(mincyoFont, f8 * mag, fs02))
                    g.DrawString("ｺｰｽNo.", fs, Brushes.Black, (float)(left + (int)(1600 * ratioX)), (float)(top + (int)(1200 * ratioY)));

                g.DrawString(s.hCourseCode, fbase, Brushes.Black, (float)(left + (int)(1700 * ratioX)), (float)(top + (int)(1650 * ratioY)));
                g.DrawString(s.hCourseCount, fbase, Brushes.Black, (float)(left + (int)(2400 * ratioX)), (float)(top + (int)(1650 * ratioY)));
                g.DrawString(s.tksCode, fbase, Brushes.Black, (float)(left + (int)(3100 * ratioX)), (float)(top + (int)(1650 * ratioY)));
                // Same shrink-to-fit loop as on the receipt, but with a wider limit, 4600, and a
                // higher line, 2450.
                for (float f = f14; f > 3; f -= 0.5F)
                {
                    using (var ftks = new System.Drawing.Font(mincyoFont, f * mag, fs01b))
                    {
                        SizeF sz1 = g.MeasureString(s.tksName, ftks, DATAMAX, drawFormat);
                        if (sz1.Width < (4600 * ratioX))
                        {
                            g.DrawString(s.tksName, ftks, Brushes.Black, (float)(left + (int)((4600 * ratioX) - sz1.Width)), (float)(top + (int)(2450 * ratioY)));
                            break;
                        }
                    }
                }
                g.DrawString(s.addr, fbase, Brushes.Black, (float)(left + (int)(2000 * ratioX)), (float)(top + (int)(3300 * ratioY)));
                g.DrawString(s.tel, fbase, Brushes.Black, (float)(left + (int)(2000 * ratioX)), (float)(top + (int)(3900 * ratioY)));

                string wclass = db.PaymentClass.GetName(s.paymentClassCode);
                g.DrawString(wclass, fbase, Brushes.Black, (float)(left + (int)(4300 * ratioX)), (float)(top + (int)(1650 * ratioY)));

                using (var fbase2 = new System.Drawing.Font(mincyoFont, f11 * mag, fs02b))
                {
                    g.DrawString(s.y.ToString("0000"), fbase2, Brushes.Black, (float)(left + (int)(2800 * ratioX)), (float)(top + (int)(4500 * ratioY)));
                    g.DrawString(v6.prnRightStr(s.m.ToString(), 2), fbase2, Brushes.Black, (float)(left + (int)(3800 * ratioX)), (float)(top + (int)(4500 * ratioY)));
                }

                using (var fsiharai = new System.Drawing.Font(mincyoFont, f20 * mag, fs02t))
                {
                    // Continued records show the mask in place of s5. A zero s5 prints nothing.
                    if (s.continued)
                    {
                        string wsiharai = "***,***";
                        SizeF sz1 = g.MeasureString(wsiharai, fsiharai, DATAMAX, drawFormat);
                        g.DrawString(wsiharai, fsiharai, Brushes.Black, (float)(left + (int)(4600 * ratioX - sz1.Width)), (float)(top + (int)(5000 * ratioY)));
                    }
                    else if (s.s5 != decimal.Zero)
                    {
                        string wsiharai = v6.setNumStringTxt(s.s5.ToString());
                        SizeF sz1 = g.MeasureString(wsiharai, fsiharai, DATAMAX, drawFormat);
                        g.DrawString(wsiharai, fsiharai, Brushes.Black, (float)(left + (int)(4600 * ratioX - sz1.Width)), (float)(top + (int)(5000 * ratioY)));
                    }
                }

                using (var fdata = new System.Drawing.Font(mincyoFont, f10b * mag, fs01t))
                {
                    // Item rows start at y 6150 and step 360 per row. Names are limited to 14
                    // using the same v6 calls as the bill. The count, price and amount use fbase,
                    // while the name uses fdata.
                    for (int i = 0; i < maxLine; i++)
                    {
                        if (i < s.mDataSize)
                        {
                            int wagin = 6150 + (i * 360);
                            int wgin = wagin;

                            string wbuf = s.mData[i].itemName;
                            if (v6.lenB(wbuf) > 14)
                            {
                                wbuf = v6.prnLeftStr(v6.vbStrNarrow(wbuf), 14);
                            }
                            g.DrawString(wbuf, fdata, Brushes.Black, (float)(left + (int)(1400 * ratioX)), (float)(top + (int)(wgin * ratioY)));

                            wgin = wagin;
                            // HONSUPRN and TANKAPRN follow the same 1-or-2 rule as on the bill.
                            // They are read again for each row.
                            int pTotalCountPrn = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                            if (pTotalCountPrn < 1 || pTotalCountPrn > 2)
                            {
                                pTotalCountPrn = 1;
                            }
                            if (pTotalCountPrn == 1)
                            {
                                decimal totalCount = s.mData[i].totalCount();
                                if (totalCount != decimal.Zero)
                                {
                                    string wtkei = totalCount.ToString();
                                    if (s.hasMoreColumn)
                                    {
                                        wtkei = "--";
                                    }
                                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                    {
                                        wtkei = "(P)";
                                    }
                                    SizeF sz1 = g.MeasureString(wtkei, fbase, DATAMAX, drawFormat);
                                    // On this slip the count is right-aligned at 4300 and the unit
                                    // price at 3700, so the price column lies left of the count.
                                    g.DrawString(wtkei, fbase, Brushes.Black, (float)(left + (int)((4300 * ratioX) - sz1.Width)), (float)(top + (int)(wgin * ratioY)));
                                }
                            }

                            int pTankaPrn = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                            if (pTankaPrn < 1 || pTankaPrn > 2)
                            {
                                pTankaPrn = 1;
                            }
                            if (pTankaPrn == 1)
                            {
                                if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                {
                                    string wtanka = "(P)";
                                    SizeF sz1 = g.MeasureString(wtanka, fbase, DATAMAX, drawFormat);
                                    g.DrawString(wtanka, fbase, Brushes.Black, (float)(left + (int)(3700 * ratioX - sz1.Width)), (float)(top + (int)(wgin * ratioY)));
                                }
                                else if (s.mData[i].tanka != decimal.Zero)
                                {
                                    string wtanka = s.mData[i].tanka.ToString();
                                    SizeF sz1 = g.MeasureString(wtanka, fbase, DATAMAX, drawFormat);
                                    g.DrawString(wtanka, fbase, Brushes.Black, (float)(left + (int)(3700 * ratioX - sz1.Width)), (float)(top + (int)(wgin * ratioY)));
                                }
                            }

                            decimal kingaku = s.mData[i].kingaku();
                            if (kingaku != decimal.Zero)
                            {
                                string wkingaku = v6.setNumStringTxt(kingaku.ToString());
                                if (s.hasMoreColumn)
                                {
                                    wkingaku = "*,***,***";
                                }
                                SizeF sz1 = g.MeasureString(wkingaku, fbase, DATAMAX, drawFormat);
                                g.DrawString(wkingaku, fbase, Brushes.Black, (float)(left + (int)((5200 * ratioX) - sz1.Width)), (float)(top + (int)(wgin * ratioY)));
                            }
                        }
                    }
                }

                // zMode.S2 decides only whether a zero s2 still prints as "\0". When S2 is true, a
                // zero s2 leaves the space empty.
                _010_Module.ZANDAKAZEROMODE zMode = md.zandakaZeroMode();

                using (var fcost = new System.Drawing.Font(mincyoFont, f10 * mag, fs01))
                {
                    // The upper totals line at y 8300 shows s2 right-aligned at 3200. It shows the
                    // mask when continued, the formatted value when non-zero, and "\0" when zero
                    // and zMode.S2 is false.
                    if (s.continued)
                    {
                        string wcost = "***,***";
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(3200 * ratioX - sz.Width)), (float)(top + (int)(8300 * ratioY)));
                    }
                    else if (s.s2 != decimal.Zero)
                    {
                        string wcost = "\\" + v6.setNumStringTxt(s.s2.ToString());
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(3200 * ratioX - sz.Width)), (float)(top + (int)(8300 * ratioY)));
                    }
                    else if (!zMode.S2)
                    {
                        string wcost = "\\0";
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(3200 * ratioX - sz.Width)), (float)(top + (int)(8300 * ratioY)));
                    }

                    // The second totals line at y 8650 repeats s5 at the same right edge. It shows
                    // no zero placeholder.
                    if (s.continued)
                    {
                        string wcost = "***,***";
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(3200 * ratioX - sz.Width)), (float)(top + (int)(8650 * ratioY)));
                    }
                    else if (s.s5 != decimal.Zero)
                    {
                        string wcost = "\\" + v6.setNumStringTxt(s.s5.ToString());
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(3200 * ratioX - sz.Width)), (float)(top + (int)(8650 * ratioY)));
                    }

                    // The count total sums totalCount over the same rows the loop above printed,
                    // that is, the first maxLine rows that exist. It is drawn at 5200 on the upper
                    // totals line, but only when non-zero.
                    decimal cntTotal = 0;
                    for (int i = 0; i < maxLine; i++)
                    {
                        if (i < s.mDataSize)
                        {
                            cntTotal += s.mData[i].totalCount();
                        }
                    }
                    if (cntTotal != decimal.Zero)
                    {
                        string wcost = cntTotal.ToString();
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)((5200 * ratioX) - sz.Width)), (float)(top + (int)(8300 * ratioY)));
                    }

                    // For a continued record the mask "*,***" is drawn at right edge 11700. A
                    // non-empty s4 is instead drawn near 5050. The two cases therefore land in
                    // different places.
                    if (s.continued)
                    {
                        string wcost = "*,***";
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)((11700 * ratioX) - sz.Width)), (float)(top + (int)(8650 * ratioY)));
                    }
                    else if (s.s4.Length > 0)
                    {
                        // v6.getNumStr is applied to s4 before the backslash prefix is added.
                        string wcost = "\\" + v6.getNumStr(s.s4);
                        // When s4 contains "(", the value is wrapped in parentheses and its right
                        // edge moves 100 units left, from 5050 to 4950.
                        int wpos = 5050;
                        if (s.s4.Contains("("))
                        {
                            wpos = 4950;
                            wcost = "(" + wcost + ")";
                        }
                        SizeF sz = g.MeasureString(wcost, fcost, DATAMAX, drawFormat);
                        g.DrawString(wcost, fcost, Brushes.Black, (float)(left + (int)(wpos * ratioX - sz.Width)), (float)(top + (int)(8650 * ratioY)));
                    }
                }

                using (var fs10 = new System.Drawing.Font(mincyoFont, f10 * mag, fs01))
                {
                    // message4 and message5 are printed left-aligned at x 1500, on lines at y 9100
                    // and 9510.
                    string[] mes = new string[2];
                    mes[0] = s.message4;
                    mes[1] = s.message5;
                    for (int i = 0; i < 2; i++)
                    {
                        g.DrawString(mes[i], fs10, Brushes.Black, (float)(left + (int)(1500 * ratioX)), (float)(top + (int)((9100 + (i * 410)) * ratioY)));
                    }
                }
            }
        }

        /// <summary>
        /// PrintPage handler for the Type06 layout. It sets HasMorePages to false, so the whole job
        /// is a single sheet. The sheet is cut into formatMaxLine slots, each TATE design units
        /// tall, and records 0 to pd.PrnMax−1 of buf are placed into consecutive slots.
        /// </summary>
        private void prnPageType06(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // Display units make the page bounds and the clip bounds comparable with the
            // pixel-like values used below.
            g.PageUnit = GraphicsUnit.Display;

            int edgeh = e.PageBounds.Width, edgev = e.PageBounds.Height;
            // Half the gap between the page size and the printable area gives the hard margin on
            // one side. For example, a width of 827 with a clip width of 807 gives offsetX 10. The
            // configured margins, scaled from hundredths, are then subtracted.
            int offsetX = (int)((edgeh - g.VisibleClipBounds.Width) / (double)2);
            int offsetY = (int)((edgev - g.VisibleClipBounds.Height) / (double)2);

            double ratioX = edgeh / (double)YOKO;       // 印字領域 Width 基準値との比率
            // Dividing the page height by TATE × formatMaxLine makes each slot exactly TATE scaled
            // units tall. pHeight below then equals one slot.
            double ratioY = edgev / (double)(TATE * formatMaxLine);     // 印字領域 Height 基準値との比率 

            offsetX -= (int)(leftMargin * 100 * ratioX);
            offsetY -= (int)(topMargin * 100 * ratioY);

            e.HasMorePages = false;
            int i;
            SHOPNAMETMPLATETYPE[] prefPara = new SHOPNAMETMPLATETYPE[DATAMAX];
            int prefParaSu = 0;

            // BILLPREFERENCE.TXT is read from db.datapath() into prefPara on every page event.
            preference_read(db.datapath() + "\\BILLPREFERENCE.TXT", ref prefPara, ref prefParaSu);

            _012_Point.POINTCONDITIONS pConditions = db.Point.getConditions();

            // pMag 100 gives the drawing methods a font magnification of 1.0.
            int pMag = 100;
            for (i = 0; i < pd.PrnMax; i++)
            {
                // Slot i starts at one slot height times i. It is shifted up by offsetY so that
                // the first slot sits at the top of the physical page.
                int nowY = (edgev / formatMaxLine) * i - offsetY;
                int pHeight = (int)(ratioY * TATE);

                bool canPrint = true;
                // During a data print, slots whose record is marked whitePaper are left blank.
                // Later slots keep their positions.
                if (this._dataPrint && buf[i].whitePaper)
                {
                    canPrint = false;
                }
                if (canPrint)
                {
                    if (this._dataPrint)
                    {
                        // The payment part takes the first 8200 design units of the slot and
                        // starts 250 units higher than the slot top.
                        this.prnPageType06_Data_Payment(
                            -offsetX,
                            nowY - (int)(ratioY * 250),
                            (int)(ratioX * 8200),
                            pHeight,
                            g,
                            pMag,
                            buf[i],
                            pConditions);
                    }

                    if (this._dataPrint)
                    {
                        // The receipt part starts at 8200 and is 6600 wide, so it ends at 14800.
                        // That overlaps the bill part, which starts at 14700.
                        this.prnPageType06_Data_Receipt((int)(ratioX * 8200) - offsetX,
                        nowY - (int)(ratioY * 250),
                        (int)(ratioX * 6600),
                        pHeight,
                        g,
                        pMag,
                        buf[i]);
                    }


                    if (this._dataPrint)
                    {
                        // The bill's title, amount and data layers are drawn in that order into
                        // the same rectangle. They start only 150 units above the slot top and
                        // read the COLOR value separately for the title and the data layer.
                        this.prnPageType06_Title_Bill((int)(ratioX * 14700) - offsetX,
                                    nowY - (int)(ratioY * 150),
                                    (int)(ratioX * 15100),
                                    pHeight,
                                    g,
                                    pMag,
                                    buf[i],
                                    v6.intValue(v6._getini(pReg, "COLOR")));

                        this.prnPageType06_Kingaku_Bill((int)(ratioX * 14700) - offsetX,
                        nowY - (int)(ratioY * 150),
                        (int)(ratioX * 15100),
                        pHeight,
                        g,
                        pMag,
                        buf[i]);

                        this.prnPageType06_Data_Bill((int)(ratioX * 14700) - offsetX,
                        nowY - (int)(ratioY * 150),
                        (int)(ratioX * 15100),
                        pHeight,
                        g,
                        pMag,
                        buf[i],
                        v6.intValue(v6._getini(pReg, "COLOR")),
                        pConditions);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the background image for a two-up sheet, stretched to the given rectangle. As with
        /// the receipt background, any failure is swallowed and leaves the area blank.
        /// </summary>
        public void prnPageType06_OutLine(int left, int top, int width, int height, Graphics g)
        {
            double ratioX = width / 29700.0;
            double ratioY = height / 10500.0;

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            try
            {
                // ２面の背景
                using (Bitmap res = telmerel.Properties.Resources.cybedorA4half)
                using (Bitmap bmp = new Bitmap(res))
                {
                    g.DrawImage(bmp, left, top, width, height);
                    bmp.Dispose();
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Draws the background image for the bill half, stretched to the given rectangle. Load or
        /// draw failures are caught and ignored.
        /// </summary>
        public void prnPageType06_OutLine_Bill(int left, int top, int width, int height, Graphics g)
        {
            double ratioX = width / 29700.0;
            double ratioY = height / 10500.0;

            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            try
            {
                // 請求書半分の背景
                using (Bitmap res = telmerel.Properties.Resources.cybedorA4Bill)
                using (Bitmap bmp = new Bitmap(res))
                {
                    g.DrawImage(bmp, left, top, width, height);
                    bmp.Dispose();
                }
            }
            catch (Exception)
            {

            }
        }
    }
}

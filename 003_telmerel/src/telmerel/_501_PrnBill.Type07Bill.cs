/*
 * Draws the variable text of a bill sheet and handles a print-page event that lays out several
 * sheets on one page. The three bill-drawing methods share one layout coordinate system: x
 * positions are multiplied by width/BILL_YOKO and y positions by height/10500, then offset by left
 * and top, and font sizes are scaled by strMag/100. The title method prints the header text,
 * period, customer, tax summary and day headers. The amount method prints the totals row, and the
 * data method fills the item grid and may add a points line, using the same registry test the
 * title method uses to move its tax rows. ChkWeekly and ChkDouble choose the column spacing and
 * the period format. prnPageType08 walks every slot of the page and calls each section's outline
 * and data printers with slot-specific offsets.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using telmerel;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Draws the header area of one sheet in this order: title, three message lines, billing
        /// period, customer name, address, then either the tax summary rows or the customer code,
        /// and finally the day-number and weekday headers. Each position is a layout coordinate
        /// scaled by X_MAG or Y_MAG and offset by left or top.
        /// </summary>
        public void prnPageType07_Title_Bill(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode)
        {
            // The sheet height always spans 10500 layout units whatever the target height, so a
            // row such as 8680 lands at the same relative place on any device; each coordinate is
            // truncated to int only after scaling.
            var X_MAG = width / BILL_YOKO;
            var Y_MAG = height / (double)(105.0 * 100.0);
            // strMag is a percentage: 100 keeps the nominal point sizes, while 80 would turn the
            // 10-point message font into 8 points.
            var cMag = strMag / (float)100.0;
            float defLet = 13;
            // TITLEMAGNIFICATION is a percentage of the 13-point base, so 150 gives 19.5 points; a
            // zero, negative or unparsable value leaves 13 unchanged.
            float reghLet = v6.floatValue(v6._getini(pReg, "TITLEMAGNIFICATION"));
            if (reghLet > 0) defLet = defLet * reghLet / 100;
            // The title is skipped entirely when the scaled size is 3 or less, which happens for
            // any magnification up to about 23 percent: a setting of 20 gives 2.6 points, so
            // nothing is drawn.
            if (defLet > 3)
            {
                // TITLETOPMARGIN is read in hundreds of layout units and added to row 440, so a
                // setting that parses to 2 lowers the title by 200 units.
                var reghot = v6.doubleValue(v6._getini(pReg, "TITLETOPMARGIN")) * 100;
                using (var f = new System.Drawing.Font(this.mincyoFont, (defLet) * cMag, FontStyle.Bold))
                {
                    g.DrawString(s.title, f, System.Drawing.Brushes.Black, (float)(left + (int)((300) * X_MAG)), (float)(top + (int)((reghot + 440) * Y_MAG)));
                }
            }
            {
                var f = this.mincyoFont;
                // Default text is the three configured messages, with colours parsed from their
                // strings and black as the fallback; the font name comes from the WNDBILL FONT
                // setting.
                var m1 = s.message1;
                var m2 = s.message2;
                var m3 = s.message3;
                var m1c = v6.rgbFromStr(s.messageColor1, Color.Black);
                var m2c = v6.rgbFromStr(s.messageColor2, Color.Black);
                var m3c = v6.rgbFromStr(s.messageColor3, Color.Black);
                string pmincyoFont = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\WNDBILL", "FONT");
                // If any of the sub-title or bank fields has text, all three lines are replaced as
                // a set: sub-title 1, sub-title 2, and the bank name joined to the branch name.
                // Colours are forced to black and the font becomes the mincyoFont name, so a
                // replacement line that is empty prints nothing rather than falling back to the
                // message.
                if (s.titleSub1.Length > 0 || s.titleSub2.Length > 0 || s.bankName.Length > 0 || s.bankShitenName.Length > 0)
                {
                    m1 = s.titleSub1;
                    m2 = s.titleSub2;
                    m3 = s.bankName;
                    if (s.bankShitenName.Length > 0)
                    {
                        // The space is inserted only when a bank name comes before the branch, so
                        // a branch on its own prints without a leading blank.
                        if (m3.Length > 0) m3 += " ";
                        m3 += s.bankShitenName;
                    }
                    m1c = Color.Black;
                    m2c = Color.Black;
                    m3c = Color.Black;
                    f = this.mincyoFont;
                    pmincyoFont = f;
                }
                // All three lines share one 10-point font and start at x 8700, stepping down the
                // page at rows 450, 820 and 1200. Each line gets its own brush so that the colours
                // can differ.
                using (var newfont = new System.Drawing.Font(pmincyoFont, 10 * cMag))
                {
                    using (var drawBrush = new System.Drawing.SolidBrush(m1c))
                    {
                        g.DrawString(m1, newfont, drawBrush,
                        (float)(left + (int)((8700) * X_MAG)),
                        (float)(top + (int)((450) * Y_MAG)));
                    }
                    using (var drawBrush = new System.Drawing.SolidBrush(m2c))
                    {
                        g.DrawString(m2, newfont, drawBrush,
                        (float)(left + (int)((8700) * X_MAG)),
                        (float)(top + (int)((820) * Y_MAG)));
                    }
                    using (var drawBrush = new System.Drawing.SolidBrush(m3c))
                    {
                        g.DrawString(m3, newfont, drawBrush,
                        (float)(left + (int)((8700) * X_MAG)),
                        (float)(top + (int)((1200) * Y_MAG)));
                    }
                }
            }
            // Month form, used when both ChkWeekly and ChkDouble return true. It prints a label in
            // the background-string brush and the period as the last two digits of the zero-padded
            // year, a slash, and the two-digit month.
            if (ChkWeekly(s) && ChkDouble(s))
            {
                using (var f = new System.Drawing.Font(this.gothicFont, 8 * cMag, FontStyle.Bold))
                {
                    g.DrawString("月分", f, this.backGroundStringPen,
                    (float)(left + (int)((7500) * X_MAG)),
                    (float)(top + (int)((830) * Y_MAG)));
                    // ToString("0000") pads the year to four digits, so Substring(2,2) always has
                    // characters to take.
                    var ss = s.y.ToString("0000").Substring(2,2)+"/"+s.m.ToString("00");
                    using (var f1 = new System.Drawing.Font(this.mincyoFont, 9 * cMag, FontStyle.Bold))
                    {
                        g.DrawString(ss, f1, System.Drawing.Brushes.Black,
                        (float)(left + (int)((6250) * X_MAG)),
                        (float)(top + (int)((800) * Y_MAG)));
                    }
                }
            }
            else
            {
                // Range form: the start and end dates are printed on separate rows, each as
                // characters 5 to 9 of the date string, which assumes the month and day sit at the
                // end of a ten-character value. The tilde follows the start date, or precedes the
                // end date only when there is no valid start, so exactly one tilde appears
                // whenever at least one date is valid.
                using (var f = new System.Drawing.Font(this.mincyoFont, 9 * cMag, FontStyle.Bold))
                {
                    if (v6.isDate(s.date1))
                    {
                        g.DrawString(s.date1.Substring(5,5) +"～", f, System.Drawing.Brushes.Black,
                        (float)(left + (int)((6400) * X_MAG)),
                        (float)(top + (int)((700) * Y_MAG)));
                    }
                    if (v6.isDate(s.date2))
                    {
                        string ss = "";
                        if (!v6.isDate(s.date1)) ss += "～";
                        ss += s.date2.Substring(5, 5);
                        g.DrawString(ss, f, System.Drawing.Brushes.Black,
                        (float)(left + (int)((6800) * X_MAG)),
                        (float)(top + (int)((950) * Y_MAG)));
                    }
                }
            }
            // Shrink-to-fit: the loop tries 13.5 points down to 3.5 in half-point steps (21 sizes)
            // and draws the name at the first size whose measured width is under RECEIPT_YOKO
            // layout units. The name is right-aligned to end at x 5600. If even 3.5 points is too
            // wide, the name is not printed at all.
            for (var letter = 13.5f; letter > 3; letter -= 0.5f)
            {
                using (var newfont = new System.Drawing.Font(this.mincyoFont, letter * cMag, FontStyle.Bold))
                {
                    using (var format = new StringFormat())
                    {
                        SizeF letLen = g.MeasureString(s.tksName, newfont, DATAMAX, format);
                        if (letLen.Width < (RECEIPT_YOKO * X_MAG))
                        {
                            g.DrawString(s.tksName, newfont, System.Drawing.Brushes.Black,
                            (float)(left + (int)((5600) * X_MAG - letLen.Width)),
                            (float)(top + (int)((900) * Y_MAG)));
                            break;
                        }
                    }
                }
            }
            // The address is wrapped in parentheses and right-aligned to end at x 6400; it is
            // measured for alignment only and is never shrunk.
            if (s.addr.Length > 0)
            {
                using (var newfont = new System.Drawing.Font(this.mincyoFont, 8.5f * cMag))
                {
                    using (var format = new StringFormat())
                    {
                        SizeF letLen = g.MeasureString("(" + s.addr + ")", newfont, DATAMAX, format);
                        g.DrawString("(" + s.addr + ")", newfont, System.Drawing.Brushes.Black,
                        (float)(left + (int)((6400) * X_MAG - letLen.Width)),
                        (float)(top + (int)((1370) * Y_MAG)));
                    }
                }
            }
            // The tax summary is printed only when the end date string sorts at or after the fixed
            // cutoff and invoice mode is on; otherwise the customer code goes in this area. The
            // test is a string comparison, so it follows date order only when both sides use the
            // same zero-padded layout.
            if (string.Compare(s.date2, "2019/10/01")>=0 && db.Tax.InvoiceMode())
            {
                using (var newfont = new System.Drawing.Font(this.mincyoFont, 8.5f * cMag))
                {
                    // Each MINVOICE becomes one printed row of four columns: a label, the taxable
                    // amount, the tax word, and the tax amount.
                    var list = new List<MINVOICE>();
                    // A non-zero s4a adds two rows: the note saying that marked items are
                    // reduced-rate, then the s3a/s4a line labelled with Tax1's rate. Both checks
                    // test s4a, so the note never appears without that rate line.
                    if (v6.decimalValue(v6.getNumStr(s.s4a)) != 0)
                    {
                        list.Add(new MINVOICE() { str1 = "※は軽減税率対象です。", str2 = "", str3 = "", str4 = "" });
                    }
                    if (v6.decimalValue(v6.getNumStr(s.s4a)) != 0)
                    {
                        list.Add(new MINVOICE() { str1 = db.Tax.Tax1("").ToString()+"%対象", str2 = v6.setNumStringTxt2(s.s3a)+"円", str3 = "消費税", str4 = v6.setNumStringTxt2(s.s4a)+"円" });
                    }
                    // The s4b row uses Tax2's rate for the cutoff date. With both amounts zero the
                    // list is empty and this branch draws nothing, not even the customer code.
                    if (v6.decimalValue(v6.getNumStr(s.s4b)) != 0)
                    {
                        list.Add(new MINVOICE() { str1 = db.Tax.Tax2("2019/10/01").ToString()+"%対象", str2 = v6.setNumStringTxt2(s.s3b) + "円", str3 = "消費税", str4 = v6.setNumStringTxt2(s.s4b) + "円" });
                    }
                    // ypos is added after scaling, so it is in device units. When the points line
                    // is printed, the rows move down 16 to clear the points line that
                    // prnPageType07_Data_Bill prints at row 8680.
                    double ypos = 0;
                    // taxRowY is the vertical base row of the first tax line.
                    float taxRowY = 8734;
                    if (db.Tks.GetPointMode(s.tksCode) && v6.intValue(v6._getini(_501_PrnBill.pReg, "POINT")) != 2)
                    {
                        ypos = 16;
                    }
                    // Rows are 12 device units apart. With both rates present and the points line
                    // shown, the note prints at base+16, the reduced-rate line at base+28 and the
                    // standard line at base+40, all in device units added after scaling row 8734.
                    foreach (var i in list)
                    {
                        g.DrawString(i.str1, newfont, System.Drawing.Brushes.Black,
                            (float)(left + (int)((300) * X_MAG)),
                            (float)(top + (int)(taxRowY * Y_MAG + ypos)));
                        g.DrawString(v6.prnRightStr(i.str2, 10), newfont, System.Drawing.Brushes.Black,
                            (float)(left + (int)((2500) * X_MAG)),
                            (float)(top + (int)(taxRowY * Y_MAG + ypos)));
                        g.DrawString(i.str3, newfont, System.Drawing.Brushes.Black,
                            (float)(left + (int)((4600) * X_MAG)),
                            (float)(top + (int)(taxRowY * Y_MAG + ypos)));
                        g.DrawString(v6.prnRightStr(i.str4, 8), newfont, System.Drawing.Brushes.Black,
                            (float)(left + (int)((6200) * X_MAG)),
                            (float)(top + (int)(taxRowY * Y_MAG + ypos)));
                        ypos += 12;
                    }
                }
            } else{ 
                // Without the tax summary, the customer code prints as (No.code) at x 300, row
                // 8680, which is the same row where the points line prints at x 2900.
                using (var newfont = new System.Drawing.Font(this.mincyoFont, 10 * cMag))
                {
                    using (var format = new StringFormat())
                    {
                        g.DrawString("(No." + s.tksCode + ")", newfont, System.Drawing.Brushes.Black,
                        (float)(left + (int)((300) * X_MAG)),
                        (float)(top + (int)((8680) * Y_MAG)));
                    }
                }
            }

            using (var newfont = new System.Drawing.Font(this.mincyoFont, (10) * cMag))
            {
                // Day headers get one column per entry of s.date, and the loop stops at the first
                // entry that sorts after date2. Invalid entries are skipped but still take up
                // their column, so positions stay tied to the index.
                for (int i = 0; s.date[i].CompareTo(s.date2) <= 0 && i < 31; i++)
                {
                    if (v6.isDate(s.date[i]))
                    {
                        // Characters 8 and 9 of the date string are the day of the month; parsing
                        // to int drops any leading zero before prnRightStr pads the value to width
                        // 2.
                        int days = v6.intValue(s.date[i].Substring(8,2));
                        string sn = v6.prnRightStr(days.ToString(), 2);
                        // This column grid is shared with prnPageType07_Data_Bill. Indexes 0 to 14
                        // go on the upper band starting at x 5785, and index 15 onwards on the
                        // lower band starting at x 430. Spacing is 765 when ChkWeekly returns true
                        // and 1530 otherwise. With 765, index 3 lands at 5785 + 3×765 = 8080 and
                        // index 16 at 430 + 765 = 1195.
                        Int32 ama = 1530;
                        if (ChkWeekly(s)) ama = 765;
                        Int32 amax = 430 + (i - 15) * ama;
                        // Header rows: the day number prints at 1720 on the upper band or 4680 on
                        // the lower band, and the weekday string prints 430 units below it.
                        Int32 amay = 4680;
                        if (i < 15)
                        {
                            amax = 5785 + i * ama;
                            amay = 1720;
                        }
                        string swk = v6.getWeekDayStr(s.date[i], "");
                        using (System.Drawing.Brush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                        {
                            using (System.Drawing.Brush drawBrushblue = new System.Drawing.SolidBrush(System.Drawing.Color.Blue))
                            {
                                using (System.Drawing.Brush drawBrushred = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
                                {
                                    System.Drawing.Brush strBrush = drawBrush;
                                    // colorMode 2 prints every header in black. Otherwise a
                                    // holiday reported by calc.chkHoliday is red even on weekday
                                    // 6, and only non-holidays fall through to weekday number 0
                                    // (red) or 6 (blue).
                                    if (colorMode != 2)
                                    {
                                        if (calc.chkHoliday(s.date[i]))
                                        {
                                            strBrush = drawBrushred;
                                        }
                                        else
                                        {
                                            switch (v6.getWeekDayNumber(s.date[i]))
                                            {
                                                case 0: strBrush = drawBrushred; break;
                                                case 6: strBrush = drawBrushblue; break;
                                            }
                                        }
                                    }
                                    g.DrawString(sn, newfont, strBrush,
                                    (float)(left + (int)((amax) * X_MAG)),
                                    (float)(top + (int)((amay) * Y_MAG)));
                                    g.DrawString(swk, newfont, strBrush,
                                    (float)(left + (int)((amax) * X_MAG)),
                                    (float)(top + (int)((amay + 430) * Y_MAG)));
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Draws the totals row. The previous-bill, payment and carry-over boxes appear only when
        /// GetZandakaPrn is true for the customer, while the current-charge, tax and grand-total
        /// boxes are always considered. Each value is right-aligned by subtracting its measured
        /// width from a fixed right edge.
        /// </summary>
        public void prnPageType07_Kingaku_Bill(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            var X_MAG = width / BILL_YOKO;
            var Y_MAG = height / (double)(105.0 * 100.0);
            var cMag = strMag / (float)100.0;

            /* 前回繰金額ゼロ表示 */
            _010_Module.ZANDAKAZEROMODE zeroMode = md.zandakaZeroMode();

            using (var newfont = new System.Drawing.Font(this.mincyoFont, 8.5f * cMag))
            {
                using (var newfontK = new System.Drawing.Font(this.mincyoFont, 10.5f * cMag))
                {
                    using (var newfont20 = new System.Drawing.Font(this.mincyoFont, 18 * cMag, FontStyle.Bold))
                    {
                        using (var format = new StringFormat())
                        {
                            if (db.Tks.GetZandakaPrn(s.tksCode))
                            {
                                // Labels sit at row 7700 and values at row 8130. Right edges:
                                // previous bill 2800, payment 5500, carry-over 7800, then current
                                // charge 10100 and tax 11700.
                                g.DrawString("前回ご請求額", newfont, System.Drawing.Brushes.Black,
                                (float)(left + (int)((350) * X_MAG)),
                                (float)(top + (int)((7700) * Y_MAG)));
                                // Every box makes the same three-way choice: a continued sheet
                                // shows the mask *,***,*** instead of the amount, a non-zero
                                // amount is formatted by setNumStringTxt, and zero falls to the
                                // zeroMode rule.
                                if (s.continued)
                                {
                                    string ss = "*,***,***";
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((2800) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else if (s.s0 != 0)
                                {
                                    string ss = v6.setNumStringTxt(s.s0.ToString());
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((2800) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else
                                {
                                    /* ゼロでも「ゼロ表示」設定の時は表示もする */
                                    if (zeroMode.S0 == false)
                                    {
                                        var ss = "0";
                                        SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                        g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                        (float)(left + (int)((2800) * X_MAG - size.Width)),
                                        (float)(top + (int)((8130) * Y_MAG)));
                                    }
                                }

                                g.DrawString("ご入金額", newfont, System.Drawing.Brushes.Black,
                                (float)(left + (int)((3400) * X_MAG)),
                                (float)(top + (int)((7700) * Y_MAG)));


                                if (s.continued)
                                {
                                    string ss = "*,***,***";
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((5500) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else if (s.s1 != 0)
                                {
                                    string ss = v6.setNumStringTxt(s.s1.ToString());
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((5500) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else
                                {
                                    /* ゼロでも「ゼロ表示」設定の時は表示する */
                                    if (zeroMode.S1 == false)
                                    {
                                        var ss = "0";
                                        SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                        g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                        (float)(left + (int)((5500) * X_MAG - size.Width)),
                                        (float)(top + (int)((8130) * Y_MAG)));
                                    }
                                }

                                g.DrawString("繰越額", newfont, System.Drawing.Brushes.Black,
                                (float)(left + (int)((6200) * X_MAG)),
                                (float)(top + (int)((7700) * Y_MAG)));
                                if (s.continued)
                                {
                                    string ss = "*,***,***";
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((7800) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else if (s.s2 != 0)
                                {
                                    string ss = v6.setNumStringTxt(s.s2.ToString());
                                    SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                    g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                    (float)(left + (int)((7800) * X_MAG - size.Width)),
                                    (float)(top + (int)((8130) * Y_MAG)));
                                }
                                else
                                {
                                    /* ゼロでも「ゼロ表示」設定の時は表示する */
                                    if (zeroMode.S2 == false)
                                    {
                                        var ss = "0";
                                        SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                        g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                        (float)(left + (int)((7800) * X_MAG - size.Width)),
                                        (float)(top + (int)((8130) * Y_MAG)));
                                    }
                                }
                            }

                            // The current charge s3 has no zero case, so a zero amount leaves its
                            // box blank regardless of zeroMode.
                            if (s.continued)
                            {
                                string ss = "*,***,***";
                                SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                (float)(left + (int)((10100) * X_MAG - size.Width)),
                                (float)(top + (int)((8130) * Y_MAG)));
                            }
                            else if (s.s3 != 0)
                            {
                                string ss = v6.setNumStringTxt(s.s3.ToString());
                                SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                (float)(left + (int)((10100) * X_MAG - size.Width)),
                                (float)(top + (int)((8130) * Y_MAG)));
                            }

                            /* 消費税 */
                            if (s.continued)
                            {
                                string ss = "*,***";
                                SizeF size = g.MeasureString(ss, newfontK, DATAMAX, format);
                                g.DrawString(ss, newfontK, System.Drawing.Brushes.Black,
                                (float)(left + (int)((11700) * X_MAG - size.Width)),
                                (float)(top + (int)((8130) * Y_MAG)));
                            }
                            else if (s.s4.Length > 0)
                            {
                                SizeF size = g.MeasureString(s.s4, newfontK, DATAMAX, format);
                                // s4 arrives already formatted as a string. When it contains an
                                // opening parenthesis, its right edge moves from 11700 to 11800,
                                // which is 100 layout units further right.
                                int x_pos = 11700;
                                if (s.s4.Contains("("))
                                {
                                    x_pos = 11800;
                                }
                                g.DrawString(s.s4, newfontK, System.Drawing.Brushes.Black,
                                (float)(left + (int)((x_pos) * X_MAG - size.Width)),
                                (float)(top + (int)((8130) * Y_MAG)));
                            }

                            // The grand total s5 uses the 18-point bold font at row 7760, above
                            // the 8130 row of the other boxes. A continued sheet masks it, and
                            // zero leaves it blank.
                            if (s.continued)
                            {
                                string ss = "*,***,***";
                                SizeF size = g.MeasureString(ss, newfont20, DATAMAX, format);
                                g.DrawString(ss, newfont20, System.Drawing.Brushes.Black,
                                (float)(left + (int)((17000) * X_MAG - size.Width)),
                                (float)(top + (int)((7760) * Y_MAG)));
                            }
                            else if (s.s5 != 0)
                            {
                                string ss = v6.setNumStringTxt(s.s5.ToString());
                                SizeF size = g.MeasureString(ss, newfont20, DATAMAX, format);
                                g.DrawString(ss, newfont20, System.Drawing.Brushes.Black,
                                (float)(left + (int)((17000) * X_MAG - size.Width)),
                                (float)(top + (int)((7760) * Y_MAG)));
                            }

                        }
                    }
                }
            }
        }
        /// <summary>
        /// Fills the item grid. For each row up to maxLine that has data, it prints the item name,
        /// one cell per billed day, then the count, unit price and amount columns; after the grid
        /// it may print the points line. Point items (checkPointItem with pConditions) get blank
        /// day cells and count, and (P) in the unit-price column.
        /// </summary>
        public void prnPageType07_Data_Bill(int left, int top, int width, int height, System.Drawing.Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode, _012_Point.POINTCONDITIONS pConditions)
        {
            var X_MAG = width / BILL_YOKO;
            var Y_MAG = height / (double)(105.0 * 100.0);
            var cMag = strMag / (float)100.0;

            // STR_KYUHAI and STR_KAIYAKU are the texts printed for CANCEL and STOP_START cells.
            // Each cell's text is also compared against them to choose red or green.
            string STR_KYUHAI = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "STR_KYUHAI");
            string STR_KAIYAKU = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "STR_KAIYAKU");

            // All cells use one 10-point font, and the four brushes are created once per call and
            // shared by every row and cell.
            using (var newfont = new System.Drawing.Font(this.mincyoFont, 10 * cMag))
            {
                using (var format = new StringFormat())
                {
                    using (System.Drawing.Brush drawBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black))
                    {
                        using (System.Drawing.Brush drawBrushblue = new System.Drawing.SolidBrush(System.Drawing.Color.Blue))
                        {
                            using (System.Drawing.Brush drawBrushred = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
                            {
                                using (System.Drawing.Brush drawBrushgreen = new System.Drawing.SolidBrush(System.Drawing.Color.Green))
                                {
                                    // Rows at or beyond mDataSize are skipped, so maxLine only
                                    // caps how many rows one sheet can print.
                                    for (int i = 0; i < this.maxLine; i++)
                                    {
                                        if (i < s.mDataSize)
                                        {
                                            // Row i's name sits at 1730 + 840 + i×430, so row 2 is
                                            // at 3430, the same row as its upper-band day cells.
                                            int amay = 1730 + 840 + i * 430;/* 1730:マージン */
                                            var itemName = s.mData[i].itemName;
                                            // Names wider than 19 by lenB are narrowed with
                                            // vbStrNarrow and then cut to 19; names already within
                                            // 19 are left unchanged.
                                            if (v6.lenB(itemName) > 19)
                                            {
                                                itemName = v6.prnLeftStr(v6.vbStrNarrow(itemName), 19);
                                            }
                                            // While the tax summary is active, items with tax mode
                                            // 1 or 3 get the (※) mark that matches the
                                            // reduced-rate note printed by
                                            // prnPageType07_Title_Bill. The text is narrowed and
                                            // cut to 21 by prnLeftStr.
                                            if (string.Compare(s.date2, "2019/10/01") >= 0 && db.Tax.InvoiceMode())
                                            {
                                                var taxmode = db.Item.GetTaxMode(s.mData[i].itemCode);
                                                if (taxmode == 1 ||
                                                    taxmode == 3)
                                                {
                                                    itemName = v6.prnLeftStr(v6.vbStrNarrow(itemName) + "(※)", 21);
                                                }
                                            }
                                            g.DrawString(itemName, newfont, System.Drawing.Brushes.Black,
                                            (float)(left + (int)((380) * X_MAG)),
                                            (float)(top + (int)((amay) * Y_MAG)));

                                            // Cells use the same column walk as the headers in
                                            // prnPageType07_Title_Bill, so cell j sits under
                                            // header j.
                                            for (int j = 0; s.date[j].CompareTo(s.date2) <= 0 && j < 31; j++)
                                            {
                                                if (v6.isDate(s.date[j]))
                                                {
                                                    string kdt = "";
                                                    // Cell text is blank for point items. Otherwise it
                                                    // depends on this item's edit kind for day j: CANCEL
                                                    // shows STR_KYUHAI only for a non-zero quantity,
                                                    // STOP shows nothing, BILL shows the item's own date
                                                    // string for that day, STOP_START shows STR_KAIYAKU,
                                                    // and any other kind shows the quantity when it is
                                                    // non-zero.
                                                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                                    {
                                                        kdt = "";
                                                    }
                                                    else
                                                    {
                                                        double dt = v6.doubleValue(s.mData[i].data[j]);
                                                        switch (s.mData[i].edit[j])
                                                        {
                                                            case _008_Calc.KEIYAKUDATATYPE.CANCEL:
                                                                if (dt != 0)
                                                                {
                                                                    kdt = STR_KYUHAI;
                                                                }
                                                                break;
                                                            case _008_Calc.KEIYAKUDATATYPE.STOP:
                                                                break;
                                                            case _008_Calc.KEIYAKUDATATYPE.BILL:
                                                                kdt = s.mData[i].date[j];
                                                                break;
                                                            case _008_Calc.KEIYAKUDATATYPE.STOP_START:
                                                                kdt = STR_KAIYAKU;
                                                                break;
                                                            default:
                                                                if (dt != 0)
                                                                {
                                                                    // The double is printed without a format, so a
                                                                    // quantity of 2 shows as 2 and 1.5 shows as 1.5.
                                                                    kdt = dt.ToString();
                                                                }
                                                                break;
                                                        }
                                                    }
                                                    var ama = 1530;
                                                    if (ChkWeekly(s)) ama = 765;
                                                    Int32 amax = 430 + (j - 15) * ama;
                                                    // Cell rows are 4710 + 840 + i×430 on the lower
                                                    // band, replaced by 1730 + 840 + i×430 when j is on
                                                    // the upper band.
                                                    amay = 4710 + 840 + i * 430;
                                                    if (j < 15)
                                                    {
                                                        amax = 5785 + j * ama;
                                                        amay = 1730 + 840 + i * 430;
                                                    }
                                                    // mojikesa shifts the text horizontally by its
                                                    // length: 1 character +120, 2 characters 0, 3
                                                    // characters -120, and n of 4 or more (n-3)×-220.
                                                    // For example, a 5-character value moves 440 units
                                                    // left.
                                                    int mojikesa = 0;
                                                    switch (kdt.Length)
                                                    {
                                                        case 0:
                                                        case 2:
                                                            break;
                                                        case 1:
                                                            mojikesa = 120;
                                                            break;
                                                        case 3:
                                                            mojikesa = -120;
                                                            break;
                                                        default:
                                                            mojikesa = (kdt.Length - 3) * -220;
                                                            break;
                                                    }
                                                    // Colour precedence: colorMode 2 means all black;
                                                    // otherwise STR_KYUHAI text is red, STR_KAIYAKU text
                                                    // is green, and anything else takes the day's
                                                    // holiday or weekday colour as in the headers.
                                                    System.Drawing.Brush strBrush = drawBrush;
                                                    if (colorMode != 2)
                                                    {
                                                        if (kdt.Equals(STR_KYUHAI))
                                                        {
                                                            strBrush = drawBrushred;
                                                        }
                                                        else if (kdt.Equals(STR_KAIYAKU))
                                                        {
                                                            strBrush = drawBrushgreen;
                                                        }
                                                        else if (calc.chkHoliday(s.date[j]))
                                                        {
                                                            strBrush = drawBrushred;
                                                        }
                                                        else
                                                        {
                                                            switch (v6.getWeekDayNumber(s.date[j]))
                                                            {
                                                                case 0: strBrush = drawBrushred; break;
                                                                case 6: strBrush = drawBrushblue; break;
                                                            }
                                                        }
                                                    }
                                                    g.DrawString(kdt, newfont, strBrush,
                                                    (float)(left + (int)((amax + mojikesa) * X_MAG)),
                                                    (float)(top + (int)((amay) * Y_MAG)));
                                                }
                                            }

                                            // The count, price and amount columns always use the
                                            // lower-band row for item i, 4710 + 840 + i×430,
                                            // whichever band the day cells used.
                                            amay = 4710 + 840 + i * 430;
                                            // HONSUPRN and TANKAPRN are read again for every
                                            // printed row. Values outside 1 to 2 are treated as 1,
                                            // and only 1 prints the column.
                                            var itsMode = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                                            if (itsMode<1 || itsMode>2) itsMode = 1;

                                            /* 内訳印刷 本数欄*/
                                            if (itsMode==1)
                                            {
                                                // The count prints only when totalCount is non-zero,
                                                // right-aligned at 13250. hasMoreColumn replaces it
                                                // with --, and a point item blanks it; the point
                                                // check wins because it runs last.
                                                var kensu = s.mData[i].totalCount();
                                                if (kensu != 0)
                                                {
                                                    string strNumV = kensu.ToString();
                                                    if (s.hasMoreColumn) strNumV = "--";
                                                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions)) strNumV = "";
                                                    SizeF numLen = g.MeasureString(strNumV, newfont, DATAMAX, format);
                                                    g.DrawString(strNumV, newfont, System.Drawing.Brushes.Black,
                                                    (float)(left + (int)((13250) * X_MAG - numLen.Width)),
                                                    (float)(top + (int)((amay) * Y_MAG)));
                                                }
                                            }

                                            var htsMode = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                                            if (htsMode<1 || htsMode > 2) htsMode = 1;

                                            /* 内訳印刷 単価欄*/
                                            if (htsMode ==1 && s.mData[i].tanka != 0)
                                            {
                                                // The unit price is right-aligned at 14700 and
                                                // skipped when tanka is zero; point items show (P)
                                                // in its place.
                                                string strNumV = s.mData[i].tanka.ToString();
                                                if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions)) strNumV = "(P)";
                                                SizeF numLen = g.MeasureString(strNumV, newfont, DATAMAX, format);
                                                g.DrawString(strNumV, newfont, System.Drawing.Brushes.Black,
                                                (float)(left + (int)((14700) * X_MAG - numLen.Width)),
                                                (float)(top + (int)((amay) * Y_MAG)));
                                            }

                                            /* 内訳印刷 金額欄*/
                                            var kin = s.mData[i].kingaku();
                                            // The amount is formatted by setNumStringTxt and
                                            // right-aligned at 16950. hasMoreColumn masks it, a
                                            // zero amount leaves the cell blank, and point items
                                            // still print their amount.
                                            if (kin!=0)
                                            {
                                                string strNumV = v6.setNumStringTxt(kin.ToString());
                                                if (s.hasMoreColumn) strNumV = "*,***,***";
                                                SizeF numLen = g.MeasureString(strNumV, newfont, DATAMAX, format);
                                                g.DrawString(strNumV, newfont, System.Drawing.Brushes.Black,
                                                (float)(left + (int)((16950) * X_MAG - numLen.Width)),
                                                (float)(top + (int)((amay) * Y_MAG)));
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // The points line is printed only for customers with point mode on, and never when the
            // POINT setting is 2. prnPageType07_Title_Bill applies the same test to move the tax
            // rows down. The stored value persists, so later sheets see it too.
            if (db.Tks.GetPointMode(s.tksCode) && v6.intValue(v6._getini(_501_PrnBill.pReg, "POINT")) != 2)
            {
                // Writing 1 never changes the outcome of the != 2 test that guards this block.
                v6._putini(_501_PrnBill.pReg, "POINT", "1");
                using (var newfont = new System.Drawing.Font(this.mincyoFont, 10 * cMag))
                {
                    // This-period points are p3 minus p2, and cumulative points are p4, each
                    // parsed with intValue. For example, p2 = 120, p3 = 150 and p4 = 900 prints
                    // [今回P:30 累計P:900].
                    g.DrawString("[今回P:" + (v6.intValue(s.p3) - v6.intValue(s.p2)).ToString() +
                        " 累計P:" + (v6.intValue(s.p4)).ToString()+"]", newfont, System.Drawing.Brushes.Black,
                    (float)(left + (int)((2900) * X_MAG)),
                    (float)(top + (int)((8680) * Y_MAG)));
                }
            }
        }

        /// <summary>
        /// Returns false only when the weekly payment option is enabled and the span from date1 to
        /// date2, counted with the +1 for both ends, is under 15 days; a dateDiff of 6 counts as 7
        /// and gives false. A true result selects 765-unit columns and, together with ChkDouble,
        /// the month label.
        /// </summary>
        private bool ChkWeekly(_008_Calc.K_SEIKYUDATATYPE s)
        {
            bool b = true;
            if (md.weeklyPaymentOptEnabled() && v6.dateDiff(s.date1, s.date2) + 1 < 15)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// Returns false only when the double-payment option is enabled and the customer's
        /// close-day mode is 3; in every other case it returns true.
        /// </summary>
        private bool ChkDouble(_008_Calc.K_SEIKYUDATATYPE s)
        {
            bool b = true;
            if (md.doublePaymentOptEnabled() && db.Tks.GetCloseDayMode(s.tksCode) == 3)
            {
                b = false;
            }
            return b;
        }

        /// <summary>
        /// PrintPage handler: it prints every slot up to PrnMax in one call and sets HasMorePages
        /// to false, so the document ends after this page. Coordinates are in display units. ofsx
        /// and ofsy start as half the unprintable border, are reduced by the configured margins,
        /// and are then subtracted from each section's position.
        /// </summary>
        private void prnPageType08(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Graphics g = e.Graphics;
  
            g.PageUnit = System.Drawing.GraphicsUnit.Display;
            Int32 pawid = e.PageBounds.Width;
            Int32 paheig = e.PageBounds.Height;
            Int32 ofsx = (Int32)((pawid - g.VisibleClipBounds.Width) / 2);
            Int32 ofsy = (Int32)((paheig - g.VisibleClipBounds.Height) / 2);
         
            /* 印刷位置を左と縦の比率を合わせて3-5mm手前へ引いた。 */
            double xm = (double)pawid / (double)YOKO;
            // xm spreads YOKO layout units across the page width, and ym makes formatMaxLine
            // sheets of TATE units each fill the page height.
            double ym = (double)paheig / (double)(TATE * this.formatMaxLine);
            // Margins are multiplied by 100 before scaling, so a margin of 3 means 300 layout
            // units.
            ofsx -= (int)(this.leftMargin * 100 * xm);
            ofsy -= (int)(this.topMargin * 100 * ym);

            e.HasMorePages = false;
            // This local buf holds shop-name template entries read from BILLPREFERENCE.TXT in the
            // data path, and bufMax is filled alongside it; both are passed whole to the shop-name
            // printers. this.buf[i] is a different array, holding the billing record for slot i.
            var buf = new SHOPNAMETMPLATETYPE[DATAMAX];
            int bufMax = 0;
            preference_read(db.datapath() + @"\BILLPREFERENCE.TXT", ref buf, ref bufMax);

            /* ポイント印字条件を読み込む */
            _012_Point.POINTCONDITIONS pConditions = db.Point.getConditions();

            var fontMag = 100;

            int sumtop = 0;
            int sumtom = 0;
            int sumtom2 = 0;

            for (int i = 0; i < this.pd.PrnMax; i++)
            {
                // The slot top is the page height divided evenly by formatMaxLine, minus ofsy,
                // minus sumtop. Because sumtop grows by about 300 layout units per slot, each
                // later slot is pulled up a further 300 units; slot 2 starts two slot-heights
                // down, less ofsy and about 600 units.
                int nowtop = paheig / this.formatMaxLine * i - ofsy - sumtop;
                int nowheight = (int)(ym * (this.TATE - 240));    /* 240:マージン */
                bool done = true;
                // A whitePaper record is skipped only when data printing is on; when only outlines
                // are printed, every slot is drawn.
                if (this._dataPrint == true && this.buf[i].whitePaper == true)
                {
                    done = false;
                }

                // Three sections sit side by side in layout units: payment from x 500 (6100 wide),
                // receipt from 6600 (7200 wide) and bill from 13700 (16100 wide). Each starts 50
                // units above the slot top and is TATE less 240 tall.
                if (done)
                {
                    {
                        /* 土地用領収書 */
                        prnPageType08_OutLine_Payment(0 - ofsx + (int)(xm * 500), nowtop - (int)(ym * 50), (int)(xm * 6100), nowheight, g, fontMag, this.buf[i]);
                        if (this._dataPrint == true)
                        {
                            prnPageType08_Data_Payment(0 - ofsx + (int)(xm * 500), nowtop - (int)(ym * 50), (int)(xm * 6100), nowheight, g, fontMag, this.buf[i], pConditions);
                        }
                        if (this._dataPrint == true)
                        {
                         db.Tks.GetZandakaPrn(this.buf[i].tksCode);
                        }
                        else
                        {
                            int zmode = v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "ZENKAIZANDAKA"));
                            if (zmode < 1 || zmode > 2) zmode = 1;
                        }

                        /* 領収書部分 */
                        prnPageType08_OutLine_Receipt((int)(xm * 6600) - ofsx, nowtop - (int)(ym * 50), /* 50:線を四角の中に置くため */
                        (int)(xm * 7200), nowheight, false,
                        g, fontMag, this.buf[i], 
                        v6.intValue(v6._getini(_501_PrnBill.pReg,"RECEIPT")),
                        v6._getini(_501_PrnBill.pReg, "RECEIPTSTRING"));

                        // A SHOPNAME value of 2 suppresses the shop-name block on both the receipt
                        // and the bill. The receipt block is lowered by sumtom plus sumtom2, 350
                        // units per slot index, and the bill block by sumtom alone, 250 units per
                        // slot index, relative to the other parts of the same slot.
                        if (v6.intValue(db.Sys.GetValue(_501_PrnBill.pReg, "SHOPNAME"))!=2)
                        {
                            receiptPageOutLine_data((int)(xm * 6600) - ofsx, nowtop - (int)(ym * (50 - sumtom - sumtom2)), (int)(xm * 7200), nowheight, g, fontMag, buf, bufMax, false, 0, 0, 0);
                        }

                        if (this._dataPrint == true)
                        {
                            prnPageType08_Data_Receipt((int)(xm * 6600) - ofsx, nowtop - (int)(ym * 50), (int)(xm * 7200), nowheight, g, fontMag, this.buf[i]);
                        }

                        /* 商品部分 */
                        prnPageType08_OutLine_Bill((int)(xm * 13700) - ofsx, nowtop - (int)(ym * 50),
                        (int)(xm * 16100), nowheight, false,
                        g, fontMag, this.buf[i]);

                        if (v6.intValue(db.Sys.GetValue(_501_PrnBill.pReg, "SHOPNAME"))!=2)
                        {
                            billPageOutLine_data((int)(xm * 13700) - ofsx, nowtop - (int)(ym * (50 - sumtom)), (int)(xm * 16100), nowheight, g, fontMag, buf, bufMax, false, 0, 0, 0);
                        }

                        // The bill's title, totals and grid are drawn only when data printing is
                        // on. The COLOR setting is read for each call and passed on as colorMode.
                        if (this._dataPrint == true)
                        {
                            prnPageType08_Title_Bill((int)(xm * 13700) - ofsx, nowtop - (int)(ym * 50),
                            (int)(xm * 16100), nowheight,
                            g, fontMag, this.buf[i],
                            v6.intValue(v6._getini(pReg, "COLOR")));
                            /* 金額部分 */
                            prnPageType08_Kingaku_Bill((int)(xm * 13700) - ofsx, nowtop - (int)(ym * 50),
                            (int)(xm * 16100), nowheight,
                            g, fontMag, this.buf[i]);
                            prnPageType08_Data_Bill((int)(xm * 13700) - ofsx, nowtop - (int)(ym * 50),
                            (int)(xm * 16100), nowheight,
                            g, fontMag, this.buf[i],
                            v6.intValue(v6._getini(pReg,"COLOR")),
                            pConditions);
                        }
                    }
                }
                // Offsets accumulate after each slot, so slot 0 has none and slot i carries i
                // steps of each; sumtop is truncated to int at every step.
                sumtop += (int)(ym * 300);
                sumtom += 250;
                sumtom2 += 100;
            }

        }

        /// <summary>
        /// Draws the background bitmap stretched over the given rectangle with high-quality bicubic
        /// scaling; the interpolation mode stays set on g for later drawing. Any exception is
        /// swallowed, so the page then prints without the background.
        /// </summary>
        public void prnPageType08_OutLine(int left, int top, int width, int height, System.Drawing.Graphics g)
        {

            var X_MAG = width / (double)29700;
            var Y_MAG = height / (double)(105.0 * 100.0);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
            try
            {
                using (System.Drawing.Bitmap res = Properties.Resources.sakuravanA4half)
                using (System.Drawing.Bitmap pbm = new System.Drawing.Bitmap(res))
                {
                    g.DrawImage(pbm, left, top, width, height);
                    pbm.Dispose();
                }
            }
            catch (System.Exception)
            {
            }
        }
    }
}

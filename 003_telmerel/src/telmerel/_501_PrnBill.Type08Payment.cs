/*
 * Draws one kind of bill page with GDI+. It has a receipt block, and a payment slip that is drawn
 * in two passes: one for the printed outline and labels, one for the customer data. Each method
 * maps fixed design units into the caller's rectangle through w = width / design width and h =
 * height / design height. The receipt uses a 7200-unit width, the slip uses 6100, and both use
 * 10500 for the height. Text that may be long is fitted by a shrink loop: try a size, measure it,
 * and step down 0.5 until it fits, drawing nothing if it still fails at 3. The slip's outline and
 * data passes share one grid, so they line up only when both are called with the same rectangle.
 */
using System;
using System.Drawing;
using MySql.Data.MySqlClient;
using System.Windows.Forms;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Draws the receipt's data: the title, the s.y/s.m stamp, the name, the address, the
        /// customer number and the amount. strMag is a percentage applied to every font size, so
        /// 100 keeps the sizes as written and 80 turns a 13-point title into 10.4.
        /// </summary>
        public void prnPageType08_Data_Receipt(int left, int top, int width, int height, Graphics g, int strMag,
            _008_Calc.K_SEIKYUDATATYPE s)
        {
            // The receipt grid is 7200 by 10500 design units. For example, width 720 gives w =
            // 0.1, so design x 3900 becomes 390 pixels.
            var w = (double)width / (double)7200;
            var h = (double)height / (double)10500;
            var n = (float)strMag / 100f;
            var f = (float)13;

            string receiptString = "領収書";
            string code = db.Tks.GetPaymentClass(s.tksCode);
            // The title gets the longer text only when this looked-up value equals 5. Any other
            // value, including what intValue returns for an empty code, keeps the plain title.
            int paymentClass = v6.intValue(db.PaymentClass.GetBankSetting(code));
            if (paymentClass == 5)
            {
                receiptString = "領収書(口座振替)";
            }


            // Each pass puts one space between every pair of characters of the current title. A
            // pass is kept only while v6.lenB of the result stays under 20, so the title is
            // widened as far as that limit allows. String lengths grow 3 → 5 → 9, because the
            // second pass also splits the spaces already inserted.
            if (v6.lenB(receiptString) < 20)
            {
                while (true)
                {
                    string rString = "";
                    for (int i = 0; i < receiptString.Length; i++)
                    {
                        if (rString.Length > 0)
                        {
                            rString += " ";
                        }
                        rString += receiptString.Substring(i, 1);
                    }
                    if (v6.lenB(rString) >= 20)
                    {
                        break;
                    }
                    // The last accepted string is the one that gets printed. The pass that reached
                    // the limit is discarded by the break above.
                    receiptString = rString;
                }
            }

            //領収書
            double nW = (double)(3900) * w;
            float py = (float)0;
            // The font starts at 13 and drops 0.5 per try. py adds 8 design units per try, so
            // smaller fonts sit lower. For example, the third try uses 12 points at design y 540 +
            // 16 = 556. If nothing fits before the size reaches 3, no title is drawn.
            for (; f > 3; py += 8, f -= (float)0.5)
            {
                using (Font sfont = new Font(gothicFont, f * n, FontStyle.Bold))
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        // The title is measured unwrapped against the DATAMAX layout width. Only
                        // the measured width is compared against the slot.
                        SizeF txW = g.MeasureString(receiptString, sfont, DATAMAX, sf);

                        if (nW > txW.Width)
                        {
                            // px is half the spare room. A 3900-unit slot at w = 0.1 is 390
                            // pixels, so a 250-pixel title gives px = 70.
                            int px = (int)((nW - txW.Width) / 2);
                            g.DrawString(receiptString, sfont, backGroundStringPen, (float)(left + (int)((double)(1650) * w) + px),
                                (float)(top + (int)((((float)540) + py) * h)));
                            break;
                        }
                    }
                }
            }

            var m = s.m;
            var a = s.y;
            //年月
            using (Font sfont = new Font(mincyoFont, (float)10 * n, FontStyle.Bold))
            {
                // a.ToString("0000") pads to four digits, so 5 prints as 0005. The second part is
                // whatever v6.prnRightStr returns for m with 2.
                g.DrawString(a.ToString("0000") + "/" + v6.prnRightStr(m.ToString(), 2),
                   sfont, Brushes.Black, (float)(left + (int)((double)(2350) * w)),
                   top + (int)((double)(1480) * h));
            }

            //お客様名称
            float px2 = (float)14;
            // An empty value from GetKeisyo falls back to "様". The name and this suffix are always
            // joined with one space.
            string keisyo = db.Tks.GetKeisyo(s.tksCode);
            if (keisyo.Length == 0)
            {
                keisyo = "様";
            }
            string nx = s.tksName + " " + keisyo;
            for (; px2 > 3; px2 -= (float)0.5)
            {
                using (Font sfont = new Font(mincyoFont, px2 * n, FontStyle.Bold))
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        SizeF txW = g.MeasureString(nx, sfont, DATAMAX, sf);

                        // The name is centred across the whole receipt width, 7200 units, starting
                        // from left itself rather than from an inner margin.
                        double nW2 = (double)(7200) * w;
                        if (txW.Width < nW2)
                        {
                            int px = (int)((nW2 - txW.Width) / 2);
                            g.DrawString(nx, sfont, Brushes.Black, (float)(left + px),
                                top + (int)((double)(3700) * h));
                            break;
                        }
                    }
                }
            }

            // The db address is preferred. s.addr is used only when the lookup returns an empty
            // string.
            string addr = db.Tks.GetAddr(s.tksCode);
            if (addr.Length == 0)
            {
                addr = s.addr;
            }
            float x5 = (float)10;
            for (; x5 > 3; x5 -= (float)0.5)
            {
                // Address text is regular weight, left-aligned at design x 300, and fitted into
                // 6600 units, starting from 10 points.
                using (Font sfont = new Font(mincyoFont, x5 * n))
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        SizeF txW = g.MeasureString(addr, sfont, DATAMAX, sf);

                        double nW2 = (double)(6600) * w;
                        if (txW.Width < nW2)
                        {

                            g.DrawString(addr, sfont, Brushes.Black, (float)(left + (int)((double)(300) * w)), top + (int)((double)(2950) * h));

                            break;
                        }
                    }
                }
            }

          
            // This customer-number line is drawn at a fixed 9 points, with no fitting loop.
            using (Font sfont = new Font(mincyoFont, 9 * n))
            {
                g.DrawString("お客様No." + s.tksCode + "  (" + s.hCourseCode + "-" + s.hCourseCount + ")", sfont, Brushes.Black, 
                    (float)(left + (int)((double)(300) * w)), (float)(top + (int)((double)(2350) * h)));
            }

            //請求額
            using (Font sfont = new Font(mincyoFont, 20 * n, FontStyle.Bold))
            {
                using (StringFormat sf = new StringFormat())
                {
                    // A continued bill prints a masked placeholder instead of a figure. When s.s5
                    // is zero and the bill is not continued, the amount area stays blank.
                    if (s.continued)
                    {
                        string st = "***,***";
                        SizeF sizef = g.MeasureString(st, sfont, DATAMAX, sf);
                        g.DrawString(st, sfont, Brushes.Black, (float)(left + (int)((double)(6100) * w - sizef.Width)),
                            top + (int)((double)(4450) * h));
                    }
                    else if (s.s5 != 0)
                    {
                        string st = v6.setNumStringTxt(s.s5.ToString());
                        SizeF sizef = g.MeasureString(st, sfont, DATAMAX, sf);
                        // The text is right-aligned by ending it at design x 6100: the measured
                        // width is subtracted before the int cast. With w = 0.1 and a 120-pixel
                        // string, it starts at left + 490.
                        g.DrawString(st, sfont, Brushes.Black, (float)(left + (int)((double)(6100) * w - sizef.Width)),
                            top + (int)((double)(4450) * h));
                    }
                }
            }

        }

        /// <summary>
        /// Draws the payment slip's fixed outline. This covers the rounded title box, the item grid
        /// and the printed labels, all in the background pens. Only the default unit from db and
        /// the ChkWeekly/ChkDouble results change what appears.
        /// </summary>
        public void prnPageType08_OutLine_Payment(int left, int top, int width, int height, Graphics g, int strMag,
    _008_Calc.K_SEIKYUDATATYPE s)
        {
            var w = (double)width / (double)6100;
            var h = (double)height / (double)10500;
            // The title box spans 900–2800 by 480–1090 design units. Its corner size also scales
            // with w, as passed into prnPageType08_RoundBox.
            prnPageType08_RoundBox(backGroundLinePenBold, left + (int)((double)(900) * w),
                top + (int)((double)(480) * h), (int)((double)(1900) * w), (int)((double)(610) * h), w, g);
            // The main grid spans x 1400–5800 and y 3200–7800. The horizontal line at 3600 closes
            // the header row, and the line at 5700 separates item rows from the totals area below.
            g.DrawRectangle(backGroundLinePenBold, left + (int)((double)(1400) * w), top + (int)((double)(3200) * h),
                (int)((double)(4400) * w), (int)((double)(4600) * h));
            g.DrawLine(backGroundLinePen, left + (int)((double)(1400) * w), top + (int)((double)(5700) * h)
                , left + (int)((double)(5800) * w), top + (int)((double)(5700) * h));
            g.DrawLine(backGroundLinePen, left + (int)((double)(1400) * w), top + (int)((double)(3600) * h)
                , left + (int)((double)(5800) * w), top + (int)((double)(3600) * h));
            // The vertical divider at 2900 runs the full grid height, while the one at 4200 stops
            // at 7200. This leaves the bottom row right of 2900 open, and the data pass prints the
            // phone number there.
            g.DrawLine(backGroundLinePen, left + (int)((double)(2900) * w), top + (int)((double)(3200) * h)
                , left + (int)((double)(2900) * w), top + (int)((double)(7800) * h));
            g.DrawLine(backGroundLinePen, left + (int)((double)(4200) * w), top + (int)((double)(3200) * h)
                , left + (int)((double)(4200) * w), top + (int)((double)(7200) * h));
            // The divider at 1800 exists only below 5700. It creates the narrow left cell for the
            // 金/額 labels beside the totals column.
            g.DrawLine(backGroundLinePen, left + (int)((double)(1800) * w), top + (int)((double)(5700) * h)
                , left + (int)((double)(1800) * w), top + (int)((double)(7800) * h));
            // Rows at 6200, 6700 and 7200 split the right part of the totals area. The labels
            // drawn at 5800, 6300 and 6800 fall inside these rows.
            g.DrawLine(backGroundLinePen, left + (int)((double)(2900) * w), top + (int)((double)(6200) * h)
                , left + (int)((double)(5800) * w), top + (int)((double)(6200) * h));
            g.DrawLine(backGroundLinePen, left + (int)((double)(2900) * w), top + (int)((double)(6700) * h)
                , left + (int)((double)(5800) * w), top + (int)((double)(6700) * h));
            g.DrawLine(backGroundLinePen, left + (int)((double)(2900) * w), top + (int)((double)(7200) * h)
                , left + (int)((double)(5800) * w), top + (int)((double)(7200) * h));

            float n = (float)strMag / 100f;
            using (Font gfont = new Font(gothicFont, (float)13 * n, FontStyle.Bold))
            {
                g.DrawString("入金票", gfont, backGroundStringPen, (float)(left + (int)((double)(1000) * w)),
                    (float)(top + (int)((double)(540) * h)));
                g.DrawString("請求額", gfont, backGroundStringPen, (float)(left + (int)((double)(800) * w)),
                    (float)(top + (int)((double)(2300) * h)));
                using (Font sfont = new Font(gothicFont, (float)9 * n, FontStyle.Bold))
                {
                    // "円" is drawn with the 13-point gfont, not the 9-point sfont opened just
                    // above. Its x of 5400 is also where the data pass right-aligns the billed
                    // amount.
                    g.DrawString("円", gfont, backGroundStringPen, (float)(left + (int)((double)(5400) * w)),
                        (float)(top + (int)((double)(2350) * h)));
                    g.DrawString("商品", sfont, backGroundStringPen, (float)(left + (int)((double)(1800) * w)),
                        (float)(top + (int)((double)(3250) * h)));

                    // The quantity header is the default unit plus "数". An empty default falls
                    // back to "本", giving "本数".
                    var un = db.Unit.GetDefault();
                    if (un.Length == 0)
                    {
                        un = "本";
                    }


                    g.DrawString(un + "数", sfont, backGroundStringPen, (float)(left + (int)((double)(3200) * w)),
                        (float)(top + (int)((double)(3250) * h)));
                    g.DrawString("単価", sfont, backGroundStringPen, (float)(left + (int)((double)(4600) * w)),
                        (float)(top + (int)((double)(3250) * h)));
                    g.DrawString("金", sfont, backGroundStringPen, (float)(left + (int)((double)(1400) * w)),
                        (float)(top + (int)((double)(6200) * h)));
                    g.DrawString("額", sfont, backGroundStringPen, (float)(left + (int)((double)(1400) * w)),
                        (float)(top + (int)((double)(7000) * h)));

                    // "月分" is printed only when both ChkWeekly(s) and ChkDouble(s) return true.
                    // "日〆" below is printed in every case.
                    if (ChkWeekly(s) && ChkDouble(s))
                    {
                        g.DrawString("月分", sfont, backGroundStringPen, (float)(left + (int)((double)(3800) * w)),
                        (float)(top + (int)((double)(600) * h)));
                    }

                    g.DrawString("日〆", sfont, backGroundStringPen, (float)(left + (int)((double)(5200) * w)),
                        (float)(top + (int)((double)(600) * h)));

                    g.DrawString("買上額", sfont, backGroundStringPen, (float)(left + (int)((double)(3000) * w)),
                        (float)(top + (int)((double)(5800) * h)));
                    g.DrawString("消費税", sfont, backGroundStringPen, (float)(left + (int)((double)(3000) * w)),
                        (float)(top + (int)((double)(6300) * h)));
                    g.DrawString("前月残", sfont, backGroundStringPen, (float)(left + (int)((double)(3000) * w)),
                        (float)(top + (int)((double)(6800) * h)));
                }
            }

        }

        /// <summary>
        /// Fills the payment slip on the same 6100 × 10500 grid as prnPageType08_OutLine_Payment.
        /// pConditions is used only to decide whether an item's quantity and price print as "(P)".
        /// </summary>
        public void prnPageType08_Data_Payment(int left, int top, int width, int height, Graphics g, int strMag,
            _008_Calc.K_SEIKYUDATATYPE s, _012_Point.POINTCONDITIONS pConditions)
        {
            var w = (double)width / (double)6100;
            var h = (double)height / (double)10500;
            var n = (float)strMag / 100f;
            var f = (float)14;

            //お客様名称
            string keisyo = db.Tks.GetKeisyo(s.tksCode);
            if (keisyo.Length == 0)
            {
                keisyo = "様";
            }
            string mn = s.tksName + " " + keisyo;
            for (; f > 3; f -= (float)0.5)
            {
                using (Font sfont = new Font(mincyoFont, f * n, FontStyle.Bold))
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        SizeF txW = g.MeasureString(mn, sfont, DATAMAX, sf);

                        // The name is centred within the first 5000 units, not the slip's full
                        // 6100, at design y 1700.
                        double nW = (double)(5000) * w;
                        if (txW.Width < nW)
                        {
                            int px = (int)((nW - txW.Width) / 2);
                            g.DrawString(mn, sfont, Brushes.Black, (float)(left + px),
                                top + (int)((double)(1700) * h));
                            break;
                        }
                    }
                }
            }

            //住所

            var addr1 = db.Tks.GetAddr1(s.tksCode);
            var addr2 = db.Tks.GetAddr2(s.tksCode);
            var addr = db.Tks.GetAddr(s.tksCode);
            // wY1 and wY2 are the rows used for a two-line address. a is the row shared by the
            // payment-name box and the course line: 8500 by default, or 8600 after a two-line
            // address so that row sits below the second line.
            int wY1 = 7900;
            int wY2 = 8220;
            var a = 8500;

            // When v6.lenB of addr1 and addr2 joined exceeds 26, the two parts are printed on
            // separate lines, each fitted to 4800 units. In that branch there is no fallback to
            // s.addr. Otherwise the combined address prints once at design y 8000.
            if (v6.lenB(addr1 + addr2) > 26)
            {
                float n2 = 10;
                for (; n2 > 3; n2 -= (float)0.5)
                {
                    using (Font sfont = new Font(mincyoFont, n2 * n))
                    {
                        using (StringFormat sf = new StringFormat())
                        {

                            SizeF txW = g.MeasureString(addr1, sfont, DATAMAX, sf);

                            double nW2 = (double)(4800) * w;
                            if (txW.Width < nW2)
                            {
                                g.DrawString(addr1, sfont, Brushes.Black, (float)(left + (int)((double)(900) * w)),
                                    top + (int)((double)(wY1) * h));
                                break;
                            }
                        }
                    }
                }
                // The size is reset so the second line gets its own fit from 10. It does not
                // inherit the smaller size that the first line may have needed.
                n2 = 10;
                for (; n2 > 3; n2 -= (float)0.5)
                {
                    using (Font sfont = new Font(mincyoFont, n2 * n))
                    {
                        using (StringFormat sf = new StringFormat())
                        {

                            SizeF txW = g.MeasureString(addr2, sfont, DATAMAX, sf);

                            double nW2 = (double)(4800) * w;
                            if (txW.Width < nW2)
                            {
                                g.DrawString(addr2, sfont, Brushes.Black, (float)(left + (int)((double)(900) * w)),
                                    top + (int)((double)(wY2) * h));
                                break;
                            }
                        }
                    }
                }
                a = 8600;
            }
            else
            {
                if (addr.Length == 0)
                {
                    addr = s.addr;
                }

                float n2 = 10;
                for (; n2 > 3; n2 -= (float)0.5)
                {
                    using (Font sfont = new Font(mincyoFont, n2 * n))
                    {
                        using (StringFormat sf = new StringFormat())
                        {

                            SizeF txW = g.MeasureString(addr, sfont, DATAMAX, sf);

                            double nW2 = (double)(4800) * w;
                            if (txW.Width < nW2)
                            {
                                g.DrawString(addr, sfont, Brushes.Black, (float)(left + (int)((double)(900) * w)),
                                    top + (int)((double)(8000) * h));
                                break;
                            }
                        }
                    }
                }
            }

            //締日
            using (Font sfont = new Font(mincyoFont, (float)10 * n, FontStyle.Bold))
            {


                // s.y is padded to four digits before v6.prnRightStr is applied with 2. s.m goes
                // through the same call with 2.
                g.DrawString(v6.prnRightStr(s.y.ToString("0000"), 2) + "/" + v6.prnRightStr(s.m.ToString(), 2),
                sfont, Brushes.Black, (float)(left + (int)((double)(2800) * w)),
                top + (int)((double)(600) * h));

                //締日
                var cd = db.Tks.GetCloseDayString(s.tksCode);
                g.DrawString(cd,
                    sfont, Brushes.Black, (float)(left + (int)((double)(4800) * w)),
                    top + (int)((double)(600) * h));

                // The payment-class name is boxed and right-aligned to design x 5850. The box
                // starts 30 units above row a, is 400 units tall, and is exactly as wide as the
                // measured text. An empty name draws neither the box nor the text.
                var paymentClass = db.Tks.GetPaymentClass(s.tksCode);
                var paymentName = db.PaymentClass.GetName(paymentClass);

                if (paymentName.Length > 0)
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        SizeF txW3 = g.MeasureString(paymentName, sfont, DATAMAX, sf);

                        g.DrawRectangle(backGroundLinePen, left + (int)((double)(5850) * w - (double)txW3.Width), top + (int)((double)((double)a - 30) * h), (int)txW3.Width, (int)((double)(400) * h));
                        g.DrawString(paymentName, sfont, Brushes.Black, (float)(left + (int)((double)(5850) * w - (double)txW3.Width)),
                        (float)(top + (int)((double)(a) * h)));
                    }
                }

                // The course line is printed only when its name is non-empty. It shares row a with
                // the payment box but starts at the left margin, x 900.
                if (s.hCourseName.Length > 0)
                {
                    g.DrawString(s.hCourseCode + ":" + v6.vbStrNarrow(s.hCourseName), sfont, Brushes.Black, (float)(left + (int)((double)(900) * w)), (float)(top + (int)((double)(a) * h)));
                }
            }

            /// 電話番号
            string tel = s.tel;
            // The phone number is fitted into 2800 units starting at design x 3000 and y 7300.
            // That is the grid's bottom row, where the 4200 divider does not reach.
            float px3 = (float)10;
            for (; px3 > 3; px3 -= (float)0.5)
            {
                using (Font sfont2 = new Font(mincyoFont, px3 * n))
                {
                    using (StringFormat sf = new StringFormat())
                    {

                        SizeF txW = g.MeasureString(tel, sfont2, DATAMAX, sf);

                        double nW2 = (double)(2800) * w;
                        if (txW.Width < nW2)
                        {
                            g.DrawString(tel, sfont2, Brushes.Black, (float)(left + (int)((double)(3000) * w)), top + (int)((double)(7300) * h));
                            break;
                        }
                    }
                }
            }


            //ＩＤ番号
            using (Font sfont = new Font(mincyoFont, 10 * n))
            {
                // This ID line uses a fixed 10 points, with no fitting. It combines the customer
                // code with the course code and count in parentheses.
                g.DrawString("No." + s.tksCode + "  (" + s.hCourseCode + "-" + s.hCourseCount + ")", sfont, Brushes.Black,
                    (float)(left + (int)((double)(900) * w)), (float)(top + (int)((double)(1300) * h)));
            }

            //請求額
            using (Font sfont = new Font(mincyoFont, 14 * n, FontStyle.Bold))
            {
                using (StringFormat sf = new StringFormat())
                {
                    // The amount is right-aligned to x 5400, so it ends where the outline's "円"
                    // label begins. It uses the same masking and zero-blank rules as the receipt.
                    if (s.continued)
                    {
                        string st = "***,***";
                        SizeF sizef = g.MeasureString(st, sfont, DATAMAX, sf);
                        g.DrawString(st, sfont, Brushes.Black, (float)(left + (int)((double)(5400) * w - sizef.Width)),
                            top + (int)((double)(2300) * h));
                    }
                    else if (s.s5 != 0)
                    {
                        string st = v6.setNumStringTxt(s.s5.ToString());
                        SizeF sizef = g.MeasureString(st, sfont, DATAMAX, sf);
                        g.DrawString(st, sfont, Brushes.Black, (float)(left + (int)((double)(5400) * w - sizef.Width)),
                            top + (int)((double)(2300) * h));
                    }
                }
            }

            //明細
            using (Font sfont = new Font(mincyoFont, 8 * n))
            {
                using (StringFormat sf = new StringFormat())
                {
                    using (SolidBrush bk = new SolidBrush(Color.Black))
                    using (SolidBrush bk2 = new SolidBrush(Color.Blue))
                    using (SolidBrush bk3 = new SolidBrush(Color.Red))
                    using (SolidBrush bk4 = new SolidBrush(Color.Green))
                    {
                        // Only the first maxLine items are printed, and rows at or past
                        // s.mDataSize are skipped. Row i sits at design y 3750 + 380·i, so row 3
                        // is at 4890.
                        for (int i = 0; i < maxLine; i++)
                        {
                            if (i < s.mDataSize)
                            {
                                int py = 3750 + (i * 380);

                                int y = py;
                                string iname = s.mData[i].itemName;
                                // Names whose v6.lenB exceeds 10 are replaced by the first part of
                                // their v6.vbStrNarrow form, as cut by v6.prnLeftStr with 10.
                                if (v6.lenB(iname) > 10)
                                {
                                    iname = v6.prnLeftStr(v6.vbStrNarrow(iname), 10);
                                }

                                g.DrawString(iname, sfont, Brushes.Black, (float)(left + (int)((double)(1400) * w)),
                                top + (int)((double)(y) * h));

                                // y is used only for the amount, which goes 2100 units lower, into
                                // the totals area. Row 0's name prints at 3750 and its amount at
                                // 5850, right-aligned to x 2900 inside the 1800–2900 cell.
                                y = py + 2100;
                                //数量
                                var tCount = s.mData[i].totalCount();
                                // A zero count leaves the cell blank. hasMoreColumn masks the
                                // count as "--", and a point item overrides both with "(P)"
                                // because that check runs last. The text is right-aligned to 4100,
                                // just left of the 4200 divider.
                                if (tCount != 0)
                                {
                                    var st = tCount.ToString();
                                    if (s.hasMoreColumn)
                                    {
                                        st = "--";
                                    }

                                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                    {
                                        st = "(P)";
                                    }

                                    SizeF txW = g.MeasureString(st, sfont, DATAMAX, sf);
                                    g.DrawString(st, sfont, Brushes.Black,
                                        (float)(left + (int)((double)(4100) * w - txW.Width)),
                                        top + (int)((double)(py) * h));
                                }


                                //単価
                                if (s.mData[i].tanka != 0)
                                {
                                    var st = s.mData[i].tanka.ToString();

                                    if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                    {
                                        st = "(P)";
                                    }

                                    SizeF txW = g.MeasureString(st, sfont, DATAMAX, sf);
                                    g.DrawString(st, sfont, Brushes.Black,
                                        (float)(left + (int)((double)(5700) * w - txW.Width)),
                                        top + (int)((double)(py) * h));
                                }

                                //金額
                                decimal kin = s.mData[i].kingaku();
                                // A zero amount leaves the cell blank. With hasMoreColumn set, any
                                // non-zero amount is masked as "*,***,***".
                                if (kin != 0)
                                {
                                    var st = v6.setNumStringTxt(kin.ToString());
                                    if (s.hasMoreColumn)
                                    {
                                        st = "*,***,***";
                                    }

                                    SizeF txW = g.MeasureString(st, sfont, DATAMAX, sf);
                                    g.DrawString(st, sfont, Brushes.Black,
                                        (float)(left + (int)((double)(2900) * w - txW.Width)),
                                        top + (int)((double)(y) * h));
                                }
                            }
                        }
                    }
                }
            }


            //請求金額
            using (Font gfont = new Font(mincyoFont, (float)10 * n))
            {
                using (StringFormat sf = new StringFormat())
                {

                    // zm is read once. Only zm.S2 is used: when s.s2 is zero and the bill is not
                    // continued, "\0" is printed unless S2 is true, in which case the cell stays
                    // blank.
                    _010_Module.ZANDAKAZEROMODE zm = md.zandakaZeroMode();


                    // These three values are right-aligned to the grid's right edge, 5800. They go
                    // in the rows labelled in the outline: s.s2 at 6800 (前月残), s.s3 at 5800 (買上額)
                    // and s.s4 at 6300 (消費税). A continued bill masks all three.
                    if (s.continued)
                    {
                        string st = "***,***";
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(6800) * h));
                    }
                    else if (s.s2 != 0)
                    {
                        // The "\\" literal is a single backslash character placed in front of the
                        // formatted number.
                        string st = "\\" + v6.setNumStringTxt(s.s2.ToString());
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(6800) * h));
                    }
                    else if (!zm.S2)
                    {
                        string st = "\\0";
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(6800) * h));
                    }

                    if (s.continued)
                    {
                        string st = "*,***,***";
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(5800) * h));
                    }
                    else if (s.s3 != 0)
                    {
                        string st = "\\" + v6.setNumStringTxt(s.s3.ToString());
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(5800) * h));
                    }

                    if (s.continued)
                    {
                        string st = "*,***";
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)(5800) * w - sizef.Width)),
                            top + (int)((double)(6300) * h));
                    }
                    else if (s.s4.Length > 0)
                    {
                        // s.s4 is a string and goes through v6.getNumStr. When it contains "(",
                        // the result is wrapped in parentheses and its right edge moves from 5800
                        // to 6000. At w = 0.1 that is 20 pixels further right.
                        string st = "\\" + v6.getNumStr(s.s4);

                        int x = 5800;
                        if (s.s4.Contains("("))
                        {
                            x = 6000;
                            st = "(" + st + ")";
                        }
                        SizeF sizef = g.MeasureString(st, gfont, DATAMAX, sf);
                        g.DrawString(st, gfont, Brushes.Black, (float)(left + (int)((double)x * w - sizef.Width)),
                            top + (int)((double)(6300) * h));

                    }
                    // message4 and message5 print at the left margin on rows 9300 and 9710, at a
                    // fixed 10 points with no fitting.
                    string[] msg = new string[2];
                    msg[0] = s.message4;
                    msg[1] = s.message5;
                    for (int i = 0; i < 2; i++)
                    {
                        g.DrawString(msg[i], gfont, Brushes.Black, (float)(left + (int)((double)(900) * w)),
                     (float)(top + (int)((double)(9300 + (i * 410)) * h)));
                    }
                }
            }
        }

        /// <summary>
        /// Draws a rounded rectangle. r = 500·tx is passed as the arc's width and height, so it is
        /// the corner diameter and the radius is r/2. tx = 0.1 gives r = 50 and 25-pixel corners.
        /// The arcs run clockwise from the top-right corner. GraphicsPath joins consecutive arcs
        /// with straight edges, and CloseFigure adds the last edge back to the start. tx scales
        /// both axes, so corners stay circular even when w and h differ.
        /// </summary>
        public void prnPageType08_RoundBox(Pen p, int left, int top, int width, int height, double tx, Graphics g)
        {
            var r = (float)((double)500 * tx);

            using (System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath())
            {
                path.StartFigure();
                path.AddArc(left + width - r, (float)top, r, r, 270, 90);
                path.AddArc(left + width - r, top + height - r, r, r, 0, 90);
                path.AddArc((float)left, top + height - r, r, r, 90, 90);
                path.AddArc((float)left, (float)top, r, r, 180, 90);
                path.CloseFigure();
                g.DrawPath(p, path);
            }
        }






        /// <summary>
        /// Holds four string properties with no logic of their own.
        /// </summary>
        public class MINVOICE
        {
            public string str1 { get; set; }
            public string str2 { get; set; }
            public string str3 { get; set; }
            public string str4 { get; set; }
        }
        /// <summary>
        /// Each member is a single bit, so members can be combined with |. The values match the
        /// Windows LCMapString flag constants of the same names.
        /// </summary>
        [Flags]
        enum dwMapFlags : uint
        {
            NORM_IGNORECASE = 1U,
            NORM_IGNORENONSPACE = 2U,
            NORM_IGNORESYMBOLS = 4U,
            LCMAP_LOWERCASE = 256U,
            LCMAP_UPPERCASE = 512U,
            LCMAP_SORTKEY = 1024U,
            LCMAP_BYTEREV = 2048U,
            SORT_STRINGSORT = 4096U,
            NORM_IGNOREKANATYPE = 65536U,
            NORM_IGNOREWIDTH = 131072U,
            LCMAP_HIRAGANA = 1048576U,
            LCMAP_KATAKANA = 2097152U,
            LCMAP_HALFWIDTH = 4194304U,
            LCMAP_FULLWIDTH = 8388608U,
            LCMAP_LINGUISTIC_CASING = 16777216U,
            LCMAP_SIMPLIFIED_CHINESE = 33554432U,
            LCMAP_TRADITIONAL_CHINESE = 67108864U
        }
        /// <summary>
        /// A value type, so assigning it copies every field. It groups four ints, two coordinate
        /// quadruples (x1–y2 and tx1–ty2), a font name and size, and two strings.
        /// </summary>
        public struct SHOPNAMETMPLATETYPE
        {
            //シートヘッダ部
            public int sel;
            public int del;
            public int k;
            public int editScreen;

            public int x1;
            public int y1;
            public int x2;
            public int y2;

            public int tx1;
            public int ty1;
            public int tx2;
            public int ty2;

            public string fontname;
            public float fontsize;
            public string str1;
            public string str2;

        };

        /// <summary>
        /// ADD is 0, the enum's default value, so a field of this type that was never assigned
        /// reads as ADD.
        /// </summary>
        public enum SHOPNAMEEditFlags : uint
        {
            ADD = 0U,
            EDIT = 1U,
        };



    }
}

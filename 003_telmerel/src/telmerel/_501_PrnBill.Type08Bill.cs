/*
 * Draws one bill page layout and its receipt onto a Graphics surface. Every coordinate is given in
 * a fixed design grid and scaled to the target rectangle. prnPageType08_OutLine_Bill draws the
 * background image, frames, grid lines and fixed captions. prnPageType08_Title_Bill,
 * prnPageType08_Kingaku_Bill and prnPageType08_Data_Bill then fill those cells with the header
 * text, the summary amounts and the per-item daily figures, so all four must get the same left,
 * top, width and height for text to land in the frames. prnPageType08_OutLine_Receipt draws the
 * receipt frame on a narrower grid, and all methods share members such as gothicFont, mincyoFont,
 * DATAMAX and the background pens.
 */
using System;
using System.Linq;
using System.Data;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using _900VB6LIKEMODULES;


namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Draws the fixed parts of the bill: an optional background image, the bold frames, both
        /// day grids, the summary row dividers and the captions. strMag is a percentage applied to
        /// every font size, so 100 keeps the design sizes and 80 turns a 12-point caption into 9.6
        /// points. It needs s only to decide whether the month suffix is drawn.
        /// </summary>
        public void prnPageType08_OutLine_Bill(int left, int top, int width, int height, bool bg, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            // The design grid is 16400 by 10500 units; each coordinate is multiplied by w or h and
            // truncated to int, so for a 1640-pixel-wide target w is 0.1 and the 200-unit margin
            // lands 20 pixels in. The two axes scale independently, so a target with another
            // aspect ratio stretches the layout.
            double w = (double)width / 16400;
            double h = (double)height / 10500;

            if (bg == true)
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                try
                {
                    // The resource is copied into a new Bitmap and stretched over the whole target
                    // rectangle before any line is drawn, so frames and text paint on top of it.
                    using (Bitmap res = Properties.Resources.branezaA4Bill)
                    using (Image img = new Bitmap(res))
                    {
                        g.DrawImage(img, left, top, width, height);
                        img.Dispose();
                    }
                }
                catch { }   //背景画像の読み込みに失敗した場合は印字だけ続行
            }
            //太枠線
            prnPageType08_RoundBox(backGroundLinePenBold, left + (int)(200*w), top + (int)(480*h), (int)(3700*w), (int)(610*h), w, g);
            // The main table spans 200 to 15600 across and 3000 to 8800 down; the bold lines at
            // 5700 and 8400 split it into the upper day block, the lower day block and the summary
            // strip.
            g.DrawRectangle(backGroundLinePenBold, left + (int)(200*w), top + (int)(3000*h), (int)(15400*w), (int)(5800*h));
            g.DrawLine(backGroundLinePenBold, left + (int)(200*w), top + (int)(5700*h), left + (int)(15600*w), top + (int)(5700*h));
            g.DrawLine(backGroundLinePenBold, left + (int)(200*w), top + (int)(8400*h), left + (int)(15600*w), top + (int)(8400*h));

            //細線
            g.DrawLine(backGroundLinePen, left + (int)(200*w), top + (int)(3600*h), left + (int)(15600*w), top + (int)(3600*h));
            //縦線
            g.DrawLine(backGroundLinePen, left + (int)(7592*w), top + (int)(3300*h), left + (int)(15600*w), top + (int)(3300*h));
            // Thirteen lines at a 616-unit pitch from 7592 give the upper block 13 day columns;
            // the last one ends at 7592 + 13 × 616 = 15600, the frame's right edge, so it needs no
            // extra line.
            for (int i = 0; i < 13; i++)
            {
                int x = left + (int)((7592 + i * 616)*w);
                g.DrawLine(backGroundLinePen, x, top + (int)(3000*h), x, top + (int)(5700*h));
            }
            g.DrawLine(backGroundLinePen, left + (int)(200*w), top + (int)(6300*h), left + (int)(15600*w), top + (int)(6300*h));
            g.DrawLine(backGroundLinePen, left + (int)(200*w), top + (int)(6000*h), left + (int)(11288*w), top + (int)(6000*h));
            // Nineteen lines from 200 at the same pitch end at 200 + 18 × 616 = 11288, giving the
            // lower block 18 day columns. With the 13 above, that leaves room for 31 days, and
            // 11288 is also where the short line at 6000 stops.
            for (int i = 0; i < 19; i++)
            {
                int x = left + (int)((200 + i * 616)*w);
                g.DrawLine(backGroundLinePen, x, top + (int)(5700*h), x, top + (int)(8400*h));
            }
            // Splits the item name column (200 to 6052) from the unit price column (6052 to 7592)
            // in the upper block. The line at 13444 below splits the quantity column (11288 to
            // 13444) from the amount column.
            g.DrawLine(backGroundLinePen, left + (int)(6052*w), top + (int)(3000*h), left + (int)(6052*w), top + (int)(5700*h));
            g.DrawLine(backGroundLinePen, left + (int)(13444*w), top + (int)(5700*h), left + (int)(13444*w), top + (int)(8400*h));

            // Dividers in the 8400–8800 strip make alternating caption and value cells. The
            // captions are drawn at 300, 3850, 7700 and 10850. prnPageType08_Kingaku_Bill
            // right-aligns the amounts at 3696, 7392, 10500 and 15400.
            g.DrawLine(backGroundLinePen, left + (int)(1432*w), top + (int)(8400*h), left + (int)(1432*w), top + (int)(8800*h));
            g.DrawLine(backGroundLinePen, left + (int)(3896*w), top + (int)(8400*h), left + (int)(3896*w), top + (int)(8800*h));
            g.DrawLine(backGroundLinePen, left + (int)(5128*w), top + (int)(8400*h), left + (int)(5128*w), top + (int)(8800*h));

            g.DrawLine(backGroundLinePen, left + (int)(7592*w), top + (int)(8400*h), left + (int)(7592*w), top + (int)(8800*h));
            g.DrawLine(backGroundLinePen, left + (int)(8824*w), top + (int)(8400*h), left + (int)(8824*w), top + (int)(8800*h));
            g.DrawLine(backGroundLinePen, left + (int)(10672*w), top + (int)(8400*h), left + (int)(10672*w), top + (int)(8800*h));
            g.DrawLine(backGroundLinePen, left + (int)(11904*w), top + (int)(8400*h), left + (int)(11904*w), top + (int)(8800*h));

            // Rounded box for the billed total: the line at 11200 separates the caption drawn at
            // 9100 from the value. The 円 caption at 14800 starts exactly where
            // prnPageType08_Kingaku_Bill ends the right-aligned total.
            prnPageType08_RoundBox(backGroundLinePenBold, left + (int)(8900*w), top + (int)(9000*h), (int)(6500*w), (int)(700*h), w, g);
            g.DrawLine(backGroundLinePen, left + (int)(11200*w), top + (int)(9000*h), left + (int)(11200*w), top + (int)(9700*h));

            //文字
            float cMag = (float)strMag/100;
            // Every caption size is multiplied by cMag, so a strMag of 150 makes this 12-point
            // caption 18 points.
            using (Font f = new System.Drawing.Font(gothicFont, 12 * cMag, FontStyle.Bold))
            {
                g.DrawString("御請求額", f, backGroundStringPen, left + (int)(9100*w), top + (int)(9130*h));
                using (Font f2 = new System.Drawing.Font(gothicFont, 10 * cMag, FontStyle.Bold))
                {
                    g.DrawString("円", f2, backGroundStringPen, left + (int)(14800*w), top + (int)(9180*h));
                }
                using (Font f2 = new System.Drawing.Font(gothicFont, 9 * cMag, FontStyle.Bold))
                {
                    // The month suffix sits to the right of the year and month that
                    // prnPageType08_Title_Bill draws at 4100. It appears only when ChkWeekly and
                    // ChkDouble both return true for this bill.
                    if (ChkWeekly(s) && ChkDouble(s))
                    {
                        g.DrawString("月分", f2, backGroundStringPen, left + (int)(5500*w), top + (int)(600*h));
                    }
                    g.DrawString("商　　　品　　　名", f2, backGroundStringPen, left + (int)(1400*w), top + (int)(3150*h));
                    // The quantity heading is the unit name plus a space and 数. When
                    // db.Unit.GetDefault returns an empty string, 本 is used instead.
                    string unitname = db.Unit.GetDefault();
                    if (unitname.Length == 0)
                    {
                        unitname = "本";
                    }
                    g.DrawString(unitname + " 数", f2, backGroundStringPen, left + (int)(11900*w), top + (int)(5850*h));
                    g.DrawString("単 価", f2, backGroundStringPen, left + (int)(6350*w), top + (int)(3150*h));
                    g.DrawString("金　　額", f2, backGroundStringPen, left + (int)(13800*w), top + (int)(5850*h));
                    using (Font f3 = new System.Drawing.Font(gothicFont, 8 * cMag, FontStyle.Bold))
                    {
                        g.DrawString("前月残", f3, backGroundStringPen, left + (int)(300*w), top + (int)(8460*h));
                        g.DrawString("御買上額", f3, backGroundStringPen, left + (int)(3850*w), top + (int)(8460*h));
                        g.DrawString("消費税", f3, backGroundStringPen, left + (int)(7700*w), top + (int)(8460*h));
                        g.DrawString("小 計", f3, backGroundStringPen, left + (int)(10850*w), top + (int)(8460*h));
                    }
                }
            }
            // The thin frame from 200 to 6400 across and 8800 to 10100 down encloses the three
            // message lines that prnPageType08_Title_Bill draws at 8900, 9280 and 9660.
            g.DrawRectangle(backGroundLinePen, left + (int)(200*w), top + (int)(8800*h), (int)(6200*w), (int)(1300*h));
        }

        /// <summary>
        /// Draws the variable header and footer text: the title, the three message or bank lines,
        /// the billing year and month, and the customer name, address, number and payment class. It
        /// also draws the 担当 line and the date headings of both day grids. colorMode 2 prints the
        /// headings in black only, and any other value colours holidays and weekends.
        /// </summary>
        public void prnPageType08_Title_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode)
        {
            double w = (double)width / 16400;
            double h = (double)height / 10500;
            float cMag = (float)strMag/100;

            float titleFontSize = 13;
            // When the value read through v6.floatValue is positive, it acts as a percentage on
            // the base 13 points, so 150 gives 19.5. Zero or a negative value leaves the size at
            // 13.
            float titleMag = v6.floatValue(db.Sys.GetValue(pReg, "TITLEMAGNIFICATION"));
            if (titleMag > 0)
            {
                titleFontSize = titleFontSize * titleMag / 100;
            }

            // A size of 3 or less skips the title entirely, since the shrinking loop below only
            // runs while the size is above 3.
            if (titleFontSize > 3)
            {
                //文字数が少なければ空白を挿入して拡大表示
                if (v6.lenB(s.title) < 14)
                {
                    // Each pass puts one space between every pair of characters of the current
                    // title, including spaces added by earlier passes, so "AB" becomes "A B" and
                    // then "A   B". This repeats until v6.lenB of the result reaches 14. A title
                    // of zero or one character rebuilds to itself, and the equality test ends the
                    // loop there. The spaced text is written back to s.title, which the measuring
                    // loop then uses.
                    while (true)
                    {
                        string title = "";
                        for (int i = 0; i < s.title.Length; i++)
                        {
                            if (title.Length > 0)
                            {
                                title += " ";
                            }
                            title += s.title.Substring(i, 1);
                        }
                        if (v6.lenB(title) >= 14 || title == s.title)
                        {
                            break;
                        }
                        s.title = title;
                    }
                }

                // The TITLETOPMARGIN value is multiplied by 100 and added to the title's base
                // offset of 540, so a setting of 1.5 moves the title 150 units down.
                double topMargin = v6.doubleValue(db.Sys.GetValue(pReg, "TITLETOPMARGIN")) * 100;

                double maxWidth = 3600 * w;
                float moji = 0;
                // Tries the title at falling sizes in 0.5-point steps until its measured width is
                // under 3600 design units. Each failed try adds 8 units to the vertical offset, so
                // a smaller title sits a little lower. If no size above 3 fits, nothing is drawn.
                while (titleFontSize > 3)
                {
                    using (Font f = new System.Drawing.Font(gothicFont, titleFontSize * cMag, FontStyle.Bold))
                    {
                        StringFormat sf = new StringFormat();
                        SizeF measSize = g.MeasureString(s.title, f, DATAMAX, sf);
                        if (maxWidth > measSize.Width)
                        {
                            // Centres the title in the 3600-unit band starting at 300: with a
                            // 360-pixel band and a 300-pixel title, the margin is 30 pixels.
                            int margin = (int)((maxWidth - measSize.Width) / 2);
                            g.DrawString(s.title, f, backGroundStringPen, left + (int)(300*w) + margin, top + (int)((topMargin + 540 + moji) * h));
                            break;
                        }
                        moji += 8;
                        titleFontSize -= 0.5f;
                    }
                }
            }

            //メッセージ
            string message1 = s.message1;
            string message2 = s.message2;
            string message3 = s.message3;
            // Message colours come from s.messageColor1–3 through v6.rgbFromStr, with Color.Black
            // passed as the fallback argument; the font name is read from a settings key.
            Color mecCol1 = v6.rgbFromStr(s.messageColor1, Color.Black);
            Color mecCol2 = v6.rgbFromStr(s.messageColor2, Color.Black);
            Color mecCol3 = v6.rgbFromStr(s.messageColor3, Color.Black);
            string fontName = v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\WNDBILL", "FONT");

            // If either sub-title line or the bank or branch name is filled, these replace all
            // three message lines and are printed in black with mincyoFont. The configured
            // messages and colours are then ignored.
            if (s.titleSub1.Length > 0 || s.titleSub2.Length > 0 || s.bankName.Length > 0 || s.bankShitenName.Length > 0)
            {
                message1 = s.titleSub1;
                message2 = s.titleSub2;
                message3 = s.bankName;
                // Bank and branch share the third line. The joining space is added only when both
                // are present, so a branch alone has no leading space.
                if (s.bankShitenName.Length > 0)
                {
                    if (message3.Length > 0)
                    {
                        message3 += " ";
                    }
                    message3 += s.bankShitenName;
                }
                mecCol1 = Color.Black;
                mecCol2 = Color.Black;
                mecCol3 = Color.Black;
                fontName = mincyoFont;
            }

            using (Font f = new System.Drawing.Font(fontName, 10 * cMag))
            {
                using (Brush brush = new SolidBrush(mecCol1))
                {
                    g.DrawString(message1, f, brush, left + (int)(300*w), top + (int)(8900*h));
                }
                using (Brush brush = new SolidBrush(mecCol2))
                {
                    g.DrawString(message2, f, brush, left + (int)(300*w), top + (int)(9280*h));
                }
                using (Brush brush = new SolidBrush(mecCol3))
                {
                    g.DrawString(message3, f, brush, left + (int)(300*w), top + (int)(9660*h));
                }
            }

            //年月
            using (Font f = new System.Drawing.Font(mincyoFont, 10 * cMag, FontStyle.Bold))
            {
                // The year is formatted with four digits, and the month is passed through
                // v6.prnRightStr with 2 and joined after a slash. It is drawn at 4100, right of
                // the title box and before the suffix at 5500.
                g.DrawString(s.y.ToString("0000") + "/" + v6.prnRightStr(s.m.ToString(), 2), f, Brushes.Black, left + (int)(4100*w), top + (int)(600*h));
            }

            //得意先名で幅に収まる最大の大きさで印字
            float mag = 14;
            // The honorific from db.Tks.GetKeisyo follows the customer name after a space; an
            // empty result falls back to 様.
            string keisyo = db.Tks.GetKeisyo(s.tksCode);
            if (keisyo.Length == 0)
            {
                keisyo = "様";
            }
            string msg = s.tksName + " " + keisyo;

            // Starts at 14 points and drops by 0.5 until the name and honorific measure under 7500
            // design units. If nothing above 3 points fits, the name line is not printed.
            for (; mag > 3; mag -= 0.5f)
            {
                using (Font f = new System.Drawing.Font(mincyoFont, mag * cMag, FontStyle.Bold))
                {
                    StringFormat sf = new StringFormat();
                    SizeF messageSize = g.MeasureString(msg, f, DATAMAX, sf);
                    if (messageSize.Width < 7500*w)
                    {
                        g.DrawString(msg, f, Brushes.Black, left + (int)(300*w), top + (int)(2300*h));
                        break;
                    }
                }
            }

            // The address from db.Tks.GetAddr takes precedence; s.addr is used only when that
            // lookup returns an empty string.
            string addr = db.Tks.GetAddr(s.tksCode);
            if (addr.Length == 0)
            {
                addr = s.addr;
            }
            using (Font f9 = new System.Drawing.Font(mincyoFont, 10 * cMag))
            {
                // When v6.lenB of the address exceeds 46, it is passed through v6.vbStrNarrow
                // before drawing. The font size stays at 10.
                if (v6.lenB(addr) > 46)
                {
                    addr = v6.vbStrNarrow(addr);
                }
                g.DrawString(addr, f9, Brushes.Black, left + (int)(300*w), top + (int)(1850*h));
            }

            using (Font f9 = new System.Drawing.Font(mincyoFont, 9 * cMag))
            {
                g.DrawString("お客様No." + s.tksCode + "  (" + s.hCourseCode + "-" + s.hCourseCount + ")", f9, Brushes.Black, left + (int)(300*w), top + (int)(1450*h));
                string paymentClass = db.Tks.GetPaymentClass(s.tksCode);
                string paymentClassName = db.PaymentClass.GetName(paymentClass);
                if (paymentClassName.Length > 0)
                {
                    //得意先名の右端へ回収区分名を印字する
                    StringFormat sf = new StringFormat();
                    SizeF measSize = g.MeasureString(paymentClassName, f9, DATAMAX, sf);
                    // Subtracting the measured width from 8800 makes the payment class name and
                    // its 400-unit-high box end at the same right edge whatever the name's length.
                    // Nothing is drawn when db.PaymentClass.GetName returns an empty string.
                    g.DrawRectangle(backGroundLinePen, left + (int)(8800*w - measSize.Width), top + (int)(1420*h), (int)(measSize.Width), (int)(400*h));
                    g.DrawString(paymentClassName, f9, Brushes.Black, left + (int)(8800*w - measSize.Width), top + (int)(1450*h));
                }
                if (s.hCourseName.Length > 0)
                {
                    g.DrawString("担当：" + s.hCourseCode + " " + s.hCourseName, f9, Brushes.Black, left + (int)(9200*w), top + (int)(9850*h));
                }
            }

            using (Font f8 = new System.Drawing.Font(mincyoFont, 8 * cMag))
            {
                // Walks day slots while the slot's date string does not sort after s.date2, for at
                // most 31 slots. This is a string comparison, so the ordering holds for
                // fixed-width year/month/day text such as the 2019/10/01 literal used in
                // prnPageType08_Data_Bill.
                for (int i = 0; (s.date[i].CompareTo(s.date2) <= 0 && i < 31); i++)
                {
                    if (v6.isDate(s.date[i]) == true)
                    {
                        // Characters 8 and 9 are read as the day, as in a yyyy/MM/dd string.
                        // Parsing to int turns "05" into 5 before v6.prnRightStr is applied with
                        // 2.
                        int day = v6.intValue(s.date[i].Substring(8, 2));
                        string dayS = v6.prnRightStr(day.ToString(), 2);
                        // Slots 0 to 12 go in the upper grid from x 7680 at y 3030. Later slots go
                        // in the lower grid at y 5720 from x 300, so slot 13 lands at 300 and slot
                        // 30 at 300 + 17 × 616 = 10772. The weekday text is drawn 300 units below
                        // the day number.
                        int dayX = 300 + (i - 13) * 616;
                        int dayY = 5720;
                        if (i < 13)
                        {
                            dayX = 7680 + i * 616;
                            dayY = 3030;
                        }
                        string dayTrailer = v6.getWeekDayStr(s.date[i], "");
                        //基本印字色は黒
                        Brush stringPen = Brushes.Black;
                        //彩色モードは日曜日赤、土曜日青
                        if (colorMode != 2)
                        {
                            // calc.chkHoliday is checked before the weekday number, so a holiday
                            // that falls on weekday 6 prints red, not blue.
                            if (calc.chkHoliday(s.date[i]))
                            {
                                stringPen = Brushes.Red;
                            }
                            else
                            {
                                switch (v6.getWeekDayNumber(s.date[i]))
                                {
                                    case 0:
                                        stringPen = Brushes.Red;
                                        break;
                                    case 6:
                                        stringPen = Brushes.Blue;
                                        break;
                                }
                            }
                        }
                        g.DrawString(dayS, f8, stringPen, left + (int)(dayX*w), top + (int)(dayY*h));
                        g.DrawString(dayTrailer, f8, stringPen, left + (int)(dayX*w), top + (int)((dayY + 300)*h));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the summary amounts: previous balance, purchases, tax, subtotal and billed total.
        /// Each is right-aligned by subtracting its measured width from a fixed right edge. When
        /// s.continued is true, every field prints an asterisk mask instead of a figure.
        /// </summary>
        public void prnPageType08_Kingaku_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            double w = (double)width / 16400;
            double h = (double)height / 10500;
            float cMag = (float)strMag/100;

            // zm.S2 only affects a zero previous balance: when it is false, a zero balance prints
            // as a backslash followed by 0; otherwise the cell stays blank.
            _010_Module.ZANDAKAZEROMODE zm = md.zandakaZeroMode();

            using (Font f = new System.Drawing.Font(mincyoFont, 9 * cMag))
            {
                using (Font f2 = new System.Drawing.Font(mincyoFont, 10.5f * cMag, FontStyle.Bold))
                {
                    using (Font f3 = new System.Drawing.Font(mincyoFont, 16 * cMag, FontStyle.Bold))
                    {
                        // One StringFormat instance is shared by every MeasureString call in this
                        // method.
                        StringFormat sf = new StringFormat();

                        //前月残
                        if (s.continued == true)
                        {
                            string strVal = "*,***,***";
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(3696*w - messageSize.Width), top + (int)(8400*h));
                        }
                        else if (s.s2 != 0)
                        {
                            // A non-zero previous balance is formatted by v6.setNumStringTxt,
                            // prefixed with a backslash character and made to end at 3696.
                            string strVal = "\\" + v6.setNumStringTxt(s.s2.ToString());
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(3696*w - messageSize.Width), top + (int)(8400*h));
                        }
                        else if (zm.S2 == false)
                        {
                            string strVal = "\\0";
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(3696*w - messageSize.Width), top + (int)(8400*h));
                        }

                        //御買上額
                        if (s.continued == true)
                        {
                            string strVal = "*,***,***";
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(7392*w - messageSize.Width), top + (int)(8400*h));
                        }
                        else if (s.s3 != 0)
                        {
                            // Purchases have no zero branch: when s.s3 is 0 on a page that is not
                            // continued, the cell is left blank.
                            string strVal = "\\" + v6.setNumStringTxt(s.s3.ToString());
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(7392*w - messageSize.Width), top + (int)(8400*h));
                        }

                        //消費税
                        if (s.continued == true)
                        {
                            string strVal = "*,***";
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(10500*w - messageSize.Width), top + (int)(8400*h));
                        }
                        else if (s.s4.Length > 0)
                        {
                            // The tax is held as text in s.s4 and printed through v6.getNumStr
                            // with a backslash prefix. An empty s.s4 leaves the cell blank.
                            string strVal = "\\" + v6.getNumStr(s.s4);
                            int posX = 10500;
                            //「(」付きの消費税は()で囲んで右にずらす。
                            if (s.s4.Contains("(") == true)
                            {
                                // Tax text containing an opening parenthesis is wrapped in
                                // parentheses, and its right edge moves 200 units right, from
                                // 10500 to 10700.
                                posX = 10700;
                                strVal = "(" + strVal + ")";
                            }
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(posX*w - messageSize.Width), top + (int)(8400*h));
                        }

                        //小計は消費税が()書きでなければ合算する
                        //続紙時は*で印字
                        if (s.continued == true)
                        {
                            string strVal = "*,***";
                            SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                            g.DrawString(strVal, f2, Brushes.Black, left + (int)(15400*w - messageSize.Width), top + (int)(8400*h));
                        }
                        else
                        {
                            // The subtotal is s.s3, plus the tax only when the tax text has no
                            // parenthesis. With s.s3 of 1000 and a tax text converting to 80, a
                            // plain tax prints 1080 and a parenthesised one prints 1000. A zero
                            // result leaves the cell blank.
                            decimal ZandakaToday = s.s3;
                            if (s.s4.Contains("(") == false)
                            {
                                ZandakaToday += v6.decimalValue(v6.getNumStr(s.s4));
                            }

                            if (ZandakaToday != 0)
                            {
                                string strVal = "\\" + v6.setNumStringTxt(ZandakaToday.ToString());
                                SizeF messageSize = g.MeasureString(strVal, f2, DATAMAX, sf);
                                g.DrawString(strVal, f2, Brushes.Black, left + (int)(15400*w - messageSize.Width), top + (int)(8400*h));
                            }
                        }

                        //御請求額
                        if (s.continued == true)
                        {
                            string strVal = "*,***,***";
                            SizeF messageSize = g.MeasureString(strVal, f3, DATAMAX, sf);
                            g.DrawString(strVal, f3, Brushes.Black, left + (int)(14800*w - messageSize.Width), top + (int)(9050*h));
                        }
                        else if (s.s5 != 0)
                        {
                            // The billed total uses the 16-point bold font with no backslash
                            // prefix. It ends at 14800, just left of the 円 caption, and a zero
                            // s.s5 prints nothing.
                            string strVal = v6.setNumStringTxt(s.s5.ToString());
                            SizeF messageSize = g.MeasureString(strVal, f3, DATAMAX, sf);
                            g.DrawString(strVal, f3, Brushes.Black, left + (int)(14800 * w - messageSize.Width), top + (int)(9050 * h));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills the item rows. For each row index below both maxLine and s.mDataSize, it prints
        /// the item name and unit price in the upper block and a text per day slot across both day
        /// blocks. It prints the total count and amount in the lower block, then the point totals
        /// at the foot.
        /// </summary>
        public void prnPageType08_Data_Bill(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int colorMode, _012_Point.POINTCONDITIONS pConditions)
        {
            double w = (double)width / 16400;
            double h = (double)height / 10500;
            float cMag = (float)strMag/100;

            // The two marker texts written into day cells are read once here. Each cell's text is
            // later compared against them to choose red or green.
            string STR_KYUHAI = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KYUHAI");
            string STR_KAIYAKU = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KAIYAKU");

            using (Font f = new System.Drawing.Font(mincyoFont, 8 * cMag))
            {
                StringFormat sf = new StringFormat();
                // The four brushes are created once for the whole table rather than per cell, and
                // are disposed when the table is finished.
                using (Brush blackPen = new SolidBrush(Color.Black))
                {
                    using (Brush bluePen = new SolidBrush(Color.Blue))
                    {
                        using (Brush redPen = new SolidBrush(Color.Red))
                        {
                            using (Brush greenPen = new SolidBrush(Color.Green))
                            {
                                //必要な行数分ループ
                                for (int i = 0; i < maxLine; i++)
                                {
                                    //取得データ数を超えたら終わり
                                    if (i < s.mDataSize)
                                    {
                                        // Rows are 380 design units apart from 3750 in the upper
                                        // block. The same row sits 2700 lower in the lower block,
                                        // exactly the gap between the block tops at 3000 and 5700,
                                        // so row i lines up in both.
                                        int y = 3750 + i * 380;
                                        int y3 = y;
                                        //商品名印字
                                        //名称を22バイト目で切る
                                        string itemname = s.mData[i].itemName;
                                        // Names whose v6.lenB exceeds 22 are passed through
                                        // v6.vbStrNarrow and then v6.prnLeftStr with 22.
                                        if (v6.lenB(itemname) > 22)
                                        {
                                            itemname = v6.prnLeftStr(v6.vbStrNarrow(itemname), 22);
                                        }

                                        //2019年10月1日改正した消費税対応
                                        if (String.Compare(s.date2, "2019/10/01") >= 0 && db.Tax.InvoiceMode() == true)
                                        {
                                            // When s.date2 sorts on or after 2019/10/01 and
                                            // db.Tax.InvoiceMode is true, items with tax mode 1 or
                                            // 3 get (※) appended. The result is cut with
                                            // v6.prnLeftStr at 24, two more than the plain limit.
                                            int taxMode = db.Item.GetTaxMode(s.mData[i].itemCode);
                                            if (taxMode == 1 || taxMode == 3)
                                            {
                                                itemname = v6.prnLeftStr(v6.vbStrNarrow(itemname) + "(※)", 24);
                                            }
                                        }

                                        g.DrawString(itemname, f, Brushes.Black, left + (int)(400*w), top + (int)(y3*h));

                                        //各日の数量や印字
                                        for (int j = 0; s.date[j].CompareTo(s.date2) <= 0 && j < 31; j++)
                                        {
                                            if (v6.isDate(s.date[j]) == true)
                                            {
                                                string msg = "";
                                                // Items for which db.Point.checkPointItem returns
                                                // true with pConditions leave every day cell blank,
                                                // whatever their data.
                                                if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                                {
                                                    msg = "";
                                                }
                                                else
                                                {
                                                    double tmp = v6.doubleValue((object)s.mData[i].data[j]);
                                                    // The cell text depends on the edit kind. CANCEL
                                                    // prints STR_KYUHAI only for a non-zero value, and
                                                    // BILL prints the row's own date[j] text. STOP_START
                                                    // prints STR_KAIYAKU and STOP prints nothing. Any
                                                    // other kind prints the value when non-zero, so 2
                                                    // prints 2 and 0 stays empty.
                                                    switch (s.mData[i].edit[j])
                                                    {
                                                        case _008_Calc.KEIYAKUDATATYPE.CANCEL:
                                                            if (tmp == 0) break;
                                                            msg = STR_KYUHAI;
                                                            break;
                                                        case _008_Calc.KEIYAKUDATATYPE.BILL:
                                                            msg = s.mData[i].date[j];
                                                            break;
                                                        case _008_Calc.KEIYAKUDATATYPE.STOP_START:
                                                            msg = STR_KAIYAKU;
                                                            break;
                                                        case _008_Calc.KEIYAKUDATATYPE.STOP:
                                                            break;
                                                        default:
                                                            if (tmp != 0)
                                                            {
                                                                msg = tmp.ToString();
                                                            }
                                                            break;
                                                    }
                                                }

                                                // Uses the same slot-to-column mapping as the date
                                                // headings in prnPageType08_Title_Bill. Slots 0 to
                                                // 12 go in the upper block from x 7680 on row y;
                                                // later slots go in the lower block from x 300 on
                                                // row y + 2700.
                                                int x = 300 + (j - 13) * 616;
                                                int y2 = y + 2700;
                                                if (j < 13)
                                                {
                                                    x = 7680 + (j) * 616;
                                                    y2 = y;
                                                }
                                                //印字位置修正
                                                int adjustPrnNum = 0;
                                                // Shifts x by the text's character count. One
                                                // character moves 120 right, zero or two stay put,
                                                // and three move 110 left. From four on, each
                                                // character beyond three moves 220 further left, so
                                                // four shift 220 and five shift 440.
                                                switch (msg.Length)
                                                {
                                                    case 1:
                                                        adjustPrnNum = 120;
                                                        break;
                                                    case 0:
                                                    case 2:
                                                        adjustPrnNum = 0;
                                                        break;
                                                    case 3:
                                                        adjustPrnNum = -110;
                                                        break;
                                                    default:
                                                        adjustPrnNum = (msg.Length - 3) * -220;
                                                        break;
                                                }
                                                //基本印字色は黒
                                                Brush stringPen = blackPen;
                                                //彩色モードは日曜や休日は赤，土曜日は青
                                                if (colorMode != 2)
                                                {
                                                    // Marker texts take precedence over day colours:
                                                    // STR_KYUHAI is red and STR_KAIYAKU green on any
                                                    // day. Otherwise holidays and weekday 0 are red and
                                                    // weekday 6 blue, matching the headings.
                                                    if (msg.Equals(STR_KYUHAI) == true)
                                                    {
                                                        stringPen = redPen;
                                                    }
                                                    else if (msg.Equals(STR_KAIYAKU) == true)
                                                    {
                                                        stringPen = greenPen;
                                                    }
                                                    else if (calc.chkHoliday(s.date[j]))
                                                    {
                                                        stringPen = redPen;
                                                    }
                                                    else
                                                    {
                                                        switch (v6.getWeekDayNumber(s.date[j]))
                                                        {
                                                            case 0:
                                                                stringPen = redPen;
                                                                break;
                                                            case 6:
                                                                stringPen = bluePen;
                                                                break;
                                                        }
                                                    }
                                                }
                                                g.DrawString(msg, f, stringPen, left + (int)((x + adjustPrnNum)*w), top + (int)(y2*h));
                                            }
                                        }
                                        // From here y3 points at the row in the lower block, where
                                        // the count and amount columns are; the unit price below
                                        // still uses the upper row y.
                                        y3 = y + 2700;

                                        //計算系
                                        decimal tmpd;
                                        //個数
                                        tmpd = s.mData[i].totalCount();
                                        // A zero total count prints nothing. Otherwise
                                        // s.hasMoreColumn replaces it with --, and a point item
                                        // replaces either with (P), because that check runs last.
                                        if (tmpd != 0)
                                        {
                                            string strVal = tmpd.ToString();
                                            if (s.hasMoreColumn == true)
                                            {
                                                strVal = "--";
                                            }

                                            if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                            {
                                                strVal = "(P)";
                                            }

                                            SizeF messageSize = g.MeasureString(strVal, f, DATAMAX, sf);
                                            // The count is right-aligned at 12900, inside the
                                            // quantity column from 11288 to 13444.
                                            g.DrawString(strVal, f, Brushes.Black, left + (int)(12900*w - messageSize.Width), top + (int)(y3*h));
                                        }

                                        //単価
                                        if (s.mData[i].tanka != 0)
                                        {
                                            string strVal = s.mData[i].tanka.ToString();
                                            if (db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                            {
                                                strVal = "(P)";
                                            }

                                            SizeF messageSize = g.MeasureString(strVal, f, DATAMAX, sf);
                                            // The unit price is right-aligned at 7480 on the upper
                                            // row, inside the price column's right line at 7592.
                                            // Point items show (P) instead.
                                            g.DrawString(strVal, f, Brushes.Black, left + (int)(7480*w - messageSize.Width), top + (int)(y*h));
                                        }

                                        tmpd = s.mData[i].kingaku();
                                        // The amount from kingaku() is formatted by
                                        // v6.setNumStringTxt and right-aligned at 15400.
                                        // s.hasMoreColumn masks it with asterisks, a zero amount
                                        // leaves it empty, and point items are not masked here.
                                        if (tmpd != 0)
                                        {
                                            string strVal = v6.setNumStringTxt(tmpd.ToString());
                                            if (s.hasMoreColumn == true)
                                            {
                                                strVal = "*,***,***";
                                            }

                                            SizeF messageSize = g.MeasureString(strVal, f, DATAMAX, sf);
                                            g.DrawString(strVal, f, Brushes.Black, left + (int)(15400*w - messageSize.Width), top + (int)(y3*h));
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //ポイント
            if (db.Tks.GetPointMode(s.tksCode) && v6.intValue(v6._getini(pReg, "POINT")) != 2)
            {
                // Runs only when db.Tks.GetPointMode is true for the customer and the POINT
                // setting is not 2. The setting is then written as 1 on every page that prints
                // points.
                v6._putini(pReg, "POINT", "1");
                using (Font f2 = new System.Drawing.Font(mincyoFont, 10 * cMag))
                {
                    // Points earned this time are s.p3 minus s.p2 after integer conversion, so 150
                    // and 120 print 30. Cumulative points print s.p4, and both go through
                    // v6.prnRightStr with 6.
                    g.DrawString("今回P:" + v6.prnRightStr((v6.intValue(s.p3) - v6.intValue(s.p2)).ToString(), 6), f2, Brushes.Black, left + (int)(6400*w), top + (int)(9090*h));
                    g.DrawString("累計P:" + v6.prnRightStr(v6.intValue(s.p4).ToString(), 6), f2, Brushes.Black, left + (int)(6400 * w), top + (int)(9470 * h));
                }
            }
        }

        /// <summary>
        /// Draws the fixed receipt: the optional background, a rounded header box, a rounded amount
        /// box with 金 and 円 captions, the optional month suffix and the receipt sentence. Its grid
        /// is 7200 by 10500 units, so for the same pixel width its w is larger than the bill's.
        /// </summary>
        public void prnPageType08_OutLine_Receipt(int left, int top, int width, int height, bool bg, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s, int receiptStrMode, string receiptString)
        {
            double w = (double)width / 7200;
            double h = (double)height / 10500;
            float cMag = (float)strMag/100;
            if (bg == true)
            {
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                try
                {
                    using (Bitmap res = Properties.Resources.branezaA4Receipt)
                    using (Image img = new Bitmap(res))
                    {
                        g.DrawImage(img, left, top, width, height);
                        img.Dispose();
                    }
                }
                catch { }   //背景画像の読み込みに失敗した場合は印字だけ続行
            }
            //太枠線
            prnPageType08_RoundBox(backGroundLinePenBold, left + (int)(1600*w), top + (int)(480*h), (int)(4000*w), (int)(610*h), w, g);
            // The amount box spans 400 to 6800 across and 4400 to 5300 down; the 金 and 円 captions
            // are drawn inside it at 500 and 6100 on row 4630.
            prnPageType08_RoundBox(backGroundLinePenBold, left + (int)(400*w), top + (int)(4400*h), (int)(6400*w), (int)(900*h), w, g);

            //文字
            using (Font f = new System.Drawing.Font(gothicFont, 12 * cMag, FontStyle.Bold))
            {
                g.DrawString("金", f, backGroundStringPen, left + (int)(500*w), top + (int)(4630*h));
                g.DrawString("円", f, backGroundStringPen, left + (int)(6100*w), top + (int)(4630*h));
                using (Font f2 = new System.Drawing.Font(gothicFont, 9 * cMag, FontStyle.Bold))
                {
                    if (ChkWeekly(s) && ChkDouble(s))
                    {
                        g.DrawString("月分", f2, backGroundStringPen, left + (int)(3800*w), top + (int)(1500*h));
                    }

                    // receiptStrMode 2 prints no sentence. Any other mode prints receiptString, or
                    // a default receipt sentence when it is empty.
                    if(receiptStrMode != 2)
                    {
                        if(receiptString.Length == 0)
                        {
                            receiptString = "上記金額、正に領収いたしました。";
                        }
                        StringFormat sf = new StringFormat();
                        SizeF messageSize = g.MeasureString(receiptString, f2, DATAMAX, sf);
                        // Centres the sentence across the full receipt width: with a 720-pixel
                        // receipt and a 400-pixel sentence, mx is 160.
                        int mx = (int)((7200 * w - messageSize.Width)/2);
                        g.DrawString(receiptString, f2, backGroundStringPen, left + mx, top + (int)(5700 * h));
                    }
                }
            }
        }
    }
}

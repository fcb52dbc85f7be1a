/*
 * Prints the text layer of a type 06 bill page and its receipt onto a caller-supplied Graphics.
 * The bill is drawn in three passes over the same record s: a header with messages, customer name,
 * billing month, period and a day-by-day calendar; an amount pass; and a detail pass with one row
 * per item and a cell per day. The receipt has a background-image pass and a data pass. Every
 * method maps fixed layout coordinates into the target rectangle with dx/dy factors and scales
 * font sizes by strMag percent. The detail pass also writes the POINT setting back through
 * v6._putini.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using telmerel.Properties;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Draws the bill header. colorMode 2 keeps every day label black. Any other value colours
        /// holidays and day numbers 0 and 6 as set below.
        /// </summary>
        public void prnPageType06_Title_Bill(
          int left, int top, int width, int height,
          Graphics g,
          Int32 strMag,
          _008_Calc.K_SEIKYUDATATYPE s,
          Int32 colorMode
            )
        {
            // Layout uses a 14100 by 10500 unit grid that dx and dy map onto the rectangle. For
            // example, width 2820 gives dx 0.2, so x 2900 lands 580 device units right of left.
            double dx = width / 14100.0d; // 14100
            double dy = height / (21.0d / 2.0 * 1000.0d); // 10500
            // strMag is a percentage. A value of 100 keeps the sizes as written, while 150 turns
            // the 9.5 pt message font into 14.25 pt.
            float sMag = strMag / 100f;

            string msg01Str = s.message1;
            string msg02Str = s.message2;
            // message3 is joined to the second line with a space only when it is non-empty, so an
            // empty value adds no trailing space.
            if(s.message3.Length > 0)
            {
                msg02Str += " " + s.message3;
            }

            // Black is passed as the second argument for both message colours.
            Color msg01Color = v6.rgbFromStr(s.messageColor1, Color.Black);
            Color msg02Color = v6.rgbFromStr(s.messageColor2, Color.Black);

            // .menu2の備考内のデータがあれば上書きする
            string fontName = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\WNDBILL", "FONT");
            // If any of the four sub-title or bank fields has text, both message lines are
            // replaced entirely. The colours reset to black and the font switches from the
            // configured one to mincyoFont.
            if( (s.titleSub1.Length > 0) || (s.titleSub2.Length > 0) ||
                (s.bankName.Length > 0) || (s.bankShitenName.Length > 0)
              )
            {
                msg01Str = s.titleSub1;
                msg02Str = s.titleSub2;

                // Bank and branch are joined by one space only when both exist: "A" and "B" give
                // "A B", and a branch alone gives "B". The result is appended to line two after a
                // space.
                string bankMsg = s.bankName;
                if(s.bankShitenName.Length > 0)
                {
                    if(bankMsg.Length>0)bankMsg += " ";
                    bankMsg += s.bankShitenName;
                }
                if(bankMsg.Length > 0){ msg02Str += " " + bankMsg; }

                msg01Color = Color.Black;
                msg02Color = Color.Black;
                fontName = mincyoFont;
            }

            using(var f = new Font(fontName, 9.5f * sMag))
            {
                using(Brush br01 = new SolidBrush(msg01Color))
                {
                    // Both lines use the same font and x position, and the second line sits 330
                    // units below the first.
                    g.DrawString(msg01Str, f, br01, left + (int)(2900d * dx), top + (int)(9500d * dy));
                }
                using(Brush br02 = new SolidBrush(msg02Color))
                {
                    g.DrawString(msg02Str, f, br02, left + (int)(2900d * dx), top + (int)(9830d * dy));
                }
            }

            using(var f = new Font(mincyoFont, 10f * sMag, FontStyle.Bold))
            {
                // The year is zero-padded to four digits, and the month goes through
                // v6.prnRightStr with width 2, both in 10 pt bold.
                g.DrawString(s.y.ToString("0000"), f, Brushes.Black, left + (int)(4300d * dx), top + (int)(2350d * dy));
                g.DrawString(v6.prnRightStr(s.m.ToString(), 2), f, Brushes.Black, left + (int)(5600d * dx), top + (int)(2350d * dy));
            }

            // 請求期間
            string dateLine;
            // The period is cut from fixed positions of date1 and date2: characters 5–6 and 8–9,
            // which are month and day in a yyyy/MM/dd string. A string too short throws, and the
            // empty catch then drops only the period line.
            try
            {
                dateLine = "( " + v6.intValue(s.date1.Substring(5, 2)).ToString() + "/" + v6.intValue(s.date1.Substring(8, 2));
                dateLine += " ～ " + v6.intValue(s.date2.Substring(5, 2)).ToString() + "/" + v6.intValue(s.date2.Substring(8, 2)) + " )";

                using(var f = new Font(mincyoFont, 8f * sMag))
                {
                    g.DrawString(v6.prnRightStr(dateLine, 20), f,
                        Brushes.Black, left + (int)(5400d * dx), top + (int)(900d * dy));
                }
            }
            catch (Exception) { }

            // Get title size
            float tSize = 0;
            // Tries bold sizes from 19 pt downward in 0.5 pt steps. The name is drawn at the first
            // size narrower than 4600 units, centred on x 2800 by subtracting half the measured
            // width. If nothing above 3 pt fits, the name is not drawn.
            for(tSize = 19; tSize > 3; tSize -= 0.5f)
            {
                using(var f = new Font(mincyoFont, tSize * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    var measureSize = g.MeasureString(s.tksName, f, DATAMAX, format);
                    if(measureSize.Width < 4600 * dx)
                    {
                        {
                            g.DrawString(s.tksName, f, Brushes.Black, left + (int)(2800 * dx) - (int)(measureSize.Width / 2), top + (int)(700 * dy));
                        }
                        break;
                    }
                }
            }
            using(var f = new Font(mincyoFont, 9f * sMag))
            using(var format = new StringFormat())
            {
                // Customer code, course code and course count are stacked at x 7700, 400 units
                // apart.
                g.DrawString(s.tksCode, f, Brushes.Black, left + (int)(7700 * dx), top + (int)(1350 * dy));
                g.DrawString(s.hCourseCode, f, Brushes.Black, left + (int)(7700 * dx), top + (int)(1750 * dy));
                g.DrawString(s.hCourseCount, f, Brushes.Black, left + (int)(7700 * dx), top + (int)(2150 * dy));
            }

            // 曜日/日付の出力
            using(var f = new Font(mincyoFont, 8f * sMag))
            {
                // Walks at most 31 day slots and stops at the first slot whose string sorts after
                // date2. Slots that are not dates are skipped but keep their column position j.
                for(int j = 0; s.date[j].CompareTo(s.date2) <= 0 && j < 31; j++)
                {
                    if(v6.isDate(s.date[j]))
                    {
                        int date_int = v6.intValue(s.date[j].Substring(8, 2));
                        var dayStr = v6.prnRightStr(date_int.ToString(), 2);
                        // Slots 0–14 form the upper row starting at x 5650, and slots 15 and later
                        // form the lower row starting at x 960, with columns 530 units wide. For
                        // example, j 17 gives 960 + 2*530 = 2020 at y 6250.
                        int dateLocationX = 960 + (j - 15) * 530;
                        int dateLocationY = 6250;
                        if(j < 15)
                        {
                            dateLocationX = 5650 + j * 530;
                            dateLocationY = 3330;
                        }
                        var weekStr = v6.getWeekDayStr(s.date[j], "");
                        using(var brBlack = new SolidBrush(Color.Black))
                        using(var brBlue = new SolidBrush(Color.Blue))
                        using(var brRed = new SolidBrush(Color.Red))
                        {
                            Brush bruch = brBlack;
                            // The holiday check wins over the weekday check. Otherwise
                            // getWeekDayNumber 0 gives red, 6 gives blue, and any other value
                            // stays black.
                            if(colorMode != 2)
                            {
                                if(calc.chkHoliday(s.date[j]))
                                {
                                    bruch = brRed;
                                }
                                else
                                {
                                    switch(v6.getWeekDayNumber(s.date[j]))
                                    {
                                        case 0: bruch = brRed; break;
                                        case 6: bruch = brBlue; break;
                                    }
                                }
                            }
                            g.DrawString(dayStr, f, bruch, left + (int)(dateLocationX * dx), top + (int)(dateLocationY * dy));
                            // The weekday text goes 290 units below the day number, in the same
                            // brush.
                            g.DrawString(weekStr, f, bruch, left + (int)(dateLocationX * dx), top + (int)((dateLocationY + 290) * dy));
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Draws three amount fields, each right-aligned by subtracting its measured width: the
        /// separate-table total ending at x 9100, the billed amount ending at 13400, and a large
        /// page total ending at 3500. A continued record prints a masked placeholder in all three.
        /// </summary>
        public void prnPageType06_Kingaku_Bill(
            int left, int top, int width, int height, Graphics g, Int32 strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            double dx = width / 14100.0d; // 14100
            double dy = height / (21.0d / 2 * 1000);  // 10500
            float sMag = strMag / 100f;
            // zm.S2 only matters when s2 is zero: false prints a zero amount in the first field,
            // and true leaves it blank.
            _010_Module.ZANDAKAZEROMODE zm = md.zandakaZeroMode();

            // 別表合計
            if(s.continued)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        var measureStr = "*,***,***";
                        var measureSize = g.MeasureString(measureStr, boldf, DATAMAX, format);
                        // The right edge is fixed and the start moves left by the string width.
                        // With dx 0.1 and a 60-unit-wide string, drawing starts at left + 850.
                        g.DrawString(
                            measureStr, boldf, Brushes.Black,
                            left + (int)(9100 * dx - measureSize.Width), top + (int)(9020 * dy));
                    }
                }
            }
            else if(s.s2 != 0)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        // A non-zero s2 is formatted by v6.setNumStringTxt and prefixed with a
                        // backslash character.
                        var kStr = "\\" + v6.setNumStringTxt(s.s2.ToString());
                        var measureSize = g.MeasureString(kStr, boldf, DATAMAX, format);
                        g.DrawString(
                            kStr, boldf, Brushes.Black,
                            left + (int)(9100 * dx - measureSize.Width), top + (int)(9020 * dy));
                    }
                }
            }
            // 通常
            else
            {
                // Reached only when the record is not continued and s2 is zero.
                if(!zm.S2)
                {
                    using(var f = new Font(mincyoFont, 9f * sMag))
                    using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                    using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                    using(var format = new StringFormat())
                    {
                        {
                            var kStr = "\\0";
                            var measureSize = g.MeasureString(kStr, boldf, DATAMAX, format);
                            g.DrawString(
                                kStr, boldf, Brushes.Black,
                                left + (int)(9100 * dx - measureSize.Width), top + (int)(9020 * dy));
                        }
                    }
                }
            }

            // ご請求額
            if(s.continued)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        var measureStr = "*,***,***";
                        var measureSize = g.MeasureString(measureStr, boldf, DATAMAX, format);
                        g.DrawString(
                            measureStr, boldf, Brushes.Black,
                            left + (int)(13400 * dx - measureSize.Width), top + (int)(9020 * dy));
                    }
                }
            }
            else if(s.s5 != 0)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        // A zero s5 draws nothing in this field. Unlike the first field, no
                        // zero-mode setting is consulted.
                        var kStr = "\\" + v6.setNumStringTxt(s.s5.ToString());
                        var measureSize = g.MeasureString(kStr, boldf, DATAMAX, format);
                        g.DrawString(
                            kStr, boldf, Brushes.Black,
                            left + (int)(13400 * dx - measureSize.Width), top + (int)(9020 * dy));
                    }
                }
            }

            // ページごとの請求締合計
            if(s.continued)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        var measureStr = "*,***,***";
                        // The placeholder is measured in the 16 pt font it is drawn with, so its
                        // right edge matches a real total.
                        var measureSize = g.MeasureString(measureStr, bigf, DATAMAX, format);
                        g.DrawString(
                            measureStr, bigf, Brushes.Black,
                            left + (int)(3500 * dx - measureSize.Width), top + (int)(2150 * dy));
                    }
                }
            }
            else if(s.s5 != 0)
            {
                using(var f = new Font(mincyoFont, 9f * sMag))
                using(var boldf = new Font(mincyoFont, 10.5f * sMag, FontStyle.Bold))
                using(var bigf = new Font(mincyoFont, 16f * sMag, FontStyle.Bold))
                using(var format = new StringFormat())
                {
                    {
                        // The page total shows the same s5 value as the billed amount, but in 16
                        // pt bold and without the backslash prefix.
                        var kStr = v6.setNumStringTxt(s.s5.ToString());
                        var measureSize = g.MeasureString(kStr, bigf, DATAMAX, format);
                        g.DrawString(
                            kStr, bigf, Brushes.Black,
                            left + (int)(3500 * dx - measureSize.Width), top + (int)(2150 * dy));
                    }
                }
            }
        }

        /// <summary>
        /// Draws up to maxLine item rows. Each row has a name, one cell per day of the period, and
        /// a total, unit price and amount whose visibility depends on settings and on point items.
        /// It then prints point figures when the customer's point mode allows.
        /// </summary>
        public void prnPageType06_Data_Bill(
            int left, int top, int width, int height, Graphics g, Int32 strMag,
            _008_Calc.K_SEIKYUDATATYPE s, Int32 colorMode,
            _012_Point.POINTCONDITIONS pConditions)
        {
            double dx = width / 14100.0d; // 14100
            double dy = height / (21.0d / 2 * 1000);  // 10500
            float sMag = strMag / 100f;

            // 文字列置き換え
            var strKyuhai = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "STR_KYUHAI");
            // Both replacement texts are read once per call and serve twice: as cell text, and to
            // pick that cell's colour by string equality.
            var strKaiyaku = db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "STR_KAIYAKU");

            // 明細とその他の出力
            using(var f = new Font(mincyoFont, 8f * sMag))
            using(var format = new StringFormat())
            using(var brBlack = new SolidBrush(Color.Black))
            using(var brBlue = new SolidBrush(Color.Blue))
            using(var brRed = new SolidBrush(Color.Red))
            using(var brGreen = new SolidBrush(Color.Green))
            {
                // Rows at or beyond s.mDataSize are skipped, so no more than maxLine items print
                // even if the record holds more.
                for(int i = 0; i < maxLine; i++)
                {
                    if(i < s.mDataSize)
                    {
                        // Rows are 360 units apart starting at y 4050. Row 3 sits at 4050 + 1080 =
                        // 5130, and its lower-half cells and totals sit 2830 units lower.
                        int s_i_2 = 4050 + i * 360, s_i_0, s_i_1, s_i_1_1;

                        s_i_0 = s_i_2;
                        string itemName = s.mData[i].itemName;
                        // Names longer than 22 by v6.lenB are passed through v6.vbStrNarrow and
                        // v6.prnLeftStr with 22.
                        if(v6.lenB(itemName) > 22)
                        {
                            itemName = v6.prnLeftStr(v6.vbStrNarrow(itemName), 22);
                        }

                        // In invoice mode, when date2 sorts at or after a fixed cutoff string,
                        // items with tax mode 1 or 3 get a (※) suffix, and the marked name is cut
                        // to 24.
                        if(s.date2.CompareTo("2019/10/01") >= 0 && db.Tax.InvoiceMode())
                        {
                            int taxMode = db.Item.GetTaxMode(s.mData[i].itemCode);
                            if(taxMode == 1 || taxMode == 3)
                            {
                                itemName = v6.prnLeftStr(v6.vbStrNarrow(itemName) + "(※)", 24);
                            }
                        }

                        // 商品名
                        g.DrawString(itemName, f, Brushes.Black, left + (int)(1000 * dx), top + (int)(s_i_0 * dy));

                        // 数量
                        for(int j = 0; s.date[j].CompareTo(s.date2) <= 0 && j < 31; j++)
                        {
                            if(v6.isDate(s.date[j]))
                            {
                                string str;

                                // 特殊商品はパス
                                if(db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                                {
                                    str = "";
                                }
                                else
                                {
                                    // 1:0は数値、1:S 2:Sは文字列編集あり
                                    double dSuryo = v6.doubleValue(s.mData[i].data[j]);
                                    // Cell text depends on the edit type. STOP is blank. BILL
                                    // shows the item's own date entry. CANCEL shows strKyuhai only
                                    // when the quantity is non-zero. STOP_START shows strKaiyaku.
                                    // Any other type shows the quantity, or blank when it is zero.
                                    switch(s.mData[i].edit[j])
                                    {
                                        case _008_Calc.KEIYAKUDATATYPE.STOP: str = ""; break;
                                        case _008_Calc.KEIYAKUDATATYPE.BILL: str = s.mData[i].date[j]; break;
                                        case _008_Calc.KEIYAKUDATATYPE.CANCEL:
                                            if(dSuryo != 0)
                                            {
                                                str = strKyuhai;
                                            }
                                            else { str = ""; }
                                            break;
                                        case _008_Calc.KEIYAKUDATATYPE.STOP_START: str = strKaiyaku; break;
                                        default: // ここの分岐は、旧VB6版では存在しないが必要
                                            if(dSuryo != 0)
                                            {
                                                str = dSuryo.ToString();
                                            }
                                            else { str = ""; }
                                            break;
                                    }
                                }

                                // Same two-row split as the header, shifted: the upper row starts
                                // at x 5700 on the item's line, and the lower row starts at x 950,
                                // 2830 units down.
                                int x = 950 + (j - 15) * 530, y = s_i_0 + 2830;
                                if(j < 15)
                                {
                                    x = 5700 + j * 530;
                                    y = s_i_0;
                                }
                                int sx = 0;
                                // Shifts text by its length: one character moves +120, two stay
                                // put, three move -110, and longer strings move -220 per character
                                // beyond three. A five-character value therefore moves 440 units
                                // left.
                                switch(str.Length)
                                {
                                    case 1: sx = 120; break;
                                    case 2: break;
                                    case 3: sx = -110; break;
                                    case 0: break;
                                    default: sx = (str.Length - 3) * -220; break;
                                }

                                var brush = brBlack;
                                // Colour precedence is strKyuhai red, then strKaiyaku green, then
                                // holiday red, then weekday 0 red and 6 blue. colorMode 2 keeps
                                // every cell black.
                                if(colorMode != 2)
                                {
                                    if(str.Equals(strKyuhai))
                                    {
                                        brush = brRed;
                                    }
                                    else if(str.Equals(strKaiyaku))
                                    {
                                        brush = brGreen;
                                    }
                                    else if(calc.chkHoliday(s.date[j]))
                                    {
                                        brush = brRed;
                                    }
                                    else
                                    {
                                        switch(v6.getWeekDayNumber(s.date[j]))
                                        {
                                            case 0: brush = brRed; break;
                                            case 6: brush = brBlue; break;
                                        }
                                    }
                                }
                                g.DrawString(str, f, brush, left + (int)((x + sx) * dx), top + (int)(y * dy));

                            }
                        }

                        // 合計
                        s_i_1 = s_i_0 + 2830;
                        // HONSUPRN values outside 1–2 fall back to 1. Only 1 prints the row total,
                        // and even then a zero total prints nothing.
                        s_i_1_1 = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                        if(s_i_1_1 < 1 || s_i_1_1 > 2)
                        {
                            s_i_1_1 = 1;
                        }
                        // hasMoreColumn masks the total as "--", but a point item overrides that
                        // with (P). The result is right-aligned at x 10250.
                        if(s_i_1_1 == 1 && s.mData[i].totalCount() != 0)
                        {
                            var str = s.mData[i].totalCount().ToString();
                            if(s.hasMoreColumn)
                            {
                                str = "--";
                            }
                            if(db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                            {
                                str = "(P)";
                            }
                            var measureSize = g.MeasureString(str, f, DATAMAX, format);
                            g.DrawString(
                                str, f, Brushes.Black,
                                left + (int)(10250 * dx - measureSize.Width), top + (int)(s_i_1 * dy));
                        }

                        // 単価
                        s_i_1_1 = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                        // TANKAPRN is clamped the same way. With 1, a point item shows (P);
                        // otherwise a non-zero unit price is right-aligned at x 11300, and a zero
                        // price stays blank.
                        if(s_i_1_1 < 1 || s_i_1_1 > 2)
                        {
                            s_i_1_1 = 1;
                        }
                        if(s_i_1_1 == 1)
                        {
                            if(db.Point.checkPointItem(s.mData[i].itemCode, pConditions))
                            {
                                var str = "(P)";
                                var measureSize = g.MeasureString(str, f, DATAMAX, format);
                                g.DrawString(
                                    str, f, Brushes.Black,
                                    left + (int)(11300 * dx - measureSize.Width), top + (int)(s_i_1 * dy));
                            }
                            else if(s.mData[i].tanka != 0)
                            {
                                var str = s.mData[i].tanka.ToString();
                                var measureSize = g.MeasureString(str, f, DATAMAX, format);
                                g.DrawString(
                                    str, f, Brushes.Black,
                                    left + (int)(11300 * dx - measureSize.Width), top + (int)(s_i_1 * dy));
                            }
                        }

                        // 金額
                        if(s.mData[i].kingaku() != 0)
                        {
                            // The amount prints only when non-zero, is masked when hasMoreColumn
                            // is set, and is right-aligned at x 13000. Point items get no special
                            // case here.
                            var str = v6.setNumStringTxt(s.mData[i].kingaku().ToString());
                            if(s.hasMoreColumn)
                            {
                                str = "*,***,***";
                            }
                            var measureSize = g.MeasureString(str, f, DATAMAX, format);
                            g.DrawString(
                                str, f, Brushes.Black,
                                left + (int)(13000 * dx - measureSize.Width), top + (int)(s_i_1 * dy));
                        }
                    }
                }
            }

            // ポイント
            if(db.Tks.GetPointMode(s.tksCode) &&
                v6.intValue(v6._getini(pReg, "POINT")) != 2)
            {
                // Runs only when the customer's point mode is on and POINT is not 2. Writing "1"
                // here turns any other stored value, such as 0 or 3, into 1 after the first such
                // page.
                v6._putini(pReg, "POINT", "1");
                using(var f = new Font(mincyoFont, 10.5f * sMag))
                {
                    // The first figure is p3 minus p2 after v6.intValue, passed with width 8. The
                    // second is p4, passed with width 7.
                    g.DrawString(v6.prnRightStr((v6.intValue(s.p3) - v6.intValue(s.p2)).ToString(), 8),
                        f, Brushes.Black, left + (int)(2900 * dx), top + (int)(9020 * dy));

                    g.DrawString(v6.prnRightStr((v6.intValue(s.p4)).ToString(), 7),
                        f, Brushes.Black, left + (int)(12100 * dx), top + (int)(9730 * dy));
                }
            }
        }

        public void prnPageType06_OutLine_Receipt(
            int left, int top, int width, int height, Graphics g)
        {
            double dx = width / 29700.0d;
            double dy = height / (21.0d / 2 * 1000);  // 10500

            // The bicubic mode stays set on g after this method returns, so later image drawing on
            // the same Graphics uses it too.
            g.InterpolationMode = InterpolationMode.HighQualityBicubic;

            // The receipt bitmap is stretched over the whole rectangle. Any exception while
            // loading or drawing it is swallowed, leaving the page without a background.
            try
            {
                using(Bitmap b = new Bitmap(Resources.cybedorA4Receipt))
                {
                    g.DrawImage(b, left, top, width, height);
                    b.Dispose();
                }
            }
            catch(Exception) { }
        }

        /// <summary>
        /// Fills the receipt fields, scaling horizontally by RECEIPT_YOKO instead of 14100. Course
        /// code, course count, customer code and payment class share the line at y 1600.
        /// </summary>
        public void prnPageType06_Data_Receipt(
            int left, int top, int width, int height, Graphics g, Int32 strMag,
            _008_Calc.K_SEIKYUDATATYPE s)
        {
            double dx = width / RECEIPT_YOKO;
            double dy = height / (21.0d / 2 * 1000);  // 10500
            float sMag = strMag / 100f;

            using(var f = new Font(mincyoFont, 10f * sMag))
            using(var format = new StringFormat())
            {
                {
                    using(Brush br = new SolidBrush(Color.Black))
                    {

                        g.DrawString(s.hCourseCode, f, Brushes.Black, left + (int)(800 * dx), top + (int)(1600 * dy));
                        g.DrawString(s.hCourseCount, f, Brushes.Black, left + (int)(1600 * dx), top + (int)(1600 * dy));
                        g.DrawString(s.tksCode, f, Brushes.Black, left + (int)(2500 * dx), top + (int)(1600 * dy));

                        // Get title size
                        for(float tSize = 19; tSize > 3; tSize -= 0.5f)
                        {
                            // Same shrink-to-fit loop as the bill title, but with a 4000-unit
                            // limit and centre x 2400. A name that never fits above 3 pt is
                            // omitted.
                            using(var boldf = new Font(mincyoFont, tSize * sMag, FontStyle.Bold))
                            {
                                var measureSize = g.MeasureString(s.tksName, boldf, DATAMAX, format);
                                if(measureSize.Width < 4000 * dx)
                                {
                                    g.DrawString(s.tksName, boldf, Brushes.Black,
                                        left + (int)(2400 * dx) - (int)(measureSize.Width / 2), top + (int)(2650 * dy));
                                    break;
                                }
                            }
                        }

                        // 請求クラスの出力
                        var paymentClassName = db.PaymentClass.GetName(s.paymentClassCode);
                        // The payment class name is looked up from s.paymentClassCode and printed
                        // at x 4000 on the codes line.
                        g.DrawString(paymentClassName, f, Brushes.Black, left + (int)(4000 * dx), top + (int)(1600 * dy));

                        // 請求年月
                        using(var boldf = new Font(mincyoFont, 11f * sMag, FontStyle.Bold))
                        {
                            // The billing year, zero-padded to four digits, and the month through
                            // v6.prnRightStr width 2 are printed in 11 pt bold.
                            g.DrawString(s.y.ToString("0000"), boldf, Brushes.Black, left + (int)(2400 * dx), top + (int)(3900 * dy));
                            g.DrawString(v6.prnRightStr(s.m.ToString(), 2), boldf, Brushes.Black, left + (int)(3800 * dx), top + (int)(3900 * dy));
                        }

                        // ご請求額
                        using(var bigf = new Font(mincyoFont, 20f * sMag, FontStyle.Bold))
                        {
                            // A continued record shows a shorter masked placeholder than the bill
                            // does. A zero s5 leaves the amount blank, and a non-zero one is
                            // right-aligned at x 4400 in 20 pt bold.
                            if(s.continued)
                            {
                                var measureStr = "***,***";
                                var measureSize = g.MeasureString(measureStr, bigf, DATAMAX, format);
                                g.DrawString(
                                    measureStr, bigf, Brushes.Black,
                                    left + (int)(4400 * dx - measureSize.Width), top + (int)(4750 * dy));
                            }
                            else if(s.s5 != 0)
                            {
                                var kStr = v6.setNumStringTxt(s.s5.ToString());
                                var measureSize = g.MeasureString(kStr, bigf, DATAMAX, format);
                                g.DrawString(
                                    kStr, bigf, Brushes.Black,
                                    left + (int)(4400 * dx - measureSize.Width), top + (int)(4750 * dy));
                            }
                        }
                    }
                }
            }
        }
    }
}

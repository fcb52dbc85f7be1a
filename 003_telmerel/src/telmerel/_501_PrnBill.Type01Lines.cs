/*
 * Draws the fixed-layout parts of a type-01 bill and receipt onto a GDI+ Graphics surface for one
 * billing record. Each method turns the target rectangle into a logical grid by dividing its width
 * and height into scale factors. It then places each value by multiplying grid coordinates by
 * those factors, and right-aligns numbers by subtracting the measured text width from an anchor x.
 * Font sizes are scaled by a percentage. Amount fields share one pattern: a fixed mask when the
 * record is marked continued, the figure when nonzero, and otherwise "0" or nothing depending on
 * per-field zero-display flags. The line-detail method also writes a settings key that its own
 * point-footer check reads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        #region billPageTotalKingaku_type01
        //底巻印刷の繰越金表示
        public void billPageTotalKingaku_type01(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            //横を規準とする
            double rWd = width / BILL_YOKO;
            // The vertical grid is 10500 units tall, so each y below is a fraction of the height;
            // with height 1050 the factor is 0.1 and y 8130 lands 813 units below top.
            double rHt = height / 10500.0;

            // strMag is a percentage: 120 gives 1.2, which turns the 10.5-point font into 12.6
            // points.
            float strMagnification = strMag / (float)100.0;

            // These flags decide, per amount column, whether a zero amount prints "0" (flag false)
            // or is left blank (flag true).
            _010_Module.ZANDAKAZEROMODE mode = md.zandakaZeroMode();

            using (Font fnt09 = new Font(mincyoFont, 09F * strMagnification))
            using (Font fnt10 = new Font(mincyoFont, 10.5F * strMagnification))
            using (Font fnt18 = new Font(mincyoFont, 18.0F * strMagnification, FontStyle.Bold))
            using (StringFormat strFmt = new StringFormat())
            {
                // Only the previous-bill, payment and carried-over columns depend on this
                // per-customer check; the current amount, tax and total below are drawn either
                // way.
                if (db.Tks.GetZandakaPrn(s.tksCode))
                {
                    //前回お取引額表示
                    g.DrawString("前回ご請求額", fnt09, Brushes.Black, left + (int)(600 * rWd), top + (int)(7700 * rHt));
                    // The continued check comes first, so a continued record never shows its
                    // figure, even when the figure is nonzero.
                    if (s.continued)
                    {
                        string wkPrn = "*,***,***";
                        // Measuring first lets the text end at x 2800 whatever its length: the
                        // draw x is the anchor minus the measured width, so an anchor of 140 and a
                        // width of 40 give 100.
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(2800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (s.s0 != 0 )
                    {
                        string wkPrn = v6.setNumStringTxt(s.s0.ToString());
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(2800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (!mode.S0)
                    {
                        // Reached only when the amount is zero and the zero flag is off; with the
                        // flag on, this column stays empty.
                        string wkPrn = "0";
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(2800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }


                    //入金額表示
                    g.DrawString("ご入金額", fnt09, Brushes.Black, left + (int)(3600 * rWd), top + (int)(7700 * rHt));
                    // Same three-way rule as the previous-bill column, anchored at x 5500 and
                    // driven by s1 and mode.S1.
                    if (s.continued)
                    {
                        string wkPrn = "*,***,***";
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(5500 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (s.s1 != 0)
                    {
                        string wkPrn = v6.setNumStringTxt(s.s1.ToString());
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(5500 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (!mode.S1)
                    {
                        string wkPrn = "0";
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(5500 * rWd - size.Width), top + (int)(8130 * rHt));
                    }

                    //繰越額
                    g.DrawString("繰越額", fnt09, Brushes.Black, left + (int)(6300 * rWd), top + (int)(7700 * rHt));
                    // Same rule again, anchored at x 7800 and using s2 and mode.S2.
                    if (s.continued)
                    {
                        string wkPrn = "*,***,***";
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(7800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (s.s2 != 0 )
                    {
                        string wkPrn = v6.setNumStringTxt(s.s2.ToString());
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(7800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                    else if (!mode.S2)
                    {
                        string wkPrn = "0";
                        SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(7800 * rWd - size.Width), top + (int)(8130 * rHt));
                    }
                }


                //今回お取引額
                if (s.continued)
                {
                    // The current-amount column has no zero fallback: a zero amount prints
                    // nothing, unlike the three gated columns above.
                    string wkPrn = "*,***,***";
                    SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(10100 * rWd - size.Width), top + (int)(8130 * rHt));
                }
                else if (s.s3 != 0)
                {
                    string wkPrn = v6.setNumStringTxt(s.s3.ToString());
                    SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(10100 * rWd - size.Width), top + (int)(8130 * rHt));
                }


                //消費税
                if (s.continued)
                {
                    // Tax uses a shorter mask than the other amounts.
                    string wkPrn = "*,***";
                    SizeF size = g.MeasureString(wkPrn, fnt10, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt10, Brushes.Black, left + (int)(11700 * rWd - size.Width), top + (int)(8130 * rHt));
                }
                else if (s.s4.Length > 0)
                {
                    // The tax value arrives as ready-made text and is printed unchanged; empty
                    // text skips the whole column, including the optional title.
                    SizeF size = g.MeasureString(s.s4, fnt10, DATAMAX, strFmt);
                    // The title appears only when the TAXTITLE setting reads as 1; any other value
                    // hides it.
                    if (v6.intValue(v6._getini(pReg, "TAXTITLE")) == 1)
                    {
                        //消費税タイトルを表示
                        g.DrawString("消費税", fnt09, Brushes.Black, left + (int)(10500 * rWd), top + (int)(7700 * rHt));
                    }
                    int xp = 11700;
                    // Text containing an opening parenthesis is anchored 100 units further right
                    // (11800 instead of 11700) than plain figures.
                    if ( s.s4.Contains("("))
                    {
                        xp = 11800;
                    }
                    g.DrawString(s.s4, fnt10, Brushes.Black, left + (int)(xp * rWd - size.Width), top + (int)(8130 * rHt));
                }


                //ご請求金額
                if (s.continued)
                {
                    // The grand total uses the 18-point bold font and a higher baseline (7760)
                    // than the other amounts (8130).
                    string wkPrn = "*,***,***";
                    SizeF size = g.MeasureString(wkPrn, fnt18, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt18, Brushes.Black, left + (int)(17000 * rWd - size.Width), top + (int)(7760 * rHt));
                }
                else if (s.s5 != 0)
                {
                    string wkPrn = v6.setNumStringTxt(s.s5.ToString());
                    SizeF size = g.MeasureString(wkPrn, fnt18, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt18, Brushes.Black, left + (int)(17000 * rWd - size.Width), top + (int)(7760 * rHt));
                }
            }
        }
        #endregion

        #region billPageLineData_type01
        //底巻の明細
        public void billPageLineData_type01(int left, int top, int width, int height, Graphics g, int strMag, 
            _008_Calc.K_SEIKYUDATATYPE s,
            int colorMode,
            _012_Point.POINTCONDITIONS pConditions )
        {
            //横を規準とする
            double rWd = width / BILL_YOKO;
            // Same 10500-unit vertical grid as the totals block, so rows here line up with it.
            double rHt = height / 10500.0;

            float strMagnification = strMag / (float)100.0;

            // Both labels are printed in day cells and then compared with the cell text to pick
            // red or green, so the values read here drive both the text and the colour.
            string wkKyuhai = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KYUHAI");
            string wkKaiyaku = db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "STR_KAIYAKU");

            using (Font fnt = new Font(mincyoFont, 10F * strMagnification))
            using (StringFormat strFmt = new StringFormat())
            using (Brush brushB = new SolidBrush(Color.Black))
            using (Brush brushBlue = new SolidBrush(Color.Blue))
            using (Brush brushRed = new SolidBrush(Color.Red))
            using (Brush brushGreen = new SolidBrush(Color.Green))
            {
                // Always walks maxLine rows; rows at or beyond s.mDataSize draw nothing and leave
                // that part of the form blank.
                for (int intLine = 0; intLine < maxLine; intLine++)
                {
                    if (intLine < s.mDataSize)
                    {
                        // Product-name row y: row 0 is at 2570 and each row is 430 lower, so row 2
                        // is at 3430.
                        int yp = 1730 + intLine * 430 + 840;

                        //品名 商品
                        string productName = s.mData[intLine].itemName;
                        // Names whose lenB exceeds 24 are narrowed and cut to 24; shorter names
                        // are kept unchanged and not narrowed.
                        if (v6.lenB(productName) > 24)
                        {
                            productName = v6.prnLeftStr(v6.vbStrNarrow(productName),24);
                        }

                        // This is an ordinal string comparison, so it orders correctly only when
                        // s.date2 is zero-padded year/month/day text in the same shape as the
                        // constant.
                        if ( s.date2.CompareTo("2019/10/01") >=0 && db.Tax.InvoiceMode())
                        {
                            int taxDv = db.Item.GetTaxMode(s.mData[intLine].itemCode);
                            // Tax modes 1 and 3 get the marker appended, and the limit rises to 26
                            // so the marker survives after a 24-wide name.
                            if ( taxDv == 1 || taxDv == 3)
                            {
                                productName = v6.prnLeftStr(v6.vbStrNarrow(productName) + "(※)", 26);
                            }
                        }


                        g.DrawString(productName, fnt, Brushes.Black, left + (int)(380 * rWd), top + (int)(yp * rHt) );


                        //請求曜日の明細
                        for (int jj = 0; s.date[jj].CompareTo(s.date2) <=0 && jj < 31; jj++)
                        {
                            if (v6.isDate(s.date[jj]))
                            {
                                // The cell defaults to empty, so edit kinds that set no text draw
                                // an empty string.
                                string s1 = "";

                                double hon = v6.doubleValue(s.mData[intLine].data[jj]);
                                switch (s.mData[intLine].edit[jj])
                                {
                                    default:


                                        // Point items always print blank, even with a nonzero
                                        // quantity; for other items a zero quantity is blank and
                                        // any other quantity prints as is.
                                        if ( db.Point.checkPointItem(s.mData[intLine].itemCode, pConditions))
                                        {
                                            s1 = "";
                                        }
                                        else if (hon != 0)
                                        {
                                            s1 = hon.ToString();
                                        }
                                        break;


                                    case _008_Calc.KEIYAKUDATATYPE.CANCEL:

                                        //0件は除外する
                                        if (hon == 0)
                                        {
                                            // Leaves s1 empty, so a zero-quantity cancellation
                                            // shows no label and is coloured black.
                                            break;
                                        }

                                        s1 = wkKyuhai;
                                        break;


                                    case _008_Calc.KEIYAKUDATATYPE.STOP_START:

                                        // Stop-start cells always show the label, whatever the
                                        // quantity.
                                        s1 = wkKaiyaku;
                                        break;


                                    case _008_Calc.KEIYAKUDATATYPE.STOP:

                                        //途中休止
                                        break;

                                    // BILL cells print the line's own date text for that slot in
                                    // place of a quantity.
                                    case _008_Calc.KEIYAKUDATATYPE.BILL:

                                        //日付の場合は日付を表示する、契約書に期間を入力した場合など
                                        s1 = s.mData[intLine].date[jj];
                                        break;
                                }

                                // Slots from 15 onward go to the lower band: x starts at 430 and
                                // steps by 765, and y uses base 4710; slot 16 of row 0 lands at x
                                // 1195, y 5550.
                                int x1 = 430 + (jj - 15) * 765;
                                int y1 = 4710 + intLine * 430 + 840;

                                if (jj < 15)
                                {
                                    // The first 15 slots share the product-name row in the upper
                                    // band, starting at x 5785; slot 3 lands at 8080.
                                    x1 = 5785 + jj * 765;
                                    y1 = 1730 + intLine * 430 + 840;
                                }



                                //数量と配達日をセンタリングで表示　数量は1桁の場合は右１文字分寄せる
                                int tweakValue = 0;
                                // Shifts text by its length to centre it in the cell: one
                                // character moves +120, three characters -110, two or none stay
                                // put, and longer text moves -220 per character beyond three, so
                                // five characters move -440.
                                switch (s1.Length)
                                {
                                    case 1: tweakValue = 120; break;
                                    case 3: tweakValue = -110; break;

                                    case 2: break;
                                    case 0: break;

                                    default:
                                        tweakValue = (s1.Length - 3) * -220;
                                        break;
                                }

                                Brush brushColor = brushB;
                                // colorMode 2 prints every cell black; any other mode colours by
                                // priority: cancel label red, stop-start label green, holiday red,
                                // then weekday number 0 red and 6 blue.
                                if (colorMode != 2)
                                {
                                    if (s1.Equals(wkKyuhai))
                                        brushColor = brushRed;
                                    else if (s1.Equals(wkKaiyaku))
                                        brushColor = brushGreen;
                                    else if (calc.chkHoliday(s.date[jj]))
                                        brushColor = brushRed;
                                    else
                                    {
                                        switch (v6.getWeekDayNumber(s.date[jj]))
                                        {
                                            case 0: brushColor = brushRed; break;
                                            case 6: brushColor = brushBlue; break;
                                        }
                                    }
                                }

                                g.DrawString(s1, fnt, brushColor, left + (int)((x1 + tweakValue) * rWd), top + (int)(y1 * rHt));

                            }
                        }

                        #region 月極作成ONの時は右側に単価と金額を表示する（月極単価）

                        //基準単価と月極単価が存在する場合表示する
                        if (db.Tpw.Enabled() && db.Item.TsukiGime(s.mData[intLine].itemCode))
                        {
                            // All three strings stay empty when the item record is missing, so the
                            // columns below then print blank, apart from the masks.
                            string tanka_Kij = "";              //最大項目の数と基準単価
                            string tanka_kei = "";              //月極単価
                            string kingaku = "";                //月極金額

                            _020_db_Item.DATA i1 = db.Item.Get( s.mData[intLine].itemCode);
                            if (i1 != null)
                            {
                                decimal defValue = v6.decimalValue(i1.defaultvalue);
                                // The quantity default comes from the item and the price from the
                                // item and customer; both may be replaced just below.
                                decimal tanka = db.Item.GetTanka(s.mData[intLine].itemCode, s.tksCode);

                                //月極作成で得意先の１個分単価を参照する設定の場合：月極作成画面では１個分月極単価があれば本数欄には基準本数を引かずに（）だけで表示していました。
                                //契約にある本数が優先されるので、月極作成と同じように得意先が採用されている場合基準本数を引かずに（）だけで表示します。
                                if (db.Tpw.AutoSeikyuMake())
                                {
                                    _020_db_Tks.DATA t1 = db.Tks.Get(s.tksCode);
                                    // The override applies only when the customer's autotsukigime
                                    // is 0 and autotsukigimeitem is nonempty; then both quantity
                                    // and price come from the customer record.
                                    if (t1 != null && v6.intValue(t1.autotsukigime) == 0 && t1.autotsukigimeitem.Length > 0)
                                    {
                                        defValue = v6.decimalValue( t1.autotsukigimekite );
                                        tanka = v6.decimalValue(t1.autotsukigimekata);
                                    }
                                }

                                // A nonzero default quantity prints in brackets, so 30 becomes
                                // "(30)"; zero prints nothing.
                                if (defValue != 0)
                                {
                                    tanka_Kij = "(" + defValue + ")";
                                }
                                if (tanka != 0)
                                {
                                    // In this branch the amount column shows the formatted unit
                                    // price itself, not a quantity-times-price total.
                                    kingaku = v6.setNumStringTxt2( tanka );
                                }
                                tanka_kei = "(月極)";
                            }


                            // The quantity, price and amount columns sit on the line's lower-band
                            // row, the same y as its day cells from slot 15 on.
                            yp = 4710 + intLine * 430 + 840;

                            // A HONSUPRN value outside 1..2 is treated as 1; 1 prints the quantity
                            // column and 2 suppresses it.
                            int wp = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                            if (wp < 1 || wp > 2)
                            {
                                wp = 1;
                            }
                            if (wp == 1)
                            {
                                string wkHon = tanka_Kij;
                                // When s.hasMoreColumn is set, the quantity is replaced by "--"
                                // and the amount below by a mask.
                                if (s.hasMoreColumn)
                                {
                                    wkHon = "--";
                                }

                                SizeF size = g.MeasureString(wkHon, fnt, DATAMAX, strFmt);
                                g.DrawString(wkHon, fnt, Brushes.Black, left + (int)(13420 * rWd - size.Width), top + (int)(yp * rHt));
                            }

                            // TANKAPRN follows the same rule: out-of-range becomes 1, and 2 hides
                            // the price column.
                            int ip = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                            if (ip < 1 || ip > 2)
                            {
                                ip = 1;
                            }
                            if (ip == 1)
                            {
                                SizeF size = g.MeasureString(tanka_kei, fnt, DATAMAX, strFmt);
                                g.DrawString(tanka_kei, fnt, Brushes.Black, left + (int)(14700 * rWd - size.Width), top + (int)(yp * rHt));
                            }


                            // The amount is printed even when empty, since measuring and drawing
                            // an empty string is harmless here.
                            string wkPrn = kingaku;
                            if (s.hasMoreColumn)
                            {
                                wkPrn = "*,***,***";
                            }

                            SizeF size2 = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                            g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(16950 * rWd - size2.Width), top + (int)(yp * rHt));

                        }
                        else
                        {
                            #region Else ※月極でない従来通りの表示

                            // The non-monthly layout uses the same row y, but the quantity's right
                            // edge is 13250 instead of 13420.
                            yp = 4710 + intLine * 430 + 840;

                            int wp = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                            if (wp < 1 || wp > 2)
                            {
                                wp = 1;
                            }
                            if (wp == 1)
                            {
                                // A zero total skips the column; a nonzero total becomes "--" for
                                // extra columns and then blank for point items.
                                decimal wkHon = s.mData[intLine].totalCount();
                                if (wkHon != 0)
                                {
                                    string wkPrn = wkHon.ToString();
                                    if (s.hasMoreColumn)
                                    {
                                        wkPrn = "--";
                                    }

                                    // The point check runs after the mask, so point items end up
                                    // blank even when s.hasMoreColumn is set.
                                    if (db.Point.checkPointItem(s.mData[intLine].itemCode , pConditions))
                                    {
                                        wkPrn = "";
                                    }

                                    SizeF size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                                    g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(13250 * rWd - size.Width), top + (int)(yp * rHt));
                                }
                            }

                            int ip = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                            if (ip < 1 || ip > 2)
                            {
                                ip = 1;
                            }
                            if (ip == 1)
                            {
                                // A zero unit price prints nothing; point items show "(P)" in
                                // place of the price.
                                if (s.mData[intLine].tanka != 0)
                                {
                                    string wkPrn = s.mData[intLine].tanka.ToString();

                                    if ( db.Point.checkPointItem(s.mData[intLine].itemCode, pConditions))
                                    {
                                        wkPrn = "(P)";
                                    }

                                    SizeF size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                                    g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(14700 * rWd - size.Width), top + (int)(yp * rHt));
                                }
                            }

                            // A zero line amount prints nothing; a nonzero one is formatted and
                            // masked when s.hasMoreColumn is set.
                            decimal wk1 = s.mData[intLine].kingaku();
                            if (wk1 != 0)
                            {
                                string wkPrn = v6.setNumStringTxt(wk1.ToString());
                                if (s.hasMoreColumn)
                                {
                                    wkPrn = "*,***,***";
                                }
                                SizeF size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                                g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(16950 * rWd - size.Width), top + (int)(yp * rHt));
                            }
                            #endregion
                        }
                        #endregion
                    }
                }

                // The footer prints only for customers in point mode when the POINT setting is not
                // 2. Writing "1" first stores that value, so later reads see 1 until something
                // else writes the key.
                if ( db.Tks.GetPointMode(s.tksCode) && v6.intValue(v6._getini(pReg, "POINT") ) != 2 )
                {
                    v6._putini(pReg, "POINT", "1");

                    using (Font fnt12 = new Font(mincyoFont, (float)(12.0 * strMagnification))) {

                        // This period's points are p3 minus p2, so 120 and 100 give 20; p4 is
                        // shown as the running total.
                        int point = v6.intValue(s.p3) - v6.intValue(s.p2);
                        g.DrawString("[今回P:" + point + " 累計P:" + v6.intValue(s.p4) + "]", fnt12, Brushes.Black, (int)(2900 * rWd + left), (int)(8720 * rHt + top) );
                    }
                }

            }
        }
        #endregion

        #region receiptPageTitles_type01
        //領収書の顧客名表示
        public void receiptPageTitles_type01(int left, int top, int width, int height, Graphics g, int strMag, 
            _008_Calc.K_SEIKYUDATATYPE s )
        {
            //横を規準とする
            double rWd = width / RECEIPT_YOKO;
            // The receipt has its own width divisor but the same 10500-unit vertical grid.
            double rHt = height / 10500.0;

            float strMagnification = strMag / (float)100.0;

            using (Font fnt = new Font(mincyoFont, 10F * strMagnification))
            using (StringFormat strFmt = new StringFormat())
            using (Brush brushBlack = new SolidBrush(Color.Black))
            {
                //請求様向け帳票系務コースコード、コース名
                g.DrawString(s.hCourseCode + ":" + s.hCourseName, fnt, Brushes.Black, left + (int)(400 * rWd), top + (int)(1040 * rHt));


                //新規契約Noの表示
                g.DrawString(s.hCourseCount, fnt, Brushes.Black, left + (int)(400 * rWd), top + (int)(1420 * rHt));



                // The bracketed code ends at x 5000, the same right edge used by the receipt
                // amounts.
                string wkCode = "(No." + s.tksCode + ")";
                SizeF size = g.MeasureString( wkCode, fnt, DATAMAX, strFmt);
                g.DrawString(wkCode , fnt, Brushes.Black, (left + (int)(5000 * rWd) - size.Width), top + (int)(1420 * rHt));



                //得意先名　フォントは幅に収まるまで
                for (float f3 = 14; f3 > 3; f3 -= (float)(0.5))
                {
                    // Each trial font is disposed at the end of its pass, including the one that
                    // was drawn.
                    using (Font fnt3 = new Font(mincyoFont, f3 * strMagnification,FontStyle.Bold))
                    {
                        SizeF size2 = g.MeasureString(s.tksName, fnt3, DATAMAX, strFmt);
                        if (size2.Width < (4200 * rWd))
                        {
                            g.DrawString(s.tksName, fnt3, Brushes.Black, left + (int)(4600 * rWd - size2.Width), top + (int)(2180 * rHt));
                            break;
                        }
                    }
                }


                //支払区分名
                string paymentClassName = db.PaymentClass.GetName(s.paymentClassCode);
                // The payment-class name sits at a fixed position, left-aligned and not measured.
                g.DrawString(paymentClassName, fnt, Brushes.Black, (int)(980 * rWd + left), (int)(3100 * rHt + top));


                // When both checks pass, a two-digit year and month replace the date range; y 1234
                // and m 5 give "34/05".
                if (ChkWeekly(s) && ChkDouble(s))
                {
                    //月を表示する
                    string start = s.y.ToString("0000").Substring(2, 2) + "/" + s.m.ToString("00");
                    using (Font fnt1 = new Font(mincyoFont, 11 * strMagnification, FontStyle.Bold))
                    {
                        g.DrawString(start, fnt1, Brushes.Black, (int)(200 * rWd + left), (int)(4200 * rHt + top));
                    }
                }
                else
                {
                    using (Font fnt1 = new Font(mincyoFont, (float)(10 * strMagnification), FontStyle.Bold))
                    {
                        if (v6.isDate( s.date1 ))
                        {
                            // Substring(5, 5) needs at least 10 characters; for zero-padded
                            // year/month/day text it yields the month/day part, followed by the
                            // range sign.
                            g.DrawString(s.date1.Substring(5, 5) + "～", fnt1, Brushes.Black, (int)( 400 * rWd + left), (int)(4050 * rHt + top));
                        }
                        if ( v6.isDate(s.date2 ))
                        {
                            string wkDate = "";
                            // When the start date is invalid, the range sign moves in front of the
                            // end date so the label still reads as a range.
                            if (!v6.isDate(s.date1)) wkDate += "～";
                            wkDate += s.date2.Substring(5, 5);
                            g.DrawString(wkDate, fnt1, Brushes.Black, (int)(900 * rWd + left), (int)(4350 * rHt + top));
                        }
                    }
                }


                //繰越金額表示
                _010_Module.ZANDAKAZEROMODE mode = md.zandakaZeroMode();
                // From the gated group, the receipt shows only the carried-over amount, with a
                // shorter mask than the bill and the same zero rule.
                if ( db.Tks.GetZandakaPrn(s.tksCode))
                {
                    if (s.continued )
                    {
                        string wkPrn = "***,***";
                        size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(3550 * rHt));
                    }
                    else if (s.s2 != 0)
                    {
                        string wkPrn = v6.setNumStringTxt(s.s2.ToString());
                        size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(3550 * rHt));
                    }
                    else if (!mode.S2)
                    {
                        string wkPrn = "0";
                        size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(3550 * rHt));
                    }
                }


                //今回お取引金額表示
                if ( s.continued)
                {
                    // No zero fallback here: a zero current amount prints nothing.
                    string wkPrn = "***,***";
                    size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(4000 * rHt));
                }
                else if (s.s3 != 0)
                {
                    string wkPrn = v6.setNumStringTxt(s.s3.ToString());
                    size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(4000 * rHt));
                }


                //消費税表示
                if (s.continued)
                {
                    string wkPrn = "*,***";
                    size = g.MeasureString(wkPrn, fnt, DATAMAX, strFmt);
                    g.DrawString(wkPrn, fnt, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(4450 * rHt));
                }
                else if (s.s4.Length > 0 )
                {
                    // Bracketed tax text moves right from 5000 to 5200; empty text prints nothing.
                    size = g.MeasureString(s.s4, fnt, DATAMAX, strFmt);
                    int xp = 5000;
                    if (s.s4.Contains("("))
                    {
                        xp = 5200;
                    }
                    g.DrawString(s.s4, fnt, Brushes.Black, left + (int)(xp * rWd - size.Width), top + (int)(4450 * rHt));
                }



                //領収額表示
                using (Font fnt20 = new Font(mincyoFont, (float)(20 * strMagnification), FontStyle.Bold))
                {
                    // The received amount uses 20-point bold; a zero amount prints nothing.
                    if (s.continued)
                    {
                        string wkPrn = "***,***";
                        size = g.MeasureString(wkPrn, fnt20, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt20, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(5200 * rHt));

                    }
                    else if (s.s5 != 0)
                    {
                        string wkPrn = v6.setNumStringTxt(s.s5.ToString());
                        size = g.MeasureString(wkPrn, fnt20, DATAMAX, strFmt);
                        g.DrawString(wkPrn, fnt20, Brushes.Black, left + (int)(5000 * rWd - size.Width), top + (int)(5200 * rHt));
                    }
                }
            }
        }
        #endregion
    }
}

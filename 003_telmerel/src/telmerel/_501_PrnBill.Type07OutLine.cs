/*
 * Draws one billing layout with GDI+: a PrintPage handler stacks pd.PrnMax form bands down a
 * single page and, in each band, draws a payment slip, a receipt copy and a bill side by side.
 * Every drawing method takes a pixel rectangle and scales fixed layout coordinates into it through
 * two factors, yoko across and tate down (height divided by 10500), so all positions in the bodies
 * are layout units. Outline methods paint the fixed shading, rules and headings, while data
 * methods fill in one K_SEIKYUDATATYPE record; the _outlinePrint and _dataPrint flags choose which
 * of these layers reach the paper. Several switches are read from settings keyed by pReg, such as
 * HONSUPRN, TANKAPRN, SHOPNAME and COLOR, and any HONSUPRN or TANKAPRN value outside 1..2 is
 * treated as 1.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Drawing;
using System.Drawing.Printing;
using _900VB6LIKEMODULES;
using static telmerel._008_Calc;
using static telmerel._012_Point;

namespace telmerel {
    public partial class _501_PrnBill {

        /// <summary>
        /// 入金票
        /// </summary>
        ///
        //入金票？
        public void prnPageType06_Data_Payment(int left, int top, int width, int height, Graphics g,
            int strMag,
            K_SEIKYUDATATYPE s,
            POINTCONDITIONS pConditions) {

            // Layout x is scaled by width / RECEIPT_YOKO and layout y by height / 10500, so on a
            // slip 1050 pixels high tate is 0.1 and the 1600 row lands 160 pixels below top.
            double yoko = width / RECEIPT_YOKO;
            double tate = height / 10500.0;
            // strMag is a percentage; the page handler passes 85, so every font here is drawn at
            // 0.85 times its nominal point size.
            float mag = strMag / 100.0f;


            // font5 is the 10-point body font used by most fields, and the one StringFormat is
            // shared by every MeasureString call below.
            using (Font font5 = new Font(mincyoFont, 10.0F * mag))
            using (StringFormat sf = new StringFormat()) {

                using (SolidBrush brush = new SolidBrush(Color.Black)) { //使ってないやつ

                    //コースコード
                    g.DrawString(s.hCourseCode, font5, Brushes.Black,
                        left + (int)(1700 * yoko),
                        top + (int)(1600 * tate));

                    //回数
                    g.DrawString(s.hCourseCount, font5, Brushes.Black,
                        left + (int)(2400 * yoko),
                        top + (int)(1600 * tate));

                    //得意先コード
                    g.DrawString(s.tksCode, font5, Brushes.Black,
                        left + (int)(3100 * yoko),
                        top + (int)(1600 * tate));

                    //得意先名
                    for (float fSize = 14; fSize > 3; fSize -= 0.5f) {
                        // Tries bold sizes 14, 13.5, 13 and so on down to 3.5, keeping the first
                        // whose measured width is under 4600 layout units; if even 3.5 is too wide
                        // the name is not printed.
                        using (Font font4 = new Font(mincyoFont, fSize * mag, FontStyle.Bold)) {
                            // Measuring against a layout width of DATAMAX gives the width of the
                            // text on one line.
                            SizeF sSize = g.MeasureString(s.tksName, font4, DATAMAX, sf);
                            if (sSize.Width < 4600 * yoko) {
                                // The x origin is 4600*yoko minus the text width, which
                                // right-aligns the name on layout x 4600; every number below is
                                // right-aligned the same way against its own edge.
                                g.DrawString(s.tksName, font4, Brushes.Black,
                                    left + (int)(4600 * yoko - sSize.Width),
                                    top + (int)(2450 * tate));
                                // Leaving the loop at the first fitting size keeps the name from
                                // being drawn again in smaller fonts.
                                break;
                            }
                        }
                    }

                    //住所（Address）
                    g.DrawString(s.addr, font5, Brushes.Black,
                        left + (int)(2000 * yoko),
                        top + (int)(3300 * tate));

                    //屋号（TELだけど、もと得意先名のところ）
                    g.DrawString(s.tel, font5, Brushes.Black,
                        left + (int)(2000 * yoko),
                        top + (int)(3900 * tate));

                    //入金区分コードから、名称
                    string sp1 = db.PaymentClass.GetName(s.paymentClassCode);
                    // The payment class name shares the 1600 row with the course code, count and
                    // customer code, at layout x 4300.
                    g.DrawString(sp1, font5, Brushes.Black,
                        left + (int)(4300 * yoko),
                        top + (int)(1600 * tate));

                    //年月
                    using (Font font6 = new Font(mincyoFont, 11.0F *mag, FontStyle.Bold)) {
                        // The year is zero-padded to four digits, and the month is passed through
                        // prnRightStr with width 2 before it is drawn at x 3800.
                        g.DrawString(s.y.ToString("0000"), font6, Brushes.Black,
                            left + (int)(2800 * yoko),
                            top + (int)(4500 * tate));

                        g.DrawString(v6.prnRightStr(s.m.ToString(), 2), font6, Brushes.Black,
                            left + (int)(3800 * yoko),
                            top + (int)(4500 * tate));
                    }


                    // font7, 18-point bold, is used only for the previous balance figure.
                    using (Font font7 =
                        new Font(mincyoFont, 18.0F * mag, FontStyle.Bold)) {
                        //前回残高
                        if (s.continued) {
                            //前回残高が***,***の時
                            string bfZan = "***,***";


                            // continued is tested before s5, so a continued record shows the mask
                            // even when its s5 is nonzero.
                            SizeF ssSize4 = g.MeasureString(bfZan, font7, DATAMAX, sf);

                            g.DrawString(bfZan, font7, Brushes.Black,
                                left + (int)(4600 * yoko - ssSize4.Width),
                                top + (int)(5000 * tate));

                        } else
                        if (s.s5 != 0) {
                            //前回残高
                            string bfZan = v6.setNumStringTxt(s.s5.ToString());

                            // A zero s5 prints nothing; a nonzero one is formatted by
                            // setNumStringTxt and right-aligned at 4600 on the 5000 row.
                            SizeF ssSize4 = g.MeasureString(bfZan, font7, DATAMAX, sf);

                            g.DrawString(bfZan, font7, Brushes.Black,
                                left + (int)(4600 * yoko - ssSize4.Width),
                                top + (int)(5000 * tate));
                        }
                    }

                    //明細（品名部分）
                    for (int j = 0; j < maxLine; ++j) {
                        //商品名01
                        if (j < s.mDataSize) {

                            // Rows start at layout y 6150 and step by 360, so row 0 is at 6150 and
                            // row 3 at 6150 + 3*360 = 7230; only rows below both maxLine and
                            // mDataSize are drawn.
                            int yPos = 6150 + j * 360;

                            // yPos2 is reset to yPos before each column, so name, count, price and
                            // amount of one row share a single baseline.
                            int yPos2 = yPos;
                            //商品名01
                            string sItemName = s.mData[j].itemName;

                            //わりつけしたあと商品名１が14文字を超えたら14文字にする [2006.11.08]

                            if (v6.lenB(sItemName) > 14) {

                                // A name whose lenB exceeds 14 is first narrowed with vbStrNarrow
                                // and then cut to 14 with prnLeftStr.
                                sItemName = v6.prnLeftStr(v6.vbStrNarrow(sItemName), 14); 
                            }

                            g.DrawString(sItemName, font5, Brushes.Black, left + (int)(1400 * yoko), top + (int)(yPos2 * tate));


                            yPos2 = yPos;

                            //本数（数量）
                            int hOut = v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN"));
                            // HONSUPRN is read again for every row; any value other than 1 or 2
                            // becomes 1, so only an explicit 2 hides the count column.
                            if (hOut < 1 || hOut > 2) {
                                hOut = 1;
                            }

                            if (hOut == 1) {
                                // A zero total count leaves the cell empty and skips both
                                // overrides below.
                                decimal num = s.mData[j].totalCount();
                                if (num != 0) {

                                    string honsu = num.ToString();
                                    // The overrides apply in order: hasMoreColumn turns the count
                                    // into "--", then a point item turns either into "(P)", so
                                    // "(P)" wins when both hold.
                                    if (s.hasMoreColumn) {
                                        honsu = "--";
                                    }

                                    //ポイントの印刷条件
                                    if (db.Point.checkPointItem(s.mData[j].itemCode, pConditions)) {
                                        honsu = "(P)";
                                    }

                                    // The count, or its replacement, is right-aligned at layout x
                                    // 4300.
                                    SizeF ssSize6 = g.MeasureString(honsu, font5, DATAMAX, sf);
                                    g.DrawString(honsu, font5, Brushes.Black, left + (int)(4300 * yoko - ssSize6.Width), top + (int)(yPos2 * tate));
                                }
                            }


                            yPos2 = yPos;

                            //単価
                            int tOut = v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN"));
                            // Same fallback as HONSUPRN: only a TANKAPRN of 2 hides the unit
                            // price.
                            if (tOut < 1 || tOut > 2) {
                                tOut = 1;
                            }

                            if (tOut == 1) {
                                // Point items print "(P)" even when their unit price is zero;
                                // other items print the price only when it is nonzero,
                                // right-aligned at 3700.
                                if (db.Point.checkPointItem(s.mData[j].itemCode, pConditions)) {
                                    string tanka = "(P)";
                                    SizeF ssSize6 = g.MeasureString(tanka, font5, DATAMAX, sf);
                                    g.DrawString(tanka, font5, Brushes.Black, left + (int)(3700 * yoko - ssSize6.Width), top + (int)(yPos2 * tate));
                                } else
                                if (s.mData[j].tanka != 0) {

                                    string tanka = s.mData[j].tanka.ToString();

                                    SizeF ssSize6 = g.MeasureString(tanka, font5, DATAMAX, sf);
                                    g.DrawString(tanka, font5, Brushes.Black, left + (int)(3700 * yoko - ssSize6.Width), top + (int)(yPos2 * tate));
                                }
                            }



                            yPos2 = yPos;

                            //金額
                            decimal kingaku = s.mData[j].kingaku();
                            // The amount column is right-aligned at 5200 and stays empty for a
                            // zero amount; for a hasMoreColumn record every nonzero amount is
                            // replaced by the same mask.
                            if (kingaku != 0) {
                                string sKazeigaku = v6.setNumStringTxt(kingaku.ToString());
                                if (s.hasMoreColumn) {                      //複数の売上金額を持つ場合
                                    sKazeigaku = "*,***,***";               //みんな****にする。
                                }

                                SizeF ssSize6 = g.MeasureString(sKazeigaku, font5, DATAMAX, sf);
                                g.DrawString(sKazeigaku, font5, Brushes.Black, left + (int)(5200 * yoko - ssSize6.Width), top + (int)(yPos2 * tate));
                            }
                        }
                    }


                    // Only the S2 member of these zero-balance settings is read in this method,
                    // for the sales total.
                    _010_Module.ZANDAKAZEROMODE conditions = md.zandakaZeroMode();


                    //今回売上額
                    if (s.continued) {
                        //今回売上額が***,***の時
                        string kZan = "***,***";

                        SizeF ssSize4 = g.MeasureString(kZan, font5, DATAMAX, sf);
                        g.DrawString(kZan, font5, Brushes.Black,
                            left + (int)(3200 * yoko - ssSize4.Width),
                            top + (int)(9050 * tate));

                    } else
                    if (s.s2 != 0) {
                        // Nonzero sales are formatted, given a backslash prefix and right-aligned
                        // at layout x 3200 on the 9050 row.
                        string kZan = "\\" + v6.setNumStringTxt(s.s2.ToString());

                        SizeF ssSize4 = g.MeasureString(kZan, font5, DATAMAX, sf);
                        g.DrawString(kZan, font5, Brushes.Black,
                            left + (int)(3200 * yoko - ssSize4.Width),
                            top + (int)(9050 * tate));
                    } else {
                        // With zero sales and no continuation, "\0" is printed unless S2 is set,
                        // in which case the cell stays empty.
                        if (!conditions.S2) {
                            string kZan = "\\0";

                            SizeF ssSize4 = g.MeasureString(kZan, font5, DATAMAX, sf);
                            g.DrawString(kZan, font5, Brushes.Black,
                                left + (int)(3200 * yoko - ssSize4.Width),
                                top + (int)(9050 * tate));
                        }
                    }

                    //入金予定額
                    if (s.continued) {
                        //入金予定額が***,***の時
                        string yot = "***,***";

                        SizeF ssSize4 = g.MeasureString(yot, font5, DATAMAX, sf);
                        g.DrawString(yot, font5, Brushes.Black,
                            left + (int)(3200 * yoko - ssSize4.Width),
                            top + (int)(9400 * tate));
                    } else
                    if (s.s5 != 0) {
                        // The planned payment comes from s5, the same field shown as the previous
                        // balance, and is empty when zero; no zero-mode setting is consulted for
                        // it.
                        string tZan = "\\" + v6.setNumStringTxt(s.s5.ToString());
                        SizeF ssSize4 = g.MeasureString(tZan, font5, DATAMAX, sf);
                        g.DrawString(tZan, font5, Brushes.Black,
                            left + (int)(3200 * yoko - ssSize4.Width),
                            top + (int)(9400 * tate));
                    }


                    //本数合計
                    decimal num2 = 0;
                    // Sums only the rows that were listed, so rows at or beyond maxLine are left
                    // out; point items and hasMoreColumn records still add their real counts.
                    for (int j = 0; j < maxLine; ++j) {
                        if (j < s.mDataSize) {
                            num2 += s.mData[j].totalCount();
                        }
                    }
                    if (num2 != 0) {
                        string honsu = num2.ToString();

                        SizeF ssSize6 = g.MeasureString(honsu, font5, DATAMAX, sf);
                        // The total count goes on the sales row 9050 at the amount edge 5200, is
                        // printed only when nonzero, and does not depend on HONSUPRN.
                        g.DrawString(honsu, font5, Brushes.Black, left + (int)(5200 * yoko - ssSize6.Width), top + (int)(9050 * tate));
                    }

                    //消費税額
                    if (s.continued) {
                        //消費税額が***,***の時
                        string tZan = "*,***";

                        // Continued records get a shorter mask here than the other totals,
                        // right-aligned at 5050.
                        SizeF ssSize4 = g.MeasureString(tZan, font5, DATAMAX, sf);
                        g.DrawString(tZan, font5, Brushes.Black,
                            left + (int)(5050 * yoko - ssSize4.Width),
                            top + (int)(9400 * tate));
                    } else
                    if (s.s4.Length > 0) {
                        // s4 is a string; an empty one prints neither the 8-point label nor an
                        // amount.
                        using (Font font8 =
                            new Font(mincyoFont, 8.0F * mag)) {
                            //消費税文字
                            g.DrawString("消費税", font8, Brushes.Black,
                                left + (int)(3500 * yoko),
                                top + (int)(9400 * tate));
                        }
                        //消費税額
                        string temp = "\\" + v6.getNumStr(s.s4);
                        // The digits come from getNumStr; when s4 contains "(" the text is wrapped
                        // in parentheses and its right edge moves 100 units left, from 5050 to
                        // 4950.
                        int moji = 5050;
                        if (s.s4.Contains("(")) {
                            moji = 4950;
                            temp = "(" + temp + ")";
                        }
                        SizeF ssSize4 = g.MeasureString(temp, font5, DATAMAX, sf);
                        g.DrawString(temp, font5, Brushes.Black,
                            left + (int)(moji * yoko - ssSize4.Width),
                            top + (int)(9400 * tate));
                    }

                    //レシートに控えが出ます（備考印刷）
                    string[] cArr = { s.message4, s.message5 };
                    for (int i = 0; i < 2; ++i) {
                        g.DrawString(cArr[i], font5, Brushes.Black,
                            left + (int)(1500 * yoko),
                            top + (int)((8300 + i * 380) * tate));
                    }

                    //集金担当があれば、データを出す（共同出荷と網羅（全部）している）
                    for (int y = 0; y < 8; ++y) {
                        // Scans course slots 0 to 7 and stops at the first whose type is SYUKIN;
                        // if none is, no staff line is printed.
                        if (db.CourseBase.CourseTypeGet(y) == _020_db_CourseBase.TYPE.SYUKIN) {

                            // The staff code for this record's sCourseCode is printed as
                            // "code:name" when EnabledCheck passes, otherwise as the bare code, at
                            // x 2200 on the 9900 row.
                            string code = db.Course[y].GetStaff(s.sCourseCode);
                            if (db.Staff.EnabledCheck(code)) {
                                code += ":" + db.Staff.GetName(code);
                            }
                            g.DrawString(code, font5, Brushes.Black, left + (int)(2200 * yoko), top + (int)(9900 * tate));

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 帳票印刷
        /// </summary>
        /// パラメータ e  印刷内容が格納されている
        ///
        //コース
        // 追加部分 20070918
        private void prnPageType07(object sender, System.Drawing.Printing.PrintPageEventArgs e) {

            // Each call draws one page holding pd.PrnMax bands, one per buf entry, and sets
            // HasMorePages to false so printing ends after it.
            Graphics g = e.Graphics;

            // For a printer Display is 1/100 inch, the unit PageBounds uses, so page size, clip
            // size and the computed coordinates share one unit.
            g.PageUnit = GraphicsUnit.Display;
            int pageWidth = e.PageBounds.Width;
            int pageHeight = e.PageBounds.Height;

            //余白がどれくらいあるの？
            int marginX = (int)((pageWidth - g.VisibleClipBounds.Width) / 2.0);
            // The unprintable margin on each axis is taken as half the gap between the page size
            // and the visible clip size.
            int marginY = (int)((pageHeight - g.VisibleClipBounds.Height) / 2.0);


            // x spans the whole page over YOKO layout units; y divides the page height by TATE
            // times formatMaxLine, so each band is TATE layout units tall.
            double yoko = (double)pageWidth / (double)YOKO;
            double tate = (double)pageHeight / (double)(TATE * formatMaxLine);


            //'余白設定（ミリメートル単位）[印刷オフセット]
            marginX = marginX - (int)(leftMargin * 100 * yoko);
            // leftMargin and topMargin are multiplied by 100 into layout units, scaled and
            // subtracted; since positions subtract marginX and marginY, a larger setting moves
            // everything right or down.
            marginY = marginY - (int)(topMargin * 100 * tate);


            //プリンタに送る指示
            e.HasMorePages = false;

            // 追加部分 20070918
            SHOPNAMETMPLATETYPE[] shopnameArray = new SHOPNAMETMPLATETYPE[DATAMAX];
            // listCnt is filled by preference_read together with shopnameArray, and both pass
            // unchanged to the two shop-name printers.
            int listCnt = 0;
            preference_read(db.datapath() + @"\BILLPREFERENCE.TXT", ref shopnameArray, ref listCnt);

            // Point conditions are read once per page and shared by the payment and bill data
            // printers.
            POINTCONDITIONS pConditions = db.Point.getConditions();     //印刷用ポイント条件



            // All three sections of every band get this 85 percent font scale.
            int strMag = 85;

             // Band i starts at (pageHeight / formatMaxLine) * i with integer division, minus
             // marginY, plus 10; for pageHeight 1100, formatMaxLine 3 and i = 2 that is 366 * 2 =
             // 732, then - marginY + 10.
             for (int i = 0; i < pd.PrnMax; ++i) {

                //ここは帳票の余白調整です
                int topYPos       = ((pageHeight / formatMaxLine) * i) - marginY + 10;              //----- Hard Code -----
                // The payment slip and receipt get 92 percent of the band height, while the bill
                // uses the full band height senYPosBill.
                int senYPos       = (int)(tate * TATE * 0.92);                                      //---------------------
                int senYPosBill   = (int)(tate * TATE);


                bool prnOk = true;

                // In data mode a whitePaper record skips its whole band, outline included; with
                // data printing off every band is drawn.
                if (_dataPrint && buf[i].whitePaper) { 
                    prnOk = false;
                }

                /****************印刷開始**************************************************************************************/

                if (prnOk) {

                    // The payment slip starts at layout x 800 and is 4300 layout units wide.
                    int posX201 = 800;   // --- Hard Code ---
                    int posX202 = 4300;  // --- Hard Code ---

                    //[入金票]
                    if (_outlinePrint) {
                        prnPageType07_OutLine_Payment((int)(0 - marginX + (int)(yoko * posX201)), topYPos, (int)(yoko * posX202), senYPos, g, strMag);
                    }
                    if (_dataPrint) {
                        prnPageType07_Data_Payment((int)(0 - marginX + (int)(yoko * posX201)), topYPos, (int)(yoko * posX202), senYPos, g, strMag, buf[i], pConditions);
                    }

                    // The receipt starts at layout x 5100 and is 4200 wide, right of the payment
                    // slip.
                    int posX211 = 5100; // --- Hard Code ---
                    int posX212 = 4200; // --- Hard Code ---

                    //[控え]
                    bool mzFlag = true; //前回残高表示（フラグ　True:する、False:しない）


                    if (_dataPrint) {
                        // In data mode the previous-balance switch comes from the customer via
                        // tksCode; otherwise the common ZENKAIZANDAKA setting is used, where only
                        // a value of 2 turns it off.
                        mzFlag = db.Tks.GetZandakaPrn(buf[i].tksCode);
                    } else {
                        //テストの時は、共通の設定を基準にしている
                        int tkflg = v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "ZENKAIZANDAKA"));
                        if (tkflg < 1 || tkflg > 2) {
                            tkflg = 1;
                        }
                        if (tkflg != 1) {
                            mzFlag = false;
                        }
                    }

                    if (_outlinePrint) {
                        // The receipt outline gets the switch, the RECEIPT setting as an integer
                        // and the RECEIPTSTRING text.
                        prnPageType07_OutLine_Receipt((int)(yoko * posX211) - marginX, topYPos, (int)(yoko * posX212), senYPos, g, strMag,
                            mzFlag,                                                                     //前回残高表示（フラグ　True:する、False:しない）)
                            v6.intValue(v6._getini(pReg, "RECEIPT")),                                   //消費税の請求はどっち？(1:売上金額、2:請求金額)
                            v6._getini(pReg, "RECEIPTSTRING"));                                         //控え文字
                    }

                    // The receipt shop name is drawn unless SHOPNAME is 2, regardless of
                    // _outlinePrint and _dataPrint, with zero offsets and a font size argument of
                    // 0.
                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {

                        receiptPageOutLine_data((int)(yoko * posX211) - marginX, topYPos, (int)(yoko * posX212), senYPos, g, strMag,
                            shopnameArray,
                            listCnt,
                            false,      // FinekConnect フラグ
                            0,          // X座標オフセット
                            0,          // Y座標オフセット
                            0);         // フォントサイズ
                    }

                    if (_dataPrint) {
                        prnPageType07_Data_Receipt((int)(yoko * posX211) - marginX, topYPos, (int)(yoko * posX212), senYPos,
                            g, strMag,
                            buf[i]);

                    }

                    // The bill starts at layout x 9400 and is 11800 wide, the widest of the three
                    // sections.
                    int posX221 = 9400; //----- Hard Code -----
                    int posX222 = 11800; //----- Hard Code -----

                    //[請求書]
                    if (_outlinePrint) {
                        // HONSUPRN and TANKAPRN are passed raw; prnPageType07_OutLine_Bill applies
                        // its own fallback to 1.
                        prnPageType07_OutLine_Bill((int)(yoko * posX221) - marginX, topYPos, (int)(yoko * posX222), senYPosBill, g, strMag,
                            v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN")),
                            v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN")));
                    }

                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2) {
                        // Same SHOPNAME test as the receipt, read again, drawing the shop name on
                        // the bill.
                        billPageOutLine_data((int)(yoko * posX221) - marginX, topYPos, (int)(yoko * posX222), senYPosBill, g, strMag,
                            shopnameArray,
                            listCnt,
                            false,      // FinekConnect フラグ
                            0,          // X座標オフセット
                            0,          // Y座標オフセット
                            0);         // フォントサイズ
                    }


                    if (_dataPrint) {

                        // Bill data is drawn in three passes, title, totals and detail, all given
                        // the same rectangle; the title and detail passes also receive the COLOR
                        // setting.
                        prnPageType07_Title_Bill((int)(yoko * posX221) - marginX, topYPos, (int)(yoko * posX222), senYPosBill,
                            g, strMag,
                            buf[i], v6.intValue(v6._getini(pReg, "COLOR")));

                        prnPageType07_Kingaku_Bill((int)(yoko * posX221) - marginX, topYPos, (int)(yoko * posX222), senYPosBill,
                            g, strMag,
                            buf[i]);

                        prnPageType07_Data_Bill((int)(yoko * posX221) - marginX, topYPos, (int)(yoko * posX222), senYPosBill,
                            g, strMag,
                            buf[i],
                            v6.intValue(v6._getini(pReg, "COLOR")),      //お買上額の色指定
                            pConditions);

                    }
                }
            }
        }

        /// <summary>
        /// 請求書外枠
        /// </summary>
        ///

        //気付き：品名、本数、金額の文字
        //位置：パソコンから見てバック側
        //現金伝票の並び替えの時に来る
        public void prnPageType07_OutLine_Bill(int left, int top, int width, int height, Graphics g, int strMag,
            int honsuPrn,           //本数：印刷行うならば 1が印刷、2が印刷しない
            int tankaPrn) {         //単価：印刷行うならば 1が印刷、2が印刷しない

            // The bill uses its own width divisor BILL_YOKO; the height is again split into 10500
            // layout units.
            double yoko = width / BILL_YOKO;
            double tate = height / 10500.0;

            // The title outline is inset 20 units inside its shaded box: 6220 = 6200 + 20 and 2260
            // = 2300 - 2 * 20.
            g.FillRectangle(backGroundBrush, left + (int)(6200 * yoko), top + (int)(600 * tate), (int)(2300 * yoko), (int)(760 * tate));           //請求書


            //DrawRectangleは長方形を描くメソッド
            g.DrawRectangle(backGroundLinePen, left + (int)(6220 * yoko), top + (int)(620 * tate), (int)(2260 * yoko), (int)(720 * tate));         //請求書


            // Shaded bands are painted before any rules, so the lines drawn afterwards stay
            // visible on top of them.
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(1700 * tate), (int)(5355 * yoko), (int)(840 * tate));            //送り状No.
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(2120 * tate), (int)(16850 * yoko), (int)(420 * tate));          //得意先コード 納品日 納入先 
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(2960 * tate), (int)(16850 * yoko), (int)(420 * tate));          //地区コード 地区名 TEL番号
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(3800 * tate), (int)(16850 * yoko), (int)(420 * tate));          //品名 本数 単価 金額


            // This rule starts at 5655, the right edge of the 300 + 5355 block shaded above, so it
            // does not cross that block.
            g.DrawLine(backGroundLinePen, left + (int)(5655 * yoko), top + (int)(2120 * tate), left + (int)(17150 * yoko), top + (int)(2120 * tate));

            // Six rules 420 apart at y 2540, 2960, 3380, 3800, 4220 and 4640, across the full
            // width 300 to 17150.
            for (int i = 0; i < 6; ++i) {
                int sy = top + (int)((2540 + i * 420) * tate);  //420は罫線と罫線っていうことですね。
                g.DrawLine(backGroundLinePen, left + (int)(300 * yoko), sy, left + (int)(17150 * yoko), sy);
            }

            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(5100 * tate), (int)(16850 * yoko), (int)(420 * tate));
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(5940 * tate), (int)(16850 * yoko), (int)(420 * tate));
            g.FillRectangle(backGroundBrush, left + (int)(300 * yoko), top + (int)(6780 * tate), (int)(16850 * yoko), (int)(420 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(300 * yoko), top + (int)(5100 * tate),
                left + (int)(12540 * yoko), top + (int)(5100 * tate));

            // The second set runs from 5520 to 5520 + 5 * 420 = 7620 across the full width.
            for (int i = 0; i < 6; ++i) {
                int sy = top + (int)((5520 + i * 420) * tate);
                g.DrawLine(backGroundLinePen, left + (int)(300 * yoko), sy, left + (int)(17150 * yoko), sy);
            }

            // Shades the block from x 12540 to 17130 between y 4640 and 5460.
            g.FillRectangle(backGroundBrush, left + (int)(12540 * yoko), top + (int)(4640 * tate), (int)(4590 * yoko), (int)(820 * tate));

            //DrawRectangleは長方形を描くメソッド
            g.DrawRectangle(backGroundLinePenBold, left + (int)(300 * yoko), top + (int)(1700 * tate), (int)(16850 * yoko), (int)(6900 * tate));

            //DrawLineは始点と終点を指定して線を引くメソッド。
            g.DrawLine(backGroundLinePenBold,
                left + (int)(300 * yoko), top + (int)(4640 * tate),
                left + (int)(17150 * yoko), top + (int)(4640 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(300 * yoko), top + (int)(8040 * tate),
                left + (int)(11775 * yoko), top + (int)(8040 * tate));

            g.DrawLine(backGroundLinePenBold,
                left + (int)(300 * yoko), top + (int)(7622 * tate),
                left + (int)(17150 * yoko), top + (int)(7622 * tate));

            // backGroundStringPen is used as a fill here; the white "御請" and "求額" labels drawn
            // later sit on this block.
            g.FillRectangle(backGroundStringPen,
                left + (int)(11775 * yoko), top + (int)(7620 * tate),
                (int)(1280 * yoko), (int)(980 * tate));

            // Sixteen vertical rules 765 apart, from 5655 to 5655 + 15 * 765 = 17130, between y
            // 1700 and 4640.
            for (int i = 0; i < 16; ++i) {
                int sx = left + (int)((5655 + i * 765) * yoko);
                g.DrawLine(backGroundLinePen,
                    sx, top + (int)(1700 * tate),
                    sx, top + (int)(4640 * tate));
            }

            // Seventeen rules 765 apart from 1065 to 1065 + 16 * 765 = 13305, in the detail area
            // from 4640 to 7580.
            for (int i = 0; i < 17; ++i) {
                int sx = left + (int)((1065 + i * 765) * yoko);
                g.DrawLine(backGroundLinePen,
                    sx, top + (int)(4640 * tate),
                    sx, top + (int)(7580 * tate));
            }

            // Any value outside 1..2 becomes 1, so only 2 drops the 13305 divider and, further
            // down, the count heading.
            if (honsuPrn < 1 || honsuPrn > 2) {
                honsuPrn = 1;
            }
            if (honsuPrn == 1) {
                g.DrawLine(backGroundLinePen,
                    left + (int)(13305 * yoko), top + (int)(4640 * tate),
                    left + (int)(13305 * yoko), top + (int)(7580 * tate));
            }

            if (tankaPrn < 1 || tankaPrn > 2) {
                tankaPrn = 1;
            }
            if (tankaPrn == 1) {
                g.DrawLine(backGroundLinePen,
                    left + (int)(14835 * yoko), top + (int)(4640 * tate),
                    left + (int)(14835 * yoko), top + (int)(7580 * tate));
            }

            // Four vertical rules at 2978, 5655, 7950 and 10245 split the totals strip down to y
            // 8600.
            g.DrawLine(backGroundLinePen,
                left + (int)(2978 * yoko), top + (int)(7600 * tate),
                left + (int)(2978 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen,
                left + (int)(5655 * yoko), top + (int)(7580 * tate),
                left + (int)(5655 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen,
                left + (int)(7950 * yoko), top + (int)(7580 * tate),
                left + (int)(7950 * yoko), top + (int)(8600 * tate));
            g.DrawLine(backGroundLinePen,
                left + (int)(10245 * yoko), top + (int)(7580 * tate),
                left + (int)(10245 * yoko), top + (int)(8600 * tate));




            // Headings are drawn after all shading and rules so no later fill covers them.
            float mag = strMag / 100.0f;

            using (Font font3 = new Font(gothicFont, 11.5F * mag, FontStyle.Bold)) {

                g.DrawString("様", font3, backGroundStringPen,
                        left + (int)(5580 * yoko),
                        top + (int)(960 * tate));

                //商品名 本数 単価 お買上額   消費税額   御請求
                using (Font font2 = new Font(gothicFont, 10.0F * mag, FontStyle.Bold)) {
                    g.DrawString("御請", font2, Brushes.White,
                        left + (int)(11850 * yoko),
                        top + (int)(7770 * tate));
                    g.DrawString("求額", font2, Brushes.White,
                        left + (int)(11850 * yoko),
                        top + (int)(8090 * tate));

                    //商品名 本数 単価 お買上額   
                    using (Font font4 = new Font(gothicFont, 8.0F * mag, FontStyle.Bold)) {
                        g.DrawString("商\u3000\u3000 品\u3000\u3000 名", font4, backGroundStringPen,
                            left + (int)(1400 * yoko),
                            top + (int)(1950 * tate));

                        //本数印刷がある場合 [  本数  ]
                        if (honsuPrn == 1) {
                            // The quantity heading is the default unit name followed by "数", with
                            // "本" used when that name is empty.
                            string unitDefault = db.Unit.GetDefault();      //もし、単位が書かれていなかったら、本という文字を印刷するように
                            if (unitDefault.Length == 0) {
                                unitDefault = "本";
                            }

                            g.DrawString(unitDefault + "数", font4, backGroundStringPen,
                                left + (int)(12460 * yoko),
                                top + (int)(4940 * tate));
                        }

                        //単価印刷がある場合 [  単価  ] 
                        if (tankaPrn == 1) {
                            g.DrawString("単 価", font4, backGroundStringPen,
                                left + (int)(13700 * yoko),
                                top + (int)(4940 * tate));
                        }

                        // The amount heading at x 15300 is printed whatever the count and price
                        // settings.
                        g.DrawString("金\u3000 額", font4, backGroundStringPen,
                            left + (int)(15300 * yoko),
                            top + (int)(4940 * tate));

                        g.DrawString("お買上額", font4, backGroundStringPen,
                            left + (int)(8200 * yoko),
                            top + (int)(7700 * tate));

                        g.DrawString("消費税", font4, backGroundStringPen,
                            left + (int)(10300 * yoko),
                            top + (int)(7700 * tate));
                    }
                }
            }
        }

        /// <summary>
        /// 入金票書き込み
        /// </summary>
        public void prnPageType07_OutLine_Payment(int left, int top,
            int width, int height,
            Graphics g, int strMag) {

            // The slip outline scales by PAYMENT_YOKO across and 10500 down, with every element
            // between layout x 1400 and 5700.
            double yoko = width / PAYMENT_YOKO;
            double tate = height / 10500.0;

            //商品名 本数 単価 お買上額   消費税額   御請求　　奥側の上の方
            //DrawRectangleは長方形を描くメソッド
            g.DrawRectangle(backGroundLinePen, left + (int)(1400 * yoko), top + (int)(1000 * tate), (int)(4300 * yoko), (int)(840 * tate));


            //DrawLineは始点と終点を指定して線を引くメソッド。
            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(1420 * tate),
                left + (int)(5700 * yoko), top + (int)(1420 * tate));

            // The 2700 rule lies between the "様" mark at 2300 and the TEL label at 2750.
            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(2700 * tate),
                left + (int)(5700 * yoko), top + (int)(2700 * tate));


            // Two 420-high shaded bands at 3920 and 4760 sit inside the area framed by the 3500
            // and 5600 rules and the side rules at 1400 and 5700.
            g.FillRectangle(backGroundBrush, left + (int)(1400 * yoko), top + (int)(3920 * tate), (int)(4300 * yoko), (int)(420 * tate));
            g.FillRectangle(backGroundBrush, left + (int)(1400 * yoko), top + (int)(4760 * tate), (int)(4300 * yoko), (int)(420 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(3500 * tate),
                left + (int)(5700 * yoko), top + (int)(3500 * tate));

            //DrawLineは始点と終点を指定して線を引くメソッド。
            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(5600 * tate),
                left + (int)(5700 * yoko), top + (int)(5600 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(3500 * tate),
                left + (int)(1400 * yoko), top + (int)(5600 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(5700 * yoko), top + (int)(3500 * tate),
                left + (int)(5700 * yoko), top + (int)(5600 * tate));

            // The lower table is narrower, 1400 to 3800, with shaded bands at 6440 and 7260 and a
            // column rule at 2400.
            g.FillRectangle(backGroundBrush, left + (int)(1400 * yoko), top + (int)(6440 * tate), (int)(2400 * yoko), (int)(420 * tate));
            g.FillRectangle(backGroundBrush, left + (int)(1400 * yoko), top + (int)(7260 * tate), (int)(2400 * yoko), (int)(420 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(6020 * tate),
                left + (int)(3800 * yoko), top + (int)(6020 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(8080 * tate),
                left + (int)(3800 * yoko), top + (int)(8080 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(5600 * tate),
                left + (int)(1400 * yoko), top + (int)(8080 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(3800 * yoko), top + (int)(5600 * tate),
                left + (int)(3800 * yoko), top + (int)(8080 * tate));

            g.DrawLine(backGroundLinePen,
                left + (int)(2400 * yoko), top + (int)(5600 * tate),
                left + (int)(2400 * yoko), top + (int)(8080 * tate));

            // The 9000 rule is also the y where "備考：" is drawn below.
            g.DrawLine(backGroundLinePen,
                left + (int)(1400 * yoko), top + (int)(9000 * tate),
                left + (int)(5700 * yoko), top + (int)(9000 * tate));



            float mag = strMag / 100.0f;

            // The outline headings use gothicFont in bold at 17, 11.5, 10, 9 and 8 points, each
            // times mag.
            using (Font font7 = new Font(gothicFont, 17.0F * mag, FontStyle.Bold)) {

                g.DrawString("入 金 票", font7, backGroundStringPen,
                    left + (int)(1900 * yoko),
                    top + (int)(400 * tate));

                //商品名 本数 単価 お買上額   消費税額   御請求
                using (Font font7a = new Font(gothicFont, 11.5F * mag, FontStyle.Bold)) {

                    g.DrawString("様", font7a, backGroundStringPen,
                            left + (int)(5100 * yoko),
                            top + (int)(2300 * tate));

                    //商品名 本数 単価 お買上額   
                    using (Font font4 = new Font(gothicFont, 10.0F * mag, FontStyle.Bold)) {
                        g.DrawString("TEL:", font4, backGroundStringPen, left + (int)(1400 * yoko), top + (int)(2750 * tate));

                        g.DrawString("区分", font4, backGroundStringPen,
                            left + (int)(1400 * yoko),
                            top + (int)(3100 * tate));

                        using (Font font5 = new Font(gothicFont, 9.0F * mag, FontStyle.Bold)) {

                            // These three labels stand at x 3800, just right of the 1400–3800
                            // table, at y 5650, 6500 and 7280.
                            g.DrawString("前回残高", font5, backGroundStringPen,
                                left + (int)(3800 * yoko),
                                top + (int)(5650 * tate));

                            g.DrawString("お買上額", font5, backGroundStringPen,
                                left + (int)(3800 * yoko),
                                top + (int)(6500 * tate));

                            g.DrawString("消費税額", font5, backGroundStringPen,
                                left + (int)(3800 * yoko),
                                top + (int)(7280 * tate));



                            // Same unit fallback as the bill outline, giving the count heading
                            // over the table's first column.
                            string unitDefault = db.Unit.GetDefault();      //もし、単位が書かれていなかったら、本という文字を印刷するように
                            if (unitDefault.Length == 0) {
                                unitDefault = "本";
                            }
                            g.DrawString(unitDefault + "数", font5, backGroundStringPen,
                                left + (int)(1500 * yoko),
                                top + (int)(5650 * tate));

                            g.DrawString("金\u3000額", font5, backGroundStringPen,
                                left + (int)(2550 * yoko),
                                top + (int)(5650 * tate));

                            //QDeli4の時は、ここで消費税率が印刷されている。

                            g.DrawString("備考：", font5, backGroundStringPen,
                                left + (int)(1400 * yoko),
                                top + (int)(9000 * tate));
                        }

                        using (Font font6 = new Font(gothicFont, 8.0F * mag, FontStyle.Bold)) {

                            // "請求額￥" sits at y 8680, just above the 9000 rule.
                            g.DrawString("請求額￥", font6, backGroundStringPen,
                                left + (int)(1400 * yoko),
                                top + (int)(8680 * tate));
                        }
                    }
                }
            }
        }
    }
}

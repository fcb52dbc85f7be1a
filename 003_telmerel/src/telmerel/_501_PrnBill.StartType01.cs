/*
 * Batches billing records and prints them several to a sheet through the print document pd.
 * prnBillinitialize_Sub picks the layout constants for a format number. prnBill then copies each
 * record into buf and prints a sheet once formatMaxLine records are waiting, and prnBillFree
 * prints whatever is left. prnBillStart chooses the printer and A4 paper, attaches the page
 * handler for formatType, reloads margins, pens and fonts from the settings under pReg, prints,
 * and detaches the handler again. prnPageType01 draws each buffered record as one horizontal band
 * holding a payment slip, a receipt and a bill, scaling fixed layout units to page units, while
 * the outline and data helpers draw frames, captions and shop-name template text fitted into
 * boxes.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace telmerel
{
    public partial class _501_PrnBill
    {
        /// <summary>
        /// Sets the layout fields from format number f. formatType selects the page handler in
        /// prnBillStart; formatMaxLine is both the number of records per sheet and the threshold at
        /// which prnBill prints; TATE and YOKO are the height of one band and the width of the
        /// sheet in layout units. Cases 3 and 4 share one setting, as do 7 and 8. Any unlisted
        /// value, 1 included, takes the default, which matches case 2. This must run before records
        /// are queued, because prnBill reads formatMaxLine.
        /// </summary>
        public void prnBillinitialize_Sub(int f)
        {
            //  横を増やしたら、以下を変更

            switch (f)
            {
                case 2:
                    formatType = 1;
                    formatMaxLine = 2;
                    TATE = 10500;
                    YOKO = 29700;
                    maxLine = 5;
                    break;

                case 3:
                    formatType = 2;
                    formatMaxLine = 3;
                    TATE = 9900;
                    YOKO = 21000;
                    maxLine = 5;
                    break;

                case 4:
                    formatType = 2;
                    formatMaxLine = 3;
                    TATE = 9900;
                    YOKO = 21000;
                    maxLine = 5;
                    break;

                case 5:
                    // The option changes only maxLine here: 5 when enabled, 6 when not. formatType
                    // is 5 either way, and prnBillStart checks the same option again to choose
                    // between prnPageType08 and prnPageType05.
                    if (md.branezaoptEnabled())
                    {
                        formatType = 5;
                        formatMaxLine = 2;
                        TATE = 10500;
                        YOKO = 29700;
                        maxLine = 5;
                    }
                    else
                    {
                        formatType = 5;
                        formatMaxLine = 2;
                        TATE = 10500;
                        YOKO = 29700;
                        maxLine = 6;
                    }
                    break;

                case 6:
                    formatType = 5;
                    formatMaxLine = 2;
                    TATE = 10500;
                    YOKO = 29700;
                    maxLine = 6;
                    break;

                case 7:
                    formatType = 7;
                    formatMaxLine = 3;
                    TATE = 9900;
                    YOKO = 21000;
                    maxLine = 5;
                    break;

                case 8:
                    formatType = 7;
                    formatMaxLine = 3;
                    TATE = 9900;
                    YOKO = 21000;
                    maxLine = 5;
                    break;

                default:
                    formatType = 1;
                    formatMaxLine = 2;
                    TATE = 10500;
                    YOKO = 29700;
                    maxLine = 5;
                    break;

            }
        }

        /// <summary>
        /// Number of records now waiting in buf. It returns to 0 after each printed sheet.
        /// </summary>
        public int BufPageSize => bufSize;

        /// <summary>
        /// Adds one record to the current sheet and prints the sheet when it is full. With
        /// formatMaxLine 3, the first two calls only fill buf[0] and buf[1], and the third fills
        /// buf[2], prints three bands and resets the count. Only the flags passed on the call that
        /// triggers printing take effect; flags passed on the earlier calls are ignored.
        /// </summary>
        public void prnBill(_008_Calc.K_SEIKYUDATATYPE sd, bool outlinePrint, bool dataPrint)
        {
            // The record goes into the slot at index bufSize, so slots fill in order from 0.
            calc.seikyuData_Copy(sd, ref buf[bufSize]);
            bufSize++;

            if (bufSize >= formatMaxLine)
            {
                // Flags are stored in fields because the PrintPage handler reads _dataPrint and
                // _outlinePrint rather than taking parameters.
                _dataPrint = dataPrint;
                _outlinePrint = outlinePrint;
                prnBillStart();
                // This reset is reached only if prnBillStart returns normally. If pd.Print throws,
                // the exception passes through its finally block, bufSize keeps its value and the
                // queued records stay in buf.
                bufSize = 0;
            }
        }

        /// <summary>
        /// Prints a partly filled sheet; call it after the last prnBill. With formatMaxLine 2 and
        /// five records, prnBill prints two full sheets and this call prints the fifth record
        /// alone. When nothing is waiting, it does nothing.
        /// </summary>
        public void prnBillFree(bool outlinePrint, bool dataPrint)
        {
            if (bufSize > 0)
            {
                _dataPrint = dataPrint;
                _outlinePrint = outlinePrint;
                prnBillStart();
                bufSize = 0;
            }
        }

        /// <summary>
        /// Exposes the same field that prnBill and prnBillFree overwrite just before printing, so a
        /// value set here is replaced by the argument of whichever call triggers the sheet.
        /// </summary>
        public bool DataPrint
        {
            get
            {
                return _dataPrint;
            }

            set
            {
                _dataPrint = value;
            }
        }

        /// <summary>
        /// When true, the page handler draws the fixed frames and captions; when false, only data
        /// is drawn.
        /// </summary>
        public bool OutLinePrint
        {
            get
            {
                return _outlinePrint;
            }

            set
            {
                _outlinePrint = value;
            }
        }

        /// <summary>
        /// Prints the records in buf[0..bufSize-1] as one sheet. Printer, paper, page handler,
        /// margins, pens and fonts are all set up again on every call, so settings changed between
        /// sheets apply to the next one.
        /// </summary>
        private void prnBillStart()
        {
            // The printer name read from the PRINTER setting is passed through
            // pb.prnGetEnabledPrinter before it is used.
            pd.PrinterSettings.PrinterName = pb.prnGetEnabledPrinter(v6._getini(pReg, "PRINTER"));
            // The loop does not stop at the first match, so the last A4 size the printer lists is
            // the one kept. If the printer lists no A4 size, the paper size is left as it was.
            foreach (PaperSize paperSize in pd.PrinterSettings.PaperSizes)
            {
                if (paperSize.Kind == PaperKind.A4)
                {
                    pd.DefaultPageSettings.PaperSize = paperSize;
                }
            }

            // A handler is added on every call, and the switch in the finally block must remove it
            // again. formatType 1 and any other unlisted value print landscape through
            // prnPageType01.
            switch (formatType)
            {
                case 2:
                    pd.DefaultPageSettings.Landscape = false;
                    pd.PrintPage += prnPageType02;
                    break;

                case 5:
                    if (md.branezaoptEnabled())
                    {
                        pd.DefaultPageSettings.Landscape = true;
                        pd.PrintPage += prnPageType08;
                    }
                    else
                    {
                        pd.DefaultPageSettings.Landscape = true;
                        pd.PrintPage += prnPageType05;
                    }
                    break;

                case 7:
                    pd.DefaultPageSettings.Landscape = false;
                    pd.PrintPage += prnPageType07;
                    break;

                default:
                    pd.DefaultPageSettings.Landscape = true;
                    pd.PrintPage += prnPageType01;
                    break;
            }
            //**設計（ここから）***************************************************************
            //  縦長用紙については印刷不可領域を作っていないので(なんの設定もしていないので)、
            //  デフォルトで左0、上0で印刷を開始する。
            //  本来ならば横用紙と同一処理にし、左0.5センチ、上0.5センチで処理を開始するべき
            //********************************************************************************

            topMargin = v6.intValue(v6._getini(pReg, "TOPMARGIN"));
            // Both margins are whole numbers read from the TOPMARGIN and LEFTMARGIN settings. The
            // page handler multiplies them by 100 to convert them into layout units.
            leftMargin = v6.intValue(v6._getini(pReg, "LEFTMARGIN"));

            // The document margins are zero because each handler positions its drawing from the
            // page bounds, the printable area and the margin settings itself.
            pd.DefaultPageSettings.Margins.Top = 0;
            pd.DefaultPageSettings.Margins.Left = 0;
            pd.PrinterSettings.Copies = 1;
            // Pens and fonts are rebuilt for every sheet from the COLOR, COLORCODE, GOTHIC and
            // MINCYO settings.
            prnBillinitialize_pens();
            prnBillinitialize_fonts();

            // The page handler loops while i < pd.PrnMax, so only the slots filled for this sheet
            // are drawn. Entries left in buf from an earlier, fuller sheet are ignored.
            pd.PrnMax = bufSize;
            pd.PrnKensu = bufSize;
            pd.PB1 = null;
            pd.BUTTON1 = null;
            pd.TOTALPAGELABEL = null;

            try
            {
                // Print raises PrintPage; prnPageType01 sets HasMorePages to false, so with that
                // handler each call prints one page.
                pd.Print();
            }
            finally
            {
                // Each handler is removed again so that handlers do not pile up across sheets.
                // branezaoptEnabled must give the same answer here as when the handler was added.
                // Otherwise the added handler stays attached and runs again on the next sheet.
                switch (formatType)
                {
                    case 2:
                        pd.DefaultPageSettings.Landscape = false;
                        pd.PrintPage -= prnPageType02;
                        break;

                    case 5:
                        pd.DefaultPageSettings.Landscape = true;
                        pd.PrintPage -= prnPageType06;
                        if (md.branezaoptEnabled())
                        {
                            pd.DefaultPageSettings.Landscape = true;
                            pd.PrintPage -= prnPageType08;
                        }
                        else
                        {
                            pd.DefaultPageSettings.Landscape = true;
                            pd.PrintPage -= prnPageType05;
                        }
                        break;

                    case 7:
                        pd.DefaultPageSettings.Landscape = false;
                        pd.PrintPage -= prnPageType07;
                        break;

                    default:
                        pd.DefaultPageSettings.Landscape = true;
                        pd.PrintPage -= prnPageType01;
                        break;
                }
            }
        }

        //***********************************************************
        //  ペン初期化
        //***********************************************************
        public void prnBillinitialize_pens()
        {
            // Reads the colour mode and colour code from the settings and passes them to the
            // worker below.
            prnBillinitialize_pens_Sub(v6.intValue(v6._getini(pReg, "COLOR")), v6.intValue(v6._getini(pReg, "COLORCODE")));
        }

        /// <summary>
        /// Builds the pens and brushes used for all frames and captions. The default is black lines
        /// and text on a Gainsboro fill. Only colorMode 1 with colorCode 2, 3, 4 or 5 switches to a
        /// colour scheme; any other mode or code keeps the black default. The old pens are disposed
        /// first so each call releases the previous ones; the null-conditional handles the first
        /// call, when no pens exist yet.
        /// </summary>
        public void prnBillinitialize_pens_Sub(int colorMode, int colorCode)
        {
            backGroundLinePen?.Dispose();
            backGroundLinePenBold?.Dispose();
            backGroundLinePen = new Pen(Color.Black, 0.3f);

            backGroundLinePenBold = new Pen(Color.Black, 1.5f);

            // These are the framework's shared static brushes, so they are assigned directly and
            // are never disposed here.
            backGroundStringPen = Brushes.Black;
            backGroundBrush = Brushes.Gainsboro;

            if (colorMode == 1)
            {
                switch (colorCode)
                {
                    case 2:      //  水色
                        // The black pens created just above are released before the coloured ones
                        // replace them.
                        backGroundLinePen.Dispose();
                        backGroundLinePenBold.Dispose();
                        backGroundLinePen = new Pen(Color.DodgerBlue, 0.3f);
                        backGroundLinePenBold = new Pen(Color.DodgerBlue, 1.5f);
                        backGroundStringPen = Brushes.DodgerBlue;
                        backGroundBrush = Brushes.LightCyan;
                        break;

                    case 3:      //  緑
                        backGroundLinePen.Dispose();
                        backGroundLinePenBold.Dispose();
                        backGroundLinePen = new Pen(Color.Green, 0.3f);
                        backGroundLinePenBold = new Pen(Color.Green, 1.5f);
                        backGroundStringPen = Brushes.Green;
                        backGroundBrush = Brushes.PaleGreen;
                        break;

                    case 4:      //  黄土色
                        backGroundLinePen.Dispose();
                        backGroundLinePenBold.Dispose();
                        backGroundLinePen = new Pen(Color.DarkGoldenrod, 0.3f);
                        backGroundLinePenBold = new Pen(Color.DarkGoldenrod, 1.5f);
                        backGroundStringPen = Brushes.DarkGoldenrod;
                        backGroundBrush = Brushes.Moccasin;
                        break;

                    case 5:      //  ピンク
                        backGroundLinePen.Dispose();
                        backGroundLinePenBold.Dispose();
                        backGroundLinePen = new Pen(Color.MediumVioletRed, 0.3f);
                        backGroundLinePenBold = new Pen(Color.MediumVioletRed, 1.5f);
                        backGroundStringPen = Brushes.MediumVioletRed;
                        backGroundBrush = Brushes.LavenderBlush;
                        break;
                }
            }
        }

        //***********************************************************
        //  フォント初期化
        //***********************************************************
        public void prnBillinitialize_fonts()
        {
            // Passes the GOTHIC and MINCYO font-name settings to the worker below.
            prnBillinitialize_fonts_Sub(v6._getini(pReg, "GOTHIC"), v6._getini(pReg, "MINCYO"));
        }

        /// <summary>
        /// Only an empty name falls back to the default font from _500_Prn. The arguments must not
        /// be null, because Length is read directly.
        /// </summary>
        public void prnBillinitialize_fonts_Sub(string gothic, string mincyo)
        {
            gothicFont = gothic;
            if (gothicFont.Length == 0)
            {
                gothicFont = _500PRNMODULES._500_Prn.fontGothic;
            }
            mincyoFont = mincyo;
            if (mincyoFont.Length == 0)
            {
                mincyoFont = _500PRNMODULES._500_Prn.fontMincyo;
            }
        }

        /// <summary>
        /// Draws one sheet with up to formatMaxLine bands stacked vertically. Each band holds a
        /// payment slip on the left, a receipt next to it and a bill on the right. Positions are
        /// written in layout units and converted to page units with wx and wy.
        /// </summary>
        private void prnPageType01(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;

            //  拡大縮小に用いる単位を決める
            //  OriginalがMicroSoftの単位
            //  DisplayがQDELIで使用する１/1000インチ
            //  MillimeterがQDELIで便宜的に使用している単位
            g.PageUnit = GraphicsUnit.Display;

            // PageBounds covers the whole sheet, while VisibleClipBounds below is only the
            // printable area, so the difference between them is the unprintable border.
            int paperWidth = e.PageBounds.Width;
            int paperHeight = e.PageBounds.Height;

            //**設計（ここから）***************************************************
            //  Graphicsのサイズは塗り絵の様に色を塗る限界のサイズだから
            //  ガーターですでに小さくなっている。
            //  だからガーターに収まるようなサイズを取らなければ、汚い。
            //  続く計算はGraphicsのサイズを取っていいる。
            //  だから一端もとのサイズを取って計算しなおしている。
            //
            //  正確にはガーターに収まるサイズを取っているのではない。
            //  印刷不可の領域は中央から左右上下 d1 pxだけ離れた場所にあるので、
            //  中央から左右上下 d1 pxの領域を取っている
            //
            //  この領域を取るためには左上の座標 c,d 縦横のピクセル数 g.VisibleClipBounds.Width  g.VisibleClipBounds.Height が必要
            //**設計（ここまで）***************************************************
            int c = (int)((paperWidth - g.VisibleClipBounds.Width) / 2);
            // c and d are half the unprintable width and height, on the assumption that the border
            // is the same on both sides. For example, a page 1169 wide with a printable width of
            // 1129 gives c = 20. Drawing at x = 0 - c then lands on the physical left edge of the
            // sheet.
            int d = (int)((paperHeight - g.VisibleClipBounds.Height) / 2);

            // 詳細印刷時の支払・領収票箇所の縦横比
            double wx = ((double)paperWidth) / YOKO;
            // wx converts horizontal layout units to page units across the whole sheet width YOKO.
            // wy does the same for height, where the sheet is formatMaxLine bands of TATE units
            // each. For example, with width 1169 and YOKO 29700, wx is about 0.0394; with height
            // 827, TATE 10500 and formatMaxLine 2, wy is about 0.0394.
            double wy = ((double)paperHeight) / (TATE * formatMaxLine);

            // Margins are converted from settings units to layout units (×100) and then to page
            // units. A larger margin makes c smaller and so moves the drawing right. For example,
            // leftMargin 5 gives 500 units × 0.0394 ≈ 19, so c goes from 20 to 1. c and d can
            // become negative.
            c -= (int)((leftMargin * 100) * wx);
            d -= (int)((topMargin * 100) * wy);

            // Everything for the sheet is drawn in this one call, so no further page is requested.
            e.HasMorePages = false;

            SHOPNAMETMPLATETYPE[] shopnameTmplate = new SHOPNAMETMPLATETYPE[DATAMAX];
            int shopnameTmplateSize = 0;
            // The shop-name template is read from BILLPREFERENCE.TXT in the data path once per
            // sheet and is shared by every band. shopnameTmplateSize receives the number of
            // entries loaded into the array.
            preference_read(db.datapath() + "\\BILLPREFERENCE.TXT", ref shopnameTmplate, ref shopnameTmplateSize);

            // Point conditions are read once per sheet and passed to the data drawers of the
            // payment slip and the bill.
            _012_Point.POINTCONDITIONS pointConditions = db.Point.getConditions();

            //  文字修飾
            int strMag = 100;

            // Each i draws band i from buf[i]. Band tops are one sheet-height divided by
            // formatMaxLine apart.
            for (int i = 0; i < pd.PrnMax; i++)
            {
                //  2枚目3枚目は上のガーター(c)を守る為に d を足している
                int ptop = (int)((paperHeight / formatMaxLine) * i - d);
                // The band top is shifted up by d, and pheight equals wy × TATE, which is the
                // sheet height divided by formatMaxLine. For example, with height 827 and
                // formatMaxLine 2, band 1 starts near 413 - d and each band is about 413 high.
                int pheight = (int)(wy * TATE);
                bool prnF = true;

                // When data is being printed, a record marked whitePaper is skipped entirely and
                // its band stays blank. Without data printing, the mark is ignored.
                if (_dataPrint && buf[i].whitePaper)
                {
                    prnF = false;
                }

                if (prnF)
                {
                    //**設計（ここから）***************************************************
                    //  中央から左右上下 d1 px除いた位置にレイアウトをするので、
                    //  レイアウトの左上position = ガーター除いた左上position - ガーター値
                    //  縦横の幅はレイアウトを印刷するので、自分で決めた幅
                    //  これらを計算したのが paymentPageOutLine_type01の -c ガーター値は
                    //**設計（ここまで）***************************************************
                    if (_outlinePrint)
                    {
                        // The payment slip starts at the left edge of the band and is PAYMENT_YOKO
                        // layout units wide.
                        paymentPageOutLine_type01(0 - c, ptop, (int)(wx * PAYMENT_YOKO), pheight, g, strMag, buf[i]);
                    }
                    if (_dataPrint)
                    {
                        paymentPageTitles_type01(0 - c, ptop, (int)(wx * PAYMENT_YOKO), pheight, g, strMag, buf[i], pointConditions);
                    }

                    // With data printing, the previous-balance mode comes from the customer record
                    // for buf[i].tksCode. Without it, the mode comes from the ZENKAIZANDAKA system
                    // value: anything outside 1..2 is treated as 1, 1 turns the mode on and 2
                    // turns it off.
                    bool tmpZenkaiZandakaMode = false;
                    if (_dataPrint)
                    {
                        tmpZenkaiZandakaMode = db.Tks.GetZandakaPrn(buf[i].tksCode);
                    }
                    else
                    {
                        int f = v6.intValue(db.Sys.GetValue("SOFTWARE\\MITEBEX\\QDELI5\\COMMON", "ZENKAIZANDAKA"));
                        if (f < 1 || 2 < f)
                        {
                            f = 1;
                        }
                        if (f != 1)
                        {
                            tmpZenkaiZandakaMode = false;
                        }
                        else
                        {
                            tmpZenkaiZandakaMode = true;
                        }
                    }

                    if (_outlinePrint)
                    {
                        // The receipt starts where the payment slip ends, PAYMENT_YOKO units from
                        // the left, and is RECEIPT_YOKO units wide. The RECEIPT setting and the
                        // RECEIPTSTRING text control its closing statement.
                        receiptPageOutLine_type01((int)(wx * PAYMENT_YOKO) - c, ptop, (int)(wx * RECEIPT_YOKO), pheight, g, strMag, tmpZenkaiZandakaMode, v6.intValue(v6._getini(pReg, "RECEIPT")), v6._getini(pReg, "RECEIPTSTRING"), buf[i]);
                    }

                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2)   //  個配の場合は不要なので、自社にする
                    {
                        // Template text is drawn whether or not outline or data printing is on. It
                        // is drawn without editing frames (tmplateMode false, zero drag offsets).
                        receiptPageOutLine_data((int)(wx * PAYMENT_YOKO) - c, ptop, (int)(wx * RECEIPT_YOKO), pheight, g, strMag, shopnameTmplate, shopnameTmplateSize, false, 0, 0, 0);
                    }

                    if (_dataPrint)
                    {
                        receiptPageTitles_type01((int)(wx * PAYMENT_YOKO) - c, ptop, (int)(wx * RECEIPT_YOKO), pheight, g, strMag, buf[i]);
                    }

                    //    ''**設計（ここから）***************************************************
                    //    ''  上の領収票に対し、初めて匡線の座標（縦横39500*21000）を決める
                    //    ''**設計（ここまで）***************************************************
                    if (_outlinePrint)
                    {
                        // The bill sits at a fixed 11300 units from the left and is 18400 units
                        // wide. These add up to 29700, the YOKO of the formats that use this
                        // handler, so the bill reaches the right edge of the sheet. The HONSUPRN
                        // and TANKAPRN system values are passed through to the bill outline.
                        billPageOutLine_type01((int)(wx * 11300) - c, ptop, (int)(wx * 18400), pheight, g, strMag, v6.intValue(db.Sys.GetValue(pReg, "HONSUPRN")), v6.intValue(db.Sys.GetValue(pReg, "TANKAPRN")), buf[i]);
                    }

                    if (v6.intValue(db.Sys.GetValue(pReg, "SHOPNAME")) != 2)   //  個配の場合は不要なので、自社にする
                    {
                        billPageOutLine_data((int)(wx * 11300) - c, ptop, (int)(wx * 18400), pheight, g, strMag, shopnameTmplate, shopnameTmplateSize, false, 0, 0, 0);
                    }

                    if (_dataPrint)
                    {
                        // The bill's title, total and line data all use the same rectangle as its
                        // outline, so their internal positions line up with the frame.
                        billPageTitles_type01((int)(wx * 11300) - c, ptop, (int)(wx * 18400), pheight, g, strMag, buf[i], v6.intValue(v6._getini(pReg, "COLOR")));
                        billPageTotalKingaku_type01((int)(wx * 11300) - c, ptop, (int)(wx * 18400), pheight, g, strMag, buf[i]);
                        billPageLineData_type01((int)(wx * 11300) - c, ptop, (int)(wx * 18400), pheight, g, strMag, buf[i], v6.intValue(v6._getini(pReg, "COLOR")), pointConditions);
                    }
                }
            }
        }

        /// <summary>
        /// Draws the fixed frame and captions of the payment slip. It uses its own scale, width /
        /// PAYMENT_YOKO across and height / 10500 down, so every coordinate below is in slip layout
        /// units whatever the size of the sheet.
        /// </summary>
        public void paymentPageOutLine_type01(int left, int top, int width, int height, Graphics g, int strMag, _008_Calc.K_SEIKYUDATATYPE s)
        {
            double wx = (double)width / PAYMENT_YOKO;
            double wy = (double)height / 10500;

            //  枠線
            g.DrawRectangle(backGroundLinePen, left + (int)(1400 * wx), top + (int)(1000 * wy), (int)(4300 * wx), (int)(840 * wy));

            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(1420 * wy)), (int)(left + (int)(5700 * wx)), (int)(top + (int)(1420 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(2700 * wy)), (int)(left + (int)(5700 * wx)), (int)(top + (int)(2700 * wy)));

            // The two shaded bars lie between the horizontal lines at 3500 and 5600 and mark the
            // rows of that block.
            g.FillRectangle(backGroundBrush, (int)(left + (int)(1400 * wx)), (int)(top + (int)(3920 * wy)), (int)(4300 * wx), (int)(420 * wy));
            g.FillRectangle(backGroundBrush, (int)(left + (int)(1400 * wx)), (int)(top + (int)(4760 * wy)), (int)(4300 * wx), (int)(420 * wy));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(3500 * wy)), (int)(left + (int)(5700 * wx)), (int)(top + (int)(3500 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(5600 * wy)), (int)(left + (int)(5700 * wx)), (int)(top + (int)(5600 * wy)));

            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(3500 * wy)), (int)(left + (int)(1400 * wx)), (int)(top + (int)(5600 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(5700 * wx)), (int)(top + (int)(3500 * wy)), (int)(left + (int)(5700 * wx)), (int)(top + (int)(5600 * wy)));

            g.FillRectangle(backGroundBrush, (int)(left + (int)(1400 * wx)), (int)(top + (int)(6440 * wy)), (int)(2400 * wx), (int)(420 * wy));
            g.FillRectangle(backGroundBrush, (int)(left + (int)(1400 * wx)), (int)(top + (int)(7260 * wy)), (int)(2400 * wx), (int)(420 * wy));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(6020 * wy)), (int)(left + (int)(3800 * wx)), (int)(top + (int)(6020 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(8080 * wy)), (int)(left + (int)(3800 * wx)), (int)(top + (int)(8080 * wy)));

            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(5600 * wy)), (int)(left + (int)(1400 * wx)), (int)(top + (int)(8080 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(3800 * wx)), (int)(top + (int)(5600 * wy)), (int)(left + (int)(3800 * wx)), (int)(top + (int)(8080 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(2400 * wx)), (int)(top + (int)(5600 * wy)), (int)(left + (int)(2400 * wx)), (int)(top + (int)(8080 * wy)));

            g.DrawLine(backGroundLinePen, (int)(left + (int)(1400 * wx)), (int)(top + (int)(9000 * wy)), (int)(left + (int)(5800 * wx)), (int)(top + (int)(9000 * wy)));

            // strMag is a percentage applied to every font size; 100 gives the sizes as written.
            float f = strMag / 100.0f;
            // The fonts are nested using blocks so that each one is disposed once the captions
            // that need it are drawn.
            using (Font f20 = new Font(gothicFont, 17 * f, FontStyle.Bold))
            {
                g.DrawString("入 金 票", f20, backGroundStringPen, left + (int)(2200 * wx), top + (int)(400 * wy));

                using (Font f8 = new Font(gothicFont, 11.5f * f, FontStyle.Bold))
                {
                    g.DrawString("様", f8, backGroundStringPen, left + (int)(5200 * wx), top + (int)(2300 * wy));

                    using (Font f10 = new Font(gothicFont, 10 * f, FontStyle.Bold))
                    {
                        g.DrawString("TEL:", f10, backGroundStringPen, left + (int)(1400 * wx), top + (int)(2750 * wy));
                        g.DrawString("区分", f10, backGroundStringPen, left + (int)(1400 * wx), top + (int)(3100 * wy));
                        // The year and month captions appear only when both ChkWeekly and
                        // ChkDouble are true for this record.
                        if (ChkWeekly(s) && ChkDouble(s))
                        {
                            g.DrawString("年", f10, backGroundStringPen, left + (int)(4000 * wx), top + (int)(3100 * wy));
                            g.DrawString("月分", f10, backGroundStringPen, left + (int)(4900 * wx), top + (int)(3100 * wy));
                        }

                        using (Font f9 = new Font(gothicFont, 9 * f, FontStyle.Bold))
                        {
                            g.DrawString("前回残高", f9, backGroundStringPen, left + (int)(3800 * wx), top + (int)(5650 * wy));
                            g.DrawString("お買上額", f9, backGroundStringPen, left + (int)(3800 * wx), top + (int)(6500 * wy));
                            g.DrawString("消費税額", f9, backGroundStringPen, left + (int)(3800 * wx), top + (int)(7280 * wy));

                            // The default unit name, or 本 when there is none, is joined with 数 to
                            // form the heading of the count column.
                            string tx = db.Unit.GetDefault();
                            if (tx.Length == 0)
                            {
                                tx = "本";
                            }

                            g.DrawString(tx + "数", f9, backGroundStringPen, left + (int)(1500 * wx), top + (int)(5650 * wy));
                            g.DrawString("金　額", f9, backGroundStringPen, left + (int)(2550 * wx), top + (int)(5650 * wy));

                            g.DrawString("備考：", f9, backGroundStringPen, left + (int)(1400 * wx), top + (int)(9000 * wy));
                        }

                        g.DrawString("請求額￥", f10, backGroundStringPen, left + (int)(1400 * wx), top + (int)(8640 * wy));
                    }
                }
            }
        }

        /// <summary>
        /// Draws the shop-name template entries that belong to one edit screen into the given
        /// rectangle. wx and wy are the layout extents of that screen, not scale factors, so wwx
        /// and wwy are the page units per layout unit. An entry is drawn only if its generated text
        /// is not empty and a font size fits its box.
        /// </summary>
        private void pageOutLine_data_Sub(int left, int top, int width, int height, Graphics g, int strMag, SHOPNAMETMPLATETYPE[] d, int dSize, double wx, double wy, int editScreen, bool tmplateMode, int mMode, int mmx, int mmy)
        {

            double wwx = (double)width / wx;
            double wwy = (double)height / wy;

            for (int i = 0; i < dSize; i++)
            {

                // Entries for another screen, and entries whose del is nonzero, are skipped.
                if (d[i].editScreen != editScreen || d[i].del != 0)
                    continue;

                double x1 = d[i].x1;
                double x2 = d[i].x2;
                double y1 = d[i].y1;
                double y2 = d[i].y2;
                // The size of the entry's box in page units; the font search below must fit inside
                // it.
                int wWidth = (int)((x2 - x1) * wwx);
                int wHeight = (int)((y2 - y1) * wwy);

                string wFontName = d[i].fontname;
                // preference_String builds the text from the entry's kind k and str1. When the
                // text is empty, nothing is drawn, not even the editing frame.
                string prnStr = preference_String(d[i].k, d[i].str1);
                if (prnStr.Length > 0)
                {
                    // In template mode the entry's page rectangle is written back into
                    // d[i].tx1..ty2, and editing frames are drawn around it.
                    if (tmplateMode)
                    {
                        //  テンプレート位置取得
                        int tx1 = left + (int)(x1 * wwx);
                        int tx2 = left + (int)(x2 * wwx);
                        int ty1 = top + (int)(y1 * wwy);
                        int ty2 = top + (int)(y2 * wwy);

                        // These four pens are created for each entry and disposed after its frames
                        // are drawn.
                        var tp = new Pen(Color.Blue);
                        tp.Width = 1;
                        tp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                        var wp = new Pen(Color.Red);
                        wp.Width = 2;
                        wp.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;

                        var w2p = new Pen(Color.Red);
                        w2p.Width = 2;
                        w2p.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                        var rp = new Pen(Color.Red);
                        rp.Width = 1;
                        rp.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

                        d[i].tx1 = tx1;
                        d[i].tx2 = tx2;
                        d[i].ty1 = ty1;
                        d[i].ty2 = ty2;

                        if (d[i].sel == 0)
                        {
                            g.DrawRectangle(tp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                        }
                        else
                        {
                            // For a selected entry, a red frame marks the current box, and a
                            // dashed red frame shows the box as it would be after a drag of mmx,
                            // mmy. mMode 0 draws only the solid frame. Mode 1 shifts the whole
                            // box. Modes 2 to 5 move one corner: top-left, bottom-left, top-right,
                            // bottom-right. Modes 6 to 9 move one edge: left, right, top, bottom.
                            // Any other mode draws nothing for the selected entry.
                            switch (mMode)
                            {
                                case 0:
                                    //  弾性枠：サイズ変更
                                    g.DrawRectangle(wp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    break;
                                case 1:
                                    //  弾性枠：移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1 + mmx, ty1 + mmy, tx2 - tx1, ty2 - ty1);
                                    break;
                                case 2:
                                    //  弾性枠：左右移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1 + mmx, ty1 + mmy, tx2 - tx1 - mmx, ty2 - ty1 - mmy);
                                    break;
                                case 3:
                                    //  弾性枠：左右移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1 + mmx, ty1, tx2 - tx1 - mmx, ty2 - ty1 + mmy);
                                    break;
                                case 4:
                                    //  弾性枠：左右移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1, ty1 + mmy, tx2 - tx1 + mmx, ty2 - ty1 - mmy);
                                    break;
                                case 5:
                                    //  弾性枠：左右移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1, ty1, tx2 - tx1 + mmx, ty2 - ty1 + mmy);
                                    break;
                                case 6:
                                    //  弾性枠：左変移動
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1 + mmx, ty1, tx2 - tx1 - mmx, ty2 - ty1);
                                    break;
                                case 7:
                                    //  弾性枠：左拡張
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1, ty1, tx2 - tx1 + mmx, ty2 - ty1);
                                    break;
                                case 8:
                                    //  弾性枠：上拡張
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1, ty1 + mmy, tx2 - tx1, ty2 - ty1 - mmy);
                                    break;
                                case 9:
                                    //  弾性枠：下拡張
                                    g.DrawRectangle(rp, tx1, ty1, tx2 - tx1, ty2 - ty1);
                                    g.DrawRectangle(w2p, tx1, ty1, tx2 - tx1, ty2 - ty1 + mmy);
                                    break;
                            }
                        }
                        tp.Dispose();
                        wp.Dispose();
                        w2p.Dispose();
                        rp.Dispose();
                    }
                    // The string passed through vbStrWide is the one that is measured and drawn
                    // below.
                    prnStr = vbStrWide(prnStr);

                    //  出力文字列長を取得
                    int prnStrLength = StringGetLength(prnStr);

                    //  フォント最大サイズ
                    float fontSize = 128.0f;
                    // The font size falls from 128 in steps of 1 until the box holds one line of
                    // the text. Its height is that of the glyph あ, and its width is that glyph's
                    // width × character count × 0.8. The smallest size tried is 4; if no size
                    // fits, fontFound stays false and the entry is skipped. For example, a box 200
                    // wide holding 10 characters needs a glyph no wider than 25.
                    bool fontFound = false;

                    while (fontSize > 3)
                    {
                        using (Font wFont = new Font(wFontName, fontSize))
                        {
                            using (StringFormat sf = new StringFormat())
                            {
                                //*.8は微調整
                                SizeF strSize = g.MeasureString("あ", wFont, DATAMAX, sf);
                                int strHeight = (int)(strSize.Height);
                                int strWidth = (int)(strSize.Width * prnStrLength * 0.8f);

                                //  フォント内に収まれば印字する
                                if (strHeight <= wHeight && strWidth <= wWidth)
                                {
                                    fontFound = true;
                                    break;
                                }
                            }
                        }
                        fontSize -= 1;
                    }

                    //  フォントサイズを収めるべく修正
                    if (fontFound)
                    {
                        // Characters are drawn one at a time at a fixed step of 0.8 × the measured
                        // glyph width, the same factor the fit test used. For example, a glyph 20
                        // wide gives a step of 16. x is truncated to an integer at each step.
                        using (Font wFont = new Font(wFontName, fontSize))
                        {
                            using (StringFormat sf = new StringFormat())
                            {
                                int x = left + (int)(x1 * wwx);
                                int y = top + (int)(y1 * wwy);

                                SizeF strSize = g.MeasureString("あ", wFont, DATAMAX, sf);

                                for (int j = 0; j < prnStr.Length; j++)
                                {
                                    string ss = prnStr.Substring(j, 1);
                                    g.DrawString(ss, wFont, backGroundStringPen, x, y);
                                    //  *.8は微調整
                                    x = (int)(x + strSize.Width * .8f);

                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws the fixed frame and captions of the receipt, scaled width / RECEIPT_YOKO across
        /// and height / 10500 down. The whole area is first filled with the background brush, and
        /// white rectangles are then filled in to leave blank fields.
        /// </summary>
        public void receiptPageOutLine_type01(int left, int top, int width, int height, Graphics g, int strMag, bool zenkai, int receiptStrMode, string receiptString, _008_Calc.K_SEIKYUDATATYPE s)
        {
            double wx = ((double)width) / RECEIPT_YOKO;
            double wy = ((double)height) / 10500;


            //  背景
            g.FillRectangle(backGroundBrush, (int)(left), (int)(top), (int)(width), (int)(height));

            //  枠線

            g.FillRectangle(Brushes.White, (int)(left + (int)(210 * wx)), (int)(top + (int)(1000 * wy)), (int)(4900 * wx), (int)(840 * wy));
            // The border is drawn after the white fill so that the fill does not cover it.
            g.DrawRectangle(backGroundLinePen, (int)(left + (int)(210 * wx)), (int)(top + (int)(1000 * wy)), (int)(4900 * wx), (int)(840 * wy));

            g.DrawLine(backGroundLinePen, (int)(left + (int)(210 * wx)), (int)(top + (int)(1420 * wy)), (int)(left + (int)(5100 * wx)), (int)(top + (int)(1420 * wy)));
            g.DrawLine(backGroundLinePen, (int)(left + (int)(210 * wx)), (int)(top + (int)(2700 * wy)), (int)(left + (int)(5110 * wx)), (int)(top + (int)(2700 * wy)));

            g.FillRectangle(Brushes.White, (int)(left + (int)(210 * wx)), (int)(top + (int)(4000 * wy)), (int)(1900 * wx), (int)(800 * wy));
            g.DrawRectangle(backGroundLinePenBold, (int)(left + (int)(210 * wx)), (int)(top + (int)(4000 * wy)), (int)(1900 * wx), (int)(800 * wy));

            g.FillRectangle(Brushes.White, (int)(left + (int)(210 * wx)), (int)(top + (int)(5000 * wy)), (int)(4800 * wx), (int)(1150 * wy));
            g.DrawRectangle(backGroundLinePenBold, (int)(left + (int)(210 * wx)), (int)(top + (int)(5000 * wy)), (int)(4800 * wx), (int)(1150 * wy));
            //  左端の濃い線
            g.FillRectangle(backGroundStringPen, (int)(left + (int)(200 * wx)), (int)(top + (int)(5000 * wy)), (int)(1100 * wx), (int)(1150 * wy));

            float f = strMag / 100.0f;
            //  文言
            using (Font f20 = new Font(gothicFont, 17 * f, FontStyle.Bold))
            {
                g.DrawString("領 収 証", f20, backGroundStringPen, left + (int)(1300 * wx), top + (int)(400 * wy));

                using (Font f14 = new Font(gothicFont, 14 * f, FontStyle.Bold))
                {
                    // These captions are drawn in white on the dark strip filled just above them
                    // with the text brush.
                    g.DrawString("領収", f14, Brushes.White, left + (int)(150 * wx), top + (int)(5070 * wy));
                    g.DrawString("金額", f14, Brushes.White, left + (int)(150 * wx), top + (int)(5570 * wy));

                    g.DrawString("\\", f20, backGroundStringPen, left + (int)(1200 * wx), top + (int)(5300 * wy));

                    using (Font f8 = new Font(gothicFont, 11.5f * f, FontStyle.Bold))
                    {
                        g.DrawString("様", f8, backGroundStringPen, left + (int)(4600 * wx), top + (int)(2300 * wy));

                        using (Font f10 = new Font(gothicFont, 10 * f, FontStyle.Bold))
                        {
                            g.DrawString("区分", f10, backGroundStringPen, left + (int)(150 * wx), top + (int)(3100 * wy));

                            using (Font f9 = new Font(gothicFont, 9 * f, FontStyle.Bold))
                            {
                                if (ChkWeekly(s) && ChkDouble(s))
                                {
                                    g.DrawString("月分", f9, backGroundStringPen, left + (int)(1300 * wx), top + (int)(4250 * wy));
                                }

                                using (Font f8_2 = new Font(gothicFont, 8 * f, FontStyle.Bold))
                                {
                                    // The previous-balance caption appears only when the caller's
                                    // previous-balance mode is on.
                                    if (zenkai)
                                    {
                                        g.DrawString("前回残高", f8_2, backGroundStringPen, left + (int)(2100 * wx), top + (int)(3600 * wy));
                                    }
                                    g.DrawString("お買上額", f8_2, backGroundStringPen, left + (int)(2100 * wx), top + (int)(4050 * wy));
                                    g.DrawString("消費税額", f8_2, backGroundStringPen, left + (int)(2100 * wx), top + (int)(4500 * wy));
                                }

                                // Mode 2 leaves out the date line and the receipt statement.
                                // Returning here still disposes every font opened by the using
                                // blocks.
                                if (receiptStrMode == 2)
                                    return;

                                // An empty setting falls back to the default statement.
                                if (receiptString.Length == 0)
                                {
                                    receiptString = "上記金額、正に領収いたしました。";
                                }

                                using (Font f8_5 = new Font(mincyoFont, 8.5f * f, FontStyle.Bold))
                                {
                                    g.DrawString("年　　月　　日", f8_5, backGroundStringPen, left + (int)(2600 * wx), top + (int)(6300 * wy));
                                    g.DrawString(v6.prnRightStr(receiptString, 32), f8_5, backGroundStringPen, left + (int)(50 * wx), top + (int)(6720 * wy));
                                }
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Draws the shop-name template entries for edit screen 1 inside the receipt rectangle. It
        /// passes the receipt extents, RECEIPT_YOKO across and 10500 down, so template coordinates
        /// are taken in receipt layout units.
        /// </summary>
        public void receiptPageOutLine_data(int left, int top, int width, int height, Graphics g, int strMag, SHOPNAMETMPLATETYPE[] d, int dSize, bool tmplateMode, int mMode, int mmx, int mmy)
        {
            double wx = RECEIPT_YOKO;
            double wy = 10500;

            pageOutLine_data_Sub(left, top, width, height, g, strMag, d, dSize, wx, wy, 1, tmplateMode, mMode, mmx, mmy);
        }

        /// <summary>
        /// Forwards to the overload that takes one more bool, passing true for it.
        /// </summary>
        public void billPageOutLine_type01(int left, int top, int width, int height, Graphics g, int strMag, int honsuPrn, int tankaPrn, _008_Calc.K_SEIKYUDATATYPE s)
        {
            billPageOutLine_type01(left, top, width, height, g, strMag, honsuPrn, tankaPrn, true, s);
        }

    }
}

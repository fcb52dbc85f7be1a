/*
 * Builds the print data for one customer's wholesale bill and passes it to the wholesale-bill
 * print module. PrintSKS copies header, customer and total fields from the billing record into an
 * ND structure and loads printer settings picked by the customer's bill print code. It then stages
 * contract deliveries, sales slips and payments as SKSNDLINE rows in the shared tmpnd array,
 * either merged per item or kept per delivery depending on the loaded bill type. PrintSKSSort
 * orders tmpnd by sortIndex, and the rows are then copied into p.d with spacer lines between
 * groups and trailing tax, purchase-total and point lines.
 */
using System;

namespace telmerel
{
    /// <summary>
    /// Holds one lazily created print module and reuses it across calls to PrintSKS; tmpnd is
    /// rebuilt on every call.
    /// </summary>
    public class _018_PrintSKS
    {
        public _020_db db;
        /// <summary>
        /// Taken from the database object in the constructor, so both share the same helper
        /// instance.
        /// </summary>
        public _900VB6LIKEMODULES._900_VB6Modules v6;

        /// <summary>
        /// Created on the first PrintSKS call and kept afterwards, so the invoice-mode flag passed
        /// to its constructor is the one in force at that first call.
        /// </summary>
        _500PRNMODULES._504_PrnWholeSaleBill pwb;

        /// <summary>
        /// Only stores references; nothing is printed or loaded until PrintSKS runs.
        /// </summary>
        public _018_PrintSKS(_020_db _db)
        {
            this.db = _db;
            this.v6 = _db.v6;
        }

        //--------------------------------------------------
        public void PrintSKS(_008_Calc.K_SEIKYUDATATYPE prn, _010_Module md, MySql.Data.MySqlClient.MySqlConnection con)
        {
            // Lazy creation means later calls reuse the printer object and whatever settings the
            // previous call gave it, until settingSet below replaces them.
            if (this.pwb == null)
            {
                this.pwb = new _500PRNMODULES._504_PrnWholeSaleBill(this.v6, "2019/10/01", this.db.Tax.InvoiceMode());
            }
            //プリント用データを作る
            _500PRNMODULES._504_PrnWholeSaleBill.ND p = pwb.ndInit();
            p.type = _500PRNMODULES._504_PrnWholeSaleBill.NDTYPE.P1;
            p.y = prn.y;
            p.m = prn.m;
            p.tksCode = prn.tksCode;

            // Global wholesale preferences; the customer record below can override some of them
            // for this bill only.
            _011_Oroshi.PREFERENCEOROSHI prefO = this.db.Oroshi.PreferenceOroshi_get();
            _020_db_Tks.DATA tks = this.db.Tks.Get(p.tksCode);
            // With no customer record, the name and address fields stay as ndInit left them and
            // the global preferences are used unchanged.
            if (tks != null)
            {
                p.tksName1 = tks.Name;
                p.tksName2 = "";
                p.zipCode = tks.PostCode;
                p.addr1 = tks.Addr1;
                p.addr2 = tks.Addr2;
                p.tksKeisyo = tks.Keisyo;
                p.tel = tks.Tel;
                // A flag value of 1 swaps the normal customer name for the two wholesale print
                // names.
                if (this.v6.intValue(tks.OroshiPrnName) == 1)
                {
                    p.tksName1 = tks.OroshiName1;
                    p.tksName2 = tks.OroshiName2;
                }
                // prefO2 supplies the fallback for every customer value below that is out of range
                // or disabled.
                _011_Oroshi.PREFERENCEOROSHI prefO2 = prefO;
                // Valid values are 1 and 2; anything else, including a blank field, takes the
                // fallback.
                prefO.nouhinPrn = this.v6.intValue(tks.Oroshi_NouhinPrn);
                if (prefO.nouhinPrn < 1 || prefO.nouhinPrn > 2)
                {
                    prefO.nouhinPrn = prefO2.nouhinPrn;
                }
                prefO.nouhinPrnCode = tks.OroshiNHS;
                // Delivery-note print codes are accepted only in the range 1 to 8.
                if (this.v6.intValue(prefO.nouhinPrnCode) < 1 || this.v6.intValue(prefO.nouhinPrnCode) > 8)
                {
                    prefO.nouhinPrnCode = prefO2.nouhinPrnCode;
                }
                prefO.seikyuPrnCode = tks.OroshiSKS;
                // The bill print code in 1 to 8 picks the printer settings key and stamp image
                // below; outside that range the fallback code is used.
                if (this.v6.intValue(prefO.seikyuPrnCode) < 1 || this.v6.intValue(prefO.seikyuPrnCode) > 8)
                {
                    prefO.seikyuPrnCode = prefO2.seikyuPrnCode;
                }
                prefO.genkin = this.v6.intValue(tks.Oroshi_Genkin);
                if (prefO.genkin < 1 || prefO.genkin > 2)
                {
                    prefO.genkin = prefO2.genkin;
                }
                prefO.payment = this.v6.intValue(tks.Oroshi_Payment);
                if (prefO.payment < 1 || prefO.payment > 2)
                {
                    prefO.payment = prefO2.payment;
                }
                prefO.paymentClassCode = tks.Oroshi_PaymentClassCode;
                // A disabled payment class falls back to prefO2's code, and if that is disabled
                // too, to the default code from the payment-class table.
                if (!this.db.PaymentClass.EnabledCheck(prefO.paymentClassCode))
                {
                    prefO.paymentClassCode = prefO2.paymentClassCode;
                    if (!this.db.PaymentClass.EnabledCheck(prefO.paymentClassCode))
                    {
                        prefO.paymentClassCode = this.db.PaymentClass.GetDefaultCode();
                    }
                }
                prefO.senpoUriTanlkaValue = this.v6.intValue(tks.Oroshi_SenpoUriTanka);
                if (prefO.senpoUriTanlkaValue < 1 || prefO.senpoUriTanlkaValue > 2)
                {
                    prefO.senpoUriTanlkaValue = prefO2.senpoUriTanlkaValue;
                }
                // The boolean is true only for value 1; value 2 and any fallback other than 1
                // leave it false.
                prefO.senpoUriTanka = false;
                if (prefO.senpoUriTanlkaValue == 1)
                {
                    prefO.senpoUriTanka = true;
                }
            }
            // Must run before settingGet and before pwb.Setting.seikyuType is read further down,
            // because the bill type that chooses between merged and detailed lines comes from
            // these settings.
            md.prnSetting_invoice_nhs_sks_init("SKS", this.v6.intValue(prefO.seikyuPrnCode));
            // The settings key ends with the bill print code, so codes 1 to 8 can each carry their
            // own printer layout and stamp image.
            pwb.settingSet(pwb.settingGet("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\SKS" + prefO.seikyuPrnCode, db.dbSKSHankoImgPath(db.v6.intValue(prefO.seikyuPrnCode))));

            // Course, period, closing-day and summary amount fields are copied straight from the
            // billing record; s2, s3a, s3b, s4, s4a, s4b and s5 feed the total lines added at the
            // end.
            p.hCourseCode = prn.hCourseCode;
            p.hCourseName = prn.hCourseName;
            p.hCourseCount = prn.hCourseCount;
            p.sCourseCode = prn.sCourseCode;
            p.sCourseName = prn.sCourseName;
            p.sCourseCount = prn.sCourseCount;
            p.sDate = prn.sDate;
            p.date1 = prn.date1;
            p.date2 = prn.date2;
            p.days = prn.days;
            p.closeday = prn.closeday;
            p.paymentClassCode = prn.paymentClassCode;
            p.s0 = prn.s0;
            p.s1 = prn.s1;
            p.s2 = prn.s2;
            p.s3 = prn.s3;
            p.s3a = prn.s3a;
            p.s3b = prn.s3b;
            p.s4 = prn.s4;
            p.s4a = prn.s4a;
            p.s4b = prn.s4b;
            p.s5 = prn.s5;
            p.message1 = prn.message1;
            p.messageColor1 = prn.messageColor1;
            p.message2 = prn.message2;
            p.messageColor2 = prn.messageColor2;
            p.message3 = prn.message3;
            p.messageColor3 = prn.messageColor3;
            p.message4 = prn.message4;
            p.messageColor4 = prn.messageColor4;
            p.message5 = prn.message5;
            p.messageColor5 = prn.messageColor5;
            // The message font comes from the bill window settings; an empty value falls back to
            // the Mincho font constant of the print module.
            p.messageFont = this.v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\WNDBILL", "FONT");
            if (p.messageFont.Length == 0)
            {
                p.messageFont = _500PRNMODULES._500_Prn.fontMincyo;
            }
            p.p1 = prn.p1;
            p.p2 = prn.p2;
            p.p3 = prn.p3;
            p.p4 = prn.p4;
            p.point = prn.point;
            p.kaisyuBi = prn.kaisyuBi;
            // Placeholder only; p.d is reallocated further down once the final line count is
            // known.
            p.d = new _500PRNMODULES._504_PrnWholeSaleBill.NDLINE[0];
            p.dSize = 0;
            // Longest per-contract day count, so the day-major loops below visit every day of
            // every contract.
            int maxDays = 0;
            for (int i = 0; i < prn.mDataSize; i++)
            {
                if (prn.mData[i].dateCount > maxDays)
                {
                    maxDays = prn.mData[i].dateCount;
                }
            }
            // Staging buffer of 100000 rows shared with PrintSKSSort; lineCount is the number of
            // rows filled so far.
            tmpnd = new SKSNDLINE[100000];
            int lineCount = 0;
            // Total mode: contract deliveries and sales are merged into one line per item, tax
            // mode and unit price, and payments are listed one line each.
            if (pwb.Setting.seikyuType == _500PRNMODULES._504_PrnWholeSaleBill.BILLPRNTYPE.GOUKEI)
            {
                // Outer loop over days, inner loop over contracts, so contracts shorter than
                // maxDays are skipped once their days run out.
                for (int i = 0; i < maxDays; i++)
                {
                    for (int j = 0; j < prn.mDataSize; j++)
                    {
                        if (i >= prn.mData[j].dateCount)
                        {
                            continue;
                        }
                        // Extra-order (RINJI) contract rows are left out of the bill here.
                        if (prn.mData[j].mode == _008_Calc.KEIYAKUDATAMODE.RINJI)
                        {
                            continue;
                        }
                        decimal qty = v6.decimalValue(prn.mData[j].data[i]);
                        // Only days entered by hand or changed as deliveries count; other edit
                        // states are skipped.
                        if (prn.mData[j].edit[i] != _008_Calc.KEIYAKUDATATYPE.USER_INPUT && prn.mData[j].edit[i] != _008_Calc.KEIYAKUDATATYPE.DELIVERY_CHANGE)
                        {
                            continue;
                        }
                        if (qty == decimal.Zero)
                        {
                            continue;
                        }
                        int k = -1;
                        int taxMode = prn.mData[j].itemTaxMode;
                        // Dates before 2019/10/01 fold tax mode 2 into 1 and 4 into 3, so a
                        // delivery is merged with others under the mode valid on its date.
                        if (prn.date[i].CompareTo("2019/10/01") < 0)
                        {
                            //旧税率
                            if (taxMode == 2) { taxMode = 1; }
                            else if (taxMode == 4) { taxMode = 3; }
                        }
                        // Linear search for an existing item line; the match ignores the (※) mark
                        // so a line already marked still merges with unmarked input.
                        for (int j2 = 0; j2 < lineCount; j2++)
                        {
                            if (tmpnd[j2].type == _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD && tmpnd[j2].code.Equals(prn.mData[j].itemCode) && tmpnd[j2].name.Replace("(※)", "").Equals(prn.mData[j].itemName.Replace("(※)", "")) && tmpnd[j2].taxMode == taxMode && v6.decimalValue(tmpnd[j2].tanka) == prn.mData[j].tanka)
                            {
                                k = j2;
                                break;
                            }
                        }
                        // No match: a new item line starts at zero quantity and amount, and the
                        // accumulation after this block adds the first quantity.
                        if (k == -1)
                        {
                            tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD;
                            // The leading 0 sorts item lines ahead of payment lines, whose keys
                            // start with 2; lines with the same item code get equal keys and the
                            // sort leaves their order open.
                            tmpnd[lineCount].sortIndex = "0" + v6.prnRightStr(prn.mData[j].itemCode, 30);
                            tmpnd[lineCount].date = "";
                            tmpnd[lineCount].denCode = "";
                            tmpnd[lineCount].code = prn.mData[j].itemCode;
                            // Stored without the mark so the mark is added at most once, by the
                            // invoice check right after.
                            tmpnd[lineCount].name = prn.mData[j].itemName.Replace("(※)", "");
                            tmpnd[lineCount].tanka = prn.mData[j].tanka.ToString();
                            tmpnd[lineCount].taxMode = taxMode;
                            if (db.Tax.InvoiceMode() && prn.sDate.CompareTo("2019/10/01") >= 0)
                            {
                                // 軽減税率対象は (※) をつける
                                if (taxMode == 1 || taxMode == 3) { tmpnd[lineCount].name += "(※)"; }
                            }
                            // Unit is looked up from the item master by code.
                            tmpnd[lineCount].unit = this.db.Item.GetUnit(tmpnd[lineCount].code);
                            tmpnd[lineCount].c = "";
                            tmpnd[lineCount].i = "";
                            tmpnd[lineCount].suryo = "0";
                            tmpnd[lineCount].kingaku = "0";
                            tmpnd[lineCount].senpoItemCode = "";
                            tmpnd[lineCount].senpoSuryo = "";
                            tmpnd[lineCount].senpoUriTanka = "";
                            tmpnd[lineCount].senpoUriKingaku = "";
                            k = lineCount;
                            lineCount++;
                        }
                        tmpnd[k].c = "";
                        tmpnd[k].i = "";
                        // Quantity is kept as text and re-parsed on each add; the amount is
                        // recomputed from the total quantity, e.g. 3 then 2 at unit price 120 give
                        // suryo 5 and kingaku 600.
                        tmpnd[k].suryo = (this.v6.decimalValue(tmpnd[k].suryo) + qty).ToString();
                        tmpnd[k].kingaku = (this.v6.decimalValue(tmpnd[k].suryo) * this.v6.decimalValue(tmpnd[k].tanka)).ToString();
                    }
                }
                // Sales slips in the same customer and period are merged into the same lines as
                // contract deliveries when code, name, tax mode and unit price match.
                foreach (_020_db_Sale.DATASUB sale in db.Sale.ListSub(p.tksCode, p.date1, p.date2, con))
                {
                    string itemCode = sale.ItemCode;
                    string itemName = sale.ItemName.Replace("(※)", ""); //表示用商品名
                    int taxMode = v6.intValue(sale.TaxMode);
                    // The old-rate fold uses the slip's own date, not the contract day list.
                    if (sale.Date.CompareTo("2019/10/01") < 0)
                    {
                        //旧税率
                        if (taxMode == 2) { taxMode = 1; }
                        else if (taxMode == 4) { taxMode = 3; }
                    }
                    // The slip's amount is not used; like contract lines, the amount is quantity
                    // total times this unit price.
                    decimal tanka = this.v6.decimalValue(sale.Tanka);
                    int index = -1;
                    for (int m = 0; m < lineCount; m++)
                    {
                        if (tmpnd[m].type == _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD && tmpnd[m].code.Equals(itemCode) && tmpnd[m].name.Replace("(※)", "").Equals(itemName) && tmpnd[m].taxMode == taxMode && this.v6.decimalValue(tmpnd[m].tanka) == tanka)
                        {
                            index = m;
                            break;
                        }
                    }
                    // New item line for a slip with no matching line, built the same way as for
                    // contract deliveries.
                    if (index == -1)
                    {
                        tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD;
                        tmpnd[lineCount].sortIndex = "0" + v6.prnRightStr(itemCode, 30);
                        tmpnd[lineCount].date = "";
                        tmpnd[lineCount].denCode = "";
                        tmpnd[lineCount].code = itemCode;
                        tmpnd[lineCount].name = itemName;
                        tmpnd[lineCount].tanka = tanka.ToString();
                        tmpnd[lineCount].taxMode = taxMode;
                        if (db.Tax.InvoiceMode() && prn.sDate.CompareTo("2019/10/01") >= 0)
                        {
                            // 軽減税率対象は (※) をつける
                            if (taxMode == 1 || taxMode == 3) { tmpnd[lineCount].name += "(※)"; }
                        }
                        tmpnd[lineCount].unit = db.Item.GetUnit(tmpnd[lineCount].code);
                        tmpnd[lineCount].c = "";
                        tmpnd[lineCount].i = "";
                        tmpnd[lineCount].suryo = "0";
                        tmpnd[lineCount].kingaku = "0";
                        tmpnd[lineCount].senpoItemCode = "";
                        tmpnd[lineCount].senpoSuryo = "";
                        tmpnd[lineCount].senpoUriTanka = "";
                        tmpnd[lineCount].senpoUriKingaku = "";
                        index = lineCount;
                        lineCount++;
                    }
                    tmpnd[index].c = "";
                    tmpnd[index].i = "";
                    // Adds the slip quantity to the running total and recomputes the amount from
                    // it.
                    tmpnd[index].suryo = (this.v6.decimalValue(tmpnd[index].suryo) + this.v6.decimalValue(sale.Suryo)).ToString();
                    tmpnd[index].kingaku = (this.v6.decimalValue(tmpnd[index].suryo) * this.v6.decimalValue(tmpnd[index].tanka)).ToString();
                }
                // Payments are never merged; each becomes its own PAY line with its own amount.
                foreach (_020_db_Payment.DATASUB payment in this.db.Payment.ListSub(p.tksCode, p.date1, p.date2, con))
                {
                    int refid = payment.refid;
                    tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.PAY;
                    // Key is 2, the payment date, refid padded to v6.INDEXKETA digits, then
                    // lineCount, which keeps payments with the same date and refid in the order
                    // they were read.
                    tmpnd[lineCount].sortIndex = "2" + payment.Date + refid.ToString(this.v6.INDEXKETA()) + this.v6.prnRightStr(lineCount.ToString(), 8);
                    tmpnd[lineCount].date = payment.Date;
                    tmpnd[lineCount].denCode = payment.Code;
                    tmpnd[lineCount].code = payment.PaymentClassCode;
                    tmpnd[lineCount].name = this.db.PaymentClass.GetName(tmpnd[lineCount].code);
                    tmpnd[lineCount].tanka = "";
                    // Tax mode -1 marks a non-item line; only STD lines enter the taxable total
                    // anyway.
                    tmpnd[lineCount].taxMode = -1;
                    tmpnd[lineCount].unit = "";
                    tmpnd[lineCount].c = "";
                    tmpnd[lineCount].i = "";
                    tmpnd[lineCount].suryo = "";
                    tmpnd[lineCount].kingaku = payment.Kingaku;
                    tmpnd[lineCount].senpoItemCode = "";
                    tmpnd[lineCount].senpoSuryo = "";
                    tmpnd[lineCount].senpoUriTanka = "";
                    tmpnd[lineCount].senpoUriKingaku = "";
                    lineCount++;
                }
            }
            else
            {
                // Detail mode: every counted contract delivery and every sales slip becomes its
                // own line, ordered by date.
                for (int i = 0; i < maxDays; i++)
                {
                    for (int j = 0; j < prn.mDataSize; j++)
                    {
                        if (i >= prn.mData[j].dateCount)
                        {
                            continue;
                        }
                        if (prn.mData[j].mode == _008_Calc.KEIYAKUDATAMODE.RINJI)
                        {
                            continue;
                        }
                        // Quantity is read with v6.intValue here, where total mode uses
                        // v6.decimalValue.
                        int qty = v6.intValue(prn.mData[j].data[i]);
                        if (prn.mData[j].edit[i] != _008_Calc.KEIYAKUDATATYPE.USER_INPUT && prn.mData[j].edit[i] != _008_Calc.KEIYAKUDATATYPE.DELIVERY_CHANGE)
                        {
                            continue;
                        }
                        if (qty == 0)
                        {
                            continue;
                        }
                        tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD;
                        // Key is the date part from v6.dateSpan for this day, then 0, then the
                        // padded line number; sales keys use 1 in that position, so on a shared
                        // date prefix contract deliveries come before slips.
                        tmpnd[lineCount].sortIndex = v6.dateSpan(p.date1, i) + "0" + v6.prnRightStr(lineCount.ToString(), 8);
                        tmpnd[lineCount].date = prn.date[i];
                        tmpnd[lineCount].denCode = "";
                        tmpnd[lineCount].code = prn.mData[j].itemCode;
                        tmpnd[lineCount].name = prn.mData[j].itemName;
                        tmpnd[lineCount].tanka = prn.mData[j].tanka.ToString();
                        // The contract's tax mode is used as stored, without the old-rate fold
                        // applied in total mode.
                        tmpnd[lineCount].taxMode = prn.mData[j].itemTaxMode;
                        // After the reduced-rate check, days before 2019/10/01 also get the mark
                        // unless the tax mode is 5.
                        if (db.Tax.InvoiceMode() && prn.sDate.CompareTo("2019/10/01") >= 0)
                        {
                            // 軽減税率対象は (※) をつける
                            if (prn.mData[j].itemTaxMode == 1 || prn.mData[j].itemTaxMode == 3) { tmpnd[lineCount].name += "(※)"; }
                            // 2019/10/01以前は軽減税率対象外も (※) をつける
                            else if (prn.date[i].CompareTo("2019/10/01") < 0 && prn.mData[j].itemTaxMode != 5) { tmpnd[lineCount].name += "(※)"; }
                        }
                        tmpnd[lineCount].unit = this.db.Item.GetUnit(tmpnd[lineCount].code);
                        tmpnd[lineCount].c = "";
                        tmpnd[lineCount].i = "";
                        tmpnd[lineCount].suryo = qty.ToString();
                        // Amount for one day is quantity times the contract unit price, e.g. 4 at
                        // 150 gives 600.
                        tmpnd[lineCount].kingaku = ((decimal)qty * prn.mData[j].tanka).ToString();
                        tmpnd[lineCount].senpoItemCode = "";
                        tmpnd[lineCount].senpoSuryo = "";
                        tmpnd[lineCount].senpoUriTanka = "";
                        tmpnd[lineCount].senpoUriKingaku = "";
                        lineCount++;
                    }
                }
                // Each slip line keeps its own amount, unit, extra fields and the senpo fields
                // read from the slip.
                foreach (_020_db_Sale.DATASUB sale in db.Sale.ListSub(p.tksCode, p.date1, p.date2, con))
                {
                    int taxMode = v6.intValue(sale.TaxMode);
                    if (sale.Date.CompareTo("2019/10/01") < 0)
                    {
                        //旧税率
                        if (taxMode == 2) { taxMode = 1; }
                        else if (taxMode == 4) { taxMode = 3; }
                    }
                    int refid = sale.refid;
                    tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD;
                    // Key is the slip date, 1, refid padded to v6.INDEXKETA digits and the line
                    // number, so items of one slip stay together in read order.
                    tmpnd[lineCount].sortIndex = sale.Date + "1" + refid.ToString(this.v6.INDEXKETA()) + this.v6.prnRightStr(lineCount.ToString(), 8);
                    tmpnd[lineCount].date = sale.Date;
                    tmpnd[lineCount].denCode = sale.Code;
                    tmpnd[lineCount].code = sale.ItemCode;
                    tmpnd[lineCount].name = sale.ItemName;
                    tmpnd[lineCount].tanka = sale.Tanka;
                    tmpnd[lineCount].taxMode = taxMode;
                    if (db.Tax.InvoiceMode() && prn.sDate.CompareTo("2019/10/01") >= 0)
                    {
                        // 軽減税率対象は (※) をつける
                        if (taxMode == 1 || taxMode == 3) { tmpnd[lineCount].name += "(※)"; }
                        // 2019/10/01以前は軽減税率対象外も (※) をつける
                        else if (sale.Date.CompareTo("2019/10/01") < 0 && taxMode != 5) { tmpnd[lineCount].name += "(※)"; }
                    }
                    tmpnd[lineCount].unit = sale.Unit;
                    tmpnd[lineCount].c = sale.C;
                    tmpnd[lineCount].i = sale.I;
                    tmpnd[lineCount].suryo = sale.Suryo;
                    tmpnd[lineCount].kingaku = sale.Kingaku;
                    tmpnd[lineCount].senpoItemCode = sale.SenpoItemCode;
                    tmpnd[lineCount].senpoSuryo = sale.Suryo;
                    tmpnd[lineCount].senpoUriTanka = sale.SenpoUriTanka;
                    tmpnd[lineCount].senpoUriKingaku = sale.SenpoUriKingaku;
                    lineCount++;
                }
                // Payments are added the same way as in total mode.
                foreach (_020_db_Payment.DATASUB payment in db.Payment.ListSub(p.tksCode, p.date1, p.date2, con))
                {
                    int refid = payment.refid;
                    tmpnd[lineCount].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.PAY;
                    tmpnd[lineCount].sortIndex = "2" + payment.Date + refid.ToString(this.v6.INDEXKETA()) + this.v6.prnRightStr(lineCount.ToString(), 8);
                    tmpnd[lineCount].date = payment.Date;
                    tmpnd[lineCount].denCode = payment.Code;
                    tmpnd[lineCount].code = payment.PaymentClassCode;
                    tmpnd[lineCount].name = this.db.PaymentClass.GetName(tmpnd[lineCount].code);
                    tmpnd[lineCount].tanka = "";
                    tmpnd[lineCount].taxMode = -1;
                    tmpnd[lineCount].unit = "";
                    tmpnd[lineCount].c = "";
                    tmpnd[lineCount].i = "";
                    tmpnd[lineCount].suryo = "";
                    tmpnd[lineCount].kingaku = payment.Kingaku;
                    tmpnd[lineCount].senpoItemCode = "";
                    tmpnd[lineCount].senpoSuryo = "";
                    tmpnd[lineCount].senpoUriTanka = "";
                    tmpnd[lineCount].senpoUriKingaku = "";
                    lineCount++;
                }
            }
            // Sorting needs at least two rows; the range is inclusive of both ends.
            if (lineCount > 1)
            {
                this.PrintSKSSort(0, lineCount - 1);
            }
            // First pass only counts group changes so p.d can be sized; a group is type, date and
            // slip code, and in total mode all item lines share empty date and code and form one
            // group.
            string prevKey = "";
            int spaceCount = 0;
            for (int k = 0; k < lineCount; k++)
            {
                // Must build the same key as the copy loop below, or the spacer count would not
                // match the spacers inserted.
                string key = tmpnd[k].type.ToString() + tmpnd[k].date + this.v6.getINDEXKETA(tmpnd[k].denCode);
                if (prevKey.Length > 0 && !prevKey.Equals(key))
                {
                    spaceCount++;
                }
                prevKey = key;
            }
            int pointLines = 0;
            // Point lines appear when the customer uses points and the bill POINT setting is not
            // 2.
            if (this.db.Tks.GetPointMode(p.tksCode) && this.v6.intValue(this.v6._getini("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\BILL", "POINT")) != 2)
            {
                pointLines = 3;
            }
            // Exact bound: sorted lines, one spacer per group change, one trailing spacer, two or
            // five tax lines, at most one purchase-total line and three point lines; e.g. 10
            // lines, 2 changes, invoice mode and points give 10+2+4+3+3=22. In invoice mode with
            // sDate before 2019/10/01, three slots stay unfilled.
            p.d = new _500PRNMODULES._504_PrnWholeSaleBill.NDLINE[lineCount + spaceCount + 4 + (db.Tax.InvoiceMode() ? 3 : 0) + pointLines];
            p.dSize = 0;
            // Copies of the summary values used by the tax lines; taxableTotal is summed while
            // lines are copied.
            decimal s3a = p.s3a;
            decimal s3b = p.s3b;
            decimal taxableTotal = decimal.Zero;
            string s4 = p.s4;
            string s4a = p.s4a;
            string s4b = p.s4b;
            // Purchase total is s5 minus s2, e.g. 15000 and 5000 give 10000.
            decimal purchaseTotal = p.s5 - p.s2;
            prevKey = "";
            for (int l = 0; l < lineCount; l++)
            {
                SKSNDLINE line = tmpnd[l];
                string key = line.type.ToString() + line.date + this.v6.getINDEXKETA(line.denCode);
                // A spacer goes in whenever the group key changes, never before the first line.
                if (prevKey.Length > 0 && !prevKey.Equals(key))
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                    p.dSize++;
                }
                p.d[p.dSize].type = line.type;
                p.d[p.dSize].date = line.date;
                p.d[p.dSize].denCode = line.denCode;
                p.d[p.dSize].code = line.code;
                p.d[p.dSize].name = line.name;
                p.d[p.dSize].tanka = line.tanka;
                p.d[p.dSize].taxMode = line.taxMode;
                // Taxable total sums STD line amounts except tax mode 5; it is printed only when
                // the invoice layout is not used.
                if (line.taxMode != 5 && line.type == _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.STD)
                {
                    taxableTotal += v6.decimalValue(line.kingaku);
                }
                p.d[p.dSize].unit = line.unit;
                p.d[p.dSize].c = line.c;
                p.d[p.dSize].i = line.i;
                p.d[p.dSize].suryo = line.suryo;
                p.d[p.dSize].kingaku = line.kingaku;
                p.d[p.dSize].senpoItemCode = line.senpoItemCode;
                p.d[p.dSize].senpoSuryo = line.senpoSuryo;
                p.d[p.dSize].senpoUriTanka = line.senpoUriTanka;
                p.d[p.dSize].senpoUriKingaku = line.senpoUriKingaku;
                p.dSize++;
                prevKey = key;
            }
            // Spacer after the last line, counted by the 4 in the array size.
            p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
            p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
            p.dSize++;

            // Invoice layout: the mark note plus four rows, one each for the s3a base, s4a tax,
            // s3b base and s4b tax, each filled with a SPC placeholder when its value is zero or
            // empty, so exactly five lines are added.
            if (db.Tax.InvoiceMode() && prn.sDate.CompareTo("2019/10/01") >= 0)
            {
                // インボイス導入後
                p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                p.d[p.dSize].name = "* ※は軽減税率対象です。 ";
                p.d[p.dSize].kingaku = "";
                p.dSize++;

                // Base amount at the Tax1 rate, shown only when s3a is nonzero.
                if (s3a != decimal.Zero)
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                    p.d[p.dSize].name = "* " + this.db.Tax.Tax1("") + "%課税お買上額";
                    p.d[p.dSize].kingaku = v6.setNumStringTxt(s3a.ToString());
                    p.dSize++;
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }
                // Tax amount at the Tax1 rate; an amount beginning with ( is labelled as included
                // tax, otherwise as added tax, and a zero rate prints a blank row instead.
                if (s4a.Length > 0)
                {
                    decimal rate = this.db.Tax.Tax1("");
                    if (rate != decimal.Zero)
                    {
                        string taxKind = "外";
                        if (s4a.Length > 0 && s4a.Substring(0, 1).Equals("("))
                        {
                            taxKind = "内";
                        }
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                        p.d[p.dSize].name = "*消費税(" + taxKind + "税" + rate.ToString() + "%)";
                        p.d[p.dSize].kingaku = s4a;
                        p.dSize++;
                    }
                    else
                    {
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                        p.d[p.dSize].name = "";
                        p.d[p.dSize].kingaku = "";
                        p.dSize++;
                    }
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }

                // Same pair of rows for the Tax2 rate taken for 2019/10/01 and the s3b and s4b
                // values.
                if (s3b != decimal.Zero)
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                    p.d[p.dSize].name = "* " + this.db.Tax.Tax2("2019/10/01") + "%課税お買上額";
                    p.d[p.dSize].kingaku = v6.setNumStringTxt(s3b.ToString());
                    p.dSize++;
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }
                if (s4b.Length > 0)
                {
                    decimal rate = this.db.Tax.Tax2("2019/10/01");
                    if (rate != decimal.Zero)
                    {
                        string taxKind = "外";
                        if (s4b.Length > 0 && s4b.Substring(0, 1).Equals("("))
                        {
                            taxKind = "内";
                        }
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                        p.d[p.dSize].name = "*消費税(" + taxKind + "税" + rate.ToString() + "%)";
                        p.d[p.dSize].kingaku = s4b;
                        p.dSize++;
                    }
                    else
                    {
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                        p.d[p.dSize].name = "";
                        p.d[p.dSize].kingaku = "";
                        p.dSize++;
                    }
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }
                // インボイス導入後 ここまで
            }
            else
            {
                // Older layout: exactly two RIGHT lines, the taxable total and the tax, each left
                // blank when there is nothing to show.
                if (taxableTotal != decimal.Zero)
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                    p.d[p.dSize].name = "*課税お買上額";
                    p.d[p.dSize].kingaku = v6.setNumStringTxt(taxableTotal.ToString());
                    p.dSize++;
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }
                // rateText is set only when sDate is before 2019/10/01 and Tax1 is nonzero,
                // formatted with one decimal and a percent sign, e.g. 8 gives 8.0%.
                if (s4.Length > 0)
                {
                    string rateText = "";
                    if (prn.sDate.CompareTo("2019/10/01") < 0)
                    {
                        decimal rate = this.db.Tax.Tax1("");
                        if (rate != decimal.Zero)
                        {
                            rateText = rate.ToString("0.0") + "%";
                        }
                    }
                    // The tax line is added only when v6.decimalValue of rateText is nonzero;
                    // otherwise a blank RIGHT line keeps the line count.
                    if (v6.decimalValue(rateText) != decimal.Zero)
                    {
                        string taxKind = "外";
                        if (s4.Length > 0 && s4.Substring(0, 1).Equals("("))
                        {
                            taxKind = "内";
                        }
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                        p.d[p.dSize].name = "*消費税(" + taxKind + "税" + rateText + ")";
                        p.d[p.dSize].kingaku = s4;
                        p.dSize++;
                    }
                    else
                    {
                        p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                        p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                        p.d[p.dSize].name = "";
                        p.d[p.dSize].kingaku = "";
                        p.dSize++;
                    }
                }
                else
                {
                    p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                    p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                    p.d[p.dSize].name = "";
                    p.d[p.dSize].kingaku = "";
                    p.dSize++;
                }
            }
            // Optional line, counted in the array size as one of the 4 fixed slots.
            if (purchaseTotal != decimal.Zero)
            {
                p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                p.d[p.dSize].name = "*今回お買上額計";
                p.d[p.dSize].kingaku = v6.setNumStringTxt(purchaseTotal.ToString());
                p.dSize++;
            }

            // Three lines when points are on: a spacer, points earned this time as p3 minus p2
            // (e.g. 130 and 100 give 30), and the running total p4.
            if (pointLines > 0)
            {
                p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.SPC;
                p.dSize++;
                p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                p.d[p.dSize].name = "[今回P: " + (v6.intValue(prn.p3) - v6.intValue(prn.p2)).ToString() + " ]";
                p.d[p.dSize].kingaku = "";
                p.dSize++;
                p.d[p.dSize] = this.pwb.ndLineInit(p.d[p.dSize], 0);
                p.d[p.dSize].type = _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE.RIGHT;
                p.d[p.dSize].name = "[累計P: " + v6.intValue(prn.p4).ToString() + " ]";
                p.d[p.dSize].kingaku = "";
                p.dSize++;
            }

            // The zero-balance mode from the module object is set on the printer just before
            // printing, so it applies to this print.
            this.pwb.zandakaZeroMode_Set(md.zandakaZeroMode_for_pwb());
            // Prints using the settings loaded above and p.dSize lines from p.d.
            this.pwb.Print(p);
        }
        //----------------------------------------------
        public struct SKSNDLINE
        {
            /// <summary>
            /// STD, PAY or SPC; drives grouping, the taxable total and the printed line style.
            /// </summary>
            public _500PRNMODULES._504_PrnWholeSaleBill.NDLINETYPE type;
            /// <summary>
            /// Sort key only; it is not copied into the print lines.
            /// </summary>
            public string sortIndex;
            public string date;
            public string denCode;
            public string code;
            public string name;
            public string tanka;
            /// <summary>
            /// Tax mode after the old-rate fold where applied; -1 on payment lines, and mode 5 is
            /// left out of the taxable total.
            /// </summary>
            public int taxMode;
            public string unit;
            public string c;
            public string i;
            /// <summary>
            /// Quantity and amount are text, re-parsed with v6.decimalValue when summed.
            /// </summary>
            public string suryo;
            public string kingaku;
            public string senpoItemCode;
            public string senpoSuryo;
            public string senpoUriTanka;
            public string senpoUriKingaku;
        }
        //----------------------------------------------
        private _018_PrintSKS.SKSNDLINE[] tmpnd;
        /// <summary>
        /// Recursive quicksort of tmpnd[L..R], both ends inclusive, by sortIndex using
        /// string.CompareTo, which compares by the current culture. The middle element's key is the
        /// pivot; the scans stop on keys equal to the pivot, out-of-order pairs swap, and the two
        /// parts recurse. Equal keys may change order, and any exception in the partition or
        /// recursion is caught and ignored.
        /// </summary>
        private void PrintSKSSort(int L, int R)
        {
            try
            {
                int left = L;
                int right = R;
                // The pivot is a copy of the key string, so it stays fixed while rows are swapped
                // around it.
                string pivot = tmpnd[(L + R) / 2].sortIndex;
                try
                {
                    while (true)
                    {
                        while (tmpnd[left].sortIndex.CompareTo(pivot) < 0) left++;
                        while (tmpnd[right].sortIndex.CompareTo(pivot) > 0) right--;
                        // Partition ends once the scans meet or cross; left-1 and right+1 then
                        // bound the two parts.
                        if (left >= right) break;
                        _018_PrintSKS.SKSNDLINE temp = tmpnd[left];
                        tmpnd[left] = tmpnd[right];
                        tmpnd[right] = temp;
                        left++; right--;
                    }
                }
                catch (Exception e0)
                {
                }
                // Recurses only on parts holding at least two rows.
                if (L < (left - 1)) PrintSKSSort(L, left - 1);
                if (R > (right + 1)) PrintSKSSort(right + 1, R);
            }
            catch (Exception e0)
            {
            }
        }

    }
}

/*
 * Turns sale records into delivery-slip print data and hands each slip to one
 * _503_PrnWholeSaleInvoice printer object. The id overloads load sales through db.Sale.GetSub and
 * pass the non-null ones to the list overload. For each sale, that overload picks a print mode,
 * fills the slip header from the sale and its customer record, and merges the customer's wholesale
 * preferences. It then copies the detail lines while totalling amounts and tax, formats the tax
 * text, selects a printer setting and prints. The printer object pws is created on first use and
 * kept between calls; PrintFlush forwards to it and is also called internally before a setting
 * with a different format is applied.
 */
using System.Collections.Generic;

namespace telmerel
{
    public class _017_PrintNHS
    {
        public _020_db db;
        public _900VB6LIKEMODULES._900_VB6Modules v6;

        /// <summary>
        /// Created lazily by the list overload or by PrintFlush, then reused for every later slip,
        /// so the setting last applied with settingSet is what the next slip's format is compared
        /// against.
        /// </summary>
        _500PRNMODULES._503_PrnWholeSaleInvoice pws;
        
        /// <summary>
        /// Print mode per slip. Only JYURYOUARI and JYURYOUNASHI end in a Print call; NONE and
        /// NASHI leave the slip unprinted. AUTO matters as the caller's argument, where it lets
        /// sale and customer data decide.
        /// </summary>
        public enum NOUHINHAKKOMODE
        {
            NONE = 0, AUTO = 1, JYURYOUARI = 2, JYURYOUNASHI = 3, NASHI = 4
        }

        public _017_PrintNHS(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        /// <summary>
        /// Wraps the single id in a one-element array and passes a size of 1.
        /// </summary>
        public void PrintNHS(int id, NOUHINHAKKOMODE nmd, _010_Module md, MySql.Data.MySqlClient.MySqlConnection con)
        {
            PrintNHS(new[] { id }, 1, nmd, md, con);
        }

        /// <summary>
        /// Reads only the first idListSize entries, so idListSize must not exceed idList.Length.
        /// Ids whose GetSub result is null are dropped; if none remain, nothing is printed and pws
        /// is not created.
        /// </summary>
        public void PrintNHS(int[] idList, int idListSize, NOUHINHAKKOMODE nmdd, _010_Module md, MySql.Data.MySqlClient.MySqlConnection con)
        {
            List<_020_db_Sale.DATA> saledatalist = new List<_020_db_Sale.DATA>();
            for (int i = 0; i < idListSize; i++)
            {
                int id = idList[i];
                _020_db_Sale.DATA saledata = db.Sale.GetSub(id, con);
                if (saledata != null)
                {
                    saledatalist.Add(saledata);
                }
            }
            if (saledatalist.Count > 0)
            {
                PrintNHS(saledatalist, nmdd, md, con);
            }
        }

        /// <summary>
        /// Builds one ND slip per sale and prints it at most once; the mode decisions below run in
        /// order, and each can override the one before it.
        /// </summary>
        public void PrintNHS(List<_020_db_Sale.DATA> saledatalist, NOUHINHAKKOMODE nmdd, _010_Module md, MySql.Data.MySqlClient.MySqlConnection con)
        {
            foreach (var saledata in saledatalist)
            {
                // Default mode: a sale with a non-empty Code prints with the receipt section,
                // otherwise without. Any caller mode other than AUTO replaces this outright.
                NOUHINHAKKOMODE nm = saledata.Code.Length > 0 ? NOUHINHAKKOMODE.JYURYOUARI : NOUHINHAKKOMODE.JYURYOUNASHI;
                if (nmdd != NOUHINHAKKOMODE.AUTO)
                {
                    nm = nmdd;
                }
                if (pws == null)
                {
                    pws = new _500PRNMODULES._503_PrnWholeSaleInvoice(v6, "2019/10/01", db.Tax.InvoiceMode());
                }

                _500PRNMODULES._503_PrnWholeSaleInvoice.ND nd = pws.ndInit(_500PRNMODULES._503_PrnWholeSaleInvoice.NDTYPE.NOUHIN);
                nd.code = saledata.Code;
                nd.date = saledata.Date;
                nd.haccyuDate = saledata.HaccyuDate;
                nd.tks = saledata.TksCode;
                // base1_24/base2_24 sum amounts of tax modes 1 and 2, base3/base4 those of modes 3
                // and 4. tax1_10, tax2_10, base1_10 and base2_10 collect per-line results used
                // only when taxCalc is 1. tax1/tax2 and base3_24/base4_24 hold the final figures,
                // where base3_24/base4_24 end up as the tax contained in mode 3 and 4 amounts.
                decimal base1_24 = 0;
                decimal base2_24 = 0;
                decimal base3_24 = 0;
                decimal base4_24 = 0;
                decimal base3 = 0;
                decimal base4 = 0;
                decimal tax1 = 0;
                decimal tax2 = 0;
                decimal base1_10 = 0;
                decimal base2_10 = 0;
                decimal tax1_10 = 0;
                decimal tax2_10 = 0;
                // Calculation method and rounding rule both come from the customer. taxCalc 1
                // works per line, 2 and 3 per slip with identical code; any other value leaves
                // every tax figure at zero, so both tax texts stay empty.
                int taxCalc = db.Tks.GetTaxCalc(nd.tks);
                int taxHasu = db.Tks.GetTaxHasu(nd.tks);
                _011_Oroshi.PREFERENCEOROSHI poroshi = db.Oroshi.PreferenceOroshi_get();
                _020_db_Tks.DATA tksdata = db.Tks.Get(nd.tks);

                //納品得意先情報
                if (tksdata != null)
                {
                    nd.tksName = tksdata.Name;
                    nd.tksNameSub = "";
                    nd.tksZipCode = tksdata.PostCode;
                    nd.tksAddr1 = tksdata.Addr1;
                    nd.tksAddr2 = tksdata.Addr2;
                    nd.tksKeisyo = tksdata.Keisyo;
                    nd.tksTel = tksdata.Tel;
                    // When OroshiPrnName is 1 the wholesale names and codes replace the plain
                    // name; otherwise tksTksCode, tksSMCode, tksBunriCode and tksDenpyoClassCode
                    // keep whatever ndInit gave them.
                    if (v6.intValue(tksdata.OroshiPrnName) == 1)
                    {
                        nd.tksName = tksdata.OroshiName1;
                        nd.tksNameSub = tksdata.OroshiName2;
                        nd.tksTksCode = tksdata.OroshiTksCode;
                        nd.tksSMCode = tksdata.OroshiSMCode;
                        nd.tksBunriCode = tksdata.OroshiBunruiCode;
                        nd.tksDenpyoClassCode = tksdata.OroshiDenpyoClassCode;
                    }

                    {
                        // Each customer value below is kept only when it lies in its allowed
                        // range, 1 to 2, or 1 to 8 for the two printer codes; otherwise the field
                        // takes backOrishi's value instead.
                        _011_Oroshi.PREFERENCEOROSHI backOrishi = poroshi;
                        poroshi.nouhinPrn = v6.intValue(tksdata.Oroshi_NouhinPrn);
                        if (poroshi.nouhinPrn < 1 || poroshi.nouhinPrn > 2)
                        {
                            poroshi.nouhinPrn = backOrishi.nouhinPrn;
                        }

                        // nouhinPrnCode stays a trimmed string because it later builds the setting
                        // key and picks the stamp image. Example: "3" is kept, while "0" or "9"
                        // reverts.
                        poroshi.nouhinPrnCode = v6.srTrim(tksdata.OroshiNHS);
                        if (v6.intValue(poroshi.nouhinPrnCode) < 1 || v6.intValue(poroshi.nouhinPrnCode) > 8)
                        {
                            poroshi.nouhinPrnCode = backOrishi.nouhinPrnCode;
                        }
                        poroshi.seikyuPrnCode = v6.srTrim(tksdata.OroshiSKS);
                        if (v6.intValue(poroshi.seikyuPrnCode) < 1 || v6.intValue(poroshi.seikyuPrnCode) > 8)
                        {
                            poroshi.seikyuPrnCode = backOrishi.seikyuPrnCode;
                        }

                        poroshi.genkin = v6.intValue(v6.srTrim(tksdata.Oroshi_Genkin));
                        if (poroshi.genkin < 1 || poroshi.genkin > 2)
                        {
                            poroshi.genkin = backOrishi.genkin;
                        }
                        poroshi.payment = v6.intValue(tksdata.Oroshi_Payment);
                        if (poroshi.payment < 1 || poroshi.payment > 2)
                        {
                            poroshi.payment = backOrishi.payment;
                        }

                        poroshi.paymentClassCode = tksdata.Oroshi_PaymentClassCode;

                        // Payment class falls back twice: the customer's class, then backOrishi's,
                        // then GetDefaultCode(), which is used without being checked.
                        if (!db.PaymentClass.EnabledCheck(poroshi.paymentClassCode))
                        {
                            poroshi.paymentClassCode = backOrishi.paymentClassCode;
                            if (!db.PaymentClass.EnabledCheck(poroshi.paymentClassCode))
                            {
                                poroshi.paymentClassCode = db.PaymentClass.GetDefaultCode();
                            }
                        }

                        poroshi.senpoUriTanlkaValue = v6.intValue(tksdata.Oroshi_SenpoUriTanka);
                        if (poroshi.senpoUriTanlkaValue < 1 || poroshi.senpoUriTanlkaValue > 2)
                        {
                            poroshi.senpoUriTanlkaValue = backOrishi.senpoUriTanlkaValue;
                        }
                        // senpoUriTanka is true only when the resolved value is 1; it later makes
                        // each detail line show SenpoItemCode instead of ItemCode.
                        poroshi.senpoUriTanka = false;
                        if (poroshi.senpoUriTanlkaValue == 1)
                        {
                            poroshi.senpoUriTanka = true;
                        }
                    }

                    // With AUTO, a customer's stored mode of JYURYOUARI, JYURYOUNASHI or NASHI
                    // overrides the Code-based default; a stored NONE or AUTO is ignored.
                    if (nmdd == NOUHINHAKKOMODE.AUTO)
                    {
                        if (tksdata.nouhinhakkomode == NOUHINHAKKOMODE.JYURYOUARI ||
                        tksdata.nouhinhakkomode == NOUHINHAKKOMODE.JYURYOUNASHI ||
                        tksdata.nouhinhakkomode == NOUHINHAKKOMODE.NASHI)
                        {
                            nm = tksdata.nouhinhakkomode;
                        }
                    }
                }

                // Under AUTO, a sale whose PrintOut is not 1 is never printed, whatever the
                // customer mode says; an explicit caller mode skips this check.
                if (v6.intValue(saledata.PrintOut) != 1)
                {
                    if (nmdd == NOUHINHAKKOMODE.AUTO)
                    {
                        nm = NOUHINHAKKOMODE.NONE;
                    }
                }

                //納品明細
                nd.staff = saledata.StaffCode;
                nd.staffName = db.Staff.GetName(nd.staff);

                nd.uClass = saledata.SaleClassCode;
                nd.uClassName = db.SaleClass.GetName(nd.uClass);

                nd.genkin = v6.intValue(saledata.Genkin);

                nd.cyokuso = v6.srTrim(saledata.Delivery);
                nd.bikou = v6.srTrim(saledata.Memo2);

                // dSize restarts at zero and counts lines copied into nd.d; the three double sums
                // feed the printed totals.
                nd.dSize = 0;
                double sSuryo = 0;
                double sKingaku = 0;
                double sSenpoUriKingaku = 0;
                foreach (var saledatasub in saledata.sub)
                {
                    nd.d[nd.dSize].code = saledatasub.ItemCode;
                    if(poroshi.senpoUriTanka)
                    {
                        nd.d[nd.dSize].code = saledatasub.SenpoItemCode;
                    }
                    nd.d[nd.dSize].name = saledatasub.ItemName;
                    nd.d[nd.dSize].tanka = saledatasub.Tanka;
                    nd.d[nd.dSize].unit = saledatasub.Unit;
                    nd.d[nd.dSize].c = saledatasub.C;
                    nd.d[nd.dSize].i = saledatasub.I;

                    nd.d[nd.dSize].suryo = saledatasub.Suryo;
                    nd.d[nd.dSize].kingaku = saledatasub.Kingaku;

                    nd.d[nd.dSize].senpoItemCode = saledatasub.SenpoItemCode;
                    nd.d[nd.dSize].senpoSuryo = saledatasub.Suryo;
                    nd.d[nd.dSize].senpoUriTanka = saledatasub.SenpoUriTanka;
                    nd.d[nd.dSize].senpoUriKingaku = saledatasub.SenpoUriKingaku;

                    nd.d[nd.dSize].taxMode = v6.intValue(saledatasub.TaxMode);

                    //税集計を行う場合
                    switch (v6.intValue(saledatasub.TaxMode))
                    {
                        // Modes 1 and 2 are amounts before tax at the Tax1 and Tax2 rates; modes 3
                        // and 4 already include tax. A line with any other TaxMode adds to no tax
                        // bucket but still counts toward the totals.
                        case 1:
                            //8%対象額（明細毎に金額計算を行い集計）
                            base1_24 = base1_24 + v6.decimalValue(nd.d[nd.dSize].kingaku);
                            if (taxCalc == 1)
                            {        //明細毎
                                // Tax rates are in percent. Example:
                                // tanka 150 × suryo 3 × 8 / 100 = 36. The per-line tax uses
                                // tanka × suryo, not kingaku, so it can differ from tax on the
                                // stored amount.
                                decimal c = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) * db.Tax.Tax1(nd.date) / 100;
                                switch (taxHasu)
                                {        //２：切上　３：端数処理  ４　切捨て
                                    case 2: c = System.Math.Ceiling(c); break;
                                    case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                                    default: c = System.Math.Floor(c); break;
                                }
                                tax1_10 = tax1_10 + c;
                            }
                            break;
                        case 2:
                            //10%対象額（明細毎に金額計算を行い集計）
                            base2_24 = base2_24 + v6.decimalValue(nd.d[nd.dSize].kingaku);
                            if (taxCalc == 1)
                            {        //明細毎
                                decimal c = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) * db.Tax.Tax2(nd.date) / 100;
                                switch (taxHasu)
                                {        //２：切上　３：端数処理  ４　切捨て
                                    case 2: c = System.Math.Ceiling(c); break;
                                    case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                                    default: c = System.Math.Floor(c); break;
                                }
                                tax2_10 = tax2_10 + c;
                            }
                            break;
                        case 3:
                            //8%対象額（税込み）
                            base3 = base3 + v6.decimalValue(nd.d[nd.dSize].kingaku);
                            if (taxCalc == 1)
                            {        //明細毎
                                // Tax-included line: c is the net, gross divided by (1 +
                                // rate/100), and d is the tax inside. Rounding of c is reversed
                                // from the add-on case so that d rounds the way taxHasu names.
                                // Example at rate 10: 105 × 1 gives 95.45..., so the default
                                // ceiling makes c 96 and d 9, while taxHasu 2 floors c to 95 and
                                // makes d 10.
                                decimal c = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) / ((100M + db.Tax.Tax1(nd.date)) / 100);
                                switch (taxHasu)
                                {        //２：切上　３：端数処理  ４　切捨て
                                    case 2: c = System.Math.Floor(c); break;
                                    case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                                    default: c = System.Math.Ceiling(c); break;
                                }
                                decimal d = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) - c;
                                base1_10 = base1_10 + d;
                            }
                            break;
                        case 4:
                            //10%対象額（税込み）
                            base4 = base4 + v6.decimalValue(nd.d[nd.dSize].kingaku);
                            if (taxCalc == 1)
                            {        //明細毎
                                // Same as mode 3 but at the Tax2 rate; the contained tax
                                // accumulates in base2_10.
                                decimal c = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) / ((100M + db.Tax.Tax2(nd.date)) / 100);
                                switch (taxHasu)
                                {        //２：切上　３：端数処理  ４　切捨て
                                    case 2: c = System.Math.Floor(c); break;
                                    case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                                    default: c = System.Math.Ceiling(c); break;
                                }
                                decimal d = v6.decimalValue(nd.d[nd.dSize].tanka) * v6.decimalValue(nd.d[nd.dSize].suryo) - c;
                                base2_10 = base2_10 + d;
                            }
                            break;
                    }

                    // Totals are kept as double through v6.doubleValue, apart from the decimal tax
                    // arithmetic.
                    sSuryo = sSuryo + v6.doubleValue(nd.d[nd.dSize].suryo);
                    sKingaku = sKingaku + v6.doubleValue(nd.d[nd.dSize].kingaku);
                    sSenpoUriKingaku = sSenpoUriKingaku + v6.doubleValue(nd.d[nd.dSize].senpoUriKingaku);

                    nd.dSize++;

                }

                // Per-line method: slip tax is the sum of already-rounded line taxes, and
                // base3_24/base4_24 take the summed tax contained in tax-included lines.
                if (taxCalc == 1)
                {        //明細毎
                    tax1 = tax1_10;
                    tax2 = tax2_10;
                    base3_24 = base1_10;
                    base4_24 = base2_10;
                }
                else if (taxCalc == 2)
                {     //伝票毎
                    // Per-slip method: tax is computed once on each summed base and rounded once.
                    // Example: base1_24 of 1005 at a rate of 8 gives 80.4, floored to 80 by
                    // default or raised to 81 with taxHasu 2.
                    tax1 = base1_24 * db.Tax.Tax1(nd.date) / 100;
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: tax1 = System.Math.Ceiling(tax1); break;
                        case 3: tax1 = System.Math.Round(tax1, 0, System.MidpointRounding.AwayFromZero); break;
                        default: tax1 = System.Math.Floor(tax1); break;
                    }

                    tax2 = base2_24 * db.Tax.Tax2(nd.date) / 100;
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: tax2 = System.Math.Ceiling(tax2); break;
                        case 3: tax2 = System.Math.Round(tax2, 0, System.MidpointRounding.AwayFromZero); break;
                        default: tax2 = System.Math.Floor(tax2); break;
                    }

                    // base3 and base4 are sums of tax-included amounts; as in the per-line case,
                    // the net is rounded against taxHasu and the difference is the contained tax.
                    decimal c = base3 / ((100M + db.Tax.Tax1(nd.date)) / 100);
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: c = System.Math.Floor(c); break;
                        case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                        default: c = System.Math.Ceiling(c); break;
                    }
                    base3_24 = base3 - c;

                    c = base4 / ((100M + db.Tax.Tax2(nd.date)) / 100);
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: c = System.Math.Floor(c); break;
                        case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                        default: c = System.Math.Ceiling(c); break;
                    }
                    base4_24 = base4 - c;
                }
                else if (taxCalc == 3)
                {
                    // Same computation as the taxCalc 2 branch.
                    tax1 = base1_24 * db.Tax.Tax1(nd.date) / 100;
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: tax1 = System.Math.Ceiling(tax1); break;
                        case 3: tax1 = System.Math.Round(tax1, 0, System.MidpointRounding.AwayFromZero); break;
                        default: tax1 = System.Math.Floor(tax1); break;
                    }

                    tax2 = base2_24 * db.Tax.Tax2(nd.date) / 100;
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: tax2 = System.Math.Ceiling(tax2); break;
                        case 3: tax2 = System.Math.Round(tax2, 0, System.MidpointRounding.AwayFromZero); break;
                        default: tax2 = System.Math.Floor(tax2); break;
                    }

                    decimal c = base3 / ((100M + db.Tax.Tax1(nd.date)) / 100);
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: c = System.Math.Floor(c); break;
                        case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                        default: c = System.Math.Ceiling(c); break;
                    }
                    base3_24 = base3 - c;

                    c = base4 / ((100M + db.Tax.Tax2(nd.date)) / 100);
                    switch (taxHasu)
                    {        //２：切上　３：端数処理  ４　切捨て
                        case 2: c = System.Math.Floor(c); break;
                        case 3: c = System.Math.Round(c, 0, System.MidpointRounding.AwayFromZero); break;
                        default: c = System.Math.Ceiling(c); break;
                    }
                    base4_24 = base4 - c;
                }

                // Written with the default double ToString; total repeats the amount total.
                nd.suryoTotal = sSuryo.ToString();
                nd.kingakuTotal = sKingaku.ToString();
                nd.uriKingakuTotal = sSenpoUriKingaku.ToString();
                nd.total = sKingaku.ToString();

                string tax1txt = "";
                // Tax1 text is empty when both the add-on tax and the contained tax are zero. A
                // nonzero add-on tax wins and is shown plain, with any minus sign put outside
                // setNumStringTxt. Only when it is zero is the contained tax shown in parentheses;
                // for example, base3_24 of -9 gives "(-" + formatted 9 + ")". The parentheses
                // later keep it out of uritotal.
                if (tax1 != 0 || base3_24 != 0)
                {
                    tax1txt = v6.setNumStringTxt(tax1.ToString());
                    if (tax1 == 0)
                    {
                        if (base3_24 < 0)
                        {
                            tax1txt = "(-" + v6.setNumStringTxt((-base3_24).ToString()) + ")";
                        }
                        else
                        {
                            tax1txt = "(" + v6.setNumStringTxt((base3_24).ToString()) + ")";
                        }
                    }
                    else if (tax1 < 0)
                    {
                        tax1txt = "-" + v6.setNumStringTxt((-tax1).ToString());
                    }
                }

                string tax2txt = "";
                // Same rules for the Tax2 rate, using tax2 and base4_24.
                if (tax2 != 0 || base4_24 != 0)
                {
                    tax2txt = v6.setNumStringTxt(tax2.ToString());
                    if (tax2 == 0)
                    {
                        if (base4_24 < 0)
                        {
                            tax2txt = "(-" + v6.setNumStringTxt((-base4_24).ToString()) + ")";
                        }
                        else
                        {
                            tax2txt = "(" + v6.setNumStringTxt((base4_24).ToString()) + ")";
                        }
                    }
                    else if (tax2 < 0)
                    {
                        tax2txt = "-" + v6.setNumStringTxt((-tax2).ToString());
                    }
                }

                // The setting is chosen by nouhinPrnCode, both in the key string and in the stamp
                // image path. When the format changes, pws is flushed while the old setting is
                // still applied, and only then is the new one set.
                _500PRNMODULES._503_PrnWholeSaleInvoice.SETTING setting = pws.settingGet("SOFTWARE\\MITEBEX\\QDELI5\\PRINTER\\NHS" + poroshi.nouhinPrnCode, db.dbNHSHankoImgPath(v6.intValue(poroshi.nouhinPrnCode)));
                if (pws.Setting.format != setting.format)
                {
                    PrintFlush();
                }
                md.prnSetting_invoice_nhs_sks_init("NHS", v6.intValue(poroshi.nouhinPrnCode));
                pws.settingSet(setting);

                nd.tax1 = tax1txt;
                nd.tax2 = tax2txt;
                nd.total_1 = v6.setNumStringTxt(base1_24.ToString());
                nd.total_2 = v6.setNumStringTxt(base2_24.ToString());

                // uritotal is set only for format 6 or taxCalc 1 or 2; otherwise it keeps its
                // ndInit value. It adds the add-on tax texts to the amount total but skips
                // parenthesised text, since contained tax is already inside the amounts.
                if (pws.Setting.format == 6 || taxCalc == 1 || taxCalc == 2)
                {
                    nd.uritotal = sKingaku.ToString();
                    if (!tax1txt.Contains("("))
                    {
                        nd.uritotal = (v6.decimalValue(nd.uritotal) + v6.decimalValue(tax1txt)).ToString();
                    }
                    if (!tax2txt.Contains("("))
                    {
                        nd.uritotal = (v6.decimalValue(nd.uritotal) + v6.decimalValue(tax2txt)).ToString();
                    }
                }

                {
                    //請求書（受領書付き）
                    if (pws.Setting.format != 1 && pws.Setting.format != 2 && nm == NOUHINHAKKOMODE.JYURYOUNASHI)
                    {
                        // This runs after every other mode decision. For any layout format other
                        // than 1 or 2, a slip that prints does so with the receipt section, even
                        // when the mode was JYURYOUNASHI.
                        nm = NOUHINHAKKOMODE.JYURYOUARI;
                    }
                }

                // Only these two modes print; NONE and NASHI fall through, so that sale produces
                // no output.
                if (nm == NOUHINHAKKOMODE.JYURYOUARI)
                {
                    nd.ndtype = _500PRNMODULES._503_PrnWholeSaleInvoice.NDTYPE.JYURYOARI;
                    pws.Print(nd);
                }
                if (nm == NOUHINHAKKOMODE.JYURYOUNASHI)
                {
                    nd.ndtype = _500PRNMODULES._503_PrnWholeSaleInvoice.NDTYPE.JYURYONASHI;
                    pws.Print(nd);
                }
            }
        }

        /// <summary>
        /// Forwards to pws.PrintFlush. If no slip has been printed yet, pws is first created with
        /// the same arguments the list overload uses, so this can be called before or after any
        /// PrintNHS call.
        /// </summary>
        public void PrintFlush()
        {
            if (pws == null)
            {
                pws = new _500PRNMODULES._503_PrnWholeSaleInvoice(v6, "2019/10/01", db.Tax.InvoiceMode());
            }
            pws.PrintFlush();
        }
    }
}

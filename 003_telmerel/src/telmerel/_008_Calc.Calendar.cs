// 配達カレンダー（契約から日毎の配達数を作る）
using System;
using System.Collections.Generic;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public partial class _008_Calc
    {
        /// <summary>
        /// One item line of a customer's calendar (takuhaiCalender, bills). Arrays are per day
        /// (dateCount entries); date[] holds the dates until makeData_convert_seikyu turns it into
        /// the printed text. taxRate[] = rate (%) of each day, taxHasu = the customer's rounding.
        /// </summary>
        public struct K_KEIYAKUSDATATYPE
        {
            public string IndexStr, itemCode, itemName;
            public KEIYAKUDATAMODE mode;
            public int itemTaxMode, dateCount, taxHasu;
            public decimal tanka, sTanka;
            public string[] date;
            public decimal[] data;
            public KEIYAKUDATATYPE[] edit;
            public decimal[] taxRate;

            /// <summary>delivered quantity (days off and stops are not counted)</summary>
            public decimal totalCount()
            {
                decimal t = 0;
                for (int j = 0; j < dateCount; j++) if (delivered(edit[j])) t += data[j];
                return t;
            }

            public decimal kingaku()
            {
                return totalCount() * tanka;
            }

            /// <summary>
            /// Tax of the line: item tax mode 1/2 = added on top ("80"), 3/4 = contained in the
            /// amount ("(80)", the form wndMonitorItemSaleListView and the bills read), other = "".
            /// </summary>
            public string tax()
            {
                if (itemTaxMode < 1 || itemTaxMode > 4) return "";
                decimal t = 0;
                for (int j = 0; j < dateCount; j++)
                {
                    decimal r = taxRate == null || j >= taxRate.Length ? 0 : taxRate[j];
                    if (delivered(edit[j])) t += data[j] * tanka * r / (itemTaxMode <= 2 ? 100m : 100m + r);
                }
                t = hasu(t, taxHasu);
                return itemTaxMode <= 2 ? t.ToString() : "(" + t.ToString() + ")";
            }
        }

        static bool delivered(KEIYAKUDATATYPE e)
        {
            return e != KEIYAKUDATATYPE.CANCEL && e != KEIYAKUDATATYPE.STOP && e != KEIYAKUDATATYPE.STOP_START;
        }

        /// <summary>rounding of a tax amount as _017_PrintNHS does it: 2 up, 3 half up, other down</summary>
        static decimal hasu(decimal v, int mode)
        {
            switch (mode)
            {
                case 2: return Math.Ceiling(v);
                case 3: return Math.Round(v, 0, MidpointRounding.AwayFromZero);
                default: return Math.Floor(v);
            }
        }

        static bool inRange(string d, string d1, string d2)
        {
            return (string.IsNullOrEmpty(d1) || string.CompareOrdinal(d, d1) >= 0) && (string.IsNullOrEmpty(d2) || string.CompareOrdinal(d, d2) <= 0);
        }

        // Closings and vacations, read once per connection (a report computes every customer on one).
        object closeCon;
        List<_020_db_TempClose.DATA> closeList;
        List<_020_db_LongVacation.DATA> vacationList;

        /// <summary>
        /// Customer switch 1 = as the system setting (1 on, 2 off), 2 = on, 3 = off (the codes
        /// _010_Module shows for SystemHoliday / SystemAutoKansan).
        /// </summary>
        bool tksSwitch(string v, string sysKey)
        {
            int i = v6.intValue(v);
            if (i == 2 || i == 3) return i == 2;
            return v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", sysKey)) != 2;
        }

        /// <summary>
        /// Quantity of a pattern on a day. Kinds as _020_db_Pattern: 1 weekly (slot = weekday,
        /// Sunday 0), 2 every other week (slots 0-6 the week of the pattern's start date, 7-13 the
        /// week after), 3 day of month, 4 cycle (slot = days since the start modulo the cycle, whose
        /// length runs to the last filled slot), 5 n-th weekday of the month. "" and "*" are 0.
        /// A pattern without start date counts its weeks/cycle from 2000/01/02 (a Sunday).
        /// </summary>
        decimal patternQty(int p, string[] pd, string start, string d)
        {
            if (pd == null) return 0;
            if (!v6.isDate(start)) start = "2000/01/02";
            int w = v6.getWeekDayNumber(d);
            int dom = v6.intValue(d.Substring(8, 2));
            int slot;
            switch (p)
            {
                case 1: slot = w; break;
                case 2: slot = (((v6.dateDiff(v6.dateSpan(start, -v6.getWeekDayNumber(start)), d) / 7) % 2 + 2) % 2) * 7 + w; break;
                case 3: slot = dom - 1; break;
                case 4:
                    int len = 0;
                    for (int i = 0; i < pd.Length; i++) if (v6.srTrim(pd[i]).Length > 0 && !pd[i].Equals("*")) len = i + 1;
                    if (len == 0) return 0;
                    slot = ((v6.dateDiff(start, d) % len) + len) % len;
                    break;
                case 5: slot = (dom - 1) / 7 * 7 + w; break;
                default: return 0;
            }
            return slot >= 0 && slot < pd.Length ? v6.decimalValue(pd[slot]) : 0;
        }

        K_KEIYAKUSDATATYPE newLine(string indexStr, string itemCode, string itemName, KEIYAKUDATAMODE mode, int taxMode, decimal tanka, decimal sTanka, string[] days, int taxHasu)
        {
            int n = days.Length;
            return new K_KEIYAKUSDATATYPE
            {
                IndexStr = indexStr ?? "",
                itemCode = itemCode ?? "",
                itemName = itemName ?? "",
                mode = mode,
                itemTaxMode = taxMode,
                dateCount = n,
                taxHasu = taxHasu,
                tanka = tanka,
                sTanka = sTanka,
                date = (string[])days.Clone(),
                data = new decimal[n],
                edit = new KEIYAKUDATATYPE[n],
                taxRate = days.Select(d => taxMode == 1 || taxMode == 3 ? db.Tax.Tax1(d) : taxMode == 2 || taxMode == 4 ? db.Tax.Tax2(d) : 0m).ToArray()
            };
        }

        /// <summary>
        /// The customer's delivery calendar for date1..date2: one BASE line per contract base line
        /// (split by unit price when a price change falls in the range) and one RINJI line per item
        /// and price of the customer's sales in the range. Change lines linked to a base (in key
        /// order, later ones win) replace its pattern (and price when tankaChange); CANCEL lines,
        /// delivery holidays (when the customer follows them), temporary closings and long
        /// vacations of the customer's delivery course make a day off; STOP / STOP_START lines stop
        /// delivery. work[0,*] / work[1,*] receive the customer's base / change lines (workSize the
        /// counts). contracts / sales: the lists read once by the caller (null = read here).
        /// flag and p11: every caller passes false / null; they change nothing.
        /// Returns the number of lines in mData.
        /// </summary>
        public int takuhaiCalender(string tksCode, string date1, string date2, bool flag, ref K_KEIYAKUTEMPTYPE[,] work, ref int[] workSize, ref K_KEIYAKUSDATATYPE[] mData,
            _012_Point.POINTCONDITIONS pointConditions, List<DBCONTRACT> contracts, List<_020_db_Sale.DATASUB> sales, object p11, MySqlConnection con)
        {
            if (contracts == null) contracts = ContractDbList(con);
            int tksIndex = db.Tks.GetIndex(tksCode);
            List<DBCONTRACT> rows = contracts.Where(x => x.TksIndex == tksIndex).OrderBy(x => x.IndexStr, StringComparer.Ordinal).ToList();
            List<K_KEIYAKUTEMPTYPE> bases = rows.Where(x => v6.srTrim(x.BaseIndexStr).Length > 0).Select(contractLine).ToList();
            List<K_KEIYAKUTEMPTYPE> changes = rows.Where(x => v6.srTrim(x.BaseIndexStr).Length == 0).Select(contractLine).ToList();
            if (work == null || work.GetLength(1) < Math.Max(bases.Count, changes.Count)) work = new K_KEIYAKUTEMPTYPE[2, Math.Max(10000, Math.Max(bases.Count, changes.Count))];
            if (workSize == null || workSize.Length < 2) workSize = new int[2];
            for (int j = 0; j < bases.Count; j++) work[0, j] = bases[j];
            for (int j = 0; j < changes.Count; j++) work[1, j] = changes[j];
            workSize[0] = bases.Count;
            workSize[1] = changes.Count;

            int n = v6.isDate(date1) && v6.isDate(date2) ? Math.Max(0, v6.dateDiff(date1, date2) + 1) : 0;
            string[] days = Enumerable.Range(0, n).Select(j => v6.dateSpan(date1, j)).ToArray();
            _020_db_Tks.DATA tks = db.Tks.Get(tksCode);
            int taxHasu = db.Tks.GetTaxHasu(tksCode);
            string course = db.Tks.GetHaitatsuCourse(tksCode, date1, _020_db_Tks.HMODE.UNCHECK, BillDbList(con), con);
            bool holiday = tksSwitch(tks == null ? "" : tks.SystemHoliday, "KYUJITSUHAITATSU");
            if (!ReferenceEquals(closeCon, con))
            {
                closeList = db.TempClose.ListSub(null, con);
                vacationList = db.LongVacation.ListSub(null, con);
                closeCon = con;
            }
            List<_020_db_TempClose.DATA> closes = closeList.Where(x => _020_db_TempClose.Covers(v6, "", "", x.Course1, x.Course2, "", course)).ToList();
            List<_020_db_LongVacation.DATA> vacations = tksSwitch(tks == null ? "" : tks.SystemAutoKansan, "JIDOUKANSAN")
                ? vacationList.Where(x => _020_db_TempClose.Covers(v6, "", "", x.Course1, x.Course2, "", course)).ToList() : new List<_020_db_LongVacation.DATA>();

            List<K_KEIYAKUSDATATYPE> lines = new List<K_KEIYAKUSDATATYPE>();
            foreach (K_KEIYAKUTEMPTYPE b in bases)
            {
                if (n == 0) break;
                List<K_KEIYAKUTEMPTYPE> ch = changes.Where(x => b.baseIndexStr.Equals(x.refIndexStr)).ToList();
                // The contract's day: quantity, kind and price before closings and vacations.
                Func<string, Tuple<decimal, KEIYAKUDATATYPE, decimal>> plan = d =>
                {
                    if (!inRange(d, b.date1, b.date2)) return Tuple.Create(0m, KEIYAKUDATATYPE.NONE, b.tanka);
                    K_KEIYAKUTEMPTYPE pat = b;
                    KEIYAKUDATATYPE kind = KEIYAKUDATATYPE.DELIVERY_CHANGE, mark = KEIYAKUDATATYPE.NONE;
                    decimal price = b.tanka;
                    foreach (K_KEIYAKUTEMPTYPE c in ch.Where(x => inRange(d, x.date1, x.date2)))
                    {
                        if (c.type == KEIYAKUDATATYPE.CANCEL || c.type == KEIYAKUDATATYPE.STOP || c.type == KEIYAKUDATATYPE.STOP_START)
                        {
                            mark = c.type;
                            continue;
                        }
                        pat = c;
                        if (v6.srTrim(pat.date1).Length == 0) pat.date1 = b.date1;
                        kind = c.type == KEIYAKUDATATYPE.USER_INPUT ? KEIYAKUDATATYPE.USER_INPUT : KEIYAKUDATATYPE.DELIVERY_CHANGE;
                        if (c.tankaChange) price = c.tanka;
                    }
                    decimal v = patternQty(pat.p, pat.pd, pat.date1, d);
                    if (mark == KEIYAKUDATATYPE.STOP || mark == KEIYAKUDATATYPE.STOP_START) return Tuple.Create(0m, mark, price);
                    if (mark == KEIYAKUDATATYPE.CANCEL || (holiday && chkHoliday(d))) return Tuple.Create(v, KEIYAKUDATATYPE.CANCEL, price);
                    return Tuple.Create(v, v != 0 ? kind : KEIYAKUDATATYPE.NONE, price);
                };
                // Quantity the contract would deliver over d1..d2 (what a closing or vacation moves to HDate).
                Func<string, string, decimal> moved = (d1, d2) =>
                {
                    decimal t = 0;
                    for (int x = 0, m = Math.Min(366, v6.dateDiff(d1, d2)); v6.isDate(d1) && x <= m; x++)
                    {
                        var r = plan(v6.dateSpan(d1, x));
                        if (delivered(r.Item2)) t += r.Item1;
                    }
                    return t;
                };
                decimal[] q = new decimal[n], tk = new decimal[n];
                KEIYAKUDATATYPE[] e = new KEIYAKUDATATYPE[n];
                List<K_KEIYAKUSDATATYPE> alt = new List<K_KEIYAKUSDATATYPE>();
                for (int j = 0; j < n; j++)
                {
                    string d = days[j];
                    var r = plan(d);
                    q[j] = r.Item1;
                    e[j] = r.Item2;
                    tk[j] = r.Item3;
                    if (delivered(e[j]) && e[j] != KEIYAKUDATATYPE.NONE
                        && (closes.Any(x => inRange(d, x.Date1, x.Date2)) || vacations.Any(x => inRange(d, x.Date1, x.Date2)))) e[j] = KEIYAKUDATATYPE.CANCEL;
                    // 臨時休業 flag 1: the closed days' deliveries come on HDate (倍配).
                    foreach (_020_db_TempClose.DATA c in closes.Where(x => d.Equals(x.HDate) && v6.intValue(x.Flag) == 1)) q[j] += moved(c.Date1, c.Date2);
                    if (q[j] != 0 && e[j] == KEIYAKUDATATYPE.NONE) e[j] = KEIYAKUDATATYPE.DELIVERY_CHANGE;
                    // 長期休暇代替: I1 of C1 over the vacation become I2 of C2 on HDate.
                    foreach (_020_db_LongVacation.DATA vac in vacations.Where(x => d.Equals(x.HDate)))
                    {
                        foreach (_020_db_LongVacation.DATASUB sb in vac.sub.Where(x => b.itemCode.Equals(x.C1) && v6.srTrim(x.C2).Length > 0))
                        {
                            decimal i1 = v6.decimalValue(sb.I1), i2 = v6.decimalValue(sb.I2);
                            decimal qty = moved(vac.Date1, vac.Date2) * (i1 > 0 && i2 > 0 ? i2 / i1 : 1);
                            int k = alt.FindIndex(x => x.itemCode.Equals(sb.C2));
                            if (k < 0)
                            {
                                _020_db_Item.DATA it = db.Item.Get(sb.C2);
                                alt.Add(newLine(b.baseIndexStr, sb.C2, it == null ? sb.N2 : it.Name, KEIYAKUDATAMODE.BASE, db.Item.GetTaxMode(sb.C2), db.Item.GetTanka(sb.C2, tksCode),
                                    it == null ? 0 : v6.decimalValue(it.STanka), days, taxHasu));
                                k = alt.Count - 1;
                            }
                            alt[k].data[j] += qty;
                            alt[k].edit[j] = alt[k].data[j] != 0 ? KEIYAKUDATATYPE.DELIVERY_CHANGE : KEIYAKUDATATYPE.NONE;
                        }
                    }
                }
                if (!(inRange(date2, b.date1, "") && inRange(date1, "", b.date2)) && q.All(x => x == 0)) continue;
                string name = db.Item.GetName(b.itemCode);
                List<decimal> prices = Enumerable.Range(0, n).Where(j => e[j] != KEIYAKUDATATYPE.NONE).Select(j => tk[j]).Distinct().ToList();
                if (prices.Count == 0) prices.Add(b.tanka);
                foreach (decimal t in prices)
                {
                    K_KEIYAKUSDATATYPE l = newLine(b.baseIndexStr, b.itemCode, name.Length > 0 ? name : b.itemName, b.mode, db.Item.GetTaxMode(b.itemCode), t, b.stanka, days, taxHasu);
                    for (int j = 0; j < n; j++)
                    {
                        if (prices.Count > 1 && tk[j] != t) continue;
                        l.data[j] = q[j];
                        l.edit[j] = e[j];
                    }
                    lines.Add(l);
                }
                lines.AddRange(alt);
            }

            // 臨時（売上伝票）: one line per item and unit price; the point item is priced by the point conditions.
            foreach (var g in (n == 0 ? new List<_020_db_Sale.DATASUB>() : sales ?? db.Sale.ListSub(tksCode, date1, date2, con)).Where(x => tksCode.Equals(x.TksCode) && inRange(x.Date, date1, date2))
                .GroupBy(x => new { x.ItemCode, x.Tanka }))
            {
                _020_db_Sale.DATASUB f = g.First();
                bool point = db.Point.checkPointItem(f.ItemCode, pointConditions);
                _020_db_Item.DATA it = db.Item.Get(f.ItemCode);
                K_KEIYAKUSDATATYPE l = newLine("", f.ItemCode, f.ItemName, KEIYAKUDATAMODE.RINJI, v6.intValue(f.TaxMode),
                    point ? db.Point.usePointTanka(pointConditions) : v6.decimalValue(f.Tanka), it == null ? 0 : v6.decimalValue(it.STanka), days, taxHasu);
                foreach (_020_db_Sale.DATASUB s in g)
                {
                    int j = v6.dateDiff(date1, s.Date);
                    l.data[j] += v6.decimalValue(s.Suryo);
                    l.edit[j] = l.data[j] != 0 ? KEIYAKUDATATYPE.DELIVERY_CHANGE : KEIYAKUDATATYPE.NONE;
                }
                lines.Add(l);
            }

            if (mData == null || mData.Length < lines.Count) mData = new K_KEIYAKUSDATATYPE[Math.Max(10000, lines.Count)];
            for (int i = 0; i < lines.Count; i++) mData[i] = lines[i];
            return lines.Count;
        }

        /// <summary>
        /// Turns date[] of each line into the text printed for the day (清算書用): the quantity,
        /// STR_KYUHAI for a day off with a quantity, STR_KAIYAKU for a stop, a BILL day's own text, "" otherwise.
        /// wndMonitorDeliveryView reads it back with decimalValue.
        /// </summary>
        public void makeData_convert_seikyu(ref K_KEIYAKUSDATATYPE[] mData, int mDataSize)
        {
            string[] t = stopTexts();
            for (int i = 0; i < mDataSize; i++)
            {
                if (mData[i].date == null || mData[i].date.Length < mData[i].dateCount) mData[i].date = new string[mData[i].dateCount];
                for (int j = 0; j < mData[i].dateCount; j++)
                {
                    if (mData[i].edit[j] != KEIYAKUDATATYPE.BILL) mData[i].date[j] = dayText(mData[i], j, t[0], t[1]);
                }
            }
        }

        /// <summary>
        /// Totals of the lines: s3 = amount, s3a / s3b = the amounts of the rate-1 / rate-2 items.
        /// </summary>
        public K_SEIKYUDATATYPE makeData_getTotalKingaku(K_KEIYAKUSDATATYPE[] mData, int mDataSize, string tksCode)
        {
            K_SEIKYUDATATYPE r = new K_SEIKYUDATATYPE { tksCode = tksCode, mData = mData, mDataSize = mDataSize };
            for (int i = 0; i < mDataSize; i++)
            {
                decimal k = mData[i].kingaku();
                r.s3 += k;
                if (mData[i].itemTaxMode == 1 || mData[i].itemTaxMode == 3) r.s3a += k;
                if (mData[i].itemTaxMode == 2 || mData[i].itemTaxMode == 4) r.s3b += k;
            }
            return r;
        }

        /// <summary>
        /// Tax of the lines by the rates on date and the customer's rounding: kk1_1 / kk1_2 = tax
        /// added to rate-1 / rate-2 amounts (item tax mode 1 / 2), kk2_1 / kk2_2 = tax contained in
        /// them (3 / 4). A customer with tax calculation 4 (なし) pays none.
        /// </summary>
        public MTAX makeData_getTax(string tksCode, string date, K_KEIYAKUSDATATYPE[] mData, int mDataSize, MySqlConnection con)
        {
            MTAX t = new MTAX();
            if (db.Tks.GetTaxCalc(tksCode) == 4) return t;
            decimal[] b = new decimal[5];
            for (int i = 0; i < mDataSize; i++)
            {
                int m = mData[i].itemTaxMode;
                if (m >= 1 && m <= 4) b[m] += mData[i].kingaku();
            }
            int h = db.Tks.GetTaxHasu(tksCode);
            decimal r1 = db.Tax.Tax1(date), r2 = db.Tax.Tax2(date);
            t.kk1_1 = hasu(b[1] * r1 / 100m, h);
            t.kk1_2 = hasu(b[2] * r2 / 100m, h);
            t.kk2_1 = hasu(b[3] * r1 / (100m + r1), h);
            t.kk2_2 = hasu(b[4] * r2 / (100m + r2), h);
            return t;
        }

        public struct MTAX { public decimal kk1_1, kk1_2, kk2_1, kk2_2; }
    }
}

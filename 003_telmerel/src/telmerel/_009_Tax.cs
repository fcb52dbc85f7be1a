// 消費税（税率・課税方式・インボイス区分）
using System.Globalization;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Tax settings kept in SystemSetting COMMON (seeded by Sys.Initialize): TAXMODE (1 外税, 2 内税,
    /// 3 非課税), TAXPAR (the single rate before 2019/10/01), TAXPAR1 (税率1, reduced), TAXPAR2 (税率2).
    /// Item tax modes 1/3 use 税率1, 2/4 税率2.
    /// </summary>
    public class _009_Tax
    {
        const string COMMON = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
        const string INVOICE = @"SOFTWARE\MITEBEX\QDELI5\INVOICE";
        const string NEWRATEDATE = "2019/10/01";
        _020_db db;
        _900_VB6Modules v6;

        public _009_Tax(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
        }

        public int TaxMode()
        {
            return v6.intValue(db.Sys.GetValue(COMMON, "TAXMODE"));
        }

        /// <summary>税率1 (%) on date; before 2019/10/01 the single rate TAXPAR. "" = today's rate.</summary>
        public decimal Tax1(string date)
        {
            return rate(date, "TAXPAR1");
        }

        /// <summary>税率2 (%) on date; before 2019/10/01 the single rate TAXPAR. "" = today's rate.</summary>
        public decimal Tax2(string date)
        {
            return rate(date, "TAXPAR2");
        }

        decimal rate(string date, string name)
        {
            if (v6.isDate(date) && string.CompareOrdinal(date, NEWRATEDATE) < 0) name = "TAXPAR";
            // "8.0" is printed as "8" in "8%対象" (_501_PrnBill.Type07Bill, _018_PrintSKS).
            return decimal.Parse(v6.decimalValue(db.Sys.GetValue(COMMON, name)).ToString("0.####", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
        }

        /// <summary>true = the shop is a taxable business issuing invoices (INVOICE/INVOICEMODE 1)</summary>
        public bool InvoiceMode()
        {
            return v6.intValue(db.Sys.GetValue(INVOICE, "INVOICEMODE")) == 1;
        }

        /// <summary>the setting row for db.Sys.Add: 1 = invoices (課税事業者), 2 = none (免税事業者)</summary>
        public _020_db_SystemSetting.DATA InvoiceMode(bool invoice)
        {
            return db.Sys.Set(0, INVOICE, "INVOICEMODE", invoice ? "1" : "2");
        }

        /// <summary>keeps wndInformation2's "この案内を次回表示しない" (INVOICE/INFORMATION 1 = don't show again, 2 = show)</summary>
        public void InvoiceInformation(bool noMore)
        {
            db.Sys.Add(db.Sys.Set(0, INVOICE, "INFORMATION", noMore ? "1" : "2"));
        }
    }
}

using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// お店情報設定: the shop data the slips, bills and postcards print (COMMON, read from the
    /// registry), the two tax rates (SystemSetting TAXPAR1/TAXPAR2) and the invoice mode (taxable
    /// or exempt business, through db.Tax) that wndInformation2 points to this screen for.
    /// </summary>
    public class wndPreference_Shop : wndOutputPrnSettingBase
    {
        private readonly ComboBox invoice;

        public wndPreference_Shop(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "お店情報設定", "WNDPREFERENCE_SHOP", db.v6, db, Properties.Resources.qdeliicon)
        {
            Value("SHOPNAME", "店名");
            Value("SHOPZIPCODE", "郵便番号");
            Value("SHOPADDR1", "住所1");
            Value("SHOPADDR2", "住所2");
            Value("SHOPTEL", "電話番号");
            Value("SHOPFAX", "FAX番号");
            Value("SHOPCEO", "代表者");
            Value("TAXPAR1", "税率1 (%)", 'S');
            Value("TAXPAR2", "税率2 (%)", 'S');
            invoice = Choice("INVOICE", "事業者区分", 'N', "課税事業者 (インボイス発行)", "免税事業者");
            Start();
            invoice.SelectedIndex = db.Tax.InvoiceMode() ? 0 : 1;
        }

        protected override void Save()
        {
            base.Save();
            db.Sys.Add(db.Tax.InvoiceMode(invoice.SelectedIndex == 0));
        }
    }
}

namespace telmerel
{
    /// <summary>
    /// Printer of the bills with a post-office payment slip: the values _502_PrnBillPostOffice reads
    /// (PRINTER, TOPMARGIN, LEFTMARGIN; the shop's account KOUZA, KANYUSYA in SystemSetting).
    /// </summary>
    public class wndOutputPrnSetting_BillPostOffice : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_BillPostOffice(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILLPOSTOFFICE", "郵便振替請求書プリンタ設定", "WNDOUTPUTPRNSETTING_BILLPOSTOFFICE", db.v6, db, Properties.Resources.qdeliicon)
        {
            Printer();
            Value("TOPMARGIN", "上余白 (mm)");
            Value("LEFTMARGIN", "左余白 (mm)");
            Value("KOUZA", "口座記号番号", 'S');
            Value("KANYUSYA", "加入者名", 'S');
            Start();
        }
    }
}

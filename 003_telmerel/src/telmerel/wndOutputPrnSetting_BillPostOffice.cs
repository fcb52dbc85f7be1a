namespace telmerel
{
    /// <summary>
    /// Printer of the bills with a post-office payment slip. Their printing code is not in the
    /// files, so the values are those every form print reads: PRINTER, TOPMARGIN, LEFTMARGIN.
    /// </summary>
    public class wndOutputPrnSetting_BillPostOffice : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_BillPostOffice(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILLPOSTOFFICE", "郵便振替請求書プリンタ設定", "WNDOUTPUTPRNSETTING_BILLPOSTOFFICE", db.v6, db, Properties.Resources.qdeliicon)
        {
            Printer();
            Value("TOPMARGIN", "上余白 (mm)");
            Value("LEFTMARGIN", "左余白 (mm)");
            Start();
        }
    }
}

namespace telmerel
{
    /// <summary>
    /// Company data printed by the 継続率/人財 report (_010_Module.asCompany): with SET 1 these
    /// SystemSetting values replace the shop information.
    /// </summary>
    public class wndOutputPrnSetting_As : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_As(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\AS", "会社情報の印刷設定", "WNDOUTPUTPRNSETTING_AS", db.v6, db, Properties.Resources.qdeliicon)
        {
            Choice("SET", "会社情報", 'S', "下記を使用する", "お店情報を使用する");
            Value("ADDR1", "住所1", 'S');
            Value("ADDR2", "住所2", 'S');
            Value("NAME", "会社名", 'S');
            Value("CEO", "代表者", 'S');
            Value("TEL", "電話番号", 'S');
            Start();
        }
    }
}

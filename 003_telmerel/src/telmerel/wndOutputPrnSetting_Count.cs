using _500PRNMODULES;

namespace telmerel
{
    /// <summary>
    /// 配食集計表 (count table) printer: a list print like the general reports, so the same values
    /// (PRINTER, FONTSIZE, LINEMAX, LINEMAXPORTLATE, TOPMARGIN, LEFTMARGIN) under PRINTER\COUNT.
    /// </summary>
    public class wndOutputPrnSetting_Count : wndOutputPrnSetting_Public
    {
        public wndOutputPrnSetting_Count(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\COUNT", "配食集計表プリンタ設定", db.v6, Properties.Resources.qdeliicon)
        {
        }
    }
}

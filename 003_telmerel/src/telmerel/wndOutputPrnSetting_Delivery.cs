/*
 * Sets up the delivery route printer dialog over the PRINTER\DELIVERY key. The constructor adds
 * the printer, three radio choices (paper, font size and format) and three numeric values, and
 * calls Start only after all of them are declared.
 */
namespace telmerel
{
    /// <summary>
    /// 配達順路表 printer setting: the PRINTER\DELIVERY values wndMonitorDeliveryView prints with.
    /// </summary>
    public class wndOutputPrnSetting_Delivery : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_Delivery(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\DELIVERY", "配達順路表プリンタ設定", "WNDOUTPUTPRNSETTING_DELIVERY", db.v6, db, Properties.Resources.qdeliicon)
        {
            Printer();
            Choice("SIZE", "用紙", 'R', "A4", "B5");
            Choice("FONTSIZE", "文字サイズ", 'R', "大 (12)", "中 (10.5)", "小 (8)");
            Choice("FORMAT", "様式", 'R', "標準", "簡易");
            Value("TOPMARGIN", "上余白 (1/100インチ)");
            Value("LEFTMARGIN", "左余白 (1/100インチ)");
            Value("LINEMAX", "行数");
            Start();
        }
    }
}

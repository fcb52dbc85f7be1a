using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// 封筒印刷の詳細設定: the PRINTER\FUTO values _501_PrnBill.prnFuto reads (SHOPNAME and TITLE
    /// from SystemSetting, the rest from the registry). OK tells prnSetting_bill_Futo it is done.
    /// </summary>
    public class wndOutputPrnSetting_Futo : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_Futo(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\FUTO", "封筒印刷の詳細設定", "WNDOUTPUTPRNSETTING_FUTO", db.v6, db, Properties.Resources.qdeliicon)
        {
            string[] fonts = FontFamily.Families.Select(f => f.Name).ToArray();
            string[] onOff = { "する", "しない" };
            Paper(Printer());
            Choice("LANDSCAPE", "用紙の向き", 'R', "縦", "横");
            Value("TOPMARGIN", "上余白 (mm)");
            Value("LEFTMARGIN", "左余白 (mm)");
            Choice("COLOR", "カラー印刷", 'R', onOff);
            Choice("COLORCODE", "色", 'R', "黒", "水色", "緑", "黄土色", "ピンク");
            Choice("BACKCOLOR", "背景の塗りつぶし", 'R', onOff);
            List("GOTHIC", "ゴシック体", fonts);
            List("MINCYO", "明朝体", fonts);
            Choice("SHOPNAME", "店名の印刷", 'S', onOff);
            Value("TITLE", "表題", 'S');
            Start();
        }
    }
}

using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// 出力 menu of the delivery route sheet: 1 print, 2 preview, 3 CSV, 4 Excel, 5 customer list.
    /// </summary>
    public class wndMonitorDeliveriOutputSel : wndOutputSelBase
    {
        public delegate void prnSetting();

        public wndMonitorDeliveriOutputSel(int _left, int _top, int _width, int _height, string txt, prnSetting px, _020_db db)
            : base(db.v6, txt + " - 出力", txt, Color.Empty, () => px(), new Rectangle(_left, _top, _width, _height),
                  "F1:印刷", "F2:プレビュー", "F3:CSV出力", "F4:EXCEL出力", "F5:得意先リストへ")
        {
        }
    }
}

using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// 出力 menu of a list view: result 1 print, 2 preview, 3 CSV, 4 Excel.
    /// </summary>
    public class wndOutputPrnSel : wndOutputSelBase
    {
        public delegate void prnSetting();

        public wndOutputPrnSel(int _left, int _top, int _width, int _height, string txt, Color col, prnSetting px, _020_db db)
            : base(db.v6, txt + " - 出力", txt, col, () => px(), new Rectangle(_left, _top, _width, _height),
                  "F1:印刷", "F2:プレビュー", "F3:CSV出力", "F4:EXCEL出力")
        {
        }
    }
}

using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// 出力 menu of a list view in detail mode: wndOutputPrnSel's choices and 5 = the shown
    /// customers to the customer list.
    /// </summary>
    public class wndOutputPrnSel2 : wndOutputSelBase
    {
        public delegate void prnSetting();

        public wndOutputPrnSel2(int _left, int _top, int _width, int _height, string txt, Color col, prnSetting px, _020_db db)
            : base(db.v6, txt + " - 出力", txt, col, () => px(), new Rectangle(_left, _top, _width, _height),
                  "F1:印刷", "F2:プレビュー", "F3:CSV出力", "F4:EXCEL出力", "F5:得意先リストへ")
        {
        }
    }
}

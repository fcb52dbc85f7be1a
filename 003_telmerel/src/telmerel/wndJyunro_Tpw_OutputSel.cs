using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// 出力 menu of the TPW route sheet: Result 1/2 print/preview the route sheet, 4/5 print/preview
    /// the second layout (wndJyunro_Tpw.Commands.cs: PrintJyunro1/PrintJyunro2 with the preview flag).
    /// </summary>
    public class wndJyunro_Tpw_OutputSel : wndOutputSelBase
    {
        public int Result { get { return result; } set { result = value; } }

        public wndJyunro_Tpw_OutputSel(int _left, int _top, int _width, int _height, _020_db db)
            : base(db.v6, "順路表 - 出力", "順路表", Color.Empty, null, new Rectangle(_left, _top, _width, _height),
                  "F1:順路表を印刷", "F2:順路表をプレビュー", "F4:順路表2を印刷", "F5:順路表2をプレビュー")
        {
        }
    }
}

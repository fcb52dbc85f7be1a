using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// Which slip printer settings to edit: result 1 delivery slips (NHS), 2 wholesale bills (SKS).
    /// Its top-left corner is placed at the given point.
    /// </summary>
    public class wndOutputPrnSetting_NSSel : wndOutputSelBase
    {
        public wndOutputPrnSetting_NSSel(int _left, int _top, _020_db db)
            : base(db.v6, "伝票プリンタ設定", null, Color.Empty, null, new Rectangle(_left, _top, 0, 0),
                  "F1:納品書印刷設定", "F2:請求書(卸)印刷設定")
        {
        }
    }
}

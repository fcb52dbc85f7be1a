using System.Drawing;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// Which bills to issue (_005_Functions M_SEIKYU): result 1 請求書, 2 請求書 with envelopes (L_F_SEIKYU;
    /// M_SEIKYU opens this dialog when PRINTER\BILL FUTOPRN is 1, envelopes on), 3 郵便振替請求書. Choices
    /// whose setting is off (FUTOPRN, md.postofficePaymentEnabled) can't be taken.
    /// </summary>
    public class wndBillSelect1 : wndOutputSelBase
    {
        readonly bool[] enabled;

        public wndBillSelect1(_020_db db)
            : base(db.v6, "請求書発行", "請求書発行", Color.Empty, null, Rectangle.Empty, "F1:請求書", "F2:請求書・封筒", "F3:郵便振替請求書")
        {
            StartPosition = FormStartPosition.CenterScreen;
            enabled = new[] { true, db.v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL", "FUTOPRN")) == 1, db.Md.postofficePaymentEnabled() };
            for (int i = 0; i < 3; i++) Controls["button" + (i + 1)].Enabled = enabled[i];
        }

        protected override void functionMenu(int index)
        {
            if (index >= 1 && index <= 3 && !enabled[index - 1]) return;
            base.functionMenu(index);
        }
    }
}

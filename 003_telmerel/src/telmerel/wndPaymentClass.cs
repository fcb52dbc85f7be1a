// 入金種別登録
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Master table editor over db.PaymentClass, with five columns bound to the DATA fields through
    /// getter and setter lambdas; Start runs only after every Field has been declared.
    /// </summary>
    public class wndPaymentClass : wndMasterTable<_020_db_PaymentClass.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndPaymentClass(int mode, int id, _020_db db) : base("入金種別登録", "WNDPAYMENTCLASS", db.PaymentClass, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            // The hint lists BANKSETTING numbered from 1 in its own order.
            Field("BankSetting", "決済方法", 40, d => d.BankSetting, (d, s) => d.BankSetting = s, 0, string.Join(" ", _020_db_PaymentClass.BANKSETTING.Select((x, i) => (i + 1) + ":" + x)));
            Field("Default", "既定値", 40, d => d.Default, (d, s) => d.Default = s, 0, "1:する 2:しない");
            Field("OroshiDefault", "卸の既定値", 40, d => d.OroshiDefault, (d, s) => d.OroshiDefault = s, 0, "1:する 2:しない");
            Start();
        }
    }
}

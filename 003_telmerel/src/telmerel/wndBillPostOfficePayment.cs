// 郵便振替請求書発行
using System.Collections.Generic;
using System.Drawing;
using S = telmerel._008_Calc.K_SEIKYUDATATYPE;

namespace telmerel
{
    /// <summary>
    /// The bills of wndBill printed with a post-office payment slip (db.PrnBillPostOffice, PRINTER\BILLPOSTOFFICE):
    /// F1 印刷, F2 プレビュー; F5 作成 / F8 表示 as wndBill.
    /// </summary>
    public class wndBillPostOfficePayment : wndBill
    {
        public wndBillPostOfficePayment(string tksCode, string date2, _020_db db) : base("郵便振替請求書発行", "WNDBILLPOSTOFFICEPAYMENT", Color.DarkCyan, tksCode, date2, false, db)
        {
            Key(2, "プレビュー");
        }

        protected override void Print(List<S> list, bool preview)
        {
            foreach (S sd in list) db.PrnBillPostOffice.prnBill(sd);
            db.PrnBillPostOffice.prnBillFree(preview);
        }

        protected override void functionMenu(int index)
        {
            if (index == 2) PrintStored(true);
            else base.functionMenu(index);
        }
    }
}

// 売上伝票入力（TPW）
namespace telmerel
{
    /// <summary>
    /// The sales slip entry _010_Module.wndSaleOpen opens while the TPW option is licensed
    /// (db.Tpw.Enabled()); the files show no difference in what it does, so it is wndSale2 with its
    /// own title and window place.
    /// </summary>
    public class wndSale2Tpw : wndSale2
    {
        public wndSale2Tpw(int mode, int id, string date, string tks, _020_db db) : base("売上伝票入力 (TPW)", "WNDSALE2TPW", mode, id, date, tks, db) { }
    }
}

// 商品基本登録
using System.Drawing;

namespace telmerel
{
    /// <summary>
    /// This is the largest of the master tables: 18 fields, from Code through HaitatsuPrn.
    /// </summary>
    public class wndItem : wndMasterTable<_020_db_Item.DATA>
    {
        /// <summary>
        /// mode, id, flag: _005_Functions always passes (0, 0, false) (open normally; flag is not used).
        /// </summary>
        public wndItem(int mode, int id, bool flag, _020_db db) : base("商品基本登録", "WNDITEM", db.Item, db)
        {
            // The client size is set before the fields are added, enlarging the window to fit
            // them.
            ClientSize = new Size(1050, 720);
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "商品名", 320, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Kana", "フリガナ", 320, d => d.Kana, (d, s) => d.Kana = s);
            Field("ShortName", "略称", 160, d => d.ShortName, (d, s) => d.ShortName = s, 120);
            Field("UnitCode", "単位コード", 80, d => d.UnitCode, (d, s) => d.UnitCode = s);
            Field("MakerCode", "メーカーコード", 80, d => d.MakerCode, (d, s) => d.MakerCode = s);
            Field("ItemClassCode", "分類コード", 80, d => d.ItemClassCode, (d, s) => d.ItemClassCode = s);
            // Tanka1 is also shown as the reference price beside each item in wndItemTanka's grid.
            Field("Tanka1", "単価１", 120, d => d.Tanka1, (d, s) => d.Tanka1 = s);
            Field("Tanka2", "単価２", 120, d => d.Tanka2, (d, s) => d.Tanka2 = s);
            Field("Tanka3", "単価３", 120, d => d.Tanka3, (d, s) => d.Tanka3 = s);
            Field("Tanka4", "単価４", 120, d => d.Tanka4, (d, s) => d.Tanka4 = s);
            Field("Tanka5", "単価５", 120, d => d.Tanka5, (d, s) => d.Tanka5 = s);
            // Codes 3 and 4 are the tax-included variants of rates 1 and 2.
            Field("Tax", "消費税区分", 40, d => d.Tax, (d, s) => d.Tax = s, 0, "1:税率1 2:税率2 3:税率1(税込) 4:税率2(税込)");
            Field("STanka", "仕入単価", 120, d => d.STanka, (d, s) => d.STanka = s);
            // The purchase tax class uses its own codes, separate from Tax's: 1 外税, 2 内税, 3 非課税.
            Field("STax", "仕入税区分", 40, d => d.STax, (d, s) => d.STax = s, 0, "1:外税 2:内税 3:非課税");
            // Code 2 marks an item as 月極, and 1 marks it as normal.
            Field("ItemMode", "月極", 40, d => d.ItemMode, (d, s) => d.ItemMode = s, 0, "1:通常 2:月極");
            Field("defaultvalue", "基準本数", 80, d => d.defaultvalue, (d, s) => d.defaultvalue = s);
            Field("HaitatsuPrn", "配達表印刷", 40, d => d.HaitatsuPrn, (d, s) => d.HaitatsuPrn = s, 0, "1:する 2:しない");
            Start();
        }
    }
}

// 口座登録
namespace telmerel
{
    /// <summary>
    /// Master table of db.Bank rows with twelve fields, each bound to a DATA property by getter and
    /// setter.
    /// </summary>
    public class wndBank : wndMasterTable<_020_db_Bank.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndBank(int mode, int id, _020_db db) : base("口座登録", "WNDBANK", db.Bank, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "口座名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            // The hint text lists the codes 1 to 4. The setter stores the entered string as is,
            // and no check is made in this file.
            Field("TypeFlag", "種別", 40, d => d.TypeFlag, (d, s) => d.TypeFlag = s, 0, "1:銀行 2:郵貯 3:ＪＡ 4:ほか");
            Field("BankCode", "金融機関ｺｰﾄﾞ", 120, d => d.BankCode, (d, s) => d.BankCode = s, 100);
            Field("BankKana", "金融機関名ｶﾅ", 300, d => d.BankKana, (d, s) => d.BankKana = s);
            Field("ShitenKana", "支店名ｶﾅ", 300, d => d.ShitenKana, (d, s) => d.ShitenKana = s);
            Field("Type", "預金種目", 40, d => d.Type, (d, s) => d.Type = s);
            Field("Num", "口座番号", 120, d => d.Num, (d, s) => d.Num = s);
            Field("NameKana", "口座名義ｶﾅ", 300, d => d.NameKana, (d, s) => d.NameKana = s);
            Field("ICode", "委託者ｺｰﾄﾞ", 120, d => d.ICode, (d, s) => d.ICode = s);
            // The hint says 31 stands for the month end, so 31 covers months with fewer days.
            Field("HikiotoshiBi", "引落日", 40, d => d.HikiotoshiBi, (d, s) => d.HikiotoshiBi = s, 0, "1～31 (31:月末)");
            // The hint says 1 means the account is used for new customers and 2 means it is not.
            Field("InitFlag", "新規得意先に", 40, d => d.InitFlag, (d, s) => d.InitFlag = s, 0, "1:使う 2:使わない");
            Start();
        }
    }
}

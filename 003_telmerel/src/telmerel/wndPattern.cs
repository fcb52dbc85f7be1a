// 配達パターン登録
using System.Drawing;

namespace telmerel
{
    public class wndPattern : wndMasterTable<_020_db_Pattern.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndPattern(int mode, int id, _020_db db) : base("配達パターン登録", "WNDPATTERN", db.Pattern, db)
        {
            ClientSize = new Size(1000, 600);
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Comment1", "コメント１", 300, d => d.Comment1, (d, s) => d.Comment1 = s);
            Field("Comment2", "コメント２", 300, d => d.Comment2, (d, s) => d.Comment2 = s);
            Field("Comment3", "コメント３", 300, d => d.Comment3, (d, s) => d.Comment3 = s);
            // P takes the pattern kind 1-5 listed in the hint.
            Field("P", "種類", 40, d => d.P, (d, s) => d.P = s, 0, "1:毎週 2:隔週 3:毎月日付 4:周期 5:第n週 (各行 日～土)");
            for (int i = 0; i < 35; i++)
            {
                // Copies i so each lambda captures its own day index rather than the shared loop
                // variable.
                int n = i;
                // 35 day fields D00-D34 as five rows of seven; the flag is true for n = 6, 13, 20,
                // 27 and 34, the last column of each row.
                Field("D" + n.ToString("00"), (n + 1).ToString(), 40, d => d.D[n], (d, s) => d.D[n] = s, 0, "", n % 7 == 6, 30);
            }
            Start();
        }
    }
}

// 得意先検索
using System.Linq;

namespace telmerel
{
    public class wndTksSearch : wndMasterSearch<_020_db_Tks.DATA>
    {
        /// <summary>
        /// course1-course2: the route sheet's course range; a customer is listed when one of its 8 course
        /// codes lies in it (both empty: all). flag, s5, s6: not used (callers pass true, "", "").
        /// Columns and order follow the options Sys.Initialize writes under WNDTKS\SEARCH (1 = show; SORT 1 code, 2 kana).
        /// </summary>
        public wndTksSearch(string searchStr, bool flag, string course1, string course2, string s5, string s6, _020_db db) : base("得意先検索", @"WNDTKS\SEARCH", searchStr, db)
        {
            const string k = @"SOFTWARE\MITEBEX\QDELI5\WNDTKS\SEARCH";
            Column("コード", d => d.Code, 80);
            Column("氏名", d => d.Name, 200);
            Column("フリガナ", d => d.Kana, 160);
            if (v6.intValue(v6._getini(k, "DATAADR")) == 1) Column("住所", d => d.Addr1 + d.Addr2, 300);
            if (v6.intValue(v6._getini(k, "DATATEL")) == 1) Column("電話番号", d => d.Tel, 140);
            if (v6.intValue(v6._getini(k, "DATAPCM")) == 1) Column("PCメール", d => d.PCMail, 200);
            if (v6.intValue(v6._getini(k, "DATAHPM")) == 1) Column("携帯メール", d => d.HPMail, 200);
            string lo = v6.getINDEXKETA(course1), hi = v6.srTrim(course2).Length > 0 ? v6.getINDEXKETA(course2) : "99999999";
            bool all = (v6.srTrim(course1) + v6.srTrim(course2)).Length == 0;
            bool kana = v6.intValue(v6._getini(k, "SORT")) != 1;
            Start(() => db.Tks.List()
                .Where(x => all || x.CourseCode.Any(c => v6.srTrim(c).Length > 0 && string.CompareOrdinal(v6.getINDEXKETA(c), lo) >= 0 && string.CompareOrdinal(v6.getINDEXKETA(c), hi) <= 0))
                .OrderBy(x => kana ? x.KANAINDEX : x.CODEINDEX).ToList(), d => d.Code);
        }
    }
}

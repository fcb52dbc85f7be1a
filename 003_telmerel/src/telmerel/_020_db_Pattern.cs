// 配達パターン台帳
using System;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Delivery patterns. P = kind (1 毎週: D[0..6] by weekday; 2 隔週: D[0..6] 1st week, D[7..13]
    /// 2nd week; 3 毎月: D[0..30] = day 1..31; 4 周期: D[i] = day i+1 of a cycle; 5 第n週: D[(n-1)*7 +
    /// weekday]). Weekday blocks run Sunday..Saturday. D holds the quantity per slot ("" or 0 = none),
    /// in the order of the contract's D[1..35].
    /// </summary>
    public class _020_db_Pattern : _020_db_MasterTable<_020_db_Pattern.DATA>
    {
        public const int DSIZE = 36;
        const string WEEK = "日月火水木金土";
        public _020_db_Pattern(_020_db _db) : base(_db, "Pattern") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string Comment1 { get; set; }
            public string Comment2 { get; set; }
            public string Comment3 { get; set; }
            public string P { get; set; }
            /// <summary>DSIZE slots, columns D00..D35</summary>
            public string[] D { get; set; }
            public string Default { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        public DATA Set(int id, string Code, string Name, string Kana, string Comment1, string Comment2, string Comment3, string P, string[] D, string Default,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, Comment1 = Comment1, Comment2 = Comment2, Comment3 = Comment3, P = P, D = D, Default = Default, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        public override DATA Init()
        {
            DATA d = base.Init();
            d.P = "1";
            d.D = Enumerable.Repeat("", DSIZE).ToArray();
            return d;
        }

        protected override string[] Columns()
        {
            return base.Columns().Concat(Enumerable.Range(0, DSIZE).Select(i => "D" + i.ToString("00"))).ToArray();
        }

        protected override string[] Values(DATA d)
        {
            return base.Values(d).Concat(Enumerable.Range(0, DSIZE).Select(i => d.D != null && i < d.D.Length ? d.D[i] ?? "" : "")).ToArray();
        }

        public override DATA Set(DataRow r)
        {
            DATA d = base.Set(r);
            d.D = Enumerable.Range(0, DSIZE).Select(i => v6.srTrim(r["D" + i.ToString("00")])).ToArray();
            return d;
        }

        /// <summary>
        /// Re-orders the weekday blocks of kinds 1, 2 and 5 from weeks starting on VB weekday from to
        /// weeks starting on to (1 = Sunday). The conversion calls (2, 1): the legacy weeks start on
        /// Monday, and it turns the contract lines the same way (ContractImport).
        /// </summary>
        public void PatternEdit(int from, int to, MySqlConnection con)
        {
            int shift = ((to - from) % 7 + 7) % 7;
            foreach (DATA d in ListSub(null, con).Where(x => new[] { 1, 2, 5 }.Contains(v6.intValue(x.P))))
            {
                string[] o = (string[])d.D.Clone();
                for (int i = 0; i < 35; i++) d.D[i] = o[i / 7 * 7 + (i % 7 + shift) % 7];
                PutSub(d, con);
            }
        }

        /// <summary>
        /// Text of a pattern (d = slots from 0), e.g. "毎週 月1,木2"; qty false leaves out the quantities.
        /// </summary>
        public string intoroduceString(int p, string[] d, bool qty)
        {
            Func<int, string> slot = i => WEEK.Substring(i % 7, 1);
            string head;
            int n;
            switch (p)
            {
                case 1: head = "毎週 "; n = 7; break;
                case 2: head = "隔週 "; n = 14; break;
                case 3: head = "毎月 "; n = 31; slot = i => (i + 1) + "日"; break;
                case 4: head = "周期 "; n = 35; slot = i => (i + 1) + "日目"; break;
                case 5: head = "毎月 "; n = 35; slot = i => "第" + (i / 7 + 1) + WEEK.Substring(i % 7, 1); break;
                default: return "";
            }
            Func<int, int, string> part = (a, b) => string.Join(",", Enumerable.Range(a, Math.Max(0, Math.Min(b, d.Length) - a)).Where(i => v6.decimalValue(d[i]) != 0).Select(i => slot(i) + (qty ? v6.srTrim(d[i]) : "")));
            return head + (p == 2 ? part(0, 7) + "/" + part(7, 14) : part(0, n));
        }
    }
}

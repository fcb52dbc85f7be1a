// 商品台帳
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public class _020_db_Item : _020_db_MasterTable<_020_db_Item.DATA>
    {
        public _020_db_Item(_020_db _db) : base(_db, "Item") { }

        /// <summary>
        /// Fields in the order of Set (= the legacy columns _020_Mdb_V3.ItemImport passes). SpareNN:
        /// columns the conversion fills with "".
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string ShortName { get; set; }
            public string UnitCode { get; set; }
            public string MakerCode { get; set; }
            public string ItemClassCode { get; set; }
            public string OldCode { get; set; }
            public string Spare9 { get; set; }
            public string USERCODEINDEX { get; set; }
            /// <summary>print flags: "1" = on, "2" = off</summary>
            public string SeikyuPrn { get; set; }
            public string HonsuPrn { get; set; }
            public string HaitatsuPrn { get; set; }
            /// <summary>sale tax kind, copied to the sale/bill lines: 1 rate1 (reduced) excl., 2 rate2 excl., 3 rate1 incl., 4 rate2 incl.</summary>
            public string Tax { get; set; }
            /// <summary>sale prices 1-5 (Tks.UriTanka 1-5 picks one)</summary>
            public string Tanka1 { get; set; }
            public string Tanka2 { get; set; }
            public string Tanka3 { get; set; }
            public string Tanka4 { get; set; }
            public string Tanka5 { get; set; }
            public string Status { get; set; }
            /// <summary>purchase tax mode: 1 excl., 2 incl., 3 exempt</summary>
            public string STax { get; set; }
            public string STanka { get; set; }
            public string Spare23 { get; set; }
            public string Spare24 { get; set; }
            public string TankaStatus { get; set; }
            public string STanka2 { get; set; }
            public string Spare27 { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
            public string Spare32 { get; set; }
            public string Spare33 { get; set; }
            /// <summary>"2" = monthly fixed item (月極, TsukiGime), else normal</summary>
            public string ItemMode { get; set; }
            /// <summary>base quantity of a monthly item</summary>
            public string defaultvalue { get; set; }
            public string bottleflag { get; set; }
            public string kijyunvalue { get; set; }
            public string suburi1 { get; set; }
            public string suburi2 { get; set; }
            public string suburi3 { get; set; }
            public string suburi4 { get; set; }
            public string suburi5 { get; set; }
            public string serviceflag { get; set; }
            public string bflag_t { get; set; }
            public string miniposuse { get; set; }
            public string pflag { get; set; }
            public string haitatsute { get; set; }
            public string bottleheader { get; set; }
            /// <summary>"1" = basic item of the route sheet (wndItemSearch KIHONONLY)</summary>
            public string dkihon { get; set; }
            public string autokiteiryo { get; set; }
            public string autokiteiryov { get; set; }
            public string autoconv { get; set; }
            public string Spare53 { get; set; }
        }

        public DATA Set(int id, string Code, string Name, string Kana, string ShortName, string UnitCode, string MakerCode, string ItemClassCode, string OldCode, string Spare9,
            string USERCODEINDEX, string SeikyuPrn, string HonsuPrn, string HaitatsuPrn, string Tax, string Tanka1, string Tanka2, string Tanka3, string Tanka4, string Tanka5,
            string Status, string STax, string STanka, string Spare23, string Spare24, string TankaStatus, string STanka2, string Spare27, string ADDCL, string ADDTIME, string EDITCL, string EDITTIME,
            string Spare32, string Spare33, string ItemMode, string defaultvalue, string bottleflag, string kijyunvalue, string suburi1, string suburi2, string suburi3, string suburi4, string suburi5,
            string serviceflag, string bflag_t, string miniposuse, string pflag, string haitatsute, string bottleheader, string dkihon, string autokiteiryo, string autokiteiryov,
            string autoconv, string Spare53)
        {
            return new DATA
            {
                id = id, Code = Code, Name = Name, Kana = Kana, ShortName = ShortName, UnitCode = UnitCode, MakerCode = MakerCode, ItemClassCode = ItemClassCode, OldCode = OldCode, Spare9 = Spare9,
                USERCODEINDEX = USERCODEINDEX, SeikyuPrn = SeikyuPrn, HonsuPrn = HonsuPrn, HaitatsuPrn = HaitatsuPrn, Tax = Tax, Tanka1 = Tanka1, Tanka2 = Tanka2, Tanka3 = Tanka3, Tanka4 = Tanka4, Tanka5 = Tanka5,
                Status = Status, STax = STax, STanka = STanka, Spare23 = Spare23, Spare24 = Spare24, TankaStatus = TankaStatus, STanka2 = STanka2, Spare27 = Spare27, ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME,
                Spare32 = Spare32, Spare33 = Spare33, ItemMode = ItemMode, defaultvalue = defaultvalue, bottleflag = bottleflag, kijyunvalue = kijyunvalue, suburi1 = suburi1, suburi2 = suburi2, suburi3 = suburi3, suburi4 = suburi4, suburi5 = suburi5,
                serviceflag = serviceflag, bflag_t = bflag_t, miniposuse = miniposuse, pflag = pflag, haitatsute = haitatsute, bottleheader = bottleheader, dkihon = dkihon, autokiteiryo = autokiteiryo, autokiteiryov = autokiteiryov,
                autoconv = autoconv, Spare53 = Spare53
            };
        }

        /// <summary>
        /// New item: flags and tax modes as the conversion sets them (tax from the shop settings).
        /// </summary>
        public override DATA Init()
        {
            DATA d = base.Init();
            int tax = v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "TAXMODE"));
            int stax = v6.intValue(db.Sys.GetValue(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "STAXMODE"));
            d.Tax = (tax < 1 || tax > 3 ? 1 : tax).ToString();
            d.STax = (stax < 1 || stax > 3 ? 1 : stax).ToString();
            d.SeikyuPrn = d.HonsuPrn = d.HaitatsuPrn = d.Status = d.TankaStatus = d.ItemMode = "1";
            return d;
        }

        /// <summary>
        /// A new database starts without items (nothing to seed).
        /// </summary>
        public void Initialize(MySqlConnection con) { }

        public string GetMaker(string code) { return Get(code)?.MakerCode ?? ""; }
        public string GetItemClass(string code) { return Get(code)?.ItemClassCode ?? ""; }

        /// <summary>
        /// Unit name of the item; the legacy Tani column may hold the name itself, then that is returned.
        /// </summary>
        public string GetUnit(string code)
        {
            string u = Get(code)?.UnitCode ?? "";
            return db.Unit.EnabledCheck(u) ? db.Unit.GetName(u) : u;
        }

        /// <summary>
        /// Contracts keep the item id (ItemIndex, as the conversion writes it).
        /// </summary>
        public string GetCodeFromIndex(object index)
        {
            int id = v6.intValue(index);
            return Cache().FirstOrDefault(x => x.id == id)?.Code ?? "";
        }

        public int GetTaxMode(string code) { return v6.intValue(Get(code)?.Tax); }
        public int GetShiireTaxMode(string code) { return v6.intValue(Get(code)?.STax); }
        public bool TsukiGime(string code) { return v6.intValue(Get(code)?.ItemMode) == 2; }

        public bool GetHaitatsuPrn(string code)
        {
            DATA d = Get(code);
            return d == null || v6.intValue(d.HaitatsuPrn) != 2;
        }

        /// <summary>
        /// Sale price for a customer: Tks.UriTanka 1-5 = Tanka1-5, 6 = its price file (ItemTanka
        /// UriTankaCode; Tanka1 when the file has no price for the item).
        /// </summary>
        public decimal GetTanka(string itemCode, string tksCode)
        {
            DATA d = Get(itemCode);
            if (d == null) return 0;
            _020_db_Tks.DATA t = db.Tks.Get(tksCode);
            int u = t == null ? 1 : v6.intValue(t.UriTanka);
            if (u == 6)
            {
                string s = db.ItemTanka.GetTanka(t.UriTankaCode, itemCode);
                if (s.Length > 0) return v6.decimalValue(s);
            }
            string[] k = { d.Tanka1, d.Tanka2, d.Tanka3, d.Tanka4, d.Tanka5 };
            return v6.decimalValue(k[u >= 1 && u <= 5 ? u - 1 : 0]);
        }
    }
}

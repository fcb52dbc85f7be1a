// 担当者台帳
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// Staff master; unlike the other masters here, Enabled is a bool rather than a "1"/"2" string,
    /// and there is no Initialize, so no staff record is seeded.
    /// </summary>
    public class _020_db_Staff : _020_db_MasterTable<_020_db_Staff.DATA>
    {
        public _020_db_Staff(_020_db _db) : base(_db, "Staff") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Kana { get; set; }
            public string ShortName { get; set; }
            public bool Enabled { get; set; }
            /// <summary>
            /// Read by GetDefaultCode; any number of records may carry "1", so the choice falls on
            /// the latest EDITTIME, then on the highest id; with none marked the code is empty.
            /// </summary>
            public string Default { get; set; }
            public string Color { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
        }

        /// <summary>
        /// Builds a record from arguments in DATA's property order, Enabled passed as a bool.
        /// </summary>
        public DATA Set(int id, string Code, string Name, string Kana, string ShortName, bool Enabled, string Default, string Color,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME)
        {
            return new DATA { id = id, Code = Code, Name = Name, Kana = Kana, ShortName = ShortName, Enabled = Enabled, Default = Default, Color = Color,
                ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME };
        }

        /// <summary>
        /// Takes the blank record of the base table and switches Enabled on, so a new staff record
        /// starts enabled.
        /// </summary>
        public override DATA Init()
        {
            DATA d = base.Init();
            d.Enabled = true;
            return d;
        }

        // several marked "1" (the window does not unmark the others): the one saved last
        public string GetDefaultCode() { return List().Where(x => x.Default == "1").OrderByDescending(x => x.EDITTIME).ThenByDescending(x => x.id).FirstOrDefault()?.Code ?? ""; }
    }
}

// 長期休暇代替 (期間・コース範囲で、商品C1 I1本をC2 I2本に換えて配達日HDateに届ける)
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Header rows are kept in LongVacation, and their replacement lines in LongVacationSub, whose
    /// refid is the header id. Each line stores copies of the header's Code, dates and course range
    /// next to its own item pair.
    /// </summary>
    public class _020_db_LongVacation : _020_db_MasterTable<_020_db_LongVacation.DATA>
    {
        public const string TABLESUB = "LongVacationSub";

        public _020_db_LongVacation(_020_db _db) : base(_db, "LongVacation") { }

        /// <summary>
        /// Header: fields in the order of Set (= the legacy KansanIndex columns _020_Mdb_V3.LongVacationImport passes).
        /// </summary>
        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Memo { get; set; }
            /// <summary>vacation from Date1 to Date2 (yyyy/MM/dd, both included)</summary>
            public string Date1 { get; set; }
            public string Date2 { get; set; }
            /// <summary>day the replacement items are delivered</summary>
            public string HDate { get; set; }
            /// <summary>delivery course code range ("" = open side)</summary>
            public string Course1 { get; set; }
            public string Course2 { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
            /// <summary>
            /// A public field, not a property, so the base class never maps it to a header column.
            /// ListSub and GetSub fill it from LongVacationSub.
            /// </summary>
            public List<DATASUB> sub = new List<DATASUB>();
        }

        /// <summary>one replacement line (the header's values repeated): item C1 (name N1, qty I1) becomes C2 (N2, I2)</summary>
        public class DATASUB
        {
            public int id, refid;
            public string Code, Date1, Date2, HDate, Course1, Course2, C1, N1, I1, C2, N2, I2;
        }

        public DATA Set(int id, string Code, string Memo, string Date1, string Date2, string HDate, string Course1, string Course2,
            string ADDCL, string ADDTIME, string EDITCL, string EDITTIME, List<DATASUB> sub)
        {
            return new DATA { id = id, Code = Code, Memo = Memo, Date1 = Date1, Date2 = Date2, HDate = HDate, Course1 = Course1, Course2 = Course2,
                ADDCL = ADDCL, ADDTIME = ADDTIME, EDITCL = EDITCL, EDITTIME = EDITTIME, sub = sub };
        }

        public DATASUB SetSub(int id, int refid, string Code, string Date1, string Date2, string HDate, string Course1, string Course2,
            string C1, string N1, string I1, string C2, string N2, string I2)
        {
            return new DATASUB { id = id, refid = refid, Code = Code, Date1 = Date1, Date2 = Date2, HDate = HDate, Course1 = Course1, Course2 = Course2,
                C1 = C1, N1 = N1, I1 = I1, C2 = C2, N2 = N2, I2 = I2 };
        }

        /// <summary>
        /// Fixes both the column order of LongVacationSub and the order of the values Stored binds.
        /// Stored's value array starts at Code because refid is bound separately, so an entry added
        /// here must also be added there in the same position.
        /// </summary>
        static readonly string[] SUBCOLUMNS = { "refid", "Code", "Date1", "Date2", "HDate", "Course1", "Course2", "C1", "N1", "I1", "C2", "N2", "I2" };

        public override string CreateQuery()
        {
            // Skip(1) drops refid, which is declared as int beforehand. Every other column is
            // varchar(255).
            return base.CreateQuery() + "CREATE TABLE IF NOT EXISTS " + TABLESUB + " (id int AUTO_INCREMENT,refid int," +
                string.Concat(SUBCOLUMNS.Skip(1).Select(c => c + " varchar(255),")) + "PRIMARY KEY(id));";
        }

        /// <summary>
        /// This hides the base RemoveAll instead of overriding it, so a call made through a
        /// _020_db_MasterTable reference truncates only the header table. The base call also clears
        /// the cache.
        /// </summary>
        public new void RemoveAll(MySqlConnection con)
        {
            base.RemoveAll(con);
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLESUB + ";", con);
        }

        /// <summary>
        /// Stores d with its lines (conversion); returns the new id.
        /// </summary>
        public int Add(DATA d, MySqlConnection con)
        {
            // Writes straight on con through AddSub. That skips CheckCode, the ADD/EDIT stamping
            // and the cache update that the base Add does, so Sync is needed before Find sees the
            // record.
            return ((DATA)AddSub(d, con)).id;
        }

        // the lines are rewritten with the header (they repeat its values)
        protected override void Stored(int id, DATA d, MySqlConnection con)
        {
            // Old lines are deleted so that an update replaces them. The header values come from
            // d, not from the line, so Code, dates and courses already in a DATASUB are
            // overwritten by the header's on every write.
            Removed(id, con);
            foreach (DATASUB s in d.sub)
            {
                using (var cmd = new MySqlCommand("INSERT INTO " + TABLESUB + " (" + string.Join(",", SUBCOLUMNS) + ") VALUES (@" + string.Join(",@", SUBCOLUMNS) + ")", con))
                {
                    // v[i - 1] pairs with SUBCOLUMNS[i], because refid sits at index 0 and is
                    // bound on the next line. Null values are written as "".
                    string[] v = { d.Code, d.Date1, d.Date2, d.HDate, d.Course1, d.Course2, s.C1, s.N1, s.I1, s.C2, s.N2, s.I2 };
                    cmd.Parameters.AddWithValue("@refid", id);
                    for (int i = 1; i < SUBCOLUMNS.Length; i++) cmd.Parameters.AddWithValue("@" + SUBCOLUMNS[i], v[i - 1] ?? "");
                    cmd.ExecuteNonQuery();
                }
            }
        }

        protected override void Removed(int id, MySqlConnection con)
        {
            using (var cmd = new MySqlCommand("DELETE FROM " + TABLESUB + " WHERE refid=@refid", con))
            {
                cmd.Parameters.AddWithValue("@refid", id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// A refid of 0 or less reads every line. ORDER BY id returns the lines in the order they
        /// were inserted.
        /// </summary>
        List<DATASUB> Subs(int refid, MySqlConnection con)
        {
            var l = new List<DATASUB>();
            using (var dt = new DataTable())
            using (var da = new MySqlDataAdapter("SELECT * FROM " + TABLESUB + (refid > 0 ? " WHERE refid=@refid" : "") + " ORDER BY id", con))
            {
                da.SelectCommand.Parameters.AddWithValue("@refid", refid);
                da.Fill(dt);
                foreach (DataRow r in dt.Rows)
                {
                    l.Add(SetSub(v6.intValue(r["id"]), v6.intValue(r["refid"]), v6.srTrim(r["Code"]), v6.srTrim(r["Date1"]), v6.srTrim(r["Date2"]), v6.srTrim(r["HDate"]),
                        v6.srTrim(r["Course1"]), v6.srTrim(r["Course2"]), v6.srTrim(r["C1"]), v6.srTrim(r["N1"]), v6.srTrim(r["I1"]), v6.srTrim(r["C2"]), v6.srTrim(r["N2"]), v6.srTrim(r["I2"])));
                }
            }
            return l;
        }

        public override List<DATA> ListSub(object obj, MySqlConnection con)
        {
            List<DATA> l = base.ListSub(obj, con);
            // One query loads all lines, and each header then takes its own by refid in memory.
            // Headers with no lines get an empty list.
            List<DATASUB> s = Subs(0, con);
            foreach (DATA d in l) d.sub = s.Where(x => x.refid == d.id).ToList();
            return l;
        }

        public override DATA GetSub(int id, MySqlConnection con)
        {
            DATA d = base.GetSub(id, con);
            // When the header does not exist, the lines are not read and null is returned.
            if (d != null) d.sub = Subs(id, con);
            return d;
        }

        /// <summary>
        /// The replacement that covers date for the delivery course, null if none (cached: Sync first).
        /// </summary>
        public DATA Find(string date, string course)
        {
            // List() sorts the cache by code, so when several replacements cover the same date and
            // course, the first in that order is returned.
            return List().FirstOrDefault(x => _020_db_TempClose.Covers(v6, x.Date1, x.Date2, x.Course1, x.Course2, date, course));
        }
    }
}

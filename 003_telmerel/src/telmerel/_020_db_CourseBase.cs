// コース1～8の名称・種別(配達/集金)・色
using System.Data;
using System.Drawing;
using System.Linq;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Holds the eight course slots (name, kind and colour) in memory. The getters only read the
    /// in-memory array, and Sync is the only step that refreshes it from the CourseBase table.
    /// </summary>
    public class _020_db_CourseBase
    {
        public const string TABLE = "CourseBase";
        _020_db db;
        _900_VB6Modules v6;
        // the 8 slots; defaults until Sync reads the table (Sys.Initialize asks before any Sync)
        DATA[] data;

        /// <summary>slot kind; stored as its number (also DELINAVI.hskubun); NONE = slot not used</summary>
        public enum TYPE { NONE = 0, HAITATSU = 1, SYUKIN = 2 }

        /// <summary>one row of the TPW route sheet (wndJyunro_Tpw D[]): customer, base item, remarks, delivery (H) and collection (K) items 0-2</summary>
        public class JyunroListDType
        {
            public string TksCode { get; set; }
            public string KihonCode { get; set; }
            public string KihonName { get; set; }
            public string Bikou1 { get; set; }
            public string Bikou2 { get; set; }
            public string YouBi { get; set; }
            public int HEdit { get; set; }
            public string[] HCode { get; set; }
            public string[] HName { get; set; }
            public string[] HCount { get; set; }
            public string[] KCode { get; set; }
            public string[] KName { get; set; }
            public string[] KCount { get; set; }
            public string[] HKInputDate { get; set; }
        }

        /// <summary>
        /// One slot as stored. Type keeps the varchar text of the column, and CourseTypeGet turns
        /// it into a TYPE.
        /// </summary>
        class DATA
        {
            public int id;
            public int CourseNo;
            public string Name, Type, Color;
        }

        /// <summary>
        /// The defaults are loaded here so that NameGet, CourseTypeGet and ColorGet already answer
        /// before the first Sync has run.
        /// </summary>
        public _020_db_CourseBase(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
            data = Defaults();
        }

        // slot 1 delivery, slot 2 collection (the legacy Course / Course2 tables), the rest unused
        DATA[] Defaults()
        {
            // Worked trace: i = 0 gives "配達コース" with Type "1", i = 1 gives "集金コース" with Type "2",
            // and i = 4 gives "コース5" with Type "0" (NONE). Colour is empty for every slot, so
            // ColorGet returns white.
            return Enumerable.Range(0, 8).Select(i => new DATA { CourseNo = i, Name = i == 0 ? "配達コース" : i == 1 ? "集金コース" : "コース" + (i + 1), Type = (i < 2 ? i + 1 : 0).ToString(), Color = "" }).ToArray();
        }

        /// <summary>
        /// Returns only the SQL text, which the caller runs. CourseNo has no unique key, so the
        /// table can hold two rows for one slot.
        /// </summary>
        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT,CourseNo int,Name varchar(50),Type varchar(2),Color varchar(10)," +
                "ADDCL varchar(10),ADDTIME varchar(30),EDITCL varchar(10),EDITTIME varchar(30),PRIMARY KEY(id));";
        }

        public void Initialize(MySqlConnection con)
        {
            // Seeds only an empty table. If even one row exists, nothing is inserted, and any slot
            // without a row later takes its default in Sync.
            if (db.MySql.RecordCount(TABLE, con) > 0) return;
            foreach (DATA d in Defaults())
            {
                // @CL and @TIME each fill two columns, so a seeded row gets the same client number
                // and time for both its ADD and EDIT stamps.
                using (var cmd = new MySqlCommand("INSERT INTO " + TABLE + " (CourseNo,Name,Type,Color,ADDCL,ADDTIME,EDITCL,EDITTIME) VALUES (@CourseNo,@Name,@Type,@Color,@CL,@TIME,@CL,@TIME)", con))
                {
                    cmd.Parameters.AddWithValue("@CourseNo", d.CourseNo);
                    cmd.Parameters.AddWithValue("@Name", d.Name);
                    cmd.Parameters.AddWithValue("@Type", d.Type);
                    cmd.Parameters.AddWithValue("@Color", d.Color);
                    cmd.Parameters.AddWithValue("@CL", db.ClientNo.ToString());
                    cmd.Parameters.AddWithValue("@TIME", v6.timeNow());
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// True when the 8 slots are held (always: the defaults stand in until Sync).
        /// </summary>
        public bool InitializeCheck()
        {
            return data.Length == 8;
        }

        public void Sync(MySqlConnection con)
        {
            // Starts from the defaults, so a slot with no row in the table keeps its default name
            // and type.
            DATA[] x = Defaults();
            using (var dt = new DataTable())
            using (var da = new MySqlDataAdapter("SELECT * FROM " + TABLE + " ORDER BY id", con))
            {
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows)
                {
                    // Rows whose CourseNo is outside 0..7 are skipped. When two rows share a
                    // CourseNo, the rows come in id order, so the later one wins: for rows with
                    // ids 4 and 9 on slot 3, id 9 is kept.
                    int i = v6.intValue(dr["CourseNo"]);
                    if (i >= 0 && i < 8) x[i] = new DATA { id = v6.intValue(dr["id"]), CourseNo = i, Name = v6.srTrim(dr["Name"]), Type = v6.srTrim(dr["Type"]), Color = v6.srTrim(dr["Color"]) };
                }
            }
            // The array is replaced only after every row has been read, so if Fill throws, the
            // previous slots stay in place.
            data = x;
        }

        /// <summary>
        /// An out-of-range courseNo gets a blank, unused slot instead of an exception. For example,
        /// courseNo 8 gives Name "", Type "0" and the default colour.
        /// </summary>
        DATA Slot(int courseNo) { return courseNo >= 0 && courseNo < 8 ? data[courseNo] : new DATA { CourseNo = courseNo, Name = "", Type = "0", Color = "" }; }

        public TYPE CourseTypeGet(int courseNo)
        {
            int t = v6.intValue(Slot(courseNo).Type);
            // Any stored number other than 1 or 2, for example 3, is treated as NONE.
            return t == 1 || t == 2 ? (TYPE)t : TYPE.NONE;
        }

        /// <summary>
        /// Gives "" for a courseNo outside 0..7.
        /// </summary>
        public string NameGet(int courseNo) { return Slot(courseNo).Name; }

        /// <summary>slot colour ("#RRGGBB"); white when not set</summary>
        public Color ColorGet(int courseNo) { return v6.rgbFromStr(Slot(courseNo).Color, Color.White); }
    }
}

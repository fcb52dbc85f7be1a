// 配食休日 (曜日ごとの休み + 休日の日付)、1件 (id 1) だけ
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Keeps one header row (id plus weekday flags W0-W6) and its dated holidays in HolidaySub,
    /// linked by refid. Sync or Add fill the in-memory copy, and Get waits until one of them has
    /// done so.
    /// </summary>
    public class _020_db_Holiday
    {
        public const string TABLE = "Holiday";
        public const string TABLESUB = "HolidaySub";
        _020_db db;
        _900_VB6Modules v6;
        DATA data;
        /// <summary>
        /// Set only by Sync or Add. Until then Get keeps waiting, even though data already holds
        /// the placeholder.
        /// </summary>
        bool loadcomplete = false;

        public _020_db_Holiday(_020_db _db)
        {
            db = _db;
            v6 = _db.v6;
            // The placeholder is id 1 with no weekday marked and no dates.
            data = Set(1, false, false, false, false, false, false, false, new List<DATASUB>());
        }

        public class DATA
        {
            public int id;
            /// <summary>weekday holidays, index 0 = Sunday … 6 = Saturday</summary>
            public bool[] Week;
            public List<DATASUB> sub;
        }

        public class DATASUB
        {
            public int Index;
            /// <summary>yyyy/MM/dd</summary>
            public string Day;
        }

        public DATA Set(int id, bool w0, bool w1, bool w2, bool w3, bool w4, bool w5, bool w6, List<DATASUB> sub)
        {
            // The arguments w0..w6 map to Week[0..6] in the order given.
            return new DATA { id = id, Week = new[] { w0, w1, w2, w3, w4, w5, w6 }, sub = sub };
        }

        public DATASUB SetSub(int index, string day)
        {
            // A string that parses as a date goes through v6.dateSpan with a zero offset. Any
            // other string is stored exactly as given.
            return new DATASUB { Index = index, Day = v6.isDate(day) ? v6.dateSpan(day, 0) : day };
        }

        public string CreateQuery()
        {
            // Two statements in one string. The refid of HolidaySub points to Holiday.id, but no
            // foreign key enforces it.
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int,W0 varchar(2),W1 varchar(2),W2 varchar(2),W3 varchar(2),W4 varchar(2),W5 varchar(2),W6 varchar(2),PRIMARY KEY(id));" +
                "CREATE TABLE IF NOT EXISTS " + TABLESUB + " (id int AUTO_INCREMENT,refid int,DayIndex int,Day varchar(10),PRIMARY KEY(id));";
        }

        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE + ";TRUNCATE TABLE " + TABLESUB + ";", con);
        }

        public void Sync(MySqlConnection con)
        {
            // If the Holiday table is empty, these defaults stand, and id 1 is still used to look
            // up the dated rows.
            DATA d = Set(1, false, false, false, false, false, false, false, new List<DATASUB>());
            using (var dt = new DataTable())
            using (var da = new MySqlDataAdapter("SELECT * FROM " + TABLE + " ORDER BY id", con))
            {
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // Only the first row in id order is read; any further header rows are ignored.
                    d.id = v6.intValue(dt.Rows[0]["id"]);
                    // A weekday counts as a holiday only when its column is 1. Add writes "2" for
                    // a day off, and every other value also reads as false.
                    for (int i = 0; i < 7; i++) d.Week[i] = v6.intValue(dt.Rows[0]["W" + i]) == 1;
                }
            }
            using (var dt = new DataTable())
            using (var da = new MySqlDataAdapter("SELECT * FROM " + TABLESUB + " WHERE refid=@refid ORDER BY Day", con))
            {
                da.SelectCommand.Parameters.AddWithValue("@refid", d.id);
                da.Fill(dt);
                foreach (DataRow dr in dt.Rows) d.sub.Add(SetSub(v6.intValue(dr["DayIndex"]), v6.srTrim(dr["Day"])));
            }
            data = d;
            // The flag is set after data, so Get returns the loaded copy and not the placeholder.
            loadcomplete = true;
        }

        /// <summary>
        /// The stored holidays (waits for the first Sync).
        /// </summary>
        public DATA Get()
        {
            // Polls every 10 ms and calls DoEvents, so other queued UI events can run while it
            // waits. If neither Sync nor Add ever runs, this never returns.
            while (loadcomplete == false)
            {
                Application.DoEvents();
                v6.sleep(10);
            }
            return data;
        }

        /// <summary>
        /// True when date (yyyy/MM/dd) is a delivery holiday: its weekday is marked or the date is listed.
        /// </summary>
        public bool chk(string date)
        {
            DATA d = Get();
            // A negative weekday number skips the weekday test and only the date list is checked.
            // Days match as exact strings, so a date written without leading zeros does not match
            // a stored zero-padded one.
            int w = v6.getWeekDayNumber(date);
            return (w >= 0 && d.Week[w]) || d.sub.Any(x => x.Day.Equals(date));
        }

        /// <summary>
        /// Replaces the stored holidays with d (header + dates); returns its id.
        /// </summary>
        public int Add(DATA d, MySqlConnection con)
        {
            // Both tables are emptied first, so afterwards they hold only the header and dates of
            // d.
            db.MySql.ExecuteNonQuery("DELETE FROM " + TABLE + ";DELETE FROM " + TABLESUB + ";", con);
            using (var cmd = new MySqlCommand("INSERT INTO " + TABLE + " (id,W0,W1,W2,W3,W4,W5,W6) VALUES (@id,@W0,@W1,@W2,@W3,@W4,@W5,@W6)", con))
            {
                cmd.Parameters.AddWithValue("@id", d.id);
                // true is written as "1" and false as "2", which Sync reads back with its == 1
                // test.
                for (int i = 0; i < 7; i++) cmd.Parameters.AddWithValue("@W" + i, d.Week[i] ? "1" : "2");
                cmd.ExecuteNonQuery();
            }
            foreach (DATASUB s in d.sub)
            {
                using (var cmd = new MySqlCommand("INSERT INTO " + TABLESUB + " (refid,DayIndex,Day) VALUES (@refid,@DayIndex,@Day)", con))
                {
                    // Each dated row carries d.id as refid, so Sync finds it under this header.
                    cmd.Parameters.AddWithValue("@refid", d.id);
                    cmd.Parameters.AddWithValue("@DayIndex", s.Index);
                    cmd.Parameters.AddWithValue("@Day", s.Day);
                    cmd.ExecuteNonQuery();
                }
            }
            // The cache is updated directly, so no new Sync is needed for chk to see the change.
            data = d;
            loadcomplete = true;
            return d.id;
        }

        /// <summary>
        /// Stores d (Add) behind the wait window; false when it failed.
        /// </summary>
        public bool Put(DATA d, IWin32Window f)
        {
            _400_MySql.MySql.WNDSQL w = db.MySql.Execute("登録中･･･", d, (o, con) => Add((DATA)o, con), f);
            // Success needs both an OK status and a non-null returned object.
            return w.Status == _400_MySql.MySql.WNDSQLSTATUS.OK && w.Obj != null;
        }
    }
}

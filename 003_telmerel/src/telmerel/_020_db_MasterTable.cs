// 台帳（コード付きマスタ）の共通部分
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _400_MySql;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Table of one record per Code with an in-memory copy (Sync) and the add/change/delete calls of
    /// _020_db_Tks. Columns are the public string/int/bool properties of D except id (all varchar,
    /// bool stored "1"/"2"); D needs int id and string Code.
    /// </summary>
    public abstract class _020_db_MasterTable<D> where D : class, new()
    {
        protected _020_db db;
        protected _900_VB6Modules v6;
        public string TABLE;
        protected List<D> data = new List<D>();
        bool updatestop = false;
        bool loadcomplete = false;
        static readonly PropertyInfo[] props = typeof(D).GetProperties().Where(p => p.Name != "id" && (p.PropertyType == typeof(string) || p.PropertyType == typeof(int) || p.PropertyType == typeof(bool))).ToArray();

        protected _020_db_MasterTable(_020_db _db, string table)
        {
            db = _db;
            v6 = _db.v6;
            TABLE = table;
        }

        static readonly PropertyInfo pid = typeof(D).GetProperty("id"), pcode = typeof(D).GetProperty("Code");
        public int Id(D d) { return (int)pid.GetValue(d); }
        public string Code(D d) { return (string)pcode.GetValue(d) ?? ""; }

        /// <summary>
        /// Blank record (strings "", Default "2" = not the default record).
        /// </summary>
        public virtual D Init()
        {
            D d = new D();
            foreach (PropertyInfo p in props.Where(x => x.PropertyType == typeof(string))) p.SetValue(d, p.Name == "Default" ? "2" : "");
            return d;
        }

        /// <summary>
        /// Blank record with the next free code (F1:新規 of the master windows).
        /// </summary>
        public D InitNew()
        {
            D d = Init();
            pcode.SetValue(d, NewCode());
            return d;
        }

        protected virtual string[] Columns() { return props.Select(p => p.Name).ToArray(); }
        protected virtual string[] Values(D d)
        {
            return props.Select(p =>
            {
                object o = p.GetValue(d);
                return o is bool ? ((bool)o ? "1" : "2") : (o ?? "").ToString();
            }).ToArray();
        }
        public virtual D Set(DataRow r)
        {
            D d = new D();
            pid.SetValue(d, v6.intValue(r["id"]));
            foreach (PropertyInfo p in props)
            {
                string s = v6.srTrim(r[p.Name]);
                p.SetValue(d, p.PropertyType == typeof(int) ? (object)v6.intValue(s) : p.PropertyType == typeof(bool) ? (object)(v6.intValue(s) == 1) : s);
            }
            return d;
        }

        public void Create(MySqlConnection con) { db.MySql.ExecuteNonQuery(CreateQuery(), con); }
        public virtual string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT," + string.Concat(Columns().Select(c => "`" + c + "` varchar(255),")) + "PRIMARY KEY(id));";
        }

        /// <summary>
        /// Adds the columns of the current record shape that an older table lacks.
        /// </summary>
        public void Alter(MySqlConnection con)
        {
            string[] have = db.MySql.Columns(TABLE, con).Select(c => c.name).ToArray();
            string q = string.Concat(Columns().Where(c => !have.Contains(c)).Select(c => "ALTER TABLE " + TABLE + " ADD `" + c + "` varchar(255);"));
            if (have.Length > 0 && q.Length > 0) db.MySql.ExecuteNonQuery(q, con);
        }

        /// <summary>
        /// Literal INSERT for the batches of the legacy conversion (callers concatenate the text).
        /// </summary>
        public string AddQuery(D d)
        {
            return "INSERT INTO " + TABLE + " (id," + string.Join(",", Columns().Select(c => "`" + c + "`")) + ") VALUES (" + Id(d) + "," + string.Join(",", Values(d).Select(v => "'" + v6.sqlDD(v) + "'")) + ");";
        }

        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE + ";", con);
            data = new List<D>();
        }

        public virtual List<D> ListSub(object obj, MySqlConnection con)
        {
            List<D> ret = new List<D>();
            using (DataTable dt = new DataTable())
            {
                using (MySqlDataAdapter adt = new MySqlDataAdapter("SELECT * FROM " + TABLE + " ORDER BY id", con))
                {
                    adt.Fill(dt);
                    foreach (DataRow dr in dt.Rows) ret.Add(Set(dr));
                }
            }
            return ret;
        }

        public virtual void Sync(MySqlConnection con)
        {
            updatestop = false;
            List<D> x = ListSub(null, con);
            if (updatestop == false) data = x;
            loadcomplete = true;
        }

        /// <summary>
        /// The cached records; waits (pumping messages) until the first Sync.
        /// </summary>
        protected List<D> Cache()
        {
            while (loadcomplete == false)
            {
                Application.DoEvents();
                v6.sleep(10);
            }
            return data;
        }

        /// <summary>
        /// Cached records in code order.
        /// </summary>
        public List<D> List()
        {
            return Cache().OrderBy(x => v6.getINDEXKETA(Code(x))).ThenBy(x => Code(x)).ToList();
        }

        public D Get(string code)
        {
            string c = v6.srTrim(code);
            return Cache().FirstOrDefault(x => Code(x).Equals(c));
        }

        public bool EnabledCheck(string code) { return Get(code) != null; }

        static readonly PropertyInfo pname = typeof(D).GetProperty("Name"), pshort = typeof(D).GetProperty("ShortName");
        /// <summary>Name / ShortName of the record of the code, "" when there is none.</summary>
        public string GetName(string code) { return Text(pname, Get(code)); }
        public string GetShortName(string code) { return Text(pshort, Get(code)); }
        static string Text(PropertyInfo p, D d) { return d == null ? "" : (string)p.GetValue(d) ?? ""; }

        /// <summary>
        /// Seeds the given records into an empty table (Initialize of the tables with defaults).
        /// </summary>
        protected void Seed(MySqlConnection con, params D[] rows)
        {
            if (db.MySql.RecordCount(TABLE, con) == 0) db.MySql.ExecuteNonQuery(string.Concat(rows.Select(AddQuery)), con);
        }

        /// <summary>
        /// "" when d may be stored; otherwise the message (empty code, or a code another record has).
        /// </summary>
        public string CheckCode(D d)
        {
            if (Code(d).Length == 0) return "コードを入力してください。";
            if (Cache().Any(x => Code(x).Equals(Code(d)) && Id(x) != Id(d))) return "コード[" + Code(d) + "]は既に登録されています。";
            return "";
        }

        public string NewCode()
        {
            return (Cache().Select(x => v6.intValue(Code(x))).DefaultIfEmpty(0).Max() + 1).ToString();
        }

        void Stamp(D d, bool add)
        {
            foreach (string n in add ? new[] { "ADDCL", "EDITCL" } : new[] { "EDITCL" }) typeof(D).GetProperty(n)?.SetValue(d, db.ClientNo.ToString());
            foreach (string n in add ? new[] { "ADDTIME", "EDITTIME" } : new[] { "EDITTIME" }) typeof(D).GetProperty(n)?.SetValue(d, v6.timeNow());
        }

        D Exec(string msg, D d, MySqlWnd.Proc p, IWin32Window f)
        {
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute(msg, d, p, f);
            return r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK ? (D)r.Obj : null;
        }

        /// <summary>
        /// Stores a new record; returns it with its id, or null when CheckCode refuses it or the write fails.
        /// </summary>
        public D Add(D d, IWin32Window f)
        {
            if (CheckCode(d).Length > 0) return null;
            Stamp(d, true);
            D d2 = Exec("登録中･･･", d, AddSub, f);
            if (d2 != null)
            {
                data.Add(d2);
                updatestop = true;
            }
            return d2;
        }

        public object AddSub(object obj, MySqlConnection con)
        {
            string[] c = Columns(), v = Values((D)obj);
            using (MySqlCommand cmd = new MySqlCommand("INSERT INTO " + TABLE + " (" + string.Join(",", c.Select(x => "`" + x + "`")) + ") VALUES (" + string.Join(",", c.Select(x => "@" + x)) + ")", con))
            {
                for (int i = 0; i < c.Length; i++) cmd.Parameters.AddWithValue("@" + c[i], v[i]);
                cmd.ExecuteNonQuery();
                int id = (int)cmd.LastInsertedId;
                Stored(id, (D)obj, con);
                return GetSub(id, con);
            }
        }

        /// <summary>
        /// Rewrites a stored record (by id); returns it, or null when refused or failed.
        /// </summary>
        public D Put(D d, IWin32Window f)
        {
            if (CheckCode(d).Length > 0) return null;
            Stamp(d, false);
            D d2 = Exec("更新中･･･", d, PutSub, f);
            if (d2 != null)
            {
                int i = data.FindIndex(x => Id(x) == Id(d2));
                if (i >= 0) data[i] = d2; else data.Add(d2);
                updatestop = true;
            }
            return d2;
        }

        public object PutSub(object obj, MySqlConnection con)
        {
            D d = (D)obj;
            string[] c = Columns(), v = Values(d);
            using (MySqlCommand cmd = new MySqlCommand("UPDATE " + TABLE + " SET " + string.Join(",", c.Select(x => "`" + x + "`=@" + x)) + " WHERE id=@id", con))
            {
                for (int i = 0; i < c.Length; i++) cmd.Parameters.AddWithValue("@" + c[i], v[i]);
                cmd.Parameters.AddWithValue("@id", Id(d));
                cmd.ExecuteNonQuery();
            }
            Stored(Id(d), d, con);
            return GetSub(Id(d), con);
        }

        /// <summary>
        /// Deletes the record; returns it, or null when nothing was deleted.
        /// </summary>
        public D Remove(D d, IWin32Window f)
        {
            D d2 = Exec("削除中･･･", d, RemoveSub, f);
            if (d2 != null)
            {
                data.RemoveAll(x => Id(x) == Id(d2));
                updatestop = true;
            }
            return d2;
        }

        public object RemoveSub(object obj, MySqlConnection con)
        {
            D d = GetSub(Id((D)obj), con);
            if (d == null) return null;
            using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + TABLE + " WHERE id=@id", con))
            {
                cmd.Parameters.AddWithValue("@id", Id(d));
                cmd.ExecuteNonQuery();
            }
            Removed(Id(d), con);
            return d;
        }

        public virtual D GetSub(int id, MySqlConnection con)
        {
            using (DataTable dt = new DataTable())
            {
                using (MySqlDataAdapter adt = new MySqlDataAdapter("SELECT * FROM " + TABLE + " WHERE id=@id", con))
                {
                    adt.SelectCommand.Parameters.AddWithValue("@id", id);
                    adt.Fill(dt);
                }
                return dt.Rows.Count > 0 ? Set(dt.Rows[0]) : null;
            }
        }

        /// <summary>Hooks for tables with dependent rows (run inside the write).</summary>
        protected virtual void Stored(int id, D d, MySqlConnection con) { }
        protected virtual void Removed(int id, MySqlConnection con) { }
    }
}

// 単価ファイル（得意先の売上単価が 6 のときに使う商品ごとの単価）
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Header rows go to ItemTanka through the base class. Per-item prices live in ItemTankaSub
    /// rows whose refid is the header id, and the overrides below load and rewrite them inside the
    /// same reads and writes.
    /// </summary>
    public class _020_db_ItemTanka : _020_db_MasterTable<_020_db_ItemTanka.DATA>
    {
        public const string TABLESUB = "ItemTankaSub";
        public _020_db_ItemTanka(_020_db _db) : base(_db, "ItemTanka") { }

        public class DATA
        {
            public int id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string ADDCL { get; set; }
            public string ADDTIME { get; set; }
            public string EDITCL { get; set; }
            public string EDITTIME { get; set; }
            /// <summary>price per item code (rows of ItemTankaSub, refid = id); only non-empty prices are stored</summary>
            public Dictionary<string, string> Sub { get; set; } = new Dictionary<string, string>();
        }

        public override string CreateQuery()
        {
            // The sub table's statement is appended to the header's, so Create makes both tables
            // in one batch. Prices are kept as text, like the header columns.
            return base.CreateQuery() + "CREATE TABLE IF NOT EXISTS " + TABLESUB + " (id int AUTO_INCREMENT,refid int,ItemCode varchar(255),Tanka varchar(255),PRIMARY KEY(id));";
        }

        /// <summary>
        /// Price of the item in price file code, "" when none.
        /// </summary>
        public string GetTanka(string code, string itemCode)
        {
            string s;
            // Get searches the cache, so this waits for the first Sync and sees only synced or
            // locally added records. An unknown file code and an item with no stored price both
            // give "", and a null itemCode is looked up as "".
            DATA d = Get(code);
            return d != null && d.Sub.TryGetValue(itemCode ?? "", out s) ? s : "";
        }

        public override List<DATA> ListSub(object obj, MySqlConnection con)
        {
            List<DATA> l = base.ListSub(obj, con);
            // One query reads the price rows of every file, which are then matched by id in memory
            // instead of one query per header. Headers with no rows keep the empty Sub from the
            // initializer.
            Dictionary<int, Dictionary<string, string>> sub = ReadSub(0, con);
            foreach (DATA d in l) if (sub.ContainsKey(d.id)) d.Sub = sub[d.id];
            return l;
        }

        public override DATA GetSub(int id, MySqlConnection con)
        {
            DATA d = base.GetSub(id, con);
            Dictionary<int, Dictionary<string, string>> sub = ReadSub(id, con);
            if (d != null && sub.ContainsKey(id)) d.Sub = sub[id];
            return d;
        }

        /// <summary>refid 0 = all files</summary>
        Dictionary<int, Dictionary<string, string>> ReadSub(int refid, MySqlConnection con)
        {
            Dictionary<int, Dictionary<string, string>> r = new Dictionary<int, Dictionary<string, string>>();
            using (DataTable dt = new DataTable())
            {
                // With refid 0 there is no WHERE clause, so the @refid parameter is bound but
                // unused.
                using (MySqlDataAdapter adt = new MySqlDataAdapter("SELECT * FROM " + TABLESUB + (refid == 0 ? "" : " WHERE refid=@refid"), con))
                {
                    adt.SelectCommand.Parameters.AddWithValue("@refid", refid);
                    adt.Fill(dt);
                }
                foreach (DataRow dr in dt.Rows)
                {
                    int i = v6.intValue(dr["refid"]);
                    if (!r.ContainsKey(i)) r[i] = new Dictionary<string, string>();
                    // Keys and prices are trimmed. If two rows share a refid and ItemCode, the row
                    // read last wins.
                    r[i][v6.srTrim(dr["ItemCode"])] = v6.srTrim(dr["Tanka"]);
                }
            }
            return r;
        }

        protected override void Stored(int id, DATA d, MySqlConnection con)
        {
            // Runs after both the insert and the update. Deleting first makes the rows mirror
            // d.Sub instead of piling up. Prices of length 0 are skipped, so clearing a price
            // removes its row.
            Removed(id, con);
            foreach (KeyValuePair<string, string> k in d.Sub.Where(x => x.Value.Length > 0))
            {
                using (MySqlCommand cmd = new MySqlCommand("INSERT INTO " + TABLESUB + " (refid,ItemCode,Tanka) VALUES (@refid,@ItemCode,@Tanka)", con))
                {
                    cmd.Parameters.AddWithValue("@refid", id);
                    cmd.Parameters.AddWithValue("@ItemCode", k.Key);
                    cmd.Parameters.AddWithValue("@Tanka", k.Value);
                    cmd.ExecuteNonQuery();
                }
            }
        }

        protected override void Removed(int id, MySqlConnection con)
        {
            // Called from Stored before rewriting and by the base RemoveSub after the header row
            // is deleted.
            using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + TABLESUB + " WHERE refid=@refid", con))
            {
                cmd.Parameters.AddWithValue("@refid", id);
                cmd.ExecuteNonQuery();
            }
        }
    }
}

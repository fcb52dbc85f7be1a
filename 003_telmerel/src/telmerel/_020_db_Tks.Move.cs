/*
 * Moves between the table's rows by id and deletes a row. Each public method passes a worker, the
 * id wrapped in VAR<int> and a wait message to db.MySql.Execute. It returns the result object only
 * when the status is OK and the object is non-null, and null otherwise. The workers run on the
 * connection Execute supplies: they look up the neighbouring id and load that row through GetSub.
 */
using MySql.Data.MySqlClient;
using System;
using System.Windows.Forms;
using _000VB;
using static _000VB.Mod_VB;
using _400_MySql;
using static _400_MySql.MySql;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public partial class _020_db_Tks
    {
        public DATA MovePrevious(int id, IWin32Window f)
        {
            DATA d = null;
            WNDSQL r = db.MySql.Execute("参照中･･･", new VAR<int>(id), MovePreviousSub, f);
            if (r.Status == WNDSQLSTATUS.OK)
            {
                var o = r.Obj;
                if (o != null)
                    d = o;
            }
            return d;
        }
        public object MovePreviousSub(object obj, MySqlConnection con)
        {
            DATA d = null;
            // Any exception is passed on to the Execute wrapper.
            try
            {
                // The largest id below the current one is the previous row; with ids 3, 5 and 9
                // and a current id of 9, this selects 5.
                using (MySqlCommand com = new MySqlCommand("SELECT max(id) as id_max FROM " + TABLE + " WHERE id<@id", con))
                {
                    // dynamic reads the id member of the VAR<int> handed through Execute.
                    com.Parameters.AddWithValue("@id", ((dynamic)obj).id);
                    var max = v6.intValue(com.ExecuteScalar());
                    d = GetSub(new VAR<int>(max), con);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return d;
        }
        public DATA MoveNext(int id, IWin32Window f)
        {
            DATA d = null;
            WNDSQL r = db.MySql.Execute("参照中･･･", new VAR<int>(id), MoveNextSub, f);
            if (r.Status == WNDSQLSTATUS.OK)
            {
                var o = r.Obj;
                if (o != null)
                    d = o;
            }
            return d;
        }
        public object MoveNextSub(object obj, MySqlConnection con)
        {
            DATA d = null;
            try
            {
                // The smallest id above the current one is the next row; with ids 3, 5 and 9 and a
                // current id of 5, this selects 9.
                using (MySqlCommand com = new MySqlCommand("SELECT min(id) as id_min FROM " + TABLE + " WHERE id>@id", con))
                {
                    com.Parameters.AddWithValue("@id", ((dynamic)obj).id);
                    var nextId = v6.intValue(com.ExecuteScalar());
                    d = GetSub(new VAR<int>(nextId), con);
                }
            }
            catch (Exception)
            {
                throw;
            }
            return d;
        }
        public DATA Remove(int id, IWin32Window f)
        {
            DATA d = null;
            WNDSQL r = db.MySql.Execute("削除中･･･", new VAR<int>(id), RemoveSub, f);
            if (r.Status == WNDSQLSTATUS.OK)
            {
                var o = r.Obj;
                if (o != null)
                {
                    d = o;
                    // The local list is pruned only after the delete has returned a non-null
                    // result, so a failed delete leaves it unchanged.
                    data.RemoveAll(x => x.id == id);
                    updatestop = true;
                }
            }
            return d;
        }
    }
}

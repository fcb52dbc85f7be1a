/*
 * Navigates the records of TABLE1 by id, giving first, last, previous and next. Each public method
 * hands a callback to db.MySql.Execute together with the window f and, for previous and next, the
 * current id wrapped in an anonymous object. Execute calls the matching Sub method with that
 * object and a MySqlConnection. The Sub method finds the target id with a min or max query and
 * then loads the full record through GetSub on the same connection.
 */
using System;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using _400_MySql;

namespace telmerel
{
    public partial class _020_db_Payment

    {

        /// <summary>
        /// Returns the record with the lowest id. The result is null unless Execute reports OK and
        /// produces a non-null object; MoveLast, MovePrevious and MoveNext follow the same pattern.
        /// </summary>
        public DATA MoveFirst(IWin32Window f)
        {
            DATA retData = null;
            // No argument object is passed, so MoveFirstSub receives null for obj and ignores it.
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("参照中･･･", null, MoveFirstSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = r.Obj;
                if (obj != null)
                {
                    retData = obj;
                }
            }
            return retData;
        }
        public Object MoveFirstSub(Object obj, MySqlConnection con)
        {
            DATA retData = null;
            string sql;
            MySqlCommand com;
            try
            {
                // min(id) gives the first record's id as a single scalar. It is converted by
                // v6.intValue and wrapped as an anonymous object with an id member for GetSub.
                sql = "SELECT min(id) as id_min FROM " + TABLE1;

                using (com = new MySqlCommand(sql, con))
                {
                    int id = v6.intValue(com.ExecuteScalar());
                    // GetSub runs on the connection Execute supplied, so the id lookup and the
                    // record load happen inside the same Execute call.
                    retData = this.GetSub(new { id = id }, con);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return retData;
        }

        public DATA MoveLast(IWin32Window f)
        {
            DATA retData = null;
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("参照中･･･", null, MoveLastSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = r.Obj;
                if (obj != null)
                {
                    retData = obj;
                }
            }
            return retData;
        }
        public Object MoveLastSub(Object obj, MySqlConnection con)
        {
            DATA retData = null;
            string sql;
            MySqlCommand com;
            try
            {
                // max(id) gives the last record's id; otherwise this works the same as
                // MoveFirstSub.
                sql = "SELECT max(id) as id_max FROM " + TABLE1;

                using (com = new MySqlCommand(sql, con))
                {
                    int id = v6.intValue(com.ExecuteScalar());
                    retData = this.GetSub(new { id = id }, con);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return retData;
        }


        public DATA MovePrevious(int id, IWin32Window f)
        {
            DATA retData = null;
            // The current id travels to MovePreviousSub inside an anonymous object, which the Sub
            // method reads back through dynamic.
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("参照中･･･", new { id = id }, MovePreviousSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = r.Obj;
                if (obj != null)
                {
                    retData = obj;
                }
            }
            return retData;
        }
        public Object MovePreviousSub(Object obj, MySqlConnection con)
        {
            DATA retData = null;
            string sql;
            MySqlCommand com;
            try
            {
                // Strict less-than picks the nearest lower id even across gaps: with ids 3, 5 and
                // 9 and @id 5, max gives 3.
                sql = "SELECT max(id) as id_max FROM " + TABLE1 + " WHERE id<@id";

                using (com = new MySqlCommand(sql, con))
                {
                    // The id is bound as a command parameter, while the table name is joined into
                    // the SQL text.
                    com.Parameters.AddWithValue("@id", (object)((dynamic)obj).id);
                    int id = v6.intValue(com.ExecuteScalar());
                    retData = this.GetSub(new { id = id }, con);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return retData;
        }
        public DATA MoveNext(int id, IWin32Window f)
        {
            DATA retData = null;
            _400_MySql.MySql.WNDSQL r = db.MySql.Execute("参照中･･･", new { id = id }, MoveNextSub, f);
            if (r.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                dynamic obj = r.Obj;
                if (obj != null)
                {
                    retData = obj;
                }
            }
            return retData;
        }
        public Object MoveNextSub(Object obj, MySqlConnection con)
        {
            DATA retData = null;
            string sql;
            MySqlCommand com;
            try
            {
                // This mirrors MovePreviousSub with greater-than and min: with ids 3, 5 and 9 and
                // @id 5, the result is 9.
                sql = "SELECT min(id) as id_min FROM " + TABLE1 + " WHERE id>@id";

                using (com = new MySqlCommand(sql, con))
                {
                    com.Parameters.AddWithValue("@id", (object)((dynamic)obj).id);
                    int id = v6.intValue(com.ExecuteScalar());
                    retData = this.GetSub(new { id = id }, con);
                }
            }
            catch (Exception e)
            {
                throw;
            }
            return retData;
        }

    }
}

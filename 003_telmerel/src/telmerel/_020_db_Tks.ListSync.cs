/*
 * Reads records of the table named by TABLE: the full list, the records assigned to one course,
 * and the record with the lowest or highest id. It also picks a sort column name for a sort mode,
 * or sorts the full list in memory by code, kana or a course slot. Each method that takes an
 * IWin32Window hands its matching (object, MySqlConnection) overload to db.MySql.Execute, along
 * with a progress message and a parameter object. The result is kept only when Execute reports
 * Status OK with a non-null Obj. The connection-side overloads read their input back from that
 * parameter object and run the SQL.
 */
using System.Collections.Generic;
using System.Linq;
using _900VB6LIKEMODULES;
using static _900VB6LIKEMODULES._900_VB6Modules;
using System.Windows.Forms;
using _400_MySql;
using MySql.Data.MySqlClient;
using System;
using System.Data;

namespace telmerel
{                       
	public partial class _020_db_Tks
	{
        /// <summary>
        /// Returns an empty list, never null, when Execute reports a status other than OK or yields
        /// a null Obj, so callers can iterate the result without a null check.
        /// </summary>
        public List<DATA> ListSync(IWin32Window f)
        {
            List<DATA> l = new List<DATA>();
            var wnd = db.MySql.Execute("取得中･･･", null, ListSync, f);
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if ((wnd.Obj != null))
                {
                    l = (List<DATA>)wnd.Obj;
                }
            }
            return l;
        }
          
		public System.Object ListSync(System.Object obj, MySqlConnection con)
		{

			// Delegates to ListSub with no parameter object. A non-null result is stored in the
			// shared data field, and that field is then returned, so when ListSub yields null the
			// caller gets whatever data already held.
			System.Object _ListSync = ListSub(null, con);
			if((_ListSync != null))
			{
				data = (List<DATA>)_ListSync;
			}
			return data;
		}
    
 
        //指定コース一覧
        public List<DATA> ListSyncCourse(int courseno, string coursecode, IWin32Window f)
        {
            List<DATA> l = new List<DATA>();
            // The anonymous object is the parameter Execute passes to the overload below, which
            // reads courseno and coursecode from it by name, so these property names must stay the
            // same.
            var wnd = db.MySql.Execute("取得中･･･", new { courseno, coursecode }, ListSyncCourse, f);
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if ((wnd.Obj != null))
                {
                    l = (List<DATA>)wnd.Obj;
                }
            }
            return l;
        }

        public System.Object ListSyncCourse(System.Object obj, MySqlConnection con)
        {

            List<DATA> list = new List<DATA>();

            int courseno = ((dynamic)obj).courseno;
            string coursecode = ((dynamic)obj).coursecode;

            using (DataTable table = new DataTable())
            {
                // The course slot is zero-based, but the columns are numbered from 01 with two
                // digits. For example, courseno 2 gives WHERE CourseCode03=@coursecode ORDER BY
                // COURSESORT03INDEX. Only the code goes in as a parameter; the column names are
                // built from the integer.
                using (var da = new MySqlDataAdapter("SELECT * FROM " + TABLE + " WHERE CourseCode" + (courseno + 1).ToString("00") + "=@coursecode ORDER BY COURSESORT" + (courseno + 1).ToString("00") + "INDEX", con))
                {
                    // A null course code is sent as an empty string, so the query matches rows
                    // whose code column holds an empty string.
                    da.SelectCommand.Parameters.AddWithValue("@coursecode", coursecode ?? "");
                    da.Fill(table);
                    foreach (DataRow row in table.Rows)
                    {
                        // Set turns each row into a DATA, and rows are added in the order the
                        // query sorted them.
                        list.Add(Set(row));
                    }
                }
            }

            return list;
        }


    //並び替え (設定クラスで定義した値を元に並び替える)
    public string moveoreder(int sortmode , string[] courseNum)
        {
            //エラーの時は、idで並び替える...が、まずありえない
            string moveoreder = "id";

            try
            {
                // Modes 1 and 2 name fixed index columns. Modes 3 to 10 use courseNum[sortmode -
                // 3] as the column suffix, so mode 5 with courseNum[2] = "03" gives
                // COURSESORT03INDEX. Any other mode keeps id, and a null or too short courseNum
                // array throws inside the try, which also leaves id.
                switch (sortmode)
                {
                    case 1:
                        moveoreder = "CODEINDEX";
                        break;
                    case 2:
                        moveoreder = "KANAINDEX";
                        break;
                    case 3:
                        moveoreder = "COURSESORT" + courseNum[0] + "INDEX";
                        break;
                    case 4:
                        moveoreder = "COURSESORT" + courseNum[1] + "INDEX";
                        break;
                    case 5:
                        moveoreder = "COURSESORT" + courseNum[2] + "INDEX";
                        break;
                    case 6:
                        moveoreder = "COURSESORT" + courseNum[3] + "INDEX";
                        break;
                    case 7:
                        moveoreder = "COURSESORT" + courseNum[4] + "INDEX";
                        break;
                    case 8:
                        moveoreder = "COURSESORT" + courseNum[5] + "INDEX";
                        break;
                    case 9:
                        moveoreder = "COURSESORT" + courseNum[6] + "INDEX";
                        break;
                    case 10:
                        moveoreder = "COURSESORT" + courseNum[7] + "INDEX";
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                //エラーの時は何もしない（idで並び替え）
            }

            return moveoreder;

        }

        /// <summary>
        /// Sorts the full result of List() in memory by the same modes that moveoreder maps to
        /// columns. Here the course modes take int indices into each record's CourseCode and
        /// CourseNum arrays, not column suffixes. Modes outside 1 to 10 return the list in List()'s
        /// order. Nothing is caught here, so an index past either array throws to the caller.
        /// </summary>
        public List<DATA> ListForMoveOrder(int sortmode, int[] coursenumber)
        {
            //1:コード 2:カナ
            var list = List();

            switch (sortmode)
            {
                case 1:
                    // Mode 1 sorts by CODEINDEX, as moveoreder maps mode 1 to CODEINDEX.
                    list = list.OrderBy(x => x.CODEINDEX).ToList();
                    break;

                case 2:
                    // Records with the same kana are ordered by CODEINDEX.
                    list = list.OrderBy(x => x.Kana).ThenBy(x => x.CODEINDEX).ToList();
                    break;

                //時間指定....ちょっと特殊
                case 3:
                    // Mode 3 uses course slot coursenumber[0]. Records are ordered first by that
                    // slot's code, then by its number, both passed through v6.getINDEXKETA, and
                    // last by CODEINDEX. Modes 4 to 10 repeat this with coursenumber[1] through
                    // coursenumber[7].
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[0]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[0]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 4:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[1]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[1]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 5:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[2]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[2]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 6:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[3]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[3]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 7:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[4]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[4]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 8:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[5]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[5]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 9:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[6]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[6]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                case 10:
                    list = list
                        .OrderBy(x => v6.getINDEXKETA(x.CourseCode[coursenumber[7]]))
                        .ThenBy(x => v6.getINDEXKETA(x.CourseNum[coursenumber[7]]))
                        .ThenBy(x => x.CODEINDEX).ToList();
                    break;

                default:
                    break;
            }

            return list;

        }



        //移動：最初
        public DATA MoveFirst(IWin32Window f)
        {
            // Stays null, rather than an empty record, when Execute does not report OK or returns
            // no object.
            DATA data = null;
            var wnd = db.MySql.Execute("参照中･･･", null , MoveFirstSub, f);
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if ((wnd.Obj != null))
                {
                    data = (DATA)wnd.Obj;
                }
            }
            return data;
        }


        public System.Object MoveFirstSub(System.Object obj, MySqlConnection con)
        {
            DATA data = null;
            // Any exception in either query is passed on to the caller.
            try
            {

                // Makes two round trips on the same connection. The smallest id is read first,
                // then GetSub loads the record with that id, which it receives in an anonymous
                // object.
                var sql = "SELECT min(id) as id_min FROM " + TABLE;
                using (var cmd = new MySqlCommand(sql, con))
                {
                    int minid = v6.intValue(cmd.ExecuteScalar());

                    data = (DATA)GetSub(new { id = minid }, con);
                }


            }
            catch (Exception ex)
            {
                throw;
            }

            return data;
        }



        //移動：最後
        public DATA MoveLast(IWin32Window f)
        {
            // Works like MoveFirst, but with MoveLastSub; the result stays null unless Execute
            // reports OK with an object.
            DATA data = null;
            var wnd = db.MySql.Execute("参照中･･･", null, MoveLastSub, f);
            if (wnd.Status == _400_MySql.MySql.WNDSQLSTATUS.OK)
            {
                if ((wnd.Obj != null))
                {
                    data = (DATA)wnd.Obj;
                }
            }
            return data;
        }

        public System.Object MoveLastSub(System.Object obj, MySqlConnection con)
        {
            DATA data = null;
            try
            {

                // Uses the same two-step lookup as MoveFirstSub, but with max(id), so it loads the
                // record with the highest id. Errors are rethrown to the caller here too.
                var sql = "SELECT max(id) as id_max FROM " + TABLE;
                using (var cmd = new MySqlCommand(sql, con))
                {
                    int maxid = v6.intValue(cmd.ExecuteScalar());

                    data = (DATA)GetSub(new { id = maxid }, con);
                }

            }
            catch (Exception ex)
            {
                throw;
            }

            return data;
        }



    }
}

/*
 * Checks a log table for one combination of date, kind, two course codes and two tks codes,
 * answering true only when an entry with Flag '0' exists and none with Flag '1' does. Both queries
 * run on the caller's connection, which must already be open, and take the same six parameters
 * from one helper.
 */
using System;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        public object LogCheckSub(dynamic obj, MySqlConnection con)
        {
            var result = false;
            var found = false;
            // The object's flag member feeds the Kubun column, not the Flag column, which is fixed
            // in each query.
            string date1 = Convert.ToString(obj.date1);
            string kubun = Convert.ToString(obj.flag);
            string course1 = Convert.ToString(obj.course1);
            string course2 = Convert.ToString(obj.course2);
            string tks1 = Convert.ToString(obj.tks1);
            string tks2 = Convert.ToString(obj.tks2);
            try
            {
                var cmdstrSh = "SELECT id FROM " + TABLELOG + " WHERE Flag='0' AND " + "Date1=@date1 AND " + "Kubun=@kubun AND " + "Course1Code=@course1 AND "
                    + "Course2Code=@course2 AND " + "Tks1Code=@tks1 AND " + "Tks2Code=@tks2";
                using (var cmd = new MySqlCommand(cmdstrSh, con))
                {
                    SetLogCheckParameters(cmd, date1, kubun, course1, course2, tks1, tks2);
                    // The reader is disposed before the second command runs, since a
                    // MySqlConnection allows only one open reader at a time.
                    using (var rdSh = cmd.ExecuteReader())
                    {
                        // Only whether a row exists matters; the id is never read.
                        found = rdSh.Read() == true;
                        rdSh.Close();
                    }
                }
                if (found)
                {
                    // Set from the second query's result, so only a completed query with no
                    // matching Flag '1' entry makes the answer true.
                    var cmdstrOsh = "SELECT id FROM " + TABLELOG + " WHERE Flag='1' AND " + "Date1=@date1 AND " + "Kubun=@kubun AND " + "Course1Code=@course1 AND "
                        + "Course2Code=@course2 AND " + "Tks1Code=@tks1 AND " + "Tks2Code=@tks2";
                    using (var cmdOsh = new MySqlCommand(cmdstrOsh, con))
                    {
                        SetLogCheckParameters(cmdOsh, date1, kubun, course1, course2, tks1, tks2);
                        using (var rdOsh = cmdOsh.ExecuteReader())
                        {
                            result = rdOsh.Read() != true;
                            rdOsh.Close();
                        }
                    }
                }
            }
            catch
            {
            }
            // Query errors are swallowed, so false can mean no match or a failed query.
            return result;
        }

        /// <summary>
        /// Each parameter name must match a placeholder in both SQL strings.
        /// </summary>
        private static void SetLogCheckParameters(MySqlCommand cmd, string date1, string kubun, string course1, string course2, string tks1, string tks2)
        {
            cmd.Parameters.AddWithValue("@date1", date1);
            cmd.Parameters.AddWithValue("@kubun", kubun);
            cmd.Parameters.AddWithValue("@course1", course1);
            cmd.Parameters.AddWithValue("@course2", course2);
            cmd.Parameters.AddWithValue("@tks1", tks1);
            cmd.Parameters.AddWithValue("@tks2", tks2);
        }
    }
}

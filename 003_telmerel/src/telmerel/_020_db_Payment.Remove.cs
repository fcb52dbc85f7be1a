// 入金伝票（削除・売上参照）
using System;
using MySql.Data.MySqlClient;

namespace telmerel
{
    public partial class _020_db_Payment
    {
        /// <summary>
        /// Empties the slips and their lines (legacy conversion, before the import).
        /// </summary>
        public void RemoveAll(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery("TRUNCATE TABLE " + TABLE1 + ";TRUNCATE TABLE " + TABLE2 + ";", con);
        }

        /// <summary>
        /// Deletes the lines (TABLE2) of slip id; PutSub writes them anew afterwards.
        /// </summary>
        public void RemoveSub(int id, MySqlConnection con)
        {
            using (MySqlCommand cmd = new MySqlCommand("DELETE FROM " + TABLE2 + " WHERE refid=@id", con))
            {
                cmd.Parameters.AddWithValue("@id", id);
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Sale id the slip refid was entered with (saleid); -1 when it has none or there is no such slip,
        /// as Init sets it (GetCancelList offers only slips below 0 for cancelling).
        /// </summary>
        public int GetSaleIndex(int refid)
        {
            int ret = -1;
            try
            {
                using (MySqlConnection con = db.MySql.Connect())
                using (MySqlCommand cmd = new MySqlCommand("SELECT saleid FROM " + TABLE1 + " WHERE id=@id", con))
                {
                    cmd.Parameters.AddWithValue("@id", refid);
                    object o = cmd.ExecuteScalar();
                    if (o != null && o != DBNull.Value) ret = v6.intValue(o);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        public CANCELDType SetCancelDType(int id, int refid, string date, string tksCode, string tksName, bool oroshi, string oroshiStr,
            string paymentClassCode, string paymentClassName, decimal kingaku)
        {
            return new CANCELDType
            {
                id = id,
                refid = refid,
                date = date,
                tksCode = tksCode,
                tksName = tksName,
                oroshi = oroshi,
                oroshiStr = oroshiStr,
                paymentClassCode = paymentClassCode,
                paymentClassName = paymentClassName,
                kingaku = kingaku
            };
        }
    }
}

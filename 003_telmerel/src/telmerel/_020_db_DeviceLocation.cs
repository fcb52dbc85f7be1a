/*
 * Maps rows of the DeviceLocation MySQL table to DATA objects, builds the table's CREATE statement
 * and deletes rows older than 90 days. The constructor takes the shared _020_db and reuses its v6
 * helpers, which every Set overload uses to convert column values. Both row-reading Set overloads
 * end in the six-argument Set. Create runs on a connection the caller supplies, while Clear opens
 * and closes its own.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;
namespace telmerel
{
    public class _020_db_DeviceLocation
    {
        _020_db db;
        _900VB6LIKEMODULES._900_VB6Modules v6;
        public string REGKEY = "SOFTWARE\\MITEBEX\\QDELI5\\\\DeviceLocation";
        public string INDEXKETA = "00000000";
        string TABLE = "DeviceLocation";

        public class DATA
        {
            public int id { get; set; }
            public int deviceid { get; set; }
            public string ssid { get; set; }
            public string lat { get; set; }
            public string lon { get; set; }
            public string datetime { get; set; }
        }

        public _020_db_DeviceLocation(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
        }

        public DATA Set(int id, int deviceid, string ssid, string lat, string lon, string datetime)
        {
            return new DATA
            {
                id = id,
                deviceid = deviceid,
                ssid = ssid,
                lat = lat,
                lon = lon,
                datetime = datetime
            };
        }

        /// <summary>
        /// The reader must already be on a row. The table column datetimestr fills the property
        /// named datetime.
        /// </summary>
        public DATA Set(MySqlDataReader dr)
        {
            return Set(
                          v6.intValue(dr["id"]),
                          v6.intValue(dr["deviceid"]),
                          v6.srTrim(dr["ssid"]),
                          v6.srTrim(dr["lat"]),
                          v6.srTrim(dr["lon"]),
                          v6.srTrim(dr["datetimestr"])
                       );
        }

        /// <summary>
        /// Reads the same columns as the reader overload, so DataTable results and live readers
        /// give identical DATA objects.
        /// </summary>
        public DATA Set(DataRow dr)
        {
            return Set(
              v6.intValue(dr["id"]),
              v6.intValue(dr["deviceid"]),
              v6.srTrim(dr["ssid"]),
              v6.srTrim(dr["lat"]),
              v6.srTrim(dr["lon"]),
              v6.srTrim(dr["datetimestr"])
              );
        }

        public void Create(MySqlConnection con)
        {
            db.MySql.ExecuteNonQuery(CreateQuery(), con);
        }

        /// <summary>
        /// IF NOT EXISTS lets Create run on every start without error. MySQL assigns id through
        /// AUTO_INCREMENT, and any id passed to Set is just what was read back.
        /// </summary>
        public string CreateQuery()
        {
            string sQuery = "CREATE TABLE IF NOT EXISTS " + TABLE + " ";
            sQuery = sQuery + "(";
            sQuery = sQuery + "id int AUTO_INCREMENT";
            sQuery = sQuery + ",deviceid int";
            sQuery = sQuery + ",ssid varchar(50)";
            sQuery = sQuery + ",lat varchar(100)";
            sQuery = sQuery + ",lon varchar(100)";
            sQuery = sQuery + ",datetimestr varchar(30)";
            sQuery = sQuery + ",PRIMARY KEY(id)";
            sQuery = sQuery + ");";
            return sQuery;
        }

        public void Clear()
        {
            try
            {
                MySqlConnection con;
                using (con = db.MySql.Connect())
                {
                    //90日留め
                    string d = v6.dateSpan(v6.timeToDay(), -90) + " 00:00:00";
                    // datetimestr is a varchar, so this is a string comparison and keeps date
                    // order only when stored values use the same format as the cutoff.
                    string sQuery = "DELETE FROM " + TABLE + " WHERE datetimestr<'" + d + "'";
                    db.MySql.ExecuteNonQuery(sQuery, con);
                    con.Close();
                }
            }
            catch (Exception)
            {

            }
        }




    }
}

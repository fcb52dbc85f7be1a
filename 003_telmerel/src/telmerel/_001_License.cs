/*
 * Keeps per-machine licence records in a MySQL LICENSE table and linked device records in a DEVICE
 * table, and also exchanges device data with a web service over HTTP. GetSerialNumber works out
 * the machine identifier (ssid) that the lookups use. Open builds the shared MySql helper and
 * creates both tables, so it must run before any method that touches Sql. Each public method that
 * takes an IWin32Window passes an anonymous argument object and a worker overload (dynamic,
 * MySqlConnection) to Sql.Execute, then copies the result out only when the status is OK and the
 * object is non-null. CheckLicense(ssid, con) is the central flow: it fetches or inserts this
 * machine's row, then resolves shared or released rows to decide which database connection fields
 * the caller gets.
 */
namespace telmerel
{
	using _400_MySql;
	using _900VB6LIKEMODULES;
	using MySql.Data.MySqlClient;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Linq;
	using System.Management;
	using System.Net.Http;
	using System.Security.Cryptography;
	using System.Threading.Tasks;
	using System.Windows.Forms;

	/// <summary>
	/// Holds the db and v6 helpers taken from the _020_db passed to the constructor, plus the Sql
	/// helper that Open assigns.
	/// </summary>
	public class _001_License
	{
		/// <summary>
		/// A snapshot of the Win32_OperatingSystem WMI properties that GetOS fills; within this
		/// class only SerialNumber is read, as a fallback identifier in GetSerialNumber.
		/// </summary>
		public class OS
		{
			public string Name { get; set; }
			public string Caption { get; set; }
			public string Description { get; set; }
			public string Version { get; set; }
			public string BuildNumber { get; set; }
			public string Manufacturer { get; set; }
			public string Locale { get; set; }
			public uint Language { get; set; }
			public string SerialNumber { get; set; }
			public string InstallDate { get; set; }
			public string LastBootupTime { get; set; }
			public string WindowsDirectory { get; set; }
			public string SystemDevice { get; set; }
			public string SystemDrive { get; set; }
			public string BootDevice { get; set; }
			public string PlusProductID { get; set; }
			public string PlusVersionNumber { get; set; }
		}

		/// <summary>
		/// One LICENSE row in memory. mysqlconnectid has no LICENSE column: the row readers fill it
		/// from id, and CheckLicense may replace it with the id of a shared owner row. The nine
		/// plus slots pair a product key with its accept date, and the invoice methods use slot 3.
		/// </summary>
		public class DATA
		{
			public int id { get; set; }
			public string name { get; set; }
			public string licensekey { get; set; }
			public string licensekeybase { get; set; }
			public string serialnumber { get; set; }
			public string share_licencekey { get; set; }
			public string share_password { get; set; }
			public string mysqlip { get; set; }
			public string mysqlaccount { get; set; }
			public string mysqlpassword { get; set; }
			public int mysqlconnectid { get; set; }
			public string acceptdatetime { get; set; }
			public string firstdatetime { get; set; }
			public string lastdatetime { get; set; }
			public string plus1product { get; set; }
			public string plus1acceptdate { get; set; }
			public string plus2product { get; set; }
			public string plus2acceptdate { get; set; }
			public string plus3product { get; set; }
			public string plus3acceptdate { get; set; }
			public string plus4product { get; set; }
			public string plus4acceptdate { get; set; }
			public string plus5product { get; set; }
			public string plus5acceptdate { get; set; }
			public string plus6product { get; set; }
			public string plus6acceptdate { get; set; }
			public string plus7product { get; set; }
			public string plus7acceptdate { get; set; }
			public string plus8product { get; set; }
			public string plus8acceptdate { get; set; }
			public string plus9product { get; set; }
			public string plus9acceptdate { get; set; }
		}
		/// <summary>
		/// Mirrors the DEVICE table columns, and is also the JSON shape sent to and read from the
		/// web service. enabled is stored as an int: DeviceSet treats only 1 as true, and
		/// PutDeviceEnable writes 2 for false.
		/// </summary>
		public class DEVICEDATA
		{
			public int id { get; set; }
			public string name { get; set; }
			public string serialnumber { get; set; }
			public string share_licensekey { get; set; }
			public string share_password { get; set; }
			public bool enabled { get; set; }
			public string mysqlip { get; set; }
			public string mysqlaccount { get; set; }
			public string mysqlpassword { get; set; }
			public int mysqlconnectid { get; set; }
			public string acceptdatetime { get; set; }
			public string firstdatetime { get; set; }
			public string lastdatetime { get; set; }
		}



		private _020_db db;
		private _900_VB6Modules v6;

		/// <summary>
		/// The SQL text in this class spells the table name out literally, so changing this
		/// constant renames nothing in those queries.
		/// </summary>
		public const string TABLE = "LICENSE";

		/// <summary>
		/// 62 symbols (10 digits, 26 lower-case and 26 upper-case letters), used when
		/// GenerateRandomPassword gets a null or empty set.
		/// </summary>
		private const string PWS_CHARS = "0123456789abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";

		/// <summary>
		/// Null until Open assigns it. Every database method here goes through this helper, so Open
		/// must be called first.
		/// </summary>
		private MySql Sql;

		public const string TABLEDEVICE = "DEVICE";

		/// <summary>
		/// Takes the v6 helper from the db object so that both share one instance.
		/// </summary>
		public _001_License(_020_db _db)
		{
			db = _db;
			v6 = _db.v6;
		}

		/// <summary>
		/// Starts the purchase page through the shell, which normally opens the default browser;
		/// any failure to launch is swallowed and nothing is reported.
		/// </summary>
		public void Parchace()
		{
			try
			{
				System.Diagnostics.Process.Start(@"https://www.vendor.example/?page_id=2498");
			}
			catch (Exception u)
			{
				return;
			}
		}

		/// <summary>
		/// Queries every instance of the WMI class and copies its properties. If there are several
		/// instances, the last one wins; if there are none, every string stays empty and Language
		/// stays 0. The explicit Dispose calls repeat what the using blocks already do.
		/// </summary>
		public OS GetOS()
		{
			string Name = "";
			string Caption = "";
			string Description = "";
			string Version = "";
			string BuildNumber = "";
			string Manufacturer = "";
			string Locale = "";
			uint Language = 0;
			string SerialNumber = "";
			string InstallDate = "";
			string LastBootupTime = "";
			string WindowsDirectory = "";
			string SystemDevice = "";
			string SystemDrive = "";
			string BootDevice = "";
			string PlusProductID = "";
			string PlusVersionNumber = "";

			using (var mos = new ManagementClass("Win32_OperatingSystem"))
			{
				using (ManagementObjectCollection moc = mos.GetInstances())
				{
					foreach (ManagementObject mb in moc)
					{
						Name = (string)mb["Name"];
						Caption = (string)mb["Caption"];
						Description = (string)mb["Description"];
						Version = (string)mb["Version"];
						BuildNumber = (string)mb["BuildNumber"];
						Manufacturer = (string)mb["Manufacturer"];
						Locale = (string)mb["Locale"];
						Language = (uint)mb["OSLanguage"];
						SerialNumber = (string)mb["SerialNumber"];
						InstallDate = (string)mb["InstallDate"];
						LastBootupTime = (string)mb["LastBootUpTime"];
						WindowsDirectory = (string)mb["WindowsDirectory"];
						SystemDevice = (string)mb["SystemDevice"];
						SystemDrive = (string)mb["SystemDrive"];
						BootDevice = (string)mb["BootDevice"];
						PlusProductID = (string)mb["PlusProductID"];
						PlusVersionNumber = (string)mb["PlusVersionNumber"];
						// Each ManagementObject is released as soon as its values have been copied
						// out.
						mb.Dispose();
					}
					moc.Dispose();
				}
				mos.Dispose();
			}

			var od = new OS()
			{
				Name = Name,
				Caption = Caption,
				Description = Description,
				Version = Version,
				BuildNumber = BuildNumber,
				Manufacturer = Manufacturer,
				Locale = Locale,
				Language = Language,
				SerialNumber = SerialNumber,
				InstallDate = InstallDate,
				LastBootupTime = LastBootupTime,
				WindowsDirectory = WindowsDirectory,
				SystemDevice = SystemDevice,
				SystemDrive = SystemDrive,
				BootDevice = BootDevice,
				PlusProductID = PlusProductID,
				PlusVersionNumber = PlusVersionNumber
			};
			return od;
		}

		/// <summary>
		/// Returns the identifier that Get and CheckLicense match against serialnumber. With a
		/// stored licence key and LIC_GUIDGETMODE still reading as 0, it starts from the OS serial
		/// and, when online, writes a fresh GUID into that key's LICENSE row, then saves the GUID
		/// locally with mode 1. Otherwise it returns the locally stored GUID, creating one if none
		/// exists. Either way, once mode 1 has been written, later calls take the local branch.
		/// </summary>
		public string GetSerialNumber()
		{
			string guid = "";
			string licensekey = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\LIC", "LICENCEKEY");
			if (licensekey.Length > 0 && v6.intValue(v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUIDGETMODE")) == 0)
			{
				// This is the value returned if there is no connection, Open fails, no row matches
				// the key or the update fails.
				guid = GetOS().SerialNumber;
				if (v6.chkInterNet() == true)
				{
					try
					{
						int id = 0;
						// Open also rebuilds Sql and runs the CREATE TABLE batch before the
						// lookup.
						if (Open() == true)
						{
							using (MySqlConnection cn = Sql.Connect())
							{
								try
								{
									using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE licensekey=@licensekey", cn))
									{
										cmd.Parameters.AddWithValue("@licensekey", licensekey);
										using (MySqlDataReader rd = cmd.ExecuteReader())
										{
											if (rd.Read() == true)
											{
												id = v6.intValue(rd["id"]);
											}
										}
									}
								}
								catch (Exception)
								{
								}
							}
							// id stays 0 when no row matched or when the lookup threw, since the
							// inner catch discards the error.
							if (id > 0)
							{
								string wk = Guid.NewGuid().ToString();
								string sql = "UPDATE LICENSE SET serialnumber='" + wk + "' WHERE id=" + id.ToString();
								// The GUID is adopted only after the row update succeeds. On
								// failure the mode stays 0, so the next call tries the server step
								// again.
								if (Sql.ExecuteNonQuery(sql) == true)
								{
									guid = wk;
									v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUID", guid);
									v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUIDGETMODE", "1");
								}
							}
						}
					}
					catch (Exception)
					{
					}
				}
			}
			else
			{
				// This branch runs when no licence key is stored or the mode is already non-zero.
				guid = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUID");
				if (guid.Length == 0)
				{
					guid = Guid.NewGuid().ToString();
					v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUID", guid);
				}
				// Mode 1 is written on every pass through this branch, even when it is already
				// set.
				v6._putini(@"SOFTWARE\MITEBEX\QDELI5\COMMON", "LIC_GUIDGETMODE", "1");
			}
			return guid;
		}
		public DATA Set(int id, string product, string name, string licensekey, string licensekeybase, string serialnumber, string share_licencekey, string share_password, string mysqlip, string mysqlaccount, string mysqlpassword, int mysqlconnectid, string acceptdatetime, string firstdatetime, string lastdatetime, string plus1product, string plus1acceptdate, string plus2product, string plus2acceptdate, string plus3product, string plus3acceptdate, string plus4product, string plus4acceptdate, string plus5product, string plus5acceptdate, string plus6product, string plus6acceptdate, string plus7product, string plus7acceptdate, string plus8product, string plus8acceptdate, string plus9product, string plus9acceptdate)
		{
			var d = new DATA()
			{
				id = id,
				name = name,
				licensekey = licensekey,
				licensekeybase = licensekeybase,
				serialnumber = serialnumber,
				share_licencekey = share_licencekey,
				share_password = share_password,
				mysqlip = mysqlip,
				mysqlaccount = mysqlaccount,
				mysqlpassword = mysqlpassword,
				mysqlconnectid = mysqlconnectid,
				acceptdatetime = acceptdatetime,
				firstdatetime = firstdatetime,
				lastdatetime = lastdatetime,
				plus1product = plus1product,
				plus1acceptdate = plus1acceptdate,
				plus2product = plus2product,
				plus2acceptdate = plus2acceptdate,
				plus3product = plus3product,
				plus3acceptdate = plus3acceptdate,
				plus4product = plus4product,
				plus4acceptdate = plus4acceptdate,
				plus5product = plus5product,
				plus5acceptdate = plus5acceptdate,
				plus6product = plus6product,
				plus6acceptdate = plus6acceptdate,
				plus7product = plus7product,
				plus7acceptdate = plus7acceptdate,
				plus8product = plus8product,
				plus8acceptdate = plus8acceptdate,
				plus9product = plus9product,
				plus9acceptdate = plus9acceptdate
			};
			return d;
		}
		/// <summary>
		/// Builds the default record for a machine that has no LICENSE row: id 0, the given serial,
		/// the licence server's connection fields, firstdatetime and lastdatetime both set to now,
		/// and every other field empty. CheckLicense sees id 0 and inserts this record.
		/// </summary>
		private DATA Init(string ssid)
		{
			string ip = Environment.GetEnvironmentVariable("QDELI_LICENSESERVER") ?? "203.0.113.10";   // QDELI_LICENSESERVER points the licence server at another host (the stand-in on this machine).
			string id = "licenseuser";
			string pw = "DB_PASSWORD_PLACEHOLDER";
			return Set(0, "QDELI5", "", "", "", ssid, "", "", ip, id, pw, 0, "", v6.timeNow(), v6.timeNow(), "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
		}
		/// <summary>
		/// Each of the length characters is drawn independently and uniformly from availableChars
		/// with a cryptographic generator. A null or empty set falls back to PWS_CHARS, a length of
		/// 0 gives an empty string, and a negative length makes Enumerable.Range throw. String.Join
		/// enumerates the sequence before the using block ends, so r is still alive while it is
		/// used.
		/// </summary>
		public static string GenerateRandomPassword(int length, string availableChars = PWS_CHARS)
		{
			if (string.IsNullOrEmpty(availableChars))
				availableChars = PWS_CHARS;

			using (RandomNumberGenerator r = RandomNumberGenerator.Create())
			{
				return String.Join("", Enumerable.Range(0, length).Select(_ =>
					 availableChars[GetRandomIndex(r, availableChars.Length)]));
			}
		}
		/// <summary>
		/// Rejection sampling that avoids modulo bias. limit is the largest multiple of max that
		/// fits in a uint. For max = 62, uint.MaxValue % 62 = 3, so limit = 4294967292. Draws of
		/// 4294967292 or more are retried, and the remaining 62 × 69273666 values map evenly onto
		/// 0..61. max must be positive, because 0 would divide by zero.
		/// </summary>
		private static int GetRandomIndex(RandomNumberGenerator r, int max)
		{
			byte[] buf = new byte[4];
			uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
			uint v;
			do
			{
				r.GetBytes(buf);
				v = BitConverter.ToUInt32(buf, 0);
			} while (v >= limit);
			return (int)(v % (uint)max);
		}
		/// <summary>
		/// Maps a reader row into DATA with every text column passed through srTrim. The id column
		/// is used for mysqlconnectid as well, because LICENSE has no column of that name.
		/// </summary>
		public DATA Set(MySqlDataReader dr)
		{
			return Set(v6.intValue(dr["id"]), "QDELI5", v6.srTrim(dr["name"]), v6.srTrim(dr["licensekey"]), v6.srTrim(dr["licensekeybase"]), v6.srTrim(dr["serialnumber"]), v6.srTrim(dr["share_licencekey"]), v6.srTrim(dr["share_password"]), v6.srTrim(dr["mysqlip"]), v6.srTrim(dr["mysqlaccount"]), v6.srTrim(dr["mysqlpassword"]), v6.intValue(dr["id"]), v6.srTrim(dr["acceptdatetime"]), v6.srTrim(dr["firstdatetime"]), v6.srTrim(dr["lastdatetime"]), v6.srTrim(dr["plus1product"]), v6.srTrim(dr["plus1acceptdate"]), v6.srTrim(dr["plus2product"]), v6.srTrim(dr["plus2acceptdate"]), v6.srTrim(dr["plus3product"]), v6.srTrim(dr["plus3acceptdate"]), v6.srTrim(dr["plus4product"]), v6.srTrim(dr["plus4acceptdate"]), v6.srTrim(dr["plus5product"]), v6.srTrim(dr["plus5acceptdate"]), v6.srTrim(dr["plus6product"]), v6.srTrim(dr["plus6acceptdate"]), v6.srTrim(dr["plus7product"]), v6.srTrim(dr["plus7acceptdate"]), v6.srTrim(dr["plus8product"]), v6.srTrim(dr["plus8acceptdate"]), v6.srTrim(dr["plus9product"]), v6.srTrim(dr["plus9acceptdate"]));
		}
		/// <summary>
		/// The same mapping as the reader overload, taking its values from a DataRow.
		/// </summary>
		public DATA Set(DataRow dr)
		{
			return Set(v6.intValue(dr["id"]), "QDELI5", v6.srTrim(dr["name"]), v6.srTrim(dr["licensekey"]), v6.srTrim(dr["licensekeybase"]), v6.srTrim(dr["serialnumber"]), v6.srTrim(dr["share_licencekey"]), v6.srTrim(dr["share_password"]), v6.srTrim(dr["mysqlip"]), v6.srTrim(dr["mysqlaccount"]), v6.srTrim(dr["mysqlpassword"]), v6.intValue(dr["id"]), v6.srTrim(dr["acceptdatetime"]), v6.srTrim(dr["firstdatetime"]), v6.srTrim(dr["lastdatetime"]), v6.srTrim(dr["plus1product"]), v6.srTrim(dr["plus1acceptdate"]), v6.srTrim(dr["plus2product"]), v6.srTrim(dr["plus2acceptdate"]), v6.srTrim(dr["plus3product"]), v6.srTrim(dr["plus3acceptdate"]), v6.srTrim(dr["plus4product"]), v6.srTrim(dr["plus4acceptdate"]), v6.srTrim(dr["plus5product"]), v6.srTrim(dr["plus5acceptdate"]), v6.srTrim(dr["plus6product"]), v6.srTrim(dr["plus6acceptdate"]), v6.srTrim(dr["plus7product"]), v6.srTrim(dr["plus7acceptdate"]), v6.srTrim(dr["plus8product"]), v6.srTrim(dr["plus8acceptdate"]), v6.srTrim(dr["plus9product"]), v6.srTrim(dr["plus9acceptdate"]));
		}

		/// <summary>
		/// IF NOT EXISTS means rerunning this from every Open leaves an existing table and its data
		/// as they are. Dates are kept as varchar text, so any comparison on them is a string
		/// comparison.
		/// </summary>
		public string CreateQuery()
		{
			return "CREATE TABLE IF NOT EXISTS LICENSE (id int AUTO_INCREMENT,name varchar(100),licensekey varchar(30),licensekeybase varchar(30),serialnumber varchar(100),share_licencekey varchar(30),share_password varchar(100),mysqlip varchar(320),mysqlaccount varchar(100),mysqlpassword varchar(100),acceptdatetime varchar(30),firstdatetime varchar(30),lastdatetime varchar(30),plus1product varchar(30),plus1acceptdate varchar(30),plus2product varchar(30),plus2acceptdate varchar(30),plus3product varchar(30),plus3acceptdate varchar(30),plus4product varchar(30),plus4acceptdate varchar(30),plus5product varchar(30),plus5acceptdate varchar(30),plus6product varchar(30),plus6acceptdate varchar(30),plus7product varchar(30),plus7acceptdate varchar(30),plus8product varchar(30),plus8acceptdate varchar(30),plus9product varchar(30),plus9acceptdate varchar(30),PRIMARY KEY(id));";
		}

		/// <summary>
		/// Creates a new MySql helper on every call and stores it in Sql before trying to connect,
		/// so Sql is set even when the connection fails. It then runs both CREATE TABLE statements
		/// as one batch and returns that batch's result; a connection exception gives false.
		/// </summary>
		public bool Open()
		{
			bool rt = false;
			string ip = Environment.GetEnvironmentVariable("QDELI_LICENSESERVER") ?? "203.0.113.10";   // QDELI_LICENSESERVER points the licence server at another host (the stand-in on this machine).
			string id = "QDELI5ACCOUNT";
			string host = "licenseuser";
			string pw = "DB_PASSWORD_PLACEHOLDER";
			var bmp = global::telmerel.Properties.Resources.loader;
			string sql = CreateQuery();
			Sql = new MySql(ip, id, host, pw, bmp);
			try
			{
				using (MySqlConnection cn = Sql.Connect())
				{
					// Appending the DEVICE statement makes one round trip create both tables.
					sql += DeviceCreateQuery();
					rt = Sql.ExecuteNonQuery(sql, cn);
					cn.Close();
				}
			}
			catch (Exception e)
			{
			}
			return rt;
		}

		/// <summary>
		/// Runs the lookup through Sql.Execute with a progress message and the given owner window.
		/// It returns null unless the status is OK; on success the worker's record (or its id-0
		/// default) is returned.
		/// </summary>
		public DATA Get(string ssid, System.Windows.Forms.IWin32Window f)
		{
			DATA data = null;
			MySql.WNDSQL r = Sql.Execute("確認中･･･", new { ssid = ssid }, this.Get, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					data = r.Obj;
				}
			}
			return data;
		}
		/// <summary>
		/// Identical to Get(ssid, f) except for the progress text shown.
		/// </summary>
		public DATA Get2(string ssid, System.Windows.Forms.IWin32Window f)
		{
			DATA data = null;
			MySql.WNDSQL r = Sql.Execute("終了処理中･･･", new { ssid = ssid }, this.Get, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					data = r.Obj;
				}
			}
			return data;
		}
		/// <summary>
		/// Worker adapter for Sql.Execute that unpacks ssid from the argument object and calls the
		/// private lookup on the supplied connection.
		/// </summary>
		public object Get(dynamic obj, MySqlConnection con)
		{
			return this.Get((string)obj.ssid, con);
		}
		/// <summary>
		/// Opens its own connection. Because the private lookup returns the Init default when no
		/// row matches, this gives null only when connecting throws.
		/// </summary>
		public DATA Get(string ssid)
		{
			DATA data = null;
			try
			{
				using (MySqlConnection cn = Sql.Connect())
				{
					data = Get(ssid, cn);
					cn.Close();
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}

		/// <summary>
		/// Starting from Init means a missing row or a failed query still yields a record with id 0
		/// rather than null, and CheckLicense relies on that to decide when to insert.
		/// </summary>
		private DATA Get(string ssid, MySqlConnection con)
		{
			DATA data = Init(ssid);
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE serialnumber=@ssid", con))
				{
					cmd.Parameters.AddWithValue("@ssid", ssid);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}
		/// <summary>
		/// Matches a row on the share_licencekey column together with share_password; returns null
		/// when nothing matches or the query throws.
		/// </summary>
		private DATA Get(string share_licensekey, string share_password, MySqlConnection con)
		{
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE share_licencekey=@share_licensekey AND share_password=@share_password", con))
				{
					cmd.Parameters.AddWithValue("@share_licensekey", share_licensekey);
					cmd.Parameters.AddWithValue("@share_password", share_password);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}

		/// <summary>
		/// Matches only the main licensekey column; the first row read is returned, or null.
		/// </summary>
		private DATA GetFromLicensekey(string licensekey, MySqlConnection con)
		{
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE licensekey=@licensekey", con))
				{
					cmd.Parameters.AddWithValue("@licensekey", licensekey);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}
		/// <summary>
		/// Invoice keys live in the plus3product slot, so this finds the row holding the given
		/// invoice key.
		/// </summary>
		private DATA GetFromLicensekey_Invoice(string licensekey, MySqlConnection con)
		{
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE plus3product=@licensekey", con))
				{
					cmd.Parameters.AddWithValue("@licensekey", licensekey);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}
		/// <summary>
		/// Finds the first row that holds the key either as its main key or in any of the nine plus
		/// product slots, so a key is treated as taken wherever it is stored.
		/// </summary>
		private DATA GetFromLicensekeyForAcceptCheck(string licensekey, MySqlConnection con)
		{
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE licensekey=@licensekey OR plus1product=@licensekey OR plus2product=@licensekey OR plus3product=@licensekey OR plus4product=@licensekey OR plus5product=@licensekey OR plus6product=@licensekey OR plus7product=@licensekey OR plus8product=@licensekey OR plus9product=@licensekey", con))
				{
					cmd.Parameters.AddWithValue("@licensekey", licensekey);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}

		/// <summary>
		/// Unlike Get(share key, password), this matches licensekeybase against the share key. It
		/// therefore finds the owner row whose base key acts as the share key for other machines.
		/// </summary>
		private DATA GetShareAccess(string share_licensekey, string share_password, MySqlConnection con)
		{
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE licensekeybase=@share_licensekey AND share_password=@share_password", con))
				{
					cmd.Parameters.AddWithValue("@share_licensekey", share_licensekey);
					cmd.Parameters.AddWithValue("@share_password", share_password);
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception e)
			{
			}
			return data;
		}
		/// <summary>
		/// True when some row has this share_licencekey and share_password pair; false on no match
		/// or a non-OK status.
		/// </summary>
		public bool ChekckShare(string sharekey, string sharepass, IWin32Window f)
		{
			bool result = false;
			MySql.WNDSQL r = Sql.Execute("確認中･･･", new { sharekey = sharekey, sharepass = sharepass }, this.ChekckShare, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					result = r.Obj;
				}
			}
			return result;
		}
		public object ChekckShare(dynamic obj, MySqlConnection con)
		{
			string sharekey = (string)obj.sharekey;
			string sharepass = (string)obj.sharepass;
			var data = this.Get(sharekey, sharepass, con);
			return data != null ? true : false;
		}

		/// <summary>
		/// The INSERT passes id 0, which MySQL's AUTO_INCREMENT replaces with the next id under the
		/// default sql_mode.
		/// </summary>
		private bool Add(DATA d, MySqlConnection con)
		{
			return Sql.ExecuteNonQuery(AddQuery(d), con);
		}

		/// <summary>
		/// mysqlconnectid is not written because the table has no such column; every other field
		/// goes through sqlDD before it is quoted into the statement.
		/// </summary>
		private string AddQuery(DATA d)
		{
			return "INSERT INTO LICENSE (id,name,licensekey,licensekeybase,serialnumber,share_licencekey,share_password,mysqlip,mysqlaccount,mysqlpassword,acceptdatetime,firstdatetime,lastdatetime,plus1product,plus1acceptdate,plus2product,plus2acceptdate,plus3product,plus3acceptdate,plus4product,plus4acceptdate,plus5product,plus5acceptdate,plus6product,plus6acceptdate,plus7product,plus7acceptdate,plus8product,plus8acceptdate,plus9product,plus9acceptdate) VALUES (0,'" + v6.sqlDD(d.name) + "','" + v6.sqlDD(d.licensekey) + "','" + v6.sqlDD(d.licensekeybase) + "','" + v6.sqlDD(d.serialnumber) + "','" + v6.sqlDD(d.share_licencekey) + "','" + v6.sqlDD(d.share_password) + "','" + v6.sqlDD(d.mysqlip) + "','" + v6.sqlDD(d.mysqlaccount) + "','" + v6.sqlDD(d.mysqlpassword) + "','" + v6.sqlDD(d.acceptdatetime) + "','" + v6.sqlDD(d.firstdatetime) + "','" + v6.sqlDD(d.lastdatetime) + "','" + v6.sqlDD(d.plus1product) + "','" + v6.sqlDD(d.plus1acceptdate) + "','" + v6.sqlDD(d.plus2product) + "','" + v6.sqlDD(d.plus2acceptdate) + "','" + v6.sqlDD(d.plus3product) + "','" + v6.sqlDD(d.plus3acceptdate) + "','" + v6.sqlDD(d.plus4product) + "','" + v6.sqlDD(d.plus4acceptdate) + "','" + v6.sqlDD(d.plus5product) + "','" + v6.sqlDD(d.plus5acceptdate) + "','" + v6.sqlDD(d.plus6product) + "','" + v6.sqlDD(d.plus6acceptdate) + "','" + v6.sqlDD(d.plus7product) + "','" + v6.sqlDD(d.plus7acceptdate) + "','" + v6.sqlDD(d.plus8product) + "','" + v6.sqlDD(d.plus8acceptdate) + "','" + v6.sqlDD(d.plus9product) + "','" + v6.sqlDD(d.plus9acceptdate) + "');";
		}

		/// <summary>
		/// Records now as the row's last access time.
		/// </summary>
		public void PutLastDate(int id, MySqlConnection con)
		{
			Sql.ExecuteNonQuery("UPDATE LICENSE SET lastdatetime='" + v6.sqlDD(v6.timeNow()) + "' WHERE id=" + id.ToString(), con);
		}



		/// <summary>
		/// The worker writes the key and share settings, then returns CheckLicense(ssid) on the
		/// same connection, so the caller gets the resolved record after the write.
		/// </summary>
		public DATA PutLicense(int id, string ssid, string username, string licensekey, string sharekey, string sharepass, string msg, IWin32Window f)
		{
			DATA data = null;
			MySql.WNDSQL r = Sql.Execute(msg, new { id = id, ssid = ssid, username = username, licensekey = licensekey, sharekey = sharekey, sharepass = sharepass }, this.PutLicense, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					data = r.Obj;
				}
			}
			return data;
		}
		public object PutLicense(dynamic obj, MySqlConnection con)
		{
			int id = (int)obj.id;
			string username = (string)obj.username;
			string ssid = (string)obj.ssid;
			string licensekey = (string)obj.licensekey;
			string sharekey = (string)obj.sharekey;
			string sharepass = (string)obj.sharepass;
			PutLicense(id, username, licensekey, sharekey, sharepass, con);
			return this.CheckLicense(ssid, con);
		}

		/// <summary>
		/// Sets both licensekey and licensekeybase to the entered key and stamps acceptdatetime
		/// with now. licensekeybase keeps that key after ClearLicense blanks licensekey.
		/// </summary>
		public void PutLicense(int id, string username, string licensekey, string sharekey, string sharepass, MySqlConnection con)
		{
			string datetime = v6.timeNow();
			Sql.ExecuteNonQuery("UPDATE LICENSE SET name='" + v6.sqlDD(username) + "',licensekey='" + v6.sqlDD(licensekey) + "',licensekeybase='" + v6.sqlDD(licensekey) + "',acceptdatetime='" + datetime + "',share_licencekey='" + v6.sqlDD(sharekey) + "',share_password='" + v6.sqlDD(sharepass) + "' WHERE id=" + id.ToString(), con);
		}
		/// <summary>
		/// Invoice counterpart of PutLicense: the worker stores the key in plus3product and then
		/// returns the resolved record from CheckLicense.
		/// </summary>
		public DATA PutLicense_Invoice(int id, string ssid, string username, string licensekey, string msg, IWin32Window f)
		{
			DATA data = null;
			MySql.WNDSQL r = Sql.Execute(msg, new { id = id, ssid = ssid, username = username, licensekey = licensekey }, this.PutLicense_Invoice, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					data = r.Obj;
				}
			}
			return data;
		}
		public object PutLicense_Invoice(dynamic obj, MySqlConnection con)
		{
			int id = (int)obj.id;
			string username = (string)obj.username;
			string ssid = (string)obj.ssid;
			string licensekey = (string)obj.licensekey;
			PutLicense_Invoice(id, username, licensekey, con);
			return this.CheckLicense(ssid, con);
		}

		/// <summary>
		/// Writes the key into slot 3 and stamps plus3acceptdate with now, leaving the main key
		/// fields untouched.
		/// </summary>
		public void PutLicense_Invoice(int id, string username, string licensekey, MySqlConnection con)
		{
			Sql.ExecuteNonQuery("UPDATE LICENSE SET name='" + v6.sqlDD(username) + "',plus3product='" + v6.sqlDD(licensekey) + "',plus3acceptdate='" + v6.timeNow() + "' WHERE id=" + id.ToString(), con);
		}





		/// <summary>
		/// Updates only the share key and password of row id. The result is whether the UPDATE
		/// succeeded, and false on a non-OK status.
		/// </summary>
		public bool PutLicense(int id, string sharekey, string sharepass, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("設定中･･･", new { id = id, sharekey = sharekey, sharepass = sharepass }, this.PutLicenseShare, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}
		public object PutLicenseShare(dynamic obj, MySqlConnection con)
		{
			bool rt = false;
			int id = (int)obj.id;
			string sharekey = (string)obj.sharekey;
			string sharepass = (string)obj.sharepass;
			rt = Sql.ExecuteNonQuery("UPDATE LICENSE SET share_licencekey='" + v6.sqlDD(sharekey) + "',share_password='" + v6.sqlDD(sharepass) + "' WHERE id=" + id.ToString(), con);
			return rt;
		}

		/// <summary>
		/// Releases a main key; false when no row holds it or the status is not OK.
		/// </summary>
		public bool ClearLicense(string licensekey, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("解除中･･･", new { licensekey = licensekey }, this.ClearLicense, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}

		/// <summary>
		/// Blanks licensekey, acceptdatetime and the share pair but keeps licensekeybase. This lets
		/// CheckLicense later find the released row through its licensekey='' AND licensekeybase
		/// lookup and hand it to another machine.
		/// </summary>
		public object ClearLicense(dynamic obj, MySqlConnection con)
		{
			bool rt = false;
			string licensekey = (string)obj.licensekey;
			DATA data = this.GetFromLicensekey(licensekey, con);
			if (data != null)
			{
				rt = Sql.ExecuteNonQuery("UPDATE LICENSE SET licensekey='',acceptdatetime='',share_licencekey='',share_password='' WHERE id=" + v6.intValue(data.id).ToString(), con);
			}
			return rt;
		}
		public bool ClearLicense_Invoice(string licensekey, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("解除中･･･", new { licensekey = licensekey }, this.ClearLicense_Invoice, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}

		/// <summary>
		/// Empties the invoice slot but writes now into plus3acceptdate, so after a release that
		/// date holds the time of the release.
		/// </summary>
		public object ClearLicense_Invoice(dynamic obj, MySqlConnection con)
		{
			bool rt = false;
			string licensekey = (string)obj.licensekey;
			DATA data = this.GetFromLicensekey_Invoice(licensekey, con);
			if (data != null)
			{
				rt = Sql.ExecuteNonQuery("UPDATE LICENSE SET plus3product='',plus3acceptdate='" + v6.timeNow() + "' WHERE id=" + v6.intValue(data.id).ToString(), con);
			}
			return rt;
		}

		/// <summary>
		/// Asks whether this machine may accept the key; false on a non-OK status.
		/// </summary>
		public bool AcceptCheck(string ssid, string licensekey, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("確認中･･･", new { ssid = ssid, licensekey = licensekey }, this.AcceptCheck, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}
		/// <summary>
		/// True when no row holds the key or the row that holds it belongs to ssid. For example,
		/// with the key stored on the row of serial A, ssid A gives true and ssid B gives false. A
		/// lookup that throws also leaves data null and so gives true.
		/// </summary>
		public object AcceptCheck(dynamic obj, MySqlConnection con)
		{
			bool rt = false;
			string ssid = (string)obj.ssid;
			string licensekey = (string)obj.licensekey;
			DATA data = GetFromLicensekeyForAcceptCheck(licensekey, con);
			if (data != null)
			{
				if (data.serialnumber.Equals(ssid))
				{
					rt = true;
				}
			}
			else
			{
				rt = true;
			}
			return rt;
		}
		public bool AcceptCheck_Invoice(string ssid, string licensekey, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("確認中･･･", new { ssid = ssid, licensekey = licensekey }, this.AcceptCheck_Invoice, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}
		/// <summary>
		/// Same rule as AcceptCheck, with the same lookup across the main key and all plus slots.
		/// </summary>
		public object AcceptCheck_Invoice(dynamic obj, MySqlConnection con)
		{
			bool rt = false;
			string ssid = (string)obj.ssid;
			string licensekey = (string)obj.licensekey;
			DATA data = GetFromLicensekeyForAcceptCheck(licensekey, con);
			if (data != null)
			{
				if (data.serialnumber.Equals(ssid))
				{
					rt = true;
				}
			}
			else
			{
				rt = true;
			}
			return rt;
		}

		/// <summary>
		/// True when some row's licensekeybase and share_password match, checked through
		/// GetShareAccess. This differs from ChekckShare, which matches the share_licencekey
		/// column.
		/// </summary>
		public bool CheckLicense(string sharekey, string sharepass, IWin32Window f)
		{
			bool rt = false;
			MySql.WNDSQL r = Sql.Execute("確認中･･･", new { sharekey = sharekey, sharepass = sharepass }, this.CheckLicense, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					rt = r.Obj;
				}
			}
			return rt;
		}
		public object CheckLicense(dynamic obj, MySqlConnection con)
		{
			var sharekey = (string)obj.sharekey;
			var sharepass = (string)obj.sharepass;
			var data2 = GetShareAccess(sharekey, sharepass, con);
			return data2 != null;
		}
		/// <summary>
		/// Opens its own connection; any exception while connecting or resolving gives null.
		/// </summary>
		public DATA CheckLicense(string ssid)
		{
			DATA data = null;
			try
			{
				using(MySqlConnection cn=Sql.Connect())
				{
					data = CheckLicense(ssid, cn);
				}
			}
			catch (Exception)
			{
			}
			return data;
		}
		/// <summary>
		/// Resolves this machine's licence. It fetches the row by ssid or inserts the Init default.
		/// If a share pair is set, it borrows the owner row's database fields and id. Otherwise, if
		/// a key is set and a released row exists with that base key, it takes that row over.
		/// Finally it stamps the last access date. Example: machine B enters key K after machine A
		/// cleared it. B's row (say id 7) is deleted and A's old row (id 3) receives B's serial, so
		/// B keeps that row's firstdatetime and plus products.
		/// </summary>
		public DATA CheckLicense(string ssid, MySqlConnection con)
		{
			DATA data = Get(ssid, con);
			// data is never null here because Get always starts from Init. If the re-read after a
			// successful insert still misses, id stays 0.
			if (data.id == 0)
			{
				if (Add(data, con))
				{
					data = Get(ssid, con);
				}
			}
			// Defaults to the machine's own row, which the share branch may redirect to the owner
			// row.
			data.mysqlconnectid = data.id;
			if (data.share_licencekey.Length > 0 && data.share_password.Length > 0)
			{
				DATA data2 = GetShareAccess(data.share_licencekey, data.share_password, con);
				if (data2 != null)
				{
					data.mysqlip = data2.mysqlip;
					data.mysqlaccount = data2.mysqlaccount;
					data.mysqlpassword = data2.mysqlpassword;
					data.mysqlconnectid = data2.id;
				}
			}
			else if (data.licensekey.Length > 0)
			{
				DATA data2 = null;
				try
				{
					// Only a row with an empty licensekey, one released by ClearLicense or never
					// assigned a main key, can be taken over.
					using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE licensekey='' AND licensekeybase=@licensekey", con))
					{
						cmd.Parameters.AddWithValue("@licensekey", data.licensekey);
						using (MySqlDataReader rd = cmd.ExecuteReader())
						{
							if (rd.Read() == true)
							{
								data2 = Set(rd);
							}
						}
					}
				}
				catch (Exception)
				{
				}

				if (data2 != null)
				{
					// The machine's own row is deleted before the takeover row is given this ssid,
					// so that the re-read by serialnumber can find only one row.
					Sql.ExecuteNonQuery("DELETE FROM LICENSE WHERE id=" + data.id.ToString(), con);
					data.id = data2.id;
					data.licensekeybase = data2.licensekeybase;
					data.share_licencekey = data2.share_licencekey;
					data.share_password = data2.share_password;
					data.mysqlip = data2.mysqlip;
					data.mysqlaccount = data2.mysqlaccount;
					data.mysqlpassword = data2.mysqlpassword;

					// Registration date and product slots come from the taken-over row; name,
					// licensekey, serialnumber, acceptdatetime and lastdatetime stay this
					// machine's.
					data.firstdatetime = data2.firstdatetime;
					data.plus1product = data2.plus1product;
					data.plus1acceptdate = data2.plus1acceptdate;
					data.plus2product = data2.plus2product;
					data.plus2acceptdate = data2.plus2acceptdate;
					data.plus3product = data2.plus3product;
					data.plus3acceptdate = data2.plus3acceptdate;
					data.plus4product = data2.plus4product;
					data.plus4acceptdate = data2.plus4acceptdate;
					data.plus5product = data2.plus5product;
					data.plus5acceptdate = data2.plus5acceptdate;
					data.plus6product = data2.plus6product;
					data.plus6acceptdate = data2.plus6acceptdate;
					data.plus7product = data2.plus7product;
					data.plus7acceptdate = data2.plus7acceptdate;
					data.plus8product = data2.plus8product;
					data.plus8acceptdate = data2.plus8acceptdate;
					data.plus9product = data2.plus9product;
					data.plus9acceptdate = data2.plus9acceptdate;

					Sql.ExecuteNonQuery("UPDATE LICENSE SET name='" + v6.sqlDD(data.name) + "',licensekey='" + v6.sqlDD(data.licensekey) + "',licensekeybase='" + v6.sqlDD(data.licensekeybase) + "',serialnumber='" + v6.sqlDD(data.serialnumber) + "',share_licencekey='" + v6.sqlDD(data.share_licencekey) + "',share_password='" + v6.sqlDD(data.share_password) + "',mysqlip='" + v6.sqlDD(data.mysqlip) + "',mysqlaccount='" + v6.sqlDD(data.mysqlaccount) + "',mysqlpassword='" + v6.sqlDD(data.mysqlpassword) + "',acceptdatetime='" + v6.sqlDD(data.acceptdatetime) + "',firstdatetime='" + v6.sqlDD(data.firstdatetime) + "',lastdatetime='" + v6.sqlDD(data.lastdatetime) + "',plus1product='" + v6.sqlDD(data.plus1product) + "',plus1acceptdate='" + v6.sqlDD(data.plus1acceptdate) + "',plus2product='" + v6.sqlDD(data.plus2product) + "',plus2acceptdate='" + v6.sqlDD(data.plus2acceptdate) + "',plus3product='" + v6.sqlDD(data.plus3product) + "',plus3acceptdate='" + v6.sqlDD(data.plus3acceptdate) + "',plus4product='" + v6.sqlDD(data.plus4product) + "',plus4acceptdate='" + v6.sqlDD(data.plus4acceptdate) + "',plus5product='" + v6.sqlDD(data.plus5product) + "',plus5acceptdate='" + v6.sqlDD(data.plus5acceptdate) + "',plus6product='" + v6.sqlDD(data.plus6product) + "',plus6acceptdate='" + v6.sqlDD(data.plus6acceptdate) + "',plus7product='" + v6.sqlDD(data.plus7product) + "',plus7acceptdate='" + v6.sqlDD(data.plus7acceptdate) + "',plus8product='" + v6.sqlDD(data.plus8product) + "',plus8acceptdate='" + v6.sqlDD(data.plus8acceptdate) + "',plus9product='" + v6.sqlDD(data.plus9product) + "',plus9acceptdate='" + v6.sqlDD(data.plus9acceptdate) + "' WHERE id=" + data.id.ToString(), con);
					// Re-reads by ssid so the caller gets the merged row as stored, under its new
					// id.
					data = Get(ssid, con);
				}
			}
			// Stamps lastdatetime on whichever row was finally resolved; the returned object still
			// holds the value read before this write.
			PutLastDate(data.id, con);
			return data;
		}

		/// <summary>
		/// An offline format check on a 17-character key: a 4-character prefix that must be one of
		/// two fixed values, then three check digits. Position 4 covers 5 to 9, position 10 covers
		/// 11 to 13 and position 14 covers 15 to 16. In addition, the digits of positions 4 to 16,
		/// read as one number, must divide by 19. No database is used, and any other length is
		/// rejected.
		/// </summary>
		public bool appChkLicenseKey(string s)
		{
			bool rt = false;
			if (s.Length==17)
			{
				if (s.Substring(0, 4).Equals("QD5K") || s.Substring(0, 4).Equals("QY5K"))
				{
					string t1 = s.Substring(5, 5);
					string c1 = appChkLicenseKeyCDsub1(t1);

					string t2 = s.Substring(11, 3);
					string c2 = appChkLicenseKeyCDsub1(t2);
					string t3 = s.Substring(15, 2);
					string c3 = appChkLicenseKeyCDsub1(t3);


					// チェックデジット以外の数字だけ加算し １桁目を取る
					// チェックデジットが一致するか？
					if (c1.Equals(s.Substring(4, 1)) == true
						&& c2.Equals(s.Substring(10, 1)) == true
						&& c3.Equals(s.Substring(14, 1)) == true
						&& appChkLicenseKeyCDsub2(s.Substring(4, 13),19) == true
						)
					{
						rt = true;
					}
				}
			}
			return rt;
		}
		/// <summary>
		/// Sums only the decimal digits and returns the last digit of the sum as a string. For
		/// "12345" the sum is 15, giving "5"; "A7B" gives "7"; a group with no digits gives "0".
		/// </summary>
		private string appChkLicenseKeyCDsub1(string s)
		{
			int i;
			int r = 0;
			for (i = 0; i < s.Length; i++)
			{
				string ss = s.Substring(i, 1);
				if(ss.CompareTo("0")>=0 && ss.CompareTo("9")<=0)
				{
					r += int.Parse(ss);
				}
			}
			string tt = r.ToString();
			return tt.Substring(tt.Length - 1, 1);
		}
		/// <summary>
		/// Concatenates the decimal digits into one number and tests divisibility by p. Non-digits
		/// are skipped, so "1-9" reads as 19, which divides by 19 and gives true. The caller passes
		/// at most 13 characters, so the value stays below 10^13 and fits an Int64.
		/// </summary>
		private bool appChkLicenseKeyCDsub2(string s,int p)
		{
			bool rt = false;
			int i;
			Int64 r = 0;
			for (i = 0; i < s.Length; i++)
			{
				string ss = s.Substring(i, 1);
				if (ss.CompareTo("0") >= 0 && ss.CompareTo("9") <= 0)
				{
					r *= 10;
					r += int.Parse(ss);
				}
			}
			if(r % p == 0)
			{
				rt = true;
			}
			return rt;
		}

		/// <summary>
		/// Builds a DEVICEDATA from plain values; the two row overloads delegate to it.
		/// </summary>
		public DEVICEDATA DeviceSet(int id,string name, string serialnumber, string share_licensekey, string share_password, bool enabled,string mysqlip, string mysqlaccount, string mysqlpassword,int mysqlconnectid,string acceptdatetime,string firstdatetime,string lastdatetime)
		{
			var d = new DEVICEDATA()
			{
				id = id,
				name = name,
				serialnumber = serialnumber,
				share_licensekey = share_licensekey,
				share_password = share_password,
				enabled = enabled,
				mysqlip = mysqlip,
				mysqlaccount = mysqlaccount,
				mysqlpassword = mysqlpassword,
				mysqlconnectid = mysqlconnectid,
				acceptdatetime = acceptdatetime,
				firstdatetime = firstdatetime,
				lastdatetime = lastdatetime
			};
			return d;
		}
		/// <summary>
		/// Only an enabled value of exactly 1 maps to true; 0, 2 or anything else reads as
		/// disabled.
		/// </summary>
		public DEVICEDATA DeviceSet(MySqlDataReader dr)
		{
			return DeviceSet(v6.intValue(dr["id"]), v6.srTrim(dr["name"]), v6.srTrim(dr["serialnumber"]), v6.srTrim(dr["share_licensekey"]), v6.srTrim(dr["share_password"]), v6.intValue(dr["enabled"])==1, v6.srTrim(dr["mysqlip"]), v6.srTrim(dr["mysqlaccount"]), v6.srTrim(dr["mysqlpassword"]), v6.intValue(dr["mysqlconnectid"]), v6.srTrim(dr["acceptdatetime"]), v6.srTrim(dr["firstdatetime"]), v6.srTrim(dr["lastdatetime"]));
		}
		public DEVICEDATA DeviceSet(DataRow dr)
		{
			return DeviceSet(v6.intValue(dr["id"]), v6.srTrim(dr["name"]), v6.srTrim(dr["serialnumber"]), v6.srTrim(dr["share_licensekey"]), v6.srTrim(dr["share_password"]), v6.intValue(dr["enabled"])==1, v6.srTrim(dr["mysqlip"]), v6.srTrim(dr["mysqlaccount"]), v6.srTrim(dr["mysqlpassword"]), v6.intValue(dr["mysqlconnectid"]), v6.srTrim(dr["acceptdatetime"]), v6.srTrim(dr["firstdatetime"]), v6.srTrim(dr["lastdatetime"]));
		}
		/// <summary>
		/// Unlike LICENSE, DEVICE stores mysqlconnectid and an int enabled flag. IF NOT EXISTS
		/// makes reruns from Open leave existing data in place.
		/// </summary>
		public string DeviceCreateQuery()
		{
			return "CREATE TABLE IF NOT EXISTS DEVICE (id int AUTO_INCREMENT,name varchar(100),serialnumber varchar(100),share_licensekey varchar(30),share_password varchar(100),enabled int,mysqlip varchar(320),mysqlaccount varchar(100),mysqlpassword varchar(100),mysqlconnectid int,acceptdatetime varchar(30),firstdatetime varchar(30),lastdatetime varchar(30),PRIMARY KEY(id));";
		}



		/// <summary>
		/// Posts ssid and a service password as form fields and reads the response body as a
		/// DEVICEDATA JSON object. A network failure or an unparseable body leaves ret null.
		/// </summary>
		public async Task<DEVICEDATA> GetDevice(string ssid)
		{
			DEVICEDATA ret = null;

			try
			{
				using (var httpClient = new HttpClient())
				{
					var param = new System.Collections.Generic.Dictionary<string, string>()
					{
						{ "ssid", ssid },
						{ "pw", "API_PASSWORD_PLACEHOLDER" /*パスワード*/ }
					};
					var content = new FormUrlEncodedContent(param);
					var response = await httpClient.PostAsync(@"https://service.example/php/systemterminal/GetLicense.php?", content);
					// The read is started here and awaited inside the inner try, so a malformed
					// body is handled separately from transport errors. The body is parsed
					// whatever the HTTP status code.
					var responseContent = response.Content.ReadAsStringAsync();
					try
					{
						ret = JsonConvert.DeserializeObject<DEVICEDATA>(await responseContent);
					}
					catch (Exception e)
					{
					}
				}
			}
			catch (Exception p)
			{
			}
			if(ret==null)
			{
				var a2 = DeviceSet(0, "テスト", "x2", "sk", "sp",false, "192", "000", "pass", 128, @"1982/01/01 10:00:01", @"2010/01/02 12:00:00", "2030/11/02 01:02:03");
				await PutDevice(a2);
			}
			else
			{
				var a2 = DeviceSet(0, "テスト2", "x2", "sk1", "sp1", true, "1921", "0001", "pass1", 128, @"1982/01/01 10:00:02", @"2010/01/02 12:00:03", "2030/11/02 01:02:04");
				await PutDevice(a2);
			}
			return ret;
		}
		/// <summary>
		/// Serialises the record as indented JSON and posts it in the data field. The result is
		/// true only when the reply parses as a non-null DEVICEDATA; a body of null, unparseable
		/// JSON or a network failure gives false.
		/// </summary>
		public async Task<bool> PutDevice(DEVICEDATA d)
		{
			bool ret = false;

			var data = Newtonsoft.Json.JsonConvert.SerializeObject(d, Newtonsoft.Json.Formatting.Indented);

			try
			{
				using (var httpClient = new HttpClient())
				{
					var param = new System.Collections.Generic.Dictionary<string, string>()
					{
						{ "data", data },
						{ "pw", "API_PASSWORD_PLACEHOLDER" /*パスワード*/ }
					};
					var content = new FormUrlEncodedContent(param);
					var response = await httpClient.PostAsync(@"https://service.example/php/systemterminal/PutLicense.php?", content);
					var responseContent = response.Content.ReadAsStringAsync();
					try
					{
						string text = await responseContent;
						ret = JsonConvert.DeserializeObject<DEVICEDATA>(text) != null;
					}
					catch (Exception e)
					{
					}
				}
			}
			catch (Exception p)
			{
			}
			return ret;
		}
		public async Task<bool> CheckDevice(string share_licensekey,string share_password)
		{
			bool ret = false;

			share_licensekey="SHARE_LICENSEKEY_PLACEHOLDER";
			share_password="password";

			try
			{
				using (var httpClient = new HttpClient())
				{
					var param = new System.Collections.Generic.Dictionary<string, string>()
					{
						{ "share_licensekey", share_licensekey },
						{ "share_password", share_password },
						{ "pw", "API_PASSWORD_PLACEHOLDER" /*パスワード*/ }
					};
					var content = new FormUrlEncodedContent(param);

					var response = await httpClient.PostAsync(@"https://service.example/php/systemterminal/CheckLicense.php?", content);

					var responseContent = response.Content.ReadAsStringAsync();
					try
					{
						// The body must be a JSON boolean literal; any other content throws inside
						// the inner try and leaves ret false.
						ret= JsonConvert.DeserializeObject<bool>(await responseContent);
					}
					catch (Exception e)
					{
					}
				}
			}
			catch (Exception p)
			{
			}
			return ret;
		}

		/// <summary>
		/// Returns an empty list, never null, when the status is not OK or the worker returns
		/// nothing.
		/// </summary>
		public List<DEVICEDATA> GetDeviceList(int connectid, IWin32Window f)
		{
			List<DEVICEDATA> List = new List<DEVICEDATA>();
			MySql.WNDSQL r = Sql.Execute("チェック中･･･", new { connectid=connectid }, this.GetDeviceList, f);
			if (r.Status == MySql.WNDSQLSTATUS.OK)
			{
				if (r.Obj != null)
				{
					List = r.Obj;
				}
			}
			return List;
		}
		/// <summary>
		/// Opens its own connection and gives an empty list if connecting or querying throws.
		/// </summary>
		public List<DEVICEDATA> GetDeviceList(int connectid)
		{
			List<DEVICEDATA> List = new List<DEVICEDATA>();
			try
			{
				using (MySqlConnection cn = Sql.Connect())
				{
					List = (List<DEVICEDATA>)this.GetDeviceList(new { connectid = connectid }, cn);
					cn.Close();
				}
			}
			catch (Exception)
			{
			}
			return List;
		}
		/// <summary>
		/// Loads the LICENSE row whose id is connectid, then the DEVICE rows whose share_licensekey
		/// equals that row's licensekeybase and whose share_password equals its share_password.
		/// This is the same base-key pairing that GetShareAccess uses. An unknown id gives an empty
		/// list.
		/// </summary>
		public object GetDeviceList(dynamic obj, MySqlConnection con)
		{
			int connectid = (int)obj.connectid;
			List<DEVICEDATA> List = new List<DEVICEDATA>();
			DATA data = null;
			try
			{
				using (MySqlCommand cmd = new MySqlCommand("SELECT * FROM LICENSE WHERE id=" + connectid.ToString(), con))
				{
					using (MySqlDataReader rd = cmd.ExecuteReader())
					{
						if (rd.Read() == true)
						{
							data = Set(rd);
						}
					}
				}
			}
			catch (Exception)
			{
			}

			if (data != null)
			{
				using (DataTable dt = new DataTable())
				{
					using (MySqlDataAdapter da = new MySqlDataAdapter("SELECT * FROM DEVICE WHERE share_licensekey=@share_licensekey AND share_password=@share_password", con))
					{
						da.SelectCommand.Parameters.AddWithValue("@share_licensekey", data.licensekeybase);
						da.SelectCommand.Parameters.AddWithValue("@share_password", data.share_password);
						da.Fill(dt);
						foreach (DataRow dr in dt.Rows)
						{
							List.Add(DeviceSet(dr));
						}
					}
				}
			}
			return List;
		}
		/// <summary>
		/// Runs the worker under a progress window; the outcome is not returned to the caller.
		/// </summary>
		public void PutDeviceEnable(List<DEVICEDATA> dlist, IWin32Window f)
		{
			Sql.Execute("設定中･･･", new { dlist = dlist }, this.PutDeviceEnable, f);
		}
		/// <summary>
		/// Builds one batch with an UPDATE per device, keyed on serialnumber, so every DEVICE row
		/// sharing a serial changes together; enabled is written as 1 or 2. An empty list sends
		/// nothing, and the worker returns true whatever the batch result.
		/// </summary>
		public object PutDeviceEnable(dynamic obj, MySqlConnection con)
		{
			List<DEVICEDATA> dlist = obj.dlist;
			if (dlist.Count > 0)
			{
				string sql = "";
				foreach (var d in dlist)
				{
					sql += "UPDATE DEVICE SET enabled=" + (d.enabled == true ? "1" : "2") + " WHERE serialnumber='" + v6.sqlDD(d.serialnumber) + "';";
				}
				if (sql.Length > 0)
				{
					Sql.ExecuteNonQuery(sql, con);
				}
			}
			return true;
		}

		public void RemoveDevice(List<DEVICEDATA> dlist, IWin32Window f)
		{
			Sql.Execute("削除中･･･", new { dlist = dlist }, this.RemoveDevice, f);
		}
		/// <summary>
		/// Builds one batch of DELETEs keyed on serialnumber, so every DEVICE row with a listed
		/// serial is removed. An empty list sends nothing, and the worker returns true whatever the
		/// outcome.
		/// </summary>
		public object RemoveDevice(dynamic obj, MySqlConnection con)
		{
			List<DEVICEDATA> dlist = obj.dlist;
			if (dlist.Count > 0)
			{
				string sql = "";
				foreach (var d in dlist)
				{
					sql += "DELETE FROM DEVICE WHERE serialnumber='" + v6.sqlDD(d.serialnumber) + "';";
				}
				if (sql.Length > 0)
				{
					Sql.ExecuteNonQuery(sql, con);
				}
			}
			return true;
		}
	}
}

/*
 * Reads the names of configured ODBC data sources from the Windows registry, first under
 * LocalMachine and then under CurrentUser, and returns them in that order as DATA entries labelled
 * through sysname. For each name listed under ODBC.INI\ODBC Data Sources, the key with the same
 * name under ODBC.INI supplies the Server and LastUser values. Keys are opened read-only, and a
 * source whose key can't be opened or read is left out.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;

namespace _900VB6LIKEMODULES
{
    public class ODBCLIST
    {
        public List<DATA> GetList()
        {
            List<DATA> list = new List<DATA>();
            list.AddRange(GetList(@"SOFTWARE\ODBC\ODBC.INI\", Registry.LocalMachine, "システム", ""));
            list.AddRange(GetList(@"SOFTWARE\ODBC\ODBC.INI\", Registry.CurrentUser, "ユーザー", ""));
            return list;
        }


        /// <summary>
        /// Walks keynamebase plus ODBC Data Sources one segment at a time from keybase. Example:
        /// SOFTWARE\ODBC\ODBC.INI\ODBC Data Sources\ gives SOFTWARE, ODBC, ODBC.INI and ODBC Data
        /// Sources, plus a last empty segment from the trailing backslash, which is skipped. If any
        /// segment is missing, regkey2 becomes null, later segments are not opened and an empty
        /// list is returned.
        /// </summary>
        private List<DATA> GetList(string keynamebase,RegistryKey keybase,string sysname,string bit)
        {
            List<DATA> list = new List<DATA>();
            int n1 = 0;
            int n2 = 0;
            string keyname = keynamebase+@"ODBC Data Sources\";

            RegistryKey regkey2 = keybase;

            do
            {
                n2 = keyname.IndexOf(@"\", n1);

                string key1 = "";
                if (n2 != -1)
                {
                    key1 = keyname.Substring(n1, n2 - n1);
                    n1 = n2 + 1;
                }
                else
                {
                    key1 = keyname.Substring(n1);
                }

                if ((key1.Equals(string.Empty) == false) && (regkey2 != null))
                {
                    // Each key opened along the way except the last is closed once its child is open.
                    RegistryKey next = regkey2.OpenSubKey(key1, false);
                    // keybase is the root key passed in by the caller and is never closed here.
                    if (regkey2 != keybase)
                    {
                        regkey2.Close();
                    }
                    regkey2 = next;
                }

            } while (n2 != -1);

            if (regkey2 == null)
            {
                return list;
            }

            // サブキーの値 名前、型、データ
            foreach (string name in regkey2.GetValueNames())
            {
                // Each value name under ODBC Data Sources is a source name, and its details sit in
                // the sibling key keynamebase + name.
                string keyname2 = keynamebase + name;

                try
                {
                    using (Microsoft.Win32.RegistryKey regkey = keybase.OpenSubKey(keyname2))
                    {
                        string strsvr = "";
                        // A missing Server or LastUser value reads as an empty string through the
                        // default argument.
                        object svr = regkey.GetValue("Server", "");
                        if (svr != null)
                        {
                            strsvr = svr.ToString();
                        }

                        string striduser = "";
                        svr = regkey.GetValue("LastUser", "");
                        if (svr != null)
                        {
                            striduser = svr.ToString();
                        }

                        // Bitness is whatever the caller passed, which is an empty string from
                        // GetList(), and password is always empty.
                        list.Add(new DATA { sysname = sysname ,Bitness = bit, Name = name, server = strsvr, lastuser = striduser ,password=""});

                        regkey.Close();
                    }

                }
                catch (Exception) { }
            }

            // At this point regkey2 is the ODBC Data Sources key, never keybase, because at least
            // one segment was opened.
            regkey2.Close();

            return list;
        }

        /// <summary>
        /// Describes one data source: its name, the scope label from sysname, and the Server and
        /// LastUser values read for it.
        /// </summary>
        public class DATA
        {
            public string sysname { set; get; }
            public string Bitness { set; get; }
            public string Name { set; get; }
            public string server { set; get; }
            public string lastuser { set; get; }
            public string password { set; get; }
        }
    }
}

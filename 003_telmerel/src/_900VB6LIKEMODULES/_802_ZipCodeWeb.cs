/*
 * Looks up postal-code and address records by posting a query to a web search service and turning
 * the JSON reply into ZIP objects. Search sends a postcode as search1 and SearchFromAddr sends an
 * address as search2, each with the pw field. Both pass every reply row of at least 12 values
 * through Set, which fills zipcode7 with AddHyphen and cleans addr2 with Correct. A single match
 * is returned directly; several are sorted by zipcode and offered in wndZipCodeWebSelect;
 * otherwise the disabled empty record from Init comes back. The v6 object from the constructor
 * supplies srTrim for reply values and intValue for the company flag.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace _900VB6LIKEMODULES
{
    public class _802_ZipCodeWeb
    {
        // QDELI_ZIPCODEURL points the search at another server (the stand-in on this machine).
        private static readonly string URL = Environment.GetEnvironmentVariable("QDELI_ZIPCODEURL") ?? "https://zipsearch.example/postcode/zipsearch.php";
        /// <summary>
        /// Sent as the "pw" form field with every query.
        /// </summary>
        private const string PW = "YOUR_SERVICE_PASSWORD";

        /// <summary>
        /// Used for srTrim and intValue on reply values and handed to the selection window. The
        /// searches read it, so it comes from the constructor.
        /// </summary>
        private _900_VB6Modules v6 = null;
        /// <summary>
        /// Combined with "\WNDSELECT" to form the first argument of wndZipCodeWebSelect.
        /// </summary>
        private string Hregkey = "";

        public enum SEARCHMODE
        {
            POSTCODE = 0,
            ADDRESS = 1
        }

        /// <summary>
        /// zipcode7 is derived from zipcode by AddHyphen. The searches never fill oldzipcode or
        /// addr3.
        /// </summary>
        public class ZIP
        {
            /// <summary>
            /// Init sets this to false and every record built from a reply sets it to true, so
            /// callers can test it to tell a hit from no result.
            /// </summary>
            public bool enabled { get; set; }
            public string zipcode { get; set; }
            public string zipcode7 { get; set; }
            public string prefcode { get; set; }
            public string oldzipcode { get; set; }
            public string prefkana { get; set; }
            public string addr1kana { get; set; }
            public string addr2kana { get; set; }
            public string pref { get; set; }
            public string addr1 { get; set; }
            public string addr2 { get; set; }
            public string addr3 { get; set; }
            /// <summary>
            /// True when v6.intValue of reply column 9 returns 1. It also stops Correct from
            /// editing addr2.
            /// </summary>
            public bool company { get; set; }
            public string companynamekana { get; set; }
            public string companyname { get; set; }


        }

        public _802_ZipCodeWeb(string _Hregkey, _900_VB6Modules _v6)
        {
            Hregkey = _Hregkey;
            v6 = _v6;
        }
        /// <summary>
        /// ZIPコードで検索
        /// </summary>
        /// <param name="postcode"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ZIP Search(string postcode, IWin32Window owner)
        {
            // Starts as the disabled empty record. That record is returned when the post fails,
            // nothing matches, the dialog is cancelled or an exception occurs.
            ZIP ret = Init();
            try
            {
                using (_940_WebPost p = new _940_WebPost())
                {
                    p.RequestUrl = URL;
                    p.Param("search1", postcode);
                    p.Param("search2", "");
                    p.Param("pw", PW);
                    // Limit for postcode lookups; the address search sets 60000.
                    p.TimeOut = 10000;

                    if (p.Post())
                    {
                        List<ZIP> addrs = new List<ZIP>();
                        List<List<string>> tmpaddrs = new List<List<string>>();
                        try
                        {
                            // Parsed without a target type. The reply must enumerate as rows whose
                            // items each expose a Value, read in order. A parse failure is
                            // swallowed, so only rows completed before it are kept.
                            dynamic result = JsonConvert.DeserializeObject<object>(p.Response);
                            foreach (var i in result)
                            {
                                List<string> row = new List<string>();
                                foreach (var j in i)
                                {
                                    row.Add(v6.srTrim(j.Value));
                                }
                                tmpaddrs.Add(row);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        foreach (List<string> d in tmpaddrs)
                        {
                            // Rows with fewer than 12 values are skipped. Columns map as: 0
                            // zipcode, 1 prefcode, 2–4 kana for pref, addr1 and addr2, 5 pref, 6
                            // addr1, 7 addr2, 9 company flag, 10–11 company name kana and name.
                            // Column 8 is not read.
                            if (d.Count >= 12)
                            {
                                addrs.Add(Set(true, d[0], d[1], "", d[2], d[3], d[4], d[5], d[6], d[7], "", d[10], d[11], (v6.intValue(d[9]) == 1)));
                            }
                        }

                        // Exactly one match is returned without asking the user.
                        if (addrs.Count == 1)
                        {
                            ret = addrs[0];
                        }
                        else if (addrs.Count > 1)
                        {
                            // The using statement has no braces, so it covers only the following
                            // if, and the dialog is disposed right after SelectedData is read. A
                            // dialog result other than OK leaves the Init record.
                            using (wndZipCodeWebSelect ww = new wndZipCodeWebSelect(Hregkey + "\\WNDSELECT", addrs.OrderBy(x => x.zipcode).ToList(), v6))

                            if (ww.ShowDialog(owner) == DialogResult.OK)
                            {
                                ret = ww.SelectedData;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        /// <summary>
        /// 住所を検索（3つに分かれている場合）
        /// </summary>
        /// <param name="addr1"></param>
        /// <param name="addr2"></param>
        /// <param name="addr3"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ZIP SearchFromAddr(string addr1, string addr2, string addr3, IWin32Window owner)
        {
            // Parts are joined with no separator, so "A", "B", "C" becomes "ABC".
            return SearchFromAddr(addr1 + addr2 + addr3, owner);
        }
        /// <summary>
        /// 住所を検索（2つに分かれている場合）
        /// </summary>
        /// <param name="addr1"></param>
        /// <param name="addr2"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ZIP SearchFromAddr(string addr1, string addr2, IWin32Window owner)
        {
            // Joins the two parts the same way as the three-part overload.
            return SearchFromAddr(addr1 + addr2, owner);
        }
        /// <summary>
        /// 住所を検索（1つに分かれている場合）
        /// </summary>
        /// <param name="addr"></param>
        /// <param name="owner"></param>
        /// <returns></returns>
        public ZIP SearchFromAddr(string addr, IWin32Window owner)
        {
            // Same flow as Search, except the address goes in search2 and search1 is left empty.
            ZIP ret = Init();
            try
            {
                using (_940_WebPost p = new _940_WebPost())
                {
                    p.RequestUrl = URL;
                    p.Param("search1", "");
                    p.Param("search2", addr);
                    p.Param("pw", PW);
                    p.TimeOut = 60000;

                    if (p.Post())
                    {
                        List<ZIP> addrs = new List<ZIP>();
                        List<List<string>> tmpaddrs = new List<List<string>>();
                        try
                        {
                            dynamic result = JsonConvert.DeserializeObject<object>(p.Response);
                            foreach (var i in result)
                            {
                                List<string> row = new List<string>();
                                foreach (var j in i)
                                {
                                    row.Add(v6.srTrim(j.Value));
                                }
                                tmpaddrs.Add(row);
                            }
                        }
                        catch (Exception)
                        {
                        }

                        foreach (List<string> d in tmpaddrs)
                        {
                            // Same 12-value minimum and column mapping as in Search.
                            if (d.Count >= 12)
                            {
                                addrs.Add(Set(true, d[0], d[1], "", d[2], d[3], d[4], d[5], d[6], d[7], "", d[10], d[11], (v6.intValue(d[9]) == 1)));
                            }
                        }

                        if (addrs.Count == 1)
                        {
                            ret = addrs[0];
                        }
                        else if (addrs.Count > 1)
                        {
                            // As in Search, the dialog lives only for the following if, and a
                            // result other than OK keeps the Init record.
                            using (wndZipCodeWebSelect ww = new wndZipCodeWebSelect(Hregkey + "\\WNDSELECT", addrs.OrderBy(x => x.zipcode).ToList(), v6))

                            if (ww.ShowDialog(owner) == DialogResult.OK)
                            {
                                ret = ww.SelectedData;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Edits d in place and returns that same object. Company records are left alone. Otherwise
        /// addr2 loses the phrase "以下に掲載がない場合" and its full-width parentheses, so "X（Y）" becomes
        /// "XY".
        /// </summary>
        public ZIP Correct(ZIP d)
        {
            ZIP ret = d;

            if (!d.company)
            {
                d.addr2 = d.addr2.Replace("以下に掲載がない場合", "");
                d.addr2 = d.addr2.Replace("（", "").Replace("）", "");
            }

            return ret;
        }

        private ZIP Init()
        {
            // Every string is empty, so AddHyphen and Correct leave them unchanged.
            return Set(false, "", "", "", "", "", "", "", "", "", "", "", "", false);
        }

        /// <summary>
        /// Copies each argument into a new ZIP, derives zipcode7, then applies Correct before
        /// returning.
        /// </summary>
        public ZIP Set(bool enabled, string zipcode, string prefcode, string oldzipcode, string prefkana, string addr1kana, string addr2kana, string pref, string addr1, string addr2, string addr3, string companynamekana, string companyname, bool company)
        {
            ZIP data = new ZIP();
            data.enabled = enabled;
            data.zipcode = zipcode;
            data.zipcode7 = AddHyphen(zipcode);
            data.prefcode = prefcode;
            data.oldzipcode = oldzipcode;
            data.prefkana = prefkana;
            data.addr1kana = addr1kana;
            data.addr2kana = addr2kana;
            data.pref = pref;
            data.addr1 = addr1;
            data.addr2 = addr2;
            data.addr3 = addr3;
            data.companynamekana = companynamekana;
            data.companyname = companyname;
            data.company = company;

            return Correct(data);
        }

        /// <summary>
        /// Only 7-character input is changed, so "1234567" becomes "123-4567". Anything else,
        /// including an already hyphenated "123-4567", comes back unchanged.
        /// </summary>
        public string AddHyphen(string s)
        {
            string ss = s;
            if (s.Length == 7)
            {
                ss = s.Substring(0, 3) + "-" + s.Substring(3);
            }
            return ss;
        }
    }
}

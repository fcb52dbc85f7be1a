/*
 * Holds layout constants, settings paths and helpers for printing bill forms, and manages a list
 * of text-placement template records of type SHOPNAMETMPLATETYPE. preference_read either loads the
 * records from a quoted, comma-separated text file through preference_get, or fills a built-in
 * default set. preference_get splits each line with strSplitCSV and converts the fields with
 * intValue and floatValue. preference_set writes records back in the same 16-field layout, and
 * preference_String turns a selector number into shop details read from the settings store through
 * v6._getini. The remaining helpers clean numeric text, convert character width and case, and
 * measure the longest line of a string, and prnBillinitialize starts setup from the stored FORMAT
 * value.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using System.Management;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;

namespace telmerel
{
    using _500PRNMODULES;
    using _900VB6LIKEMODULES;

    public partial class _501_PrnBill
    {
        public const string PREFFILENAME = "BILLPREFERENCE.TXT";
        //回収明細
        public const double PAYMENT_YOKO = 6000;
        public const double PAYMENT_TATE = 10500;
        //領収書
        public const double RECEIPT_YOKO = 5300;
        public const double RECEIPT_TATE = 10500;
        //回収請求書
        public const double BILL_YOKO = 18500;
        public const double BILL_TATE = 10500;
        /// <summary>
        /// Used as the column limit passed to strSplitCSV and as the max that preference_read
        /// passes to preference_get.
        /// </summary>
        public const int DATAMAX = 1000;
        private int formatType;
        private double topMargin;
        private double leftMargin;
        /// <summary>
        /// Settings key for bill printing: preference_init reads MINCYO under it through
        /// v6._getini, and prnBillinitialize reads FORMAT under it through db.Sys.GetValue.
        /// </summary>
        private const string pReg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL";
        private const string fReg = @"SOFTWARE\MITEBEX\QDELI5\PRINTER\FUTO";
        private _500_Prn pb = new _500_Prn();
        private _520_Jan jan = new _520_Jan();
        private sxPrintDocument pd = new sxPrintDocument();
        /// <summary>
        /// Starts at 1 and is exposed read-only through FormatMaxLine.
        /// </summary>
        private int formatMaxLine = 1;
        private int maxLine = 5;
        /// <summary>
        /// Both font names start from the _500_Prn defaults, and preference_init later replaces
        /// mincyoFont with the MINCYO setting when that setting is not empty.
        /// </summary>
        private string gothicFont = _500_Prn.fontGothic;
        private string mincyoFont = _500_Prn.fontMincyo;
        /// <summary>
        /// Page extents on the same ×100 scale as the template coordinates, so 297 * 100 = 29700
        /// and 210 * 100 = 21000.
        /// </summary>
        private int TATE = 297 * 100;
        private int YOKO = 210 * 100;
        private _020_db db;
        private _010_Module md;
        private _008_Calc calc;
        private _900_VB6Modules v6;
        private Pen backGroundLinePen;
        private Pen backGroundLinePenBold;
        private Brush backGroundStringPen;
        private Brush backGroundBrush;
        private _008_Calc.K_SEIKYUDATATYPE[] buf = new _008_Calc.K_SEIKYUDATATYPE[10];
        private bool _dataPrint = true;
        private bool _outlinePrint = true;

        /// <summary>
        /// Copies references to _db's Md, Calc and v6 members once, so these fields keep whatever
        /// those members held at construction time. A null _db throws NullReferenceException at the
        /// first assignment.
        /// </summary>
        public _501_PrnBill(_020_db _db)
            : base()
        {
            db = _db;
            md = _db.Md;
            calc = _db.Calc;
            v6 = _db.v6;
        }

        #region "印刷様式データ関連"
        /// <summary>
        /// Returns the record with its positions and flags cleared, k set to 8, the caller's
        /// editScreen, the gothic font at size 11 and empty texts. The caller must keep the
        /// returned value, because that is where the reset record comes back.
        /// </summary>
        public SHOPNAMETMPLATETYPE preference_init(SHOPNAMETMPLATETYPE data, int editScreen)
        {
            data.sel = 0;
            data.del = 0;
            data.k = 8;
            data.editScreen = editScreen;
            data.x1 = 0;
            data.y1 = 0;
            data.x2 = 0;
            data.y2 = 0;
            data.tx1 = 0;
            data.ty1 = 0;
            data.tx2 = 0;
            data.ty2 = 0;
            // This is a side effect on this object rather than on the record. mincyoFont is
            // refreshed from the MINCYO setting under pReg, falling back to the _500_Prn default
            // when the setting is empty, while the record itself still gets gothicFont.
            mincyoFont = v6._getini(_501_PrnBill.pReg, "MINCYO");
            if (0 == mincyoFont.Length)
            {
                mincyoFont = _500_Prn.fontMincyo;
            }
            data.fontname = gothicFont;
            data.fontsize = 11;
            data.str1 = "";
            data.str2 = "";
            return data;
        }

        /// <summary>
        /// Fills data from index 0 and returns how many records were stored. The caller's array
        /// must hold an entry for every valid line in the file, because running past its end raises
        /// an exception. That exception is caught below and ends the read early.
        /// </summary>
        public int preference_get(string path, ref SHOPNAMETMPLATETYPE[] data, int max)
        {
            int i = 0;
            try
            {
                using (StreamReader ss = new StreamReader(path, Encoding.Default))
                {
                    // Reads line by line until the end of the stream, so a last line without a
                    // trailing newline is still read.
                    while (false == (ss.EndOfStream))
                    {
                        string s = ss.ReadLine();
                        string[] a = strSplitCSV(s, _501_PrnBill.DATAMAX);
                        // Only lines that split into exactly 16 fields become records, and blank,
                        // short or long lines are skipped without using an index. The field order
                        // matches what preference_set writes: sel, del, k, editScreen, x1, y1, x2,
                        // y2, tx1, ty1, tx2, ty2, fontname, fontsize, str1, str2.
                        if (a != null && 16 == a.Length)
                        {
                            // intValue turns a field with no usable number into 0 instead of
                            // failing, so a bad numeric field still yields a record.
                            data[i].sel = intValue(a[0]);
                            data[i].del = intValue(a[1]);
                            data[i].k = intValue(a[2]);
                            data[i].editScreen = intValue(a[3]);
                            data[i].x1 = intValue(a[4]);
                            data[i].y1 = intValue(a[5]);
                            data[i].x2 = intValue(a[6]);
                            data[i].y2 = intValue(a[7]);
                            data[i].tx1 = intValue(a[8]);
                            data[i].ty1 = intValue(a[9]);
                            data[i].tx2 = intValue(a[10]);
                            data[i].ty2 = intValue(a[11]);
                            data[i].fontname = a[12];
                            data[i].fontsize = floatValue(a[13]);
                            data[i].str1 = a[14];
                            data[i].str2 = a[15];
                            i++;
                        }
                    }
                    ss.Close();
                }
            }
            catch (Exception) { }
            // Any failure, such as a missing or unreadable file or an array overrun, lands in the
            // empty catch. The records already stored stay in data and i still counts them, so a
            // partial count is returned.
            return i;
        }

        /// <summary>
        /// Writes the first size records as quoted, comma-separated lines that preference_get can
        /// read back. The StreamWriter is opened with append set to true, so the lines are added
        /// after any existing content in the file rather than replacing it.
        /// </summary>
        public void preference_set(string path, SHOPNAMETMPLATETYPE[] data, int size)
        {
            try
            {
                using (StreamWriter sw = new StreamWriter(path, true, Encoding.Default))
                {
                    string v = "";
                    for (int i = 0; i < size; i++)
                    {
                        // Records with del other than 0 are skipped, so a record flagged as
                        // deleted does not appear in the saved output.
                        if (0 == data[i].del)
                        {
                            // Double quotes are stripped from the text fields because strSplitCSV
                            // treats every quote as an on/off toggle, and CR/LF are stripped from
                            // str1 and str2 so each record stays on one line. For example, sel 0,
                            // del 0, k 8 and editScreen 2 start the line as "0","0","8","2", and
                            // every line ends with CR LF.
                            v = v + "\""
                                + data[i].sel.ToString() + "\",\""
                                + data[i].del.ToString() + "\",\""
                                + data[i].k.ToString() + "\",\""
                                + data[i].editScreen.ToString() + "\",\""
                                + data[i].x1.ToString() + "\",\""
                                + data[i].y1.ToString() + "\",\""
                                + data[i].x2.ToString() + "\",\""
                                + data[i].y2.ToString() + "\",\""
                                + data[i].tx1.ToString() + "\",\""
                                + data[i].ty1.ToString() + "\",\""
                                + data[i].tx2.ToString() + "\",\""
                                + data[i].ty2.ToString() + "\",\""
                                + data[i].fontname.Replace("\"", "") + "\",\""
                                + data[i].fontsize.ToString() + "\",\""
                                + data[i].str1.Replace("\r", "").Replace("\n", "").Replace("\"", "") + "\",\""
                                + data[i].str2.Replace("\r", "").Replace("\n", "").Replace("\"", "") + "\""
                                + "\r\n";
                        }
                    }
                    // All lines are built first and then written in one call. An exception while
                    // building or writing is swallowed, so the caller gets no sign of failure.
                    sw.Write(v);
                    sw.Close();
                }
            }
            catch (Exception) { }
            return;
        }

        /// <summary>
        /// Maps n to a shop detail read from the COMMON settings key. Cases 1 to 7 ignore defStr,
        /// and any other n returns defStr unchanged.
        /// </summary>
        private string preference_String(int n, string defStr)
        {
            string v = defStr;
            string s = @"SOFTWARE\MITEBEX\QDELI5\COMMON";
            switch (n)
            {
                case 1:
                    // The postal mark is prefixed even when the zip setting is empty, which gives
                    // just "〒".
                    v = "〒" + v6._getini(s, "SHOPZIPCODE");
                    break;
                case 2:
                    v = v6._getini(s, "SHOPADDR1");
                    break;
                case 3:
                    v = v6._getini(s, "SHOPADDR2");
                    break;
                case 4:
                    // Joins the two address lines with one space only when both are non-empty. "A"
                    // and "B" give "A B", "" and "B" give "B", and "A" and "" give "A".
                    string a1 = v6._getini(s, "SHOPADDR1");
                    string a2 = v6._getini(s, "SHOPADDR2");
                    v = a1;
                    if (a2.Length > 0)
                    {
                        if (v.Length > 0) { v += " "; }
                        v += a2;
                    }
                    break;
                case 5:
                    v = v6._getini(s, "SHOPNAME");
                    // An empty shop name falls back to the USERNAME value under the LIC key.
                    if ("" == v)
                    {
                        v = v6._getini(@"SOFTWARE\MITEBEX\QDELI5\LIC", "USERNAME");
                    }
                    break;
                case 6:
                    v = v6._getini(s, "SHOPTEL");
                    break;
                case 7:
                    v = v6._getini(s, "SHOPFAX");
                    break;
                default: break;
            }
            return v;
        }

        /// <summary>
        /// Loads records from path when v6.lenDir reports true for it, and otherwise fills the
        /// built-in set of ten through preference_defaultdataSet. dataSize receives the record
        /// count either way. Returns true only when the defaults were used, and a file that holds
        /// no valid lines returns false with dataSize 0.
        /// </summary>
        public bool preference_read(string path, ref SHOPNAMETMPLATETYPE[] data, ref int dataSize)
        {
            bool f = false;
            dataSize = 0;
            if (v6.lenDir(path))
            {
                dataSize = preference_get(path, ref data, _501_PrnBill.DATAMAX);
            }
            else
            {
                dataSize = preference_defaultdataSet(ref data);
                f = true;
            }
            return f;
        }

        /// <summary>
        /// Writes ten default records into indexes 0–9 and returns 10, so data must have at least
        /// ten entries. Records 0–4 use editScreen 2 and records 5–9 use editScreen 1. Coordinates
        /// are written as whole units times 100 plus a remainder; for example, 3 * 100 + 50 = 350.
        /// </summary>
        public int preference_defaultdataSet(ref SHOPNAMETMPLATETYPE[] data)
        {
            data[0].sel = 0;
            data[0].del = 0;
            data[0].k = 1;
            data[0].editScreen = 2;
            data[0].x1 = 50 * 100;
            data[0].y1 = 86 * 100;
            data[0].x2 = 80 * 100;
            data[0].y2 = 96 * 100;
            data[0].tx1 = 0;
            data[0].ty1 = 0;
            data[0].ty2 = 0;
            data[0].ty2 = 0;
            data[0].fontname = _500_Prn.fontMincyo;
            data[0].fontsize = 11;
            data[0].str1 = "";
            data[0].str2 = "";
            //
            data[1].sel = 0;
            data[1].del = 0;
            data[1].k = 4;
            data[1].editScreen = 2;
            data[1].x1 = 80 * 100;
            data[1].y1 = 86 * 100;
            data[1].x2 = 130 * 100;
            data[1].y2 = 110 * 100;
            data[1].tx1 = 0;
            data[1].ty1 = 0;
            data[1].ty2 = 0;
            data[1].ty2 = 0;
            data[1].fontname = _500_Prn.fontMincyo;
            data[1].fontsize = 11;
            data[1].str1 = "";
            data[1].str2 = "";
            //
            data[2].sel = 0;
            data[2].del = 0;
            data[2].k = 5;
            data[2].editScreen = 2;
            data[2].x1 = 131 * 100;
            data[2].y1 = 87 * 100;
            data[2].x2 = 172 * 100;
            data[2].y2 = 100 * 100;
            data[2].tx1 = 0;
            data[2].ty1 = 0;
            data[2].ty2 = 0;
            data[2].ty2 = 0;
            data[2].fontname = _500_Prn.fontGothic;
            data[2].fontsize = 11;
            data[2].str1 = "";
            data[2].str2 = "";
            //
            data[3].sel = 0;
            data[3].del = 0;
            data[3].k = 8;
            data[3].editScreen = 2;
            data[3].x1 = 80 * 100;
            data[3].y1 = 92 * 100;
            data[3].x2 = 90 * 100;
            data[3].y2 = 98 * 100;
            data[3].tx1 = 0;
            data[3].ty1 = 0;
            data[3].ty2 = 0;
            data[3].ty2 = 0;
            data[3].fontname = _500_Prn.fontMincyo;
            data[3].fontsize = 11;
            // In this set the fixed label "TEL" sits in str1 of records 3, 4 and 8, and every
            // other str1 is empty.
            data[3].str1 = "TEL";
            data[3].str2 = "";
            //
            data[4].sel = 0;
            data[4].del = 0;
            data[4].k = 6;
            data[4].editScreen = 2;
            data[4].x1 = 89 * 100;
            data[4].y1 = 92 * 100;
            data[4].x2 = 133 * 100;
            data[4].y2 = 98 * 100;
            data[4].tx1 = 0;
            data[4].ty1 = 0;
            data[4].ty2 = 0;
            data[4].ty2 = 0;
            data[4].fontname = _500_Prn.fontMincyo;
            data[4].fontsize = 11;
            data[4].str1 = "TEL";
            data[4].str2 = "";
            //
            data[5].sel = 0;
            data[5].del = 0;
            data[5].k = 1;
            data[5].editScreen = 1;
            data[5].x1 = 3 * 100 + 50;
            data[5].y1 = 88 * 100 + 50;
            data[5].x2 = 38 * 100;
            data[5].y2 = 98 * 100;
            data[5].tx1 = 0;
            data[5].ty1 = 0;
            data[5].ty2 = 0;
            data[5].ty2 = 0;
            data[5].fontname = _500_Prn.fontMincyo;
            data[5].fontsize = 11;
            data[5].str1 = "";
            data[5].str2 = "";
            //
            data[6].sel = 0;
            data[6].del = 0;
            data[6].k = 5;
            data[6].editScreen = 1;
            data[6].x1 = 3 * 100 + 50;
            data[6].y1 = 81 * 100;
            data[6].x2 = 49 * 100;
            data[6].y2 = 98 * 100;
            data[6].tx1 = 0;
            data[6].ty1 = 0;
            data[6].ty2 = 0;
            data[6].ty2 = 0;
            data[6].fontname = _500_Prn.fontGothic;
            data[6].fontsize = 11;
            data[6].str1 = "";
            data[6].str2 = "";
            //
            data[7].sel = 0;
            data[7].del = 0;
            data[7].k = 4;
            data[7].editScreen = 1;
            data[7].x1 = 3 * 100 + 50;
            data[7].y1 = 92 * 100;
            data[7].x2 = 49 * 100;
            data[7].y2 = 100 * 100;
            data[7].tx1 = 0;
            data[7].ty1 = 0;
            data[7].ty2 = 0;
            data[7].ty2 = 0;
            data[7].fontname = _500_Prn.fontMincyo;
            data[7].fontsize = 11;
            data[7].str1 = "";
            data[7].str2 = "";
            //
            data[8].sel = 0;
            data[8].del = 0;
            data[8].k = 8;
            data[8].editScreen = 1;
            data[8].x1 = 3 * 100 + 50;
            data[8].y1 = 97 * 100;
            data[8].x2 = 13 * 100;
            data[8].y2 = 102 * 100 + 80;
            data[8].tx1 = 0;
            data[8].ty1 = 0;
            data[8].ty2 = 0;
            data[8].ty2 = 0;
            data[8].fontname = _500_Prn.fontMincyo;
            data[8].fontsize = 11;
            data[8].str1 = "TEL";
            data[8].str2 = "";
            //
            data[9].sel = 0;
            data[9].del = 0;
            data[9].k = 6;
            data[9].editScreen = 1;
            data[9].x1 = 14 * 100;
            data[9].y1 = 97 * 100;
            data[9].x2 = 49 * 100;
            data[9].y2 = 100 * 100;
            data[9].tx1 = 0;
            data[9].ty1 = 0;
            data[9].ty2 = 0;
            data[9].ty2 = 0;
            data[9].fontname = _500_Prn.fontMincyo;
            data[9].fontsize = 11;
            data[9].str1 = "";
            data[9].str2 = "";
            return 10;
        }

        /// <summary>
        /// Alternative default layout with twelve records in indexes 0–11; it returns 12, so data
        /// needs at least twelve entries. Records 0–5 use editScreen 2 and records 6–11 use
        /// editScreen 1. Each group holds one record each with k 4, 5, 6 and 7, plus two k 8
        /// records labelled "TEL" and "FAX". Coordinates carry finer remainders, for example 118 *
        /// 100 + 40 = 11840.
        /// </summary>
        public int preference_defaultdataSet_zalvenor(ref SHOPNAMETMPLATETYPE[] data)
        {
            data[0].sel = 0;
            data[0].del = 0;
            data[0].k = 4;
            data[0].editScreen = 2;
            data[0].x1 = 118 * 100 + 40;
            data[0].y1 = 17 * 100 + 75;
            data[0].x2 = 168 * 100 + 40;
            data[0].y2 = 41 * 100 + 75;
            data[0].tx1 = 0;
            data[0].ty1 = 0;
            data[0].ty2 = 0;
            data[0].ty2 = 0;
            data[0].fontname = _500_Prn.fontMincyo;
            data[0].fontsize = 11;
            data[0].str1 = "";
            data[0].str2 = "";
            //
            data[1].sel = 0;
            data[1].del = 0;
            data[1].k = 5;
            data[1].editScreen = 2;
            data[1].x1 = 125 * 100 + 75;
            data[1].y1 = 11 * 100 + 85;
            data[1].x2 = 159 * 100 + 70;
            data[1].y2 = 18 * 100 + 25;
            data[1].tx1 = 0;
            data[1].ty1 = 0;
            data[1].ty2 = 0;
            data[1].ty2 = 0;
            data[1].fontname = _500_Prn.fontGothic;
            data[1].fontsize = 11;
            data[1].str1 = "";
            data[1].str2 = "";
            //
            data[2].sel = 0;
            data[2].del = 0;
            data[2].k = 8;
            data[2].editScreen = 2;
            data[2].x1 = 118 * 100 + 70;
            data[2].y1 = 21 * 100 + 80;
            data[2].x2 = 129 * 100;
            data[2].y2 = 27 * 100 + 65;
            data[2].tx1 = 0;
            data[2].ty1 = 0;
            data[2].ty2 = 0;
            data[2].ty2 = 0;
            data[2].fontname = _500_Prn.fontGothic;
            data[2].fontsize = 11;
            data[2].str1 = "TEL";
            data[2].str2 = "";
            //
            data[3].sel = 0;
            data[3].del = 0;
            data[3].k = 6;
            data[3].editScreen = 2;
            data[3].x1 = 128 * 100 + 75;
            data[3].y1 = 21 * 100 + 80;
            data[3].x2 = 168 * 100 + 40;
            data[3].y2 = 28 * 100 + 85;
            data[3].tx1 = 0;
            data[3].ty1 = 0;
            data[3].ty2 = 0;
            data[3].ty2 = 0;
            data[3].fontname = _500_Prn.fontMincyo;
            data[3].fontsize = 11;
            data[3].str1 = "";
            data[3].str2 = "";
            //
            data[4].sel = 0;
            data[4].del = 0;
            data[4].k = 8;
            data[4].editScreen = 2;
            data[4].x1 = 118 * 100 + 53;
            data[4].y1 = 25 * 100 + 80;
            data[4].x2 = 128 * 100 + 67;
            data[4].y2 = 46 * 100 + 80;
            data[4].tx1 = 0;
            data[4].ty1 = 0;
            data[4].ty2 = 0;
            data[4].ty2 = 0;
            data[4].fontname = _500_Prn.fontMincyo;
            data[4].fontsize = 11;
            data[4].str1 = "FAX";
            data[4].str2 = "";
            //
            data[5].sel = 0;
            data[5].del = 0;
            data[5].k = 7;
            data[5].editScreen = 2;
            data[5].x1 = 128 * 100 + 58;
            data[5].y1 = 25 * 100 + 65;
            data[5].x2 = 168 * 100 + 42;
            data[5].y2 = 46 * 100 + 65;
            data[5].tx1 = 0;
            data[5].ty1 = 0;
            data[5].ty2 = 0;
            data[5].ty2 = 0;
            data[5].fontname = _500_Prn.fontMincyo;
            data[5].fontsize = 11;
            data[5].str1 = "";
            data[5].str2 = "";
            //
            data[6].sel = 0;
            data[6].del = 0;
            data[6].k = 5;
            data[6].editScreen = 1;
            data[6].x1 = 9 * 100 + 95;
            data[6].y1 = 77 * 100 + 70;
            data[6].x2 = 41 * 100 + 50;
            data[6].y2 = 85 * 100 + 55;
            data[6].tx1 = 0;
            data[6].ty1 = 0;
            data[6].ty2 = 0;
            data[6].ty2 = 0;
            data[6].fontname = _500_Prn.fontGothic;
            data[6].fontsize = 11;
            data[6].str1 = "";
            data[6].str2 = "";
            //
            data[7].sel = 0;
            data[7].del = 0;
            data[7].k = 4;
            data[7].editScreen = 1;
            data[7].x1 = 3 * 100 + 35;
            data[7].y1 = 86 * 100 + 30;
            data[7].x2 = 50 * 100 + 65;
            data[7].y2 = 95 * 100 + 5;
            data[7].tx1 = 0;
            data[7].ty1 = 0;
            data[7].ty2 = 0;
            data[7].ty2 = 0;
            data[7].fontname = _500_Prn.fontMincyo;
            data[7].fontsize = 11;
            data[7].str1 = "";
            data[7].str2 = "";
            //
            data[8].sel = 0;
            data[8].del = 0;
            data[8].k = 8;
            data[8].editScreen = 1;
            data[8].x1 = 4 * 100 + 80;
            data[8].y1 = 91 * 100 + 45;
            data[8].x2 = 13 * 100 + 80;
            data[8].y2 = 124 * 100 + 85;
            data[8].tx1 = 0;
            data[8].ty1 = 0;
            data[8].ty2 = 0;
            data[8].ty2 = 0;
            data[8].fontname = _500_Prn.fontMincyo;
            data[8].fontsize = 11;
            data[8].str1 = "TEL";
            data[8].str2 = "";
            //
            data[9].sel = 0;
            data[9].del = 0;
            data[9].k = 6;
            data[9].editScreen = 1;
            data[9].x1 = 15 * 100 + 15;
            data[9].y1 = 91 * 100 + 45;
            data[9].x2 = 50 * 100 + 40;
            data[9].y2 = 98 * 100 + 80;
            data[9].tx1 = 0;
            data[9].ty1 = 0;
            data[9].ty2 = 0;
            data[9].ty2 = 0;
            data[9].fontname = _500_Prn.fontMincyo;
            data[9].fontsize = 11;
            data[9].str1 = "";
            data[9].str2 = "";
            //
            data[10].sel = 0;
            data[10].del = 0;
            data[10].k = 8;
            data[10].editScreen = 1;
            data[10].x1 = 4 * 100 + 80;
            data[10].y1 = 96 * 100;
            data[10].x2 = 13 * 100 + 80;
            data[10].y2 = 105 * 100;
            data[10].tx1 = 0;
            data[10].ty1 = 0;
            data[10].ty2 = 0;
            data[10].ty2 = 0;
            data[10].fontname = _500_Prn.fontMincyo;
            data[10].fontsize = 11;
            data[10].str1 = "FAX";
            data[10].str2 = "";
            //
            data[11].sel = 0;
            data[11].del = 0;
            data[11].k = 7;
            data[11].editScreen = 1;
            data[11].x1 = 15 * 100 + 15;
            data[11].y1 = 96 * 100;
            data[11].x2 = 50 * 100 + 40;
            data[11].y2 = 107 * 100 + 70;
            data[11].tx1 = 0;
            data[11].ty1 = 0;
            data[11].ty2 = 0;
            data[11].ty2 = 0;
            data[11].fontname = _500_Prn.fontMincyo;
            data[11].fontsize = 11;
            data[11].str1 = "";
            data[11].str2 = "";
            return 12;
        }

        /// <summary>
        /// Eleven default records in indexes 0–10; it returns 11, so data needs at least eleven
        /// entries. Indexes 0–4 use editScreen 2, with k values 1, 4, 5, 8 (labelled "TEL") and 6
        /// (labelled "FAX"). Indexes 5–10 use editScreen 1, with k values 1, 5, 4, 8 ("TEL"), 6,
        /// and a second k 8 that carries a date label.
        /// </summary>
        public int preference_defaultdataSet_braneza(ref SHOPNAMETMPLATETYPE[] data)
        {
            data[0].sel = 0;
            data[0].del = 0;
            data[0].k = 1;
            data[0].editScreen = 2;
            data[0].x1 = 102 * 100 + 20;
            data[0].y1 = 5 * 100 + 90;
            data[0].x2 = 132 * 100 + 20;
            data[0].y2 = 17 * 100 + 40;
            data[0].tx1 = 0;
            data[0].ty1 = 0;
            data[0].ty2 = 0;
            data[0].ty2 = 0;
            data[0].fontname = _500_Prn.fontMincyo;
            data[0].fontsize = 11;
            data[0].str1 = "";
            data[0].str2 = "";
            //
            data[1].sel = 0;
            data[1].del = 0;
            data[1].k = 4;
            data[1].editScreen = 2;
            data[1].x1 = 102 * 100 + 8;
            data[1].y1 = 9 * 100 + 95;
            data[1].x2 = 154 * 100 + 49;
            data[1].y2 = 33 * 100 + 95;
            data[1].tx1 = 0;
            data[1].ty1 = 0;
            data[1].ty2 = 0;
            data[1].ty2 = 0;
            data[1].fontname = _500_Prn.fontGothic;
            data[1].fontsize = 11;
            data[1].str1 = "";
            data[1].str2 = "";
            //
            data[2].sel = 0;
            data[2].del = 0;
            data[2].k = 5;
            data[2].editScreen = 2;
            data[2].x1 = 102 * 100 + 44;
            data[2].y1 = 14 * 100 + 73;
            data[2].x2 = 154 * 100 + 78;
            data[2].y2 = 27 * 100 + 73;
            data[2].tx1 = 0;
            data[2].ty1 = 0;
            data[2].ty2 = 0;
            data[2].ty2 = 0;
            data[2].fontname = _500_Prn.fontGothic;
            data[2].fontsize = 11;
            data[2].str1 = "";
            data[2].str2 = "";
            //
            data[3].sel = 0;
            data[3].del = 0;
            data[3].k = 8;
            data[3].editScreen = 2;
            data[3].x1 = 102 * 100 + 95;
            data[3].y1 = 22 * 100 + 40;
            data[3].x2 = 112 * 100 + 95;
            data[3].y2 = 28 * 100 + 25;
            data[3].tx1 = 0;
            data[3].ty1 = 0;
            data[3].ty2 = 0;
            data[3].ty2 = 0;
            data[3].fontname = _500_Prn.fontMincyo;
            data[3].fontsize = 11;
            data[3].str1 = "TEL";
            data[3].str2 = "";
            //
            data[4].sel = 0;
            data[4].del = 0;
            data[4].k = 6;
            data[4].editScreen = 2;
            data[4].x1 = 113 * 100 + 75;
            data[4].y1 = 22 * 100 + 55;
            data[4].x2 = 155 * 100 + 80;
            data[4].y2 = 28 * 100 + 10;
            data[4].tx1 = 0;
            data[4].ty1 = 0;
            data[4].ty2 = 0;
            data[4].ty2 = 0;
            data[4].fontname = _500_Prn.fontMincyo;
            data[4].fontsize = 11;
            data[4].str1 = "FAX";
            data[4].str2 = "";
            //
            data[5].sel = 0;
            data[5].del = 0;
            data[5].k = 1;
            data[5].editScreen = 1;
            data[5].x1 = 3 * 100 + 50;
            data[5].y1 = 87 * 100 + 6;
            data[5].x2 = 25 * 100 + 68;
            data[5].y2 = 98 * 100;
            data[5].tx1 = 0;
            data[5].ty1 = 0;
            data[5].ty2 = 0;
            data[5].ty2 = 0;
            data[5].fontname = _500_Prn.fontMincyo;
            data[5].fontsize = 11;
            data[5].str1 = "";
            data[5].str2 = "";
            //
            data[6].sel = 0;
            data[6].del = 0;
            data[6].k = 5;
            data[6].editScreen = 1;
            data[6].x1 = 3 * 100 + 34;
            data[6].y1 = 82 * 100 + 12;
            data[6].x2 = 35 * 100 + 88;
            data[6].y2 = 120 * 100 + 88;
            data[6].tx1 = 0;
            data[6].ty1 = 0;
            data[6].ty2 = 0;
            data[6].ty2 = 0;
            data[6].fontname = _500_Prn.fontGothic;
            data[6].fontsize = 11;
            data[6].str1 = "";
            data[6].str2 = "";
            //
            data[7].sel = 0;
            data[7].del = 0;
            data[7].k = 4;
            data[7].editScreen = 1;
            data[7].x1 = 4 * 100 + 14;
            data[7].y1 = 90 * 100 + 72;
            data[7].x2 = 49 * 100 + 64;
            data[7].y2 = 99 * 100 + 84;
            data[7].tx1 = 0;
            data[7].ty1 = 0;
            data[7].ty2 = 0;
            data[7].ty2 = 0;
            data[7].fontname = _500_Prn.fontMincyo;
            data[7].fontsize = 11;
            data[7].str1 = "";
            data[7].str2 = "";
            //
            data[8].sel = 0;
            data[8].del = 0;
            data[8].k = 8;
            data[8].editScreen = 1;
            data[8].x1 = 3 * 100 + 50;
            data[8].y1 = 96 * 100 + 4;
            data[8].x2 = 13 * 100 + 0;
            data[8].y2 = 102 * 100 + 80;
            data[8].tx1 = 0;
            data[8].ty1 = 0;
            data[8].ty2 = 0;
            data[8].ty2 = 0;
            data[8].fontname = _500_Prn.fontMincyo;
            data[8].fontsize = 11;
            data[8].str1 = "TEL";
            data[8].str2 = "";
            //
            data[9].sel = 0;
            data[9].del = 0;
            data[9].k = 6;
            data[9].editScreen = 1;
            data[9].x1 = 14 * 100 + 0;
            data[9].y1 = 95 * 100 + 88;
            data[9].x2 = 50 * 100 + 76;
            data[9].y2 = 101 * 100 + 92;
            data[9].tx1 = 0;
            data[9].ty1 = 0;
            data[9].ty2 = 0;
            data[9].ty2 = 0;
            data[9].fontname = _500_Prn.fontMincyo;
            data[9].fontsize = 11;
            data[9].str1 = "";
            data[9].str2 = "";
            //
            data[10].sel = 0;
            data[10].del = 0;
            data[10].k = 8;
            data[10].editScreen = 1;
            data[10].x1 = 16 * 100 + 85;
            data[10].y1 = 62 * 100 + 88;
            data[10].x2 = 39 * 100 + 6;
            data[10].y2 = 69 * 100 + 7;
            data[10].tx1 = 0;
            data[10].ty1 = 0;
            data[10].ty2 = 0;
            data[10].ty2 = 0;
            data[10].fontname = _500_Prn.fontMincyo;
            data[10].fontsize = 11;
            // The label is the year, month and day characters, with three full-width spaces
            // (U+3000) between each pair.
            data[10].str1 = "年\u3000\u3000\u3000月\u3000\u3000\u3000日";
            data[10].str2 = "";
            return 11;
        }
        #endregion
        /// <summary>
        /// Splits one line into fields and returns them as strings. CR and LF are removed first.
        /// Comma, tab and '=' end a field, but only outside quotes. Returns null when the line
        /// yields no field at all, for example an empty string.
        /// </summary>
        private string[] strSplitCSV(string s, int maxColumn)
        {
            StringBuilder[] c;
            int i = 0;
            int v = 0;
            StringBuilder sb = new StringBuilder();
            sb.Length = 0;
            c = new StringBuilder[maxColumn];
            string x;
            s = s.Replace("\r", "").Replace("\n", "");
            try
            {
                for (int z = 0; z < s.Length; z++)
                {
                    x = s.Substring(z, 1);
                    if (x.Equals("\""))
                    {
                        // A double quote flips i between outside (0) and inside (1), and the quote
                        // itself is never kept. So the line "a,b",c gives two fields: a,b and c.
                        if (0 == i) { i = 1; } else { i = 0; }
                    }
                    // The last character of the line also closes the current field, so the final
                    // field is emitted without needing a trailing separator.
                    if (x.Equals(",") || x.Equals("\t") || x.Equals("=") || s.Length - 1 == z)
                    {
                        if (i == 0)
                        {
                            // At the last character, an ordinary character still belongs to the
                            // field and is appended before the field is emitted, but a separator
                            // or quote there is not. A line ending in a comma therefore yields no
                            // empty final field, so a, gives only a.
                            if (s.Length - 1 == z && !x.Equals(",") && !x.Equals("\t") && !x.Equals("=") && !x.Equals("\""))
                            {
                                sb.Append(x);
                            }
                            c[v] = new StringBuilder();
                            c[v].Length = 0;
                            c[v].Append(sb.ToString());
                            sb.Length = 0;
                            v++;
                        }
                        else
                        {
                            // Inside quotes a separator is kept as ordinary text.
                            sb.Append(x);
                        }
                    }
                    else
                    {
                        if (!x.Equals("\""))
                        {
                            sb.Append(x);
                        }
                    }
                }
                // Text still pending after the loop becomes one more field. This happens when the
                // line ends inside an unclosed quote, so "ab gives ab.
                if (sb.ToString().Length > 0)
                {
                    c[v] = new StringBuilder();
                    c[v].Length = 0;
                    c[v].Append(sb.ToString());
                    v++;
                }
            }
            catch (Exception) { }
            // v counts the filled slots of c. When a line has more than maxColumn fields, c[v]
            // overruns and the catch stops splitting, but the first maxColumn fields are still
            // returned here.
            if (v > 0)
            {
                string[] a = new string[v];
                for (int n = 0; n < v; n++)
                {
                    a[n] = c[n].ToString();
                }
                return a;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Parses the numeric text left by getNumStr. Null, empty or digit-free input gives 0, and
        /// so does a digit string outside the int range when it has no dot.
        /// </summary>
        private int intValue(object s)
        {
            int r = 0;
            string v = getNumStr(s);
            if (v.Length > 0)
            {
                if (int.TryParse(v, out int a))
                {
                    r = a;
                }
                else if (v.Contains('.'))
                {
                    try
                    {
                        // Reached only when int parsing fails and the text contains a dot.
                        // Appending "0" lets a trailing dot parse, so "12." becomes "12.0".
                        // Math.Floor rounds down, so "12.7" gives 12 and "-3.5" gives -4. Text
                        // with two dots throws here and leaves 0.
                        r = (int)Math.Floor(double.Parse(v + "0"));
                    }
                    catch { }
                }

            }
            return r;
        }

        /// <summary>
        /// Same steps as intValue but keeps the fraction. For example, "11.5pt" is cleaned to
        /// "11.5" and gives 11.5, and any failure gives 0.
        /// </summary>
        private float floatValue(object s)
        {
            float r = 0;
            string v = getNumStr(s);
            if (v.Length > 0)
            {
                if (float.TryParse(v, out float a))
                {
                    r = a;
                }
                else if (v.Contains('.'))
                {
                    try
                    {
                        r = float.Parse(v + "0");
                    }
                    catch { }
                }
            }
            return r;
        }

        /// <summary>
        /// Keeps the digits and every '.', plus '-' only when it is the first character of the
        /// trimmed text, and drops everything else. " -1,234円" becomes "-1234", "a-5" becomes "5",
        /// and "1.2.3" keeps both dots.
        /// </summary>
        private string getNumStr(object s)
        {
            bool f = true;
            string sb = "";
            string source = srTrim(s);
            char c;
            for (int m = 0; m < source.Length; m++)
            {
                c = source[m];
                if (c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0)
                {
                    sb += c.ToString();
                }
                else if (c.CompareTo('.') == 0)
                {
                    sb += c.ToString();
                }
                else if (c.CompareTo('-') == 0 & f)
                {
                    sb += c.ToString();
                }
                // f is cleared after the first character whatever that character was, so any later
                // minus sign is dropped.
                f = false;
            }
            return sb;
        }

        /// <summary>
        /// Keeps only the digits 0–9, so "-1.5" gives "15" and both the sign and the decimal point
        /// are lost.
        /// </summary>
        private string getNumStr2(object s)
        {
            string sb = "";
            string source = srTrim(s);
            char c;
            for (int m = 0; m < source.Length; m++)
            {
                c = source[m];
                if (c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0)
                {
                    sb += c.ToString();
                }
            }
            return sb;
        }

        /// <summary>
        /// Converts any value to trimmed text. Null and DBNull give "", and the listed numeric
        /// types use ToString. Strings are trimmed. Any other type makes the string cast throw, and
        /// the catch falls back to ToString.
        /// </summary>
        private string srTrim(object s)
        {
            string r = "";
            if (s != null && s.GetType() != typeof(System.DBNull))
            {
                if (s is int || s is short || s is int || s is long || s is float || s is double)
                {
                    string v = s.ToString();
                    if (v.Length > 0) { r = v.Trim(); }
                }
                else
                {
                    try
                    {
                        string v = (string)s;
                        if (v.Length > 0) { r = v.Trim(); }
                    }
                    catch (Exception)
                    {
                        string v = s.ToString();
                        if (v.Length > 0) { r = v.Trim(); }
                    }
                }
            }
            return r;
        }

        [System.Runtime.InteropServices.DllImport("Kernel32.dll", EntryPoint = "LCMapStringW")]
        private static extern int LCMapStringW(
            int Locale,
            UInt32 dwMapFlags,
            [MarshalAs(UnmanagedType.LPWStr)] string lpSrcStr,
            int cchSrc,
            [MarshalAs(UnmanagedType.LPWStr)] string lpDestStr,
            int cchDest);
        /// <summary>
        /// Width or case mapping as LCMapStringW does it, through the VB StrConv (Japanese locale),
        /// which works under Mono too. Null input and any other failure return "".
        /// </summary>
        private static string strConv(string s, dwMapFlags flags)
        {
            string v = "";
            try
            {
                // LCMAP_HALFWIDTH maps to Narrow, LCMAP_FULLWIDTH to Wide and LCMAP_UPPERCASE to
                // Uppercase, and any other flag value maps to Lowercase. A null result from
                // StrConv becomes "".
                v = Microsoft.VisualBasic.Strings.StrConv(s, flags == dwMapFlags.LCMAP_HALFWIDTH ? Microsoft.VisualBasic.VbStrConv.Narrow : flags == dwMapFlags.LCMAP_FULLWIDTH ? Microsoft.VisualBasic.VbStrConv.Wide
                    : flags == dwMapFlags.LCMAP_UPPERCASE ? Microsoft.VisualBasic.VbStrConv.Uppercase : Microsoft.VisualBasic.VbStrConv.Lowercase, 0x411) ?? "";
            }
            catch (Exception) { }
            return v;
        }

        private string vbStrNarrow(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_HALFWIDTH);
        }

        private string vbStrWide(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_FULLWIDTH);
        }

        private string vbStrUpperCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_UPPERCASE);
        }

        private string vbStrLowerCase(string s)
        {
            return strConv(s, dwMapFlags.LCMAP_LOWERCASE);
        }

        private string vbStrNarrowUpper(string s)
        {
            // Narrows first and then uppercases, so full-width "ａｂｃ" becomes "abc" and then "ABC".
            return vbStrUpperCase(vbStrNarrow(s));
        }

        /// <summary>
        /// Returns the length, in UTF-16 characters, of the longest LF-separated line. "ab\ncdef"
        /// gives 4. With CRLF line ends the CR stays in each piece, so "ab\r\ncd" gives 3. An empty
        /// string gives 0.
        /// </summary>
        private int StringGetLength(string s)
        {
            int r = 0;
            foreach (string v in s.Split('\x0a'))
            {
                if (r < v.Length)
                {
                    r = v.Length;
                }
            }
            return r;
        }

        /// <summary>
        /// Read-only access to formatMaxLine, which starts at 1.
        /// </summary>
        public int FormatMaxLine
        {
            get
            {
                return formatMaxLine;
            }
        }

        private int bufSize;
        /// <summary>
        /// Reads FORMAT under pReg from db.Sys, converts it with v6.intValue, and passes the
        /// resulting number to prnBillinitialize_Sub.
        /// </summary>
        public void prnBillinitialize()
        {
            prnBillinitialize_Sub(v6.intValue(db.Sys.GetValue(pReg, "FORMAT")));
        }
    }
}

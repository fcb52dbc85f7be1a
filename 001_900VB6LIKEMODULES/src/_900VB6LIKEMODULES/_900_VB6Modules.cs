/*
 * Collects VB6-style text, number, date, registry, file and dialog helpers that other code calls
 * through one shared instance. Every numeric reader cleans its input through getNumStr and numText
 * and then parses with the invariant culture, so text that cannot be read gives 0. Fixed-width
 * print padding measures each character's Shift_JIS byte count through lenB. Date helpers read the
 * leading "yyyy/MM/dd" through toDate and return "", 0 or -1 on bad input. The constructor that
 * takes images stores the button and icon images that the dialog and button helpers pass on; the
 * parameterless one leaves them null. Most file and registry helpers catch every exception and
 * return an empty or false result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.Win32;

namespace _900VB6LIKEMODULES
{
    /// <summary>
    /// VB6-style helpers shared by every part (the "v6" object). Widths are Shift_JIS columns:
    /// half-width 1, full-width 2. Dates are text "yyyy/MM/dd", times "yyyy/MM/dd HH:mm:ss".
    /// </summary>
    public class _900_VB6Modules
    {
        /// <summary>
        /// Five text fields; clwInit and clwSet both give an entry with no null field.
        /// </summary>
        public struct ClientEntry
        {
            public string no;
            public string name;
            public string ip;
            public string time;
            public string filename;
        }

        /// <summary>
        /// Code page 932 (Shift_JIS), used by lenB, readFile and txtFileWrite, so a full-width
        /// character counts as 2 bytes, which is 2 print columns.
        /// </summary>
        static readonly Encoding sjis = Encoding.GetEncoding(932);
        /// <summary>
        /// Parsing and formatting with this culture keeps '.' as the decimal point and '/' as the
        /// date separator whatever the user's locale is.
        /// </summary>
        static readonly CultureInfo inv = CultureInfo.InvariantCulture;

        /// <summary>
        /// Ba, Bb and Bc are the button backgrounds that windowButtonInitialize(Form) uses at rest,
        /// under the mouse and while pressed.
        /// </summary>
        public Image Ba { get; private set; }
        public Image Bb { get; private set; }
        public Image Bc { get; private set; }
        /// <summary>
        /// These are only passed on to the message box and delete-check windows.
        /// </summary>
        Image info1, info2, info3, info4;

        /// <summary>
        /// With this constructor all seven images stay null, so windowButtonInitialize(Form) does
        /// nothing and the dialogs receive null images.
        /// </summary>
        public _900_VB6Modules() { }

        public _900_VB6Modules(Image Ba, Image Bb, Image Bc, Image info1, Image info2, Image info3, Image info4)
        {
            this.Ba = Ba; this.Bb = Bb; this.Bc = Bc;
            this.info1 = info1; this.info2 = info2; this.info3 = info3; this.info4 = info4;
        }

        #region 文字列・数値
        /// <summary>
        /// Both null and DBNull give "", so every number reader built on this accepts raw database
        /// values.
        /// </summary>
        public string srTrim(object s)
        {
            if (s == null || s is DBNull) return "";
            return s.ToString().Trim();
        }

        /// <summary>ASCII digits and every '.', plus '-' only as the very first character.</summary>
        public string getNumStr(object s)
        {
            // Example: "-1,234.5円" gives "-1234.5", and "1-2" gives "12". Trimming happens first,
            // so a sign after leading spaces still counts as the first character.
            var sb = new StringBuilder();
            string t = srTrim(s);
            for (int i = 0; i < t.Length; i++)
            {
                char c = t[i];
                if ((c >= '0' && c <= '9') || c == '.' || (c == '-' && i == 0)) sb.Append(c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Digits only, with no sign and no dot: "-12.5" gives "125".
        /// </summary>
        public string getNumStr2(object s)
        {
            var sb = new StringBuilder();
            foreach (char c in srTrim(s)) if (c >= '0' && c <= '9') sb.Append(c);
            return sb.ToString();
        }

        // getNumStr text, with "0" after a dot so that "12." and "." parse; "1.2.3" or "-" fail.
        string numText(object s)
        {
            string t = getNumStr(s);
            // Adding "0" to text that already has fractional digits leaves its value unchanged
            // ("1.5" becomes "1.50").
            return t.Contains(".") ? t + "0" : t;
        }

        public int intValue(object s)
        {
            string t = numText(s);
            int i;
            // Integer text parses directly ("-12" gives -12). Text with no dot that overflows int
            // fails here and then skips the next step, so it ends as 0.
            if (int.TryParse(t, NumberStyles.AllowLeadingSign, inv, out i)) return i;
            double d;
            // Math.Floor rounds toward minus infinity: "2.7" gives 2, and "-2.5" gives -3.
            if (t.Contains(".") && double.TryParse(t, NumberStyles.Float, inv, out d)) return (int)Math.Floor(d);
            return 0;
        }

        public decimal decimalValue(object s)
        {
            decimal d;
            // Any text that fails to parse, such as a lone "-" or "1.2.3", gives 0, the same as
            // empty input.
            return decimal.TryParse(numText(s), NumberStyles.Float, inv, out d) ? d : 0;
        }

        public double doubleValue(object s)
        {
            double d;
            // Same cleaning and fallback to 0 as decimalValue.
            return double.TryParse(numText(s), NumberStyles.Float, inv, out d) ? d : 0;
        }

        public float floatValue(object s)
        {
            float d;
            return float.TryParse(numText(s), NumberStyles.Float, inv, out d) ? d : 0;
        }

        // Amounts: whole yen with separators ("1234.00" -> "1,234"). The "2" variant is used for
        // unit prices and keeps up to two decimals ("1234.5" -> "1,234.5").
        public string setNumStringTxt(object v) { return decimalValue(v).ToString("#,##0", inv); }
        /// <summary>
        /// For example, "1234.567" gives "1,234.57", and a whole number shows no decimal point.
        /// </summary>
        public string setNumStringTxt2(object v) { return decimalValue(v).ToString("#,##0.##", inv); }

        /// <summary>
        /// Example: "ABC" gives 3 and "あい" gives 4. Null makes GetByteCount throw, which is caught
        /// here and returns 0.
        /// </summary>
        public int lenB(string s)
        {
            try { return sjis.GetByteCount(s); } catch (Exception) { return 0; }
        }

        /// <summary>
        /// LCID 0x411 is Japanese, so full-width letters, digits and katakana become half-width.
        /// Any failure gives "".
        /// </summary>
        public string vbStrNarrow(string s)
        {
            try { return Strings.StrConv(s, VbStrConv.Narrow, 0x411) ?? ""; } catch (Exception) { return ""; }
        }

        /// <summary>
        /// Counts characters, not print columns. Null or n &lt;= 0 gives "", and n past the end
        /// gives the whole text.
        /// </summary>
        public string leftStr(string s, int n)
        {
            if (s == null || n <= 0) return "";
            return n >= s.Length ? s : s.Substring(0, n);
        }

        /// <summary>
        /// Example: rightStr("12345", 2) gives "45".
        /// </summary>
        public string rightStr(string s, int n)
        {
            if (s == null || n <= 0) return "";
            return n >= s.Length ? s : s.Substring(s.Length - n);
        }

        /// <summary>
        /// Eight zeros used as a numeric format pattern, which zero-pads to eight digits.
        /// </summary>
        public string INDEXKETA() { return "00000000"; }

        // Sort keys and database names: the code's numeric value, 8 digits ("12" -> "00000012").
        public string getINDEXKETA(object code) { return intValue(code).ToString(INDEXKETA()); }

        /// <summary>"#RRGGBB" (or "RRGGBB"); empty or unreadable gives def.</summary>
        public Color rgbFromStr(string s, Color def)
        {
            // Example: "#FF8000" loses its '#' and parses as hex 0xFF8000. Color.FromArgb(int)
            // would read the top byte as alpha 0, so the outer FromArgb(255, …) forces the colour
            // to be opaque.
            string t = srTrim(s).TrimStart('#');
            int v;
            if (t.Length == 6 && int.TryParse(t, NumberStyles.HexNumber, inv, out v)) return Color.FromArgb(255, Color.FromArgb(v));
            return def;
        }

        /// <summary>Splits on ',', TAB or '=' outside double quotes; quotes are dropped. No column
        /// cap, and a line without columns gives an empty array.</summary>
        public string[] strSplitCSV(string s)
        {
            // Separators are ',', TAB and '=', so "KEY=VALUE" becomes two columns.
            var cols = new List<string>();
            var sb = new StringBuilder();
            bool quote = false;
            // CR and LF are removed first, so a line that still has its line ending splits the
            // same as one without.
            s = (s ?? "").Replace("\r", "").Replace("\n", "");
            for (int i = 0; i < s.Length; i++)
            {
                char c = s[i];
                // Each '"' flips the quoted state and is never copied, so a doubled "" inside
                // quotes adds nothing.
                if (c == '"') quote = !quote;
                if (c == ',' || c == '\t' || c == '=' || i == s.Length - 1)
                {
                    // Inside quotes a separator is kept as ordinary text, so "\"a,b\"" stays one
                    // column.
                    if (!quote) { cols.Add(sb.ToString()); sb.Length = 0; }
                    else sb.Append(c);
                }
                else if (c != '"') sb.Append(c);
            }
            if (sb.Length > 0) cols.Add(sb.ToString());
            return cols.ToArray();
        }
        #endregion

        #region SQL
        // Inside a single-quoted MySQL literal: ' doubled and \ escaped (default sql_mode).
        public string sqlDD(object s) { return (s == null || s is DBNull ? "" : s.ToString()).Replace("\\", "\\\\").Replace("'", "''"); }

        /// <summary>
        /// Example: "a=1" gives "a=1 AND ", ready for the next condition to be appended; empty
        /// input gives "".
        /// </summary>
        public string sqlAND(string where) { return string.IsNullOrEmpty(where) ? "" : where + " AND "; }
        #endregion

        #region 印字用（固定幅）
        /// <summary>Exactly n columns, left-aligned: padded with spaces, or cut; a full-width
        /// character that would straddle column n becomes a space.</summary>
        public string prnLeftStr(string s, int n)
        {
            // Example: prnLeftStr("あいう", 5) takes あ (2 columns) and い (4 in total), stops at う
            // because 6 > 5, and pads one space, giving "あい ".
            var sb = new StringBuilder();
            int w = 0;
            foreach (char c in s ?? "")
            {
                int cw = lenB(c.ToString());
                // Stopping at the first character that does not fit, instead of skipping it, keeps
                // later half-width characters from moving forward.
                if (w + cw > n) break;
                sb.Append(c);
                w += cw;
            }
            // A negative n breaks before any character is added and pads max(0, n) = 0 spaces,
            // giving "".
            return sb.Append(' ', Math.Max(0, n - w)).ToString();
        }

        /// <summary>
        /// Same result as prnLeftStr.
        /// </summary>
        public string prnLeftStrX(string s, int n) { return prnLeftStr(s, n); }

        /// <summary>Exactly n columns, right-aligned; a longer text keeps its rightmost n columns.</summary>
        public string prnRightStr(string s, int n)
        {
            // Example: prnRightStr("12345", 3) gives "345", and prnRightStr("あ1", 4) measures 3
            // columns and gives " あ1".
            s = s ?? "";
            int w = 0, i = s.Length;
            while (i > 0)
            {
                int cw = lenB(s[i - 1].ToString());
                if (w + cw > n) break;
                w += cw;
                i--;
            }
            return new string(' ', Math.Max(0, n - w)) + s.Substring(i);
        }
        #endregion

        #region レジストリ（HKEY_CURRENT_USER）
        // .NET collapses doubled backslashes in key paths ("QDELI5\\\\TKS"); Mono's registry does not.
        static string regPath(string k)
        {
            while (k.Contains("\\\\")) k = k.Replace("\\\\", "\\");
            return k;
        }

        public string _getini(string regKey, string valueName)
        {
            try
            {
                // CreateSubKey opens the key or creates it, so reading a key that does not exist
                // creates it empty. A missing value gives "", and any registry error also gives
                // "".
                using (RegistryKey rs = Registry.CurrentUser.CreateSubKey(regPath(regKey)))
                {
                    return Convert.ToString(rs.GetValue(valueName, ""), inv) ?? "";
                }
            }
            catch (Exception) { return ""; }
        }

        public void _putini(string regKey, string valueName, object value)
        {
            try
            {
                using (RegistryKey rs = Registry.CurrentUser.CreateSubKey(regPath(regKey)))
                {
                    // Every value is stored as REG_SZ text in the invariant format, and null is
                    // stored as "". Failures are ignored.
                    rs.SetValue(valueName, Convert.ToString(value, inv) ?? "", RegistryValueKind.String);
                }
            }
            catch (Exception) { }
        }
        #endregion

        #region 日付
        /// <summary>
        /// The invariant culture keeps '/' literal. Under a culture whose date separator differs,
        /// "/" in the format would change.
        /// </summary>
        public string timeNow() { return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", inv); }
        public string timeToDay() { return DateTime.Now.ToString("yyyy/MM/dd", inv); }

        // Reads the leading "yyyy/MM/dd" of a date or a timeNow() text.
        bool toDate(string s, out DateTime d)
        {
            // Only the first 10 characters are checked, so a timeNow() text reads as its day. Text
            // shorter than 10 characters, or with month or day not written as two digits, fails.
            d = DateTime.MinValue;
            return s != null && s.Length >= 10 && DateTime.TryParseExact(s.Substring(0, 10), "yyyy/MM/dd", inv, DateTimeStyles.None, out d);
        }

        public bool isDate(string s) { DateTime d; return toDate(s, out d); }

        public string dateSpan(string date, int days)
        {
            DateTime d;
            // A negative days value goes back in time. An invalid date gives "".
            return toDate(date, out d) ? d.AddDays(days).ToString("yyyy/MM/dd", inv) : "";
        }

        public int dateDiff(string d1, string d2)
        {
            DateTime a, b;
            // The result is d2 minus d1 in whole days, positive when d2 is later. If either date
            // is invalid the result is 0, which looks the same as equal dates.
            return toDate(d1, out a) && toDate(d2, out b) ? (b - a).Days : 0;
        }

        /// <summary>0 = Sunday … 6 = Saturday; -1 for an invalid date.</summary>
        public int getWeekDayNumber(string date)
        {
            DateTime d;
            return toDate(date, out d) ? (int)d.DayOfWeek : -1;
        }

        public string getWeekDayStr(string date) { return getWeekDayStr(date, ""); }

        // s2 is the text given back for an invalid date, like def in rgbFromStr.
        public string getWeekDayStr(string date, string s2)
        {
            int w = getWeekDayNumber(date);
            // The index into the day-name characters starts at 0 = 日 (Sunday).
            return w < 0 ? s2 : "日月火水木金土".Substring(w, 1);
        }

        // The short forms cut "yyyy/MM/dd" by position, so print samples such as "9999/99/99"
        // come out as "99/99"; shorter text gives "".
        public string dateShort5(string date) { return date != null && date.Length >= 10 ? date.Substring(5, 5) : ""; }
        /// <summary>
        /// Gives "yyMMdd" with no separators, so "9999/99/99" gives "999999".
        /// </summary>
        public string dateShort6(string date) { return date != null && date.Length >= 10 ? date.Substring(2, 2) + date.Substring(5, 2) + date.Substring(8, 2) : ""; }
        /// <summary>
        /// Gives "yy/MM/dd", so "9999/99/99" gives "99/99/99".
        /// </summary>
        public string dateShort8(string date) { return date != null && date.Length >= 10 ? date.Substring(2, 8) : ""; }

        // "y/m/d" with possibly blank parts -> fixed-width sort key "yyyyMMdd", blanks as zeros.
        public string getYYMMDD(string ymd)
        {
            // Example: "/3/" splits into "", "3" and "", which gives "0000" + "03" + "00" =
            // "00000300". Missing parts count as 0.
            string[] p = (ymd ?? "").Split('/');
            return intValue(p[0]).ToString("0000") + intValue(p.Length > 1 ? p[1] : "").ToString("00") + intValue(p.Length > 2 ? p[2] : "").ToString("00");
        }

        /// <summary>Age in whole years today; "" when the birth date is incomplete or invalid.</summary>
        public string getYearsOld(string y, string m, string d)
        {
            DateTime b;
            // The parts are zero-padded and validated through toDate. A blank year, month or day
            // becomes 0000 or 00, which fails, so the result is "".
            if (!toDate(intValue(y).ToString("0000") + "/" + intValue(m).ToString("00") + "/" + intValue(d).ToString("00"), out b)) return "";
            DateTime t = DateTime.Today;
            int age = t.Year - b.Year;
            // If this year's birthday has not arrived yet, the age is reduced by one.
            if (t < b.AddYears(age)) age--;
            // A birth date in the future gives a negative age, which returns "".
            return age < 0 ? "" : age.ToString();
        }
        #endregion

        #region ファイル・フォルダ
        public bool lenDir(string path)
        {
            // True only for an existing file; lenDirFolder is the check for directories.
            try { return !string.IsNullOrEmpty(path) && File.Exists(path); } catch (Exception) { return false; }
        }

        public bool lenDirFolder(string path)
        {
            try { return !string.IsNullOrEmpty(path) && Directory.Exists(path); } catch (Exception) { return false; }
        }

        public void mkFolder(string path)
        {
            // Errors are ignored, so check lenDirFolder afterwards if the folder must exist.
            try { Directory.CreateDirectory(path); } catch (Exception) { }
        }

        // CreateDirectory already makes missing parents, so both forms are the same.
        public void mkFolderX(string path) { mkFolder(path); }

        // A directory (the update unzip folder) is removed with its contents.
        public void kill(string path)
        {
            try
            {
                // A file is deleted before any check for a directory. A path that does not exist
                // does nothing, and errors are ignored.
                if (File.Exists(path)) File.Delete(path);
                else if (Directory.Exists(path)) Directory.Delete(path, true);
            }
            catch (Exception) { }
        }

        // Last segment after '\' or '/', so registry paths work too ("…\PRINTER\NHS3" -> "NHS3").
        public string getShortFileName(string path)
        {
            path = path ?? "";
            // With no separator, LastIndexOfAny gives -1, so the substring starts at 0 and the
            // whole text is returned.
            return path.Substring(path.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }

        public string getFileNameWithoutExtention(string path)
        {
            string f = getShortFileName(path);
            int i = f.LastIndexOf('.');
            // Requiring i > 0 keeps a name that starts with a dot whole. "a.tar.gz" gives "a.tar".
            return i > 0 ? f.Substring(0, i) : f;
        }

        public string desktop()
        {
            // The trailing separator is removed so callers can append "\" + name.
            return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory).TrimEnd('\\', '/');
        }

        public string readFile(string path)
        {
            // Read as Shift_JIS. A missing or unreadable file gives "".
            try { return File.ReadAllText(path, sjis); } catch (Exception) { return ""; }
        }

        public void txtFileWrite(string path, string text, bool append)
        {
            try
            {
                // When append is false the file is overwritten. The text is written as Shift_JIS,
                // and errors are ignored.
                using (var w = new StreamWriter(path, append, sjis)) w.Write(text);
            }
            catch (Exception) { }
        }

        public string Base64FromStringComp(string s)
        {
            using (var ms = new MemoryStream())
            {
                // The DeflateStream has to be disposed before ms.ToArray(), because disposing
                // writes the final compressed block. The nested using gives that order. Null
                // compresses as "".
                using (var z = new DeflateStream(ms, CompressionMode.Compress))
                {
                    byte[] b = Encoding.UTF8.GetBytes(s ?? "");
                    z.Write(b, 0, b.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public string StringFromBase64Comp(string b64)
        {
            try
            {
                // Reverses Base64FromStringComp. Null, invalid Base64 or corrupt data gives "".
                using (var z = new DeflateStream(new MemoryStream(Convert.FromBase64String(b64)), CompressionMode.Decompress))
                using (var r = new StreamReader(z, Encoding.UTF8))
                {
                    return r.ReadToEnd();
                }
            }
            catch (Exception) { return ""; }
        }
        #endregion

        #region メッセージボックス・ウィンドウ
        /// <summary>
        /// Uses the images stored by the constructor.
        /// </summary>
        public DialogResult sxMsgBox(string msg, int mode, string wndName)
        {
            return sxMsgBox(msg, mode, false, wndName, Ba, Bb, Bc, info1, info2, info3, info4);
        }

        /// <summary>
        /// Uses the images given in this call, not the stored ones.
        /// </summary>
        public DialogResult sxMsgBox(string msg, int mode, string wndName, Image Ba, Image Bb, Image Bc, Image info1, Image info2, Image info3, Image info4)
        {
            return sxMsgBox(msg, mode, false, wndName, Ba, Bb, Bc, info1, info2, info3, info4);
        }

        DialogResult sxMsgBox(string msg, int mode, bool topmost, string wndName, Image Ba, Image Bb, Image Bc, Image info1, Image info2, Image info3, Image info4)
        {
            // The window is shown modally and disposed once it returns.
            using (var w = new wndSxMsgBox(msg, mode, topmost, wndName, Ba, Bb, Bc, info1, info2, info3, info4))
            {
                return w.ShowDialog();
            }
        }

        // Yes/No = mode 17 (two buttons, Info3) and returns OK for Yes; Info = mode 4 (OK, Info1);
        // Critical = mode 8 (OK, Info2, as the wrong-password box). Not topmost unless asked.
        public DialogResult sxMsgBoxYesNo(string msg, string wndName) { return sxMsgBoxYesNo(msg, false, wndName); }
        public DialogResult sxMsgBoxYesNo(string msg, bool topmost, string wndName) { return sxMsgBox(msg, 17, topmost, wndName, Ba, Bb, Bc, info1, info2, info3, info4); }
        public DialogResult sxMsgBoxInfo(string msg, string wndName) { return sxMsgBoxInfo(msg, false, wndName); }
        public DialogResult sxMsgBoxInfo(string msg, bool topmost, string wndName) { return sxMsgBox(msg, 4, topmost, wndName, Ba, Bb, Bc, info1, info2, info3, info4); }
        public DialogResult sxMsgBoxCritical(string msg, string wndName) { return sxMsgBox(msg, 8, false, wndName, Ba, Bb, Bc, info1, info2, info3, info4); }

        public bool deleteCheck(string password, string wndName)
        {
            using (var w = new wndDeleteChk(password, wndName, Ba, Bb, Bc, info1, info2, info3, info4))
            {
                // True only when the dialog closes with OK. Closing it any other way counts as "do
                // not delete".
                return w.ShowDialog() == DialogResult.OK;
            }
        }

        public void windowButtonInitialize(Form f) { windowButtonInitialize(f, Ba, Bb, Bc); }

        // Button backgrounds: a at rest, b under the mouse, c while pressed. No-op without images.
        public void windowButtonInitialize(Form f, Image a, Image b, Image c)
        {
            // Missing any one of the three images, no button is changed.
            if (f != null && a != null && b != null && c != null) buttonInit(f, a, b, c);
        }

        /// <summary>
        /// Recurses into every non-Button control, so buttons inside panels and group boxes are
        /// reached. Each call adds new handlers, so calling it twice on one form attaches them
        /// twice.
        /// </summary>
        void buttonInit(Control p, Image a, Image b, Image c)
        {
            foreach (Control x in p.Controls)
            {
                var btn = x as Button;
                if (btn == null) { buttonInit(x, a, b, c); continue; }
                btn.BackgroundImage = a;
                btn.BackgroundImageLayout = ImageLayout.Stretch;
                // The hover image appears only while no mouse button is held, so the pressed image
                // stays during a drag.
                btn.MouseMove += (s, e) => { if (e.Button == MouseButtons.None) btn.BackgroundImage = b; };
                btn.MouseDown += (s, e) => btn.BackgroundImage = c;
                btn.MouseUp += (s, e) => btn.BackgroundImage = a;
                btn.MouseLeave += (s, e) => btn.BackgroundImage = a;
            }
        }

        public void windowSetTabs(Control f)
        {
            foreach (Control c in f.Controls)
            {
                // Compares the exact type, so only a plain Panel is searched recursively. A
                // subclass of Panel, like every other control, just loses its tab stop.
                if (c.GetType() != typeof(Panel)) c.TabStop = false;
                else windowSetTabs(c);
            }
        }

        void windowFit(Form f)
        {
            // Resizable forms that are unset, below their minimum or as large as the screen become
            // 80% of the primary screen; on a 1920x1080 screen that is 1536x864.
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            if (f.FormBorderStyle == FormBorderStyle.Sizable || f.FormBorderStyle == FormBorderStyle.SizableToolWindow)
            {
                // Below MinimumSize too: Mono gives an unset (0) size 110x22 instead of the minimum.
                if (f.Height <= 0 || f.Height < f.MinimumSize.Height || f.Height >= rect.Height) f.Height = (int)Math.Floor(rect.Height * 0.8);
                if (f.Width <= 0 || f.Width < f.MinimumSize.Width || f.Width >= rect.Width) f.Width = (int)Math.Floor(rect.Width * 0.8);
            }
        }

        public void windowChkCenter(Form f)
        {
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            windowFit(f);
            // The form moves only when an edge is off screen. Example: on a screen 1080 high, a
            // form 600 high at Top 700 reaches 1300 >= 1080, so Top becomes (1080 - 600) / 2 =
            // 240.
            if (f.Top <= 0 || (f.Top + f.Height) >= rect.Height) f.Top = (rect.Height - f.Height) / 2;
            if (f.Left <= 0 || (f.Left + f.Width) >= rect.Width) f.Left = (rect.Width - f.Width) / 2;
        }

        public void windowSetCenter(Form f)
        {
            Rectangle rect = Screen.PrimaryScreen.Bounds;
            windowFit(f);
            // Always centres, whatever the current position.
            f.Top = (rect.Height - f.Height) / 2;
            f.Left = (rect.Width - f.Width) / 2;
        }
        #endregion

        #region その他
        /// <summary>
        /// Blocks the calling thread; on the UI thread the windows stop responding for that time.
        /// </summary>
        public void sleep(int ms) { Thread.Sleep(ms); }

        // Local check only (a network interface is up); sends nothing.
        public bool chkInterNet()
        {
            // An exception from the check gives false.
            try { return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable(); } catch (Exception) { return false; }
        }

        public ClientEntry clwInit() { return new ClientEntry { no = "", name = "", ip = "", time = "", filename = "" }; }

        public ClientEntry clwSet(ClientEntry e)
        {
            // Copies the entry, replacing each null field with "".
            return new ClientEntry { no = e.no ?? "", name = e.name ?? "", ip = e.ip ?? "", time = e.time ?? "", filename = e.filename ?? "" };
        }
        #endregion
    }
}

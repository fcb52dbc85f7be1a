/*
 * Builds JAN barcodes and their check digits. ChkDigit computes a weighted mod-10 check digit from
 * 12 characters (JAN) or 13 characters (GTIN). Jan13ToGtin and GtinToJan13 convert between 13- and
 * 14-character codes by changing the leading character and recomputing that digit. Prn calls
 * pfncConvBarJan to turn a code into a string of '0'/'1' modules, then paints one black rectangle
 * for each '1' onto the given Graphics. Every digit lookup goes through intValue, which uses
 * getNumStr and srTrim to reduce any object to numeric text, so non-digit characters count as 0.
 */
using System;
using System.Drawing;

namespace _900VB6LIKEMODULES
{
    public class _520_Jan
    {

        /// <summary>
        /// Selects the weighting in ChkDigit: JAN reads 12 characters and GTIN reads 13.
        /// </summary>
        public enum CODETYPE { JAN, GTIN }
        /// <summary>
        /// バーコードパターン
        /// </summary>
        private string[] barPattern = { "0001101", "0011001", "0010011", "0111101", "0100011", "0110001", "0101111", "0111011", "0110111", "0001011" };

        /// <summary>
        /// バーコードを構成する文字を作成
        ///  strCode での指定したバーコードに対して左用、右用のパターンのビットイメージ作られる、
        /// </summary>
        /// <param name="strCode">作りたいバーコード</param>
        /// <returns></returns>
        private string pfncConvBarJan(string strCode)
        {
            // Indexed by the code's first digit. Character k decides how digit k+1 (k = 0..5) of
            // the left half is encoded: '1' keeps the barPattern entry as it is, and '0' inverts
            // and reverses it.
            string[] barPatternOption = { "111111", "110100", "110010", "110001", "101100", "100110", "100011", "101010", "101001", "100101" };
            string sResult = "";
            // An empty code skips the loop and still returns the two guards, "101101".
            if (strCode.Length > 0)
            {
                // The leading digit gets no bars of its own; it only selects the left-half
                // encoding. intValue turns any non-digit into 0, so the index stays within 0–9.
                int iCodeType = intValue(strCode.Substring(0, 1).ToUpper());
                string sCodeType = barPatternOption[iCodeType];
                // Starts at index 1. A 13-digit code gives 6 left digits, the centre bars and 6
                // right digits: 3 + 42 + 5 + 42 + 3 = 95 modules.
                for (int i = 1; i < strCode.Length; i++)
                {
                    //７桁めにセンターバーを挿入する
                    if (i == 7)
                    {
                        // These bars go in before the eighth character, so a code shorter than 8
                        // characters gets no centre bars.
                        sResult = sResult + "01010";
                    }

                    string sVal = strCode.Substring(i, 1);
                    int iVal = intValue(sVal);
                    string pattern = barPattern[iVal];
                    bool left = true;
                    if (i < 7)
                    {
                        // Example: leading digit 4 selects "101100". Its '0's at positions 1, 4
                        // and 5 make digits 2, 5 and 6 use the inverted-reversed form, and the
                        // other left digits keep the table pattern.
                        if (sCodeType.Substring(i - 1, 1).Equals("1"))
                        {
                            left = false;
                        }
                    }
                    if (left)
                    {
                        string s = "";
                        // Inverts every module, so digit 1's "0011001" becomes "1100110".
                        // Right-half digits (i >= 7) stop after this step.
                        for (int j = 0; j < 7; j++)
                        {
                            if (pattern.Substring(j, 1).Equals("1"))
                            {
                                s = s + "0";
                            }
                            else
                            {
                                s = s + "1";
                            }
                        }
                        pattern = s;
                        if (i < 7)
                        {
                            s = "";
                            // Left-half digits selected by a '0' are also reversed, so "1100110"
                            // becomes "0110011".
                            for (int j = 0; j < 7; j++)
                            {
                                s = pattern.Substring(j, 1) + s;
                            }
                            pattern = s;
                        }
                    }
                    sResult = sResult + pattern;
                }
            }
            return ("101" + sResult + "101");
        }

        /// <summary>
        /// チェックデジットを作成
        /// </summary>
        /// <param name="code"></param>
        /// <returns></returns>
        public string ChkDigit(string code)
        {
            // Uses JAN weighting, which reads only the first 12 characters.
            return ChkDigit(code, CODETYPE.JAN);
        }
        public string ChkDigit(string code, CODETYPE codetype)
        {
            string cd = "";
            // Empty input returns an empty string. A non-empty code shorter than the required
            // length leaves sum at 0, so the result is "0".
            if (code.Length > 0)
            {
                cd = "*";
                int sum = 0;
                if (codetype == CODETYPE.GTIN)
                {
                    if (code.Length > 12)
                    {
                        // Only the first 13 characters count, so a trailing 14th check character
                        // is ignored. The 7 digits at even indices 0–12 are tripled; the 6 at odd
                        // indices count once.
                        string s = code.Substring(0, 13);
                        for (int i = 0; i < 13; i += 2)
                        {
                            sum += intValue(s.Substring(i, 1));
                        }
                        sum *= 3;
                        for (int i = 1; i < 12; i += 2)
                        {
                            sum += intValue(s.Substring(i, 1));
                        }
                    }
                }
                else
                {
                    if (code.Length > 11)
                    {
                        // Only the first 12 characters count: odd indices 1–11 are tripled and
                        // even indices 0–10 count once. Example "490123456789": (9+1+3+5+7+9)×3 =
                        // 102, plus 4+0+2+4+6+8 = 24, giving a sum of 126.
                        string s = code.Substring(0, 12);
                        for (int i = 1; i < 12; i += 2)
                        {
                            sum += intValue(s.Substring(i, 1));
                        }
                        sum *= 3;
                        for (int i = 0; i < 11; i += 2)
                        {
                            sum += intValue(s.Substring(i, 1));
                        }
                    }
                }
                // Takes the distance up to the next multiple of ten: 126 % 10 = 6, so the digit is
                // 4. A sum ending in 0 gives "0".
                int r = sum % 10;
                if (r != 0)
                {
                    r = 10 - r;
                }
                cd = r.ToString();
            }
            return cd;
        }

        /// <summary>
        /// JAN13をGTIN14に変換
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string Jan13ToGtin(string s)
        {
            return Jan13ToGtin(s, "1");
        }
        /// <summary>
        /// JAN13をGTIN14に変換（先頭コードを指定）
        /// </summary>
        /// <param name="s"></param>
        /// <param name="header"></param>
        /// <returns></returns>
        public string Jan13ToGtin(string s, string header)
        {
            // Input that is not exactly 13 characters long is returned unchanged.
            string gtin = s;
            if (s.Length == 13)
            {
                // Drops the old check digit and prepends header. "4901234567894" becomes
                // "1490123456789", whose GTIN digit is (1+9+1+3+5+7+9)×3 + (4+0+2+4+6+8) = 129 →
                // 1, giving "14901234567891".
                gtin = header + s.Substring(0, 12);
                gtin += ChkDigit(gtin, CODETYPE.GTIN);
            }
            return gtin;
        }

        /// <summary>
        /// GTIN14をJAN13に変換
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public string GtinToJan13(string s)
        {
            // Input that is not exactly 14 characters is returned unchanged. Otherwise the leading
            // character and the trailing check digit are dropped and a JAN digit is recomputed, so
            // "14901234567891" maps back to "4901234567894".
            string jan = s;
            if (s.Length == 14)
            {
                jan = s.Substring(1, 12);
                jan += ChkDigit(jan);
            }
            return jan;
        }

        /// <summary>
        /// バーコードを描画
        /// </summary>
        /// <param name="code"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="g"></param>
        public void Prn(string code, float left, float top, float width, float height, Graphics g)
        {
            string strBar = pfncConvBarJan(code);
            // Makes all modules together span 90% of width. A 13-digit code has 95 modules, so a
            // width of 190 gives 1.8 per module and 171 in total.
            float iBarWidth = width / strBar.Length * 0.9f;
            float iLeft = left;
            for (int i = 0; i < strBar.Length; i++)
            {

                // A '0' draws nothing but still advances iLeft, so spaces keep the same width as
                // bars.
                if (strBar.Substring(i, 1).Equals("1"))
                {
                    RectangleF rec = new RectangleF(new PointF(iLeft, top), new SizeF(iBarWidth, height));
                    g.FillRectangle(Brushes.Black, rec);
                }
                iLeft += iBarWidth;
            }
        }

        /// <summary>
        /// Returns 0 for empty, non-numeric or out-of-range input instead of throwing.
        /// </summary>
        private int intValue(object s)
        {
            int ret = 0;
            string w = getNumStr(s);
            if (w.Length > 0)
            {
                int val = 0;
                // Integer text such as "-12" parses directly. "99999999999" overflows int and has
                // no '.', so it yields 0.
                if (int.TryParse(w, out val))
                {
                    ret = val;
                }
                else
                {
                    if (w.Contains("."))
                    {
                        try
                        {
                            // Decimals are floored rather than truncated, so "3.7" gives 3 and
                            // "-2.5" gives -3. Text with two points, such as "1.2.3", throws here
                            // and leaves 0.
                            ret = (int)Math.Floor(double.Parse(w + "0"));
                        }
                        catch
                        {
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Keeps only ASCII digits, '.', and a '-' that is the first character of the trimmed text.
        /// For example, "-12a3" gives "-123" and "1-2" gives "12".
        /// </summary>
        private string getNumStr(object s)
        {
            bool mF = true;
            string buf = "";

            string sTmp = srTrim(s);
            for (int i = 0; i < sTmp.Length; i++)
            {
                char c = sTmp[i];
                if ((c.CompareTo('0') >= 0 && c.CompareTo('9') <= 0))
                {
                    //半角
                    buf = buf + c;
                }
                else
                {
                    if (c.CompareTo('.') == 0)
                    {
                        buf = buf + c;
                    }
                    else
                    {
                        //マイナス記号は先頭のみ有効
                        if (c.CompareTo('-') == 0 && mF)
                        {
                            buf = buf + c;
                        }
                    }
                }
                // Cleared after the first character whatever that character was, so '-' survives
                // only at position 0.
                mF = false;
            }
            return buf;
        }
        /// <summary>
        /// Converts any value to trimmed text. null and DBNull give "", while numbers, bools and
        /// DateTime go through ToString.
        /// </summary>
        private string srTrim(object s)
        {
            string ret = "";
            if (s != null && s.GetType() != typeof(DBNull))
            {
                if (s is int || s is short || s is int || s is long || s is float || s is double || s is byte || s is decimal || s is bool)
                {
                    string w = s.ToString();
                    if (w.Length > 0)
                    {
                        ret = w.Trim();
                    }
                }
                else
                {
                    if (s is DateTime)
                    {
                        string w = s.ToString();
                        if (w.Length > 0)
                        {
                            ret = w.Trim();
                        }
                    }
                    else
                    {
                        // Other objects are cast to string; if the cast throws, ToString is used
                        // instead.
                        try
                        {
                            string w = (string)s;
                            if (w.Length > 0)
                            {
                                ret = w.Trim();
                            }
                        }
                        catch (Exception)
                        {
                            string w = s.ToString();
                            if (w.Length > 0)
                            {
                                ret = w.Trim();
                            }
                        }
                    }
                }
            }
            return ret;
        }

    }
}

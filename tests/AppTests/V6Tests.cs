/*
 * Pins the behaviour of the _900_VB6Modules helpers for print padding, number parsing, SQL text,
 * dates, registry settings, Base64 packing and message boxes. Each test calls one instance
 * directly. The dialog tests drive the boxes through Answer, Click and Key, one handler per box in
 * the order the boxes appear. Registry values go under a throwaway key that the test deletes
 * afterwards.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using _900VB6LIKEMODULES;
using static AppTests.Ui;

namespace AppTests
{
    public class V6Tests
    {
        readonly _900_VB6Modules v6 = new _900_VB6Modules();

        [Fact]
        public void PrnStr_PadsAndCutsInSjisColumns()
        {
            // Counts Shift-JIS bytes: full-width characters take two columns and half-width ones
            // one.
            Assert.Equal(17, v6.lenB("(4月1日～4月30日)"));
            Assert.Equal("ab  ", v6.prnLeftStr("ab", 4));
            Assert.Equal("ｱｲ漢 ", v6.prnLeftStr("ｱｲ漢字", 5));   // 字 would straddle column 5
            Assert.Equal("   ", v6.prnLeftStrX(null, 3));
            Assert.Equal(" 5", v6.prnRightStr("5", 2));
            Assert.Equal(" 字x", v6.prnRightStr("漢字x", 4));   // rightmost columns kept
            // Full-width letters, digits and katakana become half-width; a voiced kana becomes two
            // half-width characters.
            Assert.Equal("ABC1ｶｶﾞ", v6.vbStrNarrow("ＡＢＣ１カガ"));
        }

        [Fact]
        public void NumberHelpers_TreatBadInputAsZero()
        {
            // Null, DBNull, empty, a lone sign or point, several points and a value too big for an
            // int all give 0.
            foreach (object bad in new object[] { null, DBNull.Value, "", "-", "1.2.3", "99999999999", "." })
                Assert.Equal(0, v6.intValue(bad));
            // -12.5 gives -13, a trailing point is ignored, commas are dropped, and parentheses do
            // not make the value negative.
            Assert.Equal(-13, v6.intValue("-12.5"));
            Assert.Equal(12, v6.intValue("12."));
            Assert.Equal(1234, v6.intValue("1,234"));
            Assert.Equal(80, v6.intValue("(80)"));
            Assert.Equal(1234.5m, v6.decimalValue("1,234.5"));
            // Thousands are grouped; .00 is dropped, and a trailing zero after a significant
            // decimal is dropped too.
            Assert.Equal("1,234,567", v6.setNumStringTxt(1234567.00m.ToString()));
            Assert.Equal("1,234.5", v6.setNumStringTxt2(1234.50m));
            // Pads to eight digits.
            Assert.Equal("00000012", v6.getINDEXKETA("12"));
        }

        [Fact]
        public void SqlDD_EscapesQuoteAndBackslash()
        {
            // Quotes and backslashes are doubled for SQL string literals; DBNull gives empty and a
            // number gives its text.
            Assert.Equal("O''Neil C:\\\\tmp", v6.sqlDD("O'Neil C:\\tmp"));
            Assert.Equal("", v6.sqlDD(DBNull.Value));
            Assert.Equal("5", v6.sqlDD(5));
            Assert.Equal("", v6.sqlAND(""));
            // A non-empty condition gets " AND " appended so conditions can be chained.
            Assert.Equal("a=1 AND ", v6.sqlAND("a=1"));
        }

        [Fact]
        public void DateHelpers_UseSlashFormats()
        {
            Assert.Matches(@"^\d{4}/\d{2}/\d{2} \d{2}:\d{2}:\d{2}$", v6.timeNow());
            // dateSpan adds days and drops any time part: two days from a leap-year February 28
            // rolls into March, and -90 days goes back into the previous year.
            Assert.Equal("2024/03/01", v6.dateSpan("2024/02/28", 2));
            Assert.Equal("2023/10/12", v6.dateSpan("2024/01/10 12:34:56", -90));
            Assert.Equal("", v6.dateSpan("", 1));
            Assert.Equal(13, v6.dateDiff("2024/01/01", "2024/01/14"));
            Assert.True(v6.isDate("2024/02/29"));
            // Day 29 of February is accepted only in a leap year.
            Assert.False(v6.isDate("2023/02/29"));
            // Sunday is 0, and text that is not a date gives -1.
            Assert.Equal(0, v6.getWeekDayNumber("2024/01/07"));
            Assert.Equal("土", v6.getWeekDayStr("2024/01/06", ""));
            Assert.Equal(-1, v6.getWeekDayNumber("x"));
            Assert.Equal("05/01", v6.dateShort5("2024/05/01"));
            Assert.Equal("240501", v6.dateShort6("2024/05/01"));
            // dateShort8 only reformats the text, so an impossible date passes through.
            Assert.Equal("99/99/99", v6.dateShort8("9999/99/99"));
            // An empty day part becomes 00, and the month is padded to two digits.
            Assert.Equal("19800500", v6.getYYMMDD("1980/5/"));
        }

        [Fact]
        public void Registry_PutThenGetRoundTrips()
        {
            const string key = "SOFTWARE\\MITEBEX\\V6TEST";
            try
            {
                // The doubled separator written here must reach the same subkey as the single one
                // read below, and the integer 42 reads back as "42".
                v6._putini(key + "\\\\SUB", "SYNCINTERVAL", 42);
                Assert.Equal("42", v6._getini(key + "\\SUB", "SYNCINTERVAL"));
                Assert.Equal("", v6._getini(key + "\\SUB", "NEVERSTORED"));
            }
            finally { Registry.CurrentUser.DeleteSubKeyTree(key, false); }
        }

        [Fact]
        public void Base64Comp_RoundTripsPasswordList()
        {
            // A CSV line whose second field holds a quoted comma; text that is not Base64 unpacks
            // to empty.
            string b64 = v6.Base64FromStringComp("\"担当者\",\"pass,1\"\r\n");
            Assert.Equal("", v6.StringFromBase64Comp("not base64"));
            string[] lines = v6.StringFromBase64Comp(b64).Split('\n');
            Assert.Equal(new[] { "担当者", "pass,1" }, v6.strSplitCSV(lines[0]));
            // The final LF leaves an empty line, which splits into no fields.
            Assert.Empty(v6.strSplitCSV(lines[1]));
        }

        [Fact]
        public void SxMsgBoxYesNo_ReturnsOkForYesAndCancelForF9()
        {
            // Button1 answers yes with OK; with the extra true argument, F9 gives Cancel.
            Assert.Equal(DialogResult.OK, Answer(() => v6.sxMsgBoxYesNo("中止しますか？", "TEST"), f => Click(f, "Button1")));
            Assert.Equal(DialogResult.Cancel, Answer(() => v6.sxMsgBoxYesNo("中止しますか？", true, "TEST"), f => Key(f, Keys.F9)));
        }

        [Fact]
        public void DeleteCheck_AcceptsOnlyThePassword()
        {
            // Handlers run in dialog order: a wrong password, the error box it brings, then the
            // right password entered with Return; an empty password cancelled with F9 gives false.
            Assert.True(Answer(() => v6.deleteCheck("1234", "TEST"),
                f => { f.Controls["textBox1"].Text = "999"; Click(f, "button1"); },
                f => Click(f, "Button1"),                 // the "wrong password" box
                f => { f.Controls["textBox1"].Text = "1234"; Key(f, Keys.Return); }));
            Assert.False(Answer(() => v6.deleteCheck("", "TEST"), f => Key(f, Keys.F9)));
        }
    }
}

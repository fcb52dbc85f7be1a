// ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ（口座振替依頼データの作成）
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using MySql.Data.MySqlClient;

namespace telmerel
{
    /// <summary>
    /// Bank debit request data of one 委託先 account (db.Bank): F8 lists the customers debited through it
    /// (Tks.BankICode, payment class of settlement 5 口座振替) with the amount of their bill closed on 請求締日;
    /// F5 writes them to 出力ファイル (Bank.FDFileName1 by default). The fields the files keep (委託者ｺｰﾄﾞ of 10,
    /// kana names, bank 4 + branch 3 digits, 預金種目, 口座番号, 顧客番号, 引落日) are those of the 全銀協 account
    /// transfer record (種別 91, 120 bytes, Shift_JIS half-width, CR LF): header 1, data 2, trailer 8, end 9.
    /// </summary>
    public class wndFD : wndPaymentListBase
    {
        /// <summary>
        /// wndFD2 uses this encoding to decode result files. With N, it also rebuilds the customer
        /// number the same way Records writes it.
        /// </summary>
        internal static readonly Encoding SJIS = Encoding.GetEncoding("Shift_JIS");
        /// <summary>
        /// tksList and amount are parallel lists: amount[i] is the bill amount of tksList[i].
        /// Reload rebuilds both, and Records reads them, so a file holds whatever the last Reload
        /// found.
        /// </summary>
        List<_020_db_Tks.DATA> tksList = new List<_020_db_Tks.DATA>();
        List<decimal> amount = new List<decimal>();

        public wndFD(_020_db db) : base("ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ", "WNDFD", Color.DarkGreen, db)
        {
            // The closing date defaults to the day before the first of the current month, which is
            // the last day of the previous month.
            string bank = db.Bank.GetDefaultCode(), close = v6.dateSpan(v6.timeToDay().Substring(0, 8) + "01", -1);
            Field("txtBank", "委託先口座", bank, 50);
            Field("txtDate2", "請求締日", close, 110);
            Field("txtDate", "引落日", DebitDay(bank, close), 110);
            Field("txtFile", "出力ファイル", db.Bank.Get(bank)?.FDFileName1 ?? "", 300);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("銀行支店", 8, false);
            Column("種目", 4, false);
            Column("口座番号", 8, false);
            Column("口座名義", 30, false);
            Column("引落金額", 10, true);
            Key(1, "出力");
            Key(5, "作成");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        /// <summary>the account's debit day (HikiotoshiBi, 31 = month end) in the month after the closing date</summary>
        string DebitDay(string bank, string close)
        {
            if (!v6.isDate(close)) return "";
            // The first of close's month plus 31 days always lands in the next month, whatever the
            // month length. Cutting that result back to day 01 gives m, the first day of the month
            // after close.
            string m = v6.dateSpan(close.Substring(0, 8) + "01", 31).Substring(0, 8) + "01";
            // The last day of m's month is found the same way: jump 31 days into the following
            // month, take its first day, then step back one day.
            string last = v6.dateSpan(v6.dateSpan(m, 31).Substring(0, 8) + "01", -1);
            int d = v6.intValue(db.Bank.GetHikiotoshiBi(bank));
            // A debit day below 1, or at or past the month's last day, gives the last day. For
            // example, 31 in a 30-day month gives day 30, 0 gives day 30, and 5 gives day 05.
            return d < 1 || d >= v6.intValue(last.Substring(8, 2)) ? last : m.Substring(0, 8) + d.ToString("00");
        }

        /// <summary>N field: the digits, right-aligned with zeros</summary>
        internal static string N(string s, int n)
        {
            // Only digits are kept. A longer string keeps its rightmost n digits, and a shorter
            // one is zero-padded: N("12-34", 3) gives "234" and N("7", 3) gives "007". Null gives
            // n zeros.
            string d = new string((s ?? "").Where(char.IsDigit).ToArray());
            return d.Length >= n ? d.Substring(d.Length - n) : d.PadLeft(n, '0');
        }

        /// <summary>C field: the half-width text in n bytes; a text with full-width characters can't go into the record and is left blank</summary>
        protected string C(string s, int n)
        {
            // The byte count equals the character count only when every character is single-byte.
            // Any double-byte character left after narrowing therefore blanks the whole field
            // before v6.prnLeftStr sizes it to n.
            string h = v6.vbStrNarrow(v6.srTrim(s));
            return v6.prnLeftStr(SJIS.GetByteCount(h) == h.Length ? h : "", n);
        }

        protected override void Reload()
        {
            string bank = Val("txtBank"), close = Val("txtDate2");
            // Both lists are emptied before the query, so rows from an earlier bank or closing
            // date never survive.
            tksList = new List<_020_db_Tks.DATA>();
            amount = new List<decimal>();
            using (MySqlConnection con = db.MySql.Connect())
            {
                List<_008_Calc.DBBILLINDEX> index = db.Calc.BillDbList(true, con);
                // The customers kept are those debited through this bank whose payment class has
                // bank setting "5". They are ordered by v6.getINDEXKETA of their code.
                foreach (_020_db_Tks.DATA t in db.Tks.List().Where(x => x.BankICode == bank && db.PaymentClass.GetBankSetting(x.PaymentCode) == "5").OrderBy(x => v6.getINDEXKETA(x.Code)))
                {
                    // If the index holds several bills for the same customer and closing date, the
                    // last one is used.
                    _008_Calc.DBBILLINDEX b = index.LastOrDefault(x => x.TksCode == t.Code && x.Date2 == close);
                    // A customer with no such bill, or with S5 of zero or less, is skipped in both
                    // lists, so the two lists stay aligned.
                    if (b == null || v6.decimalValue(b.S5) <= 0) continue;
                    tksList.Add(t);
                    amount.Add(v6.decimalValue(b.S5));
                }
            }
            // The file name is filled from the bank only when the field is empty, so a path the
            // user typed is kept.
            if (Val("txtFile").Length == 0) panel1.Controls["txtFile"].Text = db.Bank.Get(bank)?.FDFileName1 ?? "";
            // BankType 2 is shown as 当座 and any other value as 普通. The second list gives each row
            // its customer code.
            ShowRows(tksList.Select((t, i) => new[] { t.Code, t.ShortName, t.BankCode, v6.intValue(t.BankType) == 2 ? "当座" : "普通", t.BankNum, t.BankMeigi, v6.setNumStringTxt(amount[i]) }).ToList(),
                tksList.Select(t => t.Code).ToList());
        }

        /// <summary>the request file's records</summary>
        internal List<string> Records(_020_db_Bank.DATA bank, string debitDate)
        {
            List<string> r = new List<string>();
            // The seven digits are split into bank code (first 4) and branch code (last 3).
            string bc = N(bank.BankCode, 7);
            // The header widths sum to 120: 4+10+40+2+2+4+15+3+15+1+7+17. The month and day are
            // cut at positions 5 and 8, which assumes the yyyy/MM/dd form that v6.isDate accepted.
            r.Add("1910" + N(bank.ICode, 10) + C(bank.NameKana, 40) + debitDate.Substring(5, 2) + debitDate.Substring(8, 2) + bc.Substring(0, 4) + C(bank.BankKana, 15)
                + bc.Substring(4, 3) + C(bank.ShitenKana, 15) + N(bank.Type, 1) + N(bank.Num, 7) + new string(' ', 17));
            for (int i = 0; i < tksList.Count; i++)
            {
                _020_db_Tks.DATA t = tksList[i];
                string tc = N(t.BankCode, 7);
                // The data record widths sum to 120. wndFD2.Read relies on these offsets: amount
                // at 80, customer number at 91 and result at 111. The customer number is
                // BankTksCode when it is not blank and Code otherwise. The amount is formatted
                // with "0", so it has no decimals.
                r.Add("2" + tc.Substring(0, 4) + C(t.BankName, 15) + tc.Substring(4, 3) + C(t.BankShitenName, 15) + new string(' ', 4) + N(t.BankType, 1) + N(t.BankNum, 7)
                    + C(t.BankMeigi, 30) + N(amount[i].ToString("0"), 10) + "0" + N(v6.srTrim(t.BankTksCode).Length > 0 ? t.BankTksCode : t.Code, 20) + "0" + new string(' ', 8));
            }
            // The trailer carries the record count in 6 digits and the total in 12, padded to 120
            // with 36 zeros and 65 spaces.
            r.Add("8" + N(tksList.Count.ToString(), 6) + N(amount.Sum().ToString("0"), 12) + new string('0', 36) + new string(' ', 65));
            r.Add("9" + new string(' ', 119));
            return r;
        }

        protected override void functionMenu(int index)
        {
            // Only F5 is handled here; every other key goes to the base window.
            if (index != 5)
            {
                base.functionMenu(index);
                return;
            }
            _020_db_Bank.DATA bank = db.Bank.Get(Val("txtBank"));
            string debit = Val("txtDate"), path = Val("txtFile");
            // The bank and debit date are checked before anything is read or written.
            if (bank == null || !v6.isDate(debit))
            {
                v6.sxMsgBoxCritical(bank == null ? "委託先口座を正しく入力してください。" : "引落日を正しく入力してください。", Text);
                return;
            }
            // Reload runs again, so the file is built from the current field values rather than
            // from the list last shown.
            Reload();
            if (tksList.Count == 0)
            {
                v6.sxMsgBoxCritical("引落の対象がありません。", Text);
                return;
            }
            // An empty path opens a save dialog. Cancelling it stops without writing.
            if (path.Length == 0)
            {
                using (SaveFileDialog d = new SaveFileDialog { Title = Text, Filter = "すべてのファイル (*.*)|*.*" })
                {
                    if (d.ShowDialog(this) != DialogResult.OK) return;
                    path = d.FileName;
                }
            }
            if (v6.sxMsgBox(tksList.Count + " 件（" + v6.setNumStringTxt(amount.Sum()) + " 円）の口座振替データを作成します", 17, Text) != DialogResult.OK) return;
            try
            {
                // Each record is followed by CR LF, including the last one, and the text is
                // written in Shift_JIS.
                File.WriteAllText(path, string.Join("\r\n", Records(bank, debit)) + "\r\n", SJIS);
                v6.sxMsgBox("作成しました  " + path, 4, Text);
            }
            catch (Exception ex)
            {
                // On failure the exception message is shown and no file name is kept.
                v6.sxMsgBoxCritical("作成できませんでした。" + ex.Message, Text);
            }
        }
    }
}

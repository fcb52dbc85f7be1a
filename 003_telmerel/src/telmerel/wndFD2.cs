// ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ2（口座振替結果の入金）
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace telmerel
{
    /// <summary>
    /// The bank's answer to wndFD's request: the same records with the 振替結果ｺｰﾄﾞ filled in, read from 結果ファイル
    /// (Bank.FDFileName2 by default; F4 chooses it). F8 lists the data records with their customer (by 顧客番号, as
    /// wndFD writes it); F5 enters a payment on 入金日 for each one debited (result 0).
    /// </summary>
    public class wndFD2 : wndPaymentListBase
    {
        /// <summary>
        /// The index is the result code digit taken modulo 10. Codes 5 to 7 show an empty text.
        /// </summary>
        static readonly string[] RESULT = { "振替済", "資金不足", "取引なし", "預金者都合", "依頼書なし", "", "", "", "委託者都合", "その他" };
        /// <summary>
        /// Each entry is one row from Read: customer code, bank and branch, account, amount and
        /// result code.
        /// </summary>
        List<string[]> recs = new List<string[]>();

        public wndFD2(_020_db db) : base("ﾌｧｰﾑﾀﾞｲﾚｸﾄｴﾝﾄﾘｰ2", "WNDFD2", Color.DarkGreen, db)
        {
            string bank = db.Bank.GetDefaultCode();
            Field("txtBank", "委託先口座", bank, 50);
            Field("txtFile", "結果ファイル", db.Bank.Get(bank)?.FDFileName2 ?? "", 300);
            Field("txtDate", "入金日", v6.timeToDay(), 110);
            Field("txtPaymentClassCode", "入金種別", db.PaymentClass.List().FirstOrDefault(x => x.BankSetting == "5")?.Code ?? "", 50);
            Column("ｺｰﾄﾞ", 8, true);
            Column("得意先名", 20, false);
            Column("銀行支店", 8, false);
            Column("口座番号", 8, false);
            Column("引落金額", 10, true);
            Column("結果", 10, false);
            Key(1, "出力");
            Key(4, "ﾌｧｲﾙ選択");
            Key(5, "入金登録");
            Key(7, "得意先台帳");
            Key(8, "表示");
            Key(9, "閉じる");
        }

        /// <summary>data records of a transfer file: customer code ("" = unknown), bank 7, account, amount, result code</summary>
        internal static List<string[]> Read(_020_db db, string path)
        {
            // CR and LF bytes are removed first, so records are cut as plain 120-byte blocks
            // however the lines end. A trailing partial block is ignored.
            byte[] all = File.ReadAllBytes(path).Where(b => b != '\r' && b != '\n').ToArray();
            List<string[]> r = new List<string[]>();
            for (int o = 0; o + 120 <= all.Length; o += 120)
            {
                // Only blocks whose first byte is '2', the data records, are kept.
                if (all[o] != '2') continue;
                string s = wndFD.SJIS.GetString(all, o, 120);
                // Character offsets equal byte offsets only because the record is half-width. The
                // customer number sits at 91 for 20 characters.
                string no = s.Substring(91, 20);
                // A customer matches when N of its BankTksCode, or of its Code when that is blank,
                // equals the number. This is the same rule wndFD.Records uses. The first match
                // wins, and no match gives "".
                _020_db_Tks.DATA t = db.Tks.List().FirstOrDefault(x => wndFD.N(db.v6.srTrim(x.BankTksCode).Length > 0 ? x.BankTksCode : x.Code, 20) == no);
                // Fields are read at these offsets: bank 1..4 plus branch 20..22, account 43..49,
                // amount 80..89 (passed through intValue) and result 111.
                r.Add(new[] { t?.Code ?? "", s.Substring(1, 4) + s.Substring(20, 3), s.Substring(43, 7), db.v6.intValue(s.Substring(80, 10)).ToString(), s.Substring(111, 1) });
            }
            return r;
        }

        protected override void Reload()
        {
            string path = Val("txtFile");
            // A blank or missing path yields an empty list without any message.
            recs = path.Length > 0 && File.Exists(path) ? Read(db, path) : new List<string[]>();
            ShowRows(recs.Select(x => new[] { x[0], db.Tks.GetShortName(x[0]), x[1], x[2], v6.setNumStringTxt(x[3]), RESULT[v6.intValue(x[4]) % 10] }).ToList(), recs.Select(x => x[0]).ToList());
        }

        protected override void functionMenu(int index)
        {
            switch (index)
            {
                case 4:
                    using (OpenFileDialog d = new OpenFileDialog { Title = Text, Filter = "すべてのファイル (*.*)|*.*" })
                    {
                        if (d.ShowDialog(this) != DialogResult.OK) break;
                        // The chosen path replaces the field and the list is reloaded from it at
                        // once.
                        panel1.Controls["txtFile"].Text = d.FileName;
                        Reload();
                    }
                    break;
                case 5:
                    string date = Val("txtDate"), cls = Val("txtPaymentClassCode");
                    // The file is reread before filtering, so the payments reflect the file as it
                    // is now.
                    Reload();
                    // A row is paid only when its customer is known, its result is "0" and its
                    // amount is positive.
                    List<string[]> paid = recs.Where(x => x[0].Length > 0 && x[4] == "0" && v6.decimalValue(x[3]) > 0).ToList();
                    if (!v6.isDate(date) || !db.PaymentClass.EnabledCheck(cls))
                    {
                        v6.sxMsgBoxCritical("入金日と入金種別を正しく入力してください。", Text);
                        break;
                    }
                    if (paid.Count == 0)
                    {
                        v6.sxMsgBoxCritical("入金する振替済のデータがありません。", Text);
                        break;
                    }
                    if (v6.sxMsgBox(paid.Count + " 件の入金を登録します", 17, Text) != DialogResult.OK) break;
                    // Payment codes run consecutively from NewCode. For example, "100" with three
                    // rows gives 100, 101 and 102, all passed to Add in one list.
                    int code = v6.intValue(db.Payment.NewCode());
                    if (db.Payment.Add(paid.Select((x, i) => wndPayment.Slip(db, (code + i).ToString(), date, x[0], cls, v6.decimalValue(x[3]), "口座振替")).ToList(), this))
                    {
                        // The success message appears only when Add returns true.
                        v6.sxMsgBox(paid.Count + " 件の入金を登録しました", 4, Text);
                    }
                    break;
                default:
                    base.functionMenu(index);
                    break;
            }
        }
    }
}

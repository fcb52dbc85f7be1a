// 得意先登録 (得意先台帳)
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public class wndTks : Form
    {
        const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDTKS";
        // tab title, then "member:label" per box; "X#n" is element n of the array member X
        static readonly string[][] PAGES = {
            new[] { "基本", "Code:得意先コード", "Name:氏名", "Kana:フリガナ", "Keisyo:敬称", "ShortName:略称", "KFlag:契約(1:契約 2:解約)", "KDate:契約日",
                "KaiyakuDate:解約日", "PostCode:郵便番号", "Addr1:住所1", "Addr2:住所2", "Tel:電話番号", "Fax:FAX番号", "HandyPhone:携帯電話", "PCMail:PCメール",
                "HPMail:携帯メール", "TksClassCode1:得意先分類1", "TksClassCode2:得意先分類2", "TksClassCode3:得意先分類3", "DeliveryCode:配送種別",
                "StaffCode:営業担当", "IntroduceSectionCode:送客形態", "IntroduceCode:紹介者", "IntroduceTel:紹介者電話" },
            null,
            new[] { "請求・入金", "PaymentCode:入金種別", "SeikyusakiCode:請求先", "Shimebi:締日", "KaisyuMonth:回収月(1:当月 2:翌月)", "Kaisyu:回収日",
                "weeklyPayment:締め(1:月 2:週 3:2回)", "weeklyPaymentCloseDay:週締め日", "DoublePaymentCloseDay1:月2回締日1", "DoublePaymentCloseDay2:月2回締日2",
                "TaxCalc:税計算", "TaxHasu:税端数", "TaxModeByTks:税区分", "Ketamarume:桁丸め", "UriTanka:売単価", "UriTankaCode:単価ファイル",
                "PrnSeikyuResign:請求書発行", "ZandakaPrn:残高印字", "PointMode:ポイント区分", "Point:ポイント" },
            new[] { "口座", "BankICode:引落口座", "BankIType:口座区分", "BankCode:銀行支店コード", "BankName:銀行名", "BankShitenName:支店名", "BankType:預金種目",
                "BankNum:口座番号", "BankMeigi:口座名義", "BankTksCode:顧客番号" },
            new[] { "卸", "OroshiTksCode:卸得意先コード", "OroshiSMCode:卸SMコード", "OroshiBunruiCode:卸分類コード", "OroshiDenpyoClassCode:伝票区分",
                "OroshiName1:卸名称1", "OroshiName2:卸名称2", "OroshiPrnName:卸名称印字", "OroshiNHS:納品書設定", "OroshiSKS:請求書設定", "Oroshi_NouhinPrn:納品書発行",
                "Oroshi_Genkin:現金", "Oroshi_Payment:入金", "Oroshi_PaymentClassCode:卸入金種別", "Oroshi_SenpoUriTanka:先方売単価" },
            new[] { "メモ", "HaitatsuMemo1:配達メモ1", "HaitatsuMemo2:配達メモ2", "HaitatsuMemo3:配達メモ3", "Emergency1:緊急連絡先1", "Emergency2:緊急連絡先2",
                "Emergency3:緊急連絡先3", "memo1:メモ1", "memo2:メモ2", "memo3:メモ3" },
        };
        _020_db db;
        _900_VB6Modules v6;
        _020_db_Tks.DATA cur;
        _802_ZipCodeWeb zip;
        string zipShown;   // the postcode shown or last looked up
        TabControl tabControl1 = new TabControl();
        Dictionary<string, TextBox> box = new Dictionary<string, TextBox>();

        // mode 1: open on the customer with row id (db.Tks.GetIndex(code)); other modes open a new customer.
        // s1-s3: every caller passes "", no rule; not used.
        public wndTks(int mode, int id, string s1, string s2, string s3, _020_db _db)
        {
            db = _db;
            v6 = db.v6;
            InitializeComponent();
            Icon = global::telmerel.Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            KeyDown += FormKeyDown;
            KeyPress += FormKeyPress;
            FormClosing += WndClosing;
            Shown += (s, e) => ShowData((mode == 1 ? db.Tks.Get(id, this) : null) ?? db.Tks.Init(this));
            KeyPreview = true;
            zip = new _802_ZipCodeWeb(H_RegKey, v6);
            box["PostCode"].Leave += (s, e) => ZipSearch(true);
            box["Addr2"].Leave += (s, e) => ZipSearch(false);
        }

        // get (v == null) or set a member of DATA named as in PAGES
        static string Member(_020_db_Tks.DATA d, string m, string v)
        {
            string[] p = m.Split('#');
            MemberInfo mi = typeof(_020_db_Tks.DATA).GetMember(p[0])[0];
            FieldInfo fi = mi as FieldInfo;
            PropertyInfo pi = mi as PropertyInfo;
            object x = fi != null ? fi.GetValue(d) : pi.GetValue(d);
            if (p.Length > 1)
            {
                var a = (string[])x;
                int n = int.Parse(p[1]);
                if (v != null) a[n] = v;
                return a[n];
            }
            if (v != null)
            {
                if (fi != null) fi.SetValue(d, v);
                else pi.SetValue(d, v);
            }
            return (string)x;
        }

        void ShowData(_020_db_Tks.DATA d)
        {
            cur = d;
            foreach (var b in box) b.Value.Text = Member(d, b.Key, null);
            zipShown = d.PostCode;
            Text = "得意先登録" + (d.id == 0 ? "　(新規)" : "");
            tabControl1.SelectedIndex = 0;
            box["Code"].Focus();
        }

        // 郵便番号検索 (_802_ZipCodeWeb): a new postcode gives 住所1 (都道府県 市区町村 町域; 住所2 keeps 番地 and building, as the
        // labels and bills print them), or with no postcode 住所1 + 住所2 give the postcode; several hits are chosen in its window
        void ZipSearch(bool byCode)
        {
            string code = v6.srTrim(box["PostCode"].Text), a1 = v6.srTrim(box["Addr1"].Text), a2 = v6.srTrim(box["Addr2"].Text);
            if (byCode ? code.Length == 0 || code == zipShown : code.Length > 0 || a1.Length + a2.Length == 0) return;
            _802_ZipCodeWeb.ZIP z = byCode ? zip.Search(code, this) : zip.SearchFromAddr(a1, a2, this);
            if (z.enabled)
            {
                box["PostCode"].Text = z.zipcode7;
                if (byCode) box["Addr1"].Text = z.pref + z.addr1 + z.addr2;
            }
            zipShown = v6.srTrim(box["PostCode"].Text);
        }

        void Save()
        {
            foreach (var b in box) Member(cur, b.Key, v6.srTrim(b.Value.Text));
            if (cur.Code.Length == 0)
            {
                v6.sxMsgBoxCritical("得意先コードを入力してください。", Text);
                return;
            }
            if (db.Tks.List().Any(x => x.Code == cur.Code && x.id != cur.id))
            {
                v6.sxMsgBoxCritical("この得意先コードは既に登録されています。", Text);
                return;
            }
            // 略称が空なら氏名から作る (_020_db.ShortNameCreate)
            if (cur.ShortName.Length == 0) cur.ShortName = v6.srTrim(db.ShortNameCreate(cur.Name));
            cur.TelNumOnly = v6.getNumStr2(cur.Tel);
            cur.TelUnder4 = v6.rightStr(cur.TelNumOnly, 4);
            cur.FaxNumOnly = v6.getNumStr2(cur.Fax);
            cur.FaxUnder4 = v6.rightStr(cur.FaxNumOnly, 4);
            cur.HandyPhoneNumOnly = v6.getNumStr2(cur.HandyPhone);
            cur.HandyPhoneUnder4 = v6.rightStr(cur.HandyPhoneNumOnly, 4);
            cur.CODEINDEX = v6.getINDEXKETA(cur.Code);
            cur.KANAINDEX = v6.prnLeftStr(cur.Kana, 10) + cur.CODEINDEX;
            for (int i = 0; i < 8; i++) cur.COURSESORTINDEX[i] = v6.getINDEXKETA(cur.CourseCode[i]) + v6.getINDEXKETA(cur.CourseNum[i]);
            cur.EDITCL = db.ClientNo.ToString();
            cur.EDITTIME = v6.timeNow();
            if (cur.id == 0)
            {
                _020_db_Tks.DATA r = db.Tks.Add(cur, this);
                if (r.id == 0)
                {
                    v6.sxMsgBoxCritical("登録できませんでした。", Text);
                    return;
                }
                cur = r;
            }
            else if (db.Tks.Put(cur, this) == null)
            {
                v6.sxMsgBoxCritical("登録できませんでした。", Text);
                return;
            }
            ShowData(cur);
        }

        void Delete()
        {
            if (cur.id == 0 || !v6.deleteCheck(db.DeletePassword, Text)) return;
            if (db.Tks.Remove(cur.id, this) != null) ShowData(db.Tks.Init(this));
        }

        void Move(_020_db_Tks.DATA d)
        {
            if (d != null) ShowData(d);
        }

        void functionMenu(int index)
        {
            switch (index)
            {
                case 1: ShowData(db.Tks.Init(this)); break;
                case 2:
                    using (var w = new wndTksSearch("", true, "", "", "", "", db))
                    {
                        if (w.ShowDialog(this) == DialogResult.OK) Move(db.Tks.Get(db.Tks.GetIndex(w.SelectedCode), this));
                    }
                    break;
                case 3: Delete(); break;
                case 4: Move(db.Tks.MoveFirst(this)); break;
                case 5: Save(); break;
                case 6: Move(cur.id == 0 ? db.Tks.MoveLast(this) : db.Tks.MovePrevious(cur.id, this)); break;
                case 7: if (cur.id != 0) Move(db.Tks.MoveNext(cur.id, this)); break;
                case 8: Move(db.Tks.MoveLast(this)); break;
                case 9: Close(); break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F9 && (ModifierKeys & Keys.Control) == Keys.Control) v6.windowSetCenter(this);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9) functionMenu(e.KeyCode - Keys.F1 + 1);
            else if (e.KeyCode == Keys.Return) SelectNextControl(ActiveControl, (e.Modifiers & Keys.Shift) == 0, true, true, true);
        }

        void FormKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true;
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        // code -> name shown beside the box
        Func<string, string> Lookup(string m)
        {
            if (m.StartsWith("CourseCode#"))
            {
                int n = int.Parse(m.Substring(11));
                return c => db.Course[n].GetName(c);
            }
            switch (m)
            {
                case "TksClassCode1":
                case "TksClassCode2":
                case "TksClassCode3": return db.TksClass.GetShortNameAsDefaultEmpty;
                case "DeliveryCode": return db.DeliveryClass.GetShortNameAsDefaultEmpty;
                case "StaffCode": return db.Staff.GetName;
                case "IntroduceSectionCode": return db.IntroduceSection.GetName;
                case "IntroduceCode": return db.Introduce.GetName;
                case "PaymentCode":
                case "Oroshi_PaymentClassCode": return db.PaymentClass.GetName;
                case "SeikyusakiCode": return db.Tks.GetName;
                case "BankICode": return db.Bank.GetName;
            }
            return null;
        }

        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            tabControl1.SetBounds(8, 8, 1024, 440);
            var course = new List<string> { "コース" };
            for (int i = 0; i < 8; i++)
            {
                string slot = v6.srTrim(db.CourseBase.NameGet(i));
                if (slot.Length == 0) slot = "コース" + (i + 1);
                course.Add("CourseCode#" + i + ":" + slot);
                course.Add("CourseNum#" + i + ":" + slot + " 順路");
            }
            foreach (string[] page in PAGES.Select(p => p ?? course.ToArray()))
            {
                var tp = new TabPage(page[0]);
                int rows = page.Length / 2;
                for (int i = 1; i < page.Length; i++)
                {
                    string[] f = page[i].Split(new[] { ':' }, 2);
                    int x = 8 + (i - 1) / rows * 510, y = 8 + (i - 1) % rows * 30;
                    tp.Controls.Add(new Label { Text = f[1], Bounds = new Rectangle(x, y + 4, 170, 24) });
                    var t = new TextBox { Name = "txt" + f[0], Bounds = new Rectangle(x + 172, y, 200, 24) };
                    Func<string, string> lookup = Lookup(f[0]);
                    if (lookup != null)
                    {
                        var l = new Label { Bounds = new Rectangle(x + 376, y + 4, 130, 24) };
                        t.TextChanged += (s, e) => l.Text = lookup(v6.srTrim(t.Text)) ?? "";
                        tp.Controls.Add(l);
                    }
                    tp.Controls.Add(t);
                    box.Add(f[0], t);
                }
                tabControl1.TabPages.Add(tp);
            }
            box["Code"].MaxLength = 10;
            Controls.Add(tabControl1);
            string[] keys = { "新規", "検索", "削除", "先頭", "登録", "前へ", "次へ", "最後", "閉じる" };
            for (int i = 0; i < keys.Length; i++)
            {
                int n = i + 1;
                var b = new Button { Name = "button" + n, Text = " F" + n + ":" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 114, 456, 110, 38), UseVisualStyleBackColor = true, TabStop = false };
                b.Click += (s, e) => functionMenu(n);
                Controls.Add(b);
            }
            ClientSize = new Size(1040, 502);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "wndTks";
            Text = "得意先登録";
            ResumeLayout(false);
        }
    }
}

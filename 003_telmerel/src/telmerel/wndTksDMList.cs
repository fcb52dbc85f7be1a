// 得意先リスト（条件指定）
namespace telmerel
{
    /// <summary>
    /// Conditions of the customer (DM) list. From the menu (INIT_START) F7 opens a new wndTksDMListView;
    /// opened by the list itself (INIT_RESTART / ADD / SQUEEZE, ShowDialog) F7 closes with OK and the
    /// list reads Where and applies it with its flag.
    /// </summary>
    public class wndTksDMList : wndMonitorBase
    {
        /// <summary>
        /// The constructor puts each member of the given TKSDMLISTWHERE into a text box or choice
        /// box, and Run reads every box back into Where, mapping choice positions to codes. The
        /// flag passed in decides both the title and what Run does after collecting the conditions.
        /// </summary>
        public _010_Module.TKSDMLISTWHERE Where;
        /// <summary>
        /// Fixed at construction: it picks the title and whether Run opens a list or closes with
        /// OK.
        /// </summary>
        readonly _010_Module.intTKSDMLISTFlags flags;

        public wndTksDMList(_010_Module.TKSDMLISTWHERE where, _010_Module.intTKSDMLISTFlags flags, _020_db db)
            : base(flags == _010_Module.intTKSDMLISTFlags.ADD ? "得意先リスト - 追加" : flags == _010_Module.intTKSDMLISTFlags.SQUEEZE ? "得意先リスト - 絞込" : "得意先リスト - 条件", "WNDTKSDMLIST", db)
        {
            Where = where;
            this.flags = flags;
            Field("txtCode1", "コード", where.code1, 70);
            Field("txtCode2", "～", where.code2, 70);
            Field("txtKana1", "カナ", where.kana1, 90);
            Field("txtKana2", "～", where.kana2, 90);
            Break();
            // Choice positions are 1-based: sex "1" selects 2 (男), "2" selects 3 (女), and anything
            // else selects 1 (すべて). Run maps back through {"", "1", "2"}[position - 1], so すべて
            // stores "".
            Choice("cmbSex", "性別", where.sex == "1" ? 2 : where.sex == "2" ? 3 : 1, "1:すべて", "2:男", "3:女");
            Field("txtYearsOld1", "年齢", where.yearsOld1, 40);
            Field("txtYearsOld2", "～", where.yearsOld2, 40);
            Field("txtBirthMonth1", "誕生月", where.birthMonth1, 30);
            Field("txtBirthMonth2", "～", where.birthMonth2, 30);
            Break();
            // kFlag uses the same mapping as sex.
            Choice("cmbKFlag", "契約", where.kFlag == "1" ? 2 : where.kFlag == "2" ? 3 : 1, "1:すべて", "2:契約中", "3:解約中");
            // DM uses the stored number itself as the position.
            Choice("cmbDM", "DM", v6.intValue(where.dmResignMode), "1:すべて", "2:送る", "3:送らない");
            Break();
            Field("txtKeiyakuDate1", "契約日", where.keiyakuDate1, 110);
            Field("txtKeiyakuDate2", "～", where.keiyakuDate2, 110);
            Break();
            Field("txtKaiyakuDate1", "解約日", where.kaiyakuDate1, 110);
            Field("txtKaiyakuDate2", "～", where.kaiyakuDate2, 110);
            Break();
            Field("txtHCourse", "配達コース", where.hCourse, 50);
            Field("txtSCourse", "集金コース", where.sCourse, 50);
            Field("txtStaff", "担当者", where.staff, 50);
            Field("txtTksClass", "得意先分類", where.tksClass, 50);
            Break();
            Field("txtDelivery", "配送種別", where.delivery, 50);
            Field("txtPayment", "入金種別", where.payment, 50);
            Field("txtCloseDay", "締日", where.closeDay, 40);
            Field("txtUriTanka", "単価区分", where.uriTanka, 30);
            Field("txtUriTankaCode", "単価ファイル", where.uriTankaCode, 50);
            Break();
            Field("txtIntroduceSection", "送客形態", where.IntroduceSection, 50);
            Field("txtIntoroduce", "紹介者", where.intoroduce, 50);
            Field("txtMemo", "備考", where.memoStr, 200);
        }

        protected override bool Run()
        {
            Where.code1 = Val("txtCode1");
            Where.code2 = Val("txtCode2");
            Where.kana1 = Val("txtKana1");
            Where.kana2 = Val("txtKana2");
            Where.sex = new[] { "", "1", "2" }[Sel("cmbSex") - 1];
            Where.yearsOld1 = Val("txtYearsOld1");
            Where.yearsOld2 = Val("txtYearsOld2");
            Where.birthMonth1 = Val("txtBirthMonth1");
            Where.birthMonth2 = Val("txtBirthMonth2");
            Where.kFlag = new[] { "", "1", "2" }[Sel("cmbKFlag") - 1];
            // Unlike sex and kFlag, DM keeps the position as text, so すべて is stored as "1", 送る as
            // "2" and 送らない as "3".
            Where.dmResignMode = Sel("cmbDM").ToString();
            Where.keiyakuDate1 = Val("txtKeiyakuDate1");
            Where.keiyakuDate2 = Val("txtKeiyakuDate2");
            Where.kaiyakuDate1 = Val("txtKaiyakuDate1");
            Where.kaiyakuDate2 = Val("txtKaiyakuDate2");
            Where.hCourse = Val("txtHCourse");
            Where.sCourse = Val("txtSCourse");
            Where.staff = Val("txtStaff");
            Where.tksClass = Val("txtTksClass");
            Where.delivery = Val("txtDelivery");
            Where.payment = Val("txtPayment");
            Where.closeDay = Val("txtCloseDay");
            Where.uriTanka = Val("txtUriTanka");
            Where.uriTankaCode = Val("txtUriTankaCode");
            Where.IntroduceSection = Val("txtIntroduceSection");
            Where.intoroduce = Val("txtIntoroduce");
            Where.memoStr = Val("txtMemo");
            // The menu path leaves this window open and shows the list modeless. Setting
            // DialogResult on a modal window closes it, and the caller then reads Where.
            if (flags == _010_Module.intTKSDMLISTFlags.INIT_START) new wndTksDMListView(Where, flags, 0, null, db).Show();
            else DialogResult = System.Windows.Forms.DialogResult.OK;
            return true;
        }
    }
}

using System;
using System.Data;
using System.Windows.Forms;
using MySql.Data;
using MySql.Data.MySqlClient;


namespace telmerel {
    public partial class wndJyunro_Tpw : Form
    {

        /// <summary>
        /// Opens the lookup dialog that fits the field at index and writes the chosen code back.
        /// Exceptions from any dialog are swallowed, leaving the field as it was.
        /// </summary>
        private void RefarenceInput(int index)
        {
            try
            {
                switch (index)
                {
                    case 1:
                    case 2:

                        // The course lookup is seeded with the current courseno.
                        wndCourseSearch frmCourse = new wndCourseSearch("", true, courseno, db);

                        if (frmCourse.ShowDialog() == DialogResult.OK)
                        {
                            this.textBox(index).Text = frmCourse.SelectedCode;
                            this.textBox(index).SelectAll();
                        }
                        frmCourse.Dispose();

                        // The IME mode is reset whether or not a code was chosen.
                        textBox_gotFocusIMESet(index);

                        break;

                    case 3:
                    case 4:

                        // The customer lookup is narrowed by the course range typed in boxes 1 and
                        // 2.
                        wndTksSearch frmTks = new wndTksSearch("", true, this.textBox(1).Text, this.textBox(2).Text, "", "", db);

                        if (frmTks.ShowDialog() == DialogResult.OK)
                        {
                            this.textBox(index).Text = frmTks.SelectedCode;
                            this.textBox(index).SelectAll();
                        }
                        frmTks.Dispose();

                        textBox_gotFocusIMESet(index);

                        break;

                    default:
                        if (index >= DOffset && index <= TxtEnd)
                        {
                            // Same row/column split as in textBox. For example, with DFields of
                            // 15, index DOffset + 34 is row 2, column 4, which is a bottle field.
                            int rn = (int)Math.Floor((decimal)(index - DOffset) / DFields);
                            int cn = (index - DOffset) % DFields;

                            switch (cn)
                            {
                                case 2:
                                    {
                                        wndItemSearch frmItem = new wndItemSearch("", true, false, wndItemSearch.SEARCHMODE.KIHONONLY, db);
                                        if (frmItem.ShowDialog() == DialogResult.OK)
                                        {
                                            this.textBox(index).Text = frmItem.SelectedCode;
                                            this.textBox(index).SelectAll();
                                        }
                                        frmItem.Dispose();
                                        textBox_gotFocusIMESet(index);
                                        break;
                                    }

                                case 3:
                                case 5:
                                case 7:
                                case 9:
                                case 11:
                                case 13:
                                    {
                                        wndItemSearch frmItem = new wndItemSearch("", true, false, wndItemSearch.SEARCHMODE.OTHER, db);
                                        if (frmItem.ShowDialog() == DialogResult.OK)
                                        {
                                            this.textBox(index).Text = frmItem.SelectedCode;
                                            this.textBox(index).SelectAll();
                                        }
                                        frmItem.Dispose();
                                        textBox_gotFocusIMESet(index);
                                        break;
                                    }

                                case 4:
                                case 6:
                                case 8:
                                case 10:
                                case 12:
                                case 14:
                                    {
                                        wndBottleSearch frmBottle = new wndBottleSearch("", false, db);
                                        if (frmBottle.ShowDialog() == DialogResult.OK)
                                        {
                                            // The dialog returns a call code, but the box receives
                                            // the bottle's name, not that code. A call code with
                                            // no bottle leaves the box untouched.
                                            var drB = db.Bottle.GetFromCallCode(frmBottle.SelectedCode);
                                            if (drB != null)
                                            {
                                                // dSet is false only while the name is being written
                                                // into the box.
                                                this.dSet = false;

                                                this.textBox(index).Text = drB.Name;

                                                // When D1 or D2 is set, a "-" follows the name and
                                                // the caret is left after it for further typing.
                                                // Otherwise the whole name is selected so typing
                                                // replaces it.
                                                if (drB.D1 > 0 || drB.D2 > 0)
                                                {
                                                    this.textBox(index).Text += "-";
                                                    this.textBox(index).SelectionStart = this.textBox(index).Text.Length;
                                                    this.textBox(index).SelectionLength = 0;
                                                }
                                                else
                                                {
                                                    this.textBox(index).SelectAll();
                                                }

                                                dSet = true;
                                            }
                                        }
                                        frmBottle.Dispose();

                                        textBox_gotFocusIMESet(index);

                                        break;
                                    }
                            }
                        }

                        break;
                }
            }
            catch (Exception)
            {
            }
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(1);
        }
        private void Button2_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(2);
        }
        private void Button3_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(3);
        }
        private void Button4_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(4);
        }
        private void Button5_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(5);
        }
        private void Button6_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(6);
        }
        private void Button7_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(7);
        }
        private void Button8_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(8);
        }
        private void Button9_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(9);
        }
        /// <summary>
        /// Same action as Button9.
        /// </summary>
        private void Button11_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(9);
        }

        /// <summary>
        /// Buttons 21-24 choose a header field and open its lookup. Button22 goes to field 3 and
        /// Button23 to field 2.
        /// </summary>
        private void Button21_Click(object sender, System.EventArgs e)
        {
            this.St = 1;
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button22_Click(object sender, System.EventArgs e)
        {
            this.St = 3;
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button23_Click(object sender, System.EventArgs e)
        {
            this.St = 2;
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button24_Click(object sender, System.EventArgs e)
        {
            this.St = 4;
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button25_Click(object sender, System.EventArgs e)
        {
            FunctionMenu(7);
        }

        /// <summary>
        /// Buttons 10, 12-20 and 26 are the per-row lookup buttons (see rCmd). They reopen the
        /// lookup for whichever field St points at.
        /// </summary>
        private void Button10_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button12_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button13_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button14_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button15_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button16_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button17_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button18_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button19_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button20_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        private void Button26_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceInput(this.St);
        }

        /// <summary>
        /// Buttons 27-37 are the per-row customer buttons (see rTksCmd). Each opens the customer on
        /// its row, at Pt plus the row number.
        /// </summary>
        private void Button27_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt);
        }

        private void Button28_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 1);
        }

        private void Button29_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 2);
        }

        private void Button30_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 3);
        }

        private void Button31_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 4);
        }

        private void Button32_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 5);
        }

        private void Button33_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 6);
        }

        private void Button34_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 7);
        }

        private void Button35_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 8);
        }

        private void Button36_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 9);
        }

        private void Button37_Click(object sender, System.EventArgs e)
        {
            TextBoxFocus(this.St);
            RefarenceTks(Pt + 10);
        }

        /// <summary>
        /// Clears all three delivery counts on every row that has any, after a Yes and the delete
        /// password. DelChk is asked only once Yes is given.
        /// </summary>
        private void Button38_Click(object sender, EventArgs e)
        {

            if (v6.sxMsgBoxYesNo("配達ﾎﾞﾄﾙNoを全部消しますか？", Text) == DialogResult.OK && DelChk())
            {

                for (int i = 0; i < DSize; i++)
                {

                    // Rows with all three counts empty are skipped, so they are neither
                    // time-stamped nor marked for saving.
                    if (D[i].HCount[0].Length > 0 || D[i].HCount[1].Length > 0 || D[i].HCount[2].Length > 0)
                    {
    

                        // ■登録日時を更新する_221109
                        D[i].HKInputDate[0] = v6.timeNow();
                        D[i].HKInputDate[1] = v6.timeNow();
                        D[i].HKInputDate[2] = v6.timeNow();

                        //2022/11/09 ここから
                        D[i].HEdit = -1;
                        //2022/11/09 ここまで

                        D[i].HCount[0] = "";
                        D[i].HCount[1] = "";
                        D[i].HCount[2] = "";
                    }
                }
                    DataView();
                // A non-zero EditFlag makes printing and option 8 ask to save first.
                EditFlag = -1;
            }
            TextBoxFocus(this.St);

        }

        /// <summary>
        /// Same as Button38 for collection counts. It stamps the same HKInputDate slots and sets
        /// HEdit the same way.
        /// </summary>
        private void Button39_Click(object sender, EventArgs e)
        {
            if (v6.sxMsgBoxYesNo("回収ﾎﾞﾄﾙNoを全部消しますか？", Text) == DialogResult.OK && DelChk())
            {
                for (int i = 0; i < DSize; i++)
                {
                    if (D[i].KCount[0].Length > 0 || D[i].KCount[1].Length > 0 || D[i].KCount[2].Length > 0)
                    {

                        // ■登録日時を更新する_221109
                        D[i].HKInputDate[0] = v6.timeNow();
                        D[i].HKInputDate[1] = v6.timeNow();
                        D[i].HKInputDate[2] = v6.timeNow();

                        //2022/11/09 ここから
                        D[i].HEdit = -1;
                        //2022/11/09 ここまで

                        D[i].KCount[0] = "";
                        D[i].KCount[1] = "";
                        D[i].KCount[2] = "";
                    }
                }
                DataView();
                EditFlag = -1;
            }
            TextBoxFocus(this.St);
        }

        /// <summary>
        /// True only when v6.deleteCheck accepts db.DeletePassword.
        /// </summary>
        private bool DelChk()
        {
            bool ret = false;
            bool F;
            F = v6.deleteCheck(db.DeletePassword, Text);
            if (F) { ret = true; }
            return ret;
        }


        /// <summary>
        /// Option 1 prints, 5 saves, 6 opens the route order screen, 7 stores the header fields and
        /// reloads, 8 offers to save, and 9 stops a running job or closes.
        /// </summary>
        private void FunctionMenu(int index)
        {

            switch (index)
            {
                //編集
                case 1:
                    {


                        if (this.EditFlag != 0)
                        {

                            if (v6.sxMsgBoxYesNo("ﾃﾞｰﾀが編集されています。登録しますか？", Text) == DialogResult.OK)
                            {
                                DataSave();
                            }
                        }
                        // Checked after the save prompt, so a pending save still runs even when
                        // printing is refused.
                        if (chkValue == 1 && calcnow) { v6.sxMsgBox("計算中です。\r\n計算が終わってから出力して下さい", 32, Text); break; }

                        //配達ﾎﾞﾄﾙNo書き
                        wndJyunro_Tpw_OutputSel frmO = new wndJyunro_Tpw_OutputSel(Left, Top, Width, Height, db);
                        if (frmO.ShowDialog() == DialogResult.OK)
                        {
                            // Results 1 and 2 call PrintJyunro1, and 4 and 5 call PrintJyunro2,
                            // differing only in the last flag. Any other result prints nothing.
                            switch (frmO.Result)
                            {
                                case 1:
                                    db.Calc.PrintJyunro1(D, DSize, chkValue == 1, false);
                                    break;
                                case 2:
                                    db.Calc.PrintJyunro1(D, DSize, chkValue == 1, true);
                                    break;
                                case 4:
                                    db.Calc.PrintJyunro2(D, DSize, chkValue == 1, false);
                                    break;
                                case 5:
                                    db.Calc.PrintJyunro2(D, DSize, chkValue == 1, true);
                                    break;
                            }
                        }
                        frmO.Dispose();
                        break;
                    }
                //保存
                case 5:
                    {
                        if (DataSave())
                        {
                            v6.sxMsgBoxInfo("登録しました", Text);
                        }
                        TextBoxFocus(this.St);
                        break;
                    }
                case 6:
                    {
                        // A negative courseno means no course is set.
                        if (courseno >= 0)
                        {
                            wndJyuro frm = new wndJyuro(courseno, db);
                            frm.Show(this);
                        }
                        else
                        {
                            v6.sxMsgBoxCritical("配達コースが設定されていません", "配達順路設定");
                        }
                        break;

                    }
                case 7:
                    {
                        // The four header fields are written under H_Regkey first, then DataGet
                        // reloads.
                        v6._putini(H_Regkey, "TXT1", this.textBox(1).Text);
                        v6._putini(H_Regkey, "TXT2", this.textBox(2).Text);
                        v6._putini(H_Regkey, "TXT3", this.textBox(3).Text);
                        v6._putini(H_Regkey, "TXT4", this.textBox(4).Text);

                        DataGet();
                        TextBoxFocus(this.St);
                        break;
                    }
                case 8:
                    {
                        if (this.EditFlag != 0)
                        {

                            if (v6.sxMsgBoxYesNo("ﾃﾞｰﾀが編集されています。登録しますか？", Text) == DialogResult.OK)
                            {
                                DataSave();
                            }
                        }
                        break;
                    }
                case 9:
                    {
                        // While Panel1 is visible, as during DataSave, this asks to stop the job
                        // instead of closing.
                        if (Panel1.Visible)
                        {
                            if (v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK)
                            {
                                BunsekiStop = 1;
                            }
                        }
                        else
                        {
                            // Cancel is the result the caller sees on close.
                            DialogResult = DialogResult.Cancel;
                            Close();
                        }
                        break;
                    }
            }
        }


        /// <summary>
        /// Opens the customer record for D[pn] without blocking, and only if EnabledCheck accepts
        /// its code.
        /// </summary>
        private void RefarenceTks(int pn)
        {
            //得意先ｺｰﾄﾞ参照ﾎﾞﾀﾝ


            if (db.Tks.EnabledCheck(D[pn].TksCode))
                {
                    wndTks frm = new wndTks(1, db.Tks.GetIndex(D[pn].TksCode), "", "", "", db);
                    frm.Show();
                }

                return;

        }

        /// <summary>
        /// Turns null into an empty string and anything else into its ToString text, so every
        /// parameter bound by DataSave is a string.
        /// </summary>
        private static object SqlValue(object value)
        {
            return value == null ? "" : value.ToString();
        }


        private bool DataSave()
        {
            bool saved = true;
            //登録
            try
            {

                // Clears any earlier stop request before the save starts.
                BunsekiStop = 0;
                Label1.Text = "登録中・・・";
                Label1.Visible = true;
                PB1.Minimum = 0;
                PB1.Maximum = DSize - 1;
                PB1.Value = 0;
                PB1.Visible = true;
                Panel1.Visible = true;
                // Panel1 stays visible until the end of the save, and FunctionMenu(9) reads it to
                // offer a stop instead of closing. The command panel is hidden while the save
                // runs.
                cmdPanel.Visible = false;
                Refresh();
                // Refresh and DoEvents paint the progress panel before the row loop, which does
                // not yield on its own.
                Application.DoEvents();

                string SQL = "";
                MySqlCommand cmd = new MySqlCommand();
                for (int i = 0; i < DSize; i++)
                {
                    // The guard stops Value from going past Maximum (DSize - 1), which ProgressBar
                    // rejects with an exception. The bar moves one step per row, edited or not.
                    if (PB1.Value < PB1.Maximum)
                    {
                        PB1.Value++;
                        PB1.Refresh();
                    }

                    // Only rows with a non-zero HEdit are written. The clear-all buttons set it to
                    // -1 so their rows are included.
                    if (D[i].HEdit != 0)
                    {
                        // Each edited row gets its own parameter prefix so all the UPDATEs can
                        // share one command without name clashes. For example, row 3's customer
                        // code binds as @p3_TksCode.
                        string p = "@p" + i.ToString() + "_";

                        // Statements are appended into one batch and sent in a single
                        // ExecuteNonQuery. Delivery slots 0..2 go to item1_1..item1_3 and
                        // collection slots to item2_1..item2_3. The base item code goes to
                        // meyasutskigime and YouBi goes to HaitatsuMemo3.
                        SQL += "UPDATE Tks Set" +
                        " meyasutskigime=" + p + "KihonCode," +

                       " HaitatsuMemo1=" + p + "Bikou1," +
                       " HaitatsuMemo2=" + p + "Bikou2," +
                       " HaitatsuMemo3=" + p + "YouBi," +

                        " item1_1=" + p + "HCode0," +
                        " itemName1_1=" + p + "HName0," +
                        " itemS1_1=" + p + "HCount0," +

                        " item1_2=" + p + "HCode1," +
                        " itemName1_2=" + p + "HName1," +
                        " itemS1_2=" + p + "HCount1," +

                        " item1_3=" + p + "HCode2," +
                        " itemName1_3=" + p + "HName2," +
                        " itemS1_3=" + p + "HCount2," +

                       " item2_1=" + p + "KCode0," +
                       " itemName2_1=" + p + "KName0," +
                       " itemS2_1=" + p + "KCount0," +

                       " item2_2=" + p + "KCode1," +
                       " itemName2_2=" + p + "KName1," +
                       " itemS2_2=" + p + "KCount1," +

                       " item2_3=" + p + "KCode2," +
                       " itemName2_3=" + p + "KName2," +
                       " itemS2_3=" + p + "KCount2" +

                       " WHERE Code=" + p + "TksCode;";

                        // Every value passes through SqlValue, so a null field is stored as an
                        // empty string rather than NULL.
                        cmd.Parameters.AddWithValue(p + "KihonCode", SqlValue(D[i].KihonCode));
                        cmd.Parameters.AddWithValue(p + "Bikou1", SqlValue(D[i].Bikou1));
                        cmd.Parameters.AddWithValue(p + "Bikou2", SqlValue(D[i].Bikou2));
                        cmd.Parameters.AddWithValue(p + "YouBi", SqlValue(D[i].YouBi));
                        for (int j = 0; j < 3; j++)
                        {
                            cmd.Parameters.AddWithValue(p + "HCode" + j.ToString(), SqlValue(D[i].HCode[j]));
                            cmd.Parameters.AddWithValue(p + "HName" + j.ToString(), SqlValue(D[i].HName[j]));
                            cmd.Parameters.AddWithValue(p + "HCount" + j.ToString(), SqlValue(D[i].HCount[j]));
                            cmd.Parameters.AddWithValue(p + "KCode" + j.ToString(), SqlValue(D[i].KCode[j]));
                            cmd.Parameters.AddWithValue(p + "KName" + j.ToString(), SqlValue(D[i].KName[j]));
                            cmd.Parameters.AddWithValue(p + "KCount" + j.ToString(), SqlValue(D[i].KCount[j]));
                        }
                        cmd.Parameters.AddWithValue(p + "TksCode", SqlValue(D[i].TksCode));
                    }
                }
                // Nothing is sent when no row was edited.
                if (SQL.Length > 0)
                {
                    try
                    {
                        using (MySqlConnection cn2 = db.MySql.Connect())
                        {
                            // Opened only when Connect hands back a closed connection. The using
                            // block disposes it either way.
                            if (cn2.State != ConnectionState.Open)
                            {
                                cn2.Open();
                            }
                            cmd.Connection = cn2;
                            cmd.CommandText = SQL;
                            cmd.ExecuteNonQuery();

                            // Sync runs on the same connection right after the batch, and is
                            // reached only when the batch did not throw.
                            db.Tks.Sync(cn2);
                            cn2.Close();
                        }
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }

            }
            catch (Exception e)
            {
                saved = false;
                v6.sxMsgBoxCritical(e.Message, Text);
            }

            // Reached after success and after a failure alike, so Panel1 is always hidden. EditFlag
            // ends at 0 only when the rows were saved.
            if (saved)
            {
                EditFlag = 0;
            }

            Panel1.Visible = false;
            cmdPanel.Visible = true;
            return saved;
        }

        //パネル
        private Panel LinePanel(int index)
        {
            // Row n lives in Panel(n+2), so row 0 is Panel2.
            return ((Panel)Controls["Panel" + (index + 2).ToString()]);
        }

        //Label18
        private Label NumLbl(int index)
        {
            // Designer label numbers are not in row order, so each row's label is looked up
            // through a table. Every table has 11 entries, so index must be 0..10.
            int[] a = { 18, 60, 82, 104, 126, 148, 170, 192, 214, 236, 258 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label19 
        private Label SeikyuKingakuLbl(int index)
        {
            int[] a = { 19, 59, 81, 103, 125, 147, 169, 191, 213, 235, 257 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label20 
        private Label MisyuKingakuLbl(int index)
        {
            int[] a = { 20, 58, 80, 102, 124, 146, 168, 190, 212, 234, 256 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label21
        private Label NyukinbiLbl(int index)
        {
            int[] a = { 21, 57, 79, 101, 123, 145, 167, 189, 211, 233, 255 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];

        }

        //Label22
        private Label TksNameLbl(int index)
        {
            int[] a = { 22, 56, 78, 100, 122, 144, 166, 188, 210, 232, 254 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private Label MeyasuCourceLbl(int index)
        {

            return (Label)LinePanel(index).Controls["Label" + MeyasuCouseLblIndex[index].ToString()];

        }


        //Label23
        private Label HaitatsuZumiLbl(int index)
        {
            int[] a = { 23, 55, 77, 99, 121, 143, 165, 187, 209, 231, 253 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label326
        private Label YoubiLbl(int index)
        {
            int[] a = { 326, 327, 328, 329, 330, 331, 332, 333, 334, 335, 336 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label260
        //Label261
        //Label262
        //Label265
        //Label264
        //Label263
        //Label268
        //Label267
        //Label266
        //Label271
        //Label270
        //Label269
        //Label274
        //Label273
        //Label272
        //Label277
        //Label276
        //Label275
        //Label280
        //Label279
        //Label278
        //Label283
        //Label282
        //Label281
        //Label286
        //Label285
        //Label284
        //Label289
        //Label288
        //Label287
        //Label292
        //Label291
        //Label290
        private Label HaitatsuB1(int index)
        {
            int[] a = { 260, 265, 268, 271, 274, 277, 280, 283, 286, 289, 292 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];

        }

        private Label HaitatsuB2(int index)
        {
            int[] a = { 261, 264, 267, 270, 273, 276, 279, 282, 285, 288, 291 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private Label HaitatsuB3(int index)
        {
            int[] a = { 262, 263, 266, 269, 272, 275, 278, 281, 284, 287, 290 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private Label Haitatsu1(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Haitstsu1LblIndex[index].ToString()];

        }

        private Label Haitatsu2(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Haitstsu2LblIndex[index].ToString()];
        }

        private Label Haitatsu3(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Haitstsu3LblIndex[index].ToString()];
        }

        private Label HaitatsuBottle1(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + HaitstsuBottle1LblIndex[index].ToString()];

        }

        private Label HaitatsuBottle2(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + HaitstsuBottle2LblIndex[index].ToString()];

        }

        private Label HaitatsuBottle3(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + HaitstsuBottle3LblIndex[index].ToString()];

        }

        private Label Kaisyu1(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Kaisyu1LblIndex[index].ToString()];

        }

        private Label Kaisyu2(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Kaisyu2LblIndex[index].ToString()];
        }

        private Label Kaisyu3(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + Kaisyu3LblIndex[index].ToString()];
        }
        //Label295
        //Label298
        //Label301
        //Label304
        //Label307
        //Label310
        //Label313
        //Label316
        //Label319
        //Label322
        //Label325
        private Label KaisyuB1(int index)
        {
            int[] a = { 295, 298, 301, 304, 307, 310, 313, 316, 319, 322, 325 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        //Label294
        //Label297
        //Label300
        //Label303
        //Label306
        //Label309
        //Label312
        //Label315
        //Label318
        //Label321
        //Label324
        private Label KaisyuB2(int index)
        {
            int[] a = { 294, 297, 300, 303, 306, 309, 312, 315, 318, 321, 324 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }


        //Label293
        //Label296
        //Label299
        //Label302
        //Label305
        //Label308
        //Label311
        //Label314
        //Label317
        //Label320
        //Label323
        private Label KaisyuB3(int index)
        {
            int[] a = { 293, 296, 299, 302, 305, 308, 311, 314, 317, 320, 323 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }


        private Label KaisyuBottle1(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + KaisyuBottle1LblIndex[index].ToString()];
        }

        private Label KaisyuBottle2(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + KaisyuBottle2LblIndex[index].ToString()];
        }


        private Label KaisyuBottle3(int index)
        {
            return (Label)LinePanel(index).Controls["Label" + KaisyuBottle3LblIndex[index].ToString()];
        }

        private Label Bottle1(int index)
        {
            int[] a = { 37, 42, 64, 86, 108, 130, 152, 174, 196, 218, 240 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private Label Bottle2(int index)
        {
            int[] a = { 38, 41, 63, 85, 107, 129, 151, 173, 195, 217, 239 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private Label Bottle3(int index)
        {
            int[] a = { 39, 40, 62, 84, 106, 128, 150, 172, 194, 216, 238 };
            return (Label)LinePanel(index).Controls["Label" + a[index].ToString()];
        }

        private void MeyasuCourseLbl_Click(Object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, MeyasuCouseLblIndex);
            if (index >= 0)
            {

                // The label's row and column pick the detail field to focus. Here it is column 2,
                // so row 1 gives DOffset + DFields + 2.
                TextBoxFocus(DOffset + DFields * index + 2);
            }
        }


        //配達数1
        //配達数2
        //配達数3
        private void Haitatsu1Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, Haitstsu1LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 3);
            }
        }

        private void Haitatsu2Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender,Haitstsu2LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 5);
            }
        }

        private void Haitatsu3Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, Haitstsu3LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 7);
            }
        }


        //配達数ﾎﾞﾄﾙ1
        //配達数ﾎﾞﾄﾙ2
        //配達数ﾎﾞﾄﾙ3
        private void HaitatsuBottle1Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, HaitstsuBottle1LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 4);
            }
        }

        private void HaitatsuBottle2Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, HaitstsuBottle2LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 6);
            }
        }
        private void HaitatsuBottle3Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, HaitstsuBottle3LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 8);
            }
        }

        //回収数1
        //回収数2
        //回収数3

        private void Kaisyu1Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, Kaisyu1LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 9);
            }
        }

        private void Kaisyu2Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, Kaisyu2LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 11);
            }
        }

        private void Kaisyu3Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, Kaisyu3LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 13);
            }
        }

        //回収数ﾎﾞﾄﾙ1
        //回収数ﾎﾞﾄﾙ2
        //回収数ﾎﾞﾄﾙ3
        private void KaisyuBottle1Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, KaisyuBottle1LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 10);
            }
        }

        private void KaisyuBottle2Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, KaisyuBottle2LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 12);
            }
        }

        private void KaisyuBottle3Lbl_Click(object sender, EventArgs e)
        {
            int index = Label_GetIndex(sender, KaisyuBottle3LblIndex);
            if (index >= 0)
            {

                TextBoxFocus(DOffset + DFields * index + 14);
            }
        }


        /// <summary>
        /// Finds which row a clicked label belongs to by its designer number, or returns -1 if it
        /// is not in the table.
        /// </summary>
        private int Label_GetIndex(object obj, int[] a)
        {
            Label Label = (Label)obj;


            string Name = Label.Name;
            string BaseName = "Label";


            // Reads the number after "Label" in the sender's name. The sender must be a Label or
            // the cast throws.
            int index = v6.intValue(Name.Substring(BaseName.Length, Name.Length - BaseName.Length));
            int ret = -1;
            for (int i = 0; i < a.Length; i++)
            {
                if (index == a[i])
                {

                    ret = i;
                    break;

                }
            }
            return ret;
        }

        private TextBox rTxt(int index)
        {
            // rTxt names follow the row number directly.
            int[] a = { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            return (TextBox)LinePanel(index).Controls["rTxt" + a[index]];
        }

        private Button rCmd(int index)
        {
            // Button11 is not a row button, so the list skips from 10 to 12.
            int[] a = { 10, 12, 13, 14, 15, 16, 17, 18, 19, 20, 26 };
            return (Button)LinePanel(index).Controls["Button" + a[index].ToString()];
        }

        private Button rTksCmd(int index)
        {
            int[] a = { 27, 28, 29, 30, 31, 32, 33, 34, 35, 36, 37 };
            return (Button)LinePanel(index).Controls["Button" + a[index].ToString()];
        }

        /// <summary>
        /// Maps a logical index to its control. Indexes TxtStart..DOffset-1 are form-level boxes
        /// named by that same number. Any other index is a detail field: its row and column come
        /// from index - DOffset, and txtindexlist[index - DOffset] gives its designer number inside
        /// that row's panel.
        /// </summary>
        private TextBox textBox(int index)
        {
            TextBox ctl =null;

            if (index >= TxtStart && index <= DOffset - 1)
            {
                ctl = (TextBox)Controls["textBox" + index.ToString()];
            }
            else
            {
                // Row and column of a detail field. For example, with DFields of 15, index DOffset
                // + 20 is row 1, column 5.
                int rn = (int)Math.Floor((decimal)(index - DOffset) / DFields);
                int cn = (index - DOffset) % DFields;

                ctl = (TextBox)LinePanel(rn).Controls["textBox" + txtindexlist[rn * DFields + cn].ToString()];
            }


            return ctl;


        }

        /// <summary>
        /// Inverse of textBox. If the parsed number is in txtindexlist, the result is DOffset plus
        /// its position. Otherwise the raw number is returned, which is already the logical index
        /// for header boxes. The result is 0 if the name cannot be read.
        /// </summary>
        private int textBox_getIndex(Object sender)
        {
            int ret = 0;
            try
            {
                TextBox txt = (TextBox)sender;

                // The first 7 characters are "textBox", so only the digits after them are parsed.
                ret = v6.intValue(v6.getNumStr2(txt.Name.Substring(7, txt.Name.Length - 7)));

                for (int i = 0; i < txtindexlist.Length; i++)
                {
                    if (ret == txtindexlist[i])
                    {
                        ret = DOffset + i;
                        break;

                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        /// <summary>
        /// Shows only the editor for Index. Every detail editor from column 2 up, plus every row's
        /// lookup button and name box, is hidden first; then the target's are shown and placed.
        /// </summary>
        private void TextBoxFocus(int Index)
        {
            int I;
            int J;

            //非表示

            for (I = 0; I < MaxLine; I++)
            {
                for (J = 2; J < DFields; J++)
                {
                    textBox(DOffset + I * DFields + J).Visible = false;
                }

                rCmd(I).Visible = false;
                rTxt(I).Visible = false;
            }

            if (Index >= TxtStart && Index <= DOffset - 1)
            {

                // Boxes 3 and 4 take customer codes, entered in half-width katakana when
                // TksImeMode is 0. All other header boxes have the IME off.
                if (Index >= 3 && Index <= 4)
                {
                    if (TksImeMode == 0)
                    {
                        this.textBox(Index).ImeMode = ImeMode.KatakanaHalf;
                    }
                    else
                    {
                        this.textBox(Index).ImeMode = ImeMode.Off;
                    }
                }
                else
                {
                    this.textBox(Index).ImeMode = ImeMode.Off;
                }
                this.textBox(Index).Focus();

            }
            else
            {

                int rn = (int)Math.Floor((decimal)(Index - DOffset) / DFields);
                int cn = (Index - DOffset) % DFields;

                // Columns 0 and 1 are never hidden by the loop above, so they get focus without
                // the lookup button or name box.
                if (cn < 2)
                {
                    //非表示項目
                    this.textBox(Index).Focus();
                }
                else
                {
                    //コマンドボタン、ラベル表示
                    textBox(DOffset + rn * DFields + cn).Visible = true;
                    // The row's single lookup button moves to sit just right of the focused box,
                    // one pixel higher so it lines up with the box border.
                    rCmd(rn).Top = textBox(DOffset + rn * DFields + cn).Top - 1;

                    rCmd(rn).Left = textBox(DOffset + rn * DFields + cn).Left + textBox(DOffset + rn * DFields + cn).Width;
                    rCmd(rn).Visible = true;

                    // Rows past the loaded data get a blank record so the name lookups below have
                    // something to read. DSize is not raised, so saving and printing still stop at
                    // DSize.
                    if (Pt + rn >= DSize)
                    {
                        D[Pt + rn] = db.Calc.DataInit_DType();
                    }

                    // Column layout shared with RefarenceInput and the label click handlers: 2 is
                    // the base item, 3/5/7 are delivery items, 4/6/8 their bottles, 9/11/13 are
                    // collection items, and 10/12/14 their bottles.
                    switch (cn)
                    {

                        case 2:
                        case 3:
                        case 5:
                        case 7:
                        case 9:
                        case 11:
                        case 13:
                            if (cn == 2)
                            {

                                this.rTxt(rn).Text = D[Pt + rn].KihonName;
                            }
                            else if (cn == 3)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].HName[0];
                            }
                            else if (cn == 5)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].HName[1];
                            }
                            else if (cn == 7)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].HName[2];
                            }
                            else if (cn == 9)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].KName[0];
                            }
                            else if (cn == 11)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].KName[1];
                            }
                            else if (cn == 13)
                            {

                                this.rTxt(rn).Text = this.D[Pt + rn].KName[2];
                            }

                            this.rTxt(rn).Top = textBox(DOffset + rn * DFields + cn).Top;
                            this.rTxt(rn).Left = this.rCmd(rn).Left + this.rCmd(rn).Width;
                            this.rTxt(rn).Visible = true;

                            // Item columns use half-width katakana when ItemImeMode is 0. Bottle
                            // columns always have the IME off.
                            if (this.ItemImeMode == 0)
                            {
                                textBox(DOffset + rn * DFields + cn).ImeMode = ImeMode.KatakanaHalf;
                            }
                            else
                            {
                                this.textBox(DOffset + rn * DFields + cn).ImeMode = ImeMode.Off;
                            }
                            break;

                        default:
                            textBox(DOffset + rn * DFields + cn).ImeMode = ImeMode.Off;
                            break;
                    }

                    this.textBox(Index).Focus();
                }

            }
        }

    }
}

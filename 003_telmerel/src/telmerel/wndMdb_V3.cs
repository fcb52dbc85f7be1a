// V3切り替え: after a confirmation, _020_Mdb_V3 reads the old version's data (IsExistsDb, Open, Count, Convert, Close)
using System;
using System.Drawing;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    public class wndMdb_V3 : Form
    {
        _900_VB6Modules v6;
        _020_Mdb_V3 mdb;
        Label label1 = new Label(), label2 = new Label();
        ProgressBar PB1 = new ProgressBar();
        /// <summary>
        /// running is true only while Convert works; stopped is set from F9 and read by Convert
        /// through its callback.
        /// </summary>
        bool running, stopped;

        public wndMdb_V3(_020_db _db)
        {
            v6 = _db.v6;
            mdb = new _020_Mdb_V3(_db);
            InitializeComponent();
            Icon = global::telmerel.Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.CenterParent;
            v6.windowButtonInitialize(this);
            Shown += FormShown;
            KeyDown += (s, e) => { if (e.KeyCode == Keys.F9) functionMenu(9); };
            // Closing during the import is cancelled and turned into the stop question.
            FormClosing += (s, e) => { if (running) { e.Cancel = true; functionMenu(9); } };
            KeyPreview = true;
        }

        void FormShown(object sender, EventArgs e)
        {
            // Paints the window before the long blocking Run.
            Refresh();
            Run();
            // The window closes when Run returns, whatever the outcome.
            Close();
        }

        void Run()
        {
            // Any answer but OK leaves without touching the data.
            if (v6.sxMsgBoxYesNo("V3のデータを取り込みます。\r\n今のデータは消えて V3 のデータに置き換わります。\r\nよろしいですか？", Text) != DialogResult.OK) return;
            // Mono has no OLE DB: its OleDbConnection throws "OleDb is not implemented", and the finalizer of the
            // half-made connection throws again and ends the program, so Open is not called there
            if (Type.GetType("Mono.Runtime") != null)
            {
                v6.sxMsgBoxCritical("この環境では V3 のデータ (Access) を開けません。\r\n(OleDb is not implemented)", Text);
                return;
            }
            if (!mdb.IsExistsDb())
            {
                v6.sxMsgBoxCritical("V3のデータが見つかりません。\r\n(" + mdb.DataPath() + ")", Text);
                return;
            }
            if (!mdb.Open())
            {
                // Close is also called after a failed Open.
                mdb.Close();
                v6.sxMsgBoxCritical("V3のデータを開けませんでした。\r\n(Microsoft.Jet.OLEDB.4.0)", Text);
                return;
            }
            // At least 1, so the bar keeps a valid maximum when Count is 0.
            PB1.Maximum = Math.Max(mdb.Count(), 1);
            running = true;
            // The import runs on the UI thread; DoEvents in the progress callback is what lets F9
            // or the close button be handled and set stopped mid-run.
            bool ok = mdb.Convert(PB1, () => stopped, t => { label2.Text = t; Application.DoEvents(); });
            running = false;
            mdb.Close();
            // When not ok, stopped tells a user stop apart from a failure.
            if (ok) v6.sxMsgBoxInfo("V3切り替えが完了しました。", Text);
            else if (stopped) v6.sxMsgBoxInfo("中止しました。\r\n(途中までのデータが取り込まれています)", Text);
            else v6.sxMsgBoxCritical("V3切り替えに失敗しました。", Text);
        }

        void functionMenu(int index)
        {
            // Stopping is offered only while the import runs.
            if (index == 9 && running && v6.sxMsgBoxYesNo("中止しますか？", Text) == DialogResult.OK) stopped = true;
        }

        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            label1.Text = "V3のデータを取り込み中・・・";
            label1.BackColor = Color.Green;
            label1.ForeColor = Color.White;
            label1.TextAlign = ContentAlignment.MiddleLeft;
            label1.Bounds = new Rectangle(16, 8, 568, 36);
            PB1.Bounds = new Rectangle(16, 52, 568, 23);
            label2.Name = "label2";
            label2.ForeColor = Color.DarkGreen;
            label2.TextAlign = ContentAlignment.MiddleCenter;
            label2.Bounds = new Rectangle(16, 82, 568, 24);
            var b = new Button { Name = "button9", Text = "  F9:中止", TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(474, 112, 110, 30), UseVisualStyleBackColor = true, TabStop = false };
            b.Click += (s, e) => functionMenu(9);
            Controls.AddRange(new Control[] { label1, PB1, label2, b });
            ClientSize = new Size(600, 150);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "wndMdb_V3";
            Text = "V3切り替え";
            ResumeLayout(false);
        }
    }
}

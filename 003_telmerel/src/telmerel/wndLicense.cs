// ライセンス: this machine's id and its LICENSE row; licence key, shared licence and invoice option key (_001_License)
using System.Drawing;
using System.Windows.Forms;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Modal licence window. It reads this machine's LICENSE row once at construction, and its
    /// F-key actions reread that row after each successful change.
    /// </summary>
    public class wndLicense : Form
    {
        const string H_RegKey = "SOFTWARE\\MITEBEX\\QDELI5\\WNDLICENSE";
        const string LIC = @"SOFTWARE\MITEBEX\QDELI5\LIC";   // LICENCEKEY: read by GetSerialNumber and the Yamato check
        _020_db db;
        _900_VB6Modules v6;
        _001_License lic;
        /// <summary>
        /// Machine id from GetSerialNumber, used as the key for reading and registering the row.
        /// </summary>
        string ssid;
        /// <summary>
        /// Null when lic.Get returned nothing. Every action except closing then stops with a
        /// server-connection error.
        /// </summary>
        _001_License.DATA row;
        Label lblSerial = new Label { Name = "lblSerial" }, lblDates = new Label { Name = "lblDates" };
        TextBox txtName = new TextBox { Name = "txtName" }, txtKey = new TextBox { Name = "txtKey" }, txtShareKey = new TextBox { Name = "txtShareKey" },
            txtSharePass = new TextBox { Name = "txtSharePass" }, txtInvoice = new TextBox { Name = "txtInvoice", ReadOnly = true };

        // modal from the main menu (ヘルプ): F1 licence key, F2 joining a share, F3 release, F5 release of the invoice option key, F8 purchase page, F9 closes.
        // An invoice key is not registered here: the class has no check that one is genuine (AcceptCheck_Invoice passes any key no other row holds).
        public wndLicense(_020_db _db)
        {
            db = _db;
            v6 = db.v6;
            lic = db.License;
            InitializeComponent();
            Icon = Properties.Resources.qdeliicon;
            StartPosition = FormStartPosition.Manual;
            Top = v6.intValue(v6._getini(H_RegKey, "TOP"));
            Left = v6.intValue(v6._getini(H_RegKey, "LEFT"));
            v6.windowChkCenter(this);
            v6.windowButtonInitialize(this);
            KeyDown += FormKeyDown;
            KeyPress += (s, e) => { if (e.KeyChar == '\r' || e.KeyChar == '\u001b') e.Handled = true; };
            FormClosing += WndClosing;
            KeyPreview = true;
            // The id must be known before DataGet, which looks up the row by it.
            ssid = lic.GetSerialNumber();
            DataGet();
        }

        void DataGet()
        {
            row = lic.Get(ssid);
            // If no row came back, the fields stay empty and row stays null for functionMenu to
            // check.
            if (row == null) return;
            lblSerial.Text = ssid;
            txtName.Text = row.name;
            txtKey.Text = row.licensekey;
            txtShareKey.Text = row.share_licencekey;
            txtSharePass.Text = row.share_password;
            // The invoice option key is shown read-only; this window can only release it (F5), not
            // enter it.
            txtInvoice.Text = row.plus3product;
            lblDates.Text = "登録 " + row.acceptdatetime + "  初回 " + row.firstdatetime + "  最終 " + row.lastdatetime;
        }

        void functionMenu(int index)
        {
            // Without a row, there is no id to register under and no stored keys to release.
            if (row == null && index != 9)
            {
                v6.sxMsgBoxCritical("ライセンスサーバーに接続できませんでした\r\n(ネットワークの接続を確認してください)", Text);
                return;
            }
            // The key is trimmed up front for F1; F3 and F5 replace it with the stored key.
            string key = v6.srTrim(txtKey.Text);
            switch (index)
            {
                // F1 checks in order: the key's format, then that no other machine holds it, then
                // the write. Only a successful write reaches the registry.
                case 1:
                    if (!lic.appChkLicenseKey(key)) v6.sxMsgBoxCritical("ライセンスキーが正しくありません。", Text);
                    else if (!lic.AcceptCheck(ssid, key, this))
                        v6.sxMsgBoxCritical("このライセンスキーは他のパソコンで使用されています。\r\n(移行するときは元のパソコンで解除してください)", Text);
                    else if (lic.PutLicense(row.id, ssid, v6.srTrim(txtName.Text), key, v6.srTrim(txtShareKey.Text), v6.srTrim(txtSharePass.Text), "登録中･･･", this) == null)
                        v6.sxMsgBoxCritical("登録できませんでした。", Text);
                    else
                    {
                        // Writing LICENCEKEY here is why a restart is asked for, since it is read
                        // by GetSerialNumber and the Yamato check.
                        v6._putini(LIC, "LICENCEKEY", key);
                        DataGet();
                        v6.sxMsgBoxInfo("登録しました。\r\n(プログラムを再起動してください)", Text);
                    }
                    break;
                case 2:
                    if (v6.srTrim(txtShareKey.Text).Length == 0 || !lic.CheckLicense(v6.srTrim(txtShareKey.Text), v6.srTrim(txtSharePass.Text), this))   // an empty key would find any unlicensed row
                        v6.sxMsgBoxCritical("共有するライセンスが見つかりません。\r\n(共有キーとパスワードを確認してください)", Text);
                    else if (!lic.PutLicense(row.id, v6.srTrim(txtShareKey.Text), v6.srTrim(txtSharePass.Text), this)) v6.sxMsgBoxCritical("登録できませんでした。", Text);
                    else
                    {
                        // Rereading shows the row as the server now holds it after the share was
                        // joined.
                        DataGet();
                        v6.sxMsgBoxInfo("共有ライセンスを登録しました。\r\n(プログラムを再起動してください)", Text);
                    }
                    break;
                case 3:
                case 5:
                    key = index == 3 ? row.licensekey : row.plus3product;   // an empty key would name another machine's row
                    // With nothing stored there is nothing to release. A No answer leaves the
                    // dialog without any message.
                    if (key.Length == 0) v6.sxMsgBoxCritical("登録されていません。", Text);
                    else if (v6.sxMsgBoxYesNo("解除しますか？\r\n(解除したライセンスキーは他のパソコンで登録できます)", Text) != DialogResult.OK) break;
                    else if (!(index == 3 ? lic.ClearLicense(key, this) : lic.ClearLicense_Invoice(key, this))) v6.sxMsgBoxCritical("解除できませんでした。", Text);
                    else
                    {
                        // Releasing the licence key empties the local registry value; releasing
                        // the invoice key instead adds a Sys row under INVOICE\LIC.
                        if (index == 3) v6._putini(LIC, "LICENCEKEY", "");
                        else db.Sys.Add(db.Sys.Set(0, @"SOFTWARE\MITEBEX\QDELI5\INVOICE\LIC", "LICENCEKEY", "2"));
                        DataGet();
                        v6.sxMsgBoxInfo("解除しました。", Text);
                    }
                    break;
                case 8:
                    // F8 works only once a row exists, because the null check above covers every
                    // index except 9.
                    lic.Parchace();
                    break;
                case 9:
                    Close();
                    break;
            }
        }

        void FormKeyDown(object sender, KeyEventArgs e)
        {
            // An F-key acts only if a control named "button"+n exists. F5 maps to "button5" and
            // runs functionMenu(5), while F4, F6 and F7 have no button and are ignored.
            if (e.KeyCode == Keys.F9 && e.Control) v6.windowSetCenter(this);
            else if (e.KeyCode == Keys.Escape) functionMenu(9);
            else if (e.KeyCode >= Keys.F1 && e.KeyCode <= Keys.F9 && Controls["button" + (e.KeyCode - Keys.F1 + 1)] != null) functionMenu(e.KeyCode - Keys.F1 + 1);
        }

        void WndClosing(object sender, FormClosingEventArgs e)
        {
            // As in the other windows, the position is stored only in the normal window state.
            if (WindowState != FormWindowState.Normal) return;
            v6._putini(H_RegKey, "TOP", Top.ToString());
            v6._putini(H_RegKey, "LEFT", Left.ToString());
        }

        /// <summary>
        /// Captions and value controls pair by index, so the two arrays must stay the same length
        /// and order. Button numbers come from each caption's first character.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();
            Font = new Font("MS UI Gothic", 12f, FontStyle.Bold, GraphicsUnit.Point, 128);
            string[] captions = { "端末ID", "登録名", "ライセンスキー", "共有キー", "共有パスワード", "インボイスキー", "日時" };
            Control[] values = { lblSerial, txtName, txtKey, txtShareKey, txtSharePass, txtInvoice, lblDates };
            for (int i = 0; i < values.Length; i++)
            {
                Controls.Add(new Label { Text = captions[i], Bounds = new Rectangle(8, 12 + i * 32, 140, 24) });
                values[i].Bounds = new Rectangle(150, 8 + i * 32, 720, 24);
                Controls.Add(values[i]);
            }
            string[] keys = { "1:登録", "2:共有", "3:解除", "5:ｲﾝﾎﾞｲｽ解除", "8:購入", "9:閉じる" };
            for (int i = 0; i < keys.Length; i++)
            {
                int n = keys[i][0] - '0';
                var b = new Button { Name = "button" + n, Text = "  F" + keys[i], TextAlign = ContentAlignment.MiddleLeft, Bounds = new Rectangle(8 + i * 124, 240, 120, 38), UseVisualStyleBackColor = true, TabStop = false };
                b.Click += (s, e) => functionMenu(n);
                Controls.Add(b);
            }
            ClientSize = new Size(878, 286);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Name = "wndLicense";
            Text = "ライセンス";
            ResumeLayout(false);
        }
    }
}

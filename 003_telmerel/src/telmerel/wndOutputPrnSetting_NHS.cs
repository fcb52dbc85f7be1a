using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// 納品書 (delivery slip) print setting number: the values _503_PrnWholeSaleInvoice.settingGet
    /// reads under regKey. Saving also writes SET 1, so settingReadreg no longer resets them. F1
    /// saves and prints a sample slip; F6/F7 set or remove the seal image (hankoImgPath).
    /// </summary>
    public class wndOutputPrnSetting_NHS : wndOutputPrnSettingBase
    {
        private readonly string hankoImgPath;

        /// <summary>
        /// unit and taxMode fill the sample slip; extraFormat false offers formats 1-4 only.
        /// </summary>
        public wndOutputPrnSetting_NHS(int number, string _regKey, string _hankoImgPath, string unit, int taxMode, Func<bool> extraFormat, Icon icon, _900_VB6Modules _v6)
            : base(_regKey, "納品書印刷設定" + number, "WNDOUTPUTPRNSETTING_NHS", _v6, null, icon)
        {
            hankoImgPath = _hankoImgPath;
            Value("SETTINGNAME", "設定名");
            Choice("OUTPUTPORT", "出力先", 'R', "プリンタ", "COMポート", "TCP/IP");
            Choice("CODE", "制御コード", 'R', "PC-PR201", "ESC/P", "Windows");
            Paper(Printer());
            Value("TOPMARGIN", "上余白 (1/100インチ)");
            Value("LEFTMARGIN", "左余白 (1/100インチ)");
            Choice("COLORMODE", "印刷色", 'R', "カラー", "モノクロ");
            Choice("FORMAT", "様式", 'R', Enumerable.Range(1, extraFormat() ? 6 : 4).Select(n => "様式" + n).ToArray());
            Value("ADDR1", "住所1");
            Value("ADDR2", "住所2");
            Value("NAME", "店名");
            Value("TEL", "電話番号");
            Value("COMPORT", "COMポート番号");
            List("COMBAUDRATE", "通信速度", _530_pcpr.comBaudrateList);
            List("COMPARITYBIT", "パリティ", _530_pcpr.comParityList);
            List("COMDATABIT", "データビット", _530_pcpr.comDataBitsList);
            List("COMSTOPBIT", "ストップビット", _530_pcpr.comStopBitsList);
            List("COMHANDSHAKE", "フロー制御", _530_pcpr.comHandShakeList);
            Value("TCPIPADDRESS", "IPアドレス");
            Value("TCPIPPORT", "ポート番号");
            Key(Keys.F1, "F1:試し印刷", () =>
            {
                Save();
                var p = new _503_PrnWholeSaleInvoice(v6);
                _503_PrnWholeSaleInvoice.SETTING set = p.settingGet(regKey, hankoImgPath);
                p.Print(p.ndSamle(taxMode, unit, set.format), set);
                p.PrintFlush();
            });
            Key(Keys.F6, "F6:印影の登録", () => Hanko(v6, hankoImgPath));
            Key(Keys.F7, "F7:印影の削除", () => v6.kill(hankoImgPath));
            Start();
        }

        protected override void Save()
        {
            base.Save();
            v6._putini(regKey, "SET", "1");
        }

        // The seal image printed on the slips is the file at path.
        internal static void Hanko(_900_VB6Modules v6, string path)
        {
            using (var d = new OpenFileDialog { Filter = "画像ファイル|*.jpg;*.jpeg;*.png;*.bmp;*.gif" })
            {
                if (d.ShowDialog() != DialogResult.OK) return;
                try
                {
                    using (var img = new Bitmap(d.FileName)) img.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                }
                catch (Exception ex)
                {
                    v6.sxMsgBoxCritical(ex.Message, "印影の登録");
                }
            }
        }
    }
}

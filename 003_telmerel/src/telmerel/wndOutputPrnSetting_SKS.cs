/*
 * Builds wholesale bill print setting dialog number over regKey. It holds the output port, control
 * code, printer and paper, margins, colour, format and bill options, the greeting, sender and bank
 * texts, then the COM port and TCP/IP values. F1 saves and prints a sample bill with zero-balance
 * mode z, and F6 and F7 set or delete the seal image. Save follows the base save with SET 1.
 */
using System.Drawing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// 請求書(卸) (wholesale bill) print setting number: the values _504_PrnWholeSaleBill.settingGet
    /// reads under regKey. Saving also writes SET 1. F1 saves and prints a sample bill with the
    /// zero-balance modes z; F6/F7 set or remove the seal image.
    /// </summary>
    public class wndOutputPrnSetting_SKS : wndOutputPrnSettingBase
    {
        /// <summary>
        /// number only goes into the title; unit and taxMode only fill the sample bill.
        /// </summary>
        public wndOutputPrnSetting_SKS(int number, string _regKey, string hankoImgPath, string unit, int taxMode, _504_PrnWholeSaleBill.ZANDAKAZEROMODE z, Icon icon, _900_VB6Modules _v6)
            : base(_regKey, "請求書(卸)印刷設定" + number, "WNDOUTPUTPRNSETTING_SKS", _v6, null, icon)
        {
            string[] onOff = { "する", "しない" };
            Value("SETTINGNAME", "設定名");
            Choice("OUTPUTPORT", "出力先", 'R', "プリンタ", "COMポート", "TCP/IP");
            Choice("CODE", "制御コード", 'R', "PC-PR201", "ESC/P", "Windows");
            Paper(Printer());
            Value("TOPMARGIN", "上余白 (1/100インチ)");
            Value("LEFTMARGIN", "左余白 (1/100インチ)");
            Choice("COLORMODE", "印刷色", 'R', "カラー", "モノクロ");
            Choice("FORMAT", "様式", 'R', "様式1", "様式2", "様式3");
            Choice("HIKAE", "控えの印刷", 'R', onOff);
            Choice("GOUKEISEIKYUSYO", "請求書の種類", 'R', "明細請求書", "合計請求書");
            Choice("COLLECTDATE", "回収日の印字", 'R', onOff);
            Choice("TITLECENTERING", "表題の中央寄せ", 'R', onOff);
            Value("INFO1", "挨拶文1");
            Value("INFO2", "挨拶文2");
            Value("ZIPCODE", "郵便番号");
            Value("ADDR1", "住所1");
            Value("ADDR2", "住所2");
            Value("NAME", "店名");
            Value("TEL", "電話番号");
            Value("BANK1", "振込先1");
            Value("BANK2", "振込先2");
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
                // Saving first lets settingGet read the values now on screen rather than the
                // stored ones.
                Save();
                var p = new _504_PrnWholeSaleBill(v6);
                // The zero-balance mode is set on the printer object before settingGet and Print
                // run.
                p.zandakaZeroMode_Set(z);
                _504_PrnWholeSaleBill.SETTING set = p.settingGet(regKey, hankoImgPath);
                p.Print(p.ndSamle(taxMode, unit, set.format), set);
            });
            // Opens an image file and stores it at hankoImgPath as JPEG, showing any error in a
            // message box.
            Key(Keys.F6, "F6:印影の登録", () => wndOutputPrnSetting_NHS.Hanko(v6, hankoImgPath));
            Key(Keys.F7, "F7:印影の削除", () => v6.kill(hankoImgPath));
            Start();
        }

        protected override void Save()
        {
            base.Save();
            v6._putini(regKey, "SET", "1");
        }
    }
}

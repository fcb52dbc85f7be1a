/*
 * Builds the bill printer-setting dialog from the base class's row helpers. Each call adds one row
 * in the order the calls appear. Start must be called last, because it loads the stored values
 * into the rows already added and then appends the F5 and F9 buttons.
 */
using System.Drawing;
using System.Linq;

namespace telmerel
{
    /// <summary>
    /// 請求書の印刷設定: the PRINTER\BILL values _501_PrnBill reads, in the registry or in
    /// SystemSetting as it reads them (TITLEMAGNIFICATION and TITLETOPMARGIN are read from both).
    /// </summary>
    public class wndOutputPrnSetting_Bill : wndOutputPrnSettingBase
    {
        public wndOutputPrnSetting_Bill(_020_db db)
            : base(@"SOFTWARE\MITEBEX\QDELI5\PRINTER\BILL", "請求書の印刷設定", "WNDOUTPUTPRNSETTING_BILL", db.v6, db, Properties.Resources.qdeliicon)
        {
            // The installed font family names are offered only as suggestions; List stores
            // whatever text is typed, even a name that is not in the list.
            string[] fonts = FontFamily.Families.Select(f => f.Name).ToArray();
            // With Choice, the first item is stored as "1" and the second as "2". So する saves "1"
            // and しない saves "2".
            string[] onOff = { "する", "しない" };
            Printer();
            Choice("FORMAT", "様式", 'S', "様式1 (A4横2面)", "様式2 (A4横2面)", "様式3 (A4縦3面)", "様式4 (A4縦3面)", "様式5 (A4横2面)", "様式6 (A4横2面)", "様式7 (A4縦3面)", "様式8 (A4縦3面)");
            // Value without a store letter keeps the value in the registry ('R').
            Value("TOPMARGIN", "上余白 (mm)");
            Value("LEFTMARGIN", "左余白 (mm)");
            Choice("COLOR", "カラー印刷", 'R', onOff);
            Choice("COLORCODE", "色", 'R', "黒", "水色", "緑", "黄土色", "ピンク");
            List("GOTHIC", "ゴシック体", fonts);
            List("MINCYO", "明朝体", fonts);
            // 'B' rows are read from the registry first, and from SystemSetting only when the
            // registry value is empty; a save writes both places.
            Value("TITLEMAGNIFICATION", "表題の大きさ (%)", 'B');
            Value("TITLETOPMARGIN", "表題の上余白 (mm)", 'B');
            Choice("TAXTITLE", "消費税の表題", 'R', onOff);
            Choice("HONSUPRN", "本数の印字", 'S', onOff);
            Choice("TANKAPRN", "単価の印字", 'S', onOff);
            Choice("POINT", "ポイントの印字", 'R', onOff);
            Choice("SHOPNAME", "店名の印刷", 'S', onOff);
            Choice("FUTOPRN", "封筒印刷", 'S', onOff);
            Choice("RECEIPT", "領収文言の印字", 'R', onOff);
            // The text is saved whatever the RECEIPT choice is.
            Value("RECEIPTSTRING", "領収文言");
            Start();
        }
    }
}

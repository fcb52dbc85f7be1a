using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Picks one of max wholesale-bill settings (keys regKey1..regKeyN) by its stored name;
    /// SelectedCode is its number after OK.
    /// </summary>
    public class wndOutputPrnSetting_SKSSearch : wndOutputSelBase
    {
        public string SelectedCode { get; set; } = "";

        public wndOutputPrnSetting_SKSSearch(int max, object p2, string regKey, _504_PrnWholeSaleBill.ZANDAKAZEROMODE z, Icon icon, _900_VB6Modules _v6)
            : base(_v6, "請求書(卸)印刷設定", null, Color.Empty, null, Rectangle.Empty, Items(max, regKey, new _504_PrnWholeSaleBill(_v6).settingGetSettingName))
        {
            Icon = icon;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void functionMenu(int index)
        {
            SelectedCode = index == 99 ? "" : index.ToString();
            base.functionMenu(index);
        }

        // "F1:name of setting 1" … ; a setting never saved shows its number only.
        internal static string[] Items(int max, string regKey, Func<string, string> name)
        {
            return Enumerable.Range(1, max).Select(n => "F" + n + ":" + n + " " + name(regKey + n)).ToArray();
        }
    }
}

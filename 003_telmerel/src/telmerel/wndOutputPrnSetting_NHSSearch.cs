using System.Drawing;
using System.Windows.Forms;
using _500PRNMODULES;
using _900VB6LIKEMODULES;

namespace telmerel
{
    /// <summary>
    /// Picks one of max delivery-slip settings (keys regKey1..regKeyN) by its stored name;
    /// SelectedCode is its number after OK.
    /// </summary>
    public class wndOutputPrnSetting_NHSSearch : wndOutputSelBase
    {
        public string SelectedCode { get; set; } = "";

        public wndOutputPrnSetting_NHSSearch(int max, object p2, string regKey, Icon icon, _900_VB6Modules _v6)
            : base(_v6, "納品書印刷設定", null, Color.Empty, null, Rectangle.Empty, wndOutputPrnSetting_SKSSearch.Items(max, regKey, new _503_PrnWholeSaleInvoice(_v6).settingGetSettingName))
        {
            Icon = icon;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void functionMenu(int index)
        {
            SelectedCode = index == 99 ? "" : index.ToString();
            base.functionMenu(index);
        }
    }
}

// 配送種別登録
namespace telmerel
{
    /// <summary>
    /// The constructor registers the four fields in display order and calls Start only after the
    /// last one. A field added after Start would come after that call.
    /// </summary>
    public class wndDeliveryClass : wndMasterTable<_020_db_DeliveryClass.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndDeliveryClass(int mode, int id, _020_db db) : base("配送種別登録", "WNDDELIVERYCLASS", db.DeliveryClass, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "名称", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("ShortName", "略称", 120, d => d.ShortName, (d, s) => d.ShortName = s, 100);
            // Default is the only field given a choice list. Its last argument names the two
            // codes, 1 and 2, with their captions.
            Field("Default", "既定値", 40, d => d.Default, (d, s) => d.Default = s, 0, "1:する 2:しない");
            // Start runs only once Code, Name, ShortName and Default are all registered.
            Start();
        }
    }
}

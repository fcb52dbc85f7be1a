// 行事登録
namespace telmerel
{
    /// <summary>
    /// Edits the records of db.Message through wndMasterTable: a code, an event name and five guide
    /// texts, each bound to its DATA member by a getter and a setter lambda.
    /// </summary>
    public class wndMessage : wndMasterTable<_020_db_Message.DATA>
    {
        /// <summary>
        /// mode, id: _005_Functions always passes (0, 0) (open normally).
        /// </summary>
        public wndMessage(int mode, int id, _020_db db) : base("行事登録", "WNDMESSAGE", db.Message, db)
        {
            Field("Code", "コード", 80, d => d.Code, (d, s) => d.Code = s, 80);
            Field("Name", "行事名", 300, d => d.Name, (d, s) => d.Name = s, 220);
            Field("Message1", "案内文１", 400, d => d.Message1, (d, s) => d.Message1 = s);
            Field("Message2", "案内文２", 400, d => d.Message2, (d, s) => d.Message2 = s);
            Field("Message3", "案内文３", 400, d => d.Message3, (d, s) => d.Message3 = s);
            Field("Message4", "案内文４", 400, d => d.Message4, (d, s) => d.Message4 = s);
            Field("Message5", "案内文５", 400, d => d.Message5, (d, s) => d.Message5 = s);
            // Start comes after all seven Field calls, once every column of the table is declared.
            Start();
        }
    }
}

// 商品在庫
namespace telmerel
{
    /// <summary>
    /// Only the table is created elsewhere (no reader or writer in the program): date, item, count.
    /// </summary>
    public class _020_db_Stock
    {
        public const string TABLE = "Stock";
        public _020_db_Stock(_020_db _db) { }

        public string CreateQuery()
        {
            return "CREATE TABLE IF NOT EXISTS " + TABLE + " (id int AUTO_INCREMENT,Date varchar(255),ItemCode varchar(255),Suryo varchar(255),ADDCL varchar(255),ADDTIME varchar(255),EDITCL varchar(255),EDITTIME varchar(255),PRIMARY KEY(id));";
        }
    }
}

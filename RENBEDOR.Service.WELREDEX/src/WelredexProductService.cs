/*
 * Reads the product catalogue table with a caller-built condition, ordered by keyId.
 */
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexProductService : WelredexBaseService
    {
        private static WelredexProductService instance = null;
        public static WelredexProductService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexProductService();
            }
            return instance;
        }

        string tableName = "product";

        private WelredexProductService() { }
        public System.Data.DataTable GetProductDT(string whereStr)
        {
            // whereStr goes in as raw SQL and there is no try block, so callers escape their
            // values and see database errors as exceptions.
            sql = @"select * from " + tableName + " where " + whereStr + " order by keyId";
            return DbEntry.GetDataTable(sql, "WelredexDB", "");
        }
    }
}

/*
 * Counts the rows of a table that match a where string. It runs a select count(*) through
 * DbHelperService and reads the Count column of the first row.
 */
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    internal class ICountImp : ICount
    {
        public static ICountImp GetInstance()
        {
            return UtilForSingletonT<ICountImp>.Instance;
        }

        public string GetCountSql(string tableName, string whereStr)
        {
            if (string.IsNullOrEmpty(tableName))
            {
                // An empty table name gives an empty SQL string, which DbHelperService answers
                // with null, so GetCount returns 0.
                return "";
            }
            return "select count(*) as Count from " + tableName + " where " + UtilForWhereStr.GetWhereStr(whereStr, false);
        }

        public int GetCount(string tableName, string whereStr, string connName, string connString)
        {
            var sql = GetCountSql(tableName, whereStr);
            var dt = DbHelperService.GetInstance().GetDataTable(sql, connName, connString);
            if (dt == null || dt.Rows.Count == 0)
            {
                return 0;
            }
            // The column name read here must match the "Count" alias in the SQL built above.
            var v = UtilForDataTable.GetColumnValInt(dt.Rows[0], "Count");
            return v;

        }

    }
}

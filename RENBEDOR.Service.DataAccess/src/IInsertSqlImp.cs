using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using System.Data;
using RENBEDOR.Core.Common;


namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Every method forwards unchanged to UtilForInsertSQL. This class adds only the singleton and
    /// the IInsertSql binding, so any change to generated SQL belongs in UtilForInsertSQL.
    /// </summary>
    internal class IInsertSqlImp : IInsertSql
    {
        public static IInsertSqlImp GetInstance()
        {
            return UtilForSingletonT<IInsertSqlImp>.Instance;
        }

        /// <summary>
        /// 根据colNameStr,colValStr，获取“插入SQL”
        /// </summary>
        /// <param name="tableName"></param>
        /// <param name="colNameStr"></param>
        /// <param name="colValStr"></param>
        /// <returns></returns>
        public string GetInsertSQLByStr(string tableName, string colNameStr, string colValStr)
        {
            // Column names and values are given as prebuilt strings and passed through as-is.
            return UtilForInsertSQL.GetInsertSQLByStr(tableName, colNameStr, colValStr);
        }

        /// <summary>
        /// 根据dic，获取“插入SQL”
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByDicTarget(Dictionary<string, string> dic, string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // Target overloads take a targetColumnNameList, while the others take a
            // skipColumnNameList. Both lists default to null, and skipNullValue defaults to true
            // throughout.
            return UtilForInsertSQL.GetInsertSQLByDicTarget(dic, tableName, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据dic，获取“插入SQL”
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByDic(Dictionary<string, string> dic, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // Same dictionary input as the Target form, but with a skip list instead of a target
            // list.
            return UtilForInsertSQL.GetInsertSQLByDic(dic, tableName, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据dt,rowIndex,获取“插入SQL”
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName"></param>
        /// <param name="rowIndex"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByDataTableTarget(DataTable dt, string tableName, int rowIndex = 0, bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // rowIndex defaults to 0, so one call produces a statement for a single row.
            return UtilForInsertSQL.GetInsertSQLByDataTableTarget(dt, tableName, rowIndex, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据dt,rowIndex,获取“插入SQL”
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName"></param>
        /// <param name="rowIndex"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByDataTable(DataTable dt, string tableName, int rowIndex = 0, bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // Skip-list counterpart of GetInsertSQLByDataTableTarget, with the same rowIndex
            // default of 0.
            return UtilForInsertSQL.GetInsertSQLByDataTable(dt, tableName, rowIndex, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据dt，获取“插入SQL”列表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByDataTableTarget(DataTable dt, string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null)
        {
            // Returns a List<string>, the shape DbHelper.ExecuteNonQueryBulk accepts.
            return UtilForInsertSQL.GetInsertSQLListByDataTableTarget(dt, tableName, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据dt，获取“插入SQL”列表
        /// </summary>
        /// <param name="dt"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByDataTable(DataTable dt, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null)
        {
            // Skip-list counterpart of the list form above.
            return UtilForInsertSQL.GetInsertSQLListByDataTable(dt, tableName, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByObjTarget<T>(T t, bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // No tableName parameter: the table name is left to UtilForInsertSQL. T must be a
            // class with a parameterless constructor.
            return UtilForInsertSQL.GetInsertSQLByObjTarget<T>(t, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByObj<T>(T t, bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Skip-list counterpart of the overload without tableName.
            return UtilForInsertSQL.GetInsertSQLByObj<T>(t, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByObjTarget<T>(T t, string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // The explicit tableName is passed through to UtilForInsertSQL along with the object.
            return UtilForInsertSQL.GetInsertSQLByObjTarget<T>(t, tableName, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL” 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public string GetInsertSQLByObj<T>(T t, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Skip-list counterpart that takes an explicit tableName.
            return UtilForInsertSQL.GetInsertSQLByObj<T>(t, tableName, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // List form for several objects. Empty or null objs is not guarded here.
            return UtilForInsertSQL.GetInsertSQLListByObjsTarget<T>(objs, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByObjs<T>(List<T> objs, bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Skip-list counterpart of the multi-object form without tableName.
            return UtilForInsertSQL.GetInsertSQLListByObjs<T>(objs, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="targetColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByObjsTarget<T>(List<T> objs, string tableName, bool skipNullValue = true, List<string> targetColumnNameList = null) where T : class, new()
        {
            // Multi-object form with an explicit tableName and a target list.
            return UtilForInsertSQL.GetInsertSQLListByObjsTarget<T>(objs, tableName, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 根据对象获取“插入SQL”
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="objs"></param>
        /// <param name="tableName"></param>
        /// <param name="skipNullValue"></param>
        /// <param name="skipColumnNameList"></param>
        /// <returns></returns>
        public List<string> GetInsertSQLListByObjs<T>(List<T> objs, string tableName, bool skipNullValue = true, List<string> skipColumnNameList = null) where T : class, new()
        {
            // Multi-object form with an explicit tableName and a skip list.
            return UtilForInsertSQL.GetInsertSQLListByObjs<T>(objs, tableName, skipNullValue, skipColumnNameList);
        }

    }

}

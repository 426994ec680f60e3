/*
 * Declares the contract for building WHERE-clause fragments as strings. Sources are a raw string,
 * a key and value, string or SearchInfo lists, a dictionary, or IN, NOT IN, LIKE and NOT LIKE over
 * one column's values. Most members take returnStrStartWithAnd, so the caller chooses the form of
 * the returned fragment.
 */
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;



namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 创建SELECT语句中where部分的接口
    /// </summary>
    internal interface IWhere
    {
        string GetWhereStr(string whereStr, bool returnStrStartWithAnd);

        string GetWhereStrByKey(string key, string value, bool returnStrStartWithAnd);

        string GetWhereStrByList(List<string> list, bool returnStrStartWithAnd);

        string GetWhereStrByList(List<SearchInfo> list, bool returnStrStartWithAnd);

        string GetWhereStrByDic(Dictionary<string, string> dic, bool returnStrStartWithAnd);

        /// <summary>
        /// Both Join overloads take only values, with no column name or AND flag; the generic one
        /// accepts any element type.
        /// </summary>
        string GetWhereStrJoin(List<string> keyColumnValList);

        string GetWhereStrJoin<T>(List<T> keyColumnValList);

        string GetWhereStrIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd);

        string GetWhereStrNotIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd);

        string GetWhereStrLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd);

        string GetWhereStrNotLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd);

        /// <summary>
        /// The only member returning bool: it tests a where string instead of building one.
        /// </summary>
        bool IsNullWhereStr(string whereStr);

        string GetWhereStrIfValIsNull(string keyColumnName, bool returnStrStartWithAnd);
    }
}

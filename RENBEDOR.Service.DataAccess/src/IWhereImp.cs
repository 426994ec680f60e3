using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// whereStr语句操作类
    /// </summary>
    internal class IWhereImp : IWhere
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IWhereImp GetInstance()
        {
            // Shared instance from UtilForSingletonT.
            return UtilForSingletonT<IWhereImp>.Instance;
        }

        /// <summary>
        /// 将传入的字符串规范化为一个以“and”开头的which语句（多余的and则截取掉）
        /// </summary>
        /// <param name="whereStr">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStr(string whereStr, bool returnStrStartWithAnd)
        {
            // Pass true to get a leading "and" for appending to an existing condition. Pass false
            // when the text goes directly after "where", as UpdateByDic does.
            return UtilForWhereStr.GetWhereStr(whereStr, returnStrStartWithAnd);
        }

        /// <summary>
        /// 根据key和keyColumnValue生成样式和一个以“and”开头的whereStr
        /// --
        ///
        ///     如果传入的key对应的值为字符串，则会以like来拼接whereStr，比如{ userName = 'test'}，则得到whereStr语句为:userName like '%test%'（仅限于sqlserver数据库会加上%？）
        ///     如果传入的key对应的值为数字，则会以=来拼接whereStr，比如{ id = 2}，则得到whereStr语句为:id=2
        ///
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// </summary>
        /// <param name="key">where子语句</param>
        /// <param name="value">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrByKey(string key,string value, bool returnStrStartWithAnd)
        {
            // Per the docs, a numeric value gives "=", e.g. id and 2 give "id=2", while a string
            // value gives a like condition.
            return UtilForWhereStr.GetWhereStrByKey(key, value, returnStrStartWithAnd);
        }

        /// <summary>
        /// 根据list拼接一个以“and”开头的whereStr
        /// --
        ///
        ///     如果传入的值为字符串，则会以like来拼接whereStr，比如： xx like '%userName1%' and xx like '%userName2%'
        ///     如果传入的值为数字，则会以=来拼接whereStr，比如：xx=userName1 and xx=userName2
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、list为null或为空时，不返回任何语句（返回“”）
        /// </summary>
        /// <param name="list">
        /// where子语句
        /// --
        /// 例如：传入：["totalCount=100",”userName1”,”userName2”]，则得到结果为：
        ///     totalCount=100 and userName1 like '%userName1%' and userName2 like '%userName2%'
        /// 注：
        ///     1、字符串用单引号包围
        ///     2、数字一般不要用单引号包围
        ///     3、list为null或为空时，不返回任何语句（返回“”）
        /// /// 例如：传入：["a=xx","b=xx","c=xx"]，则得到结果为：
        ///     a=xx and b=xx and c=xx
        /// </param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则t不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrByList(List<string> list, bool returnStrStartWithAnd)
        {
            // Per the docs, a null or empty list gives "", and each item is joined with "and".
            return UtilForWhereStr.GetWhereStrByList(list, returnStrStartWithAnd);
        }


        /// <summary>
        /// 根据搜索列表拼接一个以“and”开头的whereStr
        /// --
        ///
        ///     如果传入的值为字符串，则会以like来拼接whereStr，比如： xx like '%userName1%' and xx like '%userName2%'
        ///     如果传入的值为数字，则会以=来拼接whereStr，比如：xx=userName1 and xx=userName2
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、list为null或为空时，不返回任何语句（返回“”）
        /// </summary>
        /// <param name="list">
        ///     where子语句（最前面会自动加上and符号{除非传入的是not in这些符号开头的语句}）
        /// --
        /// 例如：传入：[SearchInfo（totalCount、=、100、Add)，SearchInfo（userName1、like、userName1、Or）,SearchInfo（userName2、like、userName2、空）]，则得到结果为：
        ///     and （totalCount=100 or userName1 like '%userName1%' userName2 like '%userName2%')
        /// 注：
        ///     1、字符串用单引号包围
        ///     2、数字一般不要用单引号包围
        ///     3、list为null或为空时，不返回任何语句（返回“”）
        ///     4、传入的操作符（例如：<，=，>等）要写在后面的AddOrOr语句中
        /// </param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）</param>
        /// <returns></returns>
        public string GetWhereStrByList(List<SearchInfo> list, bool returnStrStartWithAnd = false)
        {
            // Only this overload has a default for returnStrStartWithAnd (false). The operator
            // between items comes from each SearchInfo, so or and and can be mixed.
            return UtilForWhereStr.GetWhereStrByList(list, returnStrStartWithAnd);
        }

        /// <summary>
        /// 根据字典拼接（拼接一个以“and”开头的whereStr）
        /// --
        ///
        ///     如果传入的值为字符串，则会以like来拼接whereStr，比如： xx like '%userName1%' and xx like '%userName2%'
        ///     如果传入的值为数字，则会以=来拼接whereStr，比如：xx=userName1 and xx=userName2
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、list为null或为空时，不返回任何语句（返回“”）
        /// </summary>
        /// <param name="dic">
        ///     where子语句（最前面会自动加上and符号）
        /// --
        /// 例如：传入：{ totalCount:"=100", userName1:”userName1”,userName2:”userName2” }，则得到结果为：
        ///     totalCount=100 and userName1 like '%userName1%' and userName2 like '%userName2%'
        /// 注：
        ///     1、字符串用单引号包围
        ///     2、数字一般不要用单引号包围
        ///     3、list为null或为空时，不返回任何语句（返回“”）
        /// </param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrByDic(Dictionary<string, string> dic, bool returnStrStartWithAnd)
        {
            // Each dictionary value can carry its operator, e.g. totalCount with "=100" gives
            // "totalCount=100".
            return UtilForWhereStr.GetWhereStrByDic(dic, returnStrStartWithAnd);
        }


        /// <summary>
        /// 拼接多个in语句所需要的值与字符串
        ///     比如：xx in (xxx)
        /// --
        /// </summary>
        /// <param name="keyColumnValList"></param>
        /// <returns></returns>
        public string GetWhereStrJoin(List<string> keyColumnValList)
        {
            // Builds only the value list that goes inside "in (...)". The column and the "in"
            // keyword are not added.
            return UtilForWhereStr.GetWhereStrJoin(keyColumnValList);
        }

        /// <summary>
        /// 拼接多个in语句所需要的值与字符串
        ///     比如：xx in (xxx)
        /// --
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="keyColumnValList"></param>
        /// <returns></returns>
        public string GetWhereStrJoin<T>(List<T> keyColumnValList)
        {
            // Generic form for non-string values such as List<int>, also building only the inside
            // of "in (...)".
            return UtilForWhereStr.GetWhereStrJoin<T>(keyColumnValList);
        }



        /// <summary>
        /// 根据List拼接出 [in （‘1’，‘2’）] 的样式和一个以“and”开头的whereStr
        ///     传入List<string> “1”，“2”
        /// --
        ///
        ///     此处只会拼接字符串，不会拼接数字
        ///     如果两个同时拼接，那么一个一个拼接即可了。一次无法拼接数字和字符串一起的
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 
        /// </summary>
        /// <param name="keyColumnName">where子语句</param>
        /// <param name="keyColumnValList">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {
            // Values are joined as quoted strings, so numbers are compared as text. Mixed strings
            // and numbers need separate calls.
            return UtilForWhereStr.GetWhereStrIn(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 根据List拼接出 [not in （‘1’，‘2’）] 的样式和一个以“and”开头的whereStr
        ///     传入List<string> “1”，“2”
        /// --
        ///
        ///     此处只会拼接字符串，不会拼接数字
        ///     如果两个同时拼接，那么一个一个拼接即可了。一次无法拼接数字和字符串一起的
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、 传入的操作符（例如：<，=，>等）要写在后面的AddOrOr语句中
        /// </summary>
        /// <param name="keyColumnName">where子语句</param>
        /// <param name="keyColumnValList">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrNotIn(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {
            // Same quoting rule as GetWhereStrIn, but with "not in".
            return UtilForWhereStr.GetWhereStrNotIn(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }

        /// <summary>
        /// 根据List拼接出 [like ‘%”1”%’ or like ‘%”2”%’] 的样式和一个以“and”开头的whereStr
        /// --
        ///
        ///     此处只会拼接字符串，不会拼接数字
        ///     如果两个同时拼接，那么一个一个拼接即可了。一次无法拼接数字和字符串一起的
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、 传入的操作符（例如：<，=，>等）要写在后面的AddOrOr语句中
        ///
        /// </summary>
        /// <param name="keyColumnName">where子语句</param>
        /// <param name="keyColumnValList">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {
            // Every value is wrapped as '%value%', so each item matches anywhere inside the column
            // text.
            return UtilForWhereStr.GetWhereStrLike(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }
        /// <summary>
        /// 根据List拼接出 [not like ‘%”1”%’ or like ‘%”2”%’] 的样式和一个以“and”开头的whereStr
        /// --
        ///
        ///     此处只会拼接字符串，不会拼接数字
        ///     如果两个同时拼接，那么一个一个拼接即可了。一次无法拼接数字和字符串一起的
        ///
        /// 注：
        /// 1、字符串用单引号包围		
        /// 2、数字一般不要用单引号包围
        /// 3、 传入的操作符（例如：<，=，>等）要写在后面的AddOrOr语句中
        ///
        /// </summary>
        /// <param name="keyColumnName">where子语句</param>
        /// <param name="keyColumnValList">where子语句</param>
        /// <param name="returnStrStartWithAnd">要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）</param>
        /// <returns></returns>
        public string GetWhereStrNotLike(string keyColumnName, List<string> keyColumnValList, bool returnStrStartWithAnd)
        {

            // Same wrapping as GetWhereStrLike, but with "not like".
            return UtilForWhereStr.GetWhereStrNotLike(keyColumnName, keyColumnValList, returnStrStartWithAnd);
        }



        /// <summary>
        /// 判断where条件是否为空。如果为空返回true。不为空返回false。returnStrStartWithAnd:要返回的whereStr是否需要强制加and（true则是强制补充and。false则不会加and）（暂不支持无and的方式）
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public bool IsNullWhereStr(string whereStr)
        {
            // UpdateByDic uses this to refuse to run an update whose condition normalizes to
            // empty.
            return UtilForWhereStr.IsNullWhereStr(whereStr);
        }


        /// <summary>
        /// 获取处理之后的sql语句（例如：keyColumnName = 1返回 keyColumnName = 1，而keyColumnName （传入null）则返回 keyColumnName is null）。keyColumnName:传入的字段名。returnStrStartWithAnd：是否返回的时候加上and
        /// </summary>
        /// <param name="keyColumnName"></param>
        /// <param name="returnStrStartWithAnd"></param>
        /// <returns></returns>
        public string GetWhereStrIfValIsNull(string keyColumnName, bool returnStrStartWithAnd)
        {
            // A missing value needs "is null", because in SQL "= null" is never true and would
            // match no rows.
            return UtilForWhereStr.GetWhereStrIfValIsNull(keyColumnName, returnStrStartWithAnd);
        }
    }
}

using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Core.Common;
namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 操作数据表的修改——sql操作
    /// </summary>
    internal class IUpdateSqlImp : IUpdateSql
    {
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static IUpdateSqlImp GetInstance()
        {
            // Shared instance from UtilForSingletonT. Every method in this class only returns SQL
            // text and never touches the database.
            return UtilForSingletonT<IUpdateSqlImp>.Instance;
        }

        //###################################

        /// <summary>
        /// 生成Update表的set语句
        /// --
        /// 1、对参数中的dic进行拓展，可跳过targetColumnNameList中的key
        ///     为null则不跳过任何key
        ///
        /// 2、注意：只返回set语句，不会返回xwhere语句
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 会根据dic生成set语句，注意：字典中的每个key要加上@，
        ///     例如：dic可传入：
        ///         id与1，name和test等所对的键值对。即：
        ///         Dictionary<string, string> dic = new Dictionary<string, string>();
        ///         dic.Add("id", "1");
        ///         dic.Add("name", "test");
        /// 
        /// 得到的set语句为：
        ///         @id=1,@name=test
        /// 如果要仅仅从dic中获取id等，则可在参数targetColumnNameList中传入["id"]即可。
        /// 
        /// </param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">
        ///     仅取dic.Key中的targetColumnNameList这些key列表（targetColumnNameList的列表值是指dic.Key的值。而不是取dic.Value中对应的列表值）。
        ///     为null则根据字典中的所有键值对来构成set语句
        /// --
        /// 例如：
        ///     要获取dic["id"]对应的数据，则需要在targetColumnNameList传入：共传入"id"。那么返回就是
        ///     id=1
        /// </param>
        /// <returns></returns>
        public string GetUpdateSetStrByDicTarget(Dictionary<string, string> dic, bool skipNullValue, List<string> targetColumnNameList)
        {
            // The Target form keeps only the keys named in targetColumnNameList, the opposite of
            // the skip list below. A null list means every key is used.
            return UtilForUpdateSQL.GetUpdateSetStrByDicTarget(dic, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 根据字典生成SQL批量更新语句
        /// --
        /// 1、对参数中的dic进行拓展，可跳过skipColumnNameList中的key
        ///     为null则不跳过任何key
        ///
        /// 2、注意：只返回set语句，不会返回xwhere语句
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 会根据dic生成set语句，注意：字典中的每个key要加上@，
        ///     例如：dic可传入：
        ///         id与1，name和test等所对的键值对。即：
        ///         Dictionary<string, string> dic = new Dictionary<string, string>();
        ///         dic.Add("id", "1");
        ///         dic.Add("name", "test");
        /// 
        /// 得到的set语句为：
        ///         @id=1,@name=test
        /// 如果要跳过dic中的id，则可在参数skipColumnNameList中传入["id"]即可。
        /// 
        /// </param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则表示不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSetStrByDic(Dictionary<string, string> dic, bool skipNullValue, List<string> skipColumnNameList)
        {
            // The skip form drops the keys named in skipColumnNameList and keeps the rest. A null
            // list means no key is dropped. Only the set part is returned.
            return UtilForUpdateSQL.GetUpdateSetStrByDic(dic, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 生成Update表的整个语句（根据传入的参数）
        /// --
        /// 1、传入的参数setStr和whereStr都不管，只会组装成一个sql，如果前两个参数不正确的话，那么执行的时候是会报错的。简单来说，就是组装了sql而已
        /// </summary>
        /// <param name="tableName">表名</param>
        /// <param name="setStr">更新sql中set字段名的语句，比如dic=“a=1,b=2”</param>
        /// <param name="whereStr">更新sql中where语句，比如dic="c=3,d=4"</param>
        /// <returns>
        ///  生成的更新sql语句
        ///  --
        /// 返回的结果例如：update [tableName] set [a]=[@a],[b]=[@b] where [c]=[@c] and [d]=[@d]
        /// 
        /// </returns>
        public string GetUpdateSQLBy(string tableName, string setStr, string whereStr)
        {
            // Nothing is checked here. Both fragments are placed into the statement as given, so a
            // malformed setStr or whereStr only fails when the statement runs.
            return UtilForUpdateSQL.GetUpdateSQLBy(tableName, setStr, whereStr);
        }


        //#########################

        /// <summary>
        /// 生成Update表的整个语句（根据字典）
        /// --
        /// 1、对参数中的dic进行拓展，可拼接targetColumnNameList中的key和value到whereStr中
        ///     为null则不拼接
        ///
        /// 2、注意：所有拼接的whereStr语句，都要加上@。比如userName，则拼接的语句是：@userName
        /// 
        /// 3、Update [tableName] set* …… where [userName]=[@userName]，set之后会根据dic中的key和value来写入
        ///     有什么key和value，就写入什么语句
        /// </summary>
        /// <param name="dic">
        /// 
        /// 例如： 
        ///     一个dic中有age、id和name这3个key，那么根据这3个key可得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [userName] = @userName
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">拼接whereStr的语句（传入null则表示拼接空）</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue, List<string> targetColumnNameList)
        {
            // This five-argument form takes a complete where string. The six-argument form with
            // the same name takes a key name and value instead, so the number of arguments decides
            // which meaning applies.
            return UtilForUpdateSQL.GetUpdateSQLByDicTarget(dic, tableName, whereStr, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入字典）
        /// --
        /// 1、对参数中的dic进行拓展，生成的整个update语句，可以跳过skipColumnNameList中的key对应的sql
        ///     为null则不跳过
        ///
        /// 2、注意：所有拼接的whereStr语句，都要加上@。比如userName，则拼接的语句是：@userName
        /// 
        /// 3、Update [tableName] set* …… where [userName]=[@userName]，set之后会根据dic中的key和value来写入
        ///     有什么key和value，就写入什么语句
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="whereStr">拼接whereStr的语句（传入null则表示拼接空）</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string whereStr, bool skipNullValue, List<string> skipColumnNameList)
        {
            // Same as the Target form, but the list names columns to leave out of the set clause
            // instead of the ones to keep.
            return UtilForUpdateSQL.GetUpdateSQLByDic(dic, tableName, whereStr, skipNullValue, skipColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入字典和key）
        /// --
        /// 1、对参数中的dic进行拓展，可拼接targetColumnNameList中的key和value到拼接whereStr的语句中
        ///     为null则不拼接
        /// 
        /// 2、注意：只会根据传入的keyColumnName和keyColumnValue拼接whereStr语句，或者说直接拼接whereStr语句，而不会再拼接其他语句（比如：keyColumnName1、keyColumnName2等）
        ///     也就是说明，最终的结果等效于传入了最终的whereStr语句
        ///     
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 例如： 
        ///     一个dic中有age、id和name这3个key，那么根据这3个key可得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [keyColumnName]=[keyColumnValue]
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">框中的value包围的键名称</param>
        /// <param name="keyColumnValue">框中的value包围的value值</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">
        /// 跳过的字段名称（为null则不跳过）
        /// --
        /// 例如：
        ///     要获取dic["id"]对应的数据，则需要在skipColumnNameList传入：共传入"id"，那么返回就是：
        ///     id=1
        /// </param>
        /// <returns></returns>
        public string GetUpdateSQLByDicTarget(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList)
        {
            // The condition is built from keyColumnName and keyColumnValue alone, the same as
            // passing that one finished where string. Only the listed keys go into the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByDicTarget(dic, tableName, keyColumnName, keyColumnValue, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入字典和key）
        /// --
        /// 1、对参数中的dic进行拓展，生成的整个update语句，可以跳过skipColumnNameList中的key对应的sql
        ///     为null则不跳过
        ///
        /// 2、注意：只会根据传入的keyColumnName和keyColumnValue拼接whereStr语句，或者说直接拼接whereStr语句，而不会再拼接其他语句（比如：keyColumnName1、keyColumnName2等）
        ///     也就是说明，最终的结果等效于传入了最终的whereStr语句
        ///     
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 例如： 
        ///     一个dic中有age、id和name这3个key，那么根据这3个key可得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [keyColumnName]=[keyColumnValue]
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="keyColumnName">框中的value包围的键名称</param>
        /// <param name="keyColumnValue">框中的value包围的value值</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByDic(Dictionary<string, string> dic, string tableName, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList)
        {
            // The condition is built from keyColumnName and keyColumnValue alone. Listed keys are
            // left out of the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByDic(dic, tableName, keyColumnName, keyColumnValue, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 生成Update表的整个语句（传入字典和keys算出whereStr）
        /// --
        /// 1、对参数中的dic进行拓展，可拼接skipColumnNameList中的key和value到拼接whereStr的语句中
        ///     为null则不拼接
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 例如： 
        ///     一个dic中有age、id和name这3个key，那么根据这3个key可得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name]
        /// keysColumnNameList如果只传入name，则得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [name]=[name的值]
        /// keysColumnNameList如果传入
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [name]=[name的值] and id=id的值
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByDicAndKeysTarget(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue, List<string> targetColumnNameList)
        {
            // Each name in keyColumnNameList is looked up in dic to form the condition, e.g.
            // ["name","id"] gives name=value and id=value. The target list limits the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByDicAndKeysTarget(dic, tableName, keyColumnNameList, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入字典和keys算出whereStr）
        /// --
        /// 1、对参数中的dic进行拓展，可拼接skipColumnNameList中的key和value到拼接whereStr的语句中
        ///     为null则不拼接
        /// </summary>
        /// <param name="dic">
        /// 字段和值的字典
        /// --
        /// 例如： 
        ///     一个dic中有age、id和name这3个key，那么根据这3个key可得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name]
        /// keysColumnNameList如果只传入name，则得到
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [name]=[name的值]
        /// keysColumnNameList如果传入
        ///     update [tableName] set [age]=[@age],[id]=[@id],[name]=[@name] where [name]=[name的值] and id=id的值
        /// </param>
        /// <param name="tableName">表名</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的字段名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByDicAndKeys(Dictionary<string, string> dic, string tableName, List<string> keyColumnNameList, bool skipNullValue, List<string> skipColumnNameList)
        {
            // The condition comes from dic via keyColumnNameList as above. The skip list removes
            // columns from the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByDicAndKeys(dic, tableName, keyColumnNameList, skipNullValue, skipColumnNameList);
        }

        //#########################

        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、将keyColumnName和keyColumnVal字段和值作为条件，其他字段作为拓展（generic）
        /// 2、对参数中的generic对象进行拓展，可跳过targetColumnNameList中的properties
        ///     为null则不跳过任何属性（properties）
        ///     
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="keyColumnName">用来组装whereStr的键名称</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, bool skipNullValue, List<string> targetColumnNameList) where T : class, new()
        {
            // The table name comes from T. The condition uses the value of the keyColumnName
            // property on t, and only the listed properties are set.
            return UtilForUpdateSQL.GetUpdateSQLByObjTarget<T>(t, keyColumnName, skipNullValue, targetColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、将keyColumnName和keyColumnVal字段和值作为条件，其他字段作为拓展（generic）
        /// 2、对参数中的generic对象进行拓展，可不跳过generic中的properties
        /// 
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="keyColumnName">用来组装whereStr的键名称</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByObj<T>(T t, string keyColumnName, bool skipNullValue, List<string> skipColumnNameList) where T : class, new()
        {
            // The table name comes from T and the condition uses t's own key value. The listed
            // properties are left out of the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByObj<T>(t, keyColumnName, skipNullValue, skipColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、将keyColumnName和keyColumnVal字段和值作为条件（使用keyColumnVal来filter，而不是泛型类型t中的值来filter），其他字段作为拓展（generic）。会根据key和keyValue设定whereStr语句
        /// 2、对参数中的generic对象进行拓展，可跳过targetColumnNameList中的properties
        ///     为null则不跳过任何属性（properties）
        ///     
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="keyColumnName">用来组装whereStr的键名称</param>
        /// <param name="keyColumnValue">
        /// 字段的值同时也是用来组装whereStr的值
        ///     会以keyColumnName和keyColumnValue拼接到whereStr尾部
        /// </param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="targetColumnNameList">要提取的属性名称</param>
        /// <returns></returns>
        public string GetUpdateSQLByObjTarget<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> targetColumnNameList) where T : class, new()
        {
            // The two strings are key name then key value. The condition uses keyColumnValue, not
            // the value held by t, so a row other than t's can be updated.
            return UtilForUpdateSQL.GetUpdateSQLByObjTarget<T>(t, keyColumnName, keyColumnValue, skipNullValue, targetColumnNameList);
        }

        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、将keyColumnName和keyColumnVal字段和值作为条件（使用keyColumnVal来filter，而不是泛型类型t中的值来filter），其他字段作为拓展（generic）。会根据key和keyValue设定whereStr语句
        /// 2、对参数中的generic对象进行拓展，可不跳过generic中的properties
        /// 
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="keyColumnName">用来组装whereStr的键名称</param>
        /// <param name="keyColumnValue">
        /// 字段的值同时也是用来组装whereStr的值
        ///     会以keyColumnName和keyColumnValue拼接到whereStr尾部
        /// </param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="skipColumnNameList">要跳过的属性名称</param>
        /// <returns></returns>
        public string GetUpdateSQLByObj<T>(T t, string keyColumnName, string keyColumnValue, bool skipNullValue, List<string> skipColumnNameList) where T : class, new()
        {
            // Same as the overload above, with a skip list: the condition uses keyColumnValue, not
            // t's value, and listed properties are left out.
            return UtilForUpdateSQL.GetUpdateSQLByObj<T>(t, keyColumnName, keyColumnValue, skipNullValue, skipColumnNameList);
        }

        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、直接传入whereStr语句
        /// 2、对参数中的generic对象进行拓展，可跳过targetColumnNameList中的properties
        ///     为null则不跳过任何属性（properties）
        ///     
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="whereStr">where条件（传入null则表示不拼接whereStr语句）</param>
        /// <param name="targetColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByObjTarget<T>(T t, bool skipNullValue, string whereStr, List<string> targetColumnNameList) where T : class, new()
        {
            // Here the bool comes before the string, and that string is a whole where clause
            // rather than a key name. Swapping the two argument kinds selects a different
            // overload.
            return UtilForUpdateSQL.GetUpdateSQLByObjTarget<T>(t, skipNullValue, whereStr, targetColumnNameList);
        }
        /// <summary>
        /// 生成Update表的整个语句（传入泛型对象）
        /// --
        /// 1、直接传入whereStr语句
        /// 2、对参数中的generic对象进行拓展，可不跳过generic中的properties
        /// 
        /// 3、支持在t中写入下划线，写入下划线后，会修改真正传入的表名。例如传入的表名为：T_XXX_1和T_XXX_2，那么泛型类型为XXX：
        ///     情况1、skipPostfix = true，也就是跳过后缀的话：传入的表名则要写为T_XXX，其中后缀T_1和T_2会跳过
        ///     情况2、skipPostfix = false，也就是不跳过后缀的话：传入的表名仍然要写为T_XXX。此时注意，因为T_1和T_2是数字，那么泛型类型XXX8必须写为XXX_1或者XXX_2才行(即后缀不跳过，此时泛型类型的必须也要带这个后缀才行)。
        /// </summary>
        /// <typeparam name="T">类型</typeparam>
        /// <param name="t">类型generic</param>
        /// <param name="skipNullValue">
        /// 是否跳过值为null对应的键（传入false表示要执行跳过空值后面的其他语句）
        /// -
        /// 例如：传入的字典中没有“name”这个键，但有id和age，那么不跳过的话，执行的结果就是：id=xx，age=xx,name=null。如果跳过，则结果为：id=xx，age=xx。
        /// </param>
        /// <param name="whereStr">where条件（传入null则表示不拼接whereStr语句）</param>
        /// <param name="skipColumnNameList">跳过的属性名称（为null则不跳过）</param>
        /// <returns></returns>
        public string GetUpdateSQLByObj<T>(T t, bool skipNullValue, string whereStr, List<string> skipColumnNameList) where T : class, new()
        {
            // The string is a whole where clause, not a key name. Listed properties are left out
            // of the set clause.
            return UtilForUpdateSQL.GetUpdateSQLByObj<T>(t, skipNullValue, whereStr, skipColumnNameList);
        }
    }
}

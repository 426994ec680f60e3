/*
 * Converts between entities of type T and dictionaries, DataGridView rows, DataRows and DataTables
 * by reflection over T's properties. The mapped paths get property-to-column pairs from
 * UtilForDbMapper and write values through UtilForPropertyT.SetPropertyVal. They use Table/Column
 * attribute names when openCustomAttribute is true and plain property names otherwise.
 * Row-to-entity conversion turns the row into a table and reuses ToList. Entity-to-table
 * conversion builds an empty schema with ToDataTableNull, then fills rows from per-entity string
 * dictionaries, so both steps must use the same openCustomAttribute setting. The private NoMapper
 * group repeats these paths using property names only.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 实体类通用方法的工具类
    /// </summary>
    public static class UtilForT
    {
        #region 得到属性列表、字典 =========
        /// <summary>
        /// Forwards to UtilForPropertyT. The dictionary, enum and singleton helpers below likewise
        /// just forward to one call in another utility class.
        /// </summary>
        public static PropertyInfo[] GetPropertyArray<T>()
        {
            return UtilForPropertyT.GetPropertyArray<T>();
        }

        /// <summary>
        /// T 字典 （属性和 Value 的键值对）
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <param name="containNotDbProperty">包括非数据库属性？ 默认不包括，只包括映射的数据库属性</param>
        /// <returns></returns>
        public static Dictionary<string, string> GetPropertyDic<T>(T t, bool openCustomAttribute = true, bool containNotDbProperty = false) where T : class, new()
        {
            return UtilForDbMapper.GetPropertyDic(t, openCustomAttribute, containNotDbProperty);
        }
        #endregion =========

        /// <summary>
        /// 得到枚举特性类：得到 枚举 每个值得 中文介绍 和 枚举 名称 和枚举值之间的对应关系
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static List<EnumAttribute> GetEnumAttr<T>()
        {
            return UtilForEnumT.GetEnumAttr<T>();
        }

        /// <summary>
        /// 创建单例
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T CreateSingleInstance<T>() where T : class, new()
        {
            // Returns the Instance member of UtilForSingletonT<T>; whether that object is shared
            // between calls is decided by that class.
            return UtilForSingletonT<T>.Instance;
        }

        #region ToEntity =========
        /// <summary>
        /// 将 字典 转为 T 实体类
        /// </summary>
        /// <param name="dic">字典（数据库列名 和 值 ）</param>
        /// <returns></returns>
        public static T ToEntity<T>(Dictionary<string, string> dic) where T : class, new()
        {
            // Returns null, not an empty entity, when there is nothing to map.
            if (dic == null || dic.Count == 0)
            { return null; }

            string columnName = string.Empty;
            object columnVal = null;
            T t = new T();

            PropertyInfo[] propertyArray = UtilForPropertyT.GetPropertyArray<T>();
            if (propertyArray == null || propertyArray.Length == 0)
            { return null; }

            for (int i = 0; i < propertyArray.Length; i++)
            {
                // Properties without a setter are left at whatever value new T() gave them.
                if (!propertyArray[i].CanWrite) { continue; }

                columnName = propertyArray[i].Name;
                // Keys are matched against plain property names, not attribute column names. A
                // property whose name is missing from dic is still passed to SetPropertyVal, with
                // null as the value.
                columnVal = dic.ContainsKey(columnName) ? dic[columnName] : null;

                UtilForPropertyT.SetPropertyVal(t, propertyArray[i], columnVal);
            }

            return t;
        }

        /// <summary>
        /// 将 DataGridView 的 行 DataGridViewRow 转为 T 实体类
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public static T ToEntity<T>(DataGridViewRow row) where T : class, new()
        {
            PropertyInfo[] propertyArray = UtilForPropertyT.GetPropertyArray<T>();
            if (propertyArray == null || propertyArray.Length == 0)
            { return null; }

            object columnVal = null;
            T t = new T();

            // Each property name is used as the grid column name for
            // UtilForDataGridView.GetColumnVal. No attribute mapping is applied in this overload.
            for (int i = 0; i < propertyArray.Length; i++)
            {
                 columnVal = UtilForDataGridView.GetColumnVal(row, propertyArray[i].Name);
                UtilForPropertyT.SetPropertyVal(t, propertyArray[i], columnVal);
            }
            return t;
        }

        /// <summary>
        /// 将 DataRow 转为 T 实体类
        /// </summary>
        /// <param name="row"></param>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <returns></returns>
        public static T ToEntity<T>(this DataRow row, bool openCustomAttribute = true) where T : class, new()
        {
            if (row == null) { return null; }

            // The row goes through UtilForDataRow.ToDataTable so that ToList's attribute mapping
            // and column checks apply. Only the first resulting entity is returned, or null if
            // ToList produced none.
            DataTable dt = UtilForDataRow.ToDataTable(row);
            List<T> list = ToList<T>(dt, openCustomAttribute);
            if (list == null || list.Count == 0)
            { return null; }

            return list[0];
        }
        #endregion =========

        #region ToList =========
        /// <summary>
        /// DataTable 转 实体类 集合
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <returns></returns>
        public static List<T> ToList<T>(this DataTable dt, bool openCustomAttribute = true) where T : class, new()
        {
            // A null or row-less table gives null, but a type that maps no properties gives an
            // empty list, so callers must handle both results.
            if (dt == null || dt.Rows.Count == 0)
            { return null; }

            T t = null;
            List<T> resultList = new List<T>();
            string columnName = string.Empty;
            object columnVal = null;

            // t is still null here. GetPropertyObjList supplies only T's property and column
            // metadata, fetched once and reused for every row.
            List<PropertyObj> propertyObjList = UtilForDbMapper.GetPropertyObjList<T>(t, openCustomAttribute);
            if (propertyObjList == null || propertyObjList.Count == 0)
            { return resultList; }

            foreach (DataRow row in dt.Rows)
            {
                // A fresh T is created for each row. Properties not filled from a column keep the
                // value the parameterless constructor set.
                t = new T();
                for (int i = 0; i < propertyObjList.Count; i++)
                {
                    if (!propertyObjList[i].PropertyInfo.CanWrite) continue;

                    // With openCustomAttribute set, a property UserName whose attribute names
                    // column user_name reads column "user_name"; without it, column "UserName" is
                    // read. A column missing from the table is skipped rather than raising an
                    // error.
                    columnName = openCustomAttribute ? propertyObjList[i].DbColumnName : propertyObjList[i].PropertyName;
                    if (!dt.Columns.Contains(columnName))
                    { continue; }
                    
                    columnVal = UtilForDataTable.GetColumnValObj(row, columnName);

                    UtilForPropertyT.SetPropertyVal(t, propertyObjList[i].PropertyInfo, columnVal);
                }
                resultList.Add(t);
            }
            return resultList;
        }
        #endregion =========

        #region ToDataTable =========
        /// <summary>
        /// isNull 实体类 转 DataTable 中 的结构。虚拟的 DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <returns></returns>
        public static DataTable ToDataTableNull<T>(bool openCustomAttribute = true) where T : class, new()
        {
            // Passing null as the instance fetches metadata only. Null is returned when T maps no
            // properties.
            List<PropertyObj> propertyObjList = UtilForDbMapper.GetPropertyObjList<T>(null, openCustomAttribute);
            if (propertyObjList == null || propertyObjList.Count == 0)
            { return null; }

            DataTable dt = new DataTable();
            string columnName = string.Empty;
            for (int i = 0; i < propertyObjList.Count; i++)
            {
                columnName = openCustomAttribute ? propertyObjList[i].DbColumnName : propertyObjList[i].PropertyName;
                // Columns are added by name alone, so each gets DataColumn's default string type.
                // That matches the string values the ToDataTable methods store in them.
                dt.Columns.Add(columnName);
            }
            return dt;
        }

        /// <summary>
        /// 实体类 转 DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(T t, bool openCustomAttribute = true) where T : class, new()
        {
            // The schema and the dictionary use the same openCustomAttribute, so each dictionary
            // key should name a column that ToDataTableNull added. A key with no such column makes
            // row[item.Key] throw.
            DataTable dt = ToDataTableNull<T>(openCustomAttribute);
            Dictionary<string, string> dic = UtilForDictionary.GetPropertyDic(t, openCustomAttribute, false);
            // An entity that yields no entries gives the empty schema table, not null.
            if (dic == null || dic.Count == 0)
            { return dt; }

            DataRow row = dt.NewRow();
            foreach (KeyValuePair<string, string> item in dic)
            {
                row[item.Key] = item.Value;
            }
            dt.Rows.Add(row);

            return dt;
        }

        /// <summary>
        /// list 实体类 集合 转 DataTable
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <param name="openCustomAttribute">是否启用自定义特性设置（通过Table 和  Column 特性，进行的设置）</param>
        /// <returns></returns>
        public static DataTable ToDataTable<T>(List<T> list, bool openCustomAttribute = true) where T : class, new()
        {
            DataTable dt = ToDataTableNull<T>(openCustomAttribute);
            if (list == null || list.Count == 0)
            { return dt; }

            Dictionary<string, string> dic = null;
            DataRow row = null;

            // Adds one row per entity in list order. Entities whose dictionary is null or empty
            // are skipped, so the row count can be lower than list.Count.
            for (int i = 0; i < list.Count; i++)
            {
                dic = UtilForDictionary.GetPropertyDic(list[i], openCustomAttribute, false);
                if (dic == null || dic.Count == 0)
                { continue; }

                row = dt.NewRow();
                foreach (KeyValuePair<string, string> item in dic)
                {
                    row[item.Key] = item.Value;
                }
                dt.Rows.Add(row);
            }

            return dt;
        }
        #endregion =========

        #region NoMapper
        #region NoMapper ToEntity
        /// <summary>
        /// 不进行数据库映射 (将 DataRow 转为 T 实体类)
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        private static T ToEntityNoMapper<T>(DataRow row) where T : class, new()
        {
            if (row == null) { return null; }

            // Same flow as ToEntity(DataRow), but through ToListNoMapper, so columns are matched
            // to raw property names and Table/Column attributes are ignored.
            DataTable dt = UtilForDataRow.ToDataTable(row);
            List<T> list = ToListNoMapper<T>(dt);
            if (list == null || list.Count == 0)
            { return null; }

            return list[0];
        }
        #endregion

        #region NoMapper ToList
        /// <summary>
        /// 不进行数据库映射 (DataTable 转 实体类 集合)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dt"></param>
        /// <returns></returns>
        private static List<T> ToListNoMapper<T>(DataTable dt) where T : class, new()
        {
            if (dt == null || dt.Rows.Count == 0)
            { return null; }

            T t = null;
            List<T> resultList = new List<T>();
            string columnName = string.Empty;
            object columnVal = null;

            // Uses the reflected property array directly, with no UtilForDbMapper metadata, so a
            // column is read only if its name equals a property name.
            PropertyInfo[] propertyArray = UtilForPropertyT.GetPropertyArray<T>();
            if (propertyArray == null || propertyArray.Length == 0)
            { return resultList; }

            foreach (DataRow row in dt.Rows)
            {
                t = new T();
                for (int i = 0; i < propertyArray.Length; i++)
                {
                    if (!propertyArray[i].CanWrite) continue;

                    columnName = propertyArray[i].Name;
                    if (!dt.Columns.Contains(columnName))
                    { continue; }

                    columnVal = UtilForDataTable.GetColumnValObj(row, columnName);
                    UtilForPropertyT.SetPropertyVal(t, propertyArray[i], columnVal);
                }
                resultList.Add(t);
            }
            return resultList;
        }
        #endregion

        #region NoMapper ToDataTable
        /// <summary>
        /// 不进行数据库映射 (isNull 实体类 转 DataTable 中 的结构。虚拟的 DataTable)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        private static DataTable ToDataTableNullNoMapper<T>()
        {
            PropertyInfo[] propertyArray = UtilForPropertyT.GetPropertyArray<T>();
            if (propertyArray == null || propertyArray.Length == 0)
            { return null; }

            DataTable dt = new DataTable();
            for (int i = 0; i < propertyArray.Length; i++)
            {
                // Creates one untyped (string) column per property, named after it.
                // ToDataTableNoMapper assigns the dictionary keys GetPropertyDic returns with
                // openCustomAttribute false into these columns by name.
                dt.Columns.Add(propertyArray[i].Name);
            }
            return dt;
        }

        /// <summary>
        /// 不进行数据库映射 (实体类 转 DataTable)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        private static DataTable ToDataTableNoMapper<T>(T t) where T : class, new()
        {
            DataTable dt = ToDataTableNullNoMapper<T>();
            Dictionary<string, string> dic = UtilForDictionary.GetPropertyDic<T>(t, false, false);
            if (dic == null || dic.Count == 0)
            { return dt; }

            DataRow row = dt.NewRow();
            foreach (KeyValuePair<string, string> item in dic)
            {
                row[item.Key] = item.Value;
            }
            dt.Rows.Add(row);

            return dt;
        }

        /// <summary>
        /// 不进行数据库映射 (list 实体类 集合 转 DataTable)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="list"></param>
        /// <returns></returns>
        private static DataTable ToDataTableNoMapper<T>(List<T> list) where T : class, new()
        {
            // A List<T> argument binds to this overload rather than the IEnumerable<T> one below.
            // It therefore gets string columns filled from dictionaries, not typed columns.
            DataTable dt = ToDataTableNullNoMapper<T>();
            if (list == null || list.Count == 0)
            { return dt; }

            Dictionary<string, string> dic = null;
            DataRow row = null;

            for (int i = 0; i < list.Count; i++)
            {
                dic = UtilForDictionary.GetPropertyDic<T>(list[i], false, false);
                if (dic == null || dic.Count == 0)
                { continue; }

                row = dt.NewRow();
                foreach (KeyValuePair<string, string> item in dic)
                {
                    row[item.Key] = item.Value;
                }
                dt.Rows.Add(row);
            }

            return dt;
        }

        /// <summary>
        /// 不进行数据库映射 (实体类 集合 转 DataTable)
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="collection"></param>
        /// <returns></returns>
        private static DataTable ToDataTableNoMapper<T>(IEnumerable<T> collection) where T : class, new()
        {
            PropertyInfo[] propertyArray = UtilForPropertyT.GetPropertyArray<T>();
            DataTable table = new DataTable();
            // Here each column takes its property's own type, so values are stored as the objects
            // read from the properties, without the string conversion the other table builders
            // use.
            table.Columns.AddRange(propertyArray.Select(p => new DataColumn(p.Name, p.PropertyType)).ToArray());

            if (collection.Count() > 0)
            {
                for (int i = 0; i < collection.Count(); i++)
                {
                    ArrayList tempList = new ArrayList();
                    // Values are collected in propertyArray order, the same order the columns were
                    // added in, so LoadDataRow places each value in its property's column.
                    foreach (PropertyInfo pi in propertyArray)
                    {
                        if (pi == null) { continue; }
                        object obj = pi.GetValue(collection.ElementAt(i), null);
                        tempList.Add(obj);
                    }
                    object[] array = tempList.ToArray();
                    table.LoadDataRow(array, true); // 加载行 true 保留原始值，false 保留更改
                }
            }
            return table;
        }
        #endregion
        #endregion
    }
}

/*
 * Maps a class and its public instance properties to database table and column names by reading
 * custom attributes through reflection. GetClassObj resolves the table name. ToPropertyObj turns
 * one property into a PropertyObj with its current value, column name and key and column flags,
 * and GetPropertyObjList runs it over the array from UtilForPropertyT.GetPropertyArray.
 * GetPropertyDic and GetKeyColumnObj both build on that list: the first makes a name-to-text
 * dictionary and the second picks the key column. Attributes are recognised by their type name
 * after the RENBEDOR.Core.Common. prefix is removed.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 数据库 映射 工具类
    /// </summary>
    public static class UtilForDbMapper
    {
        #region 类名和数据库表名 映射

        /// <summary>
        /// 获取类名
        /// </summary>
        public static string GetClassName<T>()
        {
            var tClass = typeof(T);
            // Type.Name has no namespace, and for a generic class it keeps the arity suffix, e.g.
            // List`1.
            return tClass.Name;
        }

        /// <summary>
        /// 获取 对象 对应的数据库表名
        /// </summary>
        public static string GetDbTableName<T>()
        {
            var classObj = GetClassObj<T>();
            // Falls back to the class name when the class has no DbTable attribute.
            return classObj.DbTableName;
        }
        #endregion

        #region 对象所有属性 映射 字段列表
        /// <summary>
        /// 获取所有基本属性【属性名称 =》 属性值】
        /// </summary>
        public static Dictionary<string, string> GetPropertyDic<T>(T t, bool openCustomAttribute = true, bool containNotDbProperty = false) where T : class, new()
        {
            var dic = new Dictionary<string, string>();
            var arrays = GetPropertyObjList(t, openCustomAttribute);
            // GetPropertyObjList never returns null, so a type with no public properties gives an
            // empty dictionary.
            if (arrays == null || arrays.Count == 0) return dic;
            var key = "";
            var val = "";
            for (int i = 0; i < arrays.Count; i++)
            {
                // With attributes on, keys are column names (the DbColumn value or the property
                // name). With attributes off, keys are plain property names and every property is
                // included.
                key = openCustomAttribute ? arrays[i].DbColumnName : arrays[i].PropertyName;
                // A null property value becomes an empty string; any other value uses its own
                // ToString.
                val = UtilForParse.ToString(arrays[i].PropertyValue);
                // When two properties map to the same key, the first one in property order wins.
                if (dic.ContainsKey(key)) continue;
                // Properties marked IsNotDbColumn are left out unless containNotDbProperty is set.
                // This flag has no effect when attributes are off.
                if (openCustomAttribute && !arrays[i].IsDbColumn && !containNotDbProperty) continue;
                dic.Add(key, val);
            }
            return dic;
        }
        #endregion

        /// <summary>
        /// 获取数据库表名属性
        /// </summary>
        public static ClassObj GetClassObj<T>()
        {
            var tClass = typeof(T);
            var classObj = new ClassObj();
            classObj.ClassName = tClass.Name;
            classObj.DbTableName = classObj.ClassName;

            //自定义属性值
            var arrays = tClass.GetCustomAttributes(true);
            // Passing true to GetCustomAttributes also collects attributes inherited from base
            // classes.
            if (arrays == null || arrays.Length == 0) return classObj;
            string attributeName = string.Empty;
            const string prefixStr = "RENBEDOR.Core.Common.";
            for (int i = 0; i < arrays.Length; i++)
            {
                // Object.ToString on an attribute yields its full type name unless overridden, so
                // stripping the prefix leaves e.g. DbTable. Attributes from other namespaces keep
                // their prefix and never match.
                attributeName = arrays[i].ToString();
                attributeName = attributeName.Replace(prefixStr, "");

                if (attributeName.Equals("DbTable"))
                {
                    var attribute = arrays[i] as DbTable;
                    // If more than one DbTable attribute is found, the last one read sets the
                    // name.
                    classObj.DbTableName = attribute.DbTableName;
                }
            }
            return classObj;
        }
        #region 获取属性信息列表
        /// <summary>
        /// 获取属性信息列表
        /// </summary>
        public static List<PropertyObj> GetPropertyObjList<T>(T t, bool openCustomAttribute = true) where T : class, new()
        {
            var list = new List<PropertyObj>();
            // A null instance is replaced by a new T so property values can still be read; they
            // are then whatever T's constructor sets.
            if (t == null) t = new T();

            var arrays = UtilForPropertyT.GetPropertyArray<T>();
            if (arrays == null || arrays.Length == 0) return list;

            PropertyObj propertyObj = null;
            for (int i = 0; i < arrays.Length; i++)
            {
                // The array position is stored as PropertyIndex, so it matches the array order
                // from GetPropertyArray and can be used with the index overload of
                // UtilForPropertyT.SetPropertyVal.
                propertyObj = ToPropertyObj(t, arrays[i], i, openCustomAttribute);
                if (propertyObj != null) list.Add(propertyObj);
            }
            return list;
        }
        #endregion

        #region 属性信息 =》 KeyColumnObj
        /// <summary>
        /// 把属性信息 转换成 KeyColumnObj
        /// </summary>
        public static KeyColumnObj GetKeyColumnObj<T>(T t) where T : class, new()
        {
            // Attributes are always read here, so DbKey, DbColumn and IsNotDbColumn all take
            // effect.
            var propertyObjs = GetPropertyObjList(t, true);
            if (propertyObjs == null || propertyObjs.Count == 0) return null;

            // First choice is the first property flagged IsDbKey.
            var item = propertyObjs.Find(c => c.IsDbKey);
            if (item != null)
            {
                return new KeyColumnObj()
                {
                    KeyPropertyName = item.PropertyName,
                    KeyDbColumnName = item.DbColumnName,
                    KeyPropertyValue = item.PropertyValue
                };
            }

            // Fallback is the first property whose column name is exactly KeyID or KeyId, compared
            // case-sensitively. This catches key properties that have no attributes at all, which
            // ToPropertyObj never flags as keys.
            var keyColumnList = GetKeyDbColumnList();
            item = propertyObjs.Find(c => keyColumnList.Contains(c.DbColumnName));
            if (item != null)
            {
                return new KeyColumnObj()
                {
                    KeyPropertyName = item.PropertyName,
                    KeyDbColumnName = item.DbColumnName,
                    KeyPropertyValue = item.PropertyValue
                };
            }
            // With no flagged key and no KeyID or KeyId column, there is no key and null is
            // returned.
            return null;
        }
        #endregion

        #region PropertyObj
        /// <summary>
        /// 源属性信息 转换成 PropertyObj
        /// </summary>
        public static PropertyObj ToPropertyObj<T>(T t, PropertyInfo info, int infoIndex, bool openCustomAttribute = true) where T : class, new()
        {
            if (info == null) return null;

            //带自定义 和 不带自定义属性
            var item = new PropertyObj();
            item.PropertyName = info.Name;
            // The value is read once, at conversion time; later changes to t are not reflected in
            // this PropertyObj.
            item.PropertyValue = info.GetValue(t, null);
            item.DbColumnName = info.Name;
            // Defaults before any attribute is applied: the column name equals the property name,
            // the property is not a key, and it is a column.
            item.IsDbKey = false;
            item.IsDbColumn = true;
            item.PropertyIndex = infoIndex;
            item.PropertyInfo = info;

            //不带自定义属性
            var arrays = openCustomAttribute ? info.GetCustomAttributes(true) : null;
            string attributeName = string.Empty;
            // With openCustomAttribute off, or with no attributes, the defaults stand, so a
            // property named KeyID is not flagged as a key here.
            if (arrays == null || arrays.Length == 0) return item;
            var keyColumnList = GetKeyDbColumnList();
            for (int i = 0; i < arrays.Length; i++)
            {
                attributeName = arrays[i].ToString();
                attributeName = attributeName.Replace("RENBEDOR.Core.Common.", "");

                // The branches are exclusive for each attribute. A DbColumn attribute only renames
                // the column. Any other attribute sets the key flag if it is DbKey or if the
                // column name at that point is KeyID or KeyId, so attribute order decides which
                // name is tested. IsNotDbColumn takes effect only when neither key test holds.
                if (attributeName.Equals("DbColumn"))
                    item.DbColumnName = (arrays[i] as DbColumn).DbColumnName;
                else if (attributeName.Equals("DbKey") ||
                         keyColumnList.Contains(item.DbColumnName)) item.IsDbKey = true;
                else if (attributeName.Equals("IsNotDbColumn")) item.IsDbColumn = false;
            }
            return item;
            #endregion
        }

        /// <summary>
        /// 获取可以为关键字的 数据字段列表
        /// </summary>
        private static List<string> GetKeyDbColumnList()
        {
            // Exact spellings; the callers match them with List.Contains, which is case-sensitive.
            return new List<string>()
            {
                "KeyID",
                "KeyId"
            };
        }
    }
}

/*
 * Reflection helpers that list a type's public instance properties and read or write their values.
 * The setters find a property by reference, by array index or by name. They then convert the
 * incoming value by the property's type code through GetPropertyValParseBy before assigning it.
 * GetPropertyDic forwards to UtilForDbMapper, which itself uses GetPropertyArray from here.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Reflection;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 类型 => 类型属性
    /// </summary>
    public static class UtilForPropertyT
    {
        #region 设置类型属性值
        /// <summary>
        /// 【类型 => 属性】 设置类型属性值
        /// </summary>
        public static void SetPropertyVal<T>(T t, PropertyInfo info, object propertyVal)
        {
            // A null target or property, or a property without a setter, leaves the object
            // unchanged.
            if (t == null || info == null) return;
            if (!info.CanWrite) return;

            //属性类型
            var typeFullName = info.PropertyType.FullName;
            var typeCode = UtilForType.GetTypeCode(typeFullName);
            // Null or empty input becomes null, strings are trimmed, and Int32 and Decimal values
            // are parsed. Values for other types are assigned unconverted.
            var propertyValParse = GetPropertyValParseBy(typeCode, propertyVal);
            info.SetValue(t, propertyValParse, null);
        }

        /// <summary>
        /// 【类型 => 属性】 设置类型属性值
        /// </summary>
        public static void SetPropertyVal<T>(T t, PropertyInfo[] arrays, int propertyIndex, object propertyVal)
        {
            if (arrays == null || arrays.Length == 0) return;
            // An out-of-range index, including -1 from a failed name lookup, does nothing.
            if (propertyIndex < 0 || propertyIndex >= arrays.Length) return;
            SetPropertyVal(t, arrays[propertyIndex], propertyVal);
        }

        /// <summary>
        /// 【类型 => 属性】 设置类型属性值
        /// </summary>
        public static void SetPropertyVal<T>(T t, PropertyInfo[] arrays, string propertyName, object propertyVal)
        {
            // The name lookup is exact and case-sensitive, so "name" does not find a property
            // called Name.
            var i = GetPropertyIndex(arrays, propertyName);
            SetPropertyVal(t, arrays, i, propertyVal);
        }
        #endregion

        #region 获取类型属性值

        /// <summary>
        /// 【类型 => 属性】 获取类型属性值
        /// </summary>
        public static object GetPropertyVal<T>(PropertyInfo info, T t)
        {
            // Passing null as the index arguments reads an ordinary, non-indexed property.
            var propertyVal = info.GetValue(t, null);
            return propertyVal;
        }

        /// <summary>
        /// 【类型 => 属性】 获取类型属性值
        /// </summary>
        public static string GetPropertyFullName<T>(PropertyInfo info)
        {
            var typeFullName = info.PropertyType.FullName;
            return typeFullName;
        }

        /// <summary>
        /// 【类型 => 属性】 获取类型属性值
        /// </summary>
        public static TypeCode GetPropertyTypeCode<T>(PropertyInfo info)
        {
            var typeFullName = info.PropertyType.FullName;
            return UtilForType.GetTypeCode(typeFullName);
        }

        /// <summary>
        /// 【类型 => 属性】 获取类型属性值
        /// </summary>
        public static Type GetPropertyType<T>(PropertyInfo info)
        {
            var typeFullName = info.PropertyType.FullName;
            return UtilForType.GetType(typeFullName);
        }
        #endregion

        #region 属性相关
        /// <summary>
        /// 获取属性的索引 位置
        /// </summary>
        public static int GetPropertyIndex(PropertyInfo[] arrays, string propertyName)
        {
            if (arrays == null || arrays.Length == 0 || string.IsNullOrEmpty(propertyName)) return -1;
            // Returns the first property with exactly that name, or -1 when none matches.
            return arrays.ToList().FindIndex(c => c.Name.Equals(propertyName));
        }

        /// <summary>
        /// 获取 类型 的 公共的 实例属性（具有增删改查权限）
        /// </summary>
        public static PropertyInfo[] GetPropertyArray<T>()
        {
            // The array includes inherited public properties as well as read-only and write-only
            // ones. Reflection does not guarantee a fixed order, so an index is only meaningful
            // against the same array it came from.
            var arrays = typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public);
            return arrays;
        }
        #endregion

        /// <summary>
        /// 属性字符串 => 属性值
        /// </summary>
        public static object GetPropertyValParseBy(TypeCode typeCode, object propertyVal)
        {
            var propertyValStr = UtilForParse.ToString(propertyVal);
            // Null, or text that is empty after ToString, returns null for every type code.
            // Whitespace-only text is not empty and goes on to the type checks.
            if (string.IsNullOrEmpty(propertyValStr)) return null;

            // For Int32 and Decimal, unparseable text becomes 0 rather than null, so "abc" sets an
            // int property to 0.
            if (typeCode == TypeCode.String) return UtilForParse.ToStringTrim(propertyVal);
            else if (typeCode == TypeCode.Int32) return UtilForParse.ToInt(propertyVal);
            else if (typeCode == TypeCode.Decimal) return UtilForParse.ToDecimal(propertyVal);
            else return propertyVal;
        }

        #region 获取所有基本属性
        /// <summary>
        /// 获取所有基本属性【属性名称 =》 属性值】
        /// </summary>
        public static Dictionary<string, string> GetPropertyDic<T>(T t, bool openCustomAttribute = true, bool containNotDbProperty = false) where T : class, new()
        {
            // Same result as UtilForDbMapper.GetPropertyDic called with the same flags.
            return UtilForDbMapper.GetPropertyDic(t, openCustomAttribute, containNotDbProperty);
        }
        #endregion
    }
}

/*
 * Maps a type-name string to a System Type by substring search, reports whether the string names a
 * Nullable wrapper, and derives a TypeCode from either a string or a Type. GetTypeCode(string)
 * chains GetType(string) into GetTypeCode(Type), so unrecognised names come back as
 * TypeCode.String.
 */
using System;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 类型工具类
    /// </summary>
    public static class UtilForType
    {
        /// <summary>
        ///  根据字符串得到 类型 (类型的空格用英文的句号 省略，进行处理)
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static Type GetType(string str)
        {
            // str must not be null. Matching uses Contains and the first hit wins, so
            // "System.Nullable`1[System.DateTime]" yields DateTime. "System.UInt16" does not
            // contain "System.Int16", so the signed and unsigned tests do not clash. A string
            // mentioning System.String anywhere resolves to string.
            if (str.Contains("System.String"))
            {
                return typeof(string);
            }
            else if (str.Contains("System.DateTime"))
            {
                return typeof(DateTime);
            }
            else if (str.Contains("System.Decimal"))
            {
                return typeof(Decimal);
            }
            else if (str.Contains("System.Double"))
            {
                return typeof(double);
            }
            else if (str.Contains("System.Int16"))
            {
                return typeof(Int16);
            }
            else if (str.Contains("System.UInt16"))
            {
                return typeof(UInt16);
            }
            else if (str.Contains("System.Int32"))
            {
                return typeof(Int32);
            }
            else if (str.Contains("System.UInt32"))
            {
                return typeof(UInt32);
            }
            else if (str.Contains("System.Int64"))
            {
                return typeof(Int64);
            }
            else if (str.Contains("System.UInt64"))
            {
                return typeof(UInt64);
            }
            else if (str.Contains("System.Single"))
            {
                return typeof(Single);
            }
            else if (str.Contains("System.Byte"))
            {
                return typeof(Byte);
            }
            // Any name not listed above, such as System.Boolean or System.SByte, falls back to
            // string.
            return typeof(string);
        }

        /// <summary>
        /// 是否可空类型
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNullable(string str)
        {
            // True for wrapped names such as "System.Nullable`1[System.Int32]", which GetType maps
            // to plain Int32. A caller needs both calls to recover a nullable type.
            return str.Contains("System.Nullable");
        }

        public static TypeCode GetTypeCode(string str)
        {
            Type t = GetType(str);
            // For example "System.Int64" gives TypeCode.Int64, and "System.Guid" falls back to
            // string and gives TypeCode.String.
            return GetTypeCode(t);
        }

        public static TypeCode GetTypeCode(Type type)
        {
            return Type.GetTypeCode(type);
        }
    }
}

/*
 * Lenient conversions from objects and strings to string, int, double, decimal and bool. Most of
 * them catch failures and return a caller-supplied default. The object overloads first turn the
 * value into text with ToString and then reuse the string overloads, which parse with the standard
 * TryParse methods. The rounding helpers are built on Math.Round. TryParse(TypeCode, ...)
 * dispatches to the typed parsers so list code can convert to a type chosen at runtime.
 */
using System;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 类型转换帮助类
    /// </summary>
    public static class UtilForParse
    {
        #region string
        /// <summary>
        /// 转换为 字符串
        /// </summary>
        public static string ToString(object obj, string defaultVal = "")
        {
            try
            {
                // A null object gives defaultVal, and an exception thrown by the object's ToString
                // is caught and also gives defaultVal.
                return obj == null ? defaultVal : obj.ToString();
            }
            catch (Exception e)
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// 转换为 字符串
        /// </summary>
        public static string ToStringTrim(object obj, string defaultVal = "")
        {
            try
            {
                // Same as ToString, but with leading and trailing whitespace removed from the
                // text.
                return obj == null ? defaultVal : obj.ToString().Trim();
            }
            catch (Exception e)
            {
                return defaultVal;
            }
        }
        #endregion

        #region int
        /// <summary>
        /// 转换为 整形
        /// </summary>
        public static int ToInt(object obj, int defaultVal = 0)
        {
            // Null becomes an empty string, which fails to parse and so returns defaultVal.
            string str = ToString(obj);
            return ToInt(str, defaultVal);
        }

        /// <summary>
        /// 转换为 整形
        /// </summary>
        public static int ToInt(string str, int defaultVal = 0)
        {
            try
            {
                int num = 0;
                // int.TryParse accepts surrounding whitespace and a sign, but not a decimal point
                // or a thousands separator, so "12.5" and "1,000" return defaultVal.
                if (int.TryParse(str, out num)) return num;
                return defaultVal;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }
        #endregion int

        #region double
        /// <summary>
        /// 转换为 双精度
        /// </summary>
        public static double ToDouble(object obj, double defaultVal = 0)
        {
            string str = ToString(obj);
            return ToDouble(str, defaultVal);
        }

        /// <summary>
        /// 转换为 双精度
        /// </summary>
        public static double ToDouble(string str, double defaultVal = 0)
        {
            try
            {
                double num = 0;
                // double.TryParse uses the current culture's number format, so the decimal
                // separator follows that culture.
                if (double.TryParse(str, out num)) return num;
                return defaultVal;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// 转换为 双精度（对数值 取小数点后几位）
        /// </summary>
        public static double ToDoubleWithBitCount(object obj, int bitCount, double defaultVal = 0)
        {
            double val = ToDouble(obj, defaultVal);
            return ToDoubleWithBitCount(val, bitCount);
        }

        /// <summary>
        /// 转换为 双精度（对数值 取小数点后几位）
        /// </summary>
        public static double ToDoubleWithBitCount(string str, int bitCount, double defaultVal = 0)
        {
            double val = ToDouble(str, defaultVal);
            return ToDoubleWithBitCount(val, bitCount);
        }

        /// <summary>
        /// 两数相除 转成新双精度（对数值 取小数点后几位）
        /// 比如：5/3=1.666，取2位，即1.67 
        /// </summary>
        public static double ToDoubleWithBitCount(string strNum1, string strNum2, int bitCount, double defaultVal = 0)
        {
            // Empty input, or a literal "0" on either side, returns 0 rather than defaultVal.
            // Unparseable text is replaced by defaultVal and still used in the division.
            if (string.IsNullOrEmpty(strNum1) || string.IsNullOrEmpty(strNum2)) return 0;
            if (strNum1.Equals("0") || strNum2.Equals("0")) return 0;

            double num1 = ToDouble(strNum1, defaultVal);
            double num2 = ToDouble(strNum2, defaultVal);
            // Example: "5" and "3" with bitCount 2 give 1.666..., which rounds to 1.67.
            return ToDoubleWithBitCount(num1, num2, bitCount, defaultVal);
        }

        /// <summary>
        /// 两数相除 转成新双精度（对数值 取小数点后几位）
        /// 比如：5/3=1.666，取2位，即1.67 
        /// </summary>
        public static double ToDoubleWithBitCount(double valNum1, double valNum2, int bitCount, double defaultVal = 0)
        {
            // A zero on either side returns 0, which also keeps the division from running with a
            // zero divisor.
            if (valNum1 == 0 || valNum2 == 0) return 0;
            var val = valNum1 / valNum2;
            return ToDoubleWithBitCount(val, bitCount);
        }

        /// <summary>
        /// 转换为 双精度（对数值 取小数点后几位）
        /// </summary>
        public static double ToDoubleWithBitCount(double val, int bitCount)
        {
            // Math.Round rounds halves to the even digit, so 0.125 with bitCount 2 gives 0.12. A
            // bitCount outside 0 to 15 throws ArgumentOutOfRangeException.
            return Math.Round(val, bitCount);
        }

        /// <summary>
        /// 把 浮点数 小数点 左边的值 转换为字符串
        /// 比如  1.23 => "1"
        /// </summary>
        public static string GetDoubleLeftVal(double val)
        {
            // The cast truncates toward zero, so -1.7 gives "-1".
            int i = (int)val;
            return i.ToString() ?? "";
        }

        /// <summary>
        /// 浮点数 小数点右边的 值 转换为字符串
        /// 比如  1.23 => "23"
        /// </summary>
        public static string GetDoubleRightVal(double val, int? bitCount = null)
        {
            var valOld = val.ToString() ?? "";
            int i = (int) val;
            // Removes the integer part plus a "." as found in ToString; text with no "." (a whole
            // number, or a culture with a comma separator) gives "". Example: 1.23 gives "23", and
            // 1.0 prints as "1", giving "".
            var valRight = valOld.Contains(".") ? valOld.Replace(i + ".", "") : "";
            // Pads with trailing zeros up to bitCount but never shortens. For example, 1.5 with 3
            // gives "500", and 1.2345 with 2 still gives "2345".
            if(bitCount.HasValue && bitCount.HasValue) valRight = valRight.PadRight(bitCount.Value, '0');
            return valRight;
        }
        #endregion double

        #region decimal
        /// <summary>
        /// 转换为 decimal
        /// </summary>
        public static decimal ToDecimal(object obj, decimal defaultVal = 0M)
        {
            string str = ToString(obj);
            return ToDecimal(str, defaultVal);
        }

        /// <summary>
        /// 转换为 decimal
        /// </summary>
        public static decimal ToDecimal(string str, decimal defaultVal = 0M)
        {
            try
            {
                decimal num = 0M;
                // decimal.TryParse also follows the current culture's number format.
                if (decimal.TryParse(str, out num)) return num;
                return defaultVal;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }

        /// <summary>
        /// 转换为 decimal（对数值 取小数点后几位）
        /// </summary>
        public static decimal ToDecimalWithBitCount(object obj, int bitCount, decimal defaultVal = 0M)
        {
            decimal val = ToDecimal(obj, defaultVal);
            // Decimal rounding also rounds halves to even, so 2.345 with bitCount 2 gives 2.34.
            // bitCount must be from 0 to 28.
            return Math.Round(val, bitCount);
        }

        /// <summary>
        /// 转换为 decimal（对数值 取小数点后几位）
        /// </summary>
        public static decimal ToDecimalWithBitCount(string str, int bitCount, decimal defaultVal = 0M)
        {
            decimal val = ToDecimal(str, defaultVal);
            return Math.Round(val, bitCount);
        }

        /// <summary>
        /// 转换为 decimal（对数值 取小数点后几位）
        /// </summary>
        public static decimal ToDecimalWithBitCount(decimal val, int bitCount)
        {
            return Math.Round(val, bitCount);
        }

        #endregion decimal

        #region bool
        /// <summary>
        /// 转换为 Bool类型
        /// </summary>
        public static bool ToBool(object obj, bool defaultVal = false)
        {
            string str = ToString(obj);
            return ToBool(str, defaultVal);
        }

        /// <summary>
        /// 转换为 Bool类型
        /// 注意：输入 y,Yes,True 或 1 时 ，返回 true
        /// </summary>
        public static bool ToBool(string str, bool defaultVal = false)
        {
            try
            {
                // Only null or empty text returns defaultVal.
                if (string.IsNullOrEmpty(str)) return defaultVal;
                // Upper-casing lets "y", "Yes" and "true" match. "是" has no case and is unchanged,
                // and "1" is compared on the original text.
                var str1 = str.ToUpper();

                //返回True
                if (str1.Equals("Y") || str1.Equals("YES") || str1.Equals("TRUE") || str1.Equals("是") || str.Equals("1"))
                    return true;
                // Any other non-empty text gives false whatever defaultVal is, so "no" returns
                // false even when defaultVal is true.
                return false;
            }
            catch (Exception)
            {
                return defaultVal;
            }
        }
        #endregion bool

        #region object(泛型转换)
        /// <summary>
        /// object(TypeCode) => 源 object 数据
        /// </summary>
        public static bool TryParse(TypeCode typeCode, object obj, out object objOut)
        {
            bool isSuccess = false;
            objOut = null;
            // String, Char and Object always report success. For Char, objOut stays null.
            if (typeCode == TypeCode.String || typeCode == TypeCode.Char || typeCode == TypeCode.Object)
            {
                isSuccess = true;
                // String goes through ToString, so null becomes an empty string. Object passes the
                // input through as it is.
                if (typeCode == TypeCode.String) objOut = ToString(obj);
                else if (typeCode == TypeCode.Object) objOut = obj;
            }
            else if (typeCode == TypeCode.Int32)
                isSuccess = TryParseInt(obj, out objOut);
            else if (typeCode == TypeCode.Int64)
            {
                long numLong = 0;
                isSuccess = long.TryParse(ToStringTrim(obj, ""), out numLong);
                // objOut holds 0 when parsing fails, so only isSuccess tells a real 0 from a
                // failure.
                objOut = numLong;
            }
            else if (typeCode == TypeCode.Double)
                isSuccess = TryParseDouble(obj, out objOut);
            else if (typeCode == TypeCode.Decimal)
                isSuccess = TryParseDecimal(obj, out objOut);
            // Any other type code, such as Boolean or DateTime, returns false with objOut null.
            return isSuccess;
        }

        /// <summary>
        /// object(string类型) => 源 object 数据（int类型）
        /// </summary>
        public static bool TryParseInt(object obj, out object objOut)
        {
            // The input is trimmed before parsing. On failure objOut is still set, to a boxed 0,
            // so callers must check the return value.
            var str = ToStringTrim(obj, "");
            var num = 0;
            var isSuccess = int.TryParse(str, out num);

            objOut = num;
            return isSuccess;
        }
        /// <summary>
        /// object(string类型) => 源 object 数据（decimal类型）
        /// </summary>
        public static bool TryParseDecimal(object obj, out object objOut)
        {
            // Same pattern as TryParseInt: on failure objOut is a boxed 0M.
            var str = ToStringTrim(obj, "");
            decimal num = 0M;
            var isSuccess = decimal.TryParse(str, out num);

            objOut = num;
            return isSuccess;
        }
        /// <summary>
        /// object(string类型) => 源 object 数据（double类型）
        /// </summary>
        public static bool TryParseDouble(object obj, out object objOut)
        {
            // Same pattern as TryParseInt, parsing with the current culture's double format.
            var str = ToStringTrim(obj, "");
            double num = 0;
            var isSuccess = double.TryParse(str, out num);

            objOut = num;
            return isSuccess;
        }
        #endregion
    }
}

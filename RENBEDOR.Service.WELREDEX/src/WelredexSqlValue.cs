/*
 * Escapes a value for a single-quoted SQL string literal, used wherever these services build SQL
 * by concatenation.
 */
namespace RENBEDOR.Service.WELREDEX
{
    internal static class WelredexSqlValue
    {
        /// <summary>
        /// 转义拼接到SQL字符串常量中的值
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static string Escape(string value)
        {
            // Null and empty come back unchanged.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }
            // Backslashes and single quotes are doubled: O'Neil becomes O''Neil and a\b becomes
            // a\\b.
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}

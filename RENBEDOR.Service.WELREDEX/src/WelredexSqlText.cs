/*
 * Doubles backslashes and single quotes so values can sit inside quoted SQL literals.
 */
namespace RENBEDOR.Service.WELREDEX
{
    internal static class WelredexSqlText
    {
        public static string Escape(string value)
        {
            if (value == null) return null;
            return value.Replace("\\", "\\\\").Replace("'", "''");
        }
    }
}

using System;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Sqlserver 列类型映射
    /// </summary>
    internal class SqlServerColumnTypeMap: IColumnTypeMapImp
    {
        /// <summary>
        /// A length of -1 gives the type with (max) for character and binary types, otherwise
        /// varchar(max); oldColumnType must not be null.
        /// </summary>
        public override string GetColumnType(string oldColumnType, string columnLength)
        {
            string upperStr = oldColumnType.ToUpper();

            if (columnLength.Equals("-1"))
            {
                if (upperStr.Contains("CHAR") || upperStr.Contains("BINARY"))
                {
                    return string.Format("{0}(max)", oldColumnType);
                }
                return "varchar(max)";
            }

            // Any type containing CHAR or BINARY gets its length, e.g. nvarchar with 50 gives nvarchar(50);
            // other types drop the length.
            if (upperStr.Contains("CHAR") || upperStr.Contains("BINARY"))
            {
                return string.Format("{0}({1})", oldColumnType, columnLength);
            }
            return string.Format("{0}", oldColumnType);
        }
    }
}

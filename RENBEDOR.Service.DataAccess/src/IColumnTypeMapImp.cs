/*
 * Builds one column-definition fragment for create-table SQL. The order is name, then type, then
 * the optional primary-key, identity, default and nullability parts, each preceded by a space.
 * GetColumnType is the virtual hook for provider type mapping; this base version returns the type
 * unchanged.
 */
using System.Text;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    internal class IColumnTypeMapImp : IColumnTypeMap
    {
        public static IColumnTypeMapImp GetInstance()
        {
            return UtilForSingletonT<IColumnTypeMapImp>.Instance;
        }

        /// <summary>
        /// 获取ColumnType 
        /// </summary>
        /// <param name="oldColumnType"></param>
        /// <param name="columnLength"></param>
        /// <returns></returns>
        public virtual string GetColumnType(string oldColumnType,string columnLength)
        {
            // The base mapping is the identity: ("varchar", "50") gives "varchar", with the length
            // dropped.
            return oldColumnType;
        }

        /// <summary>
        /// 获取ColumnJoinStr 
        /// </summary>
        /// <param name="columnName"></param>
        /// <param name="columnType"></param>
        /// <param name="columnLength"></param>
        /// <param name="isNull"></param>
        /// <returns></returns>
        public virtual string GetColumnJoinStr(string columnName, string columnType, string columnLength, string primaryKeyStr, string identityStr, string defaultStr, bool isNull)
        {
            // true maps to "NULL" and false to "NOT NULL", so the bool overload always appends a
            // nullability part.
            var isNullStr = isNull ? "NULL" : "NOT NULL";
            return GetColumnJoinStr(columnName, columnType, columnLength, primaryKeyStr,identityStr, defaultStr, isNullStr);
        }

        /// <summary>
        /// Example: ("Id", "int", "", "primary key", "", "0", "NOT NULL") gives "Id int primary key
        /// default 0 NOT NULL"; the empty identity part is skipped.
        /// </summary>
        public string GetColumnJoinStr(string columnName, string columnType, string columnLength, string primaryKeyStr, string identityStr,string defaultStr, string isNullStr)
        {
            if (string.IsNullOrEmpty(columnName))
            {
                // A missing name yields an empty fragment rather than null.
                return "";
            }
            var sb = new StringBuilder();
            sb.AppendFormat("{0}", columnName);
            // This method is not virtual, but it calls the virtual hook, so a subclass's type
            // mapping is used here.
            var columnTypeStr = GetColumnType(columnType, columnLength);
            // The type part is appended even when empty, which leaves a trailing space after the
            // name.
            sb.AppendFormat(" {0}", columnTypeStr);
            if (!string.IsNullOrEmpty(primaryKeyStr))
            {
                sb.AppendFormat(" {0}", primaryKeyStr);
            }
            if (!string.IsNullOrEmpty(identityStr))
            {
                sb.AppendFormat(" {0}", identityStr);
            }
            if (!string.IsNullOrEmpty(defaultStr))
            {
                sb.AppendFormat(" default {0}", defaultStr);
            }
            if (!string.IsNullOrEmpty(isNullStr))
            {
                sb.AppendFormat(" {0}", isNullStr);
            }
            return sb.ToString();
        }
    }
}

/*
 * Maps source column type names onto SQLite column types by upper-cased substring tests, whose
 * order decides the result. GetColumnType produces a full type text with length where needed,
 * GetColumnTypeAA reduces a type text to one of four names, and GetColumnLength pulls the length
 * out of a VARCHAR definition.
 */
using System;
using System.Data.Common;
using System.Linq;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 数据库字段类型映射
    /// <para>日期：2019-04-30</para>
    /// </summary>
    internal class SQLiteColumnTypeMap : IColumnTypeMapImp
    {
        /// <summary>
        /// 获取字段数据类型
        /// </summary>
        public override string GetColumnType(string oldColumnType, string columnLength)
        {
            // oldColumnType must not be null, since ToUpper is called on it directly.
            string dataType = oldColumnType.ToUpper();

            if (dataType.Contains("CHAR"))
            {
                // Any type containing CHAR keeps its original spelling plus the given length, so
                // ("nvarchar", "50") gives "nvarchar(50)".
                return string.Format("{0}({1})", oldColumnType, columnLength);
            }
            else if (dataType.Contains("INT"))
            {
                // INT matches INTEGER, BIGINT, SMALLINT and similar names, all becoming INTEGER.
                return "INTEGER";
            }
            else if (dataType.Contains("FLOAT") || dataType.Contains("DOUBLE") || dataType.Contains("DECIMAL"))
            {
                return "REAL";
            }
            else if (dataType.Contains("DATETIME"))
            {
                // DATETIME must be tested before DATE, because "DATETIME" also contains "DATE".
                return "DATETIME";
            }
            else if (dataType.Contains("DATE"))
            {
                return "DATE";
            }
            else
            {
                // Unrecognised types such as TEXT fall back to VARCHAR with the given length, e.g.
                // "VARCHAR(255)".
                return string.Format("{0}({1})", "VARCHAR", columnLength);
            }
        }

        /// <summary>
        /// Needs the exact word INTEGER, so "BIGINT" or "INT" falls through to defaultType;
        /// "varchar(50)" gives "VARCHAR".
        /// </summary>
        private string GetColumnTypeAA(string str, string defaultType = "Varchar")
        {
            try
            {
                if (string.IsNullOrEmpty(str)) { return defaultType; }
                string str2 = str.ToUpper();
              
                if (str2.Contains("VARCHAR")) { return "VARCHAR"; }
                if (str2.Contains("INTEGER")) { return "INTEGER"; }
                if (str2.Contains("REAL")) { return "REAL"; }
                if (str2.Contains("DATETIME")) { return "DATETIME"; }
                return defaultType;
            }
            catch (Exception ex)
            {
                return "Varchar";
            }
        }

        private string GetColumnLength(string str, string defaultLength = "255")
        {
            try
            {
                if (string.IsNullOrEmpty(str)) { return defaultLength; }
                string str2 = str.ToUpper();
                if (str2.Contains("VARCHAR")) 
                { 
                  // Strips the word and the brackets, so "varchar(50)" gives "50" and a bare
                  // "VARCHAR" gives an empty string.
                  str2 = str2.Replace("VARCHAR", "").Replace("(", "").Replace(")", "") ;
                    return str2;
                }
                // INTEGER, REAL and DATETIME carry no length and return an empty string; any other
                // text gets defaultLength, "255" unless given.
                if (str2.Contains("INTEGER")) { return ""; }
                if (str2.Contains("REAL")) { return ""; }
                if (str2.Contains("DATETIME")) { return ""; }
                return defaultLength;
            }
            catch (Exception ex)
            {
                return defaultLength;
            }
        }
    }
}

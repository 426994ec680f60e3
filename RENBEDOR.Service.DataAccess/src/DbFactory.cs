/*
 * Maps a connection name to a database provider and returns the provider-specific implementation
 * of each data-access role: the DB helper and the top, exist, structure, structure-SQL,
 * create-table-SQL, alter-column and column-type-map objects. Every factory method follows the
 * same path. GetConnName fills an empty name from the DefaultDbName app setting. GetDatabaseType
 * reads the provider string for that name and maps it to a DatabaseType. A chain of checks then
 * picks the class. GetProviderName chooses where the provider string comes from: the config file's
 * connection strings or the shared CommonStatic.appDatabaseList.
 */
using System;
using System.Configuration;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;

// 设备服务(007)的带参数查询经 DbFactory 取设备库的连接
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("RENBEDOR.Service.GalnoVia")]

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Holds no state of its own. Each provider-specific object is newly constructed on every call,
    /// while the fallbacks come from each base class's GetInstance.
    /// </summary>
    internal class DbFactory
    {
        /// <summary>
        /// 获取DBHelper实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IDbHelper GetDBHelper(string connName = "")
        {
            // Resolve an empty name to the default connection before the type lookup, so the type
            // and the caller refer to the same connection.
            connName = GetConnName(connName);
            // An unrecognised or empty provider maps to Sqlserver, so a connection name missing
            // from the database list still yields a SqlServerDbHelper here.
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteDbHelper();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerDbHelper();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleDbHelper();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MySqlDbHelper();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessDbHelper();
            }
            // Among the values GetDatabaseType produces, only GBase reaches this line. Unlike the
            // other factory methods, this one returns null here rather than a base instance.
            return null;
        }

        /// <summary>
        /// 获取TOP实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static ITopImp GetTopInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteTop();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerTop();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleTop();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlTop();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessTop();
            }
            // A GBase connection falls through to the instance from ITopImp.GetInstance.
            return ITopImp.GetInstance();
        }

        /// <summary>
        /// 获取Exist实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IExistImp GetExistInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteExist();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerExist();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleExist();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlExist();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessExist();
            }
            // For GBase the base IExistImp answers: it probes tables and columns with "where 0 =
            // 1" queries and reports functions and procedures as absent.
            return IExistImp.GetInstance();
        }

        /// <summary>
        /// 获取数据结构实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IStructImp GetStructInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteStruct();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerStruct();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleStruct();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlStruct();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessStruct();
            }
            // A GBase connection gets the instance from IStructImp.GetInstance.
            return IStructImp.GetInstance();
        }

        /// <summary>
        /// 获取数据结构SQL实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IStructSqlImp GetStructSqlInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteStructSql();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerStructSql();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleStructSql();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlStructSql();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessStructSql();
            }
            // A GBase connection gets the instance from IStructSqlImp.GetInstance.
            return IStructSqlImp.GetInstance();
        }

        /// <summary>
        /// 获取CreateTableSql操作对象实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static ICreateTableSqlImp GetCreateTableSqlInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteCreateTableSql();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerCreateTableSql();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleCreateTableSql();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlCreateTableSql();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessCreateTableSql();
            }
            // The base ICreateTableSqlImp returns null from GetCreateTableSql, so create-table SQL
            // for a GBase connection comes back null.
            return ICreateTableSqlImp.GetInstance();
        }

        /// <summary>
        /// 获取AlterColumn操作对象实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IAlterColumnImp GetAlterColumnInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteAlterColumn();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerAlterColumn();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleAlterColumn();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlAlterColumn();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessAlterColumn();
            }
            // The base IAlterColumnImp returns null for every add, update and delete, list or
            // single column.
            return IAlterColumnImp.GetInstance();
        }

        /// <summary>
        /// 获取ColumnTypeMap操作对象实例
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static IColumnTypeMapImp GetColumnTypeMapInstance(string connName = "")
        {
            connName = GetConnName(connName);
            var dType = GetDatabaseType(connName);
            if (dType == DatabaseType.SQLite)
            {
                return new SQLiteColumnTypeMap();
            }
            if (dType == DatabaseType.Sqlserver)
            {
                return new SqlServerColumnTypeMap();
            }
            if (dType == DatabaseType.Oracle)
            {
                return new OracleColumnTypeMap();
            }
            if (dType == DatabaseType.MySql)
            {
                return new MysqlColumnTypeMap();
            }
            if (dType == DatabaseType.Access)
            {
                return new AccessColumnTypeMap();
            }
            // The base IColumnTypeMapImp passes column types through unchanged and ignores the
            // length.
            return IColumnTypeMapImp.GetInstance();
        }

        /// <summary>
        /// 获取数据连接名
        /// </summary>
        /// <returns></returns>
        public static string GetConnName(string connName = "")
        {
            // Only a null or empty name triggers the fallback; a whitespace name is returned as
            // given.
            if (string.IsNullOrEmpty(connName))
            {
                // The DefaultDbName app setting supplies the default connection name, with an
                // empty string passed as the fallback value.
                connName = UtilForAppConfig.GetAppSettingVal("DefaultDbName", "");
            }
            return connName;
        }

        /// <summary>
        /// 根据连接名connName，获取数据库类型 
        /// </summary>
        /// <param name="connName"></param>
        /// <returns></returns>
        public static DatabaseType GetDatabaseType(string connName = "")
        {
            connName = GetConnName(connName);
            // Uppercasing makes the match case-insensitive: "MySql" becomes "MYSQL" and maps to
            // DatabaseType.MySql. The comparison is otherwise exact, so a value such as
            // "System.Data.SqlClient" matches none of the names below.
            var providerName = GetProviderName(connName).ToUpper();
            if (providerName.Equals("SQLSERVER"))
            {
                return DatabaseType.Sqlserver;
            }

            if (providerName.Equals("ORACLE"))
            {
                return DatabaseType.Oracle;
            }

            if (providerName.Equals("SQLITE"))
            {
                return DatabaseType.SQLite;
            }

            if (providerName.Equals("MYSQL"))
            {
                return DatabaseType.MySql;
            }

            if (providerName.Equals("ACCESS"))
            {
                return DatabaseType.Access;
            }

            // GBase is recognised here, but no factory method above has a GBase branch. GBase
            // connections therefore get the base fallbacks, or null from GetDBHelper.
            if (providerName.Equals("GBASE"))
            {
                return DatabaseType.GBase;
            }

            // Any provider string not listed above is treated as SQL Server. This includes the
            // empty string returned for an unknown connection name.
            return DatabaseType.Sqlserver;
        }

        /// <summary>
        /// 获取DataProvider
        /// </summary>
        /// <returns></returns>
        private static string GetProviderName(string connName = "")
        {
            connName = GetConnName(connName);

            // There are two sources. If the DbConnSource setting is exactly "appConfig"
            // (case-sensitive), or the connection is named "MainDB", the provider comes from the
            // config file's connectionStrings entry. Otherwise it comes from the shared
            // application database list.
            if (UtilForAppConfig.GetAppSettingVal("DbConnSource", "").Equals("appConfig") || connName.Equals("MainDB"))
            {
                // ConfigurationManager.ConnectionStrings[name] returns null for a name that is not
                // in the file, so in that case reading ProviderName here throws a
                // NullReferenceException.
                return ConfigurationManager.ConnectionStrings[connName].ProviderName;
            }

            // CommonStatic.appDatabaseList is shared static state; this method only reads it.
            var AppDatabaseList = CommonStatic.appDatabaseList;
            if (AppDatabaseList == null || AppDatabaseList.Count == 0)
            {
                // When no list is loaded (null or empty), every name is treated as SQLite.
                return "SQLITE";
            }
            // Find returns the first entry whose ConnectionName equals the name exactly, compared
            // case-sensitively.
            var appDB = AppDatabaseList.Find(c => c.ConnectionName.Equals(connName));
            if (appDB == null)
            {
                // An unknown name yields an empty provider, which GetDatabaseType maps to
                // Sqlserver.
                return string.Empty;
            }
            return appDB.ProviderName;
        }
    }
}

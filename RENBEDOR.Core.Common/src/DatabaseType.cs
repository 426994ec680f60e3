using System;

namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum DatabaseType
    {
        /// <summary>
        /// SqlSever数据库
        /// </summary>
        [Enum("sqlserver数据库")]
        Sqlserver,
        /// <summary>
        /// Oracle数据库
        /// </summary>
        [Enum("Oracle数据库")]
        Oracle,
        /// <summary>
        /// MySql数据库
        /// </summary>
        [Enum("MySql数据库")]
        MySql,
        /// <summary>
        /// Access数据库
        /// </summary>
        [Enum("Access数据库")]
        Access,
        /// <summary>
        /// SqlLite数据库
        /// </summary>
        [Enum("SQLite数据库")]
        SQLite,
        /// <summary>
        /// GBase数据库
        /// </summary>
        [Enum("GBase数据库")]
        GBase
    }
}

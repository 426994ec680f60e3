using System;

namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 数据库对象类型
    /// </summary>
    public enum DatabaseObject
    {
        /// <summary>
        /// 表
        /// </summary>
        [Enum("数据表")]
        Table = 0,
        /// <summary>
        /// 行
        /// </summary>
        [Enum("数据行")]
        Row = 1,
        /// <summary>
        /// 列
        /// </summary>
        [Enum("数据列")]
        Column = 2,
        /// <summary>
        /// 视图
        /// </summary>
        [Enum("视图")]
        View = 3,
        /// <summary>
        /// 函数
        /// </summary>
        [Enum("函数")]
        Function = 4,
        /// <summary>
        /// 触发器
        /// </summary>
        [Enum("触发器")]
        Trigger = 5,
        /// <summary>
        /// 存储过程
        /// </summary>
        [Enum("存储过程")]
        Procedure = 6
    }
}

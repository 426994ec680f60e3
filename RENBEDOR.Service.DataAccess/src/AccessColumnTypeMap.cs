using System.Data.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 数据库字段类型映射
    /// <para>日期：2019-04-30</para>
    /// </summary>
    internal class AccessColumnTypeMap : IColumnTypeMapImp
    {
    }
}

using RENBEDOR.Core.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// SqlServer top查询 功能接口实现
    /// </summary>
    internal class SqlServerTop: ITopImp
    {
    }
}

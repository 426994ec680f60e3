using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取AccessDB建表语句
    /// </summary>
    internal class AccessCreateTableSql : ICreateTableSqlImp
    {
    }
}

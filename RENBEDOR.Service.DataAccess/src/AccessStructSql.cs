namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取AccessDB结构执行语句
    /// </summary>
    internal class AccessStructSql : IStructSqlImp
    {
    }
}

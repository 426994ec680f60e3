namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取MysqlDB结构执行语句
    /// </summary>
    internal class MysqlStructSql : IStructSqlImp
    {
    }
}

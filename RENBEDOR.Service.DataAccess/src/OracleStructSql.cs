namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取OracleDB结构执行语句
    /// </summary>
    internal class OracleStructSql : IStructSqlImp
    {
    }
}

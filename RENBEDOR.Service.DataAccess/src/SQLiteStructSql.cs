namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 获取SQLiteDB结构执行语句
    /// </summary>
    internal class SQLiteStructSql : IStructSqlImp
    {
    }
}

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// Top查询对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class AccessTop : ITopImp
    {
    }
}

using System.Data.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 字段操作实现对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class OracleAlterColumn : IAlterColumnImp
    {
    }
}

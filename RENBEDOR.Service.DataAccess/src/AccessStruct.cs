using System.Data.Common;

namespace RENBEDOR.Service.DataAccess
{
    /// <summary>
    /// 结构操作实现对象
    /// <para>日期：2021-04-30</para>
    /// </summary>
    internal class AccessStruct : IStructImp
    {
    }
}

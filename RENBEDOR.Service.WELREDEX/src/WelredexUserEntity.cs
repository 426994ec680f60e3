using RENBEDOR.Service.CommonAshx;

namespace RENBEDOR.Service.WELREDEX
{
    /// <summary>
    /// 用户实体类
    /// </summary>
    public class WelredexUserEntity : BaseUserEntity
    {

    }
}

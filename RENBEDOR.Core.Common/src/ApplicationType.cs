namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 应用类型
    /// </summary>
    public enum ApplicationType
    {
        /// <summary>
        /// Win窗体应用
        /// </summary>
        WinForm,

        /// <summary>
        /// Windows服务应用
        /// </summary>
        WindowsService
    }
}

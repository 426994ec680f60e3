namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 参数类型
    /// </summary>
    public enum ParamType
    {
        /// <summary>
        /// Xml
        /// </summary>
        Xml,
        /// <summary>
        /// Json
        /// </summary>
        Json
    }
}

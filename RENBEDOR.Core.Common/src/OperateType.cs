namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 操作方式
    /// </summary>
    public enum OperateType
    {
        /// <summary>
        /// 添加
        /// </summary>
        Insert,
        /// <summary>
        /// 更新
        /// </summary>
        Update,
        /// <summary>
        /// 移除（删除）
        /// </summary>
        Delete,
        /// <summary>
        /// 保存
        /// </summary>
        Save,
        /// <summary>
        /// 新建
        /// </summary>
        Create,
        /// <summary>
        /// 查询
        /// </summary>
        Search
    }
}

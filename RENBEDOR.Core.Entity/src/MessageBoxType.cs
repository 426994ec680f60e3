namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// MessageBox弹窗类型
    /// </summary>
    public enum MessageBoxType
    {
        /// <summary>
        /// 普通
        /// </summary>
        Normal,
        /// <summary>
        /// 保存(添加,修改)成功
        /// </summary>
        SaveSuccess,
        /// <summary>
        /// 保存(添加,修改)失败
        /// </summary>
        SaveFail,
        /// <summary>
        /// 删除成功
        /// </summary>
        DeleteSuccess,
        /// <summary>
        /// 删除失败
        /// </summary>
        DeleteFail,
        /// <summary>
        /// 确定要删除吗
        /// </summary>
        QuestionDelete,
        /// <summary>
        /// 确定要删除选中的多行记录吗
        /// </summary>
        QuestionDeleteMany,
        /// <summary>
        /// 没有选择行
        /// </summary>
        ZeroSelectedRows,
    }
}

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用服务
    /// </summary>
    public class AppServicesForm
    {
        /// <summary>
        /// KeyID
        /// </summary>
        public string KeyID { get; set; }

        /// <summary>
        /// DLL名称
        /// </summary>
        public string DllName { get; set; }

        /// <summary>
        /// 命名空间
        /// </summary>
        public string NameSpace { get; set; }

        /// <summary>
        /// 类名称
        /// </summary>
        public string ClassName { get; set; }

        /// <summary>
        /// 方法名
        /// </summary>
        public string MethodName { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public string State { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// 排序索引
        /// </summary>
        public string OrderIndex { get; set; }

        /// <summary>
        /// 执行时间
        /// </summary>
        public string ExecuteSeconds { get; set; }

        /// <summary>
        /// 最后执行时间
        /// </summary>
        public string LastExecuteTime { get; set; }

        /// <summary>
        /// 参数1
        /// </summary>
        public string Param_1 { get; set; }

        /// <summary>
        /// 参数2
        /// </summary>
        public string Param_2{ get; set; }

        /// <summary>
        /// 参数3
        /// </summary>
        public string Param_3 { get; set; }

        /// <summary>
        /// 参数4
        /// </summary>
        public string Param_4 { get; set; }
    }
}

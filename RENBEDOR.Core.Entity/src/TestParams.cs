using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 应用参数
    /// </summary>
    [DbTable("AppParams")]
    public class TestParams
    {
        /// <summary>
        /// 唯一ID
        /// </summary>
        [DbColumn("KeyID")]
        public string TestKeyID { get; set; }

        /// <summary>
        /// 键
        /// </summary>
        [DbColumn("Key")]
        public string TestKey { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        [DbColumn("Value")]
        public string TestValue{ get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remarks { get; set; }

        /// <summary>
        /// 参数类型
        /// </summary>
        public string ParamsType { get; set; }
    }
}

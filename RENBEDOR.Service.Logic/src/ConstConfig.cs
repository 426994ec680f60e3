using System.Linq;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 常量配置
    /// </summary>
    public class ConstConfig
    {
        private static ConstConfig instance;

        /// <summary>
        /// Created on first call without locking; later calls return the same instance.
        /// </summary>
        public static ConstConfig GetInstance()
        {
            if (instance == null)
                instance = new ConstConfig();
            return instance;
        }

        /// <summary>
        /// 所有彩种简称，以";"分隔（来自 StaticEntity.cpTypeList）
        /// </summary>
        public string GetCpTextList_ShortName
        {
            get
            {
                if (StaticEntity.cpTypeList == null)
                    return string.Empty;
                // Null or empty short names are skipped, so names "A", "" and "B" give "A;B" with
                // no empty entry.
                return string.Join(";", StaticEntity.cpTypeList.Select(c => c.ShortName).Where(c => !string.IsNullOrEmpty(c)));
            }
        }
    }
}

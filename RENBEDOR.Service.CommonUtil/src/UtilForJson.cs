using System.Data;
using Newtonsoft.Json;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// JSON 转换（Newtonsoft.Json）
    /// </summary>
    public static class UtilForJson
    {
        /// <summary>
        /// DataTable 转为 JSON 数组，每行一个对象；null 时为 ""
        /// </summary>
        public static string ToJson(DataTable dt)
        {
            if (dt == null)
                return "";
            return JsonConvert.SerializeObject(dt);
        }
    }
}

/*
 * Names the database that every DbEntry call in these services passes.
 */
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexStatic
    {
        /// <summary>
        /// 定制数据库
        /// </summary>
        public const string dbName = "WelredexDB";
    }
}

/*
 * Answers number-plate (rank and number) listing, insertion and deletion, a details query and a
 * password table listing, mostly through the MainDB connection. Before each request is dispatched,
 * ProcessRequest refreshes shared static data through InitBaseService when the stored date is not
 * today or StaticEntity.cpTypeList is empty. The handler methods therefore run after that refresh
 * check. Any exception from the refresh or from dispatch is caught and reported as a failure JSON
 * response with a fixed message.
 */
using System;
using System.Linq;
using System.Web;
using RENBEDOR.Core.Common;
using Newtonsoft.Json;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.GalnoVia;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.Logic;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.CommonAshx;

namespace WebApi_Ashx {
    /// <summary>
    /// 接口处理类
    /// </summary>
    public class RenbedorHandler : BaseHandler {
        /// <summary>
        /// 数据库名称
        /// </summary>
        string connName = "MainDB";

        public override void ProcessRequest(HttpContext context) {
            try {
                // Runs before base.ProcessRequest so the dispatched method sees refreshed static
                // data. If it throws, dispatch is skipped and the failure response is written.
                InitStaticProperty();
                base.ProcessRequest(context);
            } catch (Exception ex) {
                ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// 初始化静态属性
        /// </summary>
        private void InitStaticProperty() {
            // A reload happens when the stored currentDate is empty or differs from today's
            // yyyyMMdd string, or when cpTypeList is null or empty. The null and empty checks come
            // first in each pair so Equals and Count are never called on null.
            string currDateStr = DateTime.Now.ToString("yyyyMMdd");

            if (String.IsNullOrEmpty(CommonStatic.currentDate) ||
                !CommonStatic.currentDate.Equals(currDateStr) ||
                StaticEntity.cpTypeList == null ||
                StaticEntity.cpTypeList.Count == 0) {
                InitBaseService.GetInstance().InitStaticProperty(null, null);
            }
        }

        /// <summary>
        /// 获取号牌列表
        /// </summary>
        /// <param name="context"></param>
        public void GetNumberList(HttpContext context) {
            CpTypeObj typeObj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            // Returns the RankIdStr and Number columns, newest first by NumId. The table name
            // comes from the NumberInfo mapping rather than a literal.
            string sqlStr = string.Format("select RankIdStr,Number from {0} order By NumId desc", UtilForDbMapper.GetDbTableName<NumberInfo>());
            ToJsonResultSql(context, sqlStr, connName);
        }
        /// <summary>
        /// 添加号牌
        /// </summary>
        /// <param name="context"></param>
        public void InsertNumber(HttpContext context) {
            string rankStr = GetParamVal(context, "rank");
            string numberStr = GetParamVal(context, "number");

            CpTypeObj typeObj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            // rank and number are passed as the raw request strings, and the DAL's row count is
            // returned as JSON.
            int rowCount = NumberBaseDAL.GetInstance().Insert(typeObj, rankStr, numberStr);
            ToJsonResultInt(context, rowCount);
        }
        /// <summary>
        /// 删除号牌
        /// </summary>
        /// <param name="context"></param>
        public void DeleteNumber(HttpContext context) {
            string rankStr = GetParamVal(context, "rank");
            // A missing or unparsable rank falls back to 1, the default given to ToInt, so a
            // request without rank deletes by rank 1.
            int rankInt = UtilForParse.ToInt(rankStr, 1);
            string numberStr = GetParamVal(context, "number");
            CpTypeObj typeObj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            int rowCount = NumberBaseDAL.GetInstance().Delete(typeObj, null, null, rankInt);
            ToJsonResultInt(context, rowCount);
        }

        public void GetDetailList(HttpContext context) {
            string singleNumberStr = GetParamVal(context, "singleNumber");
            CpTypeObj typeObj = CpTypeObjService.GetInstance().GetObjByType(CpType.tRank);
            // The full number list is loaded in descending order and passed to GetDetails together
            // with the requested singleNumber. The resulting string is sent as the OK payload.
            var numberShow = NumberBaseDAL.GetInstance().GetNumberList(typeObj, SortType.Desc);
            string resultStr = GetDetailsMainService.GetInstance().GetDetails(numberShow, DetailsType.OneNumIn345, typeObj.Type, singleNumberStr, null, true, true, false, false, true);
            ToJsonResultOk(context, resultStr);
        }

        public void GetPassword(HttpContext context) {
            // Lists every row of tool_password through ToJsonResultSql on the MainDB connection.
            string sqlStr = "select * from tool_password";
            ToJsonResultSql(context, sqlStr, connName);
        }
    }
}

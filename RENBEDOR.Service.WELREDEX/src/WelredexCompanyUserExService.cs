/*
 * Keeps the link rows in proCompanyUserEx that tie a person from the personnel table to a project,
 * keyed by the pair of proId and companyUserId. HandleCompanyUserEx performs an upsert: it counts
 * the rows for the pair, inserts a row when there are none and otherwise updates every row of the
 * pair. It stores the outcome of ExecuteNonQuery in the inherited result field.
 * UpdateCompanyUserEx is the request entry point and reports that field, so it must run after the
 * upsert. WelredexCompanyUserService also calls the upsert when it saves a person together with a
 * project id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexCompanyUserExService : WelredexBaseService
    {
        private static WelredexCompanyUserExService instance;

        public static WelredexCompanyUserExService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexCompanyUserExService();
            }
            return instance;
        }

        string tableName = "proCompanyUserEx";

        private WelredexCompanyUserExService()
        {

        }

        /// <summary>
        /// 处理扩展角色：添加还是移除项目关联；如果已经存在就更新对应数据
        /// </summary>
        /// <param name="proId"></param>
        /// <param name="companyUserId"></param>
        /// <param name="isJoin"></param>
        /// <param name="remark"></param>
        public void HandleCompanyUserEx(string proId,string companyUserId,string isJoin = "Y",string remark = "",string createUserId = "") {
            try {
                // The count decides the branch below. Only the text "0" leads to an insert, and
                // any other count updates the existing rows of the pair.
                sql = "select count(*) from " + tableName + " where proId = '" + EscapeSql(proId) + "' and companyUserId = '" + EscapeSql(companyUserId) + "'";
                string countStr = DbEntry.ExecuteScalar(sql, "WelredexDB");
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("proId", proId); //项目id
                dic.Add("companyUserId", companyUserId); //人员库人员id，该字段唯一确定人员库一个人（企业微信的姓名会变化，不能直接根据姓名确定人员）
                // The remark 不予处理 acts as a marker that leaves the remark column out of the
                // statement, so an update keeps the stored role text. Any other value, including
                // "", is written and replaces the stored text.
                if (!remark.Equals("不予处理")) {
                    dic.Add("remark", remark); //角色
                }
                // Participation is stored as the delete flag in reverse. isJoin "Y" writes
                // isDelete '0', and any other value, such as "N" or "", writes '1', which hides
                // the link from every query that filters on isDelete = '0'.
                dic.Add("isDelete", isJoin.Equals("Y") ? "0" : "1"); //是否参与 是：0 否：1 注意下
                // The update branch also applies the creator and the time, so on an existing pair
                // these columns are overwritten on every call.
                dic.Add("createUserId", createUserId); //这条数据的创建人userId
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
                if (countStr.Equals("0"))
                {
                    sql = GetInsertSQLByDic(dic, tableName);
                } else
                {
                    updateSetStr = GetUpdateSetStrByDic(dic);
                    sql = "update " + tableName + " set " + updateSetStr + " where proId = '" + EscapeSql(proId) + "' and companyUserId = '" + EscapeSql(companyUserId) + "' ";
                }
                result = DbEntry.ExecuteNonQuery(sql, "WelredexDB");
            }catch(Exception) {
                throw;
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateCompanyUserEx(HttpContext context, JObject jsonObj)
        {
            string companyUserId = GetParamVal(context, jsonObj, "companyUserId"); //人员id
            string proId = GetParamVal(context, jsonObj, "proId"); //项目id

            string remark = GetParamVal(context, jsonObj, "remark");//角色 （此处为扩展角色）
            string isJoin = GetParamVal(context, jsonObj, "isJoin");//是否参与 Y：是
            // A request without isJoin is treated as "Y", so by default it adds the person to the
            // project.
            if (string.IsNullOrEmpty(isJoin)) {
                isJoin = "Y";
            }
            string userId = GetUserId(context,jsonObj);
            HandleCompanyUserEx(proId, companyUserId, isJoin, remark, userId);
            // result was set inside HandleCompanyUserEx, so the response reports the rows that the
            // upsert affected.
            ToJsonResultInt(context, result);
        }
    }
}

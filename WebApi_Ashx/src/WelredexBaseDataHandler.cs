/*
 * Returns several lookup lists in one response, loading only the lists the request asks for. Each
 * search* parameter that is non-empty causes its table to be read and serialized with GetJsonStr.
 * Lists that were not requested stay as empty strings, but all eight keys are always added to the
 * dictionary passed to ToJsonResultDic. Errors inside GetBaseData get a failure response from its
 * own catch, and ProcessRequest catches anything else raised during dispatch.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using RENBEDOR.Core.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.WELREDEX;
using RENBEDOR.Service.DataAccess;

namespace WebApi_Ashx {
    /// <summary>
    /// JGZ基本数据处理类
    /// </summary>
    public class WelredexBaseDataHandler : BaseHandler {
        /// <summary>
        /// Used only by the direct product type_1 query; the other lists are read through their
        /// services.
        /// </summary>
        string connName = "WelredexDB";

        public override void ProcessRequest(HttpContext context) {
            try {
                base.ProcessRequest(context);
            } catch (Exception ex) {
                ToJsonResultFail(context, "数据接口执行异常");
            }
        }

        /// <summary>
        /// Only whether each search* parameter is null or empty matters, so any non-empty value,
        /// such as "1", requests that list.
        /// </summary>
        public void GetBaseData(HttpContext context, JObject jsonObj) {
            try {

                string sqlStr = "";

                // dt is reused by every branch, but each branch serializes it immediately, so a
                // later query never changes a list that has already been turned into a string.
                DataTable dt = null;
                WelredexUserEntity userEntity = new WelredexBaseService().GetUserEntity(context, jsonObj);

                String whereStr = "";

                string bridgeKindList = "";
                string searchBridgeKind = GetParamVal(context, jsonObj, "searchBridgeKind");
                if (!string.IsNullOrEmpty(searchBridgeKind)) {
                    // The five lookup tables are read the same way: rows whose isDelete is '0',
                    // ordered by orderNum ascending.
                    dt = WelredexBridgeKindService.GetInstance().GetDataTable("proBridgeKind", "isDelete = '0'", "orderNum", "asc");
                    bridgeKindList = GetJsonStr(dt);
                }

                string bridgeTypeList = "";
                string searchBridgeType = GetParamVal(context, jsonObj, "searchBridgeType");
                if (!string.IsNullOrEmpty(searchBridgeType)) {
                    dt = WelredexBridgeTypeService.GetInstance().GetDataTable("proBridgeType", "isDelete = '0'", "orderNum", "asc");
                    bridgeTypeList = GetJsonStr(dt);
                }

                string areaList = "";
                string searchArea = GetParamVal(context, jsonObj, "searchArea");
                if (!string.IsNullOrEmpty(searchArea)) {
                    dt = WelredexAreaService.GetInstance().GetDataTable("proArea", "isDelete = '0'", "orderNum", "asc");
                    areaList = GetJsonStr(dt);
                }

                string statusMainList = "";
                string searchStatusMain = GetParamVal(context, jsonObj, "searchStatusMain");
                if (!string.IsNullOrEmpty(searchStatusMain)) {
                    dt = WelredexStatusMainService.GetInstance().GetDataTable("proStatusMain", "isDelete = '0'", "orderNum", "asc");
                    statusMainList = GetJsonStr(dt);
                }

                string statusFollowList = "";
                string searchStatusFollow = GetParamVal(context, jsonObj, "searchStatusFollow");
                if (!string.IsNullOrEmpty(searchStatusFollow)) {
                    dt = WelredexStatusFollowService.GetInstance().GetDataTable("proStatusFollow", "isDelete = '0'", "orderNum", "asc");
                    statusFollowList = GetJsonStr(dt);
                }

                string userList = "";
                string searchUser = GetParamVal(context, jsonObj, "searchUser");
                if (!string.IsNullOrEmpty(searchUser)) {
                    // Users are limited to rows with departmentId '1' that are not deleted. The
                    // us. prefix must match an alias in the query GetUserDT runs.
                    whereStr = "1 = 1 and us.departmentId = '1' and us.isDelete = '0'";
                    dt = WelredexUserService.GetInstance().GetUserDT(whereStr);
                    userList = GetJsonStr(dt);
                }

                string productList = "";
                string productTypeOneList = "";
                string searchProduct = GetParamVal(context, jsonObj, "searchProduct");
                // searchProduct fills two lists. The first holds every product row ordered by
                // keyId. The second holds the distinct type_1 values ordered by the smallest keyId
                // in each group, so for example type_1 A with keyIds 3 and 9 and type_1 B with
                // keyId 5 come out as A, then B.
                if (!string.IsNullOrEmpty(searchProduct)) {
                    whereStr = "1 = 1";
                    dt = WelredexProductService.GetInstance().GetDataTable("product", whereStr, "keyId", "asc");
                    productList = GetJsonStr(dt);
                    sqlStr = "select type_1 from product group by type_1 order by min(keyId)";
                    dt = DbEntry.GetDataTable(sqlStr, connName);
                    productTypeOneList = GetJsonStr(dt);
                }

                // Keys are added unconditionally, so the client always receives the same eight
                // fields and must treat an empty string as not requested.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("bridgeKindList", bridgeKindList);
                dic.Add("bridgeTypeList", bridgeTypeList);
                dic.Add("areaList", areaList);
                dic.Add("statusMainList", statusMainList);
                dic.Add("statusFollowList", statusFollowList);
                dic.Add("userList", userList);
                dic.Add("productList", productList);
                dic.Add("productTypeOneList", productTypeOneList);
                ToJsonResultDic(context, dic);
            } catch (Exception ex) {
                // This failure response carries no message, unlike the one written by
                // ProcessRequest.
                ToJsonResultFail(context);
            }
        }
    }
}

/*
 * Keeps the quoted product lines of a project in proProduct, each with quoted and actual price,
 * count and total. Every change that touches at least one row updates the project's last-operate
 * time and then has WelredexProRecordService recompute the project's total, so the project figure
 * follows each line change. Listing joins each line to its product and contract rows.
 */
using RENBEDOR.Service.CommonAshx;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;

namespace RENBEDOR.Service.WELREDEX
{
    public class WelredexProductExService : WelredexBaseService
    {
        private static WelredexProductExService instance = null;
        public static WelredexProductExService GetInstance()
        {
            if (instance == null)
            {
                return new WelredexProductExService();
            }
            return instance;
        }

        /// <summary>
        /// Table of a project's product lines; the product catalogue itself is the product table.
        /// </summary>
        string tableName = "proProduct";

        private WelredexProductExService() { }
        /// <summary>
        /// 更新产品价格
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void UpdateProduct(HttpContext context, JObject jsonObj)
        {
            // An empty keyId means a new line; otherwise keyId names the line that UpdateSql
            // changes.
            string keyId = GetParamVal(context, jsonObj, "keyId");
            bool isEdit = !(string.IsNullOrEmpty(keyId));
            string proId = GetParamVal(context, jsonObj, "proId");
            string productId = GetParamVal(context, jsonObj, "productId");
            string unit_1_Value = GetParamVal(context, jsonObj, "unit_1_Value");
            string unit_2_Value = GetParamVal(context, jsonObj, "unit_2_Value");
            string unit_3_Value = GetParamVal(context, jsonObj, "unit_3_Value");
            string unit_4_Value = GetParamVal(context, jsonObj, "unit_4_Value");
            string productPrice = GetParamVal(context, jsonObj, "productPrice");
            string productCount = GetParamVal(context, jsonObj, "productCount");
            string productSumPrice = GetParamVal(context, jsonObj, "productSumPrice");
            string productPriceFact = GetParamVal(context, jsonObj, "productPriceFact");
            string productCountFact = GetParamVal(context, jsonObj, "productCountFact");
            string productSumPriceFact = GetParamVal(context, jsonObj, "productSumPriceFact");
            string contractId = GetParamVal(context, jsonObj, "contractId");
            string remark = GetParamVal(context, jsonObj, "remark");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            // Quoted values, unit values, contract and remark are written on every save, empty or
            // not, and isDelete is reset to '0'.
            dic.Add("proId", proId);
            dic.Add("productId", productId);
            dic.Add("unit_1_Value", unit_1_Value);
            dic.Add("unit_2_Value", unit_2_Value);
            dic.Add("unit_3_Value", unit_3_Value);
            dic.Add("unit_4_Value", unit_4_Value);
            dic.Add("productPrice", productPrice);
            dic.Add("productCount", productCount);
            dic.Add("productSumPrice", productSumPrice);
            dic.Add("contractId", contractId);
            dic.Add("remark", remark);
            dic.Add("isDelete", "0");
            // A new line stores all three actual figures as sent, even when empty, along with the
            // creator and creation time.
            if (string.IsNullOrEmpty(keyId))
            {
                dic.Add("productPriceFact", productPriceFact);
                dic.Add("productCountFact", productCountFact);
                dic.Add("productSumPriceFact", productSumPriceFact);
                dic.Add("createUserId", GetUserId(context, jsonObj));
                dic.Add("createTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            }
            else
            {
                // On edit an actual figure is written only when non-empty, so a client that omits
                // it keeps the stored value; example: sending only productPriceFact changes the
                // actual price and leaves actual count and total as they were.
                if (!string.IsNullOrEmpty(productPriceFact))
                {
                    dic.Add("productPriceFact", productPriceFact);
                }
                if (!string.IsNullOrEmpty(productCountFact))
                {
                    dic.Add("productCountFact", productCountFact);
                }
                if (!string.IsNullOrEmpty(productSumPriceFact))
                {
                    dic.Add("productSumPriceFact", productSumPriceFact);
                }
            }
            sql = UpdateSql(dic, tableName, keyId, "keyId");

            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            // Timestamp first, then the total recompute, both only when a row changed.
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                //更新项目的总价格
                WelredexProRecordService.GetInstance().UpdateProRecordSumPrice(proId);
                ToJsonResultOk(context);
                return;
            }
            else
            {
                ToJsonResultFail(context);
            }
        }

        public void GetProductList(HttpContext context, JObject jsonObj)
        {
            string proId = GetParamVal(context, jsonObj, "proId");
            string keyId = GetParamVal(context, jsonObj, "keyId");

            // Deleted lines are excluded; proId and keyId filter only when given.
            string whereStr = "1=1 and r.isDelete = '0'";
            if (!string.IsNullOrEmpty(proId))
            {
                whereStr += " and r.proId = '" + WelredexSqlValue.Escape(proId) + "'";
            }
            if (!string.IsNullOrEmpty(keyId))
            {
                whereStr += " and r.keyId = '" + WelredexSqlValue.Escape(keyId) + "'";
            }
            dt = GetProductDT(whereStr);
            ToJsonResultDt(context, dt);
        }

        public void RemoveProduct(HttpContext context, JObject jsonObj)
        {
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");

            // The project id is resolved before the row is deleted, because GetProId receives this
            // table and key; the total recompute after the delete then uses it.
            proId = GetProId(tableName, proId, keyId);

            sql = DeleteSql(tableName, keyId, "keyId");
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            if (result > 0)
            {
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                //更新项目的总价格
                WelredexProRecordService.GetInstance().UpdateProRecordSumPrice(proId);
                ToJsonResultOk(context);
                return;
            }

            ToJsonResultFail(context);

        }


        /// <summary>
        /// 快速更改实际总价格价格
        /// </summary>
        /// <param name="context"></param>
        /// <param name="jsonObj"></param>
        public void SaveSumPriceFact(HttpContext context, JObject jsonObj)
        {
            // Writes just the three actual figures of one line, including empty values, without
            // touching the quoted figures.
            string keyId = GetParamVal(context, jsonObj, "keyId");
            string proId = GetParamVal(context, jsonObj, "proId");
            string productPriceFact = GetParamVal(context, jsonObj, "productPriceFact");
            string productCountFact = GetParamVal(context, jsonObj, "productCountFact");
            string productSumPriceFact = GetParamVal(context, jsonObj, "productSumPriceFact");

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("productPriceFact", productPriceFact);
            dic.Add("productCountFact", productCountFact);
            dic.Add("productSumPriceFact", productSumPriceFact);

            // updateSetStr is an inherited field; GetUpdateSetStrByDic turns the dictionary into
            // the set list.
            updateSetStr = GetUpdateSetStrByDic(dic);

            // Only keyId is escaped here; the set values go through GetUpdateSetStrByDic.
            sql = "update " + tableName + " set " + updateSetStr + " where keyId = '" + WelredexSqlValue.Escape(keyId) + "'";
            result = DbEntry.ExecuteNonQuery(sql, "WelredexDB", "");
            if (result > 0)
            {
                // The project to recompute comes from the request's proId, not from the changed
                // row.
                WelredexProRecordService.GetInstance().UpdateLastOperateTime(proId);
                //更新项目的总价格
                WelredexProRecordService.GetInstance().UpdateProRecordSumPrice(proId);
                ToJsonResultOk(context);
                return;
            }

            ToJsonResultFail(context);

        }

        /// <summary>
        /// 获取项目报价的列表
        /// </summary>
        /// <param name="whereStr"></param>
        /// <returns></returns>
        public System.Data.DataTable GetProductDT(string whereStr)
        {
            try
            {
                // Selects every column of the three joined tables; r.createTime ascending lists
                // lines in the order they were added.
                sql = @"select * from proProduct r
                        left join product p on r.productId = p.keyId
                        left join procontract c on r.contractId = c.keyId
                        where " + whereStr + " order by r.createTime";
                return DbEntry.GetDataTable(sql, "WelredexDB", "");
            }
            catch (Exception ex)
            {
                // Null on any error.
                return null;
            }
        }
    }
}

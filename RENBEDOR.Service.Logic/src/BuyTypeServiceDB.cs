/*
 * Reads and writes the buy-type configuration table, whose name is looked up once from the
 * BuyTypeDB mapping when the single shared instance is built. Insert, Update and Delete pass rows
 * straight to DbEntry. GetWhereStr, GetTable and GetList form a chain that turns a show-in-notice
 * flag into a filter, then a sorted DataTable, then a typed list. GetBeiShu searches a DataTable
 * the caller has already loaded, so it can be called many times without querying again.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 处理买法类型配置信息的逻辑层
    /// </summary>
    public class BuyTypeServiceDB
    {
        /// <summary>
        /// Set only by the constructor; Delete and GetTable use it as the table to query.
        /// </summary>
        private string tableName;

        #region 单例
        private static BuyTypeServiceDB instance = null;

        /// <summary>
        /// Creates the instance on the first call and returns the same one afterwards, so the table
        /// name is looked up only once.
        /// </summary>
        public static BuyTypeServiceDB GetInstance()
        {
            if (instance == null)
            {
                instance = new BuyTypeServiceDB();
            }
            return instance;
        }

        private BuyTypeServiceDB()
        {
            tableName = UtilForDbMapper.GetDbTableName<BuyTypeDB>();
        }
        #endregion

        #region 基本增删改查操作
        /// <summary>
        ///  插入数据
        /// </summary>
        public void Insert(BuyTypeDB info)
        {
            DbEntry.Insert<BuyTypeDB>(info, true, null);
        }

        /// <summary>
        /// 更新  买法类型 配置信息
        /// </summary>
        public void Update(BuyTypeDB info)
        {
            // Rows are matched on KeyID, so info must carry the key of an existing row.
            DbEntry.Update<BuyTypeDB>(info, "KeyID", true, null);
        }
        /// <summary>
        /// 根据keyId 删除
        /// </summary>
        public void Delete(string keyId)
        {
            DbEntry.DeleteByKey(tableName, "KeyID", keyId);
        }
        #endregion

        /// <summary>
        /// 是否只取界面上显示的项
        /// </summary>
        public string GetWhereStr(bool onlyShowInNotice = true)
        {
            // "1=1" lets the optional clause always begin with "and". With the flag off the filter
            // matches every row; with it on the filter is "1=1 and InsertToNotice = '是'".
            string whereStr = "1=1";
            if (onlyShowInNotice)
            {
                whereStr += " and InsertToNotice = '是'";
            }

            return whereStr;
        }

        /// <summary>
        /// 获取表
        /// </summary>
        /// <param name="onlyShowInNotice">是否只取界面上显示的项</param>
        public DataTable GetTable(bool onlyShowInNotice = true)
        {
            string whereStr = GetWhereStr(onlyShowInNotice);

            // Rows come back with the largest numberCount first, and GetList keeps that order.
            return DbEntry.GetDataTableByName(tableName, whereStr, "order by numberCount desc");
        }

        /// <summary>
        /// 获取list
        /// </summary>
        /// <param name="onlyShowInNotice">是否只取界面上显示的项</param>
        public IList<BuyTypeDB> GetList(bool onlyShowInNotice = true)
        {
            DataTable dt = GetTable(onlyShowInNotice);

            return UtilForT.ToList<BuyTypeDB>(dt, true);
        }

        /// <summary>
        /// 获取倍数
        /// </summary>
        public string GetBeiShu(DataTable dtBuyTypeDB, NoticeInfoEx info)
        {
            if (dtBuyTypeDB == null || dtBuyTypeDB.Rows.Count == 0 || info == null)
            {
                return "";
            }
            // Example: BuyTypeIndex 3 and PositionTypeIndex 2 give "TypeIndex = '3' and
            // PositionTypeIndex = '2'". For a kind other than SameData and SingleData, a clause
            // such as " and Details = '10_15'" is added, so only the row for that detail matches.
            string whereStr = string.Format("TypeIndex = '{0}' and PositionTypeIndex = '{1}'"
                , info.BuyTypeIndex
                , info.PositionTypeIndex);
            //比分有下面买法
            if (info.BuyKind != BuyKind.SameData && info.BuyKind != BuyKind.SingleData)
            {
                whereStr += string.Format(" and Details = '{0}'"
                  , info.Details);
            }

            // Select filters the table in memory. When several rows match, only the first row's
            // BeiShu is returned; no match returns "".
            DataRow[] rowArray = dtBuyTypeDB.Select(whereStr);
            if (rowArray == null || rowArray.Length == 0)
            {
                return "";
            }

            return UtilForDataTable.GetColumnVal(rowArray[0], "BeiShu");
        }
    }
}

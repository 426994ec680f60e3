/*
 * Checks that the index numbers stored in every buy-type configuration row, including rows hidden
 * from notices, agree with the indexes other services derive from the row's TypeName. Each of the
 * three checks loads the full list through BuyTypeServiceDB and walks it in order. It stops at the
 * first disagreement and returns a message naming that row's TypeName and Details. A null result
 * means there were no rows or no mismatch. The checks share no state, so they can run in any
 * order.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 检测下标是否正确的工具类
    /// </summary>
    public class CheckIndexService
    {
        #region 单例
        private static CheckIndexService instance = null;

        /// <summary>
        /// Builds the one shared instance on the first call and returns it after that.
        /// </summary>
        public static CheckIndexService GetInstance()
        {
            if (instance == null)
            {
                instance = new CheckIndexService();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// 检测位置下标是否正确
        /// </summary>
        public string CheckPositionIndex()
        {
            // Passing false turns off the InsertToNotice filter, so hidden rows are checked as
            // well.
            IList<BuyTypeDB> buyTypeList = BuyTypeServiceDB.GetInstance().GetList(false);
            if (buyTypeList == null || buyTypeList.Count == 0)
            {
                return null;
            }

            ///位置 以 PositionObjService.GetObj 方法为准
            int idxForButton = 0;
            int idxForDb = 0;
            for (int i = 0; i < buyTypeList.Count; i++)
            {
                // The stored PositionTypeIndex is compared with the index PositionObjService gives
                // for the same TypeName. For example, a stored 2 against a derived 3 stops the
                // loop and reports that row.
                idxForDb = buyTypeList[i].PositionTypeIndex;
                idxForButton = PositionObjService.GetInstance().GetIndexBy(buyTypeList[i].TypeName);
                if (idxForDb != idxForButton)
                {
                    return string.Format("[{0}][{1}]、下标有误", buyTypeList[i].TypeName, buyTypeList[i].Details);
                }
            }

            return null;
        }

        /// <summary>
        /// 买法种类的下表检测
        /// </summary>
        public string CheckBuyKindIndex()
        {
            IList<BuyTypeDB> buyTypeList = BuyTypeServiceDB.GetInstance().GetList(false);
            if (buyTypeList == null || buyTypeList.Count == 0)
            {
                return null;
            }
            //买法种类 以 BuyKindService.GetObj 方法为准
            int idxForButton = 0;
            int? idxForDb = 0;
            BuyKind buyKindTmp;
            for (int i = 0; i < buyTypeList.Count; i++)
			{
                idxForDb = buyTypeList[i].BuyKindIndex;
			    // A row with no BuyKindIndex counts as a mismatch, because there is nothing to
			    // compare with the derived kind.
			    if(idxForDb == null || !idxForDb.HasValue)
                {
                    return string.Format("[{0}][{1}]、下标有误", buyTypeList[i].TypeName, buyTypeList[i].Details);
                }

                buyKindTmp  = BuyKindService.GetInstance().GetBuyKindByTypeName(buyTypeList[i].TypeName);
                // The enum value of the kind derived from TypeName is the index the row is
                // expected to hold.
                idxForButton = (int)buyKindTmp;

                if (idxForDb != idxForButton)
                {
                    return string.Format("[{0}][{1}]、下标有误", buyTypeList[i].TypeName, buyTypeList[i].Details);
                }
			}

            return null;
        }

        /// <summary>
        /// 买法类型的下标检测
        /// </summary>
        public string CheckBuyTypeIndex()
        {
            IList<BuyTypeDB> buyTypeList = BuyTypeServiceDB.GetInstance().GetList(false);
            if (buyTypeList == null || buyTypeList.Count == 0)
            {
                return null;
            }
            //买法种类 以 BuyTypeService.GetObj 方法为准
            int idxForButton = 0;
            int? idxForDb = 0;
            BuyType buyType;
            for (int i = 0; i < buyTypeList.Count; i++)
            {
                idxForDb = buyTypeList[i].TypeIndex;
                // A missing TypeIndex is reported the same way as a wrong one.
                if (idxForDb == null || !idxForDb.HasValue)
                {
                    return string.Format("[{0}][{1}]、下标有误", buyTypeList[i].TypeName, buyTypeList[i].Details);
                }

                buyType = BuyTypeService.GetInstance().GetBuyType(buyTypeList[i].TypeName);
                // The stored TypeIndex must equal the value of the BuyType enum derived from
                // TypeName.
                idxForButton = (int)buyType;

                if (idxForDb != idxForButton)
                {
                    return string.Format("[{0}][{1}]、下标有误", buyTypeList[i].TypeName, buyTypeList[i].Details);
                }
            }

            return null;
        }
    }
}

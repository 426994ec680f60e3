/*
 * Produces predictions for the next draw of one lottery type, or of every type enabled in the
 * configuration, and merges them into one list. StartRanking picks the types. StartRankingBy loads
 * each type's number history in ascending order and passes it to ChanceRankApi_Single, whose
 * results are appended.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class ChanceRankService
    {
        private static ChanceRankService instance;
        public static ChanceRankService GetInstance()
        {
            if (instance == null)
                instance = new ChanceRankService();
            return instance;
        }

        /// <summary>
        /// 开始推送下一期结果
        /// </summary>
        public List<NoticeInfoExMany> StartRanking(CpType? type)
        {
            List<NoticeInfoExMany> allList = new List<NoticeInfoExMany>();
            List<NoticeInfoExMany> currList = new List<NoticeInfoExMany>();

            // A given type is ranked on its own; with no type, the enabled types come from the
            // GrapEntity.OnUsedCpType setting.
            if (type.HasValue)
            {
                currList = this.StartRankingBy(type.Value);
                if (currList != null && currList.Count > 0)
                    allList.AddRange(currList);
            }
            else
            {
                BasicConfigInfo configInfo = BasicConfigService.GetConfigValue();
                List<int> cpTypeList = CpTypeService.GetInstance().UsingType2IntList(configInfo.GrapEntity.OnUsedCpType);
                // No enabled types returns null, while types that all produce nothing return an
                // empty list, so callers must handle both.
                if (cpTypeList == null || cpTypeList.Count == 0)
                    return null;
                CpType cpType = CpType.Null;
                for (int i = 0; i < cpTypeList.Count; i++)
                {
                    cpType = (CpType)cpTypeList[i];
                    currList = this.StartRankingBy(cpType);
                    if (currList != null && currList.Count > 0)
                        allList.AddRange(currList);
                }
            }
            return allList;
        }

        /// <summary>
        /// 预测下一期
        /// </summary>
        private List<NoticeInfoExMany> StartRankingBy(CpType cpType)
        {
            // Keno and Plw yield null, which the caller skips in the same way as an empty history.
            if (cpType == CpType.Keno || cpType == CpType.Plw)
                return null;
            CpTypeObj cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
            List<NumberInfo> numberSrcList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj, SortType.Asc);
            if (numberSrcList == null || numberSrcList.Count == 0)
                return null;
            List<NoticeInfoExMany> list = new List<NoticeInfoExMany>();
            //3、核心预测算法：单数排涌
            List<NoticeInfoExMany> list1 = new List<NoticeInfoExMany>();
            list1 = ChanceRankApi_Single.GetInstance().StartRanking_Single(numberSrcList);
            // A null or empty result from the single algorithm leaves the list empty rather than
            // null.
            if (list1 != null && list1.Count > 0) list.AddRange(list1);
            return list;
        }
    }
}

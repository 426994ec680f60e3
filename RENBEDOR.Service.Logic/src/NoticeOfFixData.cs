/*
 * Produces fixed-number (FixData) alerts. It handles each NumberCountType that has a fixed-type
 * label and picks the configured buy types whose names contain both the FixData label and that
 * count's label. It then reads a space-separated list of candidate numbers from a file under the
 * executable folder. For every candidate, buy type and position id it computes the current miss
 * streak over the draw history, and it builds a notice through GetBasic and GetAppend when the
 * streak reaches that buy type's threshold.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using System;
using System.Collections.Generic;
using System.Linq;
namespace RENBEDOR.Service.Logic
{
    public class NoticeOfFixData : NoticeOfBase
    {
        private static NoticeOfFixData instance;
        public static NoticeOfFixData GetInstance()
        {
            if (instance == null)
            {
                instance = new NoticeOfFixData();
            }
            return instance;
        }
        public List<NoticeInfoDB> GetNotice(List<BuyTypeDB> buyTypeConfigList, List<NumberInfo> numberList)
        {
            // noticeList is an instance field on the shared singleton, so it is reset at the start
            // of every call. The returned list is that same field object.
            this.noticeList = new List<NoticeInfoDB>();
            BuyKind currBuyKind = BuyKind.FixData;
            string specialStrForFix = string.Empty;
            int specialIntForFix = 0;
            string filePath = string.Empty;
            int currentLost = 0;
            // Starting threshold of 5, replaced for each buy type by GetCompareNoticeLost, which
            // also receives 5 as its fallback.
            int compareNoticeLost = 5;
            PositionType currentPositionType = PositionType._2;
            NumberCountType currentNumCount = NumberCountType._2;
            string[] currentPostionIdArray = null;
            string specialStrForCurrBuyKind = TransferService.GetInstance().GetStrForBuyKind(currBuyKind);
            List<BuyTypeDB> buyTypeDBList = buyTypeConfigList.Where(c => c.TypeName.Contains(specialStrForCurrBuyKind)).ToList();
            List<BuyTypeDB> specialBuyTypeDBList = new List<BuyTypeDB>();
            // Returns null, not an empty list, when no configured buy type carries the FixData
            // label. NoticeMainService skips null results.
            if (buyTypeDBList == null || buyTypeDBList.Count == 0)
            {
                return null;
            }
            BuyType currentBuyType;
            //开始遍历所有该种玩法的玩法类
            foreach (var numCountType in Enum.GetValues(typeof(NumberCountType)))
            {
                currentNumCount = (NumberCountType)numCountType;
                specialStrForFix = TransferService.GetInstance().GetStrForFix(currentNumCount);
                // A count is skipped when it has no label, has no matching buy types, or has no
                // candidate file.
                if (string.IsNullOrEmpty(specialStrForFix)) { continue; }
                specialBuyTypeDBList = buyTypeDBList.Where(c => c.TypeName.Contains(specialStrForFix)).ToList();
                if (specialBuyTypeDBList == null || specialBuyTypeDBList.Count == 0)
                {
                    continue;
                }
                specialIntForFix = TransferService.GetInstance().GetIntForFix(currentNumCount);
                // The file is chosen by buy kind, the two-position type and the count's integer,
                // whatever the buy type's own position type is.
                filePath = PathBaseService.GetFilePath(CommonStatic.exeDirPath, currBuyKind, PositionType._2, specialIntForFix.ToString());
                if (!System.IO.File.Exists(filePath)) { continue; }
                string strForLostSort = System.IO.File.ReadAllText(filePath);
                List<string> lostSortList = UtilToBaseService.GetInstance().ToStrList(strForLostSort, " ", false);
                bool isSpecialType = false;
                //遍历文件内容，对于取出的每一行
                for (int i = 0; i < lostSortList.Count; i++)
                {
                    //循环玩法类的具体玩法
                    for (int j = 0; j < specialBuyTypeDBList.Count; j++)
                    {
                        // The position type is taken from the buy type's name, and the thresholds
                        // and position ids follow from it.
                        currentPositionType = TransferService.GetInstance().GetPositionType(specialBuyTypeDBList[j].TypeName);
                        currentPostionIdArray = TransferService.GetInstance().GetPositionIdArray(currentPositionType);
                        compareNoticeLost = GetCompareNoticeLost(specialBuyTypeDBList[j], 5);
                        currentBuyType = TransferService.GetInstance().GetBuyType(currBuyKind, currentPositionType, currentNumCount);
                        // For one-position buy types, candidates that ContainSpecialData flags are
                        // skipped.
                        if (currentPositionType == PositionType._1)
                        {
                            isSpecialType = ContainSpecialData.GetInstance().IsSpecialData(lostSortList[i]);
                            if (isSpecialType)
                            {
                                continue;
                            }
                        }
                        //循环玩法具体的位置
                        for (int k = 0; k < currentPostionIdArray.Length; k++)
                        {
                            // Streak for one candidate at one position id. With a threshold of 5,
                            // a streak of 7 produces a notice and a streak of 4 does not.
                            currentLost = CalcLostMainService.GetInstance().GetCurrentLost(BuyKind.FixData, numberList,
                                currentPostionIdArray[k], lostSortList[i], lostSortList[i]);
                            //当前连续遗漏大于等于关注的遗漏期数时，生成提醒
                            if (currentLost >= compareNoticeLost)
                            {
                                notice = GetBasic(currBuyKind, currentBuyType, numberList, currentLost, lostSortList[i]);
                                // GetAppend receives k, the index of the position id, and can
                                // return null, in which case nothing is added.
                                notice = GetAppend(notice, specialBuyTypeDBList[j], k, currentNumCount);
                                if (notice != null)
                                {
                                    this.noticeList.Add(notice);
                                }
                            }
                        }
                    }
                }
            }
            return this.noticeList;
        }
    }
}

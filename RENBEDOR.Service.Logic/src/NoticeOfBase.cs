/*
 * Base class for the notice builders. It holds the noticeList and notice fields that the builders
 * fill, plus helpers they call in a fixed order. GetCompareNoticeLost chooses the threshold that a
 * current lost value must reach. GetBasic then creates a notice with its kind, type, draw type,
 * lost span, details and a new KeyID. GetAppend adds position and count data from the
 * configuration row.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 提示逻辑入口（拆类搞的，为了类名收缩而已）
    /// </summary>
    public class NoticeOfBase
    {
        /// <summary>
        /// Public working fields that subclasses overwrite on each run, so a singleton's fields
        /// hold only its latest result.
        /// </summary>
        public List<NoticeInfoDB> noticeList;
        public NoticeInfoDB notice;

        /// <summary>
        /// numberList must have at least one entry, because element 0 supplies the draw type and
        /// the end of the lost span. Example: a RankId of 1000 with lostRank 12 gives LostBeginRank
        /// 989 and LostEndRank 1000, which is twelve ranks counting both ends.
        /// </summary>
        public NoticeInfoDB GetBasic(BuyKind buyKind, BuyType buyType, List<NumberInfo> numberList, int lostRank, string details)
        {
            NoticeInfoDB notice = new NoticeInfoDB();

            //购买方式
            BuyKindObj buyKindObj = BuyKindObjService.GetInstance().GetObjByType(buyKind);
            notice.BuyKindIndex = buyKindObj.EnumIndex;
            //买法类型
            BuyTypeObj buyTypeObj = BuyTypeObjService.GetInstance().GetObjByType(buyType);
            notice.BuyTypeIndex = buyTypeObj.EnumIndex;
            notice.BuyTypeText = buyTypeObj.Text;
            //开奖类型
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByIndexStr(numberList[0].TypeIndex);
            notice.CpTypeIndex = cpTypeObj.EnumIndex;
            notice.CpTypeText = cpTypeObj.Text;

            //遗漏
            notice.CurrentLost = lostRank;
            //中奖开始期数
            notice.LostBeginRank = (numberList[0].RankId - lostRank + 1).ToString();
            //中奖结束期数
            notice.LostEndRank = numberList[0].RankId.ToString();

            notice.Details = details;
            // Each notice gets a new GUID string as its KeyID.
            notice.KeyID = Guid.NewGuid().ToString();
            notice.UpdateTime = UtilForDateTime.FormatTime(DateTime.Now, DateType._Date_Standard);

            return notice;
        }

        /// <summary>
        /// 公共扩展的地方（拆分方法，为了逻辑块缩小而已）
        /// </summary>
        public NoticeInfoDB GetAppend(NoticeInfoDB info, BuyTypeDB config, int positionIndex, NumberCountType? numberCountType = null)
        {
            // config.PositionTypeIndex is cast to PositionType and, together with positionIndex,
            // selects the position whose id, name and enum index are copied onto the notice.
            PositionType positionType = (PositionType)config.PositionTypeIndex;
            PositionObj obj = PositionObjService.GetInstance().GetObjBy(positionType, positionIndex);
            info.PositionId = obj.PositionId;
            info.PositionName = obj.PositionName;
            info.PositionTypeIndex = obj.EnumIndex;

            // Calling .Value requires config.NumberCount to be set on the row.
            info.NumberCount = config.NumberCount.Value;
            info.LargestLost = config.LargestLost;
            info.SecondLost = config.SecondLost;

            return info;
        }

        /// <summary>
        /// 取得某类型的告警遗漏值
        /// </summary>
        public int GetCompareNoticeLost(BuyTypeDB config, int defaultNoticeLost)
        {
            int compareNoticeLost = defaultNoticeLost;

            //从配置文件获取过滤等级
            string levelStr = StaticEntity.config.ElseEntity.FilterLevel;
            // An empty level setting keeps the default. Otherwise the first keyword group that
            // matches chooses NormalFilter, BetterFilter or BestFilter, and an unset filter falls
            // back to the default. Example: a level containing 中级 gives 8 when BetterFilter is 8,
            // and gives the default of 5 when BetterFilter is empty.
            if (!string.IsNullOrEmpty(levelStr))
            {
                if (levelStr.Contains("普通") || levelStr.Contains("低级"))
                {
                    compareNoticeLost = config.NormalFilter.HasValue ? config.NormalFilter.Value : defaultNoticeLost;
                }
                else if (levelStr.Contains("大概率") || levelStr.Contains("中级"))
                {
                    compareNoticeLost = config.BetterFilter.HasValue ? config.BetterFilter.Value : defaultNoticeLost;
                }
                else if (levelStr.Contains("高等") || levelStr.Contains("高级") || levelStr.Contains("最佳"))
                {
                    compareNoticeLost = config.BestFilter.HasValue ? config.BestFilter.Value : defaultNoticeLost;
                }
            }
            return compareNoticeLost;
        }
    }
}

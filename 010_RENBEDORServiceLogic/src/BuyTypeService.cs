using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class BuyTypeService
    {
        private static BuyTypeService instance;

        public static BuyTypeService GetInstance()
        {
            if (instance == null)
            {
                instance = new BuyTypeService();
            }

            return instance;
        }

        /// <summary>
        /// Returns an empty string when the enum name is not in the static list.
        /// </summary>
        public string GetDescriptionStr(BuyType buyType)
        {
            string enumName = buyType.ToString();

            var info = StaticEntity.buyTypeList.Find(c => c.EnumName == enumName);

            return info==null ? string.Empty:info.DescriptionStr;
        }

        /// <summary>
        /// Collects every description that contains the kind's key text, so "码" also picks up any
        /// description that has that character.
        /// </summary>
        public List<string> GetBuyTypeList(BuyKind buyKind)
        {
            var list = StaticEntity.buyTypeList;

            string keyStr = BuyKindService.GetInstance().GetKeyStr(buyKind);

            List<string> buyTypeDesList = new List<string>();

            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].DescriptionStr.Contains(keyStr))
                {
                    buyTypeDesList.Add(list[i].DescriptionStr);
                }
            }

            return buyTypeDesList;
        }

        public BuyType GetBuyType(string typeName)
        {
            var info = StaticEntity.buyTypeList.Find(c => c.DescriptionStr == typeName);

            if (info != null)
            {
                // Assumes each entry's EnumIndex is the matching BuyType value.
                return (BuyType)info.EnumIndex;
            }

            // An unknown name falls back to 百位对子, the same result as a real match for that name.
            return BuyType.百位对子;
        }

        /// <summary>
        /// Picks the concrete play from kind, position and group count. Kinds with one fixed play
        /// return at once and ignore position; the rest branch on position, then on group.
        /// </summary>
        public BuyType GetBuyType(BuyKind buyKind, PositionType positionType, NumberCountType? numberCountType)
        {
            if (buyKind == BuyKind.SpanData)
            {
                return BuyType.定位跨度;
            }
            else  if (buyKind == BuyKind.SpecialData)
            {
                return BuyType.总和大小;
            }

            else if (buyKind == BuyKind.MixSpecialData)
            {
                return BuyType.竞猜单双_后四;
            }
            else if (buyKind == BuyKind.MixFixData)
            {
                return BuyType.MixData_Fix;
            }

            else if (buyKind == BuyKind.SpecialFixData)
            {
                return BuyType.SpecialFixData;
            }
           

            // A position that is not listed under a kind falls through to the 百位对子 fallback at the
            // end.
            if (buyKind == BuyKind.SameData)
            {
                if (positionType == PositionType.千位)
                {
                    return BuyType.千位对子;
                }
                else if (positionType == PositionType.百位)
                {
                    return BuyType.百位对子;
                }
                else if (positionType == PositionType.十位)
                {
                    return BuyType.十位对子;
                }
                else if (positionType == PositionType.个位)
                {
                    return BuyType.个位对子;
                }
            }
            else if (buyKind == BuyKind.SingleData)
            {
                if (positionType == PositionType.万位)
                {
                    return BuyType.万位独胆;
                }
                else if (positionType == PositionType.千位)
                {
                    return BuyType.千位独胆;
                }
                else if (positionType == PositionType.百位)
                {
                    return BuyType.百位独胆;
                }
                else if (positionType == PositionType.十位)
                {
                    return BuyType.十位独胆;
                }
                else if (positionType == PositionType.个位)
                {
                    return BuyType.个位独胆;
                }
            }
            else if (buyKind == BuyKind.SumValue)
            {
                if (positionType == PositionType.千位)
                {
                    return BuyType.千位和值大小单双;
                }
                else if (positionType == PositionType.百位)
                {
                    return BuyType.百位和值大小单双;
                }
                else if (positionType == PositionType.十位)
                {
                    return BuyType.十位和值大小单双;
                }
                else if (positionType == PositionType.个位)
                {
                    return BuyType.个位和值大小单双;
                }
            }
            else if (buyKind == BuyKind.SumValueLast)
            {
                if (positionType == PositionType.千位)
                {
                    return BuyType.千位和尾大小单双;
                }
                else if (positionType == PositionType.百位)
                {
                    return BuyType.百位和尾大小单双;
                }
                else if (positionType == PositionType.十位)
                {
                    return BuyType.十位和尾大小单双;
                }
                else if (positionType == PositionType.个位)
                {
                    return BuyType.个位和尾大小单双;
                }
            }

      
            else if (buyKind == BuyKind.MixSingleData)
            {
                // Thousands covers groups one to five, hundreds one to four and tens one to three;
                // a missing or out-of-range group gets that position's "二" play. Other positions
                // drop to the final fallback.
                if (positionType == PositionType.千位)
                {
                    if (numberCountType == NumberCountType.一群)
                    {
                        return BuyType.竞猜独胆_前二;
                    }
                    else if (numberCountType == NumberCountType.二群)
                    {
                        return BuyType.竞猜独胆_前三;
                    }
                    else if (numberCountType == NumberCountType.三群)
                    {
                        return BuyType.竞猜独胆_前四;
                    }
                    else if (numberCountType == NumberCountType.四群)
                    {
                        return BuyType.竞猜独胆_前五;
                    }
                    else if (numberCountType == NumberCountType.五群)
                    {
                        return BuyType.竞猜独胆_前六;
                    }

                    return BuyType.竞猜独胆_前二;
                }
                if (positionType == PositionType.百位)
                {
                    if (numberCountType == NumberCountType.一群)
                    {
                        return BuyType.竞猜独胆_中二;
                    }
                    else if (numberCountType == NumberCountType.二群)
                    {
                        return BuyType.竞猜独胆_中三;
                    }
                    else if (numberCountType == NumberCountType.三群)
                    {
                        return BuyType.竞猜独胆_中四;
                    }
                    else if (numberCountType == NumberCountType.四群)
                    {
                        return BuyType.竞猜独胆_中五;
                    }

                    return BuyType.竞猜独胆_中二;
                }
                if (positionType == PositionType.十位)
                {
                    if (numberCountType == NumberCountType.一群)
                    {
                        return BuyType.竞猜独胆_后二;
                    }
                    else if (numberCountType == NumberCountType.二群)
                    {
                        return BuyType.竞猜独胆_后三;
                    }
                    else if (numberCountType == NumberCountType.三群)
                    {
                        return BuyType.竞猜独胆_后四;
                    }

                    return BuyType.竞猜独胆_后二;
                }
            }
            else if (buyKind == BuyKind.FixData)
            {
                // With no group count given, 码 always maps to 千位一码, whatever the position.
                if (!numberCountType.HasValue)
                {
                    return BuyType.千位一码;
                }

                // Each position starts at a different group: 万位 from 二群, 千位 from 三群 and 百位 from
                // 四群. A group outside a position's range drops to the final fallback.
                if (positionType == PositionType.万位)
                {
                    if (numberCountType == NumberCountType.二群)
                    {
                        return BuyType.竞猜两码_前二;
                    }
                    else if (numberCountType == NumberCountType.三群)
                    {
                        // 万位 with 三群 maps to 千位一码, not to a 竞猜 play.
                        return BuyType.千位一码;
                    }
                    else if (numberCountType == NumberCountType.四群)
                    {
                        return BuyType.竞猜一码_前四;
                    }
                    else if (numberCountType == NumberCountType.五群)
                    {
                        return BuyType.竞猜一码_前五;
                    }
                    else if (numberCountType == NumberCountType.六群)
                    {
                        return BuyType.竞猜一码_前六;
                    }
                }
                else if (positionType == PositionType.千位)
                {
                    if (numberCountType == NumberCountType.三群)
                    {
                        return BuyType.竞猜两码_中二;
                    }
                    else if (numberCountType == NumberCountType.四群)
                    {
                        return BuyType.竞猜两码_中三;
                    }
                    else if (numberCountType == NumberCountType.五群)
                    {
                        return BuyType.竞猜一码_中四;
                    }
                    else if (numberCountType == NumberCountType.六群)
                    {
                        return BuyType.竞猜一码_中五;
                    }
                    else if (numberCountType == NumberCountType.七群)
                    {
                        return BuyType.竞猜一码_中六;
                    }
                }
                else if (positionType == PositionType.百位)
                {
                    if (numberCountType == NumberCountType.四群)
                    {
                        return BuyType.竞猜两码_后二;
                    }
                    else if (numberCountType == NumberCountType.五群)
                    {
                        return BuyType.竞猜两码_后三;
                    }
                    else if (numberCountType == NumberCountType.六群)
                    {
                        return BuyType.竞猜一码_后四;
                    }
                    else if (numberCountType == NumberCountType.七群)
                    {
                        return BuyType.竞猜一码_后五;
                    }
                    else if (numberCountType == NumberCountType.八群)
                    {
                        return BuyType.竞猜一码_后六;
                    }
                }
            }

            // Every combination with no match ends here, so callers cannot tell a failed lookup
            // from 百位对子.
            return BuyType.百位对子;
        }
    }
}

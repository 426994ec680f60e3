/*
 * Resolves concrete BuyType plays from their description text, their enum name, or a kind plus a
 * star position and code count. The text lookups use StaticEntity.buyTypeList. GetBuyTypeList
 * relies on BuyKindService.GetKeyStr to pick every play of a kind by substring match on its
 * description. The three-argument GetBuyType needs no table: it narrows by kind, then position,
 * then count, and any combination it does not list returns SameData_3.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class BuyTypeService
    {
        private static BuyTypeService instance;

        /// <summary>
        /// Created lazily on the first call and shared by every caller afterwards; the class holds
        /// no state of its own.
        /// </summary>
        public static BuyTypeService GetInstance()
        {
            if (instance == null)
            {
                instance = new BuyTypeService();
            }

            return instance;
        }

        /// <summary>
        /// Looks up the description text shown for a play by matching its enum name in
        /// StaticEntity.buyTypeList.
        /// </summary>
        public string GetDescriptionStr(BuyType buyType)
        {
            string enumName = buyType.ToString();

            // EnumName is compared with ==, an ordinal, case-sensitive match on the member name
            // that ToString returned.
            var info = StaticEntity.buyTypeList.Find(c => c.EnumName == enumName);

            // A type with no table entry gives an empty string, not null.
            return info==null ? string.Empty:info.DescriptionStr;
        }

        public List<string> GetBuyTypeList(BuyKind buyKind)
        {
            var list = StaticEntity.buyTypeList;

            // The key is a fragment of a description, for example 对子 for SameData, so every play
            // whose description contains it is collected. A kind that GetKeyStr does not list
            // yields null here, and Contains then throws ArgumentNullException.
            string keyStr = BuyKindService.GetInstance().GetKeyStr(buyKind);

            List<string> buyTypeDesList = new List<string>();

            // Descriptions are returned in table order, and a duplicate in the table would appear
            // twice.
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
            // Unlike GetBuyTypeList, this needs the whole description to match exactly, so a
            // partial name finds nothing.
            var info = StaticEntity.buyTypeList.Find(c => c.DescriptionStr == typeName);

            if (info != null)
            {
                // The cast reads EnumIndex as the numeric value of the BuyType member, so the
                // table's indices must line up with the enum.
                return (BuyType)info.EnumIndex;
            }

            // An unknown name falls back to SameData_3 (三星对子), the same result as a real match for that name.
            return BuyType.SameData_3;
        }

        /// <summary>
        /// numberCountType matters only for MixSingleData and FixData. positionType is ignored for
        /// the five kinds handled first, each of which maps to a single play.
        /// </summary>
        public BuyType GetBuyType(BuyKind buyKind, PositionType positionType, NumberCountType? numberCountType)
        {
            // For example, (SpecialData, any position, any count) returns BuyType.SpecialData
            // straight away.
            if (buyKind == BuyKind.SpanData)
            {
                return BuyType.SpanData;
            }
            else  if (buyKind == BuyKind.SpecialData)
            {
                return BuyType.SpecialData;
            }

            else if (buyKind == BuyKind.MixSpecialData)
            {
                return BuyType.MixData_Special;
            }
            else if (buyKind == BuyKind.MixFixData)
            {
                return BuyType.MixData_Fix;
            }

            else if (buyKind == BuyKind.SpecialFixData)
            {
                return BuyType.SpecialFixData;
            }
           

            // A position that is not listed under a kind falls through to the SameData_3 fallback at the
            // end.
            if (buyKind == BuyKind.SameData)
            {
                // Same-pair plays exist for two to five stars. PositionType._1 finds no branch, so
                // (SameData, _1) returns SameData_3.
                if (positionType == PositionType._2)
                {
                    return BuyType.SameData_2;
                }
                else if (positionType == PositionType._3)
                {
                    return BuyType.SameData_3;
                }
                else if (positionType == PositionType._4)
                {
                    return BuyType.SameData_4;
                }
                else if (positionType == PositionType._5)
                {
                    return BuyType.SameData_5;
                }
            }
            else if (buyKind == BuyKind.SingleData)
            {
                // Single-code plays are the only group in this method that accepts one star,
                // covering positions one to five. For example, (SingleData, _3, null) gives
                // SingleData_3.
                if (positionType == PositionType._1)
                {
                    return BuyType.SingleData_1;
                }
                else if (positionType == PositionType._2)
                {
                    return BuyType.SingleData_2;
                }
                else if (positionType == PositionType._3)
                {
                    return BuyType.SingleData_3;
                }
                else if (positionType == PositionType._4)
                {
                    return BuyType.SingleData_4;
                }
                else if (positionType == PositionType._5)
                {
                    return BuyType.SingleData_5;
                }
            }
            else if (buyKind == BuyKind.SumValue)
            {
                // Sum-value plays cover two to five stars, matching the same-pair group.
                if (positionType == PositionType._2)
                {
                    return BuyType.SumValue_2;
                }
                else if (positionType == PositionType._3)
                {
                    return BuyType.SumValue_3;
                }
                else if (positionType == PositionType._4)
                {
                    return BuyType.SumValue_4;
                }
                else if (positionType == PositionType._5)
                {
                    return BuyType.SumValue_5;
                }
            }
            else if (buyKind == BuyKind.SumValueLast)
            {
                // Sum-tail plays likewise cover two to five stars, so (SumValueLast, _1) reaches
                // the final fallback.
                if (positionType == PositionType._2)
                {
                    return BuyType.SumValueLast_2;
                }
                else if (positionType == PositionType._3)
                {
                    return BuyType.SumValueLast_3;
                }
                else if (positionType == PositionType._4)
                {
                    return BuyType.SumValueLast_4;
                }
                else if (positionType == PositionType._5)
                {
                    return BuyType.SumValueLast_5;
                }
            }

      
            else if (buyKind == BuyKind.MixSingleData)
            {
                // Two stars cover counts two to six, three stars two to five and four stars two to
                // four; a missing or out-of-range count gets that position's two-code play. Other
                // positions drop to the final fallback.
                if (positionType == PositionType._2)
                {
                    // Comparing the nullable count with an enum member is false when the count is
                    // null, so a null count skips every branch and reaches the return below.
                    if (numberCountType == NumberCountType._2)
                    {
                        return BuyType.MixData_Single_2_2;
                    }
                    else if (numberCountType == NumberCountType._3)
                    {
                        return BuyType.MixData_Single_2_3;
                    }
                    else if (numberCountType == NumberCountType._4)
                    {
                        return BuyType.MixData_Single_2_4;
                    }
                    else if (numberCountType == NumberCountType._5)
                    {
                        return BuyType.MixData_Single_2_5;
                    }
                    else if (numberCountType == NumberCountType._6)
                    {
                        return BuyType.MixData_Single_2_6;
                    }

                    // For example, (MixSingleData, _2, _7) matches no branch and returns
                    // MixData_Single_2_2.
                    return BuyType.MixData_Single_2_2;
                }
                // Each position block ends in a return, so these plain if statements behave like
                // else-if and control never falls from one block into the next.
                if (positionType == PositionType._3)
                {
                    if (numberCountType == NumberCountType._2)
                    {
                        return BuyType.MixData_Single_3_2;
                    }
                    else if (numberCountType == NumberCountType._3)
                    {
                        return BuyType.MixData_Single_3_3;
                    }
                    else if (numberCountType == NumberCountType._4)
                    {
                        return BuyType.MixData_Single_3_4;
                    }
                    else if (numberCountType == NumberCountType._5)
                    {
                        return BuyType.MixData_Single_3_5;
                    }

                    return BuyType.MixData_Single_3_2;
                }
                if (positionType == PositionType._4)
                {
                    if (numberCountType == NumberCountType._2)
                    {
                        return BuyType.MixData_Single_4_2;
                    }
                    else if (numberCountType == NumberCountType._3)
                    {
                        return BuyType.MixData_Single_4_3;
                    }
                    else if (numberCountType == NumberCountType._4)
                    {
                        return BuyType.MixData_Single_4_4;
                    }

                    // (MixSingleData, _4, _5) returns MixData_Single_4_2, because four stars stop
                    // at a count of four.
                    return BuyType.MixData_Single_4_2;
                }
            }
            else if (buyKind == BuyKind.FixData)
            {
                // With no count given, 码 always maps to FixData_1_4, whatever the position.
                if (!numberCountType.HasValue)
                {
                    return BuyType.FixData_1_4;
                }

                // Each position starts at a different count: one star from three codes, two stars from
                // four and three stars from five. A count outside a position's range drops to the
                // final fallback.
                if (positionType == PositionType._1)
                {
                    // For example, (FixData, _1, _3) gives FixData_1_3, while (FixData, _1, _8)
                    // matches nothing and returns SameData_3.
                    if (numberCountType == NumberCountType._3)
                    {
                        return BuyType.FixData_1_3;
                    }
                    else if (numberCountType == NumberCountType._4)
                    {
                        return BuyType.FixData_1_4;
                    }
                    else if (numberCountType == NumberCountType._5)
                    {
                        return BuyType.FixData_1_5;
                    }
                    else if (numberCountType == NumberCountType._6)
                    {
                        return BuyType.FixData_1_6;
                    }
                    else if (numberCountType == NumberCountType._7)
                    {
                        return BuyType.FixData_1_7;
                    }
                }
                else if (positionType == PositionType._2)
                {
                    // (FixData, _2, _6) gives FixData_2_6, while a count of three is below this
                    // position's range.
                    if (numberCountType == NumberCountType._4)
                    {
                        return BuyType.FixData_2_4;
                    }
                    else if (numberCountType == NumberCountType._5)
                    {
                        return BuyType.FixData_2_5;
                    }
                    else if (numberCountType == NumberCountType._6)
                    {
                        return BuyType.FixData_2_6;
                    }
                    else if (numberCountType == NumberCountType._7)
                    {
                        return BuyType.FixData_2_7;
                    }
                    else if (numberCountType == NumberCountType._8)
                    {
                        return BuyType.FixData_2_8;
                    }
                }
                else if (positionType == PositionType._3)
                {
                    // (FixData, _3, _9) gives FixData_3_9, the largest count handled.
                    // PositionType._4 and _5 have no block at all for this kind.
                    if (numberCountType == NumberCountType._5)
                    {
                        return BuyType.FixData_3_5;
                    }
                    else if (numberCountType == NumberCountType._6)
                    {
                        return BuyType.FixData_3_6;
                    }
                    else if (numberCountType == NumberCountType._7)
                    {
                        return BuyType.FixData_3_7;
                    }
                    else if (numberCountType == NumberCountType._8)
                    {
                        return BuyType.FixData_3_8;
                    }
                    else if (numberCountType == NumberCountType._9)
                    {
                        return BuyType.FixData_3_9;
                    }
                }
            }

            // Every combination with no match ends here, so callers cannot tell a failed lookup
            // from SameData_3.
            return BuyType.SameData_3;
        }
    }
}

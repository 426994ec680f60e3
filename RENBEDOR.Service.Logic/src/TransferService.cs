/*
 * Acts as a facade for conversions between strings, integers and the enums PositionType, BuyKind,
 * BuyType, NumberCountType and MixSpecialDataType. Some methods translate labels themselves with
 * switch or Contains chains. Others delegate to PositionObjService, BuyKindService,
 * BuyTypeService, PositionIdService or PositionNameService, each through its shared instance.
 * String matching is by substring, so the order of the checks decides which label wins when a name
 * contains several. Access is through a lazily created shared instance.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class TransferService
    {
        #region  单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static TransferService instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static TransferService GetInstance()
        {
            if (instance == null)
            {
                instance = new TransferService();
            }
            return instance;
        }
        #endregion

        #region  转换方法 (String --> Int)

        #region  PositionObj 相关的转换

        /// <summary>
        ///  Transfer to 串
        /// </summary>
        public String GetStrForPositionType(RENBEDOR.Core.Entity.PositionType positionType)
        {
            // The label returned here is the one PathBaseService puts into folder names.
            return PositionObjService.GetInstance().GetStr(positionType);
        }


        /// <summary>
        ///  GetStrForBuyKind 
        ///  下注种类
        /// </summary>
        public String GetStrForBuyKind(BuyKind buyKind)
        {
            // BuyKind converts through its key string, while BuyType converts through its
            // description text, which GetPositionType(BuyType) reads back.
            return BuyKindService.GetInstance().GetKeyStr(buyKind);
        }


        /// <summary>
        ///  GetStrForBuyType 
        ///  投注类型
        /// </summary>
        public string GetStrForBuyType(BuyType buyType)
        {
            return BuyTypeService.GetInstance().GetDescriptionStr(buyType);
        }

        /// <summary>
        ///   【获取混合数据类型】MixSpecialDataType --> 
        ///   Transfer to 串
        /// </summary>
        public String GetStrForMixSpecialDataType(Core.Entity.MixSpecialDataType type)
        {
            // Only the four mix types have labels; any other value gives null.
            // GetMixSpecialDataType maps each label back and also accepts a second spelling for
            // each.
            switch (type)
            {
                case MixSpecialDataType.Mix_Big_Big:
                    return "大大";

                case MixSpecialDataType.Mix_Big_Small:
                    return "大小";

                case MixSpecialDataType.Mix_Single_Single:
                    return "单单";

                case MixSpecialDataType.Mix_Single_Double:
                    return "单双";

                default:
                    return null;
            }
        }


        /// <summary>
        /// GetStrForFix
        /// 复码数量类型转串
        /// </summary>
        /// <returns></returns>
        public String GetStrForFix(Core.Entity.NumberCountType numberCountType)
        {
            // NumberCountType._1 has no case here and returns null, while GetIntForFix maps One
            // to 1. Mix returns the label "混合".
            switch (numberCountType)
            {
                case NumberCountType._2:
                    return "两码";
                case NumberCountType._3:
                    return "三码";
                case NumberCountType._4:
                    return "四码";
                case NumberCountType._5:
                    return "五码";
                case NumberCountType._6:
                    return "六码";
                case NumberCountType._7:
                    return "七码";
                case NumberCountType._8:
                    return "八码";
                case NumberCountType._9:
                    return "九码";
                case NumberCountType._Mix:
                    return "混合";
                default:
                    return null;
            }
        }

        #endregion

        #region  重载方法 


        /// <summary>
        /// GetIntForPosition
        /// </summary>
        /// <param name="typeName"></param>
        /// <returns></returns>
        public int GetIntForPosition(string typeName)
        {
            // Delegates name parsing to PositionObjService.
            return PositionObjService.GetInstance().GetIndexBy(typeName);
        }


        /// <summary>
        ///  GetIntForFix
        ///  复码
        /// </summary>
        public int GetIntForFix(string typeName)
        {
            // Returns 0 when no label matches, and both 两码 and 二码 give 2. 一码 and 混合 are not
            // recognised here, unlike in GetNumberCountType. The first match wins, so a name
            // holding both 三码 and 五码 gives 3.
            int fixCount = 0;
            if (typeName.Contains("两码") || typeName.Contains("二码"))
            {
                fixCount = 2;
            }
            else if (typeName.Contains("三码")) { fixCount = 3; }
            else if (typeName.Contains("四码")) { fixCount = 4; }
            else if (typeName.Contains("五码")) { fixCount = 5; }
            else if (typeName.Contains("六码")) { fixCount = 6; }
            else if (typeName.Contains("七码")) { fixCount = 7; }
            else if (typeName.Contains("八码")) { fixCount = 8; }
            else if (typeName.Contains("九码")) { fixCount = 9; }
            return fixCount;
        }


        /// <summary>
        /// GetIntForFix
        /// 复码
        /// </summary>
        /// <returns></returns>
        public int GetIntForFix(Core.Entity.NumberCountType numberCountType)
        {
            // Maps _1 to _9 onto 1 to 9; _Mix and any other value give 0.
            int fixCount = 0;
            switch (numberCountType)
            {
                case NumberCountType._1: fixCount = 1; break;
                case NumberCountType._2: fixCount = 2; break;
                case NumberCountType._3: fixCount = 3; break;
                case NumberCountType._4: fixCount = 4; break;
                case NumberCountType._5: fixCount = 5; break;
                case NumberCountType._6: fixCount = 6; break;
                case NumberCountType._7: fixCount = 7; break;
                case NumberCountType._8: fixCount = 8; break;
                case NumberCountType._9: fixCount = 9; break;
                default:
                    break;
            }
            return fixCount;
        }

        #endregion

        #region  Transfer BuyKind,. BuyType ( BuyKind, BuyType )

   
        /// <summary>
        /// GetBuyKind
        /// BuyKind 
        /// </summary>
        public BuyKind GetBuyKind(string typeName)
        {
            return BuyKindService.GetInstance().GetBuyKindByTypeName(typeName);
        }

        /// <summary>
        ///  GetBuyType 
        ///  根据BuyKind取BuyType列表
        /// </summary>
        public List<string> GetBuyType(BuyKind buyKind)
        {
            // The GetBuyType overloads are told apart by their parameters. A BuyKind alone returns
            // the list of type names, while a string or a BuyKind, PositionType and count
            // combination returns one BuyType.
            return BuyTypeService.GetInstance().GetBuyTypeList(buyKind);
        }


        /// <summary>
        ///   GetBuyType
        ///   获取BuyType投注类型
        /// </summary>
        public BuyType GetBuyType(string typeName)
        {
            return BuyTypeService.GetInstance().GetBuyType(typeName);
        }


        /// <summary>
        /// GetBuyType
        /// 获取投注类型
        /// </summary>
        public BuyType GetBuyType(BuyKind buyKind, PositionType positionType, NumberCountType? numberCountType = null)
        {
            return BuyTypeService.GetInstance().GetBuyType(buyKind, positionType, numberCountType);
        }


        /// <summary>
        ///  单式 BuyKind
        /// </summary>
        /// <param name="positionTypeIndex"></param>
        /// <returns></returns>
        public BuyType GetBuyType_SingleData(string positionTypeIndex)
        {
            // positionTypeIndex is parsed and cast directly to PositionType, so the string must
            // hold the enum's numeric value. A value with no defined member is passed on as is.
            BuyKind buyKind = BuyKind.SingleData;
            int index = UtilForParse.ToInt(positionTypeIndex);
            PositionType positionType = (PositionType)index;
            return this.GetBuyType(buyKind, positionType, null);
        }

        #endregion

        #region  位置类型 与 复码数量类型 之间的转换

        /// <summary>
        ///  int转PositionType 
        ///  GetPositionType
        /// </summary>
        public PositionType GetPositionType(int positionIdLength)
        {
            // Both GetPositionType overloads that take a length or a name delegate to
            // PositionObjService.
            return PositionObjService.GetInstance().GetType(positionIdLength);
        }

        /// <summary>
        /// GetPositionType
        ///  根据positionName 获取PositionType
        /// </summary>
        public PositionType GetPositionType(string typeName)
        {
            return PositionObjService.GetInstance().GetType(typeName);
        }


        /// <summary>
        /// GetPositionType
        /// 根据投注类型获取位置类型。（无后二）
        /// </summary>
        public PositionType GetPositionType(BuyType buyType)
        {
            // Goes through the BuyType's description text, so the result depends on that text
            // containing a name PositionObjService recognises.
            string typeName = this.GetStrForBuyType(buyType);
            return GetPositionType(typeName);
        }



        /// <summary>
        /// GetPositionTypeBy
        /// PositionObjIndex --> PositionType
        /// positionTypeIndex 
        /// PositionObj的索引号 
        /// </summary>
        public PositionType GetPositionTypeBy(string positionTypeIndex)
        {
            // Uses the same numeric cast as GetBuyType_SingleData, without a BuyKind.
            int index = UtilForParse.ToInt(positionTypeIndex);
            return (PositionType)index;
        }

        /// <summary>
        /// GetNumberCountType
        /// 根据名称获取复码数量类型，未匹配时为两码
        /// </summary>
        public NumberCountType? GetNumberCountType(string typeName)
        {
            //【num 一码】
            if (typeName.Contains("一码") || typeName.EndsWith("_1"))
            {
                // The first matching check wins. 一码 to 四码 also accept a trailing _1 to _4, while
                // 五码 to 九码 have no suffix form. typeName must not be null.
                return NumberCountType._1;
            }

            //【num 二码】
            else if (typeName.Contains("两码") || typeName.Contains("二码") || typeName.EndsWith("_2"))
            {
                return NumberCountType._2;
            }

            //【num 三码. 四码】
            else if (typeName.Contains("三码") || typeName.EndsWith("_3"))
            {
                return NumberCountType._3;
            }

            else if (typeName.Contains("四码") || typeName.EndsWith("_4"))
            {
                return NumberCountType._4;
            }


            //【num 五码. 六码. 七码. 八码. 九码】
            else if (typeName.Contains("五码"))
            {
                return NumberCountType._5;
            }

            else if (typeName.Contains("六码"))
            {
                return NumberCountType._6;
            }

            else if (typeName.Contains("七码"))
            {
                return NumberCountType._7;
            }

            else if (typeName.Contains("八码"))
            {
                return NumberCountType._8;
            }

            else if (typeName.Contains("九码"))
            {
                return NumberCountType._9;
            }

            
            // Unmatched names, including 混合, fall back to _2, so null is never returned despite
            // the nullable type.
            return NumberCountType._2;
            
        }

        /// <summary>
        /// GetNumberCountTypeBy
        /// FixData 获取构成一注号码的数字个数
        /// </summary>
        public NumberCountType? GetNumberCountTypeBy(string fixNumber)
        {
            // Counts characters, not distinct digits: "1123" gives _4. A length of 0 or more than
            // 9 returns null. fixNumber must not be null.
            int countOfData = fixNumber.Length;
            if (countOfData == 1)
            {
                return NumberCountType._1;
            }
            else if (countOfData == 2)
            {
                return NumberCountType._2;
            }
            else if (countOfData == 3)
            {
                return NumberCountType._3;
            }
            else if (countOfData == 4)
            {
                return NumberCountType._4;
            }
            else if (countOfData == 5)
            {
                return NumberCountType._5;
            }
            else if (countOfData == 6)
            {
                return NumberCountType._6;
            }
            else if (countOfData == 7)
            {
                return NumberCountType._7;
            }
            else if (countOfData == 8)
            {
                return NumberCountType._8;
            }
            else if (countOfData == 9)
            {
                return NumberCountType._9;
            }

            return null;

        }


        /// <summary>
        /// GetMixSpecialDataType
        /// MixSpecialDataType 获取混合特殊数据种类
        /// </summary>
        public MixSpecialDataType GetMixSpecialDataType(string typeName)
        {
            // Defaults to Mix_Big_Big when nothing matches. Single and double pairs are tested
            // before big and small pairs, so "单双大小" gives Mix_Single_Double.
            MixSpecialDataType mixSpecialDataType = MixSpecialDataType.Mix_Big_Big;
            if (typeName.Contains("单单") || typeName.Contains("双双"))
            {
                mixSpecialDataType = MixSpecialDataType.Mix_Single_Single;
            }
            //【num 单双】
            else if (typeName.Contains("单双") || typeName.Contains("双单"))
            {
                mixSpecialDataType = MixSpecialDataType.Mix_Single_Double;
            }
            //【num 大大】
            else if (typeName.Contains("大大") || typeName.Contains("小小"))
            {
                mixSpecialDataType = MixSpecialDataType.Mix_Big_Big;
            }
            //【num 大小】
            else if (typeName.Contains("大小") || typeName.Contains("小大"))
            {
                mixSpecialDataType = MixSpecialDataType.Mix_Big_Small;
            }
            return mixSpecialDataType;
        }

        #endregion

        #region  号码约束规则 获取 位置id 和 位置名称

        /// <summary>
        /// GetPositionId
        /// PositionId 获取位置id
        /// </summary>
        /// <param name="positionType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public String GetPositionId(PositionType positionType, int index)
        {
            // The members below forward unchanged to PositionIdService and PositionNameService, so
            // those services' index and null rules apply here too.
            return PositionIdService.GetInstance().GetPositionId(positionType, index);
        }

        /// <summary>
        /// GetPositionName
        /// </summary>
        public String GetPositionName(PositionType positionType, int index)
        {
            return PositionNameService.GetInstance().GetPositionName(positionType, index);
        }

        /// <summary>
        /// GetPositionIdArray
        /// </summary>
        /// <param name="positionType"></param>
        /// <returns></returns>
        public String[] GetPositionIdArray(PositionType positionType)
        {
            return PositionIdService.GetInstance().GetPositionIdArray(positionType);
        }

        /// <summary>
        /// GetPositionNameArray
        /// </summary>
        /// <param name="positionType"></param>
        /// <returns></returns>
        public String[] GetPositionNameArray(PositionType positionType)
        {
            return PositionNameService.GetInstance().GetPositionNameArray(positionType);
        }

        #endregion

        #endregion
    }
}

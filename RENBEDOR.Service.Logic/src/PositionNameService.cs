/*
 * Mirrors PositionIdService for position names. Name arrays per position type come from
 * ConstEntity, names are found by index, and a name's index is used to fetch the id at the same
 * index. GetPositionTypeByName infers a type from a set of fixed names and otherwise from the
 * name's length. The two services call each other for id and name conversion, linked only by the
 * index in their parallel arrays. Access is through a lazily created shared instance.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// 【位置名称】PositionNameService  
    /// 位置对象 服务
    /// </summary>
    public class PositionNameService
    {
        #region  单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static PositionNameService instance = null;

        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static PositionNameService GetInstance()
        {
            if (instance == null)
            {
                instance = new PositionNameService();
            }
            return instance;
        }

        #endregion

        #region 号码约束规则 获取 位置id 和 位置名称

        /// <summary>
        /// GetPositionName
        ///  获取位置名称
        /// </summary>
        /// <param name="positionType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public String GetPositionName(PositionType positionType, int index)
        {
            string[] array = this.GetPositionNameArray(positionType);
            // No range check is made. A -1 index from a failed lookup throws, and a type with no
            // array gives a null array.
            return array[index];
        }


        /// <summary>
        /// GetPositionNameArray
        /// 获取位置包含的位置名称数组
        /// </summary>
        /// <param name="positionType"></param>
        /// <returns></returns>
        public String[] GetPositionNameArray(PositionType positionType)
        {
            string[] array = null;

            // Only _1 to _5 have name arrays; other types return null.
            if (positionType == PositionType._1)
            {
                array = ConstEntity.positionNameArray_1;
            }
            else if (positionType == PositionType._2)
            {
                array = ConstEntity.positionNameArray_2;
            }
            else if (positionType == PositionType._3)
            {
                array = ConstEntity.positionNameArray_3;
            }
            else if (positionType == PositionType._4)
            {
                array = ConstEntity.positionNameArray_4;
            }
            else if (positionType == PositionType._5)
            {
                array = ConstEntity.positionNameArray_5;
            }

            return array;
        }


        /// <summary>
        /// GetPositionNameIndex
        /// 获取位置名称对应的索引号
        /// </summary>
        public int GetPositionNameIndex(PositionType positionType, string positionName)
        {
            string[] array = this.GetPositionNameArray(positionType);
            List<string> positionNameList = array.ToList();
            // Returns -1 for a name not in the array. The comparison is exact and ordinal.
            int index = positionNameList.IndexOf(positionName);
            return index;
        }


        /// <summary>
        /// 根据positionType  positionId 获取 位置名称
        /// PositionObjIndex --> PositionName 
        /// GetPositionNameById
        /// </summary>
        public String GetPositionNameById(PositionType positionType, string positionId)
        {
            // Converts the id to an index via PositionIdService, then the index to a name, relying
            // on the id and name arrays sharing one order.
            int index = PositionIdService.GetInstance().GetPositionIdIndex(positionType, positionId);
            return this.GetPositionName(positionType, index);
        }

        /// <summary>
        /// 【无后二】
        /// </summary>
        public String GetPositionNameById(string positionId)
        {
            // The type comes from the id's length, so a two-character id is read as _2.
            PositionType positionType = PositionIdService.GetInstance().GetPositionTypeById(positionId);

            return this.GetPositionNameById(positionType, positionId);
        }


        /// <summary>
        /// GetPositionTypeByName
        /// 【无后二】
        /// PositionObjIndex --> PositionName 
        /// 根据位置名称 获取 PositionType
        /// </summary>
        public PositionType GetPositionTypeByName(string positionName)
        {
            // Null or empty names give NONE.
            if (string.IsNullOrEmpty(positionName))
            {
                return PositionType.NONE;
            }
            else if (positionName.Equals("前二") || positionName.Equals("后二"))
            {
                return PositionType._2;
            }
            else if (positionName.Equals("前三") || positionName.Equals("中三") || positionName.Equals("后三"))
            {
                return PositionType._3;
            }
            else if (positionName.Equals("前四") || positionName.Equals("后四"))
            {
                return PositionType._4;
            }
            else if (positionName.Equals("五星"))
            {
                return PositionType._5;
            }

            // Any other name falls back to its length: one to five characters give _1 to _5, and
            // longer names give NONE. Example: a two-character name not listed above is treated as
            // _2.
            int nameLen = positionName.Length;
            if (nameLen == 1)
            {
                return PositionType._1;
            }
            else if (nameLen == 2)
            {
                return PositionType._2;
            }
            else if (nameLen == 3)
            {
                return PositionType._3;
            }
            else if (nameLen == 4)
            {
                return PositionType._4;
            }
            else if (nameLen == 5)
            {
                return PositionType._5;
            }
            return PositionType.NONE;
        }
        

        #endregion
    }
}

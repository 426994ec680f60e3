/*
 * Maps position types to arrays of position ids and converts between ids, names, indexes and
 * types. The ids for each type come from ConstEntity arrays, and names are resolved through
 * PositionNameService by index, so the id and name arrays of a type are used as parallel arrays. A
 * type can also be inferred from an id's length, and single characters of an id can be read as
 * integers. Access is through a lazily created shared instance.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class PositionIdService
    {
        #region 单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static PositionIdService instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static PositionIdService GetInstance()
        {
            if (instance == null)
            {
                instance = new PositionIdService();
            }
            return instance;
        }
        #endregion

        #region 号码约束规则 获取 位置id 和 位置名称



        /// <summary>
        /// GetPositionId
        /// 获取位置id
        /// </summary>
        /// <param name="positionType"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public String GetPositionId(PositionType positionType, int index)
        {
            // No range check is made. An index outside the array, including -1 from a failed
            // lookup, throws, and a type with no array gives a null array.
            string[] array = this.GetPositionIdArray(positionType);
            return array[index];
        }


        /// <summary>
        /// GetPositionIdArray
        /// 获取位置包含的PositionId数组
        /// </summary>
        /// <param name="positionType"></param>
        /// <returns></returns>
        public String[] GetPositionIdArray(PositionType positionType)
        {
            string[] array = null;

            // Only _1 to _5 have arrays; NONE and any other value return null.
            if (positionType == PositionType._1)
            {
                array = ConstEntity.positionIdArray_1;
            }
            else if (positionType == PositionType._2)
            {
                array = ConstEntity.positionIdArray_2;
            }
            else if (positionType == PositionType._3)
            {
                array = ConstEntity.positionIdArray_3;
            }
            else if (positionType == PositionType._4)
            {
                array = ConstEntity.positionIdArray_4;
            }
            else if (positionType == PositionType._5)
            {
                array = ConstEntity.positionIdArray_5;
            }
            return array;
        }

        public int GetPositionIdIndex(PositionType positionType, string positionId)
        {
            string[] array = this.GetPositionIdArray(positionType);
            // Returns -1 when the id is not in the array. Callers that pass this on to
            // GetPositionName or GetPositionId then use an out-of-range index.
            List<string> positionIdList = array.ToList();
            int idIndex = positionIdList.IndexOf(positionId);
            return idIndex;
        }


        /// <summary>
        /// GetPositionIdByName
        /// 根据位置名称获取位置id
        /// </summary>
        /// <param name="positionType"></param>
        /// <param name="positionName"></param>
        /// <returns></returns>
        public string GetPositionIdByName(PositionType positionType, string positionName)
        {
            // Relies on the id and name arrays of a type sharing one order: the name's index picks
            // the id at the same index.
            int index = PositionNameService.GetInstance().GetPositionNameIndex(positionType, positionName);
            return this.GetPositionId(positionType, index);
        }


        /// <summary>
        ///  根据positionName 获取PositionId
        ///  PositionObjIndex --> PositionId
        /// </summary>
        /// <param name="positionName"></param>
        /// <returns></returns>
        public String GetPositionIdByName(string positionName)
        {
            // The type is inferred from the name first, then the name is looked up in that type's
            // name array.
            PositionType positionType =  PositionNameService.GetInstance().GetPositionTypeByName(positionName);
            return this.GetPositionIdByName(positionType, positionName);
        }


        /// <summary>
        /// Infers the type purely from id length: one to five characters give _1 to _5, and null,
        /// empty or longer ids give NONE. Example: an id of three characters yields _3.
        /// </summary>
        public PositionType GetPositionTypeById(string positionId)
        {
            if (string.IsNullOrEmpty(positionId))
            {
                return PositionType.NONE;
            }
            int idLen = positionId.Length;
            if (idLen == 1)
            {
                return PositionType._1;
            }
            else if (idLen == 2)
            {
                return PositionType._2;
            }
            else if (idLen == 3)
            {
                return PositionType._3;
            }
            else if (idLen == 4)
            {
                return PositionType._4;
            }
            else if (idLen == 5)
            {
                return PositionType._5;
            }

            return PositionType.NONE;
        }

        /// <summary>
        /// GetPositionIndexValue
        /// 获取PositionId 的 index  数字
        /// </summary>
        /// <returns></returns>
        public int? GetPositionIndexValue(string positionId, int index)
        {
            // index is zero-based. An index at or beyond the id's length returns null instead of
            // throwing; for example, index 2 on a two-character id fails the 2 < 3 test.
            // positionId must not be null.
            int idLen = positionId.Length;
            if (idLen < index + 1)
            {
                return null;
            }
            char idIndex = positionId[index];
            return UtilForParse.ToInt(idIndex);
        }

        #endregion
    }
}

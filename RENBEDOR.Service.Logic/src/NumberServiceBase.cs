/*
 * Shared helpers for the number services: they build filter text for a type and optional keys, and
 * look up a type's OrderIndex in StaticEntity.cpTypeList.
 */
using System;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class NumberServiceBase
    {
        public string GetWhereStr(CpTypeObj obj)
        {
            if (obj == null)
                return "";


            return GetWhereStr(obj, null, null, null);
        }

        /// <summary>
        /// Starts with ' 1=1' so each condition can be appended with ' and', and a null obj gives
        /// an empty string. For example, EnumIndex 3 with rank '012' gives " 1=1 and TypeIndex =
        /// '3' and RankIdStr = '012'". Quotes inside rank are doubled.
        /// </summary>
        public string GetWhereStr(CpTypeObj obj, Decimal? numId = null, string rank = null, int? rankId = null)
        {

            if (obj == null)
                return "";



            string whereStr = " 1=1";
            whereStr += string.Format(" and TypeIndex = '{0}'", obj.EnumIndex);

            if (numId.HasValue && numId != null)
                whereStr += string.Format(" and NumId = '{0}'", numId);


            if (!string.IsNullOrEmpty(rank))
                whereStr += string.Format(" and RankIdStr = '{0}'", rank.Replace("'", "''"));




            if (rankId != null)
                whereStr += string.Format(" and RankId = '{0}'", rankId);

            return whereStr;
        }


        /// <summary>
        /// A typeIndex that is not a number is treated as 0. No matching entry gives an empty
        /// string.
        /// </summary>
        public string GetOrderIndex(string typeIndex)
        {
            int index = RENBEDOR.Service.CommonUtil.UtilForParse.ToInt(typeIndex, 0);

            EnumAttrCpType type = StaticEntity.cpTypeList.Find(c => c.EnumIndex == index);


            if (type != null)
                return type.CpTypeConfig.OrderIndex;


            return "";
        }


        /// <summary>
        /// The number argument is ignored, and the lookup always goes by the type.
        /// </summary>
        public string GetOrderIndex(CpTypeObj obj, NumberInfo number)
        {

            return GetOrderIndex(obj, "");
        }


        /// <summary>
        /// A non-empty orderIndex is returned as given; otherwise the configured value for the type
        /// is used, or an empty string.
        /// </summary>
        public string GetOrderIndex(CpTypeObj obj, string orderIndex)
        {

            if (!string.IsNullOrEmpty(orderIndex))
                return orderIndex;

            EnumAttrCpType type = StaticEntity.cpTypeList.Find(c => c.EnumIndex == obj.EnumIndex);

            if (type != null)
                return type.CpTypeConfig.OrderIndex;

            return "";
        }




    }
}

/*
 * Combines the CpType enum's attribute data with rows of the CpTypeInfoDB table to produce
 * EnumAttrCpType records ordered by the table's OrderIndex. GetListBy converts a supplied
 * DataTable, or loads the whole table when none is given. GetEnumAttrCpType matches those rows to
 * enum members by EnumName. Access is through a lazily created shared instance.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// EnumService
    /// 枚举数据 服务
    /// </summary>
    public class EnumService
    {
        #region  单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static EnumService instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static EnumService GetInstance()
        {
            if (instance == null)
            {
                instance = new EnumService();
            }
            return instance;
        }
        #endregion

        /// <summary>
        /// A null or empty table triggers a fresh load of all CpTypeInfoDB rows sorted by
        /// OrderIndex. Any exception during load or conversion is swallowed and yields null.
        /// </summary>
        private List<CpTypeInfoDB> GetListBy(DataTable dt)
        {
            try
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    string tableName = UtilForDbMapper.GetDbTableName<CpTypeInfoDB>();
                    dt = DbEntry.GetDataTableByName(tableName, null, "order by OrderIndex asc", "", "");
                }

                List<CpTypeInfoDB> infoDBList = UtilForT.ToList<CpTypeInfoDB>(dt, true);
                return infoDBList;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #region 获取枚举名称

        /// <summary>
        /// GetEnumAttrCpType
        /// 获取 扩展彩种枚举类
        /// 用于处理彩种的基本静态资料。如：对应的EnumIndexStr(字符串), 枚举名称。
        /// </summary>
        public List<EnumAttrCpType> GetEnumAttrCpType(DataTable dt=null)
        {
            // Enum members drive the loop, so table rows with no matching enum member are never
            // used.
            List<EnumAttribute> enumAttrList = UtilForEnumT.GetEnumAttr<CpType>();
            if (enumAttrList == null || enumAttrList.Count == 0)
            {
                return new List<EnumAttrCpType>();
            }

            List<EnumAttrCpType> cpTypeList = new List<EnumAttrCpType>();
            EnumAttrCpType info = null;
            List<CpTypeInfoDB> infoDBList = this.GetListBy(dt);
            for (int i = 0; i < enumAttrList.Count; i++)
            {
                info = new EnumAttrCpType();
                info.EnumIndex = enumAttrList[i].EnumIndex;
                info.EnumIndexStr = enumAttrList[i].EnumIndexStr;
                info.EnumName = enumAttrList[i].EnumName;
                info.DescriptionStr = enumAttrList[i].DescriptionStr;

                // Matching is by EnumName. A member with no row is skipped, so the result holds
                // only members that appear in the table.
                info.CpTypeConfig = infoDBList.Find(c => c.EnumName == info.EnumName);
                if (info.CpTypeConfig == null)
                {
                    continue;
                }
                // For names containing 备用 the ShortName on the row object is replaced by CnName,
                // and the ShortName copied below then reads that value.
                if (info.CpTypeConfig.CnName.Contains("备用"))
                {
                    info.CpTypeConfig.ShortName = info.CpTypeConfig.CnName;
                }
                info.CnName = info.CpTypeConfig.CnName;
                info.ShortName = info.CpTypeConfig.ShortName;
                info.CpType = (CpType)info.EnumIndex;

                cpTypeList.Add(info);
            }

            // The final order follows OrderIndex from the table, not the enum order. OrderBy is
            // stable, so equal indexes keep enum order.
            cpTypeList = cpTypeList.OrderBy(c => c.CpTypeConfig.OrderIndex).ToList();


            return cpTypeList;
        }
        #endregion
    }
}

/*
 * Provides lottery-type lookups as a facade. Name and index conversions call the singleton
 * CpTypeObjService, which returns a CpTypeObj whose fields are read here, and the used-type string
 * and list conversions go straight to UsingTypeService. Conversions between CpType and int are
 * plain enum casts, and GetMaxRankBy reads the per-type configuration in StaticEntity.cpTypeList.
 * Callers reach it through GetInstance, which creates one shared instance on first use.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    //彩票类型-操作服务
    public class CpTypeService
    {
        /// <summary>
        /// Created lazily: GetInstance builds it on the first call and returns the same object on
        /// every later call.
        /// </summary>
        private static CpTypeService instance;
        public static CpTypeService GetInstance()
        {
            if (instance == null)
                instance = new CpTypeService();
            return instance;
        }
        //枚举名称-获取中文名称
        public string GetNameForChinese(CpType cpType)
        {
            // CnName is read straight off the lookup result, so a null result from
            // CpTypeObjService throws NullReferenceException here; the same holds for the other
            // methods below that read a field of the lookup result.
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            return cpTypeObj.CnName;
        }

        //枚举名称-获取简称
        public string GetNameForShort(CpType cpType)
        {
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            return cpTypeObj.ShortName;
        }

        //枚举名称-获取英文名称
        public string GetNameForEnglish(CpType cpType)
        {
            // Returns the enum identifier itself with no lookup; for example CpType.XY28 gives
            // "XY28".
            return cpType.ToString();
        }

        //枚举名称-获取彩票类型
        public CpType? GetCpTypeBy(string enumName)
        {
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByEnumName(enumName);
            return cpTypeObj.Type;
        }

        //彩票类型-获取枚举类型
        public CpType GetCpTypeByText(string cpTypeText)
        {
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByText(cpTypeText);
            return cpTypeObj.Type;
        }
        //彩票类型-从索引获取彩票类型
        public CpType GetCpTypeByIndex(int index)
        {
            // A plain cast does no range check, so any int comes back as a CpType value, including
            // one that names no member.
            return (CpType)index;
        }
        //彩票类型-从索引获取彩票类型
        public CpType GetCpTypeByIndex(string typeIndex)
        {
            // Text that does not parse falls back to the default 0, so "abc" gives (CpType)0.
            int index = UtilForParse.ToInt(typeIndex, 0);
            return (CpType)index;
        }
        //彩票类型-获取彩票索引
        public int GetCpTypeIndex(CpType cpType)
        {
            // This is the inverse of the int cast above, so the index of a value round-trips
            // through GetCpTypeByIndex.
            return (int)cpType;
        }
        //彩票类型-获取彩票索引
        public int GetCpTypeIndexByText(string cpTypeText)
        {
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByText(cpTypeText);
            return cpTypeObj.EnumIndex;
        }
        //彩票类型-获取彩票索引
        public int GetCpTypeIndexBy(string enumName)
        {
            CpTypeObj cpTypeObj = CpTypeObjService.GetInstance().GetObjByEnumName(enumName);
            return cpTypeObj.EnumIndex;
        }

        //彩票类型-每日最大期数设置
        public int GetMaxRankBy(CpType cpType)
        {
            string enumName = cpType.ToString();
            // Matches on the configured EnumName, which must equal the enum's ToString text. A
            // type with no configuration entry gets 120 periods per day.
            EnumAttrCpType cpInfo = StaticEntity.cpTypeList.Find(c => c.CpTypeConfig.EnumName == enumName);
            if (cpInfo == null)
                return 120;
            return cpInfo.CpTypeConfig.MaxRank;
        }

        //已使用彩种字符串-轉換为 指定的List<彩种索引>
        public List<int> UsingType2IntList(string usedTypeStr)
        {
            // The conversion is left entirely to UsingTypeService, as are the other used-type
            // methods below.
            return UsingTypeService.GetInstance().UsingType2IntList(usedTypeStr);
        }
        //指定的List<彩种索引>-轉換为 已使用彩种字符串
        public string List2UsingTypeStr(List<CpType> cpTypeList)
        {
            return UsingTypeService.GetInstance().List2UsingTypeStr(cpTypeList);
        }



        //已使用彩种字符串-彩种类型Type集合
        public List<EnumAttrCpType> UsingType2EnumList()
        {
            return UsingTypeService.GetInstance().UsingType2EnumList();
        }

        //已使用彩种字符串-彩种类型CpType集合
        public List<CpType> UsingType2CpTypeList()
        {
            return UsingTypeService.GetInstance().UsingType2CpTypeList();
        }

        //已使用彩种字符串-彩种类型EnumName集合
        public List<string> UsingType2EnumNameList()
        {
            return UsingTypeService.GetInstance().UsingType2EnumNameList();
        }


        //彩票类型集合-->彩种对象

        public CpTypeObj GetObjByCpType(CpType type)
        {
            // The GetObjBy methods return the CpTypeObj from CpTypeObjService as it comes, with no
            // null check.
            return CpTypeObjService.GetInstance().GetObjByType(type);
        }
        public CpTypeObj GetObjByEnumName(string enumName)
        {
            return CpTypeObjService.GetInstance().GetObjByEnumName(enumName);
        }
        public CpTypeObj GetObjByIndex(int typeIndex)
        {
            return CpTypeObjService.GetInstance().GetObjByIndex(typeIndex);
        }
        public CpTypeObj GetObjByIndexStr(string typeIndex)
        {
            return CpTypeObjService.GetInstance().GetObjByIndexStr(typeIndex);
        }
        public CpTypeObj GetObjByText(string typeText)
        {
            return CpTypeObjService.GetInstance().GetObjByText(typeText);
        }

    }
}

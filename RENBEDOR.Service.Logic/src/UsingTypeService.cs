/*
 * Converts the set of CpType values in use between its stored string form, integer lists, CpType
 * lists, enum names and EnumAttrCpType records. The stored form is semicolon-separated numbers.
 * UsingType2IntList parses it, and List2UsingTypeStr writes it with a leading and trailing
 * semicolon. The three parameterless methods read StaticEntity.config.GrapEntity.OnUsedCpType,
 * parse it, and map each number to a record from StaticEntity.cpTypeList, a CpType or an enum
 * name, keeping the stored order. Access is through a lazily created shared instance.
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
    /// UsingTypeService
    /// 【开票类型】转换服务 
    /// </summary>
     public class UsingTypeService
    {
        #region  单例部分
        /// <summary>
        /// Shared instance, created on the first GetInstance call and reused afterwards.
        /// </summary>
        private static UsingTypeService instance = null;
        /// <summary>
        /// 单例接口
        /// </summary>
        /// <returns></returns>
        public static UsingTypeService GetInstance()
        {
            if (instance == null)
            {
                instance = new UsingTypeService();
            }
            return instance;
        }
        #endregion

        #region  开票类型 UsingTypeStr(List<CpType> cpTypeList)
         /// <summary>
        /// UsingType2IntList
        /// 开票类型转成List 
        /// </summary>
        public List<int> UsingType2IntList(string usedTypeStr)
        {
            if (string.IsNullOrEmpty(usedTypeStr))
            {
                return new List<int>();
            }
            List<int> cpTypeList = new List<int>();

            // Without any semicolon the whole string must be one integer; int.Parse throws if it
            // is not a number.
            if (!usedTypeStr.Contains(";"))
            {
                cpTypeList.Add(int.Parse(usedTypeStr));
                return cpTypeList;
            }

            // Empty pieces from leading, trailing or doubled semicolons are skipped, and
            // duplicates are kept. Example: ";3;15;" splits into "", "3", "15", "" and gives [3,
            // 15].
            string[] usingTypeArr = usedTypeStr.Split(';');
            if (usingTypeArr == null || usingTypeArr.Length == 0)
            {
                return new List<int>();
            }

            for (int i = 0; i < usingTypeArr.Length; i++)
            {
                if (!string.IsNullOrEmpty(usingTypeArr[i]))
                {
                    cpTypeList.Add(int.Parse(usingTypeArr[i]));
                }
            }
            return cpTypeList;

        }

        /// <summary>
        /// List2UsingTypeStr
        /// 开票类型转成String 
        /// </summary>
        public string List2UsingTypeStr(List<CpType> cpTypeList)
        {
            if (cpTypeList == null || cpTypeList.Count == 0)
            {
                return "";
            }
            int cpTypeValue = 0;
            // The result starts and ends with a semicolon. Enum values 3 and 15 give ";3;15;",
            // which UsingType2IntList reads back as the same numbers. A null or empty list gives
            // "".
            string usingTypeStr = ";";
            for (int i = 0; i < cpTypeList.Count; i++)
            {
                cpTypeValue = (int)cpTypeList[i];
                usingTypeStr += string.Format("{0};", cpTypeValue);
            }
            return usingTypeStr;
        }

        /// <summary>
        /// UsingType2EnumList
        /// 开票类型转成 EnumAttrCpType_List (List<EnumAttrCpType>) 
        /// </summary>
        public List<EnumAttrCpType> UsingType2EnumList()
        {
            List<int> cpTypeList = UsingType2IntList(StaticEntity.config.GrapEntity.OnUsedCpType);
            if (cpTypeList == null || cpTypeList.Count == 0)
            {
                return new List<EnumAttrCpType>();
            }
            List<EnumAttrCpType> enumList = new List<EnumAttrCpType>();

            var cpTypeAttrList = StaticEntity.cpTypeList;
            EnumAttrCpType enumAttrCpType_Model = new EnumAttrCpType();
            for (int i = 0; i < cpTypeList.Count; i++)
            {
                // Numbers with no matching EnumIndex in StaticEntity.cpTypeList are dropped, so
                // this list can be shorter than the parsed one.
                enumAttrCpType_Model = cpTypeAttrList.Find(c => c.EnumIndex == cpTypeList[i]);
                if (enumAttrCpType_Model == null) { continue; }
                enumList.Add(enumAttrCpType_Model);
            }
            return enumList;
        }

        /// <summary>
        /// UsingType2CpTypeList
        /// 开票类型转成Enum_CpType_List (List<CpType>) 
        /// </summary>
        public List<CpType> UsingType2CpTypeList()
        {
            List<int> cpTypeList = UsingType2IntList(StaticEntity.config.GrapEntity.OnUsedCpType);
            if (cpTypeList == null || cpTypeList.Count == 0)
            {
                return new List<CpType>();
            }
            List<CpType> enumList = new List<CpType>();

            for (int i = 0; i < cpTypeList.Count; i++)
            {
                // Every number is cast, even ones with no defined CpType member, so this list can
                // be longer than the one UsingType2EnumList returns.
                CpType enumAttrCpType_Model = (CpType)cpTypeList[i];
                enumList.Add(enumAttrCpType_Model);
            }
            return enumList;
        }


        /// <summary>
        ///  UsingType2EnumNameList
        ///  转为彩种枚举名 列表
        /// </summary>
        public List<string> UsingType2EnumNameList()
        {
            string usedCpTypeStr = StaticEntity.config.GrapEntity.OnUsedCpType;
            List<int> cpTypeList = UsingType2IntList(StaticEntity.config.GrapEntity.OnUsedCpType);
            if (cpTypeList == null || cpTypeList.Count == 0)
            {
                return new List<string>();
            }
            List<string> enumList = new List<string>();

            CpType enumAttrCpType_Model = CpType.NONE;
            for (int i = 0; i < cpTypeList.Count; i++)
            {
                enumAttrCpType_Model = (CpType)cpTypeList[i];
                // ToString gives the member name, or the number as text for a value with no
                // defined member.
                enumList.Add(enumAttrCpType_Model.ToString());
            }
            return enumList;
        }

       #endregion
    }
}

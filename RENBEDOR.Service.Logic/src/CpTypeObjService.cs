/*
 * Looks up a lottery type's descriptor in StaticEntity.cpTypeList and copies the match into a new
 * CpTypeObj. A lookup can go by enum value, enum name, numeric index, index string or display
 * text. Each one takes the first matching entry and passes it to GetObjBy, which returns an empty
 * CpTypeObj instead of null when nothing matches.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System;

namespace RENBEDOR.Service.Logic
{
    public class CpTypeObjService
    {
        private static CpTypeObjService instance;

        public static CpTypeObjService GetInstance()
        {
            if (instance == null)
                instance = new CpTypeObjService();
            return instance;
        }

        public CpTypeObj GetObjByType(CpType type)
        {
            // The enum's name string is matched against EnumName, so list entries must use the
            // same spelling.
            string enumName = type.ToString();
            return GetObjByEnumName(enumName);
        }

        public CpTypeObj GetObjByEnumName(string enumName)
        {
            var info = StaticEntity.cpTypeList.Find(c => c.EnumName.Equals(enumName));
            return GetObjBy(info);
        }

        public CpTypeObj GetObjByIndex(int typeIndex)
        {
            var info = StaticEntity.cpTypeList.Find(c => c.EnumIndex == typeIndex);
            return GetObjBy(info);
        }

        public CpTypeObj GetObjByIndexStr(string typeIndex)
        {
            var info = StaticEntity.cpTypeList.Find(c => c.EnumIndexStr.Equals(typeIndex));
            return GetObjBy(info);
        }

        public CpTypeObj GetObjByText(string typeText)
        {
            // Matches either the full CnName or the ShortName.
            var info = StaticEntity.cpTypeList.Find(c => c.CnName.Equals(typeText) || c.ShortName.Equals(typeText));
            return GetObjBy(info);
        }

        /// <summary>
        /// Text is filled from ShortName, so on a match Text and ShortName hold the same value.
        /// </summary>
        private CpTypeObj GetObjBy(EnumAttrCpType info)
        {
            if (info == null)
                return new CpTypeObj();
            var rr = new CpTypeObj
            {
                Type = info.CpType,
                EnumName = info.EnumName,
                EnumIndex = info.EnumIndex,
                EnumIndexStr = info.EnumIndexStr,
                Text = info.ShortName,
                CnName = info.CnName,
                ShortName = info.ShortName
            };
            return rr;
        }
    }
}

/*
 * Turns every value of enum type T into an EnumAttribute entry. Each entry is the attribute
 * declared on that field if there is one, otherwise a fresh instance, and is stamped with its
 * position and name. GetEnumNameList reduces the list to names only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForEnumT
    {
        public static List<Core.Common.EnumAttribute> GetEnumAttr<T>()
        {
            var enumArr = Enum.GetValues(typeof(T));
            T i;
            FieldInfo fi = null;
            object[] objAttrs = null;
            List <Core.Common.EnumAttribute> result = new List<Core.Common.EnumAttribute>();
            Core.Common.EnumAttribute objEnumAttr = null;
            string desStr = string.Empty;
            for (int index = 0; index < enumArr.LongLength; index++)
            {
                i = (T)enumArr.GetValue(index);
                fi = i.GetType().GetField(i.ToString());
                objAttrs = fi.GetCustomAttributes(typeof(Core.Common.EnumAttribute), false);
                if (objAttrs == null || objAttrs.Length == 0)
                    objEnumAttr = new Core.Common.EnumAttribute();
                else
                    objEnumAttr = (Core.Common.EnumAttribute)objAttrs[0];
                // EnumIndex is the position in Enum.GetValues, which is ordered by underlying
                // value, and not the numeric value itself; values 5 and 10 get indexes 0 and 1.
                objEnumAttr.EnumIndex = index;
                objEnumAttr.EnumIndexStr = index.ToString();
                objEnumAttr.EnumName = i.ToString();
                result.Add(objEnumAttr);
            }
            return result;
        }

        public static List<string> GetEnumNameList<T>()
        {
            var result = GetEnumAttr<T>();
            return result.Select(c => c.EnumName).ToList();
        }
    }
}

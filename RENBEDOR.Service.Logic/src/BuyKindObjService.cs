/*
 * Turns an entry of StaticEntity.buyKindList into a BuyKindObj. Each public lookup finds the first
 * entry whose enum name, index, index string or description text matches, then passes it to
 * GetObjBy, which copies the fields across. A lookup with no match yields a BuyKindObj holding
 * default values.
 */
using RENBEDOR.Core.Entity;
using System;

namespace RENBEDOR.Service.Logic
{
    public class BuyKindObjService
    {
        private static BuyKindObjService instance;

        public static BuyKindObjService GetInstance()
        {
            if (instance == null)
            {
                instance = new BuyKindObjService();
            }

            return instance;
        }

        public BuyKindObj GetObjByType(BuyKind type)
        {
            // The member name from ToString is matched against EnumName with ordinal,
            // case-sensitive equality, so the entry's EnumName must spell the member exactly.
            string enumName = type.ToString();

            return GetObjByEnumName(enumName);
        }

        public BuyKindObj GetObjByEnumName(string enumName)
        {
            var info = StaticEntity.buyKindList.Find(c => c.EnumName.Equals(enumName));

            return GetObjBy(info);
        }

        public BuyKindObj GetObjByIndex(int typeIndex)
        {
            var info = StaticEntity.buyKindList.Find(c => c.EnumIndex == typeIndex);

            return GetObjBy(info);
        }

        public BuyKindObj GetObjByIndexStr(string typeIndex)
        {
            var info = StaticEntity.buyKindList.Find(c => c.EnumIndexStr.Equals(typeIndex));

            return GetObjBy(info);
        }

        public BuyKindObj GetObjByText(string typeText)
        {
            var info = StaticEntity.buyKindList.Find(c => c.DescriptionStr.Equals(typeText));

            return GetObjBy(info);
        }

        private BuyKindObj GetObjBy(Core.Common.EnumAttribute info)
        {
            // A miss returns an empty object rather than null, so callers cannot detect a failed
            // lookup with a null check.
            if (info == null)
            {
                return new BuyKindObj();
            }

            BuyKindObj buyKindObj = new BuyKindObj();
            buyKindObj.EnumIndex = info.EnumIndex;
            buyKindObj.EnumIndexStr = info.EnumIndexStr;
            buyKindObj.EnumName = info.EnumName;
            buyKindObj.Text = info.DescriptionStr;

            // The cast reads EnumIndex as the numeric value of the BuyKind member. An index the
            // enum does not define still casts, giving an unnamed value.
            buyKindObj.Type = (BuyKind)info.EnumIndex;
            return buyKindObj;
        }
    }
}

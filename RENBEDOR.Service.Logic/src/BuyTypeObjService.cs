/*
 * Looks up buy-type metadata in StaticEntity.buyTypeList by enum value, name, index, index string
 * or description, and copies the first match into a new BuyTypeObj.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class BuyTypeObjService
    {
        private static BuyTypeObjService instance;

        public static BuyTypeObjService GetInstance()
        {
            if (instance == null)
                instance = new BuyTypeObjService();

            return instance;
        }

        /// <summary>
        /// The enum value is matched through its name, so the list's EnumName entries must equal
        /// BuyType member names.
        /// </summary>
        public BuyTypeObj GetObjByType(BuyType type)
        {
            string enumName = type.ToString();
            return GetObjByEnumName(enumName);
        }

        public BuyTypeObj GetObjByEnumName(string enumName)
        {
            // List.Find returns the first match in list order, so duplicate names resolve to the
            // earliest entry.
            EnumAttribute info = StaticEntity.buyTypeList.Find(c => c.EnumName.Equals(enumName));
            return GetObjBy(info);
        }

        public BuyTypeObj GetObjByIndex(int typeIndex)
        {
            EnumAttribute info = StaticEntity.buyTypeList.Find(c => c.EnumIndex == typeIndex);
            return GetObjBy(info);
        }

        public BuyTypeObj GetObjByIndexStr(string typeIndex)
        {
            EnumAttribute info = StaticEntity.buyTypeList.Find(c => c.EnumIndexStr.Equals(typeIndex));
            return GetObjBy(info);
        }

        public BuyTypeObj GetObjByText(string typeText)
        {
            EnumAttribute info = StaticEntity.buyTypeList.Find(c => c.DescriptionStr.Equals(typeText));
            return GetObjBy(info);
        }

        /// <summary>
        /// No match yields a BuyTypeObj with default fields instead of null.
        /// </summary>
        private BuyTypeObj GetObjBy(EnumAttribute info)
        {
            if (info == null)
                return new BuyTypeObj();

            BuyTypeObj obj = new BuyTypeObj();
            obj.EnumIndex = info.EnumIndex;
            obj.EnumIndexStr = info.EnumIndexStr;
            obj.EnumName = info.EnumName;
            obj.Text = info.DescriptionStr;
            // Type is cast from the index, so an entry's EnumIndex must equal its BuyType value
            // for this to hold.
            obj.Type = (BuyType)info.EnumIndex;
            return obj;
        }
    }
}

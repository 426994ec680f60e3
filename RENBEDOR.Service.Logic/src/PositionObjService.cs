/*
 * Builds PositionObj descriptors that tie a PositionType to its position ids, its display names
 * and the index of one entry within them. A descriptor can start from an id, from a name, or from
 * a type with an optional index. GetObjById and GetObjByName first find the type, then the index
 * within the matching array, and use that index to read the other array, so a type's id and name
 * arrays must line up slot for slot. The remaining methods map between PositionType, label text
 * and position-id length.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.Logic;
using System;
using System.Linq;
namespace RENBEDOR.Service.Logic
{
    public class PositionObjService
    {
        private static PositionObjService instance;
        public static PositionObjService GetInstance()
        {
            if (instance == null)
            {
                instance = new PositionObjService();
            }
            return instance;
        }
        public PositionObj GetObjById(string positionId)
        {
            if (string.IsNullOrEmpty(positionId))
            {
                // Empty input gives a blank PositionObj, not null.
                return new PositionObj();
            }
            PositionObj obj = new PositionObj();
            obj.Type = PositionIdService.GetInstance().GetPositionTypeById(positionId);
            // EnumIndex is the enum's numeric value, and EnumIndexStr is that same number as text.
            obj.EnumIndex = (int)obj.Type;
            obj.EnumIndexStr = obj.EnumIndex.ToString();
            obj.EnumName = obj.Type.ToString();
            obj.PositionId = positionId;
            obj.PositionIdArray = PositionIdService.GetInstance().GetPositionIdArray(obj.Type);
            obj.PositionIndex = PositionIdService.GetInstance().GetPositionIdIndex(obj.Type, positionId);
            obj.PositionNameArray = PositionNameService.GetInstance().GetPositionNameArray(obj.Type);
            // The id's slot in the id array selects the name at the same slot in the name array.
            obj.PositionName = obj.PositionNameArray[obj.PositionIndex];
            return obj;
        }
        public PositionObj GetObjByName(string positionName)
        {
            if (string.IsNullOrEmpty(positionName))
            {
                return new PositionObj();
            }
            PositionObj obj = new PositionObj();
            obj.Type = PositionNameService.GetInstance().GetPositionTypeByName(positionName);
            obj.EnumIndex = (int)obj.Type;
            obj.EnumIndexStr = obj.EnumIndex.ToString();
            obj.EnumName = obj.Type.ToString();
            obj.PositionName = positionName;
            obj.PositionNameArray = PositionNameService.GetInstance().GetPositionNameArray(obj.Type);
            obj.PositionIndex = PositionNameService.GetInstance().GetPositionNameIndex(obj.Type, positionName);
            obj.PositionIdArray = PositionIdService.GetInstance().GetPositionIdArray(obj.Type);
            // The mirror of GetObjById: the name's slot selects the id.
            obj.PositionId = obj.PositionIdArray[obj.PositionIndex];
            return obj;
        }
        public PositionObj GetObjBy(PositionType type, int? index = null)
        {
            // Without an index only the type fields are filled, and the arrays, id and name stay
            // unset. With an index, that index must be valid for both arrays.
            PositionObj obj = new PositionObj();
            obj.Type = type;
            obj.EnumIndex = (int)type;
            obj.EnumIndexStr = obj.EnumIndex.ToString();
            obj.EnumName = obj.Type.ToString();
            if (index.HasValue && index.HasValue)
            {
                obj.PositionIndex = index.Value;
                obj.PositionIdArray = PositionIdService.GetInstance().GetPositionIdArray(type);
                obj.PositionId = obj.PositionIdArray[index.Value];
                obj.PositionNameArray = PositionNameService.GetInstance().GetPositionNameArray(type);
                obj.PositionName = obj.PositionNameArray[index.Value];
            }
            return obj;
        }
        public PositionType GetType(string str)
        {
            // The keyword-derived number is cast straight to PositionType. When no keyword
            // matches, this gives 0, the same value GetType(int) returns for an unknown length.
            int index = GetIndexBy(str);
            return (PositionType)index;
        }
        public int GetIndexBy(string str)
        {
            int index = 0;
            // The checks run from one to five positions and the first match wins, so a label with
            // keywords from two groups gets the lower count. For example, a string containing both
            // "2星" and "3星" gives 2.
            if (str.Contains("一星") || str.Contains("1星") || str.Contains("012") || str.Contains("大小") || str.Contains("豹子"))
            {
                index = 1;
            }
            else if (str.Contains("两星") || str.Contains("2星") || str.Contains("二星") || str.Contains("跨度") || 
                str.Contains("混合复式") || str.Contains("混合独胆2") || str.Contains("混合单双") || str.Contains("特殊复式"))
            {
                index = 2;
            }
            else if (str.Contains("三星") || str.Contains("3星") || str.Contains("混合独胆3")|| str.Contains("组三"))
            {
                index = 3;
            }
            else if (str.Contains("四星") || str.Contains("4星") || str.Contains("混合独胆4"))
            {
                index = 4;
            }
            else if (str.Contains("五星") || str.Contains("5星") || str.Contains("混合独胆5"))
            {
                index = 5;
            }
            return index;
        }
        public PositionType GetType(int positionIdLength)
        {
            if (positionIdLength == 1)
            {
                return PositionType._1;
            }
            else if (positionIdLength == 2)
            {
                return PositionType._2;
            }
            else if (positionIdLength == 3)
            {
                return PositionType._3;
            }
            else if (positionIdLength == 4)
            {
                return PositionType._4;
            }
            else if (positionIdLength == 5)
            {
                return PositionType._5;
            }
            // Any length outside 1 to 5 returns the zero value of PositionType.
            return 0;
        }
        public string GetStr(PositionType positionType)
        {
            if (positionType == PositionType._1)
            {
                return "一星";
            }
            else if (positionType == PositionType._2)
            {
                return "两星";
            }
            else if (positionType == PositionType._3)
            {
                return "三星";
            }
            else if (positionType == PositionType._4)
            {
                return "四星";
            }
            else if (positionType == PositionType._5)
            {
                return "五星";
            }
            else
            {
                // Any other type, including 0, falls through to this label.
                return "全部";
            }
        }
    }
}

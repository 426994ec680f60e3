/*
 * Stores a set of single-number strings per lottery type in the basic config, under the key
 * "Chance_" plus the enum name. The value is kept as sorted bracketed entries such as "[3][7]", or
 * as a placeholder when empty. Update reads the stored value, adds or removes one entry, and
 * writes the whole value back. IsChanceNum tests whether a number's text appears in the stored
 * value.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ChanceNumberService
    {
        private static ChanceNumberService instance;

        public static ChanceNumberService GetInstance()
        {
            if (instance == null) instance = new ChanceNumberService();
            return instance;
        }


        public void Update(CpType cpType, string singleNumber, OperateType type)
        {
            // An empty number returns before the config is read or written.
            if (string.IsNullOrEmpty(singleNumber)) return;

            BasicConfigInfo obj = BasicConfigService.GetConfigValue(null);
            string configId = GetConfigId(cpType);
            string oldConfigStr = GetConfigVal(obj, cpType);
            string newConfigStr = GetNewConfigText(oldConfigStr, singleNumber, type);

            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add(configId, newConfigStr);
            BasicConfigService.Update(dic);
        }


        public string GetConfigVal(BasicConfigInfo info, CpType cpType)
        {
            // The info argument is not used; the value is looked up by id. A missing value becomes
            // the same placeholder that ToStr writes for an empty set.
            return BasicConfigService.GetConfigValueById(GetConfigId(cpType), "Config") ?? "无";
        }


        private string GetConfigId( CpType cpType)
        {
            return "Chance_" + cpType.ToString();
        }

        public bool IsChanceNum( CpType cpType ,string singleNum)
        {
            string oldConfigStr = GetConfigVal(StaticEntity.config, cpType);
            if ( string.IsNullOrEmpty(oldConfigStr) || string.IsNullOrEmpty(singleNum) ) return false;

            // This is a plain substring test on the stored text, so "1" is found in "[12]".
            return oldConfigStr.Contains(singleNum);
        }



        private string GetNewConfigText( string oldConfigStr , string singleNumber , OperateType type)
        {
            if (string.IsNullOrEmpty(singleNumber)) return oldConfigStr;
            List<string> list = ToList(oldConfigStr);
            
            // Insert skips numbers already present. Delete removes the first matching entry. Any
            // other operation leaves the list unchanged.
            if (type == OperateType.Insert && !list.Contains(singleNumber)) list.Add(singleNumber);
            else if (type == OperateType.Delete) list.Remove(singleNumber);

            return ToStr(list);
        }



        private List<string> ToList(string str)
        {
            // The placeholder and empty text both read back as an empty set, so an empty stored
            // value round-trips.
            if (string.IsNullOrEmpty(str) || str.Equals("无")) return new List<string>();

            str = str.Replace("[", "");
            str = str.Replace("]", "");
            // The brackets are removed and the rest is split by UtilForList.ToCharList, then
            // sorted.
            List<string> list = CommonUtil.UtilForList.ToCharList(str);
            list.Sort();
            return list;
        }

        private string ToStr(List<string> list)
        {
            // Removing the last entry stores the placeholder instead of an empty string.
            if (list == null || list.Count == 0) return "无";

            list.Sort();
            string str = string.Empty;
            for (int k = 0; k < list.Count; k++)
            {
                // For example, ["7","3"] sorts to ["3","7"] and is written as "[3][7]".
                str = str + "[" + list[k] + "]";
            }
            return str;
        }
    }
}

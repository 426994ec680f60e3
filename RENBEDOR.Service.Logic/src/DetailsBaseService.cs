/*
 * Reads gap histories in the format the DetailsOf classes produce: ";"-ended entries, each the
 * number of misses before a hit, with the last entry holding the misses since the latest hit. The
 * methods parse that text through UtilToBaseService into numbers or pieces and derive counts from
 * it. These are the entries at or above a value, the entries equal to a value, the hits, the
 * current and largest gap, and how often each gap length occurs. GetResultForKeyValueStr turns
 * those frequencies into one display line.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class DetailsBaseService
    {
        private static DetailsBaseService instance = null;
        public static DetailsBaseService GetInstance()
        {
            if (instance == null) instance = new DetailsBaseService();
            return instance;
        }

        /// <summary>
        /// Keeps entries greater than or equal to number, not only those greater: "1;3;0;5;" with
        /// number 3 gives 3 and 5. Null or empty text gives an empty list.
        /// </summary>
        public List<int> GetListForLargeThan(string detailsStr, int number, bool canContainRepeat = false)
        {
            if (string.IsNullOrEmpty(detailsStr)) return new List<int>();
            List<int> list = UtilToBaseService.GetInstance().ToIntList(detailsStr, ";", canContainRepeat);
            return list.Where(c => c >= number).ToList();           
        }

        public List<int> GetListForEqual(string detailsStr, int number, bool canContainRepeat = false)
        {
            if (string.IsNullOrEmpty(detailsStr)) return new List<int>();
            List<int> list = UtilToBaseService.GetInstance().ToIntList(detailsStr, ";", canContainRepeat);
            return list.Where(c => c == number).ToList();
        }

        /// <summary>
        /// Counts through the list methods above, so the same inclusive bound and the same parsing
        /// apply.
        /// </summary>
        public int GetResultForLargeThan(string detailsStr, int number, bool canContainRepeat = false)
        {
            return GetListForLargeThan(detailsStr, number, canContainRepeat).Count;           
        }

        public int GetResultForEqual(string detailsStr, int number, bool canContainRepeat = false)
        {
            return GetListForEqual(detailsStr, number, canContainRepeat).Count; 
        }


        public int GetResultForSplitCount(string detailsStr)
        {
            if (string.IsNullOrEmpty(detailsStr)) return 0;
            List<string> list = UtilToBaseService.GetInstance().ToStrList(detailsStr, ";");
            // Number of entries, the closing miss run included.
            return list.Count;
        }

        /// <summary>
        /// 开出多少期
        /// </summary> 
        public int GetResultForOpenTimes(string detailsStr, bool canContainRepeat = false)
        {
            int count = GetResultForSplitCount(detailsStr);
            // One less than the entry count, as the last entry is the closing miss run (0 after a
            // hit): "0;2;0;" holds two hits.
            return count == 0 ? 0 : count - 1;
        }
        /// <summary>
        /// 获得当前遗漏值
        /// </summary>
        /// <param name="detailsStr"></param>
        /// <returns></returns>
        public int GetResultForCurrLost(string detailsStr)
        {
            //最后一个数据为当前遗漏值
            //1;1;1;0;0;1;2;3;0;2;2;1;1;3;1;0;1;0;3;0;0;3;1;3;6;0;2;4;2;
            if (string.IsNullOrEmpty(detailsStr) || detailsStr.Equals("无")) return 0;

            string strOne = "0";//数据有可能为空              
            // Short text such as "0;" or "12;" holds a single entry, so removing the separators
            // leaves just its digits.
            if (detailsStr.Length <= 3)
            {
                strOne = detailsStr.Replace(";", "");
            }
            else
            {
                // Drops the trailing ";" and then keeps the text after the last remaining ";". For
                // example "3;0;14;" becomes "3;0;14", whose last ";" is at index 3, and removing
                // the first four characters leaves "14".
                strOne = detailsStr.Substring(0, detailsStr.Length - 1);
                int index = strOne.LastIndexOf(";");
                strOne = strOne.Remove(0, index + 1);
            }
           
            // The last entry is the closing miss run, 0 when the history ends on a hit.
            return int.Parse(strOne);
        }
        /// <summary>
        /// 获得最大遗漏值
        /// </summary>
        /// <param name="detailsStr"></param>
        /// <returns></returns>
        public int GetResultForMaxLost(string detailsStr)
        {
            //最大的数据为最大遗漏值
            //1;1;1;0;0;1;2;3;0;2;2;1;1;3;1;0;1;0;3;0;0;3;1;3;6;0;2;4;2;
            if (string.IsNullOrEmpty(detailsStr) || detailsStr.Equals("无")) return 0;

            List<int> list = UtilToBaseService.GetInstance().ToIntList(detailsStr, ";");
            if (list == null || list.Count == 0) return 0;
            // Sorting ascending puts the largest gap last: "2;6;0;" sorts to 0, 2, 6 and returns
            // 6.
            list = list.OrderBy(c => c).ToList();
            return list[list.Count - 1];
        }

        /// <summary>
        /// 遗漏值次数统计
        /// </summary>
        /// <param name="detailsStr"></param>
        /// <param name="canContainRepeat"></param>
        /// <returns></returns>
        public Dictionary<string, int> GetResultForLostTimes(string detailsStr, bool canContainRepeat = false)
        {
            string valStr = string.Empty;
            Dictionary<string, int> dic = new Dictionary<string, int>();
            List<string> list = UtilToBaseService.GetInstance().ToStrList(detailsStr, ";");
            for (int index = 0; index < list.Count; index++)
            {
                valStr = list[index];
                // Single-character entries get a leading 0, so the text order of the keys matches
                // numeric order for gaps under 100. For example "3;12;3;" gives {"03": 2, "12":
                // 1}.
                if (valStr.Length == 1) valStr = "0" + valStr;
                if (!dic.Keys.Contains(valStr)) dic.Add(valStr, 1);
                else dic[valStr] = dic[valStr] + 1;
            }
            return dic;
        }

        /// <summary>
        /// key,int   Dictionary 转成字符串 [13:5次] [03:2次] 
        /// </summary>      
        public string GetResultForKeyValueStr(string detailsStr)
        {
            Dictionary<string, int> dic = GetResultForLostTimes(detailsStr, false);
            return GetResultForKeyValueStr(dic);
        }

        public string GetResultForKeyValueStr(Dictionary<string, int> dic)
        {
            StringBuilder sb = new StringBuilder();
            // Keys sort as text from highest to lowest, so the padded gaps come out largest first.
            // Each pair is written as "[key:count次] " with a trailing space, so the example above
            // gives "[12:1次] [03:2次] ".
            List<KeyValuePair<string, int>> list = dic.OrderByDescending(c => c.Key).ToList();
            for (int index = 0; index < list.Count; index++)
            {
                sb.Append("[" + list[index].Key + ":" + list[index].Value + "次] ");
            }
            return sb.ToString();
        }
    }
}

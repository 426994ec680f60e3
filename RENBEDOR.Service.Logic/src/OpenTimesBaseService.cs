/*
 * Counts how often each digit 0 to 9 has been drawn at each of five positions across a list of
 * draws. The list overload of GetOpenTimes gathers the character at positions 0 to 4 of every
 * Number, and the char overload tallies one position's characters. GetList turns each tally into a
 * SingleNumLostDB row and appends a totals row.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class OpenTimesBaseService
    {
        #region 创建单例

        private static OpenTimesBaseService instance;

        public static OpenTimesBaseService GetInstance()
        {
            if (instance == null)
                instance = new OpenTimesBaseService();
            return instance;
        }

        #endregion

        //根据数字列表，得到数字
        public List<SingleNumLostDB> GetList(List<NumberInfo> numberList)
        {

            // Null for a null or empty list; otherwise there are five entries, keyed 0 to 4.
            Dictionary<int, List<char>> numDic = GetOpenTimes(numberList);

            if (numDic == null || numDic.Count == 0)
                return null;

            List<SingleNumLostDB> returnList = new List<SingleNumLostDB>();
            SingleNumLostDB singleNum = null;
            //统计位置的数字
            foreach (KeyValuePair<int, List<char>> kpv in numDic)
            {
                singleNum = new SingleNumLostDB();
                // Every row takes the type name of the first draw, so the list is expected to hold
                // one lottery type.
                singleNum.CpTypeName = numberList[0].TypeText;
                singleNum.PositionId = kpv.Key;
                singleNum.PositionName = ConstEntity.positionNameArray_1[kpv.Key];
               
                // 把某一位的数据分析出来
                Dictionary<string, int> values = GetOpenTimes(kpv.Value);
                // Digits never drawn at this position count 0; characters other than 0 to 9 are
                // tallied in values but not copied.
                singleNum._0 = values.ContainsKey("0") ? values["0"] : 0;
                singleNum._1 = values.ContainsKey("1") ? values["1"] : 0;
                singleNum._2 = values.ContainsKey("2") ? values["2"] : 0;
                singleNum._3 = values.ContainsKey("3") ? values["3"] : 0;
                singleNum._4 = values.ContainsKey("4") ? values["4"] : 0;
                singleNum._5 = values.ContainsKey("5") ? values["5"] : 0;
                singleNum._6 = values.ContainsKey("6") ? values["6"] : 0;
                singleNum._7 = values.ContainsKey("7") ? values["7"] : 0;
                singleNum._8 = values.ContainsKey("8") ? values["8"] : 0;
                singleNum._9 = values.ContainsKey("9") ? values["9"] : 0;

                returnList.Add(singleNum);
            }

            //计算出列
            singleNum = new SingleNumLostDB();
            // The totals row sums each digit over all positions and leaves CpTypeName and
            // PositionId at their defaults: counts 2 and 3 for digit 7 at two positions give _7 =
            // 5.
            singleNum.PositionName = "";
            singleNum._0 = returnList.Sum(c=>c._0);
            singleNum._1 = returnList.Sum(c => c._1);
            singleNum._2 = returnList.Sum(c => c._2);
            singleNum._3 = returnList.Sum(c => c._3);
            singleNum._4 = returnList.Sum(c => c._4);
            singleNum._5 = returnList.Sum(c => c._5);
            singleNum._6 = returnList.Sum(c => c._6);
            singleNum._7 = returnList.Sum(c => c._7);
            singleNum._8 = returnList.Sum(c => c._8);
            singleNum._9 = returnList.Sum(c => c._9);
            returnList.Add(singleNum);
            return returnList;
        }

        //一行数据
        private Dictionary<int, List<char>> GetOpenTimes(List<NumberInfo> numberList)
        {
            if (numberList == null || numberList.Count == 0)
                return null;


            String number = String.Empty;
            //结果集
            Dictionary<int, List<char>> dic = new Dictionary<int, List<char>>();

            
            //获取每一个位置的号码
            for (int i = 0; i < numberList.Count; i++)
            {
                number = numberList[i].Number;
                // Every Number needs at least five characters or number[j] throws; three-digit
                // results are stored padded to five. Draws "12345" and "13345" give position 1 the
                // characters '2' and '3'.
                for (int j = 0; j < 5; j++)
                {
                    if (!dic.ContainsKey(j))
                        dic.Add(j, new List<char>() { number[j] });
                    else
                        dic[j].Add(number[j]);
                }
            }
            
            return dic;
        }

        private Dictionary<String, Int32> GetOpenTimes(List<char> list)
        {
            // Characters '1', '1', '4' give 2 for "1" and 1 for "4".
            Dictionary<String, Int32> dic = new Dictionary<string, int>();
            String key = String.Empty;
            for (int i = 0; i < list.Count; i++)
            {
                key = list[i].ToString();
                if (!dic.ContainsKey(key))
                    dic.Add(key, 1);
                else
                    dic[key]++;
            }
            return dic;
        }
    }
}

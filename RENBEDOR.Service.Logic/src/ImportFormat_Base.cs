/*
 * Turns pasted text into NumberInfo draws for one type, sorted by NumId. Today's date is the
 * separator between draws, so text carrying another day's date is not split there. Line breaks,
 * tabs, spaces, '-', '_' and '期' are stripped before splitting, so digits from one draw end up
 * adjacent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    /// <summary>
    /// Parses pasted text in which each draw starts with today's date, followed by a 3-digit rank
    /// (4 digits for types with four-digit ranks) and a 5-digit number.
    /// </summary>
    public class ImportFormat_Base
    {
        private static ImportFormat_Base instance;
        public static ImportFormat_Base GetInstance()
        {
            if (instance == null)
                return new ImportFormat_Base();
            return instance;
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, string fileContent)
        {
            List<NumberInfo> numList = new List<NumberInfo>();

            try
            {
                //将数据转换为一个数组

                string splitStr = "#@#";
                // The eight-digit date is replaced before the six-digit one. The other way round,
                // the six-digit form would match inside the eight-digit date and leave its first
                // two digits at the start of a chunk.
                string dateNow = DateTime.Now.ToString("yyyyMMdd");


                fileContent = fileContent.Replace(dateNow, splitStr);
                string dateNow_Short = DateTime.Now.ToString("yyMMdd");
                fileContent = fileContent.Replace(dateNow_Short, splitStr);


                fileContent = fileContent.Replace("\r", "");
                fileContent = fileContent.Replace("\n", "");
                fileContent = fileContent.Replace("\t", "");
                fileContent = fileContent.Replace("-", "");
                fileContent = fileContent.Replace("_", "");
                fileContent = fileContent.Replace(" ", "");
                fileContent = fileContent.Replace("期", "");




                //获取彩种是否需要包含四位排名
                bool needRank = NumberService.GetInstance().HasFourRank(obj.Type);


                

                List<string> strList = UtilForList.ToList(fileContent, splitStr);


                NumberInfo number = null;
                for (int index = 0; index < strList.Count; index++)
                {
                    number = new NumberInfo();
                    number.TypeIndex = obj.EnumIndexStr;
                    number.TypeText = obj.ShortName;



                    // A chunk shorter than the rank and 5 digits throws here. The catch then returns
                    // the draws already parsed.
                    number.Number = strList[index].Substring(needRank ? 4 : 3, 5);



                    number.RankIdStr = strList[index].Substring(0, needRank ? 4 : 3);
                    // A non-numeric rank gives RankId 0.
                    number.RankId = UtilForParse.ToInt(number.RankIdStr, 0);

                  


                    // NumId is today's eight date digits followed by the rank string, so draws of
                    // one day sort by rank, and a string that does not parse gives 0.
                    number.NumId = UtilForParse.ToDecimal(dateNow + number.RankIdStr, 0);

                    numList.Add(number);
                }

                // The output is ascending whatever order the draws were pasted in.
                if (numList.Count > 0)
                    numList = numList.OrderBy(c => c.NumId).ToList();

                return numList;

            }
            catch (Exception ex)
            {
                // Any exception, including one from a null fileContent, returns the draws parsed
                // so far, and nothing is logged.
                return numList;
            }

        }



        
    }
}

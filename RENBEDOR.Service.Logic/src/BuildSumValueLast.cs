/*
 * Gathers numbers by the last digit of their digit sum, reading one prepared text file per
 * requested digit and concatenating the results. The string overload splits its input into digits.
 * The array overload then reads each file and adds up the counts that GetSumValueLastFromFile
 * takes from BuildElseLogicService.
 */
using RENBEDOR.Core.Common;
using System.IO;
using RENBEDOR.Core.Entity;
using System.Text;


namespace RENBEDOR.Service.Logic
{
    public class BuildSumValueLast
    {
        private static BuildSumValueLast instance;

        public static BuildSumValueLast GetInstance()
        {
            if (instance == null)
                instance = new BuildSumValueLast();

            return instance;
        }

        /// <summary>
        /// Missing files are skipped and add nothing. Example: _3 with {"1","2"} and both files
        /// present totals 100 + 100 = 200.
        /// </summary>
        public string BuildNumber(PositionType positionType, string[] array, out int numberCount)
        {
            numberCount = 0;
            string result = string.Empty;
            int totalCount = 0;
            StringBuilder builder = new StringBuilder();
            for (int i = 0; i < array.Length; i++)
            {
                // Each file read overwrites numberCount, so totalCount holds the running sum and
                // is assigned back at the end.
                result = GetSumValueLastFromFile(positionType, array[i], out numberCount);
                if (!string.IsNullOrEmpty(result))
                {
                    totalCount += numberCount;
                    builder.Append(result);
                }
            }

            numberCount = totalCount;
            return builder.ToString();
        }

        public string BuildNumber(PositionType positionType, string targetStr, out int numberCount)
        {
            numberCount = 0;
            // Without a semicolon each character is one digit: "3" reads one file and "37" reads
            // the files for 3 and 7. With a semicolon the parts between separators are used, so
            // "3;7" gives the same result.
            if (targetStr.IndexOf(";") < 0)
            {
                if (targetStr.Length == 1)
                    return GetSumValueLastFromFile(positionType, targetStr, out numberCount);
                else
                {
                    char[] x = targetStr.ToCharArray();
                    string[] y = new string[x.Length];
                    for (int j = 0; j < x.Length; j++)
                    {
                        y[j] = x[j].ToString();
                    }
                    return BuildNumber(positionType, y, out numberCount);
                }
            }
            else
            {
                string[] y = targetStr.Split(new string[] { ";" }, System.StringSplitOptions.RemoveEmptyEntries);
                return BuildNumber(positionType, y, out numberCount);
            }
        }

        /// <summary>
        /// The path is a fixed folder under the executable directory plus a subfolder per position
        /// type and a file name containing targetStr. For a type outside _2 to _5 the path stays at
        /// the folder, File.Exists is false for a directory, and null with 0 comes back.
        /// </summary>
        public string GetSumValueLastFromFile(PositionType positionType, string targetStr, out int numberCount)
        {
            numberCount = 0;
            string path = CommonStatic.exeDirPath + @"\txt\和尾\";
            if (positionType == PositionType._2)
                path +=@"两星和尾\" + "和尾" + targetStr + ".txt";
            else if (positionType == PositionType._3)
                path += @"三星和尾\" + "和尾" + targetStr + ".txt";
            else if (positionType == PositionType._4)
                path += @"四星和尾\" + "和尾" + targetStr + ".txt";
            else if (positionType == PositionType._5)
                path += @"五星和尾\" + "和尾" + targetStr + ".txt";

            if (!File.Exists(path))
            {
                numberCount = 0;
                return null;
            }

            // The count is the table value 10 to the power of (places − 1), e.g. 100 for _3, not a
            // count of the file's entries.
            string result = BuildElseLogicService.GetInstance().GetNumberCount(BuyKind.SumValueLast, positionType);
            numberCount = int.Parse(result);
            return File.ReadAllText(path);
        }
    }
}

/*
 * Builds a report for each digit 0 through 9, using the SingleData generator over the fixed
 * position-id string "01234". Each digit gets a label, its details if any, and a CRLF. A title can
 * come first.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class GetTenNumIn5
    {
        private static GetTenNumIn5 instance = null;
        public static GetTenNumIn5 GetInstance()
        {
            if (instance == null)
            {
                instance = new GetTenNumIn5();
            }
            return instance;
        }

        public string GetDetails(List<NumberInfo> numberList, bool showDetailsTitle = false)
        {
            if (numberList == null || numberList.Count == 0)
            {
                // An empty or null list returns a fixed placeholder text instead of loading
                // numbers.
                return "无";
            }

            var positionIds = "01234";
            var detialsStr = string.Empty;

            StringBuilder builder_Main = new StringBuilder();

            if (showDetailsTitle)
            {
                // No lottery type is passed, so the title depends on the first number's TypeText
                // being non-empty.
                var title = DetailsElseLogicService.GetInstance().GetDetailsStr_Title(null, numberList[0].TypeText, "无");
                builder_Main.Append(title);
            }

            for (int i = 0; i < 10; i++)
            {
                builder_Main.Append("[五星" + i + "]");

                detialsStr = DetailsOfSingleData.GetInstance().GetDetails(numberList, positionIds, i.ToString());
                // An empty or null result leaves only the label on that line.
                if (!string.IsNullOrEmpty(detialsStr))
                {
                    builder_Main.Append(detialsStr);
                }

                builder_Main.Append("\r\n");
            }

            return builder_Main.ToString();
        }
    }
}

/*
 * Reads the prepared number list for a position type and target from a text file under the
 * executable directory, taking its count from the BuildElseLogicService table.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System.IO;

namespace RENBEDOR.Service.Logic
{
    public class BuildSingleData
    {
        private static BuildSingleData instance;

        public static BuildSingleData GetInstance()
        {
            if (instance == null)
                instance = new BuildSingleData();

            return instance;
        }

        public string BuildNumber(PositionType type, string targetStr, out int numberCount)
        {
            numberCount = 0;
            // targetStr only selects the file; the count is the fixed value for the position type,
            // e.g. 271 for _3, whatever the file holds. A missing file returns null with count 0.
            string filePath = PathBaseService.GetFilePath(CommonStatic.exeDirPath, BuyKind.SingleData, type, targetStr);
            if (!File.Exists(filePath))
            {
                numberCount = 0;
                return null;
            }

            string safeCount = BuildElseLogicService.GetInstance().GetNumberCount(BuyKind.SingleData, type);
            numberCount = int.Parse(safeCount);

            return File.ReadAllText(filePath);
        }
    }
}

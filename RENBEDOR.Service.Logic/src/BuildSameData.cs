/*
 * Returns the same-digit numbers for a position type. One and two places are written inline.
 * Longer ones are read from a prepared text file, and their count comes from the
 * BuildElseLogicService table.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System.IO;

namespace RENBEDOR.Service.Logic
{
    public class BuildSameData
    {
        private static BuildSameData instance;

        public static BuildSameData GetInstance()
        {
            if (instance == null)
                instance = new BuildSameData();

            return instance;
        }

        public string BuildNumber(PositionType positionType, out int numberCount)
        {
            if (positionType == PositionType._1)
            {
                numberCount = 10;
                return "0 1 2 3 4 5 6 7 8 9 ";
            }
            if (positionType == PositionType._2)
            {
                numberCount = 10;
                return "00 11 22 33 44 55 66 77 88 99 ";
            }

            // A missing file gives null and count 0. The count is not computed from the file text,
            // so it matches only if the file agrees with the table (e.g. 280 for _3).
            string filePath = PathBaseService.GetFilePath(CommonStatic.exeDirPath, BuyKind.SameData, positionType);
            if (!File.Exists(filePath))
            {
                numberCount = 0;
                return null;
            }

            string safeCount = BuildElseLogicService.GetInstance().GetNumberCount(BuyKind.SameData, positionType);
            numberCount = int.Parse(safeCount);

            return File.ReadAllText(filePath);
        }
    }
}

/*
 * Classifies the digits at chosen positions of a draw by whether they repeat. ContainData picks
 * each digit named in positionId out of openNumber and counts repeats. GetNumberSameType maps that
 * count and the number of positions to a SameDataType. GetNumberSameRemark reduces the type to one
 * of three labels.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ContainSameData
    {
        private static ContainSameData instance = null;

        public static ContainSameData GetInstance()
        {
            if (instance == null)
                instance = new ContainSameData();

            return instance;
        }

        public SameDataType GetNumberSameType(string openNumber, string positionId)
        {
            if (string.IsNullOrEmpty(positionId))
                return SameDataType.Same_0;

            // The number of positions, not the digits, decides which types are possible. Two
            // positions can only give 对子, four only 半顺 and five or more only 全顺.
            int posInt = positionId.Length;
            int sameNumberCount = 0;
            bool hasSame = ContainData(openNumber, positionId, out sameNumberCount);

            if (posInt == 1)
                return SameDataType.Same_0;
            else if (posInt == 2)
                return hasSame ? SameDataType.对子 : SameDataType.Same_0;
            else if (posInt == 3)
            {
                // For three positions, "222" gives 3 (豹子) and "122" gives 2 (对子). Three distinct
                // digits give 0, which falls through to Same_0.
                if (sameNumberCount == 3)
                    return SameDataType.豹子;
                else if (sameNumberCount == 2)
                    return SameDataType.对子;
                else if (sameNumberCount == 1)
                    return SameDataType.组六;

                return SameDataType.Same_0;
            }
            else if (posInt == 4)
                return hasSame ? SameDataType.半顺 : SameDataType.Same_0;
            else
                return hasSame ? SameDataType.全顺 : SameDataType.Same_0;
        }

        public string GetNumberSameRemark(string openNumber, string positionId)
        {
            SameDataType type = GetNumberSameType(openNumber, positionId);
            if (type == SameDataType.对子 || type == SameDataType.组六 || type == SameDataType.半顺 || type == SameDataType.全顺)
                return "对子";
            else if (type == SameDataType.豹子)
                return "豹子";

            // Same_0 and any other type fall through to "组六".
            return "组六";
        }

        public bool ContainData(string openNumber, string positionId, out int sameNumberCount)
        {
            List<string> numberList = new List<string>();
            bool hasSame = false;
            string currentNumber = string.Empty;
            int currentPos = 0;
            int count = 0;
            for (int i = 0; i < positionId.Length; i++)
            {
                currentPos = int.Parse(positionId[i].ToString());
                // Each character of positionId is one zero-based index into openNumber. For
                // example, "024" picks the 1st, 3rd and 5th digits.
                currentNumber = openNumber[currentPos].ToString();
                if (numberList.Contains(currentNumber))
                {
                    hasSame = true;
                    count++;
                }
                else
                    numberList.Add(currentNumber);
            }
            // count is the number of repeated occurrences, plus one for the first. "122" gives 2,
            // "222" gives 3, and "1122" also gives 3.
            sameNumberCount = count == 0 ? 0 : count + 1;
            return hasSame;
        }
    }
}

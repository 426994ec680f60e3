/*
 * Tests whether a chosen number matches the digits of a draw at given positions; an empty draw or
 * number is never a match.
 */
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class ContainSingleData
    {
        private static ContainSingleData instance = null;

        public static ContainSingleData GetInstance()
        {
            if (instance == null)
                instance = new ContainSingleData();

            return instance;
        }

        public bool ContainData(string openNumber, string positionId, string singleNumber)
        {
            if (string.IsNullOrEmpty(openNumber) || string.IsNullOrEmpty(singleNumber))
                return false;

            // The digits at the positions are extracted first, then compared with singleNumber by
            // ContainBaseService with false.
            string numberStr = NumberService.GetInstance().GetNumberForTargetPosition(openNumber, positionId);
            return ContainBaseService.GetInstance().ContainData(singleNumber, numberStr, false);
        }
    }
}

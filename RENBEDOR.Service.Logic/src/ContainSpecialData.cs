/*
 * Tests draw digits against special numbers. The fixed list of special numbers is loaded once from
 * ConstEntity when the single instance is created. ContainData instead checks against a
 * caller-supplied string.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class ContainSpecialData
    {
        private List<string> specialNumList;
        private static ContainSpecialData instance = null;

        public static ContainSpecialData GetInstance()
        {
            if (instance == null)
                instance = new ContainSpecialData();

            return instance;
        }

        /// <summary>
        /// The constructor is private, so the list can only be built through GetInstance.
        /// </summary>
        private ContainSpecialData()
        {
            specialNumList = ConstEntity.specialNumberArray.ToList<string>();
        }

        public bool IsSpecialData(string fixNumber)
        {
            if (specialNumList == null || specialNumList.Count == 0 || string.IsNullOrEmpty(fixNumber))
                return false;

            // IsSpecialData needs an exact match against an entry of the list.
            return specialNumList.Contains(fixNumber);
        }

        public bool ContainData(string openNumber, string positionId, string specialNumber)
        {
            if (string.IsNullOrEmpty(openNumber) || string.IsNullOrEmpty(specialNumber))
                return false;

            string numberStr = NumberService.GetInstance().GetNumberForTargetPosition(openNumber, positionId);
            // This is a substring test, so the selected digits "345" match a specialNumber of
            // "123456".
            if (specialNumber.Contains(numberStr))
                return true;

            return false;
        }
    }
}

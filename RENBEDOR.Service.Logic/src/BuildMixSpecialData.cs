/*
 * Builds those two-digit pairs from 00 to 99 for which ContainMixSpecialData returns text for the
 * given type.
 */
using System.Text;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class BuildMixSpecialData
    {
        private static BuildMixSpecialData instance;

        public static BuildMixSpecialData GetInstance()
        {
            if (instance == null)
                instance = new BuildMixSpecialData();

            return instance;
        }

        /// <summary>
        /// For each (one, two) pair the checker returns the string to emit, or null or empty to
        /// skip it; each kept string gets a trailing space and is counted, so the output format
        /// comes entirely from that checker.
        /// </summary>
        public string BuildNumber(MixSpecialDataType mixSpecialDataType, out int numberCount)
        {
            numberCount = 0;
            StringBuilder builder = new StringBuilder();
            string containStr = string.Empty;
            for (int one = 0; one < 10; one++)
            {
                for (int two = 0; two < 10; two++)
                {
                    containStr = ContainMixSpecialData.GetInstance().GetNumberBy(one, two, mixSpecialDataType);
                    if (!string.IsNullOrEmpty(containStr))
                    {
                        builder.Append(containStr + " ");
                        numberCount++;
                    }
                }
            }

            return builder.ToString();
        }
    }
}

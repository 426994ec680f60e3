using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class ContainMixSpecialData
    {
        private static ContainMixSpecialData instance = null;

        public static ContainMixSpecialData GetInstance()
        {
            if (instance == null)
                instance = new ContainMixSpecialData();

            return instance;
        }

        public bool ContainData(string openNumber, string positionId, MixSpecialDataType type)
        {
            if (string.IsNullOrEmpty(openNumber))
                return false;

            string numberStr = NumberService.GetInstance().GetNumberForTargetPosition(openNumber, positionId);
            return ContainData(numberStr, type);
        }

        /// <summary>
        /// Reads only the first two characters of numberStr, each parsed as one digit; fewer than
        /// two characters throws. A string of digits is expected.
        /// </summary>
        public bool ContainData(string numberStr, MixSpecialDataType type)
        {
            int num_1 = int.Parse(numberStr[0].ToString());
            int num_2 = int.Parse(numberStr[1].ToString());
            // Mix_Big_Big (大大/小小) matches when both digits fall on the same side of 4/5, e.g. "57"
            // or "13"; Mix_Big_Small (大小/小大) matches when they fall on opposite sides, e.g. "58"
            // does not match but "38" does. Likewise Mix_Single_Single is same parity (单单/双双)
            // and Mix_Single_Double mixed parity (单双/双单), as TransferService names them.
            if (type == MixSpecialDataType.Mix_Big_Big)
            {
                if ((num_1 >= 5 && num_2 >= 5) || (num_1 <= 4 && num_2 <= 4))
                    return true;

                return false;
            }
            else if (type == MixSpecialDataType.Mix_Big_Small)
            {
                if ((num_1 >= 5 && num_2 <= 4) || (num_2 >= 5 && num_1 <= 4))
                    return true;

                return false;
            }
            else if (type == MixSpecialDataType.Mix_Single_Single)
            {
                if ((num_1 % 2 == 0 && num_2 % 2 == 0) || (num_2 % 2 == 1 && num_1 % 2 == 1))
                    return true;

                return false;
            }
            else if (type == MixSpecialDataType.Mix_Single_Double)
            {
                if ((num_1 % 2 == 0 && num_2 % 2 == 1) || (num_2 % 2 == 0 && num_1 % 2 == 1))
                    return true;

                return false;
            }

            // Any other type value never matches.
            return false;
        }

        /// <summary>
        /// Applies the same tests as ContainData to two given digits and returns them joined, e.g.
        /// 3 and 8 give "38" for Mix_Big_Small. It returns null when they do not fit the type.
        /// </summary>
        public string GetNumberBy(int num_1, int num_2, MixSpecialDataType type)
        {
            if (type == MixSpecialDataType.Mix_Big_Big)
            {
                if ((num_1 >= 5 && num_2 >= 5) || (num_1 <= 4 && num_2 <= 4))
                    return num_1.ToString() + num_2.ToString();
            }
            else if (type == MixSpecialDataType.Mix_Big_Small)
            {
                if ((num_1 >= 5 && num_2 <= 4) || (num_2 >= 5 && num_1 <= 4))
                    return num_1.ToString() + num_2.ToString();
            }
            else if (type == MixSpecialDataType.Mix_Single_Single)
            {
                if ((num_1 % 2 == 0 && num_2 % 2 == 0) || (num_2 % 2 == 1 && num_1 % 2 == 1))
                    return num_1.ToString() + num_2.ToString();
            }
            else if (type == MixSpecialDataType.Mix_Single_Double)
            {
                if ((num_1 % 2 == 0 && num_2 % 2 == 1) || (num_2 % 2 == 0 && num_1 % 2 == 1))
                    return num_1.ToString() + num_2.ToString();
            }

            return null;
        }
    }
}

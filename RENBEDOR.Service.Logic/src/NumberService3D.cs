/*
 * Pads a number string toward five characters with a fill string on the left, on the right, or on
 * both sides.
 */
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class NumberService3D
    {
        private static NumberService3D instance;
        public static NumberService3D GetInstance()
        {
            if (instance == null)
                instance = new NumberService3D();
            return instance;
        }


        /// <summary>
        /// Input of length 5 comes back as is. HeadTrim and TailTrim add (5 - length) copies of
        /// trimNumStr, so '123' with '0' becomes '00123' or '12300'. HeadTailTrim wraps only
        /// three-character input, giving '01230'. Input longer than five is returned unchanged, and
        /// a fill string longer than one character gives a result longer than five.
        /// </summary>
        public string HandleNumTrim(string num, TrimType trimType, string trimNumStr)
        {
            int numLenth = num.Length;

            int trimNumRepectTime = 5 - numLenth;

            if (numLenth == 5)
                return num;

            string numResult = string.Empty;


            //在头部补零
            if (trimType == TrimType.HeadTrim)
            {
                for (int index = 0; index < trimNumRepectTime; index++)
                {
                    numResult += trimNumStr;
                }
                numResult += num;
            }
            else if (trimType == TrimType.TailTrim)
            {
                numResult += num;

                for (int index = 0; index < trimNumRepectTime; index++)
                {
                    numResult += trimNumStr;
                }

            }

            else if (trimType == TrimType.HeadTailTrim)
            {
                if (numLenth == 3)
                    numResult = trimNumStr + num + trimNumStr;
                else
                    numResult = num;
            }
            else
            {
                numResult = num;
            }





            return numResult;

        }








    }
}

/*
 * Picks digits out of an opened number by position, either several at once from a position code or
 * a single one through PositionIdService.
 */
namespace RENBEDOR.Service.Logic
{
    public class NumberServicePosition
    {
        private static NumberServicePosition instance;
        public static NumberServicePosition GetInstance()
        {
            if (instance == null)
                instance = new NumberServicePosition();
            return instance;
        }


        /// <summary>
        /// 根据定位串号,获取组合定位结果
        /// positionId:定位码,如25410,这里是对应 五位数字中的 2,5,4,1,0位数字
        /// </summary>
        public string GetNumberForTargetPosition(string openNumber, string positionId)
        {
            // A five-character code returns the whole number. Otherwise each character is a
            // zero-based index, so '31' on '98765' gives '68', and a non-digit character throws.
            if (positionId.Length == 5)
                return openNumber;


            string number = string.Empty;
            string numberResult = string.Empty;

            int index = 0;
            //查询针对该位置的定位表
            for (int num = 0; num < positionId.Length; num++)
            {
                index = int.Parse(positionId[num].ToString());

                number = openNumber[index].ToString();

                numberResult += number;




            }

            return numberResult;
        }

        /// <summary>
        /// index is one-based and is lowered by one before PositionIdService maps it. An empty
        /// string is returned when no position comes back.
        /// </summary>
        public string GetNumberForSingle(string openNumber, string positionId, int index)
        {
            int? intIndex = PositionIdService.GetInstance().GetPositionIndexValue(positionId, index - 1);

            return intIndex.HasValue ? openNumber[intIndex.Value].ToString() : string.Empty;
        }








    }
}

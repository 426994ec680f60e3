/*
 * Copies draw fields between NumberInfo and the NumberLatest and NumberHistory entities.
 * GetOrderIndex is inherited from NumberServiceBase. Every converter given null returns a new
 * empty object rather than null.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class NumberTransferService : NumberServiceBase
    {
        private static NumberTransferService instance;
        public static NumberTransferService GetInstance()
        {
            if (instance == null)
                instance = new NumberTransferService();
            return instance;
        }


        /// <summary>
        /// Copies every draw field and also fills OrderIndex from the global type list, so a
        /// TypeIndex that is not found there gives an empty OrderIndex.
        /// </summary>
        public NumberLatest BaseToLatest(NumberInfo number)
        {
            NumberLatest latest = new NumberLatest();

            if (number == null)
                return latest;



            latest.TypeIndex = number.TypeIndex;
            latest.TypeText = number.TypeText;
            latest.NumId = number.NumId;
            latest.RankIdStr = number.RankIdStr;
            latest.RankId = number.RankId;
            latest.Date = number.Date;
            latest.Time = number.Time;
            latest.Number = number.Number;


            latest.OrderIndex = GetOrderIndex(number.TypeIndex);

            return latest;
        }



        /// <summary>
        /// The reverse copy sets no order value, since NumberInfo gets none here.
        /// </summary>
        public NumberInfo LatestToBase(NumberLatest number)
        {
            NumberInfo info = new NumberInfo();

            if (number == null)
                return info;



            info.TypeIndex = number.TypeIndex;
            info.TypeText = number.TypeText;
            info.NumId = number.NumId;
            info.RankIdStr = number.RankIdStr;
            info.RankId = number.RankId;
            info.Date = number.Date;
            info.Time = number.Time;
            info.Number = number.Number;




            return info;
        }

        /// <summary>
        /// History copies always have empty Date and Time, whatever the source holds. Number and
        /// the identifying fields are copied.
        /// </summary>
        public NumberHistory BaseToHistory(NumberInfo number)
        {
            NumberHistory latest = new NumberHistory();

            if (number == null)
                return latest;



            latest.TypeIndex = number.TypeIndex;
            latest.TypeText = number.TypeText;
            latest.NumId = number.NumId;
            latest.RankIdStr = number.RankIdStr;
            latest.RankId = number.RankId;



            //这里将会清空值
            latest.Date = "";
            latest.Time = "";

            latest.Number = number.Number;



            return latest;
        }


        /// <summary>
        /// Date and Time are copied back as stored, which is empty for rows made by BaseToHistory.
        /// </summary>
        public NumberInfo HistoryToBase(NumberHistory number)
        {
            NumberInfo info = new NumberInfo();

            if (number == null)
                return info;



            info.TypeIndex = number.TypeIndex;
            info.TypeText = number.TypeText;
            info.NumId = number.NumId;
            info.RankIdStr = number.RankIdStr;
            info.RankId = number.RankId;
            info.Date = number.Date;
            info.Time = number.Time;
            info.Number = number.Number;




            return info;
        }


        /// <summary>
        /// Converts each draw in order. Null and empty input both give a new empty list.
        /// </summary>
        public List<NumberHistory> BaseToHistory(List<NumberInfo> numberList)
        {
            if (numberList == null || numberList.Count == 0)
                return new List<NumberHistory>();

            List<NumberHistory> listHistory = new List<NumberHistory>();
            NumberHistory history = null;
            for (int index = 0; index < numberList.Count; index++)
            {

                history = BaseToHistory(numberList[index]);

                listHistory.Add(history);


            }




            return listHistory;
        }







    }
}

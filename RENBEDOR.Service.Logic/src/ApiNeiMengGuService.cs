/*
 * Reads a lottery API's XML feed into NumberInfo records for the lottery type passed in.
 * GetUrlPath returns one fixed query URL whatever its arguments. ToNumberList loads the response
 * and keeps item elements whose id contains CurrentDate. It derives rank and NumId from that id
 * and returns the records sorted by NumId.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml;

using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;


namespace RENBEDOR.Service.Logic
{
    public  class ApiNeiMengGuService : GrapServiceImp
    {
        #region 创建单例
        private static ApiNeiMengGuService instance;

        public static ApiNeiMengGuService GetInstance()
        {
            if (instance == null)
                instance = new ApiNeiMengGuService();
            return instance;
        }
        #endregion

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string result = "http://api.caipiaokong.com/lottery/?name=nmgssc&format=xml&uid=YOUR_UID&token=YOUR_TOKEN&num=50";
            return result; 
        }

        List<NumberInfo> numberList = null;
        NumberInfo number = null;
        public override List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(htmlStr);

            // Null, not an empty list, when the feed has no item elements; XML that fails to parse
            // throws from LoadXml.
            XmlNodeList nodeList = doc.DocumentElement.SelectNodes("//item");
            if (nodeList == null || nodeList.Count == 0)
                return null;

            String id = String.Empty;
            String innerText = String.Empty;
            numberList = new List<NumberInfo>();
            String typeIndex = ((int)cpType).ToString();
            String typeText = CpTypeService.GetInstance().GetNameForShort(cpType);
            for (int i = 0; i < nodeList.Count; i++)
            {
                id = nodeList[i].Attributes["id"].Value;
                // Items from other days are dropped by a substring test on the id.
                if (!id.Contains(CurrentDate))
                    continue;

                innerText = nodeList[i].InnerText;
                // Commas between digits are removed, so "1,2,3,4,5" is stored as "12345".
                innerText = innerText.Replace(",", "");

                
                number = new NumberInfo();
                // The first eight characters of the id are removed to leave the rank: an id of
                // "YYYYMMDD045" gives "045" and RankId 45.
                number.RankIdStr = id.Remove(0, 8);
                number.RankId = Int32.Parse(number.RankIdStr);

                if (startRank != null && number.RankId < startRank)
                    continue;

                number.Date = CurrentDate;
                number.NumId = NumIdService.GetInstance().GetNumId(id);
                number.Number = innerText;
                // Time is stored exactly as the dateline attribute gives it, with no seconds
                // appended.
                number.Time = nodeList[i].Attributes["dateline"].Value;
                number.TypeIndex = typeIndex;
                number.TypeText = typeText;
                numberList.Add(number);
            }

            if (numberList.Count > 0)
                numberList = numberList.OrderBy(c => c.NumId).ToList();

            return numberList;
        }
    }
}

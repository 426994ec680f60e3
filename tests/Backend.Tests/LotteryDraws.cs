/*
 * Builds HeNeiWu draw lists dated today and inserts bet-type rows for the lottery tests. Make only
 * creates the entries in memory, Store also writes them through NumberBaseDAL, and BuyType inserts
 * one row whose SQL text is built from its arguments.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;

namespace Backend.Tests
{
    /// <summary>
    /// Today's HeNeiWu draws (ranks 1, 2, … in the given order) and bet-type rows for the tests of
    /// the lottery library.
    /// </summary>
    internal static class LotteryDraws
    {
        /// <summary>
        /// Looked up on every get, so it reflects the types as last loaded.
        /// </summary>
        public static CpTypeObj HeNei
        {
            get { return CpTypeObjService.GetInstance().GetObjByType(CpType.HeNeiWu); }
        }

        public static List<NumberInfo> Make(params string[] numbers)
        {
            CpTypeObj obj = HeNei;
            var list = new List<NumberInfo>();
            for (int i = 0; i < numbers.Length; i++)
            {
                // Ranks start at 1 and are padded to three digits; NumId appends that rank to
                // today's date, and Time runs from 10:00 to 10:09 for the first ten numbers.
                string rank = (i + 1).ToString("000");
                list.Add(new NumberInfo { TypeIndex = obj.EnumIndexStr, TypeText = obj.ShortName, RankId = i + 1, RankIdStr = rank,
                    Number = numbers[i], NumId = decimal.Parse(CommonStatic.currentDate + rank), Time = "10:0" + i });
            }
            return list;
        }

        public static List<NumberInfo> Store(params string[] numbers)
        {
            List<NumberInfo> list = Make(numbers);
            NumberBaseDAL.GetInstance().Insert(HeNei, list);
            return list;
        }

        /// <summary>A RENBEDOR_BuyType row shown in the notices, alerting from a miss of 3.</summary>
        public static void BuyType(BuyType type, string typeName, PositionType position, BuyKind kind, string details = null)
        {
            // KeyID is typeName joined with details, with a null details adding nothing; Details
            // is written as SQL null when absent. NumberCount is 1 and InsertToNotice is "是".
            DbEntry.ExecuteNonQuery(string.Format("insert into RENBEDOR_BuyType (KeyID, TypeIndex, TypeName, PositionTypeIndex, Details, NumberCount, NormalFilter, InsertToNotice, BuyKindIndex) " +
                "values ('{0}', {1}, '{2}', {3}, {4}, 1, 3, '是', {5})", typeName + details, (int)type, typeName, (int)position, details == null ? "null" : "'" + details + "'", (int)kind));
        }
    }
}

/*
 * Formats notice records, single-number statistics and draw results into bracketed text lines. The
 * list overload starts with an optional draw title from GetMessageTitle and a blank line, then
 * writes one line per NoticeInfoDB through the single-record overload, each ending in CRLF.
 * EmailService uses that result as a mail body.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class MessageService
    {
        private static MessageService instance;
        public static MessageService GetInstance()
        {
            if (instance == null)
                instance = new MessageService();
            return instance;
        }

        //获取信息
        public string GetMessage(NoticeInfoDB info)
        {
            // Null gives an empty string, so the list overload writes an empty line for a null
            // entry instead of failing.
            if (info == null)
                return "";
            string message = string.Format("[{0}]-[{1}]-[明细:{2}]-[{3}]-[当前遗漏:{4}]", info.CpTypeText, info.BuyTypeText, info.Details, info.PositionName, info.CurrentLost);
            return message;
                      
        }

        //获取信息 - V1.4.9
        public string GetMessage(SingleNumLostDB info, int latestRankCount, int singleNumber, int openTimes)
        {
            // Unlike the other overloads, this one has no null check, so info must not be null.
            string message = string.Format("[{0}]-[{1}]-[号码:{2}],最近[{3}]期次数为[{4}]",
                info.CpTypeName,
                info.PositionName,
                singleNumber,
                latestRankCount,
                openTimes);
            return message;
        }
        //获取开奖信息
        public string GetMessageTitle(NumberInfo info)
        {
            if (info == null)
                return "";
            // Produces type, period, number and time, in that order, as the header of the list
            // message.
            return string.Format("[{0}]-[{1}期]-[{2}]-[{3}]", info.TypeText, info.RankIdStr, info.Number, info.Time);
        }

        //获取信息-详情
        public string GetMessage(List<NoticeInfoDB> list, NumberInfo numberInfo)
        {
            // An empty or null list returns "" even when numberInfo is given, so a title is never
            // written on its own.
            if (list == null || list.Count == 0)
                return "";
            StringBuilder builder = new StringBuilder();
            string latestNumberMsg = GetMessageTitle(numberInfo);
            // A null numberInfo yields an empty title, which is skipped together with its blank
            // line.
            if (!string.IsNullOrEmpty(latestNumberMsg))
                builder.Append(latestNumberMsg + "\r\n\r\n");
            string msg = "";
            for (int i = 0; i < list.Count; i++)
            {
                msg = GetMessage(list[i]);
                builder.AppendFormat("{0}\r\n", msg);
            }
            return builder.ToString();
        }
    }
}

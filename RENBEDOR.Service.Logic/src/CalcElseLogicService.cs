/*
 * Builds a text ranking of the current miss counts for digits 0 to 9 at each position of a
 * position type, keeping only counts at or above a threshold. GetCurrentLostDescRank asks
 * CalcLostMainService for each single-digit miss count and stores one labelled line per kept pair.
 * DicToStr then sorts those lines by count, highest first, and joins them.
 */
using RENBEDOR.Core.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class CalcElseLogicService
    {
        private static CalcElseLogicService instance = null;
        public static CalcElseLogicService GetInstance()
        {
            if (instance == null) instance = new CalcElseLogicService();
            return instance;
        }

        /// <summary>
        /// Returns "" for a null or empty history, and also when no digit and position pair reaches
        /// largeThanVal (default 5).
        /// </summary>
        public string GetCurrentLostDescRank(List<NumberInfo> numberList, PositionType positionType, int largeThanVal = 5)
        {
            if (numberList == null || numberList.Count == 0) return "";

            string[] idArray = TransferService.GetInstance().GetPositionIdArray(positionType);
            string[] nameArray = TransferService.GetInstance().GetPositionNameArray(positionType);
            Dictionary<string, int> dicRank = new Dictionary<string, int>();

            //1-2）计算每个玩法的遗漏值
            string keyName = "";
            int currLostVal = 0;
            for (int num = 0; num < 10; num++)
            {
                for (int index = 0; index < idArray.Length; index++)
                {
                    //根据 （位置/index/传入的number 计算即可）
                    currLostVal = CalcLostMainService.GetInstance().GetCurrentLost(BuyKind.SingleData, numberList, idArray[index], "" + num);
                    if (currLostVal < largeThanVal) continue;

                    //Key 就是指位置遗漏值+号码 如 【万】【58】\r\n   【2】【万】【69】\r\n   【4】【万】【61】\r\n   【5】【万】【59】\r\n   多加\r\n 是为了排序时能够按照自己想要的顺序排列
                    if (positionType == PositionType.KuaDu) keyName = string.Format("[{0}][{1}]\r\n", num, currLostVal);
                    else keyName = string.Format("[{0}][{1}][{2}]\r\n", num, currLostVal, nameArray[index]);
                    // The key is the display line and the value is its miss count. For digit 3
                    // with 12 misses the line is "[3][12]", followed by the position name except
                    // for KuaDu, and ended by \r\n.
                    dicRank.Add(keyName, currLostVal);
                }
            }
            return DicToStr(dicRank);
        }


        private string DicToStr(Dictionary<string, int> dic)
        {
            //1-3）对这个字典进行倒序排，并转成String 返回
            if (dic == null || dic.Count == 0) return "";
            // OrderByDescending is stable, so lines with equal counts keep the digit-then-position
            // order in which they were added.
            dic = dic.OrderByDescending(c => c.Value).ToDictionary(p => p.Key, o => o.Value);

            //非常隐秘的知识点： lable.text可以识别转行符号“\r\n”，但是识别不了"\n",要注意一下
            StringBuilder sb = new StringBuilder();
            foreach (var kv in dic)
            {
                sb.Append(kv.Key);
            }
            return sb.ToString();
        }


    }
}

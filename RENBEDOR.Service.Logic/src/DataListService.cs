/*
 * Turns a bet's details string into the list of values it covers, choosing the parsing by BuyKind.
 * The overload taking typeName expands 像, FixData and MixSingleData into several values. The
 * two-argument overload keeps 像 and FixData as a single entry and maps MixSingleData character by
 * character to position indexes. Kinds an overload does not name give an empty list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class DataListService
    {
        #region 创建单例

        private static DataListService instance;

        public static DataListService GetInstance()
        {
            if (instance == null)
                instance = new DataListService();
            return instance;
        }

        #endregion


        public List<string> GetDataList(BuyKind buyKind, string typeName, string details)
        {
            List<String> dataList = new List<string>();

            if(buyKind == BuyKind.和 || buyKind == BuyKind.號碼複式 || buyKind == BuyKind.號碼複式2 )
            {
                dataList.Add(details);
            }
            else if(buyKind == BuyKind.龙虎1V1)
            {
                // Splits at the first underscore: "3_5" gives "3" and "5". details must contain
                // "_", or Substring gets length -1 and throws ArgumentOutOfRangeException.
                dataList.Add(details.Substring(0, details.IndexOf("_")));
                dataList.Add(details.Remove(0, details.IndexOf("_") + 1));
            }
            else if(buyKind == BuyKind.像)
            {
                // Empty pieces are dropped, so "1;2;;3" gives "1", "2", "3".
                string[] arrayStr = details.Split(new string[] { ";" }, StringSplitOptions.RemoveEmptyEntries);
                dataList = arrayStr.ToList();
            }
            else if(buyKind == BuyKind.定位)
            {
                // Only the first two entries returned for the details are kept.
                string[] array = ContainFixData.GetInstance().GetFixDataNumber(details);
                dataList.Add(array[0]);
                dataList.Add(array[1]);
               
            }
            else if (buyKind == BuyKind.FixData)
                dataList = ConstEntity.numberArray.ToList();
            else if(buyKind == BuyKind.MixSingleData)
            {
                // If typeName maps to no NumberCountType, the list stays empty.
                NumberCountType? type = TransferService.GetInstance().GetNumberCountType(typeName);
                if (type != null)
                {
                    int fixInt = TransferService.GetInstance().GetIntForFix(type.Value);
                    dataList = BuildFixData.GetInstance().GetFixListBy(ConstEntity.numberArray, fixInt);
                    
                }
            }
            return dataList;
        }

        public List<string> GetDataList(BuyKind buyKind , string details)
        {
            List<String> dataList = new List<string>();
            if (buyKind == BuyKind.像 || buyKind == BuyKind.和 || buyKind == BuyKind.號碼複式 || buyKind == BuyKind.FixData || buyKind == BuyKind.號碼複式2)
                dataList.Add(details);
            else if(buyKind == BuyKind.龙虎1V1)
            {
                dataList.Add(details.Substring(0, details.IndexOf("_")));
                dataList.Add(details.Remove(0, details.IndexOf("_") + 1));
            }
            else if(buyKind == BuyKind.单双 ||buyKind == BuyKind.定单双 || buyKind == BuyKind.定位)
            {
                string[] array = ContainFixData.GetInstance().GetFixDataNumber(details);
                dataList.Add(array[0]);
                dataList.Add(array[1]);
            }
            else if (buyKind == BuyKind.MixSingleData)
            {
                int? index = null;
                // Each character position of details is offered to PositionIdService; positions
                // that yield no index are skipped, so the result can be shorter than details.
                for (int i = 0; i < details.Length; i++)
                {
                    index = PositionIdService.GetInstance().GetPositionIndexValue(details, i);
                    if (index != null)
                        dataList.Add(index.Value.ToString());
                }
            }
            return dataList;

        }
    }
}

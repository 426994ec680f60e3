/*
 * Runs the single-number report for positions three, four and five once for each digit from 0 to
 * 9. The number list is loaded once and shared by all ten runs. Each run builds a fresh notice
 * with GetOneNumIn345.GetNoticeInfoEx, and the results are joined with four CRLF pairs between
 * blocks.
 */
using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class GetTenNumIn345
    {
        private static GetTenNumIn345 instance = null;
        public static GetTenNumIn345 GetInstance()
        {
            if (instance == null)
            {
                instance = new GetTenNumIn345();
            }
            return instance;
        }

        public string GetDetails(CpType cpType, List<NumberInfo> numberList,
            bool showMTNormal = false, bool showMTBetter = false, bool showMTBest = false, bool showDetailsTitle = false, bool showShortDetails = false)
        {
            // Loading here means the ten inner calls receive a filled list and do not query the
            // data layer again.
            if (numberList == null || numberList.Count == 0)
            {
                var cpTypeObj = CpTypeService.GetInstance().GetObjByCpType(cpType);
                numberList = NumberBaseDAL.GetInstance().GetNumberList(cpTypeObj);

                if (numberList == null || numberList.Count == 0)
                {
                    return string.Empty;
                }
            }

            string str = string.Empty;
            StringBuilder builder_Main = new StringBuilder();

            NoticeInfoEx info = null;
            for (int i = 0; i < 10; i++)
            {
                //获取info
                info = GetOneNumIn345.GetInstance().GetNoticeInfoEx(cpType, i.ToString());
                //获取详细结果
                str = GetOneNumIn345.GetInstance().GetDetails(info, numberList, showMTNormal, showMTBetter, showMTBest, showDetailsTitle, showShortDetails);

                builder_Main.Append(str);
                // Four CRLF pairs also follow the last block, so the output always ends with that
                // separator.
                builder_Main.Append("\r\n\r\n\r\n\r\n");
            }

            return builder_Main.ToString();
        }

        public NoticeInfoEx GetNoticeInfoEx(CpType cpType)
        {
            var noticeInfoEx = new NoticeInfoEx();
            // Holds only the buy kind and lottery type. GetDetailsMainService reads the lottery
            // type back from it for DetailsType.TenNumIn345.
            noticeInfoEx.BuyKindObj = BuyKindObjService.GetInstance().GetObjByType(BuyKind.SingleData);
            noticeInfoEx.CpTypeObj = CpTypeObjService.GetInstance().GetObjByType(cpType);
            return noticeInfoEx;
        }
    }
}

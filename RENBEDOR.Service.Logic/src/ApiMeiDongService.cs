/*
 * Overrides only GetUrlPath, returning one fixed address whatever the type or URL kind; every
 * other behavior comes from GrapServiceImp.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using NSoup;
using NSoup.Nodes;
using NSoup.Select;
using System.Collections.Generic;

namespace RENBEDOR.Service.Logic
{
    public class ApiMeiDongService : GrapServiceImp
    {
        /// <summary>
        /// Created by GetInstance on first call and reused by every later call.
        /// </summary>
        private static ApiMeiDongService instance;

        public static ApiMeiDongService GetInstance()
        {
            if (instance == null)
                instance = new ApiMeiDongService();
            return instance;
        }

        public override string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            string urlPath = "http://wdpay.9vcpp.cn/lotterytrend/chart/18";
            return urlPath;
        }

        List<NumberInfo> numberList = null;
        NumberInfo number = null;
    }
}

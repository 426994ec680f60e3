/*
 * Base class for the scraping services. GetHtmlString asks the subclass for a URL and an encoding
 * and downloads the page. Subclasses override ToNumberList, GetUrlPath and GetEncodeStr to parse
 * and locate pages; the defaults return an empty list, an empty URL and UTF-8.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using System.Collections.Generic;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class GrapServiceImp : IGrapService
    {
        private string _currentDate;

        public virtual string GetHtmlString(CpType cpType, GrapUrlType urlPathType, decimal? startNumId = null)
        {
            string url = GetUrlPath(cpType, urlPathType);
            string encode = GetEncodeStr();

            // With the default empty URL this returns "" without any network call.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(encode)) return "";

            CpTypeObj obj = CpTypeService.GetInstance().GetObjByCpType(cpType);

            return UtilForWebClient.GetHtmlString(url, null, encode);
        }


        public virtual List<NumberInfo> ToNumberList(CpType cpType, string htmlStr, int? startRank)
        {
            return new List<NumberInfo>();
        }


        public string CurrentDate
        {
            get
            {
                // The date is cached on first read and not refreshed afterwards.
                if (string.IsNullOrEmpty(_currentDate)) _currentDate = CommonStatic.currentDate;
                return _currentDate;
            }
        }

        public virtual string GetUrlPath(CpType cpType, GrapUrlType urlPathType)
        {
            return "";
        }


        public virtual string GetEncodeStr()
        {
            return "UTF-8";
        }

    }
}

/*
 * Plain data holder for a news item: its key, title, date text, source and HTML body, all stored
 * as strings.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class BridgeNews
    {
        public string KeyID { get; set; }
        public string NewsTitle { get; set; }
        public string NewsDate { get; set; }
        public string NewsSource { get; set; }
        public string NewsHtmlContent { get; set; }
    }
}

/*
 * Import format two passes the type and pasted text unchanged to ImportFormat_Base, so its parsing
 * rules and empty-result behaviour are that parser's.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.Logic
{
    public class ImportFormat_2
    {
        private static ImportFormat_2 instance;
        public static ImportFormat_2 GetInstance()
        {
            if (instance == null)
                return new ImportFormat_2();
            return instance;
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, string fileContent)
        {
            return ImportFormat_Base.GetInstance().GetNumberList(obj, fileContent);
        }



        
    }
}

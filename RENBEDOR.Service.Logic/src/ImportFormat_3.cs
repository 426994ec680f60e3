/*
 * Import format three passes the type and pasted text straight to ImportFormat_Base and returns
 * that parser's sorted draw list unchanged.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class ImportFormat_3
    {
        private static ImportFormat_3 instance;
        public static ImportFormat_3 GetInstance()
        {
            if (instance == null)
                return new ImportFormat_3();
            return instance;
        }
        public List<NumberInfo> GetNumberList(CpTypeObj obj, string fileContent)
        {
            return ImportFormat_Base.GetInstance().GetNumberList(obj, fileContent);
        }

    }
}

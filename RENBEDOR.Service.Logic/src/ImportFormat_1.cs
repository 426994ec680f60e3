/*
 * Import format one passes the type and pasted text straight to ImportFormat_Base, so it accepts
 * the same layout and returns the same result as that parser.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class ImportFormat_1
    {
        private static ImportFormat_1 instance;
        public static ImportFormat_1 GetInstance()
        {
            if (instance == null)
                return new ImportFormat_1();
            return instance;
        }

        public List<NumberInfo> GetNumberList(CpTypeObj obj, string fileContent)
        {
            return ImportFormat_Base.GetInstance().GetNumberList(obj, fileContent);

        }




    }
}

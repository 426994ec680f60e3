/*
 * Picks an import parser by format name: '格式一', '格式二' and '格式三' go to the three format classes,
 * and any other name falls back to ImportFormat_Base.
 */
using System;
using System.Collections.Generic;
using RENBEDOR.Core.Entity;

namespace RENBEDOR.Service.Logic
{
    public class ImportNumberMainService
    {

        private static ImportNumberMainService instance;
        public static ImportNumberMainService GetInstance()
        {
            if (instance == null)
                return new ImportNumberMainService();
            return instance;
        }





        public List<NumberInfo> GetNumberList(string formatStr, CpTypeObj obj,string fileContent)
        {
            List<NumberInfo> listNumber = new List<NumberInfo>();

            try
            {
                // Names are compared exactly. A null formatStr throws, and the catch returns an
                // empty list.
                if(formatStr.Equals("格式一"))
                    return ImportFormat_1.GetInstance().GetNumberList(obj, fileContent);


                if (formatStr.Equals("格式二"))
                    return ImportFormat_2.GetInstance().GetNumberList(obj, fileContent);


                if (formatStr.Equals("格式三"))
                    return ImportFormat_3.GetInstance().GetNumberList(obj, fileContent);

                return ImportFormat_Base.GetInstance().GetNumberList(obj, fileContent);


            }
            catch (Exception ex)
            {
                return listNumber;
            }

        }
    }
}

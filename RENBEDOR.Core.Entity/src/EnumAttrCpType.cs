/*
 * Extends EnumAttribute with a CpType, its names and its CpTypeInfoDB row; StaticEntity.cpTypeList
 * holds a list of these.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class EnumAttrCpType : EnumAttribute
    {
        public CpType CpType { get; set; }
        public string CnName { get; set; }
        public string ShortName { get; set; }

        public CpTypeInfoDB CpTypeConfig { get; set; } 
    }

}

/*
 * Maps a row of RENBEDOR_AlertNormal with string columns only; CpTypeIndex is text here, though
 * NoticeInfoDB keeps a field of the same name as an int.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    //常规提醒配置数据表ESC_AlertNormal
    [DbTable("RENBEDOR_AlertNormal")]
    public class NormalAlertDB
    {
        public string KeyID { get; set; }

        public string EnumName { get; set; }

        public string CpTypeIndex { get; set; }

        public string CpTypeText { get; set; }

        public string Single_3 { get; set; }

        public string Single_4 { get; set; }

        public string Single_5 { get; set; }

        public string OrderIndex { get; set; }
    }
}

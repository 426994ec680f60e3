/*
 * Holds process-wide state in public static fields: the configuration, lookup lists, the current
 * skin, role and user, and a menu key list. Reference fields stay null until assigned, and
 * grapNumberCount starts at 0.
 */
using RENBEDOR.Core.Common;
using System.Collections.Generic;

namespace RENBEDOR.Core.Entity
{
    public class StaticEntity
    {
        /// <summary>
        /// 配置信息
        /// </summary>
        public static BasicConfigInfo config;

        public static List<EnumAttrCpType> cpTypeList;

        public static List<EnumAttribute> buyKindList;

        public static List<EnumAttribute> buyTypeList;

        public static int tempInt;

        public static AppSkin currSkin;

        public static AppRole currRole;

        public static AppUser currUser;



        public static List<string> menuKeyIDList;

        /// <summary>
        /// 采集号码数量
        /// </summary>
        public static int grapNumberCount = 0;

    }
}

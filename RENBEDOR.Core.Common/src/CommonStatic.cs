/*
 * Gathers shared constants and process-wide settings: yes/no words in three spellings, license
 * check labels, attribute name strings, and public static fields that any code can read or
 * overwrite. appDatabaseList stays null until something assigns it, applicationType starts as
 * WinForm and defaultDbName as "SQLiteDB".
 */
using System.Collections.Generic;

namespace RENBEDOR.Core.Common
{
    /// <summary>
    /// 公共常量接口
    /// </summary>
    public class CommonStatic
    {
        /// <summary>
        /// All three arrays use the same layout, with the yes form at index 0 and the no form at
        /// index 1, so one index picks the same answer in each spelling.
        /// </summary>
        public static string[] cnYesNoArray = new[] { "是", "否" };
        public static string[] enYesNoArray = new[] { "Yes", "No" };
        public static string[] shortYesNoArray = new[] { "Y", "N" };

        //授权类型
        public const string licenseType_CheckComp = "机器校验"; //机器校验
        public const string licenseType_CheckDate = "日期校验"; //日期校验
        public const string licenseType_CheckNone = "无校验"; //无校验


        //是否标识
        public const string str_Shi = "是"; //是
        public const string str_Fou = "否"; //否
        public const string str_Y = "Y"; //Y
        public const string str_N = "N"; //N
        public const string str_Yes = "Yes"; //Yes
        public const string str_No = "No"; //No

        //特性名
        public const string attr_Namespace = "RENBEDOR.Core.Common."; //特性标记所在命名空间
        /// <summary>
        /// attr_Namespace plus one of these names gives a full type name; for example,
        /// attr_Namespace + attr_DbTable is "RENBEDOR.Core.Common.DbTable", the full name of the
        /// DbTable attribute class.
        /// </summary>
        public const string attr_DbTable = "DbTable"; //数据库表标记
        public const string attr_DbColumn = "DbColumn"; //数据库列标记
        public const string attr_DbKey = "DbKey"; //数据表主键标记
        public const string attr_IsNotDbColumn = "IsNotDbColumn"; //标记该类、属性为非数据库表、列

        //自身属性
        //应用数据库序列
        public static List<AppDatabase> appDatabaseList = null;

        //授权日期
        public static string licenseDate;

        //授权检验类型
        public static string licenseType;

        //当前日期
        public static string currentDate;

        //当前执行文件目录
        public static string exeDirPath;
        //应用类型
        public static ApplicationType applicationType = ApplicationType.WinForm;

        //默认数据名称
        public static string defaultDbName = "SQLiteDB";
    }
}

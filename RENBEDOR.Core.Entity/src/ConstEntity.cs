/*
 * Supplies shared lookup tables and labels for five digit positions, numbered 0 to 4 and named 万,
 * 千, 百, 十 and 个. Each positionIdArray_n lines up index for index with the positionNameArray_n of
 * the same length. The arrays are public, static and mutable, so an element changed anywhere is
 * seen by every reader.
 */
namespace RENBEDOR.Core.Entity
{
    public class ConstEntity
    {
        /// <summary>
        /// The index equals the digit, so numberArray[7] is "7".
        /// </summary>
        public static string[] numberArray = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };

        public static string[] positionIdArray_1 = new string[] { "0", "1", "2", "3", "4" };

        /// <summary>
        /// Lists all ten two-position pairs, and each id digit indexes positionNameArray_1; for
        /// example "02" sits at the same index as "万百".
        /// </summary>
        public static string[] positionIdArray_2 = new string[] { "01", "34", "02", "03", "04", "12", "13", "14", "23", "24" };

        public static string[] positionIdArray_3 = new string[] { "012", "123", "234", "013", "014", "124", "023", "024", "034", "134" };

        public static string[] positionIdArray_4 = new string[] { "0123", "1234", "0124", "0134", "0234" };

        public static string[] positionIdArray_5 = new string[] { "01234" };

        public static string[] positionNameArray_1 = new string[] { "万", "千", "百", "十", "个" };

        public static string[] positionNameArray_2 = new string[] { "前二", "后二", "万百", "万十", "万个", "千百", "千十", "千个", "百十", "百个" };

        public static string[] positionNameArray_3 = new string[] { "前三", "中三", "后三", "万千十", "万千个", "千百个", "万百十", "万百个", "万十个", "千十个" };

        public static string[] positionNameArray_4 = new string[] { "前四", "后四", "万千百个", "万千十个", "万百十个" };

        public static string[] positionNameArray_5 = new string[] { "五星" };



        public static string[] specialNumberArray = new string[] { "01234", "56789", "13579", "02468", "12357", "02468" };

        public const string chanceStr_Normal = "普通提醒";

        public const string chanceStr_Better = "大概率提醒";

        public const string chanceStr_Most = "叠加提醒";

        /// <summary>
        /// 频繁开出
        /// </summary>
        public const string chanceStr_Many = "频繁开出";

        /// <summary>
        /// Unlike the const labels, these three are static fields that any code can reassign.
        /// </summary>
        public static string RunningStr = "正在运行";

        public static string StopStr = "已停止";

        public static string UnInstallStr = "服务未注册";

        public const string queueTitle_Grap = "采集号码";
        public const string queueTitle_GrapHistory = "历史采集";

        //开奖数据：[时时彩]-[第2444217期]-[03032]-[2023-10-30 18:25:01]
        public const string str_OpenNumber = "[{0}]-[{1}期]-[{2}]-[{3}]";
    }
}

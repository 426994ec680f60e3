/*
 * Names the program's settings as string constants, and each value spells its own identifier
 * exactly. Every constant also matches a property name on a section class grouped by
 * BasicConfigInfo: AdminEntity, GrapEntity, SingleEntity, NoticeEntity or ElseEntity. A setting
 * can therefore be found either by its key text or by its property. Because these are const, their
 * values are copied into callers at compile time, so changing one means rebuilding every assembly
 * that uses it.
 */
namespace RENBEDOR.Core.Entity
{
    public class BasicConfigID
    {
        /// <summary>
        /// 开发者模式
        /// </summary>
        public const string IsDeveloperMode = "IsDeveloperMode";

        /// <summary>
        /// Matches GrapEntity.OnUsedCpType, as OnlyGrapMode below matches GrapEntity.OnlyGrapMode.
        /// </summary>
        public const string OnUsedCpType = "OnUsedCpType";

        /// <summary>
        /// 仅采集模式
        /// </summary>
        public const string OnlyGrapMode = "OnlyGrapMode";

        /// <summary>
        /// These nine keys form a grid of digit count 3, 4 or 5 crossed with Normal, Better or
        /// Best, mirroring the nine SingleEntity properties.
        /// </summary>
        public const string Single_3_Normal = "Single_3_Normal";
        public const string Single_4_Normal = "Single_4_Normal";
        public const string Single_5_Normal = "Single_5_Normal";

        public const string Single_3_Better = "Single_3_Better";
        public const string Single_4_Better = "Single_4_Better";
        public const string Single_5_Better = "Single_5_Better";

        public const string Single_3_Best = "Single_3_Best";
        public const string Single_4_Best = "Single_4_Best";
        public const string Single_5_Best = "Single_5_Best";



        /// <summary>
        /// 窗口弹出提示
        /// </summary>
        public const string AlertForForm = "AlertForForm";

        /// <summary>
        /// 声音弹出提示
        /// </summary>
        public const string AlertForMusic = "AlertForMusic";

        /// <summary>
        /// 弹出提示自动关闭
        /// </summary>
        public const string AutoCloseTime = "AutoCloseTime";

        /// <summary>
        /// 锁定屏幕密码
        /// </summary>
        public const string LockPassword = "LockPassword";

        /// <summary>
        /// 过滤程度
        /// </summary>
        public const string FilterLevel = "FilterLevel";

        /// <summary>
        /// Pairs with ElseEntity.LatestOpenTime, as do all the remaining keys below.
        /// </summary>
        public const string LatestOpenTime = "LatestOpenTime";

        /// <summary>
        /// 显示底部工具栏
        /// </summary>
        public const string ShowToolPanel = "ShowToolPanel";

        /// <summary>
        /// 网格行高度
        /// </summary>
        public const string GridRowHeight = "GridRowHeight";

        /// <summary>
        /// 默认投入方式
        /// </summary>
        public const string DefaultCalcReward = "DefaultCalcReward";

        /// <summary>
        /// 默认购买模式
        /// </summary>
        public const string DefaultCalcBuyMode = "DefaultCalcBuyMode";

        /// <summary>
        /// 默认倍数
        /// </summary>
        public const string DefaultCalcBeiShu = "DefaultCalcBeiShu";

        /// <summary>
        /// 最近多少次开奖详情
        /// </summary>
        public const string DetailsCount = "DetailsCount";

        /// <summary>
        /// 选项卡菜单是否在顶部
        /// </summary>
        public const string TabControlTop = "TabControlTop";
    }
}

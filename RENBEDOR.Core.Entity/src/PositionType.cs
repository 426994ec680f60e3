/*
 * Bet positions with Chinese labels; All is zero, so _1 through _5 hold the values 1 to 5,
 * matching their names.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 下注位置枚举
    /// </summary>
    public enum PositionType
    {
        [Enum("全部")]
        All,
        [Enum("一星")]
        _1,//对应HBGA第1位
        [Enum("两星")]
        _2,
        [Enum("三星")]
        _3,
        [Enum("四星")]
        _4,
        [Enum("五星")]
        _5,
        [Enum("无")]
        NONE,
        [Enum("跨度")]
        KuaDu
    }
}

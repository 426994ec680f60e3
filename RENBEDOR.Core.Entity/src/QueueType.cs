using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 队列类型
    /// </summary>
    public enum QueueType
    {
        /// <summary>
        /// 等待下注
        /// </summary>
        [Enum("等待")]
        Waiting,
        /// <summary>
        /// 进行中
        /// </summary>
        [Enum("进行中")]
        Runnning,
        /// <summary>
        /// 延迟下注
        /// </summary>
        [Enum("延迟下注")]
        Delay,
        /// <summary>
        /// 反转进行中 
        /// 以前的反转模式下会用到
        /// </summary>
        [Enum("反转中")]
        Reverse,
        /// <summary>
        /// 已经中奖
        /// </summary>
        [Enum("已中奖")]
        Win,
    }
}

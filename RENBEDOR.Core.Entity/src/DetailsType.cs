namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// Each rule's summary gives the positions it checks and the prize multiplier, 1.7 or 1.56, or
    /// 10 for TenNumIn5. Values are positional, so keep the order.
    /// </summary>
    public enum DetailsType
    {
        /// <summary>
        /// 正常开奖
        /// </summary>
        Normal,
        /// <summary>
        /// 中3保5
        /// 1.一个号码出现在前3位.奖金乘1.7
        /// 2.一个号码出现在中3位.奖金乘1.7
        /// 3.一个号码出现在后3位.奖金乘1.7
        /// 4.中位算未出
        /// </summary>
        OneNumIn3,
        /// <summary>
        /// 正常.中4保5
        /// 1.一个号码出现在前4位.奖金乘1.56
        /// 2.一个号码出现在中3位.奖金乘1.56
        /// 3.一个号码出现在后3位.奖金乘1.56
        /// 4.中位算未出
        /// </summary>
        OneNumIn4,
        /// <summary>
        /// 正常
        /// 2017-05-12因某时彩五独胆出现不正常的情况推出测试
        /// 1.一个号码出现在前5位.奖金乘1.56
        /// 2.一个号码出现在中3位.奖金乘1.56
        /// 3.一个号码出现在后3位.奖金乘1.56
        /// </summary>
        OneNumIn5,
        /// <summary>
        /// 中3保4.4D
        /// 1.一个号码出现在前3位.奖金乘1.7
        /// 2.一个号码出现在中3位.奖金乘1.7
        /// 3.一个号码出现在后3位.奖金乘1.7
        /// 4.前3有任意2位相 算未出.
        /// 5.中3有任意2位相 算未出.
        /// 6.后3有任意2位相 算未出.
        /// </summary>
        OneNumIn345,
        /// <summary>
        /// 中5保4.4D
        /// 1. 一个号码出现在前5位.奖金乘1.56
        /// 2. 一个号码出现在中3位.奖金乘1.56
        /// 3. 一个号码出现在后5位.奖金乘1.56
        /// 4.前5,中3,后5,有任意2位相 算未出.
        /// </summary>
        TenNumIn345,
        /// <summary>
        /// 特殊规则
        /// 1.IN前5位,有一个号码,都中10倍
        /// 2.IN中间3位,有一个号码,都中10倍
        /// 3.IN后5位,有一个号码,都中10倍
        /// </summary>
        TenNumIn5,
        /// <summary>
        /// 特殊规则.无本
        /// </summary>
        AllPositionSingle
    }
}

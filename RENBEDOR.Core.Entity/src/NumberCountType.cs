/*
 * Count kinds _1 to _9 hold the integer values 0 to 8, one below their names.
 */
namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// DingWeiDan数量类型
    /// </summary>
    public enum NumberCountType
    {
        _1,
        _2,
        _3,
        _4,
        _5,
        _6,
        _7,
        _8,
        _9,
        _Mix,
        Group
    }
}

/*
 * Four combined kinds pairing Single, Double, Big and Small, numbered zero to three.
 */
namespace RENBEDOR.Core.Entity
{
    /// <summary>
    /// 组合单双
    /// </summary>
    public enum MixSpecialDataType
    {
        Mix_Single_Single,
        Mix_Single_Double,
        Mix_Big_Big,
        Mix_Big_Small
    }
}

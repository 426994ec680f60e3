/*
 * Declares no members and fills the ColorEntity section of BasicConfigInfo.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class ColorEntity
    {
    }
}

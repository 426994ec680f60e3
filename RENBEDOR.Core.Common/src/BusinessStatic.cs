/*
 * An empty class: it has only a parameterless constructor and holds no members or state.
 */
namespace RENBEDOR.Core.Common
{
    public class BusinessStatic
    {
        public BusinessStatic()
        {
        }
    }
}

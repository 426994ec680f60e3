/*
 * Holds a key's property name, its database column name and that property's current value.
 */
namespace RENBEDOR.Core.Common
{
    public class KeyColumnObj
    {
        public string KeyPropertyName { get; set; }
        public string KeyDbColumnName { get; set; }
        public object KeyPropertyValue { get; set; }
    }
}

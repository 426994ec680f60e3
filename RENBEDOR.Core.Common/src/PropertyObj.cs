/*
 * Gathers the data for one property: its name and value, a mapped column name, key and column
 * flags, an index, and its reflection PropertyInfo.
 */
using System.Reflection;

namespace RENBEDOR.Core.Common
{
    public class PropertyObj
    {
        public string PropertyName { get; set; }
        public object PropertyValue { get; set; }

        public string DbColumnName { get; set; }
        public bool IsDbKey { get; set; }
        public bool IsDbColumn { get; set; }

        public int PropertyIndex { get; set; }

        public PropertyInfo PropertyInfo { get; set; }
    }
}

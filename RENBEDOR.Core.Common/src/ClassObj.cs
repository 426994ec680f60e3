/*
 * Pairs a class name with a database table name, both held as plain strings.
 */
namespace RENBEDOR.Core.Common
{
    public class ClassObj
    {
        public string ClassName { get; set; }
        public string DbTableName { get; set; }
    }
}

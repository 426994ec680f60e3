/*
 * Describes one database connection entry using string properties only, so OrderIndex and
 * IsEnabled are text; CommonStatic.appDatabaseList holds a list of these entries.
 */
namespace RENBEDOR.Core.Common
{
    public class AppDatabase
    {
        public string KeyID { get; set; }
        public string ConnectionName { get; set; }
        public string ConnectionString { get; set; }
        public string ProviderName { get; set; }
        public string TestConnectionTableName { get; set; }
        public string OrderIndex { get; set; }
        public string IsEnabled { get; set; }
    }
}

/*
 * Names each database kind with an upper-case string constant, one for each DatabaseType member;
 * the empty constructor means an instance adds nothing.
 */
namespace RENBEDOR.Core.Common
{
    public class DatabaseStatic
    {
        public const string db_sqlserver = "SQLSERVER";
        public const string db_oracle = "ORACLE";
        public const string db_mysql = "MYSQL";
        public const string db_sqlite = "SQLITE";
        public const string db_access = "ACCESS";
        public const string db_gbase = "GBASE";

        public DatabaseStatic()
        {
        }
    }
}

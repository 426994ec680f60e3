/*
 * Holds the database directory and derives the database file path from it.
 */
using RENBEDOR.Core.Common;

namespace RENBEDOR.Core.Entity
{
    public class PathEntity
    {
        public string DatabaseDirPath { get; set; }

        public string DatabaseFilePath
        {
            get
            {
                // A null or empty directory yields null; otherwise D:\db, for example, gives
                // D:\db\admin.db.
                if (string.IsNullOrEmpty(DatabaseDirPath)) return null;
                return System.IO.Path.Combine(DatabaseDirPath, "admin.db");
            }
        }
    }
}

/*
 * An attribute carrying an optional table name; CommonStatic.attr_Namespace plus attr_DbTable
 * spells this class's full name, and a bare [DbTable] leaves DbTableName null.
 */
using System;

namespace RENBEDOR.Core.Common
{
    public class DbTable : Attribute
    {
        private string _dbTableName = null;
        public DbTable()
        {
        }

        public DbTable(string _dbTableName)
        {
            this._dbTableName = _dbTableName;
        }

        public string DbTableName
        {
            get {
                return _dbTableName;
            }
            set {
                _dbTableName = value;
            }
        }

       
    }
}

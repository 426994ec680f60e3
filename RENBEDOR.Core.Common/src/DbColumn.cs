/*
 * An attribute carrying an optional database column name; after the parameterless constructor,
 * DbColumnName stays null until it is set, so any code reading it must handle null.
 */
using System;

namespace RENBEDOR.Core.Common
{
    public class DbColumn : Attribute
    {
        private string _dbColumnName = null;
        public DbColumn()
        {
        }

        public DbColumn(string _dbColumnName)
        {
            this._dbColumnName = _dbColumnName;
        }

        public string DbColumnName
        {
            get {
                return _dbColumnName;
            }
            set {
                _dbColumnName = value;
            }
        }

      
    }
}

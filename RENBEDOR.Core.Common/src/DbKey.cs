/*
 * An attribute carrying an optional key name; a bare [DbKey] leaves DbKeyName null unless it is
 * assigned later, so any code reading it must handle that case.
 */
using System;

namespace RENBEDOR.Core.Common
{
    public class DbKey : Attribute
    {
        private string _dbKeyName = null;
        public DbKey()
        {
        }

        public DbKey(string _dbKeyName)
        {
            this._dbKeyName = _dbKeyName;
        }

        public string DbKeyName
        {
            get {
                return _dbKeyName;
            }
            set {
                _dbKeyName = value;
            }
        }

       
    }
}

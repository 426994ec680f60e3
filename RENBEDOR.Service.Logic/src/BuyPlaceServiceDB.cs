/*
 * Keeps BuyPlaceInfoDB rows through DbEntry, using one lazily created instance. The table name is
 * resolved once in the constructor and used by Delete and GetList.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Data;

namespace RENBEDOR.Service.Logic
{
    public class BuyPlaceServiceDB
    {
        private string tableName;
        private static BuyPlaceServiceDB instance;
        public static BuyPlaceServiceDB GetInstance()
        {
            if (instance == null) instance = new BuyPlaceServiceDB();
            return instance;
        }

        private BuyPlaceServiceDB()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<BuyPlaceInfoDB>();
        }

        public void Insert(BuyPlaceInfoDB info)
        {
            DbEntry.Insert<BuyPlaceInfoDB>(info);
            

        }

        public void Update(BuyPlaceInfoDB info)
        {
            DbEntry.Update<BuyPlaceInfoDB>(info, "KeyID", true);
        }

        public void Delete(string keyId)
        {
            DbEntry.DeleteByKey(this.tableName, "KeyID", keyId);
        }

        public DataTable GetList(bool showAll = true)
        {
            string whereStr = "";
            // With showAll true, the empty filter returns every row. Otherwise only rows whose
            // State is '启用' come back. Unlike the other services here, no sort order is requested.
            if (!showAll) whereStr = "State = '启用'";

            DataTable tb = DbEntry.GetDataTableByName(this.tableName, whereStr);
            return tb;
        }
    }
}

/*
 * Stores and reads Tool_Password records in their mapped table, keyed by the KeyID column. Insert,
 * Update and single Delete return 0 without touching the database when given null or empty input.
 * Otherwise they return what DbEntry reports. GetList either maps a table the caller already holds
 * or loads one itself. It passes each stored LoginPassword through UtilForSZ.DecryptTo64 before
 * returning the entities.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENBEDOR.Service.Logic
{
    public class ToolPasswordDAL
    {
        private string tableName;
        private string keyColumnName;

        private static ToolPasswordDAL instance;
        public static ToolPasswordDAL GetInstance()
        {
            if (instance == null)
                instance = new ToolPasswordDAL();
            return instance;
        }

        private ToolPasswordDAL()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<Tool_Password>();
            this.keyColumnName = "KeyID";
        }

        public int Insert(Tool_Password entity)
        {
            if (entity == null)
                return 0;
            return DbEntry.Insert<Tool_Password>(entity);
        }

        public int Update(Tool_Password entity)
        {
            if (entity == null)
                return 0;
            return DbEntry.Update<Tool_Password>(entity, keyColumnName, false);
        }

        public int Delete(string keyId)
        {
            if (string.IsNullOrEmpty(keyId))
                return 0;
            return DbEntry.DeleteByKey(tableName, keyColumnName, keyId);
        }
        public int DeleteMany(List<string> keyIdList)
        {
            // The key list is passed to DbEntry as given, with the key column written literally as
            // KeyID.
            return DbEntry.DeleteManyByKey(tableName, "KeyID", keyIdList);
        }

        public List<Tool_Password> GetList(DataTable dt, string flagStr)
        {
            try
            {
                // A non-empty table from the caller is used as is, and flagStr is then ignored.
                // Only a null or empty table triggers a fresh query, sorted newest CreateTime
                // first.
                if (dt == null || dt.Rows.Count == 0)
                {
                    // Doubling single quotes keeps the value inside the LIKE literal: a flag of
                    // a'b becomes Flag like '%a''b%'. An empty flagStr gives an empty filter.
                    var sFilter = string.IsNullOrEmpty(flagStr) ? "" : string.Format("Flag like '%{0}%'", flagStr.Replace("'", "''"));
                    dt = DbEntry.GetDataTableByName(tableName, sFilter, "order by CreateTime desc");
                }
                // Returns null, not an empty list, when no rows are found.
                if (dt == null || dt.Rows.Count == 0)
                    return null;
                List<Tool_Password> list = new List<Tool_Password>();
                Tool_Password entity = null;
                string sTemp = "";
                foreach (DataRow row in dt.Rows)
                {
                    entity = new Tool_Password();
                    entity.KeyID = UtilForDataTable.GetColumnVal(row, "KeyID");
                    entity.TargetName = UtilForDataTable.GetColumnVal(row, "TargetName");
                    entity.TargetUrl = UtilForDataTable.GetColumnVal(row, "TargetUrl");
                    entity.LoginName = UtilForDataTable.GetColumnVal(row, "LoginName");
                    sTemp = UtilForDataTable.GetColumnVal(row, "LoginPassword");
                    // The stored column value is passed as both arguments of DecryptTo64, and its
                    // result replaces the raw value on the entity.
                    sTemp = UtilForSZ.DecryptTo64(sTemp, sTemp);
                    entity.LoginPassword = sTemp;
                    entity.Flag = UtilForDataTable.GetColumnVal(row, "Flag");
                    entity.Remark = UtilForDataTable.GetColumnVal(row, "Remark");
                    list.Add(entity);
                }
                return list;
            }
            catch (Exception)
            {
                // Any exception from the query, the mapping or the decryption is caught and
                // reported as null, the same result as finding no rows.
                return null;
            }
        }
    }
}

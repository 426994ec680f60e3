/*
 * Maintains CpTypeInfoDB rows through DbEntry. After every write it rebuilds the shared
 * StaticEntity.cpTypeList from EnumService, so in-memory lookups such as those in RankService see
 * the change. The table name is resolved once in the constructor. Reads go through GetDataTable,
 * sorted by OrderIndex, and GetList maps those rows to entities.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace RENBEDOR.Service.Logic
{
    public class CpTypeServiceDB
    {
        private string tableName;
        private static CpTypeServiceDB instance;
        public static CpTypeServiceDB GetInstance()
        {
            if (instance == null) instance = new CpTypeServiceDB();
            return instance;
        }
        private CpTypeServiceDB()
        {
            this.tableName = UtilForDbMapper.GetDbTableName<CpTypeInfoDB>();
        }

        /// <summary>
        /// 插入彩种信息
        /// </summary>
        /// <param name="info"></param>
        /// <returns></returns>
        public void Insert(CpTypeInfoDB info)
        {
            DbEntry.Insert<CpTypeInfoDB>(info);
            StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType();
        }

        public void Update(CpTypeInfoDB info)
        {
            DbEntry.Update<CpTypeInfoDB>(info, "KeyID", false);
            StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType();
        }

        public void SetNormalCpType(List<string> enumNameList)
        {
            // A null or empty list returns before any SQL runs, so no row changes and the cached
            // list is not rebuilt.
            if (enumNameList == null || enumNameList.Count == 0) return;

            StringBuilder sb = new StringBuilder();
            for(int i = 0; i < enumNameList.Count; i++)
            {
                // Each name is quoted, and its single quotes are doubled for the SQL literal; a
                // null name becomes an empty string. For ["A", "B'C"] the list reads 'A','B''C'.
                sb.AppendFormat("'{0}'", (enumNameList[i] ?? "").Replace("'", "''"));
                if (i != (enumNameList.Count - 1)) sb.Append(",");
            }

            List<string> sqlList = new List<string>();
            sqlList.Add(string.Format("update {0} set IsNormalUse = '是' where EnumName in ({1})", this.tableName, sb.ToString()));
            // Both statements go into one bulk call. Listed names get IsNormalUse '是', and rows
            // whose EnumName is outside the list get '否'.
            sqlList.Add(string.Format("update {0} set IsNormalUse = '否' where EnumName not in ({1})", this.tableName, sb.ToString()));
            DbEntry.ExecuteNonQueryBulk(sqlList);

            StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType();
        }


        public void Delete(string keyId)
        {
            DbEntry.DeleteByKey(this.tableName, "KeyID", keyId);
            StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType();
        }

        public DataTable GetDataTable(string whereStr)
        {
            DataTable table = DbEntry.GetDataTableByName(this.tableName, whereStr, "order by OrderIndex asc");
            return table;
        }

        public List<CpTypeInfoDB> GetList(string whereStr)
        {
            DataTable tbRules = this.GetDataTable(whereStr);
            if (tbRules == null || tbRules.Rows.Count == 0) return new List<CpTypeInfoDB>();

            IList<CpTypeInfoDB> list = UtilForT.ToList<CpTypeInfoDB>(tbRules);
            return list.ToList();
        }

    }
}

/*
 * Reads and writes application parameters stored as key/value rows of the AppParams table and
 * keeps StaticEntity.config in step with them. Every insert, update and delete rebuilds
 * StaticEntity.config through GetConfigValue, which reloads all rows and groups their values into
 * the entity objects of a BasicConfigInfo. Updates and deletes by key are raw SQL text made with
 * string.Format, with values passed through EscapeSql to double single quotes. The Update
 * overloads catch every exception and return false, while Insert and the delete methods let
 * exceptions propagate. Lookups by key either query the table or search an already loaded list.
 */
using RENBEDOR.Core;
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;

namespace RENBEDOR.Service.Logic
{
    public static class BasicConfigService
    {
        /// <summary>
        /// Falls back to the table mapped for AppParams when no name is given.
        /// </summary>
        private static string GetTableName(string tableName)
        {
            if (string.IsNullOrEmpty(tableName))
                tableName = UtilForDbMapper.GetDbTableName<AppParams>();
            return tableName;
        }

        private static string EscapeSql(string text)
        {
            // Doubles each single quote, so a value like it's is written inside the quoted SQL
            // literal as it''s. Null stays null, and string.Format prints it as nothing, which
            // gives ''.
            return text == null ? null : text.Replace("'", "''");
        }

        /// <summary>
        /// 保存配置参数.
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="remarks">备注</param>
        /// <param name="paramsType">参数类型（basic或其他）</param>
        public static int Insert(string key, string value, string remarks, string paramsType)
        {
            // Each insert gets a fresh GUID as KeyID, and the code does not check for an existing
            // row with the same key, so inserting one key twice creates two rows.
            var model = new AppParams();
            model.KeyID = Guid.NewGuid().ToString();
            model.ParamKey = key;
            model.ParamValue = value;
            model.Remarks = remarks;
            model.ParamType = paramsType;
            var val = DbEntry.Insert<AppParams>(model, true, null);
            // The cached config is rebuilt only when the insert reports rows written.
            if (val > 0)
                StaticEntity.config = GetConfigValue();
            return val;
        }

        /// <summary>
        /// Example: key A and value x'y give update &lt;table&gt; set ParamValue = 'x''y' where
        /// ParamKey = 'A'. Every row carrying that key is changed.
        /// </summary>
        private static string GetUpdateSql(string tableName, string key, string value)
        {
            tableName = GetTableName(tableName);
            var updateSql = string.Format("update {0} set ParamValue = '{1}' where ParamKey = '{2}'", tableName, EscapeSql(value), EscapeSql(key));
            return updateSql;
        }

        private static string GetUpdateSql(string tableName, string key, string value, string remarks)
        {
            tableName = GetTableName(tableName);
            // Placeholder {3} holds the remarks and {2} the key, matching the argument order
            // value, key, remarks.
            var updateSql = string.Format("update {0} set ParamValue = '{1}',Remarks = '{3}' where ParamKey = '{2}'",
                tableName, EscapeSql(value), EscapeSql(key), EscapeSql(remarks));
            return updateSql;
        }

        /// <summary>
        /// 保存配置参数（根据key键）.
        /// </summary>
        /// <param name="dic">参数名与参数值</param>
        public static bool Update(Dictionary<string, string> dic)
        {
            // Builds one update statement per dictionary entry and runs them in a single bulk
            // call. Null or empty input returns false without touching the database or the cached
            // config.
            try
            {
                if (dic == null || dic.Count == 0) return false;
                var strList = new List<string>();
                var updateSql = string.Empty;
                var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
                foreach (var single in dic)
                {
                    updateSql = GetUpdateSql(tableName, single.Key, single.Value);
                    strList.Add(updateSql);
                }
                var val = DbEntry.ExecuteNonQueryBulk(strList);
                // The cached config is rebuilt even when no rows changed. An exception thrown by
                // that reload also lands in the catch, so the result becomes false.
                StaticEntity.config = GetConfigValue();
                // Returns true when the bulk call returns a positive count.
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存配置参数（执行sql）.
        /// </summary>
        /// <param name="sql">sql语句</param>
        public static bool Update(string sql)
        {
            // Runs the given SQL text as it is, without escaping, and reloads the config
            // afterwards.
            try
            {
                if (string.IsNullOrEmpty(sql)) return false;
                var val = DbEntry.ExecuteNonQuery(sql);
                StaticEntity.config = GetConfigValue();
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存配置参数（执行sql列表）.
        /// </summary>
        /// <param name="sqlList">sql语句列表</param>
        public static bool Update(List<string> sqlList)
        {
            try
            {
                // Follows the same flow as the dictionary overload, except that the statements
                // arrive ready-made.
                if (sqlList == null || sqlList.Count == 0) return false;
                var val = DbEntry.ExecuteNonQueryBulk(sqlList);
                StaticEntity.config = GetConfigValue();
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存配置参数（根据key键）.
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">参数值</param>
        public static bool Update(string key, string value)
        {
            try
            {
                // Only the key is required; a null value is written as an empty string literal.
                if (string.IsNullOrEmpty(key)) return false;
                var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
                var updateSql = GetUpdateSql(tableName, key, value);
                var val = DbEntry.Update(updateSql);
                StaticEntity.config = GetConfigValue();
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存配置参数（根据key键）.
        /// </summary>
        /// <param name="key">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="remarks">备注</param>
        public static bool Update(string key, string value, string remarks)
        {
            try
            {
                // Works like the two-argument form but also overwrites Remarks, and a null remarks
                // is written as ''.
                if (string.IsNullOrEmpty(key)) return false;
                var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
                var updateSql = GetUpdateSql(tableName, key, value, remarks);
                var val = DbEntry.Update(updateSql);
                StaticEntity.config = GetConfigValue();
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 保存配置参数（根据keyID）.
        /// </summary>
        /// <param name="keyID">ID</param>
        /// <param name="key">参数名</param>
        /// <param name="value">参数值</param>
        /// <param name="remarks">备注</param>
        /// <param name="paramsType">参数类型（basic或其他）</param>
        public static bool Update(string key, string value, string remarks, string keyID, string paramsType)
        {
            try
            {
                // Targets the row by KeyID rather than by ParamKey. Key, value, remarks and type
                // travel in the model passed to DbEntry.Update, together with a where clause built
                // from the escaped KeyID.
                if (string.IsNullOrEmpty(keyID)) return false;
                var model = new AppParams();
                model.KeyID = keyID;
                model.ParamKey = key;
                model.ParamValue = value;
                model.Remarks = remarks;
                model.ParamType = paramsType;

                var whereModel = string.Format("KeyID = '{0}'", EscapeSql(keyID));
                var val = DbEntry.Update<AppParams>(model, false, whereModel);
                StaticEntity.config = GetConfigValue();
                return val > 0;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>删除配置参数（根据key值）</summary>
        public static void DeleteByKey(string key)
        {
            // Deletes every row with the given key and ignores an empty key. The config is
            // reloaded even when nothing was deleted, and exceptions are not caught.
            if (string.IsNullOrEmpty(key)) return;
            var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
            var strWhere = string.Format("ParamKey = '{0}'", EscapeSql(key));
            var val = DbEntry.DeleteByName(tableName, strWhere);
            StaticEntity.config = GetConfigValue();
        }

        /// <summary>删除配置参数（根据keyID值）</summary>
        public static void DeleteByKeyID(string keyID)
        {
            if (string.IsNullOrEmpty(keyID)) return;
            // Wraps the single id in a list so that both delete paths go through the same IN
            // clause.
            DeleteByKeyIDList(new List<string> { keyID });
        }
        /// <summary>删除配置参数（根据keyID值）</summary>
        public static void DeleteByKeyIDList(List<string> keyIdList)
        {
            if (keyIdList == null || keyIdList.Count == 0) return;
            // The ids are joined into the IN clause by UtilForWhereStr.GetWhereStrJoin.
            var idJoinStr = UtilForWhereStr.GetWhereStrJoin(keyIdList);
            var strWhere = string.Format("KeyID in ( {0} )", idJoinStr);
            var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
            var val = DbEntry.DeleteByName(tableName, strWhere);
            StaticEntity.config = GetConfigValue();
        }

        /// <summary>
        /// Turns table rows into AppParams objects. A null or empty dt makes it query the table
        /// itself, filtered by paramsType when one is given and sorted by ParamKey, and null comes
        /// back when there are still no rows. When dbIsEncryptValue is true, each ParamValue goes
        /// through UtilForSZ.DecryptTo64; the other columns are copied as read.
        /// </summary>
        public static List<AppParams> GetConfigItemList(DataTable dt, string paramsType, bool dbIsEncryptValue = false)
        {
            if (dt == null || dt.Rows.Count == 0)
            {
                var strWhere = string.IsNullOrEmpty(paramsType) ? "" : string.Format("ParamType = '{0}'", EscapeSql(paramsType));
                var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
                dt = DbEntry.GetDataTableByName(tableName, strWhere, "order by ParamKey asc");
            }
            if (dt == null || dt.Rows.Count == 0) return null;
            var list = new List<AppParams>();
            AppParams single = null;
            string tempVal = string.Empty;
            foreach (DataRow row in dt.Rows)
            {
                single = new AppParams();
                single.KeyID = UtilForDataTable.GetColumnVal(row, "KeyID");
                single.ParamKey = UtilForDataTable.GetColumnVal(row, "ParamKey");
                single.Remarks = UtilForDataTable.GetColumnVal(row, "Remarks");
                single.ParamType = UtilForDataTable.GetColumnVal(row, "ParamType");
                tempVal = UtilForDataTable.GetColumnVal(row, "ParamValue");
                single.ParamValue = dbIsEncryptValue ? UtilForSZ.DecryptTo64(tempVal) : tempVal;
                list.Add(single);
            }
            return list;
        }

        /// <summary>
        /// Loads every row with no type filter and builds all parts of BasicConfigInfo from that
        /// one list. An empty table gives null, so once all rows are deleted StaticEntity.config
        /// becomes null.
        /// </summary>
        public static BasicConfigInfo GetConfigValue(DataTable dt = null)
        {
            var list = GetConfigItemList(dt, null);
            if (list == null || list.Count == 0) return null;

            var configInfo = new BasicConfigInfo();
            configInfo.PathEntity = GetPathEntity(list);
            configInfo.GrapEntity = GetGrapEntity(list);
            configInfo.ColorEntity = GetColorEntity(list);
            configInfo.ElseEntity = GetElseEntity(list);
            configInfo.SingleEntity = GetSingleEntity(list);
            configInfo.NoticeEntity = GetNoticeQueueEntity(list);
            configInfo.AdminEntity = GetAdminEntity(list);
            return configInfo;
        }

        /// <summary>
        /// Queries all rows of one type and picks the first whose ParamKey matches, using
        /// DataTable.Select. Unlike the private list lookup, a missing type or key returns null
        /// rather than "".
        /// </summary>
        public static string GetConfigValueById(string key, string paramsType)
        {
            var strWhere = string.Format("ParamType = '{0}'", EscapeSql(paramsType));
            var tableName = UtilForDbMapper.GetDbTableName<AppParams>();
            var dt = DbEntry.GetDataTableByName(tableName, strWhere);
            if (dt == null || dt.Rows.Count == 0) return null;
            // The key is escaped here as well, because DataTable.Select filter strings also use
            // single-quoted literals with doubled quotes.
            var selectWhere = string.Format("ParamKey = '{0}'", EscapeSql(key));
            var rows = dt.Select(selectWhere);
            if (rows == null || rows.Length == 0) return null;
            return UtilForDataTable.GetColumnVal(rows[0], "ParamValue");
        }

        /// <summary>
        /// Creates the directory if it is missing; an empty path or any failure is ignored without
        /// notice.
        /// </summary>
        private static void CreateDirectory(string dirPath)
        {
            try
            {
                if (string.IsNullOrEmpty(dirPath)) return;
                if (!System.IO.Directory.Exists(dirPath))
                    System.IO.Directory.CreateDirectory(dirPath);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Finds the first item whose ParamKey equals configId exactly, using an ordinal,
        /// case-sensitive comparison. A missing list, id or item yields "" instead of null.
        /// </summary>
        private static string GetConfigValueById(List<AppParams> list, string configId)
        {
            if (list == null || list.Count == 0 || string.IsNullOrEmpty(configId)) return "";
            var tempItem = list.Find(c => c.ParamKey.Equals(configId));
            if (tempItem == null) return "";
            return tempItem.ParamValue;
        }

        /// <summary>
        /// Checks only that the list is non-empty and reads no key. The database path is a db
        /// folder under CommonStatic.exeDirPath, ending with a backslash.
        /// </summary>
        private static PathEntity GetPathEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var exeDirPath = CommonStatic.exeDirPath;
            var path = new PathEntity();
            path.DatabaseDirPath = exeDirPath + "\\db\\";
            return path;
        }

        /// <summary>
        /// Reads the OnUsedCpType and OnlyGrapMode keys; the values stay strings, and a missing key
        /// gives "".
        /// </summary>
        private static GrapEntity GetGrapEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new GrapEntity();
            tempEntity.OnUsedCpType = GetConfigValueById(list, "OnUsedCpType");
            tempEntity.OnlyGrapMode = GetConfigValueById(list, "OnlyGrapMode");
            return tempEntity;
        }

        private static NormalBuyEntity GetNormalBuyEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new NormalBuyEntity();
            return tempEntity;
        }

        private static ColorEntity GetColorEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new ColorEntity();
            return tempEntity;
        }

        /// <summary>
        /// Reads nine keys, one for each combination of 3, 4 or 5 with Normal, Better or Best, and
        /// copies each as a string.
        /// </summary>
        private static SingleEntity GetSingleEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new SingleEntity();
            tempEntity.Single_3_Normal = GetConfigValueById(list, "Single_3_Normal");
            tempEntity.Single_4_Normal = GetConfigValueById(list, "Single_4_Normal");
            tempEntity.Single_5_Normal = GetConfigValueById(list, "Single_5_Normal");
            tempEntity.Single_3_Better = GetConfigValueById(list, "Single_3_Better");
            tempEntity.Single_4_Better = GetConfigValueById(list, "Single_4_Better");
            tempEntity.Single_5_Better = GetConfigValueById(list, "Single_5_Better");
            tempEntity.Single_3_Best = GetConfigValueById(list, "Single_3_Best");
            tempEntity.Single_4_Best = GetConfigValueById(list, "Single_4_Best");
            tempEntity.Single_5_Best = GetConfigValueById(list, "Single_5_Best");
            return tempEntity;
        }

        /// <summary>
        /// Copies the three alert settings as strings, so any parsing of AutoCloseTime is left to
        /// whoever reads NoticeEntity.
        /// </summary>
        private static NoticeEntity GetNoticeQueueEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new NoticeEntity();
            tempEntity.AlertForForm = GetConfigValueById(list, "AlertForForm");
            tempEntity.AlertForMusic = GetConfigValueById(list, "AlertForMusic");
            tempEntity.AutoCloseTime = GetConfigValueById(list, "AutoCloseTime");
            return tempEntity;
        }

        /// <summary>
        /// GetConfigValue calls GetConfigItemList without dbIsEncryptValue, so these values,
        /// LockPassword included, arrive exactly as the ParamValue column holds them.
        /// </summary>
        private static AdminEntity GetAdminEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new AdminEntity();
            tempEntity.IsDeveloperMode = GetConfigValueById(list, "IsDeveloperMode");
            tempEntity.LockPassword = GetConfigValueById(list, "LockPassword");
            return tempEntity;
        }

        private static BeiYongCaiEntity GetBeiYongCaiEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new BeiYongCaiEntity();
            return tempEntity;
        }

        private static ImageEntity GetImageEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new ImageEntity();
            return tempEntity;
        }

        /// <summary>
        /// Nine display and calculation settings are copied as strings, and any parsing is left to
        /// whoever reads ElseEntity.
        /// </summary>
        private static ElseEntity GetElseEntity(List<AppParams> list)
        {
            if (list == null || list.Count == 0) return null;
            var tempEntity = new ElseEntity();
            tempEntity.FilterLevel = GetConfigValueById(list, "FilterLevel");
            tempEntity.LatestOpenTime = GetConfigValueById(list, "LatestOpenTime");
            tempEntity.ShowToolPanel = GetConfigValueById(list, "ShowToolPanel");
            tempEntity.GridRowHeight = GetConfigValueById(list, "GridRowHeight");
            tempEntity.DefaultCalcReward = GetConfigValueById(list, "DefaultCalcReward");
            tempEntity.DefaultCalcBuyMode = GetConfigValueById(list, "DefaultCalcBuyMode");
            tempEntity.DefaultCalcBeiShu = GetConfigValueById(list, "DefaultCalcBeiShu");
            tempEntity.DetailsCount = GetConfigValueById(list, "DetailsCount");
            tempEntity.TabControlTop = GetConfigValueById(list, "TabControlTop");
            return tempEntity;
        }
    }
}

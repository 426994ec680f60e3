/*
 * Loads startup configuration into static holders and does the once-a-day database reset.
 * InitStaticProperty resolves the start-up paths and reads three tables in one GetDataSet call. It
 * fills CommonStatic and StaticEntity from those tables, queues reset SQL through
 * CreateSqlInFirstOpen, writes the new open time through CreateSqlInNormalOpen, and runs the queue
 * in BulkExecuteSql. CreateSqlInFirstOpen compares against the LatestOpenTime already held in
 * StaticEntity.config and against CommonStatic.currentDate, so both must be set before it runs.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace RENBEDOR.Service.Logic
{
    public class InitBaseService
    {
        /// <summary>
        /// Queue of statements built by CreateSqlInFirstOpen and run by BulkExecuteSql.
        /// InitStaticProperty replaces it with an empty list once it has run.
        /// </summary>
        List<string> sqlList;
        string paramTableName = null;
        static InitBaseService baseInstance;
        public static InitBaseService GetInstance()
        {
            if (baseInstance == null)
            {
                baseInstance = new InitBaseService();
            }
            return baseInstance;
        }
        private InitBaseService()
        {
            // The AppParams table name is resolved once here and reused in the reset statements.
            paramTableName = UtilForDbMapper.GetDbTableName<AppParams>();
            sqlList = new List<string>();
        }
        public DataSet GetDataSet()
        {
            try
            {
                string paramsTableName = UtilForDbMapper.GetDbTableName<AppParams>();
                string skinsTableName = UtilForDbMapper.GetDbTableName<AppSkin>();
                string cpTypeInfoTableName = UtilForDbMapper.GetDbTableName<CpTypeInfoDB>();
                // A local list kept apart from the sqlList field, so reading never disturbs queued
                // statements.
                List<string> sqlList = new List<string>();
                // InitStaticProperty reads the results by position: 0 holds the config, 1 the
                // skins and 2 the type info. The order of these three Adds must match that.
                sqlList.Add(string.Format("select * from {0} where ParamType = 'Config'", paramsTableName));
                sqlList.Add(string.Format("select * from {0}", skinsTableName));
                sqlList.Add(string.Format("select * from {0} order by OrderIndex asc", cpTypeInfoTableName));
                DataSet ds = DbEntry.GetDataSet(sqlList, "", "");
                return ds;
            }
            catch (Exception)
            {
                // Any failure here gives null instead of an exception.
                return null;
            }
        }
        private AppSkin GetCurrSkin(DataTable dt)
        {
            try
            {
                if (dt == null || dt.Rows.Count == 0)
                {
                    return null;
                }
                List<AppSkin> tempList = UtilForT.ToList<AppSkin>(dt, true);
                // Picks the skin flagged IsUsingSkin "Y" and falls back to the first row when none
                // is flagged. An empty table or a conversion failure gives null.
                AppSkin skin = tempList.Find(c => !string.IsNullOrEmpty(c.IsUsingSkin) && c.IsUsingSkin.Equals("Y"));
                return skin == null ? tempList[0] : skin;
            }
            catch (Exception)
            {
                return null;
            }
        }
        public void InitStaticProperty(string currAppStartUpPath = null, string mainAppStartUpPath = null)
        {
            // An empty current path defaults to the executable's folder, and an empty main path
            // defaults to the current path.
            if (string.IsNullOrEmpty(currAppStartUpPath)) { currAppStartUpPath = Application.StartupPath; }
            if (string.IsNullOrEmpty(mainAppStartUpPath)) { mainAppStartUpPath = currAppStartUpPath; }
            DataSet ds = GetDataSet();
            CommonStatic.exeDirPath = currAppStartUpPath;
            // Today as year-month-day, which CreateSqlInFirstOpen compares the stored open date
            // against.
            CommonStatic.currentDate = TimeBaseService.GetInstance().FormatTime(DateTime.Now, DateType._Str_YearMonthDay);
            StaticEntity.config = BasicConfigService.GetConfigValue(ds.Tables[0]);
            StaticEntity.cpTypeList = EnumService.GetInstance().GetEnumAttrCpType(ds.Tables[2]);
            StaticEntity.buyKindList = UtilForEnumT.GetEnumAttr<BuyKind>();
            StaticEntity.buyTypeList = UtilForEnumT.GetEnumAttr<BuyType>();
            StaticEntity.currSkin = GetCurrSkin(ds.Tables[1]);
            CommonStatic.appDatabaseList = AppDatabaseService.GetInstance().GetAppDatabaseList(true);
            CreateSqlInFirstOpen();
            CreateSqlInNormalOpen();
            BulkExecuteSql();
            sqlList = new List<string>();
        }
        public bool IsAdminLicense()
        {
            // Equals is called on licenseType, so it must not be null here.
            return CommonStatic.licenseType.Equals("无校验");
        }
        private void ClearFile(BasicConfigInfo config)
        {
            // Deletes the files under the Log folder beside the executable.
            UtilForIO.DeleteFileAll(CommonStatic.exeDirPath + "\\Log", null, null, "");
        }
        public void CreateSqlInFirstOpen()
        {
            string latestOpenTime = StaticEntity.config.ElseEntity.LatestOpenTime;
            string latestOpenDate = UtilForDateTime.FormatTime(latestOpenTime, DateType._Str_YearMonthDay, latestOpenTime);
            // A stored open date that differs from today means this is the first start of the day.
            // On that start the logs are cleared, Chance_ params are reset and five data tables
            // are emptied. The statements are only queued here and are run later by
            // BulkExecuteSql.
            if (!latestOpenDate.Equals(CommonStatic.currentDate))
            {
                ClearFile(StaticEntity.config);
                sqlList.Add(string.Format("update {0} set ParamValue = '无' where ParamKey like 'Chance_%'", paramTableName));
                sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>()));
                sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>()));
                sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<TargetAlertDB>()));
                sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NoticeInfoDB>()));
                sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AppMessage>()));
            }
        }
        public void CreateSqlInNormalOpen(List<CpType> defaultUsedCpType = null, bool onlyGrapMode = false)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            string currentDateStr = UtilForDateTime.FormatTime(DateTime.Now, DateType._Date_Standard, null);
            // LatestOpenTime is written with the current time on every call, so later starts on
            // the same day skip the reset in CreateSqlInFirstOpen.
            dic.Add("LatestOpenTime", currentDateStr);
            if (defaultUsedCpType != null && defaultUsedCpType.Count > 0)
            {
                string usedTypeStr = CpTypeService.GetInstance().List2UsingTypeStr(defaultUsedCpType);
                dic.Add("OnUsedCpType", usedTypeStr);
            }
            // OnlyGrapMode is added only when true. A false argument leaves the key out of the
            // update.
            if (onlyGrapMode)
            {
                dic.Add("OnlyGrapMode", "是");
            }
            BasicConfigService.Update(dic);
        }
        private void BulkExecuteSql()
        {
            // On a same-day start nothing is queued, so the config reload below is skipped too.
            if (sqlList == null || sqlList.Count == 0)
            {
                return;
            }
            DbEntry.ExecuteNonQueryBulk(sqlList, "", "");
            // The config is reloaded because the reset statements may have changed params rows.
            StaticEntity.config = BasicConfigService.GetConfigValue(null);
        }
    }
}

/*
 * Builds a reduced copy of the application's database for guest use, plus a license file, in a
 * db_else folder beside the executable. Start runs three steps in order. First it copies the
 * configured database file. Then it runs deletes and a table drop through the GuestDB connection.
 * Last it writes a license. An exception in any step skips the later steps and is only logged with
 * its message.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class GuestServiceDB
    {
        private string dirPath;
        private static GuestServiceDB instance;
        public static GuestServiceDB GetInstance()
        {
            if (instance == null) instance = new GuestServiceDB();
            return instance;
        }

        public GuestServiceDB()
        {
            // Built from CommonStatic.exeDirPath with backslash separators, ending in a backslash
            // so file names can be appended directly.
            this.dirPath = string.Format("{0}\\db_else\\", CommonStatic.exeDirPath);
        }

        public void Start()
        {
            try
            {
                this.CreateDBFile();
                this.ExecuteSQL();
                this.CreateLicense();
            }
            catch (Exception ex)
            {
                UtilForLog.Insert("创建来宾DB文件异常：" + ex.Message);
            }
        }

        

        private string GetDBFileName()
        {
            return "admin_guest.db";
        }

        private string GetConnName()
        {
            // The connection name that ExecuteSQL hands to DbEntry.ExecuteNonQueryBulk; the other
            // services in this document call it without a name.
            return "GuestDB";
        }

        private List<string> GetExecuteSqlList()
        {
            List<string> sqlList = new List<string>();

            // Only admin menu entries and Admin-type parameters are removed from these two tables,
            // while the tables that follow are emptied completely.
            sqlList.Add(string.Format("delete from {0} where IsAdminMenu = 'Y'", UtilForDbMapper.GetDbTableName<AppMenu>()));
            sqlList.Add(string.Format("delete from {0} where ParamType = 'Admin'", UtilForDbMapper.GetDbTableName<AppParams>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AppMessage>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AppParamsNote>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AppServicesForm>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AppServicesMsc>()));


            // 以下是我们日常业务使用到的表格

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<AccountInfoDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<TargetAlertDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<BuyPlaceInfoDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<DetailsInDocInfoDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NoticeInfoDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>()));
            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberHistory>()));
            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<SingleNumLostDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<CommandInfoDB>()));

            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<ScheduleInfoDB>()));


            // TOOL_SyncDB is named directly rather than through UtilForDbMapper. BridgeNews is
            // dropped rather than emptied, so the table itself is removed.
            sqlList.Add(string.Format("delete from TOOL_SyncDB"));

            sqlList.Add(string.Format("drop table BridgeNews"));


            return sqlList;
        }







        #region 创建来宾DB

        /// <summary>
        /// 创建来宾DB
        /// </summary>
        private void CreateDBFile()
        {
            if (!System.IO.Directory.Exists(this.dirPath)) System.IO.Directory.CreateDirectory(this.dirPath);

            string dbName = GetDBFileName();
            string newLocationTo = this.dirPath + dbName;

            string oldLocationFrom = StaticEntity.config.PathEntity.DatabaseFilePath;

            // Copies the database file named in the configuration to admin_guest.db in dirPath;
            // the directory is created first if it is missing.
            UtilForIO.CopyFile(oldLocationFrom, newLocationTo, true);
        }

        /// <summary>
        /// 执行sql
        /// </summary>
        private void ExecuteSQL()
        {
            List<string> sqlList = GetExecuteSqlList();
            string connName = GetConnName();
            DbEntry.ExecuteNonQueryBulk(sqlList, connName);
        }






        /// <summary>
        /// 创建证书
        /// </summary>
        private void CreateLicense()
        {
            string licensePath = this.dirPath + "\\License.dll";
            // The license is written into the guest folder and given a time one month from the
            // moment of the call.
            ClientLicenseMain.GetInstance().CreateLicense(licensePath, "日期校验", DateTime.Now.AddMonths(1), null, "来宾用户证书");
        }

        #endregion
    }
}

/*
 * Produces a reduced copy of the configured database as admin_service.db in a db_else folder under
 * the executable directory. Start first copies the database file. It then sends a batch of
 * statements over the connection named PublicServiceDB. The statements drop tables, delete rows
 * outside fixed keep-lists and blank some text columns. Both steps run in that order inside one
 * try block. If the copy throws, the statements are skipped and the error is logged rather than
 * propagated.
 */
using RENBEDOR.Core.Common;
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class PublicServiceDB
    {
        private string dirPath;

        private static PublicServiceDB instance;
        public static PublicServiceDB GetInstance()
        {
            if (instance == null)
                instance = new PublicServiceDB();
            return instance;
        }
        public PublicServiceDB()
        {
            // Ends with a backslash so that CreateDBFile can append the file name directly.
            this.dirPath = string.Format("{0}\\db_else\\", CommonStatic.exeDirPath);
        }

        /// <summary>
        /// 启动服务
        /// </summary>
        public void Start()
        {
            try
            {
                CreateDBFile();
                ExecuteSQL();
            }
            catch (Exception exc)
            {
                UtilForLog.Insert("创建windows服务DB文件异常：" + exc.Message);
            }
        }

        /// <summary>
        /// 获取数据库文件名
        /// </summary>
        /// <returns></returns>
        private string GetDBFileName()
        {
            return "admin_service.db";
        }
        /// <summary>
        /// 获取数据库连接名
        /// </summary>
        /// <returns></returns>
        private string GetConnName()
        {
            return "PublicServiceDB";
        }
        /// <summary>
        /// Statements run in list order: first 24 drop table statements for entity-mapped tables,
        /// then row deletions, then column updates, and a final drop of TOOL_SyncDB. Table names
        /// come from UtilForDbMapper, so they follow each entity's mapping.
        /// </summary>
        private List<string> GetExecuteSqlList()
        {
            List<string> sqlList = new List<string>();
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppMenu>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppMessage>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppParamsNote>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppRole>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppRoleMenu>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppRoleUser>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppServicesMsc>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppSkin>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AppUser>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<BridgeNews>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<AccountInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<NormalAlertDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<TargetAlertDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<BeiShuInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<BeiShuInfoMoneyDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<BuyPlaceInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<BuyTypeDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<DetailsInDocInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<NoticeInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<NumberHistory>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<SingleNumLostDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<CommandInfoDB>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<GrapUrlConfig>()));
            sqlList.Add(string.Format("drop table {0}", UtilForDbMapper.GetDbTableName<ScheduleInfoDB>()));

            // Keeps only the AppParams rows whose ParamKey is DetailsCount or one of the nine
            // Single_3, Single_4 and Single_5 Best, Better and Normal keys. The format string has
            // placeholders {1} to {10} to match those ten values.
            sqlList.Add(string.Format("delete from {0} where ParamKey not in ('{1}', '{2}', '{3}','{4}','{5}','{6}','{7}','{8}','{9}','{10}')",
                UtilForDbMapper.GetDbTableName<AppParams>(), "DetailsCount", "Single_3_Best", "Single_3_Better", "Single_3_Normal", "Single_4_Best", "Single_4_Better",
                "Single_4_Normal", "Single_5_Best", "Single_5_Better", "Single_5_Normal"));
            // AppServicesForm keeps only the four listed service class names, and CpTypeInfoDB
            // keeps only rows with the two listed short names.
            sqlList.Add(string.Format("delete from {0} where ClassName not in ('WinServiceGrap', 'WinServiceInitSSC','WinServiceGrapHistory','WinServiceCalcDetails')", UtilForDbMapper.GetDbTableName<AppServicesForm>()));
            sqlList.Add(string.Format("delete from {0} where ShortName not in ('新疆', '河内')", UtilForDbMapper.GetDbTableName<CpTypeInfoDB>()));
            // These three tables are emptied completely, with no keep-list.
            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberInfo>()));
            sqlList.Add(string.Format("delete from {0}", UtilForDbMapper.GetDbTableName<NumberLatest>()));
            sqlList.Add(string.Format("delete from Bhm_Point_20191206"));

            // These updates come after the deletions, so they only touch the surviving rows.
            // Parameter remarks and types are blanked, every remaining service form gets state Y
            // and an empty remark, and AllSource is cleared on each remaining type.
            sqlList.Add(string.Format("update {0} set Remarks = '', ParamType = ''", UtilForDbMapper.GetDbTableName<AppParams>()));
            sqlList.Add(string.Format("update {0} set state = 'Y',Remarks = ''", UtilForDbMapper.GetDbTableName<AppServicesForm>()));
            sqlList.Add(string.Format("update {0} set AllSource = ''", UtilForDbMapper.GetDbTableName<CpTypeInfoDB>()));

            sqlList.Add(string.Format("drop table {0}","TOOL_SyncDB"));

            return sqlList;
        }

        /// <summary>
        /// 创建数据库文件
        /// </summary>
        private void CreateDBFile()
        {
            if (!System.IO.Directory.Exists(dirPath))
                System.IO.Directory.CreateDirectory(dirPath);
            var dbFileName = GetDBFileName();
            string destFile = dirPath + dbFileName;

            var srcPath = StaticEntity.config.PathEntity.DatabaseFilePath;
            UtilForIO.CopyFile(srcPath, destFile, true);
        }
        /// <summary>
        /// 执行数据库语句
        /// </summary>
        private void ExecuteSQL()
        {
            var selectSqlList = GetExecuteSqlList();
            var connName = GetConnName();
            // All statements from GetExecuteSqlList go out in one ExecuteNonQueryBulk call on the
            // connection named by GetConnName.
            DataAccess.DbEntry.ExecuteNonQueryBulk(selectSqlList, connName, "");
        }
    }
}

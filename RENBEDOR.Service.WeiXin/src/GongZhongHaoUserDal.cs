/*
 * Reads and writes follower rows in a user table: it inserts one row per new OpenId, updates
 * QrScene and Remark for an existing OpenId, and loads every row for one AppId. Empty connection
 * and table names are replaced by the defaults from WeiXinServiceDefault before any SQL is built.
 * Each method catches its own exceptions and returns 0 or null instead of throwing, so callers
 * must check the result. WeiXinServiceBase reaches these methods through the shared instance from
 * GetInstance.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;

namespace RENBEDOR.Service.WeiXin
{
    public class GongZhongHaoUserDal
    {
        private static GongZhongHaoUserDal instance;

        /// <summary>
        /// Creates the instance on the first call and hands back that same object afterwards; the
        /// public constructor still allows separate instances.
        /// </summary>
        public static GongZhongHaoUserDal GetInstance()
        {
            if (instance == null)
                instance = new GongZhongHaoUserDal();

            return instance;
        }

        public GongZhongHaoUserDal()
        { 
        }

        public string GetConnName(string connName )
        {
            return WeiXinServiceDefault.GetInstance().GetConnName(connName);
        }
        public string GetUserTableName(string userTableName)
        {
            return WeiXinServiceDefault.GetInstance().GetUserTableName(userTableName);
        }

        /// <summary>
        /// Returns the affected-row count from ExecuteNonQuery, or 0 for a null entity, an empty
        /// openid or any exception. AppId is stored as passed, so a caller that omits it writes an
        /// empty AppId.
        /// </summary>
        public int InsertGongZhongHaoUser(WeiXinUserEntity entity, string connName="" , string userTableName = "",string appId = "" )
        {
            try
            {
                //默认值
                connName = GetConnName(connName);
                // Defaults are resolved before the null checks, so even rejected calls go through
                // WeiXinServiceDefault.
                userTableName = GetUserTableName(userTableName);

                if (entity == null)
                    return 0;

                if (string.IsNullOrEmpty(entity.openid))
                    return 0;

                //数据库传的当前时间容易出错
                string createTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

                // Keys are the target column names. Only OpenId is checked, so NickName, QrScene
                // and Remark may be null when the entity came only from an OpenId, as in
                // RefreshUserList.
                Dictionary<string, string> dic = new Dictionary<string, string>();
                dic.Add("OpenId", entity.openid);
                dic.Add("NickName", entity.nickname);
                dic.Add("QrScene", entity.qr_scene);
                dic.Add("Remark", entity.remark);
                dic.Add("CreateTime", createTime);
                dic.Add("AppId", appId);

                string sql = UtilForInsertSQL.GetInsertSQLByDic(dic, userTableName);

                int int_Result = DbHelper.ExecuteNonQuery(sql, connName);

                return int_Result;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// Only QrScene and Remark are written. An empty QrScene or one equal to "0" is left out,
        /// and an empty Remark is left out. If neither is left, the method returns 0 without
        /// touching the database. Example: qr_scene "0" and remark "a'b" give set Remark = 'a''b'.
        /// </summary>
        public int UpdateGongZhongHaoUser(WeiXinUserEntity entity, string connName = "", string userTableName = "")
        {
            try
            {
                //默认值
                connName = GetConnName(connName);
                userTableName = GetUserTableName(userTableName);

                if (entity == null)
                    return 0;

                if (string.IsNullOrEmpty(entity.openid))
                    return 0;

                string sqlUpadate = "";
                if (!string.IsNullOrEmpty(entity.qr_scene) && !entity.qr_scene.Equals("0"))
                    sqlUpadate += string.Format("QrScene = '{0}',", entity.qr_scene.Replace("'", "''"));
                if (!string.IsNullOrEmpty(entity.remark))
                    sqlUpadate += string.Format("Remark = '{0}',", entity.remark.Replace("'", "''"));

                // Each fragment ends in a comma, so the last one is trimmed before the SET list is
                // used.
                if (sqlUpadate.EndsWith(","))
                    sqlUpadate = sqlUpadate.Substring(0, sqlUpadate.Length - 1);

                if (string.IsNullOrEmpty(sqlUpadate))
                    return 0;

                // Rows are matched on OpenId alone, so every row holding that OpenId is updated
                // whatever its AppId.
                string sql = string.Format("update {0} set {1} where OpenId = '{2}'", userTableName, sqlUpadate, entity.openid.Replace("'", "''"));

                int int_Result = DbHelper.ExecuteNonQuery(sql, connName);

                return int_Result;
            }
            catch (Exception ex)
            {
                return 0;
            }
        }
        /// <summary>
        /// 数据备份
        /// </summary>
        /// <returns></returns>
        public DataTable GetBaseDataTable(string connName = "", string userTableName = "", string appId = "")
        {
            try
            {
                connName = GetConnName(connName);
                userTableName = GetUserTableName(userTableName );

                //默认智慧桥梁
                appId = string.IsNullOrEmpty(appId) ? GongZhongHaoStatic.gzh_AppId_ZhiHuiQiaoLiang : appId;
                // When appId is empty it has just been set to gzh_AppId_ZhiHuiQiaoLiang, so this
                // filter always names a single AppId; single quotes in it are doubled.
                string whereStr = " appId = '" + appId.Replace("'", "''") + "'";               

                return DbHelper.GetDataTableByName(userTableName, whereStr, "", connName);
            }
            catch (Exception ex)
            {
                // The exception is logged and null is returned, so callers such as RefreshUserList
                // must treat null as no history.
                UtilForLog.Insert("GetBaseDataTable 异常:" + ex.Message);
                return null;
            }
        }
    }
}

/*
 * Writes rows to deviceMessage and throttles repeated status messages. InsertMessage and
 * InsertToMessage both lead to Insert, which maps the entity fields to columns. NeedInsertMessage
 * keeps the last time for each device and message type in the static DeviceStatic.messageDic, so a
 * caller can check it before inserting a status message.
 */
using System;
using System.Collections.Generic;

namespace RENBEDOR.Service.GalnoVia
{
    /// <summary>
    /// 设备消息：申请、审批结果、设备状态变化
    /// </summary>
    public class DeviceMessageService : DeviceBaseService
    {
        private static DeviceMessageService instance;
        public static DeviceMessageService GetInstance()
        {
            if (instance == null)
            {
                instance = new DeviceMessageService();
            }
            return instance;
        }

        private string tableName = "deviceMessage";

        /// <summary>
        /// 插入一条消息，创建时间为当前时间
        /// </summary>
        public int InsertMessage(DeviceMessageEntity entity)
        {
            if (entity == null)
            {
                // A null entity inserts nothing and reports 0 rows.
                return 0;
            }
            return Insert(entity, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        /// <summary>
        /// 插入一条设备状态消息（无申请人）
        /// </summary>
        public int InsertToMessage(string deviceKeyId, string messageType, string messageContent, string createTime)
        {
            // ApplyUserId and CreateUserId stay null, and the caller supplies the creation time.
            DeviceMessageEntity entity = new DeviceMessageEntity();
            entity.DeviceKeyId = deviceKeyId;
            entity.MessageType = messageType;
            entity.MessageContent = messageContent;
            return Insert(entity, createTime);
        }

        /// <summary>
        /// 是否需要插入消息：同一设备同一类型的消息，心跳周期(DeviceStatic.heartMinutes)内只插入一次
        /// 记录在 DeviceStatic.messageDic
        /// </summary>
        public bool NeedInsertMessage(string deviceId, string deviceType, string messageType, DateTime? recvTime)
        {
            DateTime time = recvTime.HasValue ? recvTime.Value : DateTime.Now;
            // Example with heartMinutes 5: a message stored at minute 0 blocks the same key at
            // minute 3 but not at minute 6. The time is recorded only when true is returned, so
            // the window runs from the last allowed message, not from the last check.
            string key = deviceType + "_" + deviceId + "_" + messageType;
            DateTime lastTime;
            if (DeviceStatic.messageDic.TryGetValue(key, out lastTime) && (time - lastTime).TotalMinutes < DeviceStatic.heartMinutes)
            {
                return false;
            }
            DeviceStatic.messageDic[key] = time;
            return true;
        }

        private int Insert(DeviceMessageEntity entity, string createTime)
        {
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("deviceKeyId", entity.DeviceKeyId);
            dic.Add("applyUserId", entity.ApplyUserId);
            dic.Add("createUserId", entity.CreateUserId);
            dic.Add("messageType", entity.MessageType);
            dic.Add("messageContent", entity.MessageContent);
            dic.Add("createTime", createTime);
            sql = GetInsertSQLByDic(dic, tableName);
            return ExecuteBySql(sql);
        }
    }
}

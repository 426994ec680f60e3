/*
 * Turns raw text from a device connection into CommandRecvEntity or CommandSendEntity objects.
 * ToRecvEntity runs a series of RecvCheckService checks and builds the entity through one of three
 * routes. Heartbeat text goes through GetEntityByHeartInfo and space-separated frames through
 * GetEntityByRecv. CSQ, IMEI and ICCID replies carry no device id, so they use the last heartbeat
 * from the same IP. ToRecvEntityMany splits a buffer holding several frames at the two frame
 * prefixes and feeds each piece back through ToRecvEntity. Parse failures are swallowed and
 * surface as null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.CommonUtil;

namespace RENBEDOR.Service.GalnoVia
{
    public class RecvMessageTransfer
    {
        // 报文转实体
        public static CommandRecvEntity ToRecvEntity(string recvMessage,int recvMessageLength, string ip, int port)
        {
            try
            {
                if (string.IsNullOrEmpty(recvMessage))
                {
                    return null;
                }

                // The checks below are independent ifs, not else-ifs, so when several match, the
                // last matching one decides the entity and its MessageTypeEnum.
                CommandRecvEntity recvEntity = null;
                //*1
                if (RecvCheckService.IsCSQ(recvMessage))
                {
                    // These replies are tied to a device only through the address: the entity
                    // comes from the newest heart_break row for this IP, and without such a row
                    // recvEntity stays null. The text after the first ":" is kept with spaces
                    // removed, and that reduced text is what the later checks see.
                    recvEntity = HeartBreakService.GetInstance().GetRecvEntityByIp(ip);

                    if (recvEntity != null)
                    {
                        recvEntity.MessageType = "GetCSQ";
                        recvEntity.MessageTypeEnum = DeviceMessageType.GetCSQ;
                        int index = recvMessage.IndexOf(":");
                        recvMessage = index >= 0 ? recvMessage.Remove(0, index + 1) : recvMessage;
                        //去掉字符串空格
                        recvMessage = recvMessage.Replace(" ", "");
                    }
                }
                //*1
                if (RecvCheckService.IsIMEI(recvMessage))
                {
                    recvEntity = HeartBreakService.GetInstance().GetRecvEntityByIp(ip);

                    if (recvEntity != null)
                    {
                        recvEntity.MessageType = "GetIMEI";
                        recvEntity.MessageTypeEnum = DeviceMessageType.GetIMEI;
                        int index = recvMessage.IndexOf(":");
                        recvMessage = index >= 0 ? recvMessage.Remove(0, index + 1) : recvMessage;
                        //去掉字符串空格
                        recvMessage = recvMessage.Replace(" ", "");
                    }
                }
                //*1
                if (RecvCheckService.IsICCID(recvMessage))
                {
                    recvEntity = HeartBreakService.GetInstance().GetRecvEntityByIp(ip);

                    if (recvEntity != null)
                    {
                        recvEntity.MessageType = "GetICCID";
                        recvEntity.MessageTypeEnum = DeviceMessageType.GetICCID;
                        int index = recvMessage.IndexOf(":");
                        recvMessage = index >= 0 ? recvMessage.Remove(0, index + 1) : recvMessage;
                        //去掉字符串空格
                        recvMessage = recvMessage.Replace(" ", "");
                    }
                }
                //*03
                if (RecvCheckService.IsWifiHeartBreakData(recvMessage))
                {
                    // WhenIsHeartData already picks Lan or Wifi from a trailing L, and the enum
                    // set here then follows which check matched. If WhenIsHeartData returns null,
                    // the assignment throws and the catch returns null for the whole message.
                    recvEntity = WhenIsHeartData(recvMessage);
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakWifi;
                }
                if (RecvCheckService.IsLanHeartBreakData(recvMessage))
                {
                    recvEntity = WhenIsHeartData(recvMessage);
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakLan;
                }
                //*04
                if (RecvCheckService.IsStatusData(recvMessage))
                {
                    recvEntity = WhenIsStatusData(recvMessage);
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetWorkStatus;
                }
                //*05
                if (RecvCheckService.IsTimeData(recvMessage, ""))
                {
                    recvEntity = WhenIsTimeData(recvMessage);
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetPowerInterval;
                }
                //*06
                if (RecvCheckService.IsWorkTypeData(recvMessage, ""))
                {
                    recvEntity = WhenIsWorkTypeData(recvMessage);
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetWorkType;
                }

                // A length of 0 asks for one to be computed. Frames starting with either prefix
                // are measured in space-separated tokens, e.g. "97 96 A3 00" counts 4; anything
                // else is measured in characters.
                if (recvMessageLength == 0)
                {
                    if (recvMessage.StartsWith("97 96") || recvMessage.StartsWith("97 79"))
                    {
                        string[] temp = recvMessage.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                        if (temp != null && temp.Length > 0)
                        {
                            recvMessageLength = temp.Length;
                        }
                    }
                    else
                    {
                        recvMessageLength = recvMessage.Length;
                    }
                }

                if (recvEntity != null)
                {
                    // Only one trailing space is removed before the text is stored.
                    if (recvMessage.EndsWith(" "))
                    {
                        recvMessage = recvMessage.Substring(0, recvMessage.Length - 1);
                    }
                    recvEntity.RecvMessage = recvMessage;
                    recvEntity.RecvMessageLength = recvMessageLength;
                    recvEntity.Ip = ip;
                    recvEntity.Port = port;
                    // RecvTime is stamped with the local clock; HeartBreakService uses it for its
                    // gap checks and time columns.
                    recvEntity.RecvTime = DateTime.Now;
                }

                return recvEntity;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //从报文转成多条命令实体
        public static List<CommandRecvEntity> ToRecvEntityMany(string recvMessage, int recvMessageLength, string ip, int port)
        {
            try
            {

                string strFlag1 = "97 96"; //97 96
                string strFlag2 = "97 79"; //97 79
                string strFlagSplit = "@###@";
                // Both prefixes become one marker, so the split yields the bodies between frames,
                // e.g. "97 96 01 97 79 02" splits into " 01 " and " 02".
                string[] arrRecvMessage = recvMessage.Replace(strFlag1, strFlagSplit).Replace(strFlag2, strFlagSplit).Split(new string[] { strFlagSplit }, StringSplitOptions.RemoveEmptyEntries);
                if (arrRecvMessage == null || arrRecvMessage.Length == 0)
                {
                    return null;
                }

                List<CommandRecvEntity> result = new List<CommandRecvEntity>();
                CommandRecvEntity recvEntity = null;
                for (int i = 0; i < arrRecvMessage.Length; i++)
                {

                    // A body is re-parsed only with a prefix it actually followed in the original,
                    // so " 01 " above becomes "97 96 01 " alone. Text before the first prefix
                    // matches neither combination and is dropped, and a body found after both
                    // prefixes yields two entities.
                    if (recvMessage.Contains(strFlag1 + arrRecvMessage[i]))
                    {
                        // Length 0 makes ToRecvEntity count the tokens of each piece itself.
                        recvEntity = ToRecvEntity(strFlag1 + arrRecvMessage[i], 0, ip, port);
                        if (recvEntity != null)
                        {
                            result.Add(recvEntity);
                        }
                    }
                    if (recvMessage.Contains(strFlag2 + arrRecvMessage[i]))
                    {
                        recvEntity = ToRecvEntity(strFlag2 + arrRecvMessage[i], 0, ip, port);
                        if (recvEntity != null)
                        {
                            result.Add(recvEntity);
                        }
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public static CommandSendEntity ToSendEntityByContent(string[] array)
        {
            // Expects at least three elements: message text at 0, compact hex id at 1 and device
            // type at 2. The decimal id and spaced form are derived from the hex id, and CR/LF are
            // stripped from the message.
            string deviceIdHex = array[1];
            string deviceIdHexBlank = DeviceIdTransfer.GetDeviceIdHexBlankBy(deviceIdHex);
            string deviceId10 = DeviceIdTransfer.GetDeviceId_10(deviceIdHex);
            string deviceType = array[2];
            return new CommandSendEntity()
            {
                DeviceId = deviceId10,
                DeviceIdHex = deviceIdHex,
                DeviceIdHexBlank = deviceIdHexBlank,
                DeviceType = deviceType,
                RecvMessage = array[0].Replace("\r","").Replace("\n","")
            };
        }

        public static CommandSendEntity ToSendEntity(string recvMessage)
        {
            // Device fields come from the space-separated frame layout; the message text is kept
            // exactly as received.
            CommandRecvEntity recvEntity = GetEntityByRecv(recvMessage);
            if (recvEntity == null)
            {
                return null;
            }
            return new CommandSendEntity()
            {
                DeviceId = recvEntity.DeviceId,
                DeviceIdHex = recvEntity.DeviceIdHex,
                DeviceIdHexBlank = recvEntity.DeviceIdHexBlank,
                DeviceType = recvEntity.DeviceType,
                RecvMessage = recvMessage
            };
        }

        private static CommandRecvEntity WhenIsHeartData(string recvMessage)
        {
            CommandRecvEntity recvEntity = new CommandRecvEntity();

            try
            {
                recvEntity = GetEntityByHeartInfo(recvMessage);

                if (recvEntity == null)
                {
                    return null;
                }

                // A trailing L marks a wired heartbeat; every other ending, including C, is
                // treated as wireless.
                if (recvMessage.EndsWith("L"))
                {
                    recvEntity.MessageType = "GetHeartBreakLan";
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakLan;
                }
                else
                {
                    recvEntity.MessageType = "GetHeartBreakWifi";
                    recvEntity.MessageTypeEnum = DeviceMessageType.GetHeartBreakWifi;
                }

                return recvEntity;
            }
            catch (Exception ex)
            {
                return recvEntity;
            }
        }

        //底层有强转int的操作不能用
        public static CommandRecvEntity GetEntityByHeartInfo(string recvMessage)
        {
            try
            {
                if (string.IsNullOrEmpty(recvMessage))
                {
                    return null;
                }

                // Heartbeat text is fixed-position: two characters of device type followed by a
                // five-digit decimal id, e.g. "A300300C" gives type "A3" and id "00300". Text
                // shorter than seven characters makes Substring throw, and the method returns
                // null.
                var recvEntity = new CommandRecvEntity()
                {
                    RecvMessage = recvMessage,
                    DeviceType = recvMessage.Substring(0, 2)
                };

                string recvMessageRight2 = recvMessage.Remove(0, 2);

                recvEntity.DeviceId = recvMessageRight2.Substring(0, 5);
                // The hex forms are derived from the decimal id, so a non-numeric id gives "" for
                // both.
                recvEntity.DeviceIdHex = DeviceIdTransfer.GetDeviceIdHex(recvEntity.DeviceId);
                recvEntity.DeviceIdHexBlank = DeviceIdTransfer.GetDeviceIdHexBlank(recvEntity.DeviceId);
                recvEntity.RecvTime = DateTime.Now;
                return recvEntity;

            }
            catch (Exception ex)
            {
                return null;
            }
        }

        //底层有强转int的操作不能用
        private static CommandRecvEntity GetEntityByRecv(string recvMessage)
        {
            CommandRecvEntity recvEntity = new CommandRecvEntity();
            try
            {
                List<string> items = UtilForList.ToList(recvMessage, " ");
                // Frames of four tokens or fewer return an empty entity rather than null, so
                // callers get an object with no id.
                if (items.Count <= 4)
                {
                    return recvEntity;
                }
                // Tokens 2 and 3 are the id bytes, e.g. "97 96 A3 00 ..." gives "A300" and "A3
                // 00". Token 6 is read next, so a frame of five or six tokens throws there, and
                // the catch returns the entity with its id set but no type.
                recvEntity.DeviceIdHex = items[2] + items[3];
                recvEntity.DeviceIdHexBlank = items[2] + " " + items[3];
                recvEntity.DeviceId = DeviceIdTransfer.GetDeviceId_10(recvEntity.DeviceIdHex);
                // The type is taken only when token 6 starts with an uppercase A; otherwise
                // DeviceType stays null.
                if (items[6].StartsWith("A"))
                {
                    recvEntity.DeviceType = items[6].ToUpper();
                }
                return recvEntity;
            }
            catch (Exception ex)
            {
                return recvEntity;
            }
        }

        private static CommandRecvEntity WhenIsStatusData(string recvMessage)
        {
            CommandRecvEntity recvEntity = GetEntityByRecv(recvMessage);
            // These helpers set only the text MessageType; ToRecvEntity assigns the matching enum
            // afterwards.
            recvEntity.MessageType = "GetWorkStatus";
            return recvEntity;
        }

        private static CommandRecvEntity WhenIsTimeData(string recvMessage)
        {
            CommandRecvEntity recvEntity = GetEntityByRecv(recvMessage);
            recvEntity.MessageType = "GetPowerInterval、GetPowerTime、GetAutoSendInterval";
            return recvEntity;
        }

        private static CommandRecvEntity WhenIsWorkTypeData(string recvMessage)
        {
            CommandRecvEntity recvEntity = GetEntityByRecv(recvMessage);
            recvEntity.MessageType = "GetWorkType";
            return recvEntity;
        }

    }
}

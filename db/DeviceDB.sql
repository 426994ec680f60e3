-- DeviceDB (MariaDB): the device service's tables (007 GalnoVia, 013 DeviceHandler), from the
-- entities and the SQL in the code. Loading it resets the database:
--   mariadb -h127.0.0.1 -ubackend -pbackend DeviceDB < db/DeviceDB.sql
-- Times the code writes as 'yyyy-MM-dd-HH-mm-ss.ffffff' (receive_time) stay text; other times are datetime.

DROP TABLE IF EXISTS deviceRecord, DeviceBind, deviceApply, deviceNameEx, device_status, heart_break,
    sysuser, sysDepartment, deviceMessage, sysInfo, sysFeedback;

-- 设备
CREATE TABLE deviceRecord (
    KeyId INT AUTO_INCREMENT PRIMARY KEY,
    DeviceId VARCHAR(16),
    DeviceIdHex VARCHAR(16),
    DeviceType VARCHAR(8),
    DeviceName VARCHAR(100),
    BarCode VARCHAR(32),
    IsDelete VARCHAR(1) DEFAULT '0',
    CreateTime DATETIME,
    SetUI VARCHAR(1),
    SetUO VARCHAR(1),
    SetDCin1 VARCHAR(1),
    SetDCin2 VARCHAR(1),
    SetLan VARCHAR(1),
    SetWifi VARCHAR(1),
    LastHeartTime DATETIME,
    LastHeartTimeL DATETIME,
    LastHeartTimeC DATETIME,
    LanAddress VARCHAR(64),
    LanPort VARCHAR(16),
    LastLan VARCHAR(1),
    WifiAddress VARCHAR(64),
    WifiPort VARCHAR(16),
    LastWifi VARCHAR(1),
    -- 设备号+类型定一台设备(心跳按此更新)；重启后的第一个心跳(InsertByHeartInfo)不再另建一条
    UNIQUE KEY ux_deviceRecord (DeviceIdHex, DeviceType)
) DEFAULT CHARSET = utf8mb4;

-- 用户与设备的绑定，CanSet：Y 可操作，N 无权，wait 申请中
CREATE TABLE DeviceBind (
    KeyId INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT,
    DeviceKeyId INT,
    CreateTime DATETIME,
    CanSet VARCHAR(8)
) DEFAULT CHARSET = utf8mb4;

-- 操作申请
CREATE TABLE deviceApply (
    KeyId INT AUTO_INCREMENT PRIMARY KEY,
    UserId INT,
    DeviceKeyId INT,
    CreateTime DATETIME,
    CanSet VARCHAR(8),
    Remark VARCHAR(500),
    ReplyUserId INT,
    ReplyTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 通道名称
CREATE TABLE deviceNameEx (
    KeyId INT AUTO_INCREMENT PRIMARY KEY,
    DeviceKeyId INT,
    DeviceIdHex VARCHAR(16),
    AC_OP1 VARCHAR(50), AC_OP2 VARCHAR(50), AC_OP3 VARCHAR(50), AC_OP4 VARCHAR(50),
    DC_CH1 VARCHAR(50), DC_CH2 VARCHAR(50), DC_CH3 VARCHAR(50), DC_CH4 VARCHAR(50),
    DC_CH5 VARCHAR(50), DC_CH6 VARCHAR(50), DC_CH7 VARCHAR(50), DC_CH8 VARCHAR(50)
) DEFAULT CHARSET = utf8mb4;

-- 收到的状态
CREATE TABLE device_status (
    measure_id BIGINT AUTO_INCREMENT PRIMARY KEY,
    device_type VARCHAR(8),
    device_id_hex VARCHAR(16),
    status VARCHAR(8),
    receive_time VARCHAR(32),
    UI DOUBLE, UO DOUBLE, DCin1 DOUBLE, DCin2 DOUBLE,
    AC_OP1 INT, AC_OP2 INT, AC_OP3 INT, AC_OP4 INT,
    DC_CH1 INT, DC_CH2 INT, DC_CH3 INT, DC_CH4 INT,
    DC_CH5 INT, DC_CH6 INT, DC_CH7 INT, DC_CH8 INT,
    KEY ix_device_status (device_id_hex, device_type, receive_time)
) DEFAULT CHARSET = utf8mb4;

-- 收到的心跳
CREATE TABLE heart_break (
    measure_id BIGINT AUTO_INCREMENT PRIMARY KEY,
    device_type VARCHAR(8),
    device_id VARCHAR(16),
    device_id_hex VARCHAR(16),
    heart_info VARCHAR(32),
    address VARCHAR(64),
    port INT,
    receive_time VARCHAR(32),
    KEY ix_heart_break (device_id_hex, device_type, receive_time)
) DEFAULT CHARSET = utf8mb4;

-- 用户，isAdmin：Y/1 管理员；isDelete：0 启用，1 停用
CREATE TABLE sysuser (
    keyId INT AUTO_INCREMENT PRIMARY KEY,
    userName VARCHAR(50),
    userPassword VARCHAR(100),
    trueName VARCHAR(50),
    mobile VARCHAR(20),
    departmentId INT,
    isAdmin VARCHAR(1) DEFAULT '0',
    isDelete VARCHAR(1) DEFAULT '0',
    createTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 部门(公司)
CREATE TABLE sysDepartment (
    keyId INT AUTO_INCREMENT PRIMARY KEY,
    departmentName VARCHAR(100),
    isDelete VARCHAR(1) DEFAULT '0',
    createTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 消息：申请、审批结果、设备状态变化
CREATE TABLE deviceMessage (
    keyId INT AUTO_INCREMENT PRIMARY KEY,
    deviceKeyId INT,
    applyUserId INT,
    createUserId INT,
    messageType VARCHAR(32),
    messageContent VARCHAR(500),
    createTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 系统信息与公告，infoType：info、notice
CREATE TABLE sysInfo (
    keyId INT AUTO_INCREMENT PRIMARY KEY,
    infoType VARCHAR(16),
    content TEXT,
    updateUserId INT,
    updateTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 意见反馈
CREATE TABLE sysFeedback (
    keyId INT AUTO_INCREMENT PRIMARY KEY,
    userId INT,
    content TEXT,
    createTime DATETIME
) DEFAULT CHARSET = utf8mb4;

-- 一个部门与管理员 admin（密码 123456，UtilForSZ.EncryptTo64）
INSERT INTO sysDepartment (keyId, departmentName, isDelete, createTime) VALUES (1, '总部', '0', NOW());
INSERT INTO sysuser (keyId, userName, userPassword, trueName, mobile, departmentId, isAdmin, isDelete, createTime)
    VALUES (1, 'admin', '0bPRtNG10bbRt9G4', '管理员', '13800000000', 1, 'Y', '0', NOW());

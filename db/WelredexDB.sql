-- WelredexDB (projects CRM, 009 and the Welredex handlers in 013): MariaDB/MySQL.
-- Derived from the SQL and entities in 009. Times and dates are text, as the code writes them
-- ("yyyy-MM-dd HH:mm:ss", loginTime "yyyyMMddHHmmss") and compares them as text; amounts are numbers.
-- Load into an empty database:
--   mariadb --no-defaults -h127.0.0.1 -ubackend -pbackend WelredexDB < db/WelredexDB.sql

CREATE TABLE sysuser (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  userName VARCHAR(50),
  userPassword VARCHAR(200),
  trueName VARCHAR(50),
  mobile VARCHAR(50),
  roleId INT,
  roleName VARCHAR(50),
  departmentId INT,
  isAdmin CHAR(1) DEFAULT '0',
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE loginLogWeb (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  userId INT,
  loginTime VARCHAR(20)
);

CREATE TABLE sysparams (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  code VARCHAR(50),
  value VARCHAR(200)
);
-- 项目编号：yyyyMM-nnn, the last one given out
INSERT INTO sysparams (code, value) VALUES ('projectNum', '');

CREATE TABLE proArea (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  areaName VARCHAR(100),
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proBridgeKind (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  bridgeKindName VARCHAR(100),
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proBridgeType (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  bridgeTypeName VARCHAR(100),
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proStatusMain (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  statusName VARCHAR(100),
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proStatusFollow (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  statusName VARCHAR(100),
  orderNum INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proRecord (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proCode VARCHAR(20),
  proName VARCHAR(200),
  proStatusMainId INT,
  proStatusFollowId INT,
  proBridgeKindId INT,
  proBridgeTypeId INT,
  proAreaId INT,
  proUserMasterId INT,
  proUserId VARCHAR(500),
  proProvince VARCHAR(50),
  proCity VARCHAR(50),
  proBridgeLength DOUBLE,
  proRemark TEXT,
  proContractDate VARCHAR(20),
  proContractDateFact VARCHAR(20),
  productSumPrice DOUBLE DEFAULT 0,
  productSumPriceFact DOUBLE DEFAULT 0,
  lastOperateTime VARCHAR(20),
  lastTalkTime VARCHAR(20),
  lastTalkInTime VARCHAR(20),
  isLock CHAR(1) DEFAULT 'N',
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proRecordDelete (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  proName VARCHAR(200),
  remark TEXT,
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proFocusOn (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  userId INT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proCompany (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  companyName VARCHAR(200),
  companyFlag VARCHAR(200),
  companyCode VARCHAR(500),
  remark TEXT,
  isDelete CHAR(1) DEFAULT '0'
);

CREATE TABLE proCompanyEx (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  companyId INT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proCompanyUser (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  companyId INT,
  userName VARCHAR(50),
  userFlag VARCHAR(100),
  mobile VARCHAR(50),
  remark TEXT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proCompanyUserEx (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  companyUserId INT,
  remark VARCHAR(200),
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proTender (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  tenderDate VARCHAR(20),
  tenderResult VARCHAR(200),
  tenderMoney DOUBLE,
  tenderScore DOUBLE,
  tenderRemark TEXT,
  tenderBaoJian VARCHAR(500),
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proTenderEx (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  tenderId INT,
  companyId INT,
  tenderResult VARCHAR(200),
  tenderMoney DOUBLE,
  tenderScore DOUBLE,
  tenderBaoJian VARCHAR(500),
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proContract (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  contractCode VARCHAR(100),
  contractMoney DOUBLE,
  contractDate VARCHAR(20),
  contractRemark TEXT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

-- 产品（nothing writes it: filled here）
CREATE TABLE product (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  productName VARCHAR(100),
  type_1 VARCHAR(100),
  type_2 VARCHAR(100)
);
INSERT INTO product (productName, type_1, type_2) VALUES
  ('双筋混凝土板', '双筋混凝土板', ''),
  ('弹性垫层板', '弹性垫层板', '');

CREATE TABLE proProduct (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  productId INT,
  contractId INT,
  unit_1_Value DOUBLE,
  unit_2_Value DOUBLE,
  unit_3_Value DOUBLE,
  unit_4_Value DOUBLE,
  productPrice DOUBLE,
  productCount DOUBLE,
  productSumPrice DOUBLE,
  productPriceFact DOUBLE,
  productCountFact DOUBLE,
  productSumPriceFact DOUBLE,
  remark TEXT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proMonthRemark (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  monthStr VARCHAR(20),
  remark TEXT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proNote (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  remark TEXT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proFile (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  fileName VARCHAR(200),
  fileNameGuid VARCHAR(100),
  fileType VARCHAR(20),
  filePath VARCHAR(300),
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proTalkOut (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  companyId INT,
  companyUserId INT,
  companyNameEx VARCHAR(200),
  companyUserNameEx VARCHAR(100),
  talkOutType VARCHAR(50),
  talkDate VARCHAR(20),
  remark TEXT,
  recUserId VARCHAR(500),
  openSendMessage CHAR(1),
  proMessageId INT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proTalkIn (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  remark TEXT,
  recUserId VARCHAR(500),
  proMessageId INT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

CREATE TABLE proTargetSend (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  sendDate VARCHAR(20),
  remark TEXT,
  proMessageId INT,
  isDelete CHAR(1) DEFAULT '0',
  createUserId INT,
  createTime VARCHAR(20)
);

-- 消息：messageType = MessageTypeEnum (0 日常记录, 1 外发, 2 接收, 3 定时提醒, 4 附件, 5 删除)
CREATE TABLE proMessage (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  proName VARCHAR(200),
  messageTitle VARCHAR(200),
  messageContent TEXT,
  messageContentShort VARCHAR(500),
  messageRemark_1 VARCHAR(200),
  messageRemark_2 VARCHAR(200),
  messageRemark_3 VARCHAR(200),
  messageRemark_4 VARCHAR(200),
  messageRemark_5 VARCHAR(200),
  messageRemark_6 VARCHAR(200),
  messageRemark_Long TEXT,
  recUserId VARCHAR(500),
  recTargetTime VARCHAR(20),
  messageType INT,
  createUserId INT,
  createTime VARCHAR(20)
);

-- 消息下发：one row per receiver
CREATE TABLE proMessageSend (
  keyId INT AUTO_INCREMENT PRIMARY KEY,
  proId INT,
  proMessageId INT,
  messageType INT,
  recUserId INT,
  isSendSuccess CHAR(1) DEFAULT 'N',
  sendTime VARCHAR(20),
  isRead CHAR(1) DEFAULT 'N',
  isHandle CHAR(1) DEFAULT 'N',
  createUserId INT
);

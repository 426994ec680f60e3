-- MainDB (SQLite): the lottery and app tables, one per entity in 002 (table name from [DbTable]
-- or the class name, columns = the mapped properties). Seed rows after the tables.
-- 013_WebApiAshx/host.sh creates App_Data/MainDB.db from this file when it is missing.

-- AppParams: settings read by InitBaseService / BasicConfigService
CREATE TABLE IF NOT EXISTS AppParams (KeyID text, ParamKey text, ParamValue text, Remarks text, ParamType text);

-- AppSkin: skins, the row with IsUsingSkin = 'Y' is the current one
CREATE TABLE IF NOT EXISTS AppSkin (KeyID text, ThemeName text, SkinName text, BackColor_Form text, BackColor_Panel text,
    BackColor_TextBox text, BackColor_Button text, BackColor_GridView text, BackColor_TreeView text, DefaultRowColor_GridView text,
    EvenRowColor_GridView text, BorderColor_GridView text, ForeColor_Button text, ForeColor_TextBox text, ForeColor_TreeView text,
    IsUsingSkin text, OrderIndex text);

-- AppDatabase: connections listed by AppDatabaseService (IsEnabled = '是')
CREATE TABLE IF NOT EXISTS AppDatabase (KeyID text, ConnectionName text, ConnectionString text, ProviderName text,
    TestConnectionTableName text, OrderIndex text, IsEnabled text);

-- AppMessage (InitBaseService's first open of a day clears it, as the draws, alerts and notices)
CREATE TABLE IF NOT EXISTS AppMessage (KeyId text, Title text, Content text, Type text, Time text, TimeStamp text);

-- RENBEDOR_CpType (CpTypeInfoDB): the draw types, matched to the CpType enum by EnumName
CREATE TABLE IF NOT EXISTS RENBEDOR_CpType (KeyID text, EnumName text, CnName text, ShortName text, OpenRate text, MaxRank int,
    StartTime text, EndTime text, OrderIndex text, AbortRankIndex int, AbortMinutes int, RankLength int, IsNormalUse text,
    AllSource text, CurrSource text);

-- RENBEDOR_NumberBase (NumberInfo): the draws
CREATE TABLE IF NOT EXISTS RENBEDOR_NumberBase (TypeIndex text, TypeText text, NumId numeric, Date text, RankId int, RankIdStr text,
    Number text, Time text);

-- RENBEDOR_NumberLatest (NumberLatest): the latest draw of each type
CREATE TABLE IF NOT EXISTS RENBEDOR_NumberLatest (TypeIndex text, TypeText text, NumId numeric, Date text, RankId int, RankIdStr text,
    Number text, Time text, OrderIndex text);

-- RENBEDOR_AlertTarget (TargetAlertDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_AlertTarget (KeyID text, EnumName text, CpTypeIndex text, CpTypeText text, TargetNumber text,
    TargetPositionID text, TargetPositionName text, TargetPositionType text, TargetLost text, OrderIndex text);

-- RENBEDOR_Notice (NoticeInfoDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_Notice (KeyID text, BuyKindIndex int, BuyTypeIndex int, BuyTypeText text, CpTypeIndex int,
    CpTypeText text, PositionTypeIndex int, PositionId text, PositionName text, CurrentLost int, Details text, NumberCount int,
    LostBeginRank text, LostEndRank text, UpdateTime text, LargestLost int, SecondLost int);

-- Tool_Password: the password rows (RenbedorHandler.GetPassword, ToolPasswordDAL)
CREATE TABLE IF NOT EXISTS Tool_Password (KeyID text, Flag text, LoginName text, LoginPassword text, TargetName text, Remark text,
    TargetUrl text, CreateTime text);

-- Seed rows
-- LatestOpenTime: read by InitBaseService (the first open of a day clears the draws), then set to now
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('1', 'LatestOpenTime', '', '最近打开时间', 'Config');
-- tRank: the hand-entered draws of RenbedorHandler
INSERT INTO RENBEDOR_CpType (KeyID, EnumName, CnName, ShortName, OpenRate, MaxRank, OrderIndex, RankLength, IsNormalUse, CurrSource)
    VALUES ('1', 'tRank', '号牌', '号牌', '5', 999, '1', 3, '是', '手动');

-- Issue 11, groups 1-4 (grab pipeline, pasted draws, statistics, checks/chances/history)

-- RENBEDOR_AlertNormal (NormalAlertDB): the alert thresholds per type (Single_3/4/5), matched by EnumName
CREATE TABLE IF NOT EXISTS RENBEDOR_AlertNormal (KeyID text, EnumName text, CpTypeIndex text, CpTypeText text, Single_3 text,
    Single_4 text, Single_5 text, OrderIndex text);

-- RENBEDOR_BuyType (BuyTypeDB): the bet types; rows with InsertToNotice = '是' make notices
CREATE TABLE IF NOT EXISTS RENBEDOR_BuyType (KeyID text, TypeIndex int, TypeName text, PositionTypeIndex int, Details text,
    NumberCount int, LargestLost int, SecondLost int, NormalFilter int, BetterFilter int, BestFilter int, InsertToNotice text,
    InsertToQueue text, BeiShu text, OrderIndex text, BuyKindIndex int, BuyKindText text);

-- RENBEDOR_SingleNumLost (SingleNumLostDB): the current miss of each digit (_0.._9) at each single position
CREATE TABLE IF NOT EXISTS RENBEDOR_SingleNumLost (CpTypeIndex int, CpTypeName text, PositionId int, PositionName text,
    _0 int, _1 int, _2 int, _3 int, _4 int, _5 int, _6 int, _7 int, _8 int, _9 int);

-- RENBEDOR_NumberHistory (NumberHistory): earlier days' draws, the columns of RENBEDOR_NumberBase
CREATE TABLE IF NOT EXISTS RENBEDOR_NumberHistory (TypeIndex text, TypeText text, NumId numeric, Date text, RankId int,
    RankIdStr text, Number text, Time text);

-- Seed rows (issue 11, groups 1-4)
-- the settings the grab pipeline reads: the types to grab (enum indexes joined by ';'), notices and alerts
-- only when OnlyGrapMode is '否', the sound alert, and the notice threshold column (普通 = NormalFilter)
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('2', 'OnUsedCpType', '', '采集彩种', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('3', 'OnlyGrapMode', '否', '只采集模式', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('4', 'AlertForMusic', '否', '提示音', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('5', 'FilterLevel', '普通', '过滤等级', 'Config');

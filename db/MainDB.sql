-- MainDB (SQLite): the lottery and app tables, one per entity in 002 (table name from [DbTable]
-- or the class name, columns = the mapped properties). Seed rows after the tables.
-- WebApi_Ashx/host.sh creates App_Data/MainDB.db from this file when it is missing.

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

-- The tables the grab pipeline, statistics and checks use, and those the database-file jobs
-- (PublicServiceDB, GuestServiceDB) and the table services (*ServiceDB, AppMenuServiceDB, …) read,
-- write, empty or drop

-- AppMenu (AppMenuServiceDB); GuestServiceDB deletes the rows with IsAdminMenu = 'Y'
CREATE TABLE IF NOT EXISTS AppMenu (KeyID text, MenuCode text, MenuName text, MenuPanel text, MenuImage text, MenuType text,
    MenuIndex text, ParentMenuCode text, ShowCloseFlag text, ShowLockForm text, IsPanel text, IsDefaultOpen text, IsAdminMenu text);

-- AppParamsNote: same columns as AppParams
CREATE TABLE IF NOT EXISTS AppParamsNote (KeyID text, ParamKey text, ParamValue text, Remarks text, ParamType text);

-- AppRole, AppRoleMenu, AppRoleUser, AppUser
CREATE TABLE IF NOT EXISTS AppRole (KeyID text, RoleCode text, RoleName text, DefaultPage text, IsAdministrator text, Remark1 text, Remark2 text);
CREATE TABLE IF NOT EXISTS AppRoleMenu (KeyID text, RoleKeyID text, MenuKeyID text);
CREATE TABLE IF NOT EXISTS AppRoleUser (KeyID text, RoleKeyID text, UserKeyID text);
CREATE TABLE IF NOT EXISTS AppUser (KeyID text, LoginName text, LoginPassword text, DisplayName text, IsAdministrator text,
    Remark1 text, Remark2 text, TestInt int, TestBool text);

-- AppServicesMsc: the Windows services list
CREATE TABLE IF NOT EXISTS AppServicesMsc (KeyID text, ParamKey text, ParamValue text, State text, DirPath text, Remarks text);

-- BridgeNews (GrapNewsMainService)
CREATE TABLE IF NOT EXISTS BridgeNews (KeyID text, NewsTitle text, NewsDate text, NewsSource text, NewsHtmlContent text);

-- RENBEDOR_Account (AccountInfoDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_Account (KeyID text, Year text, Month text, BuyPlace text, InitMoney text, LastMoney text,
    InputMoney text, OutputMoney text, ResultMoney text, BuyTime text, OperateTime text, Remark text);

-- RENBEDOR_AlertNormal (NormalAlertDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_AlertNormal (KeyID text, EnumName text, CpTypeIndex text, CpTypeText text, Single_3 text,
    Single_4 text, Single_5 text, OrderIndex text);

-- RENBEDOR_BeiShu (BeiShuServiceDB), RENBEDOR_BeiShuMoney (BeiInfoMoneyServiceDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_BeiShu (KeyID text, BeiShu text, Remarks text, OrderIndex text);
CREATE TABLE IF NOT EXISTS RENBEDOR_BeiShuMoney (KeyID text, Remark text, BeiShu int, BenQiTouRu real, LeiJiTouRu real, LeiJiYingLi real);

-- RENBEDOR_BuyPlace (BuyPlaceServiceDB); State '启用' = enabled
CREATE TABLE IF NOT EXISTS RENBEDOR_BuyPlace (KeyID text, PlaceName text, NormalUrl text, ElseUrl text, Award text, CpTypes text, State text);

-- RENBEDOR_BuyType (BuyTypeServiceDB); InsertToNotice '是' = shown in the notices
CREATE TABLE IF NOT EXISTS RENBEDOR_BuyType (KeyID text, TypeIndex int, TypeName text, PositionTypeIndex int, Details text,
    NumberCount int, LargestLost int, SecondLost int, NormalFilter int, BetterFilter int, BestFilter int, InsertToNotice text,
    InsertToQueue text, BeiShu text, OrderIndex text, BuyKindIndex int, BuyKindText text);

-- RENBEDOR_DetailsInDoc (DetailsInDocServiceDB)
CREATE TABLE IF NOT EXISTS RENBEDOR_DetailsInDoc (KeyID text, CpTypeName text, PositionName text, SingleNumber text, Details text,
    PositionIndex text);

-- RENBEDOR_NumberHistory (NumberHistory): the same columns as RENBEDOR_NumberBase
CREATE TABLE IF NOT EXISTS RENBEDOR_NumberHistory (TypeIndex text, TypeText text, NumId numeric, Date text, RankId int, RankIdStr text,
    Number text, Time text);

-- RENBEDOR_SingleNumLost (SingleNumLostServiceDB): misses of each digit per position
CREATE TABLE IF NOT EXISTS RENBEDOR_SingleNumLost (CpTypeIndex int, CpTypeName text, PositionId int, PositionName text,
    _0 int, _1 int, _2 int, _3 int, _4 int, _5 int, _6 int, _7 int, _8 int, _9 int);

-- TOOL_Command (CommandInfoDB), TOOL_GrapUrl (GrapUrlConfig), TOOL_Schedule (ScheduleInfoDB)
CREATE TABLE IF NOT EXISTS TOOL_Command (KeyID text, IconName text, ExeName text, ExePath text, ExeParams text, ExeType text);
CREATE TABLE IF NOT EXISTS TOOL_GrapUrl (KeyID text, DomainName text, DomainUrl text, DetailUrl text, SearchText text, DefaultGrapPage text);
CREATE TABLE IF NOT EXISTS TOOL_Schedule (Id text, Message text, IsFinish text, Type text);

-- Bhm_Point_20191206 (WinServiceCalcDetails: DetailsCode, DetailsValue, NeedReCalc); PublicServiceDB empties it
CREATE TABLE IF NOT EXISTS Bhm_Point_20191206 (DetailsCode text, DetailsValue text, NeedReCalc text);

-- TOOL_SyncDB: named only by PublicServiceDB (drop) and GuestServiceDB (delete), which read no column of it
CREATE TABLE IF NOT EXISTS TOOL_SyncDB (KeyID text);

-- Seed rows of the grab pipeline
-- the settings the grab pipeline reads: the types to grab (enum indexes joined by ';'), notices and alerts
-- only when OnlyGrapMode is '否', the sound alert, and the notice threshold column (普通 = NormalFilter)
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('2', 'OnUsedCpType', '', '采集彩种', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('3', 'OnlyGrapMode', '否', '只采集模式', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('4', 'AlertForMusic', '否', '提示音', 'Config');
INSERT INTO AppParams (KeyID, ParamKey, ParamValue, Remarks, ParamType) VALUES ('5', 'FilterLevel', '普通', '过滤等级', 'Config');

-- Seed rows of the scheduler's lottery tasks (db/AppServicesForm.sql rows 1-6)
-- the two types WinServiceGrap grabs (found by their short names 新疆, 河内); CurrSource picks the grabber
-- (GrapFactory): 爱彩乐 = ssc.icaile.com (the only grabber with a 新疆 page), 河内外网 = viet-lotto.com.
-- TimeService reads OpenRate (minutes), StartTime (first draw) and MaxRank; 新疆 is grabbed from 10:20 on.
INSERT INTO RENBEDOR_CpType (KeyID, EnumName, CnName, ShortName, OpenRate, MaxRank, StartTime, EndTime, OrderIndex, RankLength, IsNormalUse, CurrSource)
    VALUES ('2', 'HeNeiWu', '河内5分彩', '河内', '5', 288, '00:05', '23:59:59', '2', 3, '是', '河内外网');
INSERT INTO RENBEDOR_CpType (KeyID, EnumName, CnName, ShortName, OpenRate, MaxRank, StartTime, EndTime, OrderIndex, RankLength, IsNormalUse, CurrSource)
    VALUES ('3', 'XinJiang', '新疆时时彩', '新疆', '10', 96, '10:20', '02:00', '3', 3, '是', '爱彩乐');
-- an example request of WinServiceCalcDetails (DetailsCode = <type>_<number>_<三|四|五|全部>): the misses of 7
-- in the first three places of 河内's draws, written to DetailsValue on its next run (NeedReCalc then 'N')
INSERT INTO Bhm_Point_20191206 (DetailsCode, DetailsValue, NeedReCalc) VALUES ('河内_7_三', '', 'Y');

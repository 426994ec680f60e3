-- The scheduler's task table (SQLite, in MainDB). WindowsServiceMain (012) loads the rows with State = 'Y'
-- in OrderIndex order and runs <DllName>.dll: NameSpace.ClassName.MethodName(Param_1..Param_5) when due:
-- ExecuteTargetTime set = at those times of day (e.g. '07:00,12:30'; run within 8 minutes after each),
-- else every ExecuteHours / ExecuteMinutes / ExecuteSeconds. It writes LastExecuteTime and NextExecuteTime
-- ('yyyy-MM-dd HH:mm:ss'). Rows with State 'N' need their Param_* (folders) or settings (mail, WeChat) first.
CREATE TABLE IF NOT EXISTS AppServicesForm (
    KeyID             TEXT PRIMARY KEY,
    DllName           TEXT,
    NameSpace         TEXT,
    ClassName         TEXT,
    MethodName        TEXT,
    ExecuteTargetTime TEXT,
    ExecuteHours      TEXT,
    ExecuteMinutes    TEXT,
    ExecuteSeconds    TEXT,
    LastExecuteTime   TEXT,
    NextExecuteTime   TEXT,
    State             TEXT,
    OrderIndex        INTEGER,
    Remarks           TEXT,
    Param_1           TEXT,
    Param_2           TEXT,
    Param_3           TEXT,
    Param_4           TEXT,
    Param_5           TEXT
);

INSERT OR IGNORE INTO AppServicesForm (KeyID, DllName, NameSpace, ClassName, MethodName, ExecuteTargetTime, ExecuteHours, ExecuteMinutes, ExecuteSeconds, State, OrderIndex, Remarks) VALUES
('1',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceInitSSC',           'doHandle', NULL,    '1',  NULL, NULL, 'Y', 1,  '初始化参数与彩种（AppParams、CpTypeInfo）'),
('2',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceGrap',              'doHandle', NULL,    NULL, NULL, '30', 'Y', 2,  '采集最新开奖号码'),
('3',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceCalcDetails',       'doHandle', NULL,    NULL, NULL, '10', 'Y', 3,  '重算明细（Bhm_Point_20191206 中 NeedReCalc = Y 的行）'),
('4',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceGrapHistory',       'doHandle', '02:00', NULL, NULL, NULL, 'Y', 4,  '采集历史开奖号码'),
('5',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceGrapNews',          'doHandle', NULL,    NULL, '10', NULL, 'Y', 5,  '采集新闻'),
('6',  'RENBEDOR.Service.Logic',       'RENBEDOR.Service.Logic',       'WinServiceEmail',             'doHandle', NULL,    NULL, '1',  NULL, 'N', 6,  '发送号码及预测邮件：先配置邮箱'),
('7',  'RENBEDOR.Service.WeiXin',      'RENBEDOR.Service.WeiXin',      'WinServiceDemo',              'doHandle', NULL,    NULL, '5',  NULL, 'N', 7,  '微信推送示例：先配置 AppId、Secret'),
('8',  'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceDeskFile',          'doHandle', NULL,    NULL, '10', NULL, 'N', 8,  '桌面文件归类：Param_1 = 桌面文件夹'),
('9',  'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceDownloadFile',      'doHandle', NULL,    NULL, '10', NULL, 'N', 9,  '下载文件归类：Param_1 = 下载文件夹'),
('10', 'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceQQFileRecv',        'doHandle', NULL,    NULL, '10', NULL, 'N', 10, 'QQ接收文件归类：Param_1..Param_3 = 接收文件夹'),
('11', 'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceDeleteTemp',        'doHandle', '03:00', NULL, NULL, NULL, 'N', 11, '清空临时文件夹：Param_1 = 文件夹'),
('12', 'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceDeleteWindowsTemp', 'doHandle', '03:00', NULL, NULL, NULL, 'N', 12, '清空Windows临时文件夹：Param_1..Param_4 = 文件夹'),
('13', 'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceTest',              'doHandle', NULL,    NULL, '5',  NULL, 'N', 13, '测试：61 秒内写 61 行日志到 C:\LogWinForm'),
('14', 'RENBEDOR.Service.CommonLogic', 'RENBEDOR.Service.CommonLogic', 'WinServiceTestD',             'doHandle', NULL,    NULL, '5',  NULL, 'N', 14, '测试：40 秒内写 40 行日志到 C:\LogApp');

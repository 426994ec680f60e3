-- WeChat tables (SQLite), in the default connection (DefaultDbName, MainDB here): 011's
-- WeiXinServiceToken/GongZhongHaoUserDal write them under WeiXinServiceDefault.GetConnName("")
-- and 013's wxinterface reads the token there. Columns are those the code's SQL uses.
--   sqlite3 WebApi_Ashx/App_Data/MainDB.db < db/WeiXin.sql

-- GongZhongHaoToken: one row per account (AppId), the access token and when it was fetched
-- (WeiXinServiceToken refreshes it after 110 minutes); Code = the account's name
CREATE TABLE IF NOT EXISTS GongZhongHaoToken (KeyId integer PRIMARY KEY AUTOINCREMENT, Token text, CreateTime text,
    AppId text, Secret text, Code text);

-- GongZhongHaoUser: the followers of an account (WeiXinServiceBase.RefreshUserList adds them,
-- UpdateUserData sets QrScene and Remark)
CREATE TABLE IF NOT EXISTS GongZhongHaoUser (KeyId integer PRIMARY KEY AUTOINCREMENT, OpenId text, NickName text,
    QrScene text, Remark text, CreateTime text, AppId text);

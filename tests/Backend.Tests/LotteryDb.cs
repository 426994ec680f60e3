using RENBEDOR.Service.DataAccess;
using RENBEDOR.Service.Logic;

namespace Backend.Tests
{
    /// <summary>
    /// The lottery tables on the SQLite file (MainDB), loaded the way the scheduler's start task
    /// WinServiceInitSSC does it.
    /// </summary>
    internal static class LotteryDb
    {
        public static void Init()
        {
            DbEntry.ExecuteNonQuery("drop table if exists AppParams");
            DbEntry.ExecuteNonQuery("create table AppParams (KeyID text, ParamKey text, ParamValue text, Remarks text, ParamType text)");
            DbEntry.ExecuteNonQuery("drop table if exists RENBEDOR_CpType");
            DbEntry.ExecuteNonQuery("create table RENBEDOR_CpType (KeyID text, EnumName text, CnName text, ShortName text, OpenRate text, MaxRank int, " +
                "StartTime text, EndTime text, OrderIndex text, AbortRankIndex int, AbortMinutes int, RankLength int, IsNormalUse text, AllSource text, CurrSource text)");
            DbEntry.ExecuteNonQuery("insert into RENBEDOR_CpType (KeyID, EnumName, CnName, ShortName, OpenRate, MaxRank, OrderIndex, RankLength, CurrSource) values " +
                "('1', 'HeNeiWu', '河内5分彩', '河内', '5', 288, '1', 3, '河内外网'), ('2', 'tRank', '号牌', '号牌', '5', 999, '2', 3, '手动')");
            foreach (string table in new[] { "RENBEDOR_NumberBase", "RENBEDOR_NumberLatest" })
            {
                DbEntry.ExecuteNonQuery("drop table if exists " + table);
                DbEntry.ExecuteNonQuery("create table " + table + " (TypeIndex text, TypeText text, NumId numeric, Date text, RankId int, RankIdStr text, " +
                    "Number text, Time text" + (table == "RENBEDOR_NumberLatest" ? ", OrderIndex text)" : ")"));
            }
            WinServiceInitSSC.GetInstance().doHandle();
        }
    }
}

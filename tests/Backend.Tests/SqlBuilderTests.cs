/*
 * Pins the exact strings produced by DbEntry's SQL builders, with no database access. These cover
 * set lists built from a dictionary, update statements keyed by dictionary entries or by an
 * entity's mapped names, where fragments, and the provider and database name picked from a
 * connection name. The expected strings are compared exactly, so spacing such as the doubled
 * leading space in where fragments is part of what is checked.
 */
using System.Collections.Generic;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.DataAccess;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The rules the data layer's writers rest on: update builders, where strings, provider choice.
    /// </summary>
    public class SqlBuilderTests
    {
        private static Dictionary<string, string> Dic()
        {
            // Holds three cases: a plain value, a value containing a single quote, and an empty
            // value.
            return new Dictionary<string, string> { { "id", "7" }, { "name", "O'Neil" }, { "memo", "" } };
        }

        [Fact]
        public void UpdateSetStrSkipsOrNullsEmptyValuesAndEscapesQuotes()
        {
            // true skips empty values and false writes them as NULL; in both, the quote in O'Neil
            // is doubled.
            Assert.Equal("id='7',name='O''Neil'", DbEntry.GetUpdateSetStrByDic(Dic(), true));
            Assert.Equal("id='7',name='O''Neil',memo=NULL", DbEntry.GetUpdateSetStrByDic(Dic(), false));
            // The target list keeps only the named columns, and NAME matches name regardless of
            // case.
            Assert.Equal("name='O''Neil'", DbEntry.GetUpdateSetStrByDicTarget(Dic(), true, new List<string> { "NAME" }));
            // Here the list removes the named column instead of selecting it.
            Assert.Equal("id='7'", DbEntry.GetUpdateSetStrByDic(Dic(), true, new List<string> { "name" }));
        }

        [Fact]
        public void UpdateSqlPutsKeysIntoTheConditionAndNotIntoTheSetList()
        {
            // The key column id goes into the where clause and is left out of the set list.
            Assert.Equal("update t set name='O''Neil' where 1=1 and id = '7'",
                DbEntry.GetUpdateSQLByDic(Dic(), "t", "id", "7", true));
            Assert.Equal("update t set name='O''Neil' where 1=1 and ( id = '7' )",
                DbEntry.GetUpdateSQLByDicAndKeys(Dic(), "t", new List<string> { "id" }, true));
            // a where string may bring its own keyword or come from GetWhereStr
            Assert.Equal(DbEntry.GetUpdateSQLBy("t", "a=1", "b = 2"), DbEntry.GetUpdateSQLBy("t", "a=1", " where b = 2"));
            // no key value in the dictionary: no statement
            Assert.Equal("", DbEntry.GetUpdateSQLByDicAndKeys(Dic(), "t", new List<string> { "code" }, true));
            // An empty dictionary yields an empty string rather than an update with an empty set
            // list.
            Assert.Equal("", DbEntry.GetUpdateSQLByDic(new Dictionary<string, string>(), "t", "id", "7", true));
        }

        [Fact]
        public void UpdateSqlFromAnEntityUsesItsTableAndColumnNames()
        {
            var p = new PersonEntity { PersonId = "3", Name = "Ann", Age = "", Note = "x" };
            // Column and table names come from the entity's mapping rather than its property
            // names; the empty Age is skipped and the key moves into the where clause.
            Assert.Equal("update t_person set person_name='Ann' where 1=1 and person_id = '3'",
                DbEntry.GetUpdateSQLByObj(p, "person_id", true));
        }

        [Fact]
        public void WhereStringsAndCount()
        {
            // The condition is wrapped in parentheses after "1=1 and", with two leading spaces.
            Assert.Equal("  1=1 and (a = 1)", DbEntry.GetWhereStr("a = 1"));
            Assert.True(DbEntry.IsNullWhereStr(DbEntry.GetWhereStr("")));
            // The column/value form quotes the value and doubles any embedded quote.
            Assert.Equal(" 1=1 and id = 'x''y'", DbEntry.GetWhereStr("id", "x'y"));
            Assert.Equal("'a','b'", DbEntry.GetWhereStrJoin(new List<string> { "a", "b" }));
            // an empty condition counts every row instead of giving "and (  )"
            Assert.Equal("select count(*) as Count from t where  1=1", DbEntry.GetCountSql("t", ""));
        }

        [Fact]
        public void ProviderIsChosenByConnectionName()
        {
            // The provider and database name are looked up per named connection, here SqliteDB and
            // MySqlDB.
            Assert.Equal(DatabaseType.SQLite, DbEntry.GetDatabaseType("SqliteDB"));
            Assert.Equal(DatabaseType.MySql, DbEntry.GetDatabaseType("MySqlDB"));
            Assert.Equal(DatabaseType.SQLite, DbEntry.GetDatabaseType(""));   // DefaultDbName
            Assert.Equal("backend-test", DbEntry.GetDatabaseName("SqliteDB"));
            Assert.Equal("testdb", DbEntry.GetDatabaseName("MySqlDB"));
        }
    }
}

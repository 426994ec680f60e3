/*
 * Runs each data-layer test once for every connection name, SQLite and then MySQL, and rebuilds
 * t_person first so no test depends on rows left by another. PersonEntity is mapped onto t_person
 * through attributes, so entity inserts, reads and updates use only the table's three columns. The
 * tests cover raw statements and batches, table and data-set queries, entity insert, read, update
 * and delete, counts, existence checks, and listing tables and columns.
 */
using System.Collections.Generic;
using System.Data;
using RENBEDOR.Core.Common;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using Xunit;

namespace Backend.Tests
{
    [DbTable("t_person")]
    public class PersonEntity
    {
        [DbColumn("person_id")]
        public string PersonId { get; set; }
        [DbColumn("person_name")]
        public string Name { get; set; }
        /// <summary>
        /// Has no attribute and maps under its own name, Age.
        /// </summary>
        public string Age { get; set; }
        /// <summary>
        /// Kept out of every statement; t_person has no column for it.
        /// </summary>
        [IsNotDbColumn]
        public string Note { get; set; }
    }

    /// <summary>
    /// The data layer (DbEntry) on the SQLite file and on MariaDB, chosen by connection name.
    /// </summary>
    [Collection("db")]
    public class DataAccessTests
    {
        /// <summary>
        /// MemberData reads these names, so each theory runs twice.
        /// </summary>
        public static IEnumerable<object[]> Conns => new[] { new object[] { "SqliteDB" }, new object[] { "MySqlDB" } };

        private static void Reset(string conn)
        {
            // Dropping first lets the reset repeat against a database file kept from earlier runs.
            DbEntry.ExecuteNonQuery("drop table if exists t_person", conn);
            DbEntry.ExecuteNonQuery("create table t_person (person_id varchar(20), person_name varchar(50), Age int)", conn);
        }

        private static PersonEntity Person(string id, string name, string age)
        {
            // Note is filled on every entity even though the table cannot store it.
            return new PersonEntity { PersonId = id, Name = name, Age = age, Note = "not stored" };
        }

        [Theory, MemberData(nameof(Conns))]
        public void ExecuteBulkAndScalar(string conn)
        {
            Reset(conn);
            // Only a positive affected count is required, mapped to 1 for the comparison.
            Assert.Equal(1, DbEntry.ExecuteNonQuery("insert into t_person(person_id, person_name, Age) values ('1', 'Ann', 30)", conn) > 0 ? 1 : 0);
            // one failing statement rolls the whole batch back
            var bad = new List<string> { "insert into t_person(person_id) values ('2')", "insert into no_such_table values (1)" };
            // A failing batch returns 0, and its first insert is not kept.
            Assert.Equal(0, DbEntry.ExecuteNonQueryBulk(bad, conn));
            var good = new List<string> { "insert into t_person(person_id) values ('2')", "insert into t_person(person_id) values ('3')" };
            Assert.Equal(2, DbEntry.ExecuteNonQueryBulk(good, conn));
            // One single insert plus two batch inserts gives 3. Had the failed batch kept its
            // first row, the count would be 4.
            Assert.Equal(3, DbEntry.ExecuteScalarInt("select count(*) from t_person", conn));
            Assert.Equal("Ann", DbEntry.ExecuteScalar("select person_name from t_person where person_id = '1'", conn));
        }

        [Theory, MemberData(nameof(Conns))]
        public void QueryTablesAndDataSet(string conn)
        {
            Reset(conn);
            DbEntry.Insert(Person("1", "Ann", "30"), connName: conn);
            DbEntry.Insert(Person("2", "Bob", "40"), connName: conn);
            DataTable dt = DbEntry.GetDataTable("select * from t_person order by person_id", conn);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("Bob", dt.Rows[1]["person_name"].ToString());
            // Of ages 30 and 40, only Bob's 40 is above 35. The empty string leaves the order
            // unset.
            DataTable byName = DbEntry.GetDataTableByName("t_person", "Age > 35", "", conn);
            Assert.Single(byName.Rows);
            DbEntry.ExecuteNonQuery("drop table if exists t_other", conn);
            DbEntry.ExecuteNonQuery("create table t_other (x int)", conn);
            // Two statements separated by a semicolon give two tables, named after the tables
            // queried. The first holds Ann, and the second is empty.
            DataSet ds = DbEntry.GetDataSet("select * from t_person where Age = 30;select * from t_other", conn);
            Assert.Equal(new[] { "t_person", "t_other" }, new[] { ds.Tables[0].TableName, ds.Tables[1].TableName });
            Assert.Single(ds.Tables[0].Rows);
            Assert.Empty(ds.Tables[1].Rows);
        }

        [Theory, MemberData(nameof(Conns))]
        public void EntitiesInsertUpdateDelete(string conn)
        {
            Reset(conn);
            Assert.True(DbEntry.Insert(Person("1", "Ann", "30"), connName: conn) > 0);
            DbEntry.Insert(Person("2", "Bob", "40"), connName: conn);
            // An empty condition takes every row. The order clause is passed whole, giving "2"
            // then "1".
            List<PersonEntity> list = DbEntry.GetList<PersonEntity>("", "order by person_id desc", conn);
            Assert.Equal(new[] { "2", "1" }, list.ConvertAll(p => p.PersonId).ToArray());
            Assert.Equal("Ann", DbEntry.GetInfo<PersonEntity>("person_id = '1'", "", conn).Name);

            var changed = Person("1", "Anna", "31");
            // The row is matched on person_id, so Ann's row takes the entity's new name.
            Assert.Equal(1, DbEntry.Update(changed, "person_id", true, null, conn));
            Assert.Equal("Anna", DbEntry.GetInfo<PersonEntity>("person_id = '1'", "", conn).Name);

            var dic = new Dictionary<string, string> { { "person_name", "Bobby" } };
            // The dictionary maps column names to new values for the rows the condition selects.
            Assert.Equal(1, DbEntry.UpdateByDic("t_person", dic, "person_id = '2'", null, conn));
            Assert.Equal("Bobby", DbEntry.ExecuteScalar("select person_name from t_person where person_id = '2'", conn));

            Assert.Equal(1, DbEntry.DeleteByKey("t_person", "person_id", "2", conn));
            Assert.Equal(1, DbEntry.GetCount("t_person", "", conn));
            // Only Ann's row is left after the delete by key, so 1 row is removed.
            Assert.Equal(1, DbEntry.DeleteAll("t_person", conn));
            Assert.False(DbEntry.ExistData("t_person", "", conn));
        }

        [Theory, MemberData(nameof(Conns))]
        public void CountExistTopAndStructure(string conn)
        {
            Reset(conn);
            for (int i = 1; i <= 5; i++)
                DbEntry.Insert(Person(i.ToString(), "P" + i, (i * 10).ToString()), connName: conn);
            Assert.Equal(5, DbEntry.GetCount("t_person", "", conn));
            // Ages are 10 through 50, so only 40 and 50 are above 30.
            Assert.Equal(2, DbEntry.GetCount("t_person", "Age > 30", conn));
            Assert.True(DbEntry.ExistData("t_person", "person_name = 'P3'", conn));
            Assert.False(DbEntry.ExistData("t_person", "person_name = 'P9'", conn));
            Assert.True(DbEntry.ExistTable("t_person", conn));
            Assert.False(DbEntry.ExistTable("t_nothing", conn));
            Assert.True(DbEntry.ExistColumn("t_person", "person_name", conn));
            Assert.False(DbEntry.ExistColumn("t_person", "nothing", conn));

            DataTable top = DbEntry.GetTop("t_person", 2, "", DbEntry.GetOrderByStr("Age", SortType.Desc), conn);
            Assert.Equal(2, top.Rows.Count);
            // Sorted by Age descending, the first of the two rows holds 50.
            Assert.Equal("50", top.Rows[0]["Age"].ToString());

            Assert.Contains("t_person", DbEntry.GetTableNameList("", conn), System.StringComparer.OrdinalIgnoreCase);
            List<string> cols = DbEntry.GetColumnNameList("t_person", "", conn);
            Assert.Contains("person_name", cols, System.StringComparer.OrdinalIgnoreCase);
            // Exactly the three created columns, none for Note.
            Assert.Equal(3, cols.Count);
        }
    }
}

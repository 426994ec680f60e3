/*
 * Reads and deletes rows of the menu table and answers menu-tree questions from an in-memory list
 * of AppMenu rows. Deletes go straight to the table through DbEntry with where clauses built as
 * strings. The query methods take a list the caller may have loaded earlier, and reload the whole
 * table, ordered by MenuIndex, whenever that list is null or empty. Filtering by a MenuCondition
 * is the shared step: GetMenu takes its first hit, and the child and subtree methods build on
 * GetMenu and on the parent-code lookup.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class AppMenuServiceDB
    {
        /// <summary>
        /// Table name resolved once from the AppMenu mapping; every delete and the full-table load
        /// use it.
        /// </summary>
        private string tableName;

        private static AppMenuServiceDB instance;
        /// <summary>
        /// Creates the single shared instance on the first call; with the constructor private, this
        /// is the only way to get one.
        /// </summary>
        public static AppMenuServiceDB GetInstance()
        {
            if (instance == null)
                instance = new AppMenuServiceDB();
            return instance;
        }
        private AppMenuServiceDB()
        {
            tableName = UtilForDbMapper.GetDbTableName<AppMenu>();
        }

        /// <summary>
        /// 转义Sql字符串
        /// </summary>
        private static string EscapeSql(string value)
        {
            // Doubles each single quote so the value stays inside the quoted SQL literal, e.g.
            // O'Neil becomes O''Neil; null passes through as null.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 删除
        /// </summary>
        public int Delete(string menuCode)
        {
            // Removes only the row with this code; rows whose ParentMenuCode is this code are
            // kept. Returns the count from DbEntry.DeleteByName.
            string whereStr = string.Format("MenuCode = '{0}'", EscapeSql(menuCode));
            int result = DbEntry.DeleteByName(tableName, whereStr);
            return result;
        }
        /// <summary>
        /// 删除子菜单
        /// </summary>
        public int DeleteSon(string menuCode)
        {
            // Removes the direct children only; grandchildren, whose ParentMenuCode is a child's
            // code, stay in place.
            string whereStr = string.Format("ParentMenuCode = '{0}'", EscapeSql(menuCode));
            int result = DbEntry.DeleteByName(tableName, whereStr);
            return result;
        }
        /// <summary>
        /// 删除当前菜单和子菜单
        /// </summary>
        public int DeleteCurrAndSon(string menuCode)
        {
            // The {0} placeholder appears twice, so one statement removes the menu and its direct
            // children together; deeper levels are not touched.
            string whereStr = string.Format("ParentMenuCode = '{0}' or MenuCode = '{0}'", EscapeSql(menuCode));
            int result = DbEntry.DeleteByName(tableName, whereStr);
            return result;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        public List<AppMenu> GetList()
        {
            // The empty where clause loads every row; the MenuIndex ordering is what makes later
            // first-match picks follow menu order.
            DataTable dt = DbEntry.GetDataTableByName(this.tableName, "", "order by MenuIndex asc");
            if (dt == null || dt.Rows.Count == 0)
                return new List<AppMenu>();
            return UtilForT.ToList<AppMenu>(dt);
        }
        /// <summary>
        /// 获取列表
        /// </summary>
        public List<AppMenu> GetList(List<AppMenu> allList, MenuCondition condition)
        {
            // An empty list counts as no list, so a caller passing an already-filtered but empty
            // list gets the whole table reloaded and filtered instead.
            if (allList == null || allList.Count == 0)
                allList = this.GetList();

            // Each field that is set narrows the result further, so the conditions combine as AND,
            // while null or empty values are skipped. string.Equals is exact and case-sensitive.
            // For example, ParentMenuCode A plus MenuNameList [X, Y] keeps only the children of A
            // named X or Y. The condition itself must be non-null.
            if (!string.IsNullOrEmpty(condition.KeyID))
                allList = allList.Where(c => c.KeyID.Equals(condition.KeyID)).ToList();
            if (!string.IsNullOrEmpty(condition.MenuCode))
                allList = allList.Where(c => c.MenuCode.Equals(condition.MenuCode)).ToList();
            if (!string.IsNullOrEmpty(condition.ParentMenuCode))
                allList = allList.Where(c => c.ParentMenuCode.Equals(condition.ParentMenuCode)).ToList();
            if (!string.IsNullOrEmpty(condition.MenuName))
                allList = allList.Where(c => c.MenuName.Equals(condition.MenuName)).ToList();
            if (condition.MenuCodeList != null && condition.MenuCodeList.Count > 0)
                allList = allList.Where(c => condition.MenuCodeList.Contains(c.MenuCode)).ToList();
            if (condition.MenuNameList != null && condition.MenuNameList.Count > 0)
                allList = allList.Where(c => condition.MenuNameList.Contains(c.MenuName)).ToList();
            return allList;
        }

        /// <summary>
        /// 获取一个菜单
        /// </summary>
        public AppMenu GetMenu(List<AppMenu> allList, MenuCondition condition)
        {
            if (allList == null || allList.Count == 0)
                allList = this.GetList();
            List<AppMenu> list = this.GetList(allList, condition);
            if (list == null || list.Count == 0)
                return null;
            // First match in list order; with a list from the parameterless GetList, that is the
            // match with the lowest MenuIndex.
            return list[0];
        }
        /// <summary>
        /// 获取子菜单列表
        /// </summary>
        public List<AppMenu> GetList_Son(List<AppMenu> allList, MenuCondition condition)
        {
            if (allList == null || allList.Count == 0)
                allList = this.GetList();
            // Only one menu is resolved even if the condition matches several, and its direct
            // children are returned.
            AppMenu currMenu = this.GetMenu(allList, condition);
            if (currMenu == null)
                return new List<AppMenu>();
            return this.GetList_Son(allList, currMenu.MenuCode);
        }
        /// <summary>
        /// 获取子菜单列表
        /// </summary>
        public List<AppMenu> GetList_Son(List<AppMenu> allList, string menuCode)
        {
            if (allList == null || allList.Count == 0)
                allList = this.GetList();
            return allList.Where(c => c.ParentMenuCode.Equals(menuCode)).ToList();
        }
        /// <summary>
        /// 获取当前菜单和子菜单列表
        /// </summary>
        public List<AppMenu> GetList_CurrAndSon(List<AppMenu> allList, MenuCondition condition)
        {
            if (allList == null || allList.Count == 0)
                allList = this.GetList();
            AppMenu currMenu = this.GetMenu(allList, condition);
            // The matched menu comes first, then its direct children; if nothing matches, the
            // result is an empty list.
            List<AppMenu> sonList = currMenu == null ? null : this.GetList_Son(allList, currMenu.MenuCode);
            List<AppMenu> list = new List<AppMenu>();
            if (currMenu != null)
                list.Add(currMenu);
            if (sonList != null && sonList.Count > 0)
                list.AddRange(sonList);
            return list;
        }
        /// <summary>
        /// 获取当前菜单和所有子菜单列表
        /// </summary>
        public List<AppMenu> GetList_CurrAndAllSon(List<AppMenu> allList, MenuCondition condition)
        {
            if (allList == null || allList.Count == 0)
                allList = this.GetList();
            List<AppMenu> list = new List<AppMenu>();
            // Unlike GetList_CurrAndSon, every menu matching the condition becomes a starting
            // point, not just the first.
            List<AppMenu> firstList = this.GetList(allList, condition);
            if (firstList == null || firstList.Count == 0)
                return new List<AppMenu>();

            List<AppMenu> secondList = new List<AppMenu>();
            List<AppMenu> thirdList = new List<AppMenu>();
            list.AddRange(firstList);

            // After all the starting menus, the list gets each start's children in turn, and after
            // them each child's own children. The descent stops there, so menus three or more
            // levels below a start are not collected. For example, starts A and D with A→B→C give
            // A, D, B, C.
            for (int i = 0; i < firstList.Count; i++)
            {
                secondList = this.GetList_Son(allList, firstList[i].MenuCode);
                if (secondList == null || secondList.Count == 0)
                    continue;
                list.AddRange(secondList);
                for (int j = 0; j < secondList.Count; j++)
                {
                    thirdList = this.GetList_Son(allList, secondList[j].MenuCode);
                    if (secondList == null || secondList.Count == 0)
                        continue;
                    list.AddRange(thirdList);
                }
            }
            return list;
        }
        /// <summary>
        /// 获取查询条件Sql
        /// </summary>
        public string GetWhereStr(MenuCondition condition)
        {
            // " 1=1" is always true, so each field that is present can be appended with a leading
            // " and", and a null condition yields a clause that matches every row.
            string whereStr = " 1=1";
            if (condition == null)
                return whereStr;
            // Only the four single-value fields become SQL; MenuCodeList and MenuNameList are not
            // used here. For example, MenuCode M1 alone gives " 1=1 and MenuCode = 'M1'".
            if (!string.IsNullOrEmpty(condition.KeyID))
                whereStr += string.Format(" and KeyID = '{0}'", EscapeSql(condition.KeyID));
            if (!string.IsNullOrEmpty(condition.MenuCode))
                whereStr += string.Format(" and MenuCode = '{0}'", EscapeSql(condition.MenuCode));
            if (!string.IsNullOrEmpty(condition.MenuName))
                whereStr += string.Format(" and MenuName = '{0}'", EscapeSql(condition.MenuName));
            if (!string.IsNullOrEmpty(condition.ParentMenuCode))
                whereStr += string.Format(" and ParentMenuCode = '{0}'", EscapeSql(condition.ParentMenuCode));
            return whereStr;
        }
    }

    /// <summary>
    /// Filter criteria for the menu queries; any property left null or empty is ignored, and every
    /// property that is set must match.
    /// </summary>
    public class MenuCondition
    {
        /// <summary>
        /// 菜单CODE
        /// </summary>
        public string MenuCode { get; set; }
        /// <summary>
        /// 多个菜单code
        /// </summary>
        public List<string> MenuCodeList { get; set; }
        /// <summary>
        /// 菜单名称
        /// </summary>
        public string MenuName { get; set; }
        /// <summary>
        /// 多个菜单name
        /// </summary>
        public List<string> MenuNameList { get; set; }
        /// <summary>
        /// 父级菜单code
        /// </summary>
        public string ParentMenuCode { get; set; }
        /// <summary>
        /// 关键码
        /// </summary>
        public string KeyID { get; set; }
    }
}

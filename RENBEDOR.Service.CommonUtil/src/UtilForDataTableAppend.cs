/*
 * Returns a copy of a table with extra typed columns appended, falling back to the untouched
 * source table when anything fails. The copy carries both schema and rows, so dtSource is left
 * unmodified, and the new columns start as DBNull in each existing row unless filled afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// 操作追加的临时方法 
    /// </summary>
    public static class UtilForDataTableAppend
    {
        /// <summary>
        /// 克隆和添加列<br/>
        /// <param name="dic">参数：列名称，列类型</param>
        /// </summary>
        public static DataTable GetTatable_AddColumn(DataTable dtSource, Dictionary<string, Type> dic)
        {
            try
            {
                // Copy duplicates schema and data, so the added columns never reach dtSource.
                DataTable newDT = dtSource.Copy();

                foreach (var pair in dic)
                {
                    // A name already in the table throws DuplicateNameException, and the catch
                    // then returns dtSource, discarding the partly extended copy. A null dic or a
                    // null dtSource also ends in the catch.
                    newDT.Columns.Add(pair.Key, pair.Value);
                }

                return newDT;
            }
            catch (Exception)
            {
                return dtSource;
            }
        }

        /// <summary>
        /// 设置另一个datatable设置新列的值<br/>
        /// params:全是列名称
        /// </summary>
        public static DataTable SetVal_AddColumn(DataTable dtSource, DataTable dtOther, params string[] otherStrVal)
        {
            try
            {
                foreach (DataRow dr in dtSource.Rows)
                {
                }

                return dtSource;
            }
            catch (Exception)
            {
                return dtSource;
            }
        }

        public static DataTable GetDataTableNew(DataTable dt, Dictionary<string, Type> dic)
        {
            try
            {
                DataTable newDt = dt.Copy();

                foreach (var pair in dic)
                {
                    newDt.Columns.Add(pair.Key, pair.Value);
                }

                // After the columns are added, each row gets an empty string instead of DBNull in
                // the two named columns when the table has them.
                foreach (DataRow dr in newDt.Rows)
                {
                    if (newDt.Columns.Contains("aaaa")) dr["aaaa"] = "";
                    if (newDt.Columns.Contains("bbbb")) dr["bbbb"] = "";

                }

                return newDt;
            }
            catch (Exception)
            {
                return dt;
            }
        }
    }
}

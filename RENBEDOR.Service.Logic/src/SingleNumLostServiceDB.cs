/*
 * For each position and each digit 0 to 9, computes how many of the latest draws have passed since
 * that digit last appeared there, and stores one row per position for a CpType. Insert builds the
 * rows with CalcLostBy and writes them through InsertAndDelete, which sends the delete of that
 * type's old rows and all the inserts to DbEntry in one bulk call. The table name is read from the
 * SingleNumLostDB mapping once, when the single instance is created.
 */
using RENBEDOR.Core.Entity;
using RENBEDOR.Service.CommonUtil;
using RENBEDOR.Service.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;

namespace RENBEDOR.Service.Logic
{
    public class SingleNumLostServiceDB
    {
        string tableName = null;
        SingleNumLostServiceDB()
        {
            tableName = UtilForDbMapper.GetDbTableName<SingleNumLostDB>();
        }

        private static SingleNumLostServiceDB instance = null;
        public static SingleNumLostServiceDB GetInstance()
        {
            if (instance == null) instance = new SingleNumLostServiceDB();
            return instance;
        }


        public int Insert(CpTypeObj obj, List<NumberInfo> numberList)
        {
            List<SingleNumLostDB> infoList = CalcLostBy(obj, numberList);
            return InsertAndDelete(obj.Type, infoList);
        }

        private int Delete(CpType cpType)
        {
            string sql = GetDeleteSql(cpType);
            return DbEntry.Delete(sql);
        }

        private int InsertOnly(CpType cpType, List<SingleNumLostDB> infoList)
        {
            return InsertAndDelete(cpType, infoList, false);
        }

        private int InsertAndDelete(CpType cpType, List<SingleNumLostDB> infoList, bool deleteBeforeInsert = true)
        {
            List<string> sqlList = new List<string>();
            string deleteSql = GetDeleteSql(cpType);
            // The delete goes first in the list so that the bulk run removes the old rows before
            // adding the new ones; in the reverse order it would remove the rows just inserted.
            if (deleteBeforeInsert) sqlList.Add(deleteSql);

            List<string> insertList = UtilForInsertSQL.GetInsertSQLListByObjs(infoList);
            sqlList.AddRange(insertList);

            return DbEntry.ExecuteNonQueryBulk(sqlList);
        }

        string GetDeleteSql(CpType cpType)
        {
            int tt = (int)cpType;
            // The enum's integer value is used, written as a quoted value in the filter.
            return string.Format("delete from {0} where CpTypeIndex = '{1}'", tableName, tt);
        }

        /// <summary>
        /// Walks the draws newest first and returns how many came before the first one whose
        /// element at positionId equals targetNum. With digits 5, 2, 7 at that position and target
        /// "7" the result is 2; with no match it is the number of draws.
        /// </summary>
        private int CalcLostBy(List<NumberInfo> list, int positionId, string targetNum)
        {
            if (list == null || list.Count == 0 || string.IsNullOrEmpty(targetNum)) return 0;

            int lostVal = 0;
            string numStr = string.Empty;

            for (int index = 0; index < list.Count; index++)
            {
                numStr = list[index].Number[positionId].ToString();
                if (numStr == targetNum) return lostVal;
                lostVal++;
            }
            return lostVal;
        }

        private List<SingleNumLostDB> CalcLostBy(CpTypeObj obj, List<NumberInfo> numberList)
        {
            if (numberList == null || numberList.Count == 0) return null;
            //要排序 最新  出现的次数          

            List<NumberInfo> list = numberList.OrderByDescending(c => c.NumId).ToList();

            List<SingleNumLostDB> dbList = new List<SingleNumLostDB>();
            SingleNumLostDB info = null;
            int lostVal = 0;
            string[] idArray = ConstEntity.positionIdArray_1;
            string[] nameArray = ConstEntity.positionNameArray_1;
  
            // The loop index, not the id string, is stored as PositionId and used to pick the
            // element of each Number.
            for (int index = 0; index < idArray.Length; index++)
            {
                info = new SingleNumLostDB();
                info.CpTypeIndex = obj.EnumIndex;
                info.CpTypeName = obj.Text;
                info.PositionId = index;
                info.PositionName = nameArray[index];

                for (int num = 0; num < 10; num++)
                {
                    lostVal = CalcLostBy(list, index, num.ToString());
                    // Each digit's count goes into the field with the matching name, _0 to _9.
                    if (num == 0) info._0 = lostVal;
                    else if (num == 1) info._1 = lostVal;
                    else if (num == 2) info._2 = lostVal;
                    else if (num == 3) info._3 = lostVal;
                    else if (num == 4) info._4 = lostVal;
                    else if (num == 5) info._5 = lostVal;
                    else if (num == 6) info._6 = lostVal;
                    else if (num == 7) info._7 = lostVal;
                    else if (num == 8) info._8 = lostVal;
                    else if (num == 9) info._9 = lostVal;
                }
                dbList.Add(info);
            }
            return dbList;
        }
    }
}

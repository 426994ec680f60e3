/*
 * Wraps a single value so it can act as a grouping or dictionary key compared by value, and pairs
 * a group name with its row count as a result.
 */
using System.Collections.Generic;

namespace RENBEDOR.Service.CommonUtil
{
    /// <summary>
    /// Group By 的分组键
    /// </summary>
    public class GroupKey<T>
    {
        public T t1;

        public GroupKey(T t1)
        {
            this.t1 = t1;
        }

        public override bool Equals(object obj)
        {
            GroupKey<T> other = obj as GroupKey<T>;
            // Equality and hashing both use T's default comparison, with null hashing to 0, so two
            // keys that wrap equal values fall into the same group.
            return other != null && EqualityComparer<T>.Default.Equals(t1, other.t1);
        }

        public override int GetHashCode()
        {
            return t1 == null ? 0 : t1.GetHashCode();
        }
    }

    /// <summary>
    /// Group By 的统计结果（名称与行数）
    /// </summary>
    public class CountReduce<TK, TV>
    {
        public TK Name { get; set; }
        public TV RowCount { get; set; }

        public CountReduce(TK name, TV rowCount)
        {
            Name = name;
            RowCount = rowCount;
        }
    }
}

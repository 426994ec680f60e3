/*
 * Shapes a paged list of follower OpenIds: total and count are counts, data.openid carries the ids
 * themselves, and next_openid is the id a later request would continue from.
 */
using System.Collections.Generic;

namespace RENBEDOR.Service.WeiXin
{
    public class BindOpenIdEntity
    {
        /// <summary>
        /// 绑定关注的个数
        /// </summary>
        public int total
        {
            get;
            set;
        }
        /// <summary>
        /// 一次获取的个数
        /// </summary>
        public int count
        {
            get;
            set;
        }
        /// <summary>
        /// 返回openid数据
        /// </summary>
        public data data
        {
            get;
            set;
        }

        /// <summary>
        /// 下一个应该使用的openid
        /// </summary>
        public string next_openid
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Gives the OpenId list its own object, so that the ids sit under a data member holding an
    /// openid array rather than directly on BindOpenIdEntity.
    /// </summary>
    public class data
    {
        /// <summary>
        /// 列表数据 openid的数组
        /// </summary>
        public List<string> openid
        {
            get;
            set;
        }
    }
}

/*
 * Lazily creates one shared instance of T for each closed type, using double-checked locking.
 */
namespace RENBEDOR.Service.CommonUtil
{
    public static class UtilForSingletonT<T>
    where T : class, new()
    {
        #region 私有字段
        private static T _t;

        private static readonly object syncObj = new object();

        #endregion

        #region 创建实例
        public static T Instance
        {
            get
            {
                // The unlocked check skips locking once created; the second check inside the lock
                // stops two threads from both constructing T.
                if (null == _t)
                {
                    lock (UtilForSingletonT<T>.syncObj)
                    {
                        if (null == _t)
                            _t = new T();
                    }

                }
                return _t;
            }
        }

        #endregion
    }
}

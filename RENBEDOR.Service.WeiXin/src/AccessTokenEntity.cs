namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// gettoken 实体类
    /// </summary>
    public class AccessTokenEntity
    {
        /// <summary>
        /// 获取的accesstoken
        /// </summary>
        public string access_token
        {
            get;
            set;
        }

        /// <summary>
        /// 过期时间
        /// </summary>
        public string expires_in
        {
            // Kept as a string, so the seconds value has to be parsed before use.
            get;
            set;
        }      
    }
}

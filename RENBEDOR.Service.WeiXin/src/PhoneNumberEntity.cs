/*
 * Shapes a phone-number response: errcode and errmsg give the status, and phone_info holds the
 * full number, the number without country code, the country code and a watermark. Every value is
 * kept as a string.
 */
namespace RENBEDOR.Service.WeiXin
{
    public class PhoneNumberEntity
    {
        /// <summary>
        /// 错误编码
        /// </summary>
        public string errcode
        {
            get;
            set;
        }
        /// <summary>
        /// 错误编写
        /// </summary>
        public string errmsg
        {
            get;
            set;
        }
        /// <summary>
        /// 微信端转化的手机号信息
        /// </summary>
        public phone_info phone_info
        {
            get;
            set;
        }
    }

    public class phone_info
    {
        public string phoneNumber
        {
            get;
            set;
        }
        public string purePhoneNumber
        {
            get;
            set;
        }
        public string countryCode
        {
            get;
            set;
        }
        public watermark watermark
        {
            get;
            set;
        }
    }

    /// <summary>
    /// The timestamp and appid are stored as given; no code in this file compares them with the
    /// calling app.
    /// </summary>
    public class watermark
    {
        public string timestamp
        {
            get;
            set;
        }
        public string appid
        {
            get;
            set;
        }
    }

}

using System.Collections.Generic;

namespace RENBEDOR.Service.WeiXin
{
    /// <summary>
    /// Deserialized from the QR code create response. expire_seconds is held as a string, so
    /// callers must parse it before doing any arithmetic on the lifetime.
    /// </summary>
    public class QrCodeEntity
    {
        /// <summary>
        /// 获取的二维码ticket，后续可用作二维码图片的换取
        /// </summary>
        public string ticket { get; set; }

        /// <summary>
        /// 二维码的有效时间，以秒为单位。最大不超过2592000（即30天）。
        /// </summary>
        public string expire_seconds { get; set; }

        /// <summary>
        /// 二维码图片解析后的地址，开发者可根据该地址自行生成需要的二维码图片
        /// </summary>
        public string url { get; set; }
    }

    /// <summary>
    /// Deserialized from the tag list response. tags stays null when the response carries no tags
    /// field, for example an error body.
    /// </summary>
    public class TagsEntity {
        /// <summary>
        /// 不包括黑名单的粉丝列表或标签粉丝列表
        /// </summary>
        public List<TagItem> tags { get; set; }
    }
    /// <summary>
    /// One tag as returned by the platform. id is an int here, but GetTagId hands it on as a
    /// string.
    /// </summary>
    public class TagItem {
        /// <summary>
        /// 标签id
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 标签名
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 该标签下粉丝数
        /// </summary>
        public int count { get; set; }
    }

    /// <summary>
    /// Profile of one follower. When subscribe is "0" the platform sends almost nothing else, so
    /// most fields may be null. Timestamps and scene values are kept as strings rather than parsed.
    /// </summary>
    public class WeiXinUserEntity
    {
        /// <summary>
        /// 用户是否订阅该公众号标识，值为0时，代表此用户没有关注该公众号，拉取不到其余信息
        /// </summary>
        public string subscribe { get; set; }

        /// <summary>
        /// 用户的标识，对当前公众号唯一
        /// </summary>
        public string openid { get; set; }

        /// <summary>
        /// 用户的昵称
        /// </summary>
        public string nickname { get; set; }

        /// <summary>
        /// 0：用户性别未知 1：男 2：女
        /// </summary>
        public int sex { get; set; }

        /// <summary>
        /// 用户的语言，简体中文为zh_CN
        /// </summary>
        public string language { get; set; }

        /// <summary>
        /// 用户所在城市
        /// </summary>
        public string city { get; set; }

        /// <summary>
        /// 用户所在省份
        /// </summary>
        public string province { get; set; }

        /// <summary>
        /// 用户所在国家
        /// </summary>
        public string country { get; set; }

        /// <summary>
        /// 用户头像，最后一个数值代表正方形头像大小（有0、46、64、96、132数值可选，0代表640*640正方形头像），用户没有头像时该项为空。若用户更换头像，原有头像URL将失效。
        /// </summary>
        public string headimgurl { get; set; }

        /// <summary>
        /// 用户关注时间，为时间戳。如果用户曾多次关注，则取最后关注时间
        /// </summary>
        public string subscribe_time { get; set; }

        /// <summary>
        /// 只有在用户将公众号绑定到微信开放平台帐号后，才会出现该字段。详见：获取用户个人信息（UnionID机制）
        /// </summary>
        public string unionid { get; set; }

        /// <summary>
        /// 公众号运营者对粉丝的备注，公众号运营者可在微信公众平台用户管理界面对粉丝添加备注
        /// </summary>
        public string remark { get; set; }

        /// <summary>
        /// 返回用户关注的渠道来源，ADD_SCENE_SEARCH 公众号搜索，ADD_SCENE_ACCOUNT_MIGRATION 公众号迁移，ADD_SCENE_PROFILE_CARD 名片分享，ADD_SCENE_QR_CODE 扫描二维码，ADD_SCENE_PROFILE_LINK 图文页内名称点击，ADD_SCENE_PROFILE_ITEM 图文页右上角菜单，ADD_SCENE_PAID 支付后关注，ADD_SCENE_WECHAT_ADVERTISEMENT 微信广告，ADD_SCENE_REPRINT 他人转载 ,  ADD_SCENE_LIVESTREAM 视频号直播, ADD_SCENE_CHANNEL 视频号 , ADD_SCENE_OTHERS 其他
        /// </summary>
        public string subscribe_scene { get; set; }

        /// <summary>
        /// 二维码扫码场景（开发者自定义）需要扫描指定二维码，才有值。
        /// </summary>
        public string qr_scene { get; set; }

        /// <summary>
        /// 二维码扫码场景描述（开发者自定义）需要扫描指定二维码，才有值。
        /// </summary>
        public string qr_scene_str { get; set; }
    }
}

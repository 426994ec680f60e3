namespace RENBEDOR.Core.Entity
{
    public enum CpType
    {
        /// <summary>
        /// Each draw's value comes from its order in this list. Inserting or reordering shifts
        /// every later value, so new draws go at the end.
        /// </summary>
        ChongQing, //重庆时时彩
        XinJiang,  //新疆时时彩
        YunNan,    //云南时时彩
        TianJin,    //天津时时彩
        JiangXi,    //江西时时彩
        HeiLongJiang,//黑龙江时时彩
        NeiMengGu, //内蒙古时时彩
        BeiJing, //北京赛车
        HanGuo,  //韩国3分彩
        TaiWan,  //台湾2分彩
        TengXun,  //腾讯1.5分彩
        FuCai3D, //福彩3D
        JiaNaDa, //加拿大28
        XinJiaPo, //新加坡28
        MeiDong2, //美东28
        GongXi, //K星
        /// <summary>
        /// The number in this comment is left as it stands.
        /// </summary>
        FaCai, // 305 目前还不知道时间表
        JiXiang, //腾讯2分彩
        RuYi, //如意3D
        /// <summary>
        /// This is debug-only and listed among the real draws, so its value is positional like the
        /// rest.
        /// </summary>
        Test, //调试盘(只有在单机测试版中可用)
        HeNeiWu, // 河内5分彩
        HeNei2, // 河内2分彩
        HeNei3, // 河内3分彩
        HeNei4, // 河内4分彩
        HeNei5, // 河内5分彩
        TengXun2A, //腾讯2分彩 之 2A组
        TengXun2B, //腾讯2分彩 之 2B组
        TengXun3A, //腾讯3分彩 之 3A组
        TengXun3B, //腾讯3分彩 之 3B组
        TengXun3C, //腾讯3分彩 之 3C组
        TengXun4A, //腾讯4分彩 之 4A组
        TengXun4B, //腾讯4分彩 之 4B组
        TengXun4C, //腾讯4分彩 之 4C组
        TengXun4D, //腾讯4分彩 之 4D组
        TengXun5A, //腾讯5分彩 之 5A组
        TengXun5B, //腾讯5分彩 之 5B组
        TengXun5C, //腾讯5分彩 之 5C组
        TengXun5D, //腾讯5分彩 之 5D组
        TengXun5E, //腾讯5分彩 之 5E组
        TengXun10, //腾讯10分彩 
        QQ,   //QQ5分彩
        QQ2A, //QQ2分彩
        QQ2B, //QQ2分彩
        DongJing, //东京5分彩
        DongJing2A, //东京2分彩 之 2A组
        DongJing2B,  //东京2分彩 之 2B组
        HeNei,//河内超级pk 230秒场
    }
}

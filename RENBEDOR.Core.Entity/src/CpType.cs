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
        AMLHC, //澳门六合彩
        BJ10FEN, //北京10分彩
        BJ1_5FEN, //北京1.5分彩
        BJ3FEN, //北京3分彩
        BJ3_6FEN,
        BJ5FEN, //北京5分彩
        BaiDa8PC28,
        CAN_ADA,
        CQ1_5FEN, //重庆1.5分彩
        FiveLottery,
        HG28, //韩国28
        HNNC,
        KL10_GD, //广东快乐十分
        KL10_TJ, //天津快乐十分
        Keno, //基诺
        LHC_BJ, //北京六合彩
        LHC_HK, //香港六合彩
        LHC_MACAO, //澳门六合彩(扩展)
        MarkSixLazy,
        NONE, //无
        Null, //空
        PK10HG, //台湾宾果
        Plw, //排列五
        SF,
        TengXunDanShuangQuHaoMa,
        TengXunXingYunBaoKanNian, //腾讯1分数据
        TengXunXingYunBaoKanNian_5, //由腾讯1分数据取5分
        Type11, //彩经11
        Type12, //彩经12
        Type13, //彩经13
        Type14, //彩经14
        Type19, //彩经19
        Type20, //彩经20 11选5
        Type3, //彩经3
        XJPK10, //新加坡快乐8
        XY28, //幸运28
        XYEB,
        XYFT10FEN, //幸运飞艇10分彩
        XYFT1_5FEN, //幸运飞艇1.5分彩
        XYFT3FEN, //幸运飞艇3分彩
        XYFT5FEN, //幸运飞艇5分彩
        XYM10FEN,
        XYM1_5FEN,
        XYM3FEN,
        XYM5FEN,
        XYNC, //幸运农场
        XYSF10FEN,
        XYSF1_5FEN,
        XYSF3FEN,
        XYSF5FEN,
        XiGua8PC28,
        tRank, //号牌(手动录入)
        东京1分彩,
        南方幸运5,
        天津快乐十分,
        安徽快3,
        广东快乐十分,
        排列三,
        江苏快3,
        河内外网,
        腾讯分分彩,
        重庆幸运农场,
        重庆欢乐生肖,
        BJPK10, //北京快乐8
    }
}

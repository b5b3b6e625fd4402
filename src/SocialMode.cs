//场景类型
public enum SocialMode
{
    Main, //社交界面
    LevelUp, //升级后弹出界面
    Hard, //逻辑较难，暂时未开发
}

//需要支持的分享载体
public enum SocialType
{
    /// <summary>
    /// As the first member, NULL is SocialType's default zero value.
    /// </summary>
    NULL,   //无分享平台

    Sina, //新浪微博
    Tenctet, //腾讯微博
    Qonze, //QQ空间
    RenRen, //人人网
    Facebook, //Facebook

    Twitter, //Twitter

    SMS, //短信
    EMail, //邮件

}

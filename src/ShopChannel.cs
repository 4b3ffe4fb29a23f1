/// <summary>
/// Names shop messages by prefixing "ShopChannel_". For example, ShopMsg.ShopItemBuy becomes
/// "ShopChannel_ShopItemBuy". Each ShopMsg constant notes when it is raised.
/// </summary>
public class ShopChannel
{
    private const string channelName = "ShopChannel";

    public static string Get(string type)
    {
        return "ShopChannel_" + type;
    }
}

public class ShopMsg
{
    public const string ShopDataInited = "ShopDataInited";                //商店数据初始化完成
    public const string ShopItemBuy = "ShopItemBuy";                      //购买道具
    public const string ShopItemsIsInvalid = "ShopItemsIsInvalid";        //道具的显示时间到了，道具过期了|| NewRandomItems
    public const string ShopRefreshCD = "ShopRefreshCD";                  //时间到了刷新整个系统界面
}

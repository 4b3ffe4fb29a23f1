/// <summary>
/// Names main-screen update messages by prefixing "Main_". For example, MainMsg.BagItemsChanged
/// becomes "Main_BagItemsChanged".
/// </summary>
public class MainChannel
{
    private const string channelName = "Main";

    public static string Get(string type)
    {
        return "Main_" + type;
    }
}

public class MainMsg
{
    //主界面消息过来后，修改红点
    public const string NewMsgToMain = "NewMsgToMain";
    //英雄属性更名了
    public const string HeroPropertyChanged = "HeroPropertyChanged";
    //角色数据的更新
    public const string PlayerDataChanged = "PlayerDataChanged";
    //背包数据更新
    public const string BagItemsChanged = "BagItemsChanged";
    //阵长更换
    public const string HeroMemberChanged = "HeroMemberChanged";
    //英雄装备更新（卸下、替换、强化）
    public const string HeroEquipsChanged = "HeroEquipsChanged";
    //VIP经验更新
    public const string VIPExperienceChanged = "VIPExperienceChanged";
    //活动按钮的激活更改；
    public const string ACTIVITY_BUTTON_ACTIVE_CHANGED = "ActivityButtonActiveChanged";

    public const string FirstRechargeMessage="FirstRechargeMessage";
}

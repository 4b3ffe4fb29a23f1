/// <summary>
/// Values are item ids from 1000 to 1004. No member is 0, so an unset CoinType names no currency.
/// </summary>
public enum CoinType
{
    GoldCoin = 1000,//铜钱 金币
    Diamond = 1001,//元宝 钻石
    SkyCoin = 1002,//闯天券
    CourageCoin = 1003,//勇气徽章
    JusticeCoin = 1004,//征伐功勋 道具ID
}

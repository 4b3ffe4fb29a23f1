/// <summary>
/// Another name for ShopMsg: the shop channel's message names.
/// </summary>
public class ShopMsgType : ShopMsg
{
}

/// <summary>
/// Another name for MainMsg: the main channel's message names, used by the shop screens.
/// </summary>
public class MainMsgType : MainMsg
{
}

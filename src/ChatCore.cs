/*
 * Holds the current chat channel, private-chat target and latest chat reply; ReceiveChatView
 * stores a reply and notifies the chat view with the channel set at that moment.
 */
using UnityEngine;
using game.module.question;

public class ChatCore : Singleton<ChatCore>
{
    //频道
    public ChatType chatType;

    //返回数据
    public S2CChatView s2cChatView;

    //私聊时候对方的名字
    public string privateName;

    public int target_id;

    /// <summary>
    /// 下发回调
    /// </summary>
    /// <param name="msg"></param>
    public void ReceiveChatView(S2CChatView msg)
    {
        // Stored before the notify, so listeners can read s2cChatView while handling the event.
        s2cChatView = msg;
        //调用聊天界面刷新
        Messenger<RecieveChatViewMsg>.Invoke(ChatChannel.Get(ChatMsg.RecieveChatView), new RecieveChatViewMsg(chatType));
    }
}

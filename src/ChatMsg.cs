/*
 * Event name keys used by chat messaging, plus a payload struct carrying the ChatType a
 * received-chat view concerns.
 */
using UnityEngine;
using game.module.question;

public class ChatMsg
{
    public static string RecieveChatView = "RecieveChatView";
    public static string PrivateChat = "PrivateChat";
    public static string ShowChatPanel = "ShowChatPanel";
}

public struct RecieveChatViewMsg
{
    public ChatType ChatType;

    public RecieveChatViewMsg(ChatType chatType)
    {
        ChatType = chatType;
    }
}

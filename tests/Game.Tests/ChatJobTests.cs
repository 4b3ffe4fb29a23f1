using System;
using System.Linq;
using GameServer;
using game.module.question;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The chat job in the launcher's loop against the server stand-in: the chat panel beside the
    // main town slides out, the player types into it and sends to the public channel; the server's
    // push of each message lands in the panel's list as a ChatItemScript.
    public class ChatJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public ChatJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 7 };
            town = new JobTown(server, false);
            town.Loopback<C2SChat>(ClientNetEvent.C2SChat);
            town.Loopback<C2SChatView>(ClientNetEvent.C2SChatView);
            Character ch = account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        static string[] Shown()
        {
            return UnityEngine.Object.FindObjectsOfType<ChatItemScript>().Where(i => i.gameObject.activeInHierarchy && i.S2CChatPush != null)
                .OrderByDescending(i => i.transform.localPosition.y).Select(i => i.lbl_Content.text).ToArray();
        }

        [Fact]
        public void MessagesSentToThePublicChannelShowInTheList()
        {
            town.Run("click ChatPanel/Btn_Collapse", "wait 0.5");
            town.Run("type ChatPanel/Input_Content hello all", "click ChatPanel/Btn_Send", "wait 0.3");
            town.Run("type ChatPanel/Input_Content second", "click ChatPanel/Btn_Send", "wait 0.3");
            Assert.Equal(new[] { "hello all", "second" }, Shown());

            // The guild channel (no guild) lists nothing; back on the public one, the server's
            // history of the channel fills the list again.
            town.Run("click ChatPanel/Btn_Team", "wait 0.3");
            Assert.Empty(Shown());
            town.Run("click ChatPanel/Btn_Public", "wait 0.3");
            Assert.Equal(new[] { "hello all", "second" }, Shown());

            // An empty message (only spaces) is not sent.
            town.Run("type ChatPanel/Input_Content    ", "click ChatPanel/Btn_Send", "wait 0.3");
            Assert.Equal(2, server.Account.Chats.Count);
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void PrivateChatToAMissingPlayerAndGuildChatWithoutAGuildAreRefused()
        {
            town.Ask(ClientNetEvent.C2SChat, new C2SChat { chat_type = ChatType.PRIVATE, content = "hi", target_id = 999 });
            town.Ask(ClientNetEvent.C2SChat, new C2SChat { chat_type = ChatType.GUILD, content = "hi" });
            Assert.Equal(new[] { RetCode.CHAT_TARGET_PLAYER_NOT_EXIST, RetCode.CHAT_TARGET_PLAYER_NOT_EXIST }, town.Refused);
            Assert.Empty(server.Account.Chats);
            Assert.Empty(Shown());
        }
    }
}

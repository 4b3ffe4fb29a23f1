using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.friend;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The friends job in the launcher's loop against the server stand-in: the town's friends
    // button opens the panel; robot 1002 has asked to be a friend, robot 1003 is found by its id
    // and added (it says yes at once); stamina is given and collected (Others 1702: 2 a gift), a
    // friend is blacklisted from the row's menu and taken off the blacklist again.
    public class FriendsJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public FriendsJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Strength = 10, StrengthTime = Stamina.Now() };
            Friends.Apply(server, 1002);
            town = new JobTown(server, true);
            town.Loopback<C2SFriendList>(ClientNetEvent.C2SFriendList);
            town.Loopback<C2SFriendAdd>(ClientNetEvent.C2SFriendAdd);
            town.Loopback<C2SSearchPlayer>(ClientNetEvent.C2SSearchPlayer);
            town.Loopback<C2SFriendApplyList>(ClientNetEvent.C2SFriendApplyList);
            town.Loopback<C2SFriendApplyDeal>(ClientNetEvent.C2SFriendApplyDeal);
            town.Loopback<C2SFriendGiftStrength>(ClientNetEvent.C2SFriendGiftStrength);
            town.Loopback<C2SFriendGetStrength>(ClientNetEvent.C2SFriendGetStrength);
            town.Loopback<C2SFriendBlacklist>(ClientNetEvent.C2SFriendBlacklist);
            town.Loopback<C2SFriendBlackRemove>(ClientNetEvent.C2SFriendBlackRemove);
            town.Loopback<C2SFriendRemove>(ClientNetEvent.C2SFriendRemove);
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

        static string[] Rows(string panel)
        {
            return UnityEngine.Object.FindObjectsOfType<FriendsItem>().Where(i => i.gameObject.activeInHierarchy && i.name.EndsWith("(Clone)") && i.transform.parent.parent.name == panel)
                .Select(i => i.m_pName.text).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void FriendsAreAddedGivenStaminaBlacklistedAndFreedByClicks()
        {
            town.Run("click functionBarContent/FunctionBtn(Clone)#2", "wait 0.5"); // the friends button
            Assert.Empty(Rows("myFrinedsPanel"));
            town.Run("click m_pFriendsRequest", "wait 0.3");
            Assert.Equal(new[] { "Robot 1002" }, Rows("friendsRequestPanel"));
            town.Run("click friendsRequestPanel/grid/friendsitem#1/Btn_Accept", "wait 0.3", "click AlertPanel/Btn_Ok");

            // Adding oneself is refused; robot 1003, found by its id, says yes at once.
            town.Run("click m_pAddFriends", "wait 0.3", "type addFriendsPanel/m_pInput " + server.Account.Character.Id, "click addFriendsPanel/Btn_Search", "wait 0.3");
            town.Run("click addFriendsPanel/grid/frienditem(Clone)/Btn_Invite", "wait 0.3");
            Assert.Equal(new[] { RetCode.FRIEND_ADD_CAN_NOT_SELF }, town.Refused);
            town.Run("type addFriendsPanel/m_pInput 1003", "click addFriendsPanel/Btn_Search", "wait 0.3");
            town.Run("click addFriendsPanel/grid/frienditem(Clone)/Btn_Invite", "wait 0.3", "click AlertPanel/Btn_Ok");

            town.Run("click m_pMyFriends", "wait 0.3");
            Assert.Equal(new[] { "Robot 1002", "Robot 1003" }, Rows("myFrinedsPanel"));
            Assert.Equal("2/50", JobTown.Label("myFrinedsPanel/m_pFriendsNumber"));
            town.Run("click myFrinedsPanel/grid/FriendItem#1/Btn_Give", "click myFrinedsPanel/m_pBtnAllReceive", "wait 0.3");
            Assert.Equal(14, server.Account.Character.Strength);
            Assert.Single(server.Account.Friends.Gifted);

            // The row's menu blacklists robot 1003; the blacklist tab frees it again.
            town.Run("click myFrinedsPanel/grid/FriendItem#2/m_pHeadFrame", "click myFrinedsPanel/grid/FriendItem#2/contenepos/FriendContentItem/lab_AddBlackList");
            town.Run("wait 0.3", "click AlertPanel/Btn_Ok", "wait 1"); // the alert answers once it has closed
            Assert.Equal(new[] { "Robot 1002" }, Rows("myFrinedsPanel"));
            town.Run("click m_pBalckList", "wait 0.3");
            Assert.Equal(new[] { "Robot 1003" }, Rows("blackListPanel"));
            town.Run("click blackListPanel/grid/frienditem(Clone)/Btn_Remove", "wait 0.3", "click AlertPanel/Btn_Ok", "wait 0.3");
            Assert.Empty(Rows("blackListPanel"));
            Assert.Empty(server.Account.Friends.Blacklist);
            Assert.Single(town.Refused);
        }

        [Fact]
        public void TheServerRefusesWhatTheFriendRulesForbid()
        {
            Assert.Equal(RetCode.FRIEND_PLAYER_NO, ((Failure)Friends.Add(server, new C2SFriendAdd { type = 1, name = "999" })).RetCode);
            Assert.False(((S2CSearchPlayer)Friends.Search(server, new C2SSearchPlayer { player_id = 999 })).is_find);
            Assert.Equal(0, ((S2CFriendAdd)Friends.Add(server, new C2SFriendAdd { type = 1, name = "1001" })).result);
            Assert.Equal(1, ((S2CFriendAdd)Friends.Add(server, new C2SFriendAdd { type = 2, name = "Robot 1002" })).result); // it had asked
            Assert.Equal(RetCode.FREIND_IS_ALREADY, ((Failure)Friends.Add(server, new C2SFriendAdd { type = 1, name = "1001" })).RetCode);

            // Gifts: once a friend a day; collecting stops at Others 1703's ten a day.
            Assert.NotNull(Friends.Gift(server, new C2SFriendGiftStrength { type = 1, player_id = 1001 }) as S2CFriendGiftStrength);
            Assert.Equal(RetCode.FRIEND_GIFTED_STRENGTH, ((Failure)Friends.Gift(server, new C2SFriendGiftStrength { type = 1, player_id = 1001 })).RetCode);
            Assert.Equal(RetCode.FRIEND_NOT_EXIST, ((Failure)Friends.Gift(server, new C2SFriendGiftStrength { type = 1, player_id = 1004 })).RetCode);
            FriendsState f = server.Account.Friends;
            f.Collected.UnionWith(Enumerable.Range(1, 9));
            Assert.Single(((S2CFriendGetStrength)Friends.Collect(server, new C2SFriendGetStrength { type = 2 })).player_id);
            f.ToCollect.Add(1002);
            Assert.Equal(RetCode.FRIEND_GET_STRENGTH_LIMIT, ((Failure)Friends.Collect(server, new C2SFriendGetStrength { type = 1, player_id = 1002 })).RetCode);

            // A blacklisted player cannot be added until he is taken off; the request of one who
            // never asked is gone.
            Friends.Remove(server, new C2SFriendRemove { player_id = 1001, is_remove_peer_self = true });
            Assert.Equal(RetCode.FRIEND_IN_BLACKLIST, ((Failure)Friends.Add(server, new C2SFriendAdd { type = 1, name = "1001" })).RetCode);
            Assert.Equal(RetCode.FRIEND_APPLY_PAST_DUE, ((Failure)Friends.Deal(server, new C2SFriendApplyDeal { player_id = 1005, yes_or_no = true })).RetCode);
        }
    }
}

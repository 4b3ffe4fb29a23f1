using System;
using GameServer;
using GameServer.Handlers;
using game.module.award;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The awards job in the launcher's loop against the server stand-in: the town's award button
    // opens the sign-in tab; the player signs, opens an online chest, converts a key and takes an
    // invitation award, each by the rows of Sign, OnlineAward and Invite.
    public class AwardsJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        readonly AwardState state;

        public AwardsJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            // The state is read from the account, so checks on it see what the server's handlers
            // changed.
            state = account.Awards;
            town = new JobTown(server, true);
            town.Loopback<C2SListSign>(ClientNetEvent.C2SListSign);
            town.Loopback<C2SGetSignAward>(ClientNetEvent.C2SGetSignAward);
            town.Loopback<C2SListOnlineAward>(ClientNetEvent.C2SListOnlineAward);
            town.Loopback<C2SGetOnlineAward>(ClientNetEvent.C2SGetOnlineAward);
            town.Loopback<C2SKeyConvert>(ClientNetEvent.C2SKeyConvert);
            town.Loopback<C2SInviteList>(ClientNetEvent.C2SInviteList);
            town.Loopback<C2SInviteGetAward>(ClientNetEvent.C2SInviteGetAward);
            NetData.mPlayerData = new PlayerData { mID = account.Character.Id, mName = "tester", mLevel = 1, mGuildID = -1 };
            // The short wait lets the lobby's frames run so the town's buttons exist when a test
            // starts clicking.
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            // The town is disposed before the server stops, the reverse of the order in which they
            // were built.
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void ThePlayerSignsOpensAChestConvertsAKeyAndTakesAnInvitationAward()
        {
            Character ch = server.Account.Character;
            state.EnteredAt = Stamina.Now() - 400; // five minutes online: the first chest (300 s)
            state.InviteCount = 1;
            town.Run("click AwardBtn", "wait 0.5", "click getAwardBtn", "wait 0.5");
            // The tuple checks the server's account and the client's copy together, so a reply
            // that the client never applied still fails.
            Assert.Equal((1, 2000, 2000), (state.SignCount, ch.Coins, NetData.mPlayerData.mGold)); // day 1: 1000|2000
            // Commands.Run returns false when the click is not taken, which is how the disabled
            // button shows up here.
            Assert.False(town.Commands.Run("click getAwardBtn")); // signed today: the button is off
            Assert.Equal(1, state.SignCount);

            town.Run("click OnlineAwardBtn", "wait 0.5");
            Assert.Equal("Open", JobTown.Label("OnlineGrid(Clone)#1/chestLable"));
            // The six-second wait covers the chest's turning before the claim is sent.
            town.Run("click OnlineGrid(Clone)#1", "wait 6"); // the chest turns, then is claimed
            Assert.Equal(new[] { 1 }, state.OnlineTaken);
            Assert.Equal((3000, 1), (ch.Coins, Heroes.Count(server.Account, 11050011))); // 1000|1000-11050011|1

            // "#2" picks the second tab clone; the unknown key's refusal code is collected in
            // town.Refused rather than thrown.
            town.Run("click modelTabMenu(Clone)#2", "wait 0.3", "type activePanel/input NOSUCHKEY", "click activePanel/OkBtn", "wait 0.3");
            Assert.Equal(new[] { RetCode.KEY_NOT_EXIST }, town.Refused);
            town.Run("type activePanel/input WELCOME", "click activePanel/OkBtn", "wait 0.3");
            Assert.Equal((50, 8000), (ch.Diamond, ch.Coins));
            Assert.Equal("50", JobTown.Label("AwardListPanel/centerGrid/ItemBox(Clone)#1/Lab_Num"));

            town.Run("click modelTabMenu(Clone)#3", "wait 0.3");
            // The label is a fixed prefix followed by the code that AwardState.Code derives from
            // the character.
            Assert.Equal("邀请码：" + AwardState.Code(ch), JobTown.Label("inviteFriendsPanel/progressLable"));
            Assert.Equal("1/1", JobTown.Label("inviteFriendsGrid(Clone)#1/numProgressLable"));
            town.Run("click inviteFriendsGrid(Clone)#1", "wait 0.3");
            Assert.Equal(new[] { 1 }, state.InviteTaken);
            Assert.Equal(100, ch.Diamond);
            // The unknown key's refusal is still the only entry, so every later request was
            // accepted.
            Assert.Single(town.Refused);
        }

        [Fact]
        public void TheServerKeepsTheDaysTheChestTimesTheKeysAndTheInvitationCounts()
        {
            // Refusal fails the test unless the reply is a Failure, then returns its code.
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;
            Character ch = server.Account.Character;
            DateTime today = new DateTime(2026, 12, 14, 12, 0, 0);
            // Now is a closure over the local today, so each later assignment to today moves the
            // server's clock.
            state.Now = () => today;
            Assert.IsType<S2CGetSignAward>(state.Sign(server, 1));
            Assert.Equal(RetCode.SIGN_AWARD_ALREADY_GET, Refusal(state.Sign(server, 2)));
            today = today.AddDays(1);
            // On the next day only the next sign position counts: site is 1 and getSignSite is 2,
            // so asking for 3 is refused.
            Assert.Equal(RetCode.SIGN_ONLY_GET_DAY_AWARD, Refusal(state.Sign(server, 3)));
            Assert.Equal((1, 2), (state.ListSign().site, state.ListSign().getSignSite));
            state.Sign(server, 2);
            today = today.AddDays(1);
            ch.Vip = 1; // day 3 (1001|20, viplv 1) gives double from VIP 1
            state.Sign(server, 3);
            Assert.Equal(40, ch.Diamond);
            // In a new month the list reports site 0 again, with position 1 the one to sign.
            today = new DateTime(2027, 1, 1); // a new month starts again at day 1
            Assert.Equal((0, 1), (state.ListSign().site, state.ListSign().getSignSite));

            // 599 seconds online is one short of the second chest's 600, but past the first
            // chest's 300.
            state.EnteredAt = Stamina.Now() - 599;
            Assert.Equal(RetCode.ONLINE_AWARD_TIME_LACK, Refusal(state.TakeOnline(server, 2))); // 600 s
            Assert.IsType<S2CGetOnlineAward>(state.TakeOnline(server, 1));
            Assert.Equal(RetCode.ONLINE_AWARD_AWARD_GET, Refusal(state.TakeOnline(server, 1)));
            Assert.Equal(RetCode.ONLINE_AWARD_PARAM_ERROR, Refusal(state.TakeOnline(server, 9)));

            Assert.Equal(1, ((S2CKeyConvert)state.ConvertKey(server, "WELCOME")).result);
            Assert.Equal(RetCode.KEY_ALREADY_USE, Refusal(state.ConvertKey(server, "WELCOME")));

            state.InviteCount = 2; // the row of 3 friends is not reached; one's own code is no friend's
            Assert.False(((S2CInviteGetAward)state.InviteGetAward(server, 2)).result);
            Assert.True(((S2CInviteGetAward)state.InviteGetAward(server, 1)).result);
            Assert.False(((S2CInviteGetAward)state.InviteGetAward(server, 1)).result);
            Assert.Equal(RetCode.KEY_USED_ONE, Refusal(state.InviteConvert(server, AwardState.Code(ch))));
        }
    }
}

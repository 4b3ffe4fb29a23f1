/*
 * These tests drive the guild screens through a JobTown launcher loop against an in-process
 * Server, then call the Guilds handlers directly. The constructor builds one account with a level
 * 5 character holding 100 coins and founds "Dawn" with robots 1001 and 1002. It registers the
 * guild requests with town.Loopback, copies the character into NetData.mPlayerData and enters the
 * lobby. Dispose closes the town before stopping the server. xUnit builds a new instance for each
 * test, so each test gets a fresh server and guild list.
 */
using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.guild;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The guild job in the launcher's loop against the server stand-in: the town's society
    // building opens the guild screen; robots 1001 and 1002 hold the guild "Dawn", the other
    // robots apply to a guild the character founds.
    public class GuildJobTests : IDisposable
    {
        /// <summary>
        /// One server per test-class instance, stopped in Dispose, so no guild, mail or coin change
        /// carries from one test to the next.
        /// </summary>
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public GuildJobTests()
        {
            Account account = server.Account;
            // Level 5 and 100 coins are what the tests lean on: the third test raises Dawn's limit
            // to 6 to be refused, and the first test finds the 500-gold icon unaffordable.
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 100 };
            // Dawn is the guild the second test joins and the only guild the third test finds with
            // Single before it creates Ember.
            Guilds.Found(server, "Dawn", new[] { 1001, 1002 });
            town = new JobTown(server, true);
            // The guild requests the screens send go through town.Loopback. C2SGuildWorship is not
            // among them, and only the third test, calling Guilds.Worship directly, uses it.
            town.Loopback<C2SGuildList>(ClientNetEvent.C2SGuildList);
            town.Loopback<C2SGuildsView>(ClientNetEvent.C2SGuildsView);
            town.Loopback<C2SGuildCreate>(ClientNetEvent.C2SGuildCreate);
            town.Loopback<C2SGuildApply>(ClientNetEvent.C2SGuildApply);
            town.Loopback<C2SGuildApplyApproval>(ClientNetEvent.C2SGuildApplyApproval);
            town.Loopback<C2SGuildLog>(ClientNetEvent.C2SGuildLog);
            town.Loopback<C2SGuildChangeRank>(ClientNetEvent.C2SGuildChangeRank);
            town.Loopback<C2SGuildKick>(ClientNetEvent.C2SGuildKick);
            town.Loopback<C2SGuildSendMail>(ClientNetEvent.C2SGuildSendMail);
            town.Loopback<C2SGuildQuit>(ClientNetEvent.C2SGuildQuit);
            town.Loopback<C2SGuildIconList>(ClientNetEvent.C2SGuildIconList);
            town.Loopback<C2SGuildChooseIcon>(ClientNetEvent.C2SGuildChooseIcon);
            Character ch = account.Character;
            // The client record mirrors the server character's id, name and level, and it is set
            // before the lobby is entered.
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            // The town is disposed before the server it talks to is stopped.
            town.Dispose();
            server.Stop();
        }

        static string[] Members()
        {
            // Only instantiated rows, whose names end in "(Clone)", are kept, so the template row
            // is excluded. Each row reads "name:rank", for example "tester:1". Tests compare whole
            // arrays, so the order found here matters.
            return UnityEngine.Object.FindObjectsOfType<ShowMemberInfo>().Where(m => m.name.EndsWith("(Clone)")).Select(m => m.lbl_Name.text + ":" + m.guildMember.rank).ToArray();
        }

        [Fact]
        public void AFoundedGuildTakesInRobotsWhomItsLeaderPromotesKicksAndMails()
        {
            town.Run("click Lobby18", "wait 0.5");
            // An empty name is refused by the screen itself.
            town.Run("click joinTheSociety/createSociety/btn_CreateSociety", "wait 0.2");
            // The empty name never reaches the server: besides Dawn, no guild exists afterwards.
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.text == "[ffff00]Please enter a name[-]");
            Assert.Empty(server.Account.Guilds.Guilds.Where(g => g.Name != "Dawn"));
            // The icon by clicks: the second free one; a paid one (500 gold) the 100 gold can't buy.
            town.Run("click joinTheSociety/createSociety/btn_ChooseIcon", "wait 0.5", "click chosenIcon/grid/goIconFree(Clone)#2", "click chosenIcon/btn_Chosen", "wait 0.5");
            // The second free icon shows sprite guild_icon_2, matching Icon 2 stored for Ember.
            Assert.Equal("guild_icon_2", UnityEngine.GameObject.Find("createSociety/Spr_IconFree").GetComponent<UISprite>().spriteName);
            // The paid icon is confirmed but cannot be bought with 100 coins, so Ember still gets
            // the free icon 2, as asserted further on.
            town.Run("click joinTheSociety/createSociety/btn_ChooseIcon", "wait 0.5", "click chosenIcon/tabMenuManager/parent/modelTabMenu#2", "wait 0.2",
                "click chosenIcon/grid/goIconBuy(Clone)#1", "click chosenIcon/btn_Chosen", "wait 0.2", "click chosenIcon/buyIconTip/Btn_OK", "click chosenIcon/btn_Close");
            town.Run("type joinTheSociety/createSociety/input Ember", "click joinTheSociety/createSociety/btn_CreateSociety", "wait 0.5");
            Assert.Equal("Ember", JobTown.Label("createSuccessTip/Lbl_SocietyName")); // the success tip shows
            town.Run("click joinTheSociety/Btn_Close", "wait 0.5", "click Lobby18", "wait 0.5");
            // Reopening the screen shows only the founder, at rank 1.
            Assert.Equal(new[] { "tester:1" }, Members());
            Assert.Equal(2, server.Account.Guilds.Guilds.Single(g => g.Name == "Ember").Icon);

            // The record lists the applications of robots 1003 to 1005 (newest first); two are let in.
            town.Run("click SocietyPanel/showTheSociety/Btn_Record", "wait 0.5");
            Assert.Equal("Robot 1005 asks to join", JobTown.Label("SocietyPanel/showTheSociety/recordPanel/scrollView/goRecordInfo#1/lbl_Info"));
            town.Run("click SocietyPanel/showTheSociety/recordPanel/scrollView/goRecordInfo#1/btn_Tongyi", "wait 0.5");
            town.Run("click SocietyPanel/showTheSociety/recordPanel/scrollView/goRecordInfo#2/btn_Tongyi", "wait 0.5");
            // The two approvals admit robots 1005 and 1004, both at rank 3.
            Assert.Equal(new[] { "tester:1", "Robot 1005:3", "Robot 1004:3" }, Members());

            town.Run("click SocietyPanel/showTheSociety/Grid_Member/memberItem#2", "wait 0.1", "click SocietyPanel/showTheSociety/memberTip/btn_GuanWeiUp", "wait 0.5");
            town.Run("click SocietyPanel/showTheSociety/Grid_Member/memberItem#3", "wait 0.1", "click SocietyPanel/showTheSociety/memberTip/btn_TiRen", "wait 0.5");
            // Row 2, robot 1005, was promoted from rank 3 to 2. Row 3, robot 1004, was kicked.
            Assert.Equal(new[] { "tester:1", "Robot 1005:2" }, Members());

            town.Run("click SocietyPanel/showTheSociety/Btn_Mail", "wait 0.1", "type SocietyPanel/showTheSociety/mailPanel/InputTitle Meet",
                "type SocietyPanel/showTheSociety/mailPanel/InputContent At the tower", "click SocietyPanel/showTheSociety/mailPanel/Btn_Ok", "wait 0.5");
            // Single also proves exactly one mail was stored on the server.
            Assert.Equal("At the tower", server.Account.Mails.Single().Content);

            // The leader cannot quit a guild that has members.
            town.Run("click SocietyPanel/showTheSociety/Btn_Quit", "wait 0.1", "click SocietyPanel/showTheSociety/quitTip/btn_OK", "wait 0.5");
            // The quit refusal must be the only refusal recorded during the whole test.
            Assert.Equal(new[] { RetCode.GUILD_CAN_NOT_OPERATE_LEADER }, town.Refused);
        }

        [Fact]
        public void ARobotGuildTakesTheCharacterAtOnceAndLetsItGo()
        {
            town.Run("click Lobby18", "wait 0.5", "click joinTheSociety/Btn_Check", "wait 0.3");
            Assert.Equal("[Dawn]", JobTown.Label("checkTheSociety/grid/societyInfo(Clone)/Lbl_Name"));
            town.Run("click checkTheSociety/grid/societyInfo(Clone)/Btn_Application", "wait 0.5");
            // Applying to Dawn admits the character at once at rank 3, with no approval step.
            Assert.Equal(new[] { "Robot 1001:1", "Robot 1002:3", "tester:3" }, Members());
            Assert.Equal("Dawn", server.Account.Character.GuildName);
            town.Run("click SocietyPanel/showTheSociety/Btn_Quit", "wait 0.1", "click SocietyPanel/showTheSociety/quitTip/btn_OK", "wait 0.5");
            // After quitting, the server's GuildId is 0, and nothing was refused along the way.
            Assert.Equal(0, server.Account.Character.GuildId);
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void TheServerRefusesWhatTheGuildRulesForbid()
        {
            // The handlers return either a reply or a Failure; casting to Failure makes an
            // accepted request fail the test.
            Assert.Equal(RetCode.GUILD_NAME_USED, ((Failure)Guilds.Create(server, new C2SGuildCreate { guild_name = "Dawn" })).RetCode);
            // A 15-character name is refused as too long.
            Assert.Equal(RetCode.GUILD_NAME_TOO_LANG, ((Failure)Guilds.Create(server, new C2SGuildCreate { guild_name = new string('x', 15) })).RetCode);
            Guild dawn = server.Account.Guilds.Guilds.Single();
            dawn.LimitLevel = 6; // the character is level 5
            Assert.Equal(RetCode.GUILD_LEVEL_LACK, ((Failure)Guilds.Apply(server, new C2SGuildApply { guild_id = dawn.Id })).RetCode);

            Assert.NotNull(Guilds.Create(server, new C2SGuildCreate { guild_name = "Ember" }) as S2CGuildCreate);
            // Creating Ember put the character in a guild, so applying to Dawn is now refused,
            // even though the level limit was also unmet.
            Assert.Equal(RetCode.GUILD_PLAYER_ALREADY_JOIN_OTHRE, ((Failure)Guilds.Apply(server, new C2SGuildApply { guild_id = dawn.Id })).RetCode);
            // Robot 1003's application to Ember is approved; the reply is not checked.
            Guilds.Approve(server, new C2SGuildApplyApproval { apply_id = 1003, approval = 1 });
            // The leader's rank is not changed; a robot of another guild never applied here.
            Assert.Equal(RetCode.GUILD_CAN_NOT_OPERATE_LEADER, ((Failure)Guilds.ChangeRank(server, new C2SGuildChangeRank { player_id = server.Account.Character.Id, newRank = 3 })).RetCode);
            // Robot 1001 belongs to Dawn and has no application to Ember.
            Assert.Equal(RetCode.GUILD_NO_APPLY_LOG, ((Failure)Guilds.Approve(server, new C2SGuildApplyApproval { apply_id = 1001, approval = 1 })).RetCode);

            // Three guild mails a day; worship as the VIP row allows (VIP 0: one a day, 2000 coins).
            for (int i = 0; i < 3; i++)
                Guilds.SendMail(server, new C2SGuildSendMail { title = "t", content = "c" });
            // Three mails fit the daily count, so the fourth is refused.
            Assert.Equal(RetCode.GUILD_SEND_MAIL_CNT_LACK, ((Failure)Guilds.SendMail(server, new C2SGuildSendMail { title = "t", content = "c" })).RetCode);
            server.Account.Character.Coins = 2000;
            Assert.IsType<S2CGuildWorship>(Guilds.Worship(server, new C2SGuildWorship { player_id = 1003 }));
            // One worship costs exactly the 2000 coins given, leaving 0.
            Assert.Equal(0, server.Account.Character.Coins);
            Assert.Equal(RetCode.GUILD_WORSHIP_CNT_LACK, ((Failure)Guilds.Worship(server, new C2SGuildWorship { player_id = 1003 })).RetCode);
            // Worshipping the character's own id is refused.
            Assert.Equal(RetCode.GUILD_CAN_NOT_WORSHIP_SELF, ((Failure)Guilds.Worship(server, new C2SGuildWorship { player_id = server.Account.Character.Id })).RetCode);
        }
    }
}

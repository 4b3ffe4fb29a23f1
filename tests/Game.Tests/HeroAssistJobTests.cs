using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.assist;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The hero assist job in the launcher's loop against the server stand-in, by clicks from the
    // main town: the knight 1901 and his assisting hero, the squire 1902, are recruited from their
    // soul stones in the tavern, then the favour gifts of the bag raise the knight's favour by the
    // gift's Items value, a level each Liking exp.
    public class HeroAssistJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public HeroAssistJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            foreach ((int template, int count) in new[] { (11031901, 10), (11031902, 10), (11060001, 3), (11060002, 2) })
                account.Items.Add(new Item { Id = account.NewId(), TemplateId = template, Count = count });
            town = new JobTown(server, true);
            town.Loopback<C2SAssistUpFavor>(ClientNetEvent.C2SAssistUpFavor);
            town.Loopback<C2SHechengHero>(ClientNetEvent.C2SHechengHero);
            Character ch = account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1, mIcon = "1" };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            town.Ask(ClientNetEvent.C2SListHero, new C2SListHero());
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        /// <summary>The float tips showing.</summary>
        static IEnumerable<string> Tips() => UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Lab_Msg" && l.gameObject.activeInHierarchy).Select(l => l.text);

        [Fact]
        public void AGiftFromTheBagRaisesTheHerosFavourByItsValue()
        {
            town.Run("click hero_btn", "wait 0.5", "click noHasHeroTab", "wait 0.5", "click combine1901", "wait 0.5", "click combine1902", "wait 0.5");
            Assert.Equal(3, NetData.mHeroInfoList.Count);
            // The bag's small gift (its second item, after the big one), used: the assist screen.
            town.Run("click heroTavernPanelClose", "wait 0.5", "click bag_btn", "wait 0.5", "click scrollView/ItemBox#2", "wait 0.3", "click itemDetail/using_btn", "wait 0.5");
            Assert.Equal(("1", "0/100"), (Label("AssistBox#1/Lab_FavorLv"), Label("AssistBox#1/Lab_Progress")));
            town.Run("click AssistBox#1/Spr_ClickMask", "wait 0.3");
            Assert.Equal(("1", "40/100"), (Label("AssistBox#1/Lab_FavorLv"), Label("AssistBox#1/Lab_Progress"))); // Items value 40
            town.Run("click AssistBox#1/Spr_ClickMask", "click AssistBox#1/Spr_ClickMask", "wait 0.3");
            Assert.Equal(("2", "20/200"), (Label("AssistBox#1/Lab_FavorLv"), Label("AssistBox#1/Lab_Progress"))); // Liking 1: 100 a level
            Assert.Equal(2, Singleton<PlayerCore>.Instance.FindHeroCore(1901).mFavorLevel); // what the battles read
            Assert.Equal(0, Heroes.Count(server.Account, 11060001));

            // The gifts are gone: a fourth press is refused on the screen and sends nothing.
            town.Run("click AssistBox#1/Spr_ClickMask", "wait 0.3");
            Assert.Contains("[ffff00]Not enough items[-]", Tips());
            Assert.Equal("20/200", Label("AssistBox#1/Lab_Progress"));
            Assert.Empty(town.Refused);

            // The knight's page: a finger held on his assisting hero shows the assist tips.
            town.Run("click HeroAssistPanel/Btn_Close", "wait 0.5", "click hero_btn", "wait 0.5", "click HeroOwnContent_1901/HeroBox", "wait 0.5",
                "press Obj_Assist/HeroBox", "wait 0.5");
            AssistTips tips = UnityEngine.Object.FindObjectsOfType<AssistTips>().Single();
            Assert.Equal(("2", "50%"), (tips.Lab_FavorLv.text, tips.Lab_Active.text)); // Liking 2's probability
            town.Run("release");
        }

        [Fact]
        public void FavourRisesALikingLevelEachExpAndTheServerRefusesWhatTheRulesDo()
        {
            server.Account.Heroes.Add(Heroes.NewHero(server, 1901));
            server.Account.Heroes.Add(Heroes.NewHero(server, 1902));
            Account account = server.Account;
            object Up(int hero, int item, int count) => Assist.UpFavor(server, new C2SAssistUpFavor { hero_id = hero, item_id = item, item_cnt = count });
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;

            account.Items.First(i => i.TemplateId == 11060002).Count = 5;
            S2CAssistUpFavor reply = Assert.IsType<S2CAssistUpFavor>(Up(1901, 11060002, 5));
            // 5 x 70 = 350: level 1 needs 100, level 2 needs 200, level 3 is the top (exp 0).
            Assert.Equal((3, 50), (reply.favor_level, reply.favor_level_exp));
            Assert.Equal((3, 50, 0), (account.Heroes[1].FavorLevel, account.Heroes[1].FavorLevelExp, Heroes.Count(account, 11060002)));

            Assert.Equal(RetCode.ASSIST_OVER_MAX_FAVOR_LEV, Refusal(Up(1901, 11060001, 1)));
            Assert.Equal(RetCode.ASSIST_ITEM_LACK, Refusal(Up(1902, 11060001, 4)));
            Assert.Equal(RetCode.ASSIST_ITEM_LACK, Refusal(Up(1902, 11060002, 1)));
            Assert.Equal(RetCode.ASSIST_NO_ITEM, Refusal(Up(1902, 11050012, 1)));
            Assert.Equal(RetCode.ASSIST_PARAM_ERROR, Refusal(Up(1902, 11060001, 0)));
            Assert.Equal(RetCode.ASSIST_NOT_EXIST, Refusal(Up(1004, 11060001, 1))); // no helpid
            Assert.Equal(RetCode.ASSIST_NO_HERO, Refusal(Up(2006, 11060001, 1)));
            account.Heroes.RemoveAt(1);
            Assert.Equal(RetCode.ASSIST_NOT_EXIST, Refusal(Up(1902, 11060001, 1))); // 1901 no longer held
            Assert.Equal(3, Heroes.Count(account, 11060001));
        }
    }
}

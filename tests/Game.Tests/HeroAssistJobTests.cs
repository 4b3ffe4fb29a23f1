using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.assist;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The hero assist job in the launcher's loop against the server stand-in: the knight 1901 and
    // his assisting hero, the squire 1902, are recruited from their soul stones, then favour gifts
    // from the bag raise the knight's favour by the gift's Items value, a level each Liking exp.
    // The town's part is played here as in HeroesJobTests: the base info, bag and hero list come
    // from the server, and the requests of the screens go to it on a game socket.
    public class HeroAssistJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        readonly Launcher.Commands commands;

        public HeroAssistJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            Bag(11031901, 10);
            Bag(11031902, 10);
            Bag(11060001, 3);
            Bag(11060002, 2);
            town = new JobTown(server, false);
            commands = town.Commands;
            town.Loopback<C2SAssistUpFavor>(ClientNetEvent.C2SAssistUpFavor);
            town.Loopback<C2SHechengHero>(ClientNetEvent.C2SHechengHero);
        }

        void Bag(int template, int count) => server.Account.Items.Add(new Item { Id = server.Account.NewId(), TemplateId = template, Count = count });

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        /// <summary>
        /// What the town keeps of the login (the server chosen) and the base info, then the bag and
        /// the heroes from the server.
        /// </summary>
        void EnterTown()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGuildID = -1 };
            NetData.mLoginInfo.curGameServerInfo = new game.module.user.S2CServerList.ServerInfoBean { id = Server.GameServerId, ip_addr = Server.Address, port = server.GamePort };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            town.Ask(ClientNetEvent.C2SListHero, new C2SListHero());
        }

        static GameObject Icon(string sprite)
        {
            return UnityEngine.Object.FindObjectsOfType<UISprite>().First(s => s.name == "Spr_Icon" && s.spriteName == sprite && s.gameObject.activeInHierarchy).transform.parent.gameObject;
        }

        static AssistBox Box(int hero)
        {
            return UnityEngine.Object.FindObjectsOfType<AssistBox>().First(b => b.gameObject.activeInHierarchy && b.HeroBox.HeroId == hero);
        }

        [Fact]
        public void AGiftFromTheBagRaisesTheHerosFavourByItsValue()
        {
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            commands.Run("wait 0.5");
            // The main town's hero button: the knight and the squire are recruited from their soul
            // stones (the not-owned tab, picked as the panel does: a blank prefab's tab takes no click).
            Assert.True(commands.Run("click hero_btn"));
            commands.Run("wait 0.5");
            Launcher.Commands.Find("heroListContent", out _).GetComponent<HeroListContent>().SelectTabMenu(4);
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click combine1901"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click combine1902"));
            commands.Run("wait 0.5");
            Assert.Equal(3, NetData.mHeroInfoList.Count);
            Assert.True(commands.Run("click heroTavernPanelClose"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click bag_btn"));
            commands.Run("wait 0.5");
            Assert.True(UICamera.Click(Icon("11060001")));
            commands.Run("wait 0.3");
            Assert.True(commands.Run("click itemDetail/using_btn"));
            commands.Run("wait 0.5");
            AssistBox knight = Box(1901);
            Assert.Equal(("1", "0/100"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text));

            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Equal(("1", "40/100"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text)); // Items value 40
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Equal(("2", "20/200"), (knight.Lab_FavorLv.text, knight.Lab_Progress.text)); // Liking 1: 100 a level
            Assert.Equal(2, Singleton<PlayerCore>.Instance.FindHeroCore(1901).mFavorLevel); // what the battles read
            Assert.Equal(0, Heroes.Count(server.Account, 11060001));

            // The gifts are gone: a fourth press is refused on the screen and sends nothing.
            Assert.True(UICamera.Click(knight.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Contains("[ffff00]Not enough items[-]", Tips());
            Assert.Equal("20/200", knight.Lab_Progress.text);
            Assert.Empty(town.Refused);

            // The knight's page from the tavern: holding his assisting hero shows the assist tips.
            Assert.True(commands.Run("click HeroAssistPanel/Btn_Close"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click hero_btn"));
            commands.Run("wait 0.5");
            Assert.True(commands.Run("click HeroOwnContent_1901/HeroBox"));
            commands.Run("wait 0.5");
            UICamera.Notify(Launcher.Commands.Find("Obj_Assist/HeroBox", out _), "OnPress", true);
            commands.Run("wait 0.5");
            AssistTips tips = UnityEngine.Object.FindObjectsOfType<AssistTips>().Single();
            Assert.Equal(("2", "50%"), (tips.Lab_FavorLv.text, tips.Lab_Active.text)); // Liking 2's probability
            Assert.DoesNotContain(EngineHost.Exceptions, e => e.StackTrace.Contains("Assist"));
        }

        /// <summary>The knight and the squire, as the tavern recruits them.</summary>
        void Recruit()
        {
            server.Account.Heroes.Add(Heroes.NewHero(server, 1901));
            server.Account.Heroes.Add(Heroes.NewHero(server, 1902));
        }

        [Fact]
        public void AHeroAtTheTopFavourLevelTakesNoGift()
        {
            Recruit();
            server.Account.Heroes[2].FavorLevel = 3; // Liking 3: exp 0, the top
            EnterTown();
            Singleton<GameStatus>.Instance.Go(PartType.Bag);
            commands.Run("wait 0.5");
            Assert.True(UICamera.Click(Icon("11060001")));
            commands.Run("wait 0.3");
            Assert.True(commands.Run("click itemDetail/using_btn"));
            commands.Run("wait 0.5");
            AssistBox squire = Box(1902);
            Assert.Equal(("3", "Max level"), (squire.Lab_FavorLv.text, squire.Lab_Progress.text));
            Assert.True(UICamera.Click(squire.Spr_ClickMask.gameObject));
            commands.Run("wait 0.3");
            Assert.Contains("[ffff00]Favour is at its top level[-]", Tips());
            Assert.Equal(3, Heroes.Count(server.Account, 11060001)); // nothing was sent
        }

        /// <summary>The float tips showing.</summary>
        static IEnumerable<string> Tips() => UnityEngine.Object.FindObjectsOfType<UILabel>().Where(l => l.name == "Lab_Msg" && l.gameObject.activeInHierarchy).Select(l => l.text);

        [Fact]
        public void FavourRisesALikingLevelEachExpAndTheServerRefusesWhatTheRulesDo()
        {
            Recruit();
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

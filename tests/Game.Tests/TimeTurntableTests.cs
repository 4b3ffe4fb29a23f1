using System;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.equip;
using game.module.question;
using lion.netty4.proto;
using UnityEngine;
using Xunit;
using static Game.Tests.JobTown;

namespace Game.Tests
{
    // The time turntable in the launcher's loop against the server stand-in: from the town's
    // turntable building, the green wheel's free single summon, then a paid one; the hero stone
    // drawn becomes the hero (or its soul items once owned), and the hero joins the tavern's list.
    public class TimeTurntableTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        long now = 1000000 * 86400L + 3600;

        public TimeTurntableTests()
        {
            TimeTurntable.Now = () => now;
            // Each draw takes the last row of its wheel's pool: the green wheel's stone of hero 1005.
            TimeTurntable.Roll = n => n - 1;
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Level = 5, Coins = 3000, Diamond = 300 };
            account.Heroes.Add(Heroes.NewHero(server, 1004));
            town = new JobTown(server, true);
            town.Loopback<C2SOpenBoxPanel>(ClientNetEvent.C2SOpenBoxPanel);
            town.Loopback<C2SBoxKnock>(ClientNetEvent.C2SBoxKnock);
            town.Loopback<C2SUseItem>(ClientNetEvent.C2SUseItem);
            Character ch = account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mGold = ch.Coins, mDiamond = ch.Diamond, mGuildID = -1, mIcon = "1" };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListBagItems, new C2SListBagItems());
            town.Ask(ClientNetEvent.C2SListHero, new C2SListHero());
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the main town, as the start reaches it
            town.Run("wait 0.5");
        }

        public void Dispose()
        {
            town.Dispose();
            TimeTurntable.Now = Stamina.Now;
            TimeTurntable.Roll = n => System.Random.Shared.Next(n);
            server.Stop();
        }

        [Fact]
        public void TheGreenWheelsFreeAndPaidSummonsBringTheHeroIntoTheHeroList()
        {
            town.Run("click Lobby20", "wait 1", "click greenBall", "wait 1.5");
            Assert.Equal(Locallanguage.Get("sy_chest08"), Label("Lab_Money_0")); // today's first is free
            // The summoner calls, the hero stone becomes hero 1005, shown until its OK.
            town.Run("click greenPanel_sel", "wait 3", "click getHero_btn", "wait 2");
            Assert.Contains(NetData.mHeroInfoList, h => h.template_id == 1005);
            Assert.Equal("hero_1005", Launcher.Commands.Find("Grid_Boxs/HeroBox/Spr_Icon", out _).GetComponent<UISprite>().spriteName);
            Assert.Equal((3000, "2000"), (NetData.mPlayerData.mGold, Label("Lab_Money_0"))); // next free after Others 1140's ten minutes

            now += 60;
            town.Run("click CallResultPanel/Btn_Summon", "wait 4", "click getHero_btn", "wait 2");
            Assert.Equal(1000, NetData.mPlayerData.mGold); // Others 1110
            Assert.Equal(5, Heroes.Count(server.Account, 11030003)); // 1005 owned: five of its soul a star
            // Back on the wheel, paid again with 1000 gold: the client's tip, nothing asked.
            town.Run("click back_btn", "wait 1", "click greenPanel_sel", "wait 1");
            Assert.Equal(1000, server.Account.Character.Coins);
            Assert.Empty(town.Refused);

            town.Run("click back_btn", "wait 1", "click hero_btn", "wait 1");
            Assert.NotNull(Launcher.Commands.Find("HeroOwnContent_1005", out _));
        }

        [Fact]
        public void FreeDrawsWaitTheirIntervalAndPaidOnesTheirPriceAndThePurpleWheelItsShownHero()
        {
            Character ch = server.Account.Character;
            C2SBoxKnock one = new C2SBoxKnock { type = 1 };
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, one)); // free
            now += 599;
            ch.Coins = 1999;
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_COINS, Assert.IsType<Failure>(TimeTurntable.Knock(server, one)).RetCode);
            now += 1; // Others 1140: ten minutes
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, one));
            Assert.Equal(1999, ch.Coins);
            S2COpenBoxPanel panel = (S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server);
            Assert.Equal((2, 0, 0), (panel.today_free_normal_count, panel.normal_elapse_time, panel.today_free_gold_count));
            Assert.Equal(new[] { 1005, 1201, 1202 }, panel.future_hero_id);
            // Blue: one free a day (Others 1180), ten for Others 1170 diamonds; no thirty.
            Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2 }));
            ch.Diamond = 279; // Others 1160: 280
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_DIAMOND, Assert.IsType<Failure>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2 })).RetCode);
            Assert.Equal(RetCode.BOX_WRONG_KEY_TYPE, Assert.IsType<Failure>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2, isTen = true, tenCount = 3 })).RetCode);
            ch.Diamond = 2500;
            Assert.Equal(10, Assert.IsType<S2CBoxKnock>(TimeTurntable.Knock(server, new C2SBoxKnock { type = 2, isTen = true, tenCount = 1 })).item_info.Count);
            Assert.Equal(0, ch.Diamond);

            // Purple: a hero other than the first shown has changed; the first costs Others 1200.
            Assert.True(((S2CBoxFutureKnock)TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1201 })).hero_changed);
            Assert.Equal(RetCode.BOX_NOT_ENOUGH_DIAMOND, Assert.IsType<Failure>(TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1005 })).RetCode);
            ch.Diamond = 1000;
            Assert.Equal(11110001, Assert.Single(((S2CBoxFutureKnock)TimeTurntable.FutureKnock(server, new C2SBoxFutureKnock { pos1_hero_id = 1005 })).hero_stone_id));
            Assert.Equal(new[] { 1201, 1202, 1005 }, ((S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server)).future_hero_id);

            // The next day the free draws come back.
            now += 86400;
            Assert.Equal(0, ((S2COpenBoxPanel)TimeTurntable.OpenBoxPanel(server)).today_free_normal_count);
        }
    }
}

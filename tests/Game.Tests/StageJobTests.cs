using System;
using System.IO;
using System.Linq;
using GameServer;
using game.module.battle;
using game.module.equip;
using game.module.question;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    using StageType = game.module.battle.StageType;

    // The stages job in the launcher's loop against the server stand-in: world map, chapter 1's stage
    // map, stage 10101's summary, two heroes chosen, the battle started and won, its rewards by the
    // Stage row; then a sweep of the cleared stage, the chapter's first star box, and a refused sweep
    // of the next stage, not cleared.
    // The start does not reach the main town yet, so the town's part is played here as in
    // HeroesJobTests: each request the screens send goes to the server on a game socket, its reply
    // and pushes handed to the client as its dispatcher would. The launcher builds no battle scene
    // (dynamicLoad) yet, so the battle's end is sent as OrcUiManager.uiWin sends it.
    public class StageJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        readonly Launcher.Commands commands;

        public StageJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", Strength = 60, StrengthTime = Stamina.Now(), Icon = server.Tables.FirstId("BaseHeadCircle") };
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1001));
            account.Heroes.Add(GameServer.Handlers.Heroes.NewHero(server, 1002));
            town = new JobTown(server, false);
            commands = town.Commands;
            town.Loopback<C2SMapList>(ClientNetEvent.C2SMapList);
            town.Loopback<C2SStartStageBattle>(ClientNetEvent.C2SStartStageBattle);
            town.Loopback<C2SEndStage>(ClientNetEvent.C2SEndStage);
            town.Loopback<C2SSweepStage>(ClientNetEvent.C2SSweepStage);
            town.Loopback<C2SOpenStageBox>(ClientNetEvent.C2SOpenStageBox);
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        void Click(string path)
        {
            Assert.True(commands.Run("click " + path), town.Output.ToString());
            commands.Run("wait 0.5");
        }

        /// <summary>The main town's battle button: the world map, then chapter 1's stage map.</summary>
        void OpenMap()
        {
            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
            Singleton<GameStatus>.Instance.Go(PartType.WorldMap);
            commands.Run("wait 0.5");
            Click("map0");
        }

        /// <summary>A stage button's summary on chapter 1's stage map.</summary>
        void OpenStage(int index)
        {
            OpenMap();
            Transform buttons = Launcher.Commands.Find("StageMapPanel/Obj_Map", out _).transform;
            Assert.True(UICamera.Click(buttons.Cast<Transform>().Where(t => t.gameObject.activeInHierarchy).ElementAt(index).gameObject));
            commands.Run("wait 0.5");
        }

        [Fact]
        public void AStageWonPaysItsRowItsStarsOpenABoxAndOnlyAThreeStarStageIsSwept()
        {
            // What the town keeps of the base info, then the heroes and the map list from the server.
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mEnergy = ch.Strength, mIcon = ch.Icon.ToString(), mGuildID = -1 };
            Singleton<PlayerCore>.Instance.InitHeroConfig();
            town.Ask(ClientNetEvent.C2SListHero, new C2SListHero());
            town.Ask(ClientNetEvent.C2SMapList, new C2SMapList());

            OpenStage(0);
            Assert.Equal("6", Launcher.Commands.Find("BattleSummaryPanel/Lab_Tili", out _).GetComponent<UILabel>().text);
            Click("fight_btn");
            Click("hero_1001");
            Click("hero_1002");
            Click("sel_hero_ok_btn");
            Assert.Equal(10101, SingletonUnity<LongExistManager>.Instance.getStageId());
            Assert.Equal(new[] { 2001, 2002 }, Singleton<WorldCore>.Instance.CurrentRewardItemList.Select(i => i.template_id));

            Singleton<WorldCore>.Instance.SendEndBattle(3, true);
            commands.Run("wait 0.5");
            // Stage 10101: 6 stamina, 100 gold and the first clear's 2001 x2, 2002 x3.
            Assert.Equal((54, 100), (ch.Strength, ch.Coins));
            Assert.Equal((54, 100), (NetData.mPlayerData.mEnergy, NetData.mPlayerData.mGold));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2002).Count);
            Assert.Equal(3, Singleton<WorldCore>.Instance.GetStageInfoById(10101).Stars);
            Click("bat0ver_btn");

            OpenStage(0);
            Click("Btn_Sweep");
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
            Assert.Equal(3, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // Chapter 1's first star box (Map 101: two stars, Award 1: 2001 x2).
            OpenMap();
            Click("StageMapPanel/0_");
            commands.Run("wait 1.5");
            Assert.True(server.Account.Chapters[StageType.STAGE_TYPE_NORMAL][0].BoxAward[0]);
            Assert.Equal(5, server.Account.Items.Single(i => i.TemplateId == 2001).Count);

            // The next stage is open but not cleared: the server refuses its sweep.
            StringWriter log = new StringWriter();
            server.Log = log;
            OpenStage(1);
            Click("Btn_Sweep");
            Assert.Contains("-> S2CSweepStage ret_code " + (int)lion.netty4.proto.RetCode.STAGE_SWEEP_NOT_3_STAR, log.ToString());
            Assert.Equal((48, 200), (ch.Strength, ch.Coins));
        }
    }
}

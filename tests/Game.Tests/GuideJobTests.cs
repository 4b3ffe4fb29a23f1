using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.battle;
using game.module.question;
using game.module.task;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guide in the launcher's loop against the server stand-in: the town's forced guide (Guide
    // row 1) leads to the world map by taps; a level reached shows what it opens (the function
    // notice) and its level guide (row 2, the society building) or its feature guide (row 104,
    // pushed once); each step is saved on the server, so a finished guide is gone at a new login.
    public class GuideJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        JobTown town;
        Action removeList;

        public GuideJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", NewGuideStep = 1, GuideDone = 0, LevelExp = 60 };
        }

        public void Dispose()
        {
            removeList?.Invoke();
            town?.Dispose();
            server.Stop();
        }

        /// <summary>A login: the first scene, what S2CEnterGame and the base info set up, then the town.</summary>
        void Login()
        {
            removeList?.Invoke();
            town?.Dispose();
            town = new JobTown(server, true);
            town.Loopback<C2SNewGuideAdvance>(ClientNetEvent.C2SNewGuideAdvance);
            town.Loopback<C2SSaveGuideNovice>(ClientNetEvent.C2SSaveGuideNovice);
            town.Loopback<C2SSaveGuideSubStep>(ClientNetEvent.C2SSaveGuideSubStep);
            town.Loopback<C2SMapList>(ClientNetEvent.C2SMapList);
            town.Loopback<C2SGetAward>(ClientNetEvent.C2SGetAward);
            town.Loopback<C2SReadNewTaskMsg>(ClientNetEvent.C2SReadNewTaskMsg);
            Callback list = () => town.Ask(ClientNetEvent.C2SListTask, new C2SListTask());
            Messenger.AddListener(ClientNetEvent.C2SListTask.ToString(), list);
            removeList = () => Messenger.RemoveListener(ClientNetEvent.C2SListTask.ToString(), list);
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mExp = ch.LevelExp, mGuildID = ch.NewGuideStep, SpecialGuildList = new List<int>(ch.GuideNovice) };
            Singleton<ModuleGuideManager>.Instance.isEnterGame = true;
            Singleton<ModuleGuideCore>.Instance.Init();
            Singleton<ModuleGuideManager>.Instance.Init();
            town.Ask(ClientNetEvent.C2SMapList, new C2SMapList()); // on which the town opens
            town.Run("wait 1");
        }

        /// <summary>A finished task's award claimed in the task panel, by taps from the town.</summary>
        void Claim(int task, int progress)
        {
            Tasks.Open(server).First(t => t.TaskId == task).Progress = progress;
            town.Run("click task_btn", "wait 0.5", "click m_pGrid/0", "wait 0.3", "click taskAward_Btn", "wait 0.5");
        }

        static string Tip() => UnityEngine.Object.FindObjectsOfType<ModuleGuideMaskScrip>().Where(m => m.gameObject.activeInHierarchy).Select(m => m.tipText.text).SingleOrDefault();

        static bool Guided(string building) => GameObject.Find(building).GetComponent<BtnGuide3D>() != null;

        [Fact]
        public void TheGuideLeadsByTapsAndALevelReachedShowsItsNoticeAndGuide()
        {
            Character ch = server.Account.Character;
            Login();
            Assert.Equal("Tap here to march out", Tip());
            town.Run("click gotobattlemap_btn", "wait 1");
            Assert.Equal("Choose the first chapter", Tip());
            town.Run("click map0", "wait 1");
            Assert.Null(Tip());
            Assert.Equal((-1, 1), (ch.NewGuideStep, ch.GuideDone)); // level 2's guide waits
            Assert.Equal(-1, NetData.mPlayerData.mGuildID);

            // A task's 50 experience: level 2, which opens the society (its notice, then its guide).
            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // back to the town
            town.Run("wait 1");
            Claim(3101, 3);
            Assert.Equal((2, 2), (ch.Level, ch.NewGuideStep));
            Assert.Equal("You reached level 2", JobTown.Label("UnclockFunctionContent/Lab_Lv"));
            Assert.Equal("Func_Society", Launcher.Commands.Find("FuncBuildUnLock(Clone)/Spr_FuncUnLock", out _).GetComponent<UISprite>().spriteName);
            town.Run("wait 3"); // the notice closes by itself, then the guide marks the building
            Assert.True(Guided("Lobby18"));
            Assert.NotNull(GameObject.Find("GuideMask3D(Clone)")); // the guide camera's mask over the town
            town.Run("click Lobby18", "wait 1");
            Assert.Equal(PartType.Society, Singleton<GameStatus>.Instance.Status);
            Assert.Equal((-1, 2), (ch.NewGuideStep, ch.GuideDone));
            Assert.Empty(town.Refused);

            // A new login: the finished guides don't come back. The character building opens at
            // level 3 (SystemModule), so its tap is refused with the module's level.
            Login();
            Assert.Null(Tip());
            Assert.False(Guided("Lobby18"));
            town.Run("click Lobby2", "wait 0.5");
            Assert.Contains(UnityEngine.Object.FindObjectsOfType<UILabel>(), l => l.name == "Lab_Msg" && l.text == "Character opens at level 3");
            Assert.Null(Singleton<BacktrackManager>.Instance.GetModuleStatus(PartType.Home)); // not entered
        }

        [Fact]
        public void AClickOnAnOpenedFunctionClosesItsNotice()
        {
            Character ch = server.Account.Character;
            (ch.NewGuideStep, ch.GuideDone) = (-1, 1); // the town's guide done, as the first fact leaves it
            Login();
            Claim(3101, 3);
            Assert.True(ReconnectJobTests.Shown("UnclockFunctionContent/Lab_Lv"));
            town.Run("click FuncBuildUnLock(Clone)", "wait 0.3");
            Assert.False(ReconnectJobTests.Shown("UnclockFunctionContent/Lab_Lv"));
        }

        [Fact]
        public void EachGuideOpensAtItsLevelAndAFeatureGuideOnlyOnce()
        {
            // The main line goes on at once to a row whose level is reached, and ends with the last
            // main row (104 is a feature guide, not the next step).
            Character ch = server.Account.Character;
            ch.Level = 2;
            Assert.Equal(2, Guide.Advance(server).new_guide_step);
            Assert.Equal(-1, Guide.Advance(server).new_guide_step);
            Assert.Equal(-1, Guide.Advance(server).new_guide_step); // none under way
            Assert.Equal(2, ch.GuideDone);

            // Level 3 (Exp row 2: 200) pushes the feature guide 104, which the client saves as
            // seen and shows on the character building; a tap there finishes it.
            ch.LevelExp = 150;
            Login();
            Claim(3101, 3);
            Assert.Equal((3, 0), (ch.Level, ch.LevelExp));
            Assert.Equal(104, NetData.mPlayerData.mGuildID);
            Assert.Contains(104, ch.GuideNovice);
            town.Run("wait 3");
            Assert.True(Guided("Lobby2"));
            town.Run("click Lobby2", "wait 1");
            Assert.Equal(PartType.Home, Singleton<GameStatus>.Instance.Status);
            Assert.Equal(-1, NetData.mPlayerData.mGuildID);

            // Seen once, it is not pushed again at the next level.
            ch.LevelExp = 290;
            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            town.Run("wait 1");
            Claim(3301, 2);
            Assert.Equal(4, ch.Level);
            Assert.Equal(-1, NetData.mPlayerData.mGuildID);
            Assert.False(Guided("Lobby2"));
            Assert.Empty(town.Refused);
        }
    }
}

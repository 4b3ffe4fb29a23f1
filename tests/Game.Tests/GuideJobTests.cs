using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.question;
using game.module.battle;
using game.module.task;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The guide in the launcher's loop against the server stand-in: the town's forced guide (Guide
    // row 1) leads to the world map by taps; a level reached shows what it opens (the function
    // notice) and its level guide (row 2, the society building), each step saved on the server.
    public class GuideJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public GuideJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester", NewGuideStep = 1, GuideDone = 0, LevelExp = 60 };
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
        }

        readonly Action removeList;

        public void Dispose()
        {
            removeList();
            town.Dispose();
            server.Stop();
        }

        /// <summary>What S2CEnterGame and the base info set up, then the town.</summary>
        void Enter()
        {
            Character ch = server.Account.Character;
            NetData.mPlayerData = new PlayerData { mID = ch.Id, mName = ch.Name, mLevel = ch.Level, mExp = ch.LevelExp, mGuildID = ch.NewGuideStep, SpecialGuildList = new List<int>(ch.GuideNovice) };
            NetData.mLoginInfo.curGameServerInfo = new game.module.user.S2CServerList.ServerInfoBean { id = Server.GameServerId, ip_addr = Server.Address, port = server.GamePort };
            Singleton<ModuleGuideManager>.Instance.isEnterGame = true;
            Singleton<ModuleGuideCore>.Instance.Init();
            Singleton<ModuleGuideManager>.Instance.Init();
            town.Ask(ClientNetEvent.C2SMapList, new C2SMapList());
            town.Run("wait 1");
        }

        static string Tip() => UnityEngine.Object.FindObjectsOfType<ModuleGuideMaskScrip>().Where(m => m.gameObject.activeInHierarchy).Select(m => m.tipText.text).SingleOrDefault();

        [Fact]
        public void TheGuideLeadsByTapsAndALevelReachedShowsItsNoticeAndGuide()
        {
            Character ch = server.Account.Character;
            Enter();
            Assert.Equal("Tap here to march out", Tip());
            town.Run("click gotobattlemap_btn", "wait 1");
            Assert.Equal("Choose the first chapter", Tip());
            town.Run("click map0", "wait 1");
            Assert.Null(Tip());
            Assert.Equal((-1, 1), (ch.NewGuideStep, ch.GuideDone)); // level 2's guide waits
            Assert.Equal(-1, NetData.mPlayerData.mGuildID);

            // A task's 50 experience: level 2, which opens the society (notice, then its guide).
            Tasks.Open(server).First(t => t.TaskId == 3101).Progress = 3;
            Singleton<BacktrackManager>.Instance.ClearStack(PartType.NULL);
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // back to the town
            town.Run("wait 1", "click task_btn", "wait 0.5", "click m_pGrid/0", "wait 0.3", "click taskAward_Btn", "wait 0.5");
            Assert.Equal((2, 2), (ch.Level, ch.NewGuideStep));
            Assert.Equal("You reached level 2", JobTown.Label("UnclockFunctionContent/Lab_Lv"));
            Assert.Equal("Func_Society", Launcher.Commands.Find("FuncBuildUnLock(Clone)/Spr_FuncUnLock", out _).GetComponent<UISprite>().spriteName);
            town.Run("wait 3");
            Assert.NotNull(GameObject.Find("Lobby18").GetComponent<BtnGuide3D>());
            town.Run("click Lobby18", "wait 1");
            Assert.Equal((-1, 2), (ch.NewGuideStep, ch.GuideDone));
            Assert.Empty(town.Refused);
        }
    }
}

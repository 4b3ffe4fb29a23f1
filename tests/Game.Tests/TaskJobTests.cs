using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using GameServer.Handlers;
using game.module.task;
using lion.netty4.proto;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    // The task job in the launcher's loop against the server stand-in: the town's task button asks
    // for the list and opens TaskPanel on its reply; choosing an unread task reads it, a finished
    // task's award (its Task row's reward) is taken and the row that follows it opens.
    public class TaskJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;
        // The frame loop reports a script's exception on the error console.
        readonly StringWriter errors = new StringWriter();
        readonly TextWriter stderr = Console.Error;

        public TaskJobTests()
        {
            Console.SetError(errors);
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            town = new JobTown(server, true);
            Callback list = () => town.Ask(ClientNetEvent.C2SListTask, new C2SListTask());
            Messenger.AddListener(ClientNetEvent.C2SListTask.ToString(), list);
            removeList = () => Messenger.RemoveListener(ClientNetEvent.C2SListTask.ToString(), list);
            town.Loopback<C2SReadNewTaskMsg>(ClientNetEvent.C2SReadNewTaskMsg);
            town.Loopback<C2SGetAward>(ClientNetEvent.C2SGetAward);
        }

        readonly Action removeList;

        public void Dispose()
        {
            removeList();
            town.Dispose();
            server.Stop();
            Console.SetError(stderr);
        }

        TaskRecord Task(int id) => Tasks.Open(server).First(t => t.TaskId == id);

        [Fact]
        public void AFinishedTasksAwardIsTakenAndTheNextTaskOpens()
        {
            Tasks.Open(server);
            Task(3101).Progress = 3; // finished: param1 3
            // What the town keeps of the base info.
            NetData.mPlayerData = new PlayerData { mID = server.Account.Character.Id, mName = "tester", mLevel = 1, mGuildID = -1 };
            Singleton<GameStatus>.Instance.Go(PartType.Lobby);
            // The tab of the finished task opens first; choosing its row reads it, and its button
            // claims. (The tabs' red points, m_phongdian, are the panel's prefab data, one per tab.)
            town.Run("wait 0.5", "click task_btn", "wait 0.5", "click m_pGrid/0", "wait 0.3");
            Assert.Equal(("First steps", "3/3"), (JobTown.Label("m_pGrid/0/taskDesLable"), JobTown.Label("TaskPanel/taskProgress")));
            Assert.True(Task(3101).IsRead);
            Assert.Equal("Claim", JobTown.Label("TaskPanel/getOrGo"));
            town.Run("click taskAward_Btn", "wait 0.5");
            Assert.True(Task(3101).Awarded);
            Assert.Equal(2, Heroes.Count(server.Account, 11050011));
            Assert.Equal(50, server.Account.Character.LevelExp);
            Assert.Contains(NetData.mTaskInfoList, t => t.task_id == 3102 && t.is_award == 0);
            Assert.DoesNotContain(NetData.mTaskInfoList, t => t.task_id == 3101);
            Assert.Empty(town.Refused);

            // An unfinished task's button goes to its screen instead (TaskModuleMap: condition 3, the
            // bag). The new task's push listed the tasks again: the types now in order 1, 2, 0.
            town.Run("click m_pDailyMusDo", "wait 0.3", "click m_pGrid/0", "wait 0.3");
            Assert.Equal(("Daily supplies", "0/2", "Go"), (JobTown.Label("m_pGrid/0/taskDesLable"), JobTown.Label("TaskPanel/taskProgress"), JobTown.Label("TaskPanel/getOrGo")));
            town.Run("click taskAward_Btn", "wait 0.5");
            Assert.Equal(PartType.Bag, Singleton<GameStatus>.Instance.Status);
            Assert.False(Task(3301).Awarded);
            Assert.DoesNotContain("at TaskTypeItem.", errors.ToString()); // the tabs' red points
        }

        [Fact]
        public void TheServerRefusesAnUnfinishedATakenAndAnUnknownTasksAward()
        {
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;
            object Get(int id, int type) => Tasks.GetAward(server, new C2SGetAward { task_id = id, task_type = type });
            Task(3101).Progress = 2;
            Assert.Equal(RetCode.TASK_NOT_FINISH, Refusal(Get(3101, 0)));
            Assert.Equal(RetCode.TASK_REQUEST_PARAM_ERROR, Refusal(Get(3102, 0))); // not open yet
            Assert.Equal(RetCode.TASK_REQUEST_PARAM_ERROR, Refusal(Get(3101, 1))); // not its type
            Task(3101).Progress = 3;
            Assert.Equal(3102, Assert.IsType<S2CGetAward>(Get(3101, 0)).taskInfoList.Single().task_id);
            Assert.Equal(RetCode.TASK_AWARD_GETTED, Refusal(Get(3101, 0)));
            Assert.DoesNotContain(((S2CListTask)Tasks.List(server)).taskInfoList, t => t.task_id == 3101);
        }
    }
}

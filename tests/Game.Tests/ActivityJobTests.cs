using System;
using GameServer;
using GameServer.Handlers;
using game.module.activity;
using lion.netty4.proto;
using Xunit;

namespace Game.Tests
{
    // The activities job in the launcher's loop against the server stand-in, with the server's
    // default activities: the town opens the activity panel; the level race's first award (30
    // diamonds) is taken, the mine is dug twice for them (10 and 20 diamonds) and a third time is
    // refused by the panel itself; the quiz takes a right, a wrong and a right answer (500 gold each
    // right one) and then its total award (three runes).
    public class ActivityJobTests : IDisposable
    {
        readonly Server server = Server.Start(0, 0);
        readonly JobTown town;

        public ActivityJobTests()
        {
            Account account = server.Account;
            account.Character = new Character { Id = account.NewId(), Name = "tester" };
            town = new JobTown(server, true);
            town.Loopback<C2SActivityList>(ClientNetEvent.C2SActivityList);
            town.Loopback<C2SActivityGetAward>(ClientNetEvent.C2SActivityGetAward);
            town.Loopback<C2SActivityAnswer>(ClientNetEvent.C2SActivityAnswer);
            town.Loopback<C2SActivityAnswerGetTotalAward>(ClientNetEvent.C2SActivityAnswerGetTotalAward);
            town.Loopback<C2SActivityCancelTip>(ClientNetEvent.C2SActivityCancelTip);
            // The client's player carries the same id as the server's character, so the client and
            // the server speak of the same player.
            NetData.mPlayerData = new PlayerData { mID = account.Character.Id, mName = "tester", mLevel = 1, mGuildID = -1 };
        }

        public void Dispose()
        {
            town.Dispose();
            server.Stop();
        }

        [Fact]
        public void AwardsTheMineAndTheQuizFromTheTown()
        {
            Character ch = server.Account.Character;
            Singleton<GameStatus>.Instance.Go(PartType.Lobby); // the town opens the activities itself
            // The town opens the panel on its own. It is closed and opened again by its button so
            // the button's path is the one tested.
            town.Run("wait 0.5", "click Prefab_OperationalActivityGrenaralPanel/Btn_Close", "wait 0.2", "click Operational_btn", "wait 0.5");
            Assert.Equal("Reach level 1 (now 1)", JobTown.Label("Prefab_OperationalActivityRewardItem#1/label_Condition"));
            town.Run("click Prefab_OperationalActivityRewardItem#1/button_Get", "wait 0.5", "click AwardListPanel/taskAwardOk_btn");
            Assert.NotNull(Launcher.Commands.Find("Prefab_OperationalActivityRewardItem#1/gameObject_Receive", out string _));
            Assert.Equal(30, ch.Diamond);

            town.Run("click gameObject_OperationalActivityItemPrefab#2/button_This", "wait 0.2");
            // The mine's first dig costs 10 diamonds, with all three digs left.
            Assert.Equal(("Mine", "10", "3/3"), (JobTown.Label("Prefab_OperationalActivityDescriptionItem/label_OperationalActivityName"), JobTown.Label("label_CostValue"), JobTown.Label("label_Number")));
            for (int dig = 0; dig < 2; dig++)
                town.Run("click Prefab_OperationalActivityDescriptionItem/button_Do", "wait 1.5", "click AwardListPanel/taskAwardOk_btn");
            Assert.Equal(("50", "1/3"), (JobTown.Label("label_CostValue"), JobTown.Label("label_Number")));
            // The 30 diamonds of the level award pay the digs of 10 and 20 and leave 0.
            Assert.Equal((0, 15), (ch.Diamond, Heroes.Count(server.Account, Activity.Ore)));
            // 50 diamonds with none left: the panel asks to recharge instead of digging.
            town.Run("click Prefab_OperationalActivityDescriptionItem/button_Do", "wait 1.5");
            Assert.Equal("50 diamonds short. Recharge?", JobTown.Label("AlertPanel/Lab_Msg"));
            town.Run("click AlertPanel/Btn_Cancel", "click Prefab_OperationalActivityGrenaralPanel/Btn_Close", "wait 0.2");
            // The refused third dig left the third mine tier untaken on the server.
            Assert.False(Activity.Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_MINE).awards[2].is_awarded);

            // The quiz: B is right, A wrong, A right; two right give the total award.
            town.Run("click activityContent/ActivityBtn#3", "wait 0.5");
            Assert.Equal("Which stone is the hardest?", JobTown.Label("Prefab_OperationalActivityAnswerPanel/label_Description"));
            // One answer is three steps: select the choice, confirm it, then wait for the reply.
            string[] Answer(int choice) => new[] { "click gameObject_AnswerSelectionPrefab#" + choice + "/button_Select", "click Prefab_OperationalActivityAnswerPanel/button_OK", "wait 0.5" };
            town.Run(Answer(2));
            town.Run("click AwardListPanel/taskAwardOk_btn");
            town.Run(Answer(1));
            Assert.Equal("Wrong answer", JobTown.Label("AlertPanel/Lab_Msg"));
            town.Run("click AlertPanel/Btn_Ok");
            town.Run(Answer(1));
            town.Run("click AwardListPanel/taskAwardOk_btn");
            // The answers given were B right, A wrong, A right: two right and one wrong.
            Assert.Equal(("2", "1"), (JobTown.Label("label_CorrectNumber"), JobTown.Label("label_WrongNumber")));
            town.Run("click button_CanReceiveTotalReward", "wait 0.5", "click AwardListPanel/taskAwardOk_btn");
            Assert.Equal("Total award taken", JobTown.Label("label_TotalRewardDescription"));
            // Two right answers at 500 gold each make 1000 coins, and the total award gives three
            // runes.
            Assert.Equal((1000, 3), (ch.Coins, Heroes.Count(server.Account, Activity.Rune)));
            Assert.False(Activity.Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER).has_tip);
            // No request reached the server and was refused: the third dig was stopped by the
            // panel before any request.
            Assert.Empty(town.Refused);
        }

        [Fact]
        public void EachAwardIsTakenOnceAndOnlyWhenItsRuleIsMet()
        {
            // These helpers call the server's handlers directly, with no client between.
            RetCode Refusal(object reply) => Assert.IsType<Failure>(reply).RetCode;
            object Get(ACTIVITY_TYPE type, int index) => Activity.GetAward(server, new C2SActivityGetAward { module_type = type, level_index = index });
            object Answer(int index, int choose) => Activity.Answer(server, new C2SActivityAnswer { answer_index = index, answer_choose = choose });
            const ACTIVITY_TYPE Level = ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL, Mine = ACTIVITY_TYPE.ACTIVITY_TYPE_MINE;
            Character ch = server.Account.Character;

            Assert.IsType<S2CActivityGetAward>(Get(Level, 0));
            Assert.Equal(RetCode.ACTIVITY_AWARD_ALREADY_GET, Refusal(Get(Level, 0)));
            Assert.Equal(RetCode.ACTIVITY_AWARD_CONDITION_NOT_REACH, Refusal(Get(Level, 1))); // level 5
            ch.Level = 5;
            Assert.Equal(5, Assert.IsType<S2CActivityLevelGoGetAward>(Activity.LevelGoGetAward(server, new C2SActivityLevelGoGetAward { level = 5 })).level);

            Assert.Equal(RetCode.ACTIVITY_PARAM_ERROR, Refusal(Get(Mine, 1))); // tier by tier
            ch.Diamond = 9;
            // Nine diamonds are short of the first tier's 10, and the refusal takes nothing.
            Assert.Equal(RetCode.ACTIVITY_DIAMOND_LACK, Refusal(Get(Mine, 0)));
            Assert.Equal(9, ch.Diamond);

            // Before any right answer there is no total award to take.
            Assert.Equal(RetCode.ACTIVITY_ANSWER_CAN_NOT_GET_TOTAL_AWARD, Refusal(Activity.TotalAward(server)));
            Assert.Equal(0, Assert.IsType<S2CActivityAnswer>(Answer(0, 1)).items.Count); // wrong: no award
            // A question already answered cannot be answered again, even with another choice.
            Assert.Equal(RetCode.ACTIVITY_ANSWER_FINISH, Refusal(Answer(0, 2)));
            Assert.Equal(0, Assert.IsType<S2CActivityAnswer>(Answer(1, 3)).total_award_getted);
            // total_award_getted turns to 1 only once the second right answer is in.
            Assert.Equal(1, Assert.IsType<S2CActivityAnswer>(Answer(2, 1)).total_award_getted);
            Assert.IsType<S2CActivityAnswerGetTotalAward>(Activity.TotalAward(server));
            // The total award, like each other award, is taken only once.
            Assert.Equal(RetCode.ACTIVITY_AWARD_ALREADY_GET, Refusal(Activity.TotalAward(server)));
        }
    }
}

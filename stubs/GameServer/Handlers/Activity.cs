// Stand-in for the game's server: the operational activities (OperationalActivityNet's requests).
// The server runs the activities of Server.Activities (the defaults below unless a test sets
// others), keeping this account's progress in them: an award of the level race (ACTIVITY_TYPE_LEVEL)
// is taken once the character's level reaches the award's level; the mine (ACTIVITY_TYPE_MINE) is
// dug tier by tier, each for its level in diamonds, giving its award items; the quiz
// (ACTIVITY_TYPE_ANSWER) takes each question's answer once in the day's answering time (its open and
// close minutes), gives Quiz.RightAward for a right one, and its total award once
// total_award_answer_cnt answers are right. Award items are Items rows.
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.activity;
using game.module.question;

namespace GameServer.Handlers
{
    /// <summary>The quiz's key: each question's right choice (1-based) and its awards.</summary>
    public sealed class Quiz
    {
        public readonly List<int> Choices = new List<int>();
        public readonly List<IOActivityAwardItem> RightAward = new List<IOActivityAwardItem>();
        public readonly List<IOActivityAwardItem> TotalAward = new List<IOActivityAwardItem>();
    }

    public static class Activity
    {
        /// <summary>Items rows the default activities hand out (1000 gold and 1001 diamonds go to the purse).</summary>
        public const int Gold = 1000, Diamond = 1001, Ore = 11130001, StaminaPotion = 11050001, RunePotion = 11160001, Rune = 11500001;
        /// <summary>The end of the default activities (Unix seconds, in 2033).</summary>
        public const int End = 2000000000;

        public static void Register(Server server)
        {
            if (server.Activities.Count == 0)
                Defaults(server);
            server.On<C2SActivityGetAward>((c, req) => c.InGame ? GetAward(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SActivityLevelGoGetAward>((c, req) => c.InGame ? LevelGoGetAward(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SActivityAnswer>((c, req) => c.InGame ? Answer(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SActivityAnswerGetTotalAward>((c, req) => c.InGame ? TotalAward(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SActivityCancelTip>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                IOActivityItem item = Find(server, (ACTIVITY_TYPE)req.module_type);
                if (item == null)
                    return new Failure(RetCode.ACTIVITY_INVALID);
                item.has_tip = false;
                return new S2CActivityCancelTip { module_type = req.module_type };
            });
        }

        /// <summary>
        /// The level race (awards at levels 1, 5 and 10; the first 30 diamonds), the mine (three tiers
        /// at 10, 20 and 50 diamonds) and the day's quiz (open all day, three questions, 500 gold a
        /// right answer, two right for the total award).
        /// </summary>
        public static void Defaults(Server server)
        {
            IOActivityItem level = New(ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL, "Level race", "Reach a level to take its award.");
            level.awards.Add(Award(1, Diamond, 30));
            level.awards.Add(Award(5, StaminaPotion, 2));
            level.awards.Add(Award(10, RunePotion, 1));
            IOActivityItem mine = New(ACTIVITY_TYPE.ACTIVITY_TYPE_MINE, "Mine", "Dig for ore with diamonds.");
            mine.awards.Add(Award(10, Ore, 5));
            mine.awards.Add(Award(20, Ore, 10));
            mine.awards.Add(Award(50, Rune, 1));
            IOActivityItem quiz = New(ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER, "Daily quiz", "Answer the day's questions.");
            quiz.answer_open_time = 0;
            quiz.answer_close_time = 24 * 60;
            quiz.total_award_answer_cnt = 2;
            quiz.has_tip = true;
            quiz.answerInfo.Add(Question("Which stone is the hardest?", "Iron", "Diamond", "Ore"));
            quiz.answerInfo.Add(Question("How many days has a week?", "Five", "Six", "Seven"));
            quiz.answerInfo.Add(Question("What does a stamina potion give?", "Stamina", "Coins", "Runes"));
            server.Quiz.Choices.AddRange(new[] { 2, 3, 1 });
            server.Quiz.RightAward.Add(new IOActivityAwardItem { item_id = Gold, item_count = 500 });
            server.Quiz.TotalAward.Add(new IOActivityAwardItem { item_id = Rune, item_count = 3 });
            server.Activities.AddRange(new[] { level, mine, quiz });
        }

        static IOActivityItem New(ACTIVITY_TYPE type, string title, string description)
        {
            return new IOActivityItem { template_id = (int)type, title = title, description = description, start_time = 0, end_time = End, type = (int)TYPE.LIMITED };
        }

        static IOActivityAward Award(int level, int itemId, int count)
        {
            IOActivityAward award = new IOActivityAward { level = level };
            award.award_item.Add(new IOActivityAwardItem { item_id = itemId, item_count = count });
            return award;
        }

        static AnswerInfo Question(string title, params string[] choices)
        {
            AnswerInfo info = new AnswerInfo { title = title };
            info.sels.AddRange(choices);
            return info;
        }

        public static IOActivityItem Find(Server server, ACTIVITY_TYPE type)
        {
            return server.Activities.FirstOrDefault(a => a.template_id == (int)type);
        }

        /// <summary>Whether the activity runs now (a permanent one always does).</summary>
        static bool Running(IOActivityItem item)
        {
            long now = Stamina.Now();
            return item.type == (int)TYPE.PERMANENT || (now >= item.start_time && now < item.end_time);
        }

        /// <summary>Before the list goes out: the level race's progress is the character's level.</summary>
        public static void UpdateProgress(Server server)
        {
            IOActivityItem level = Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL);
            if (level != null)
                level.progress = server.Account.Character.Level;
        }

        /// <summary>An award of the level race, or the mine's next tier.</summary>
        public static object GetAward(Server server, C2SActivityGetAward req)
        {
            IOActivityItem item = Find(server, req.module_type);
            if (item == null)
                return new Failure(RetCode.ACTIVITY_INVALID);
            if (!Running(item))
                return new Failure(RetCode.ACTIVITY_TIME_END);
            if (req.level_index < 0 || req.level_index >= item.awards.Count)
                return new Failure(RetCode.ACTIVITY_PARAM_ERROR);
            IOActivityAward award = item.awards[req.level_index];
            if (award.is_awarded)
                return new Failure(RetCode.ACTIVITY_AWARD_ALREADY_GET);
            Character ch = server.Account.Character;
            switch (req.module_type)
            {
                case ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL:
                    if (ch.Level < award.level)
                        return new Failure(RetCode.ACTIVITY_AWARD_CONDITION_NOT_REACH);
                    break;
                case ACTIVITY_TYPE.ACTIVITY_TYPE_MINE:
                    // Tier by tier: the first not yet dug, for its level in diamonds.
                    if (item.awards.Take(req.level_index).Any(a => !a.is_awarded))
                        return new Failure(RetCode.ACTIVITY_PARAM_ERROR);
                    if (ch.Diamond < award.level)
                        return new Failure(RetCode.ACTIVITY_DIAMOND_LACK);
                    ch.Diamond -= award.level;
                    server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
                    break;
                default:
                    return new Failure(RetCode.ACTIVITY_NO_AWARD);
            }
            award.is_awarded = true;
            S2CActivityGetAward reply = new S2CActivityGetAward { module_type = req.module_type, level_index = req.level_index, vip_level = req.vip_level };
            reply.award_item.AddRange(Give(server, award.award_item));
            return reply;
        }

        /// <summary>The level race's award of a level, by its level.</summary>
        public static object LevelGoGetAward(Server server, C2SActivityLevelGoGetAward req)
        {
            IOActivityItem item = Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL);
            int index = item == null ? -1 : item.awards.FindIndex(a => a.level == req.level);
            if (index < 0)
                return new Failure(RetCode.ACTIVITY_NO_AWARD);
            object got = GetAward(server, new C2SActivityGetAward { module_type = ACTIVITY_TYPE.ACTIVITY_TYPE_LEVEL, level_index = index });
            return got is Failure ? got : new S2CActivityLevelGoGetAward { level = req.level };
        }

        /// <summary>One answer of the quiz, right or wrong, once a question.</summary>
        public static object Answer(Server server, C2SActivityAnswer req)
        {
            IOActivityItem quiz = Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER);
            if (quiz == null)
                return new Failure(RetCode.ACTIVITY_INVALID);
            if (!Running(quiz))
                return new Failure(RetCode.ACTIVITY_TIME_END);
            // The day's answering time: minutes after midnight, local time as the client counts them.
            int minute = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;
            if (minute < quiz.answer_open_time || minute >= quiz.answer_close_time)
                return new Failure(RetCode.ACTIVITY_TIME_INVALID);
            if (req.answer_index < 0 || req.answer_index >= quiz.answerInfo.Count || req.answer_choose < 1 || req.answer_choose > quiz.answerInfo[req.answer_index].sels.Count)
                return new Failure(RetCode.ACTIVITY_PARAM_ERROR);
            AnswerInfo question = quiz.answerInfo[req.answer_index];
            if (question.answer_state != 0)
                return new Failure(RetCode.ACTIVITY_ANSWER_FINISH);
            bool right = req.answer_index < server.Quiz.Choices.Count && server.Quiz.Choices[req.answer_index] == req.answer_choose;
            question.answer_state = right ? 1 : 2;
            question.player_choose = req.answer_choose;
            S2CActivityAnswer reply = new S2CActivityAnswer { answer_index = req.answer_index, answer_choose = req.answer_choose, correct = right ? 1 : 0 };
            if (right)
            {
                reply.items.AddRange(Give(server, server.Quiz.RightAward));
                if (quiz.total_award_getted == 0 && quiz.answerInfo.Count(a => a.answer_state == 1) >= quiz.total_award_answer_cnt)
                    quiz.total_award_getted = 1;
            }
            reply.total_award_getted = quiz.total_award_getted;
            return reply;
        }

        /// <summary>The quiz's total award, once enough answers are right, once.</summary>
        public static object TotalAward(Server server)
        {
            IOActivityItem quiz = Find(server, ACTIVITY_TYPE.ACTIVITY_TYPE_ANSWER);
            if (quiz == null)
                return new Failure(RetCode.ACTIVITY_INVALID);
            if (quiz.total_award_getted == 2)
                return new Failure(RetCode.ACTIVITY_AWARD_ALREADY_GET);
            if (quiz.total_award_getted != 1)
                return new Failure(RetCode.ACTIVITY_ANSWER_CAN_NOT_GET_TOTAL_AWARD);
            quiz.total_award_getted = 2;
            S2CActivityAnswerGetTotalAward reply = new S2CActivityAnswerGetTotalAward();
            reply.items.AddRange(Give(server, server.Quiz.TotalAward));
            return reply;
        }

        static List<IOActivityAwardItem> Give(Server server, List<IOActivityAwardItem> items)
        {
            Character ch = server.Account.Character;
            foreach (IOActivityAwardItem item in items)
            {
                if (item.item_id == Gold)
                    Heroes.Coins(server, item.item_count);
                else if (item.item_id == Diamond)
                {
                    ch.Diamond += item.item_count;
                    server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
                }
                else
                    Heroes.Give(server, item.item_id, item.item_count);
            }
            return items.Select(i => new IOActivityAwardItem { item_id = i.item_id, item_count = i.item_count }).ToList();
        }
    }
}

// Stand-in for the game's server: the stages (battle module): start and end of a stage battle,
// sweep, chapter star boxes, the chapter's limited-time reward and the elite reset, each from the
// account's chapter records and the client's tables (World, MapPlus, Map, Stage, Award, VIP, Others).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.battle;
using game.module.question;

namespace GameServer.Handlers
{
    using StageType = game.module.battle.StageType;

    public static class Stage
    {
        /// <summary>Others row: the elite stages' attacks a day (OtherRatioType.elite_instance_dungeon_day_times).</summary>
        public const int EliteDayTimesId = 1220;
        /// <summary>The item template that stands for gold in reward lists (as ShowWin shows it).</summary>
        public const int GoldTemplateId = 1000;

        /// <summary>
        /// The Map row of a chapter and stage type, as the client's WorldCore finds it: the first
        /// World row's maps list the chapters (MapPlus ids) in order, and a chapter's map field pairs
        /// each stage type with its Map row ("type|mapId-type|mapId"). Null when there is none.
        /// </summary>
        public static JObject MapRow(Tables tables, StageType type, int chapterIndex)
        {
            JObject world = tables.Row("World", tables.FirstId("World"));
            List<int> chapters = Ints((string)world?["maps"], '-');
            if (chapterIndex < 0 || chapterIndex >= chapters.Count)
                return null;
            JObject mapPlus = tables.Row("MapPlus", chapters[chapterIndex]);
            foreach (string pair in ((string)mapPlus?["map"] ?? string.Empty).Split('-'))
            {
                List<int> parts = Ints(pair, '|');
                if (parts.Count == 2 && parts[0] == (int)type)
                    return tables.Row("Map", parts[1]);
            }
            return null;
        }

        /// <summary>The Stage ids of a chapter in order (the Map row's stages).</summary>
        public static List<int> StageIds(Tables tables, StageType type, int chapterIndex)
        {
            return Ints((string)MapRow(tables, type, chapterIndex)?["stages"], '-');
        }

        /// <summary>
        /// The stage to play next in the last chapter reached: the one after the last played, or
        /// the last stage when all are played and no later chapter is reached yet.
        /// </summary>
        public static int CurrentStageIndex(Tables tables, StageType type, List<ChapterRecord> chapters)
        {
            if (chapters.Count == 0)
                return 0;
            int count = StageIds(tables, type, chapters.Count - 1).Count;
            return Math.Max(0, Math.Min(chapters[chapters.Count - 1].Stages.Count, count - 1));
        }

        /// <summary>The numbers of one level of a table list ("a|b" split on '|').</summary>
        static List<int> Ints(string text, char separator)
        {
            List<int> list = new List<int>();
            foreach (string part in (text ?? string.Empty).Split(separator))
            {
                int value;
                if (int.TryParse(part.Trim(), out value))
                    list.Add(value);
            }
            return list;
        }

        /// <summary>Reward lists "templateId|count-templateId|count" (Stage.serveraward).</summary>
        static List<ProtoItemInfoRaw> Items(string text)
        {
            List<ProtoItemInfoRaw> items = new List<ProtoItemInfoRaw>();
            foreach (string entry in (text ?? string.Empty).Split('-'))
            {
                List<int> parts = Ints(entry, '|');
                if (parts.Count >= 2 && parts[1] > 0)
                    items.Add(new ProtoItemInfoRaw { template_id = parts[0], count = parts[parts.Count - 1] });
            }
            return items;
        }

        /// <summary>"value|times-value|times": the value of the n-th use (1-based), as VipCore reads it.</summary>
        internal static int NthValue(string text, int n)
        {
            List<int> values = new List<int>();
            foreach (string entry in (text ?? string.Empty).Split('-'))
            {
                List<int> parts = Ints(entry, '|');
                for (int i = 0; parts.Count == 2 && i < parts[1]; i++)
                    values.Add(parts[0]);
            }
            if (values.Count == 0)
                return 0;
            return values[Math.Min(Math.Max(n, 1), values.Count) - 1];
        }

        /// <summary>A stage being fought: where it is, who fights and what it drops.</summary>
        sealed class Battle
        {
            public StageType Type;
            public int ChapterIndex;
            public int StageIndex;
            public int StageId;
            public readonly List<ProtoItemInfoRaw> Rewards = new List<ProtoItemInfoRaw>();
        }

        public static void Register(Server server)
        {
            Account account = server.Account;
            Tables tables = server.Tables;
            Battle battle = null;

            // RET_OK when the chapter is reached and the stage is open (played, or the next to play;
            // played only when `played` asks for it) at the character's level; the refusal otherwise.
            Func<StageType, int, int, bool, RetCode> check = (type, chapterIndex, stageIndex, played) =>
            {
                List<ChapterRecord> chapters;
                if (!account.Chapters.TryGetValue(type, out chapters))
                    return RetCode.STAGE_WRONG_STAGE_TYPE;
                JObject map = MapRow(tables, type, chapterIndex);
                List<int> stages = StageIds(tables, type, chapterIndex);
                // The first chapter is open from the start; a later one once a clear has opened it.
                if (map == null || chapterIndex > chapters.Count || (chapterIndex == chapters.Count && chapterIndex > 0))
                    return RetCode.STAGE_CHAPTER_NOT_OPEN;
                if (stageIndex < 0 || stageIndex >= stages.Count)
                    return RetCode.STAGE_NOT_OPEN;
                int playedCount = chapterIndex < chapters.Count ? chapters[chapterIndex].Stages.Count : 0;
                if (stageIndex > playedCount || (played && stageIndex == playedCount))
                    return RetCode.STAGE_NOT_OPEN;
                if (((int?)map["level"] ?? 0) > account.Character.Level)
                    return RetCode.STAGE_LEVEL_NOT_ENOUGH;
                return RetCode.RET_OK;
            };
            Func<StageType, int, int, StageRecord> record = (type, chapterIndex, stageIndex) =>
            {
                List<ChapterRecord> chapters = account.Chapters[type];
                return chapterIndex < chapters.Count && stageIndex < chapters[chapterIndex].Stages.Count ? chapters[chapterIndex].Stages[stageIndex] : null;
            };
            // Elite stages have a number of attacks a day (Others); normal stages none.
            Func<StageType, int> dayTimes = type => type == StageType.STAGE_TYPE_ELITE
                ? int.Parse((string)tables.Row("Others", EliteDayTimesId)?["value"] ?? int.MaxValue.ToString()) : int.MaxValue;
            Func<int> vip = () => account.Character.Vip;

            server.On<C2SStartStageBattle>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                RetCode refused = check(req.stage_type, req.chapter_index, req.stage_index, false);
                if (refused != RetCode.RET_OK)
                    return new Failure(refused);
                int stageId = StageIds(tables, req.stage_type, req.chapter_index)[req.stage_index];
                JObject stage = tables.Row("Stage", stageId);
                if (stage == null)
                    return new Failure(RetCode.STAGE_NOT_OPEN);
                // The client names the heroes by template id (SelectHeroCore.DefenceHeroListId).
                if (req.selected_hero.Count == 0 || req.selected_hero.Any(id => !account.Heroes.Any(h => h.TemplateId == id)))
                    return new Failure(RetCode.STAGE_HERO_INVALID);
                StageRecord played = record(req.stage_type, req.chapter_index, req.stage_index);
                if (played != null && played.AttackCount >= dayTimes(req.stage_type))
                    return new Failure(RetCode.STAGE_REACH_ATTACK_UPLIMIT);
                Stamina.Recover(account.Character, tables, Stamina.Now());
                if (account.Character.Strength < ((int?)stage["winenergy"] ?? 0))
                    return new Failure(RetCode.STAGE_NOT_ENOUGH_STRENGTH);

                battle = new Battle { Type = req.stage_type, ChapterIndex = req.chapter_index, StageIndex = req.stage_index, StageId = stageId };
                // The first clear drops the first-clear list, later ones the usual list.
                battle.Rewards.AddRange(Items((string)stage[played == null || played.Star == 0 ? "serveraward_first" : "serveraward"]));
                account.SelectedHeroes.Clear();
                account.SelectedHeroes.AddRange(req.selected_hero);
                S2CStartStageBattle reply = new S2CStartStageBattle { chapter_index = req.chapter_index, stage_index = req.stage_index, stage_type = req.stage_type };
                reply.reward_item.AddRange(battle.Rewards);
                return reply;
            });

            // A win costs the stage's winenergy and pays its money, hero experience and the drops
            // named at the start; a loss costs its loseenergy; an interrupted battle costs nothing.
            server.On<C2SEndStage>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                if (battle == null || battle.Type != req.stage_type || battle.ChapterIndex != req.chapter_index || battle.StageIndex != req.stage_index)
                    return new Failure(RetCode.STAGE_NOT_IN_STAGE);
                if (req.is_win && (req.star_count < 1 || req.star_count > 3))
                    return new Failure(RetCode.STAGE_INVALID_STAR_COUNT);
                Battle ended = battle;
                battle = null;
                JObject stage = tables.Row("Stage", ended.StageId);
                S2CEndStage reply = new S2CEndStage
                {
                    chapter_index = req.chapter_index,
                    stage_index = req.stage_index,
                    stage_type = req.stage_type,
                    is_win = req.is_win,
                    is_interrupt = req.is_interrupt,
                };
                Character ch = account.Character;
                Stamina.Recover(ch, tables, Stamina.Now());
                if (req.is_interrupt == -1)
                {
                    reply.is_win = false;
                    return reply;
                }
                if (!req.is_win)
                {
                    ch.Strength = Math.Max(0, ch.Strength - ((int?)stage["loseenergy"] ?? 0));
                    server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
                    return reply;
                }
                Shop.OpenAfterWin(server);

                List<ChapterRecord> chapters = account.Chapters[req.stage_type];
                if (req.chapter_index == chapters.Count)
                    chapters.Add(new ChapterRecord { ChapterId = req.chapter_index + 1 });
                ChapterRecord chapter = chapters[req.chapter_index];
                StageRecord played = record(req.stage_type, req.chapter_index, req.stage_index);
                int stageCount = StageIds(tables, req.stage_type, req.chapter_index).Count;
                if (played == null)
                {
                    played = new StageRecord { StageId = ended.StageId };
                    chapter.Stages.Add(played);
                    if (req.stage_index == 0)
                        chapter.LimitStartTime = (int)Stamina.Now();
                    if (req.stage_index == stageCount - 1)
                        chapter.LimitEndTime = (int)Stamina.Now();
                }
                played.Star = Math.Max(played.Star, req.star_count);
                played.AttackCount++;
                played.LastAttackTime = (int)Stamina.Now();
                reply.new_record = new IOStageRecord { stage_id = played.StageId, star = played.Star, attack_count = played.AttackCount, last_attack_time = played.LastAttackTime, reset_count = played.ResetCount };

                Pay(server, stage, 1, ended.Rewards);
                reply.reward_gold = (int?)stage["money"] ?? 0;

                // The next stage: the following one of this chapter, or the first of the next
                // chapter, which opens when this chapter's last stage is first cleared.
                if (req.stage_index + 1 < stageCount)
                {
                    reply.next_chapter_index = req.chapter_index;
                    reply.next_stage_index = req.stage_index + 1;
                }
                else if (MapRow(tables, req.stage_type, req.chapter_index + 1) != null)
                {
                    reply.next_chapter_index = req.chapter_index + 1;
                    reply.next_stage_index = 0;
                    if (chapters.Count == req.chapter_index + 1)
                    {
                        chapters.Add(new ChapterRecord { ChapterId = req.chapter_index + 2 });
                        reply.next_chapter_open = true;
                    }
                }
                return reply;
            });

            // Replays a cleared stage count times at once: three stars, the stamina of all runs and
            // the day's attacks left are needed.
            server.On<C2SSweepStage>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                RetCode refused = check(req.stage_type, req.chapter_index, req.stage_index, false);
                if (refused != RetCode.RET_OK)
                    return new Failure(refused == RetCode.STAGE_NOT_OPEN ? RetCode.STAGE_SWEEP_INVALID_STAGE_ID : refused);
                StageRecord played = record(req.stage_type, req.chapter_index, req.stage_index);
                if (played == null || played.Star < 3)
                    return new Failure(RetCode.STAGE_SWEEP_NOT_3_STAR);
                if (req.count < 1)
                    return new Failure(RetCode.STAGE_MESSAGE_ERROR);
                if ((long)played.AttackCount + req.count > dayTimes(req.stage_type))
                    return new Failure(req.count > 1 ? RetCode.STAGE_SWEEP_COUNT_TOO_MUCH : RetCode.STAGE_SWEEP_REACH_ATTACK_UPLIMIT);
                JObject stage = tables.Row("Stage", played.StageId);
                Stamina.Recover(account.Character, tables, Stamina.Now());
                if (account.Character.Strength < ((int?)stage["winenergy"] ?? 0) * req.count)
                    return new Failure(RetCode.STAGE_NOT_ENOUGH_STRENGTH);

                S2CSweepStage reply = new S2CSweepStage { chapter_index = req.chapter_index, stage_index = req.stage_index, stage_type = req.stage_type };
                List<ProtoItemInfoRaw> all = new List<ProtoItemInfoRaw>();
                for (int i = 0; i < req.count; i++)
                {
                    IOSweepChapterOneReward one = new IOSweepChapterOneReward();
                    one.reward_item.AddRange(Items((string)stage["serveraward"]));
                    all.AddRange(one.reward_item);
                    reply.stage_reward.Add(one);
                }
                played.AttackCount += req.count;
                played.LastAttackTime = (int)Stamina.Now();
                Pay(server, stage, req.count, all);
                return reply;
            });

            // A chapter's star box: Map.award lists "stars|awardId" per box; the Award row's award
            // lists "templateId|type|count" items.
            server.On<C2SOpenStageBox>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                List<ChapterRecord> chapters;
                if (!account.Chapters.TryGetValue(req.stage_type, out chapters) || req.chapter_index < 0 || req.chapter_index >= chapters.Count)
                    return new Failure(RetCode.STAGE_CHAPTER_NOT_OPEN);
                List<string> boxes = ((string)MapRow(tables, req.stage_type, req.chapter_index)?["award"] ?? string.Empty)
                    .Split('-').Where(s => s.Trim().Length > 0).ToList();
                if (req.box_index < 0 || req.box_index >= boxes.Count)
                    return new Failure(RetCode.STAGE_BOX_INDEX_WRONG);
                ChapterRecord chapter = chapters[req.chapter_index];
                while (chapter.BoxAward.Count < Math.Max(boxes.Count, 3))
                    chapter.BoxAward.Add(false);
                if (chapter.BoxAward[req.box_index])
                    return new Failure(RetCode.STAGE_BOX_ALREADY_OPEN);
                List<int> box = Ints(boxes[req.box_index], '|');
                if (chapter.Stages.Sum(s => s.Star) < box[0])
                    return new Failure(RetCode.STAGE_BOX_NOT_ENOUGH_STAR);
                chapter.BoxAward[req.box_index] = true;
                List<ProtoItemInfoRaw> items = new List<ProtoItemInfoRaw>();
                foreach (string entry in ((string)tables.Row("Award", box[1])?["award"] ?? string.Empty).Split('-'))
                {
                    List<int> parts = Ints(entry, '|');
                    if (parts.Count >= 2)
                        items.Add(new ProtoItemInfoRaw { template_id = parts[0], count = parts[parts.Count - 1] });
                }
                Pay(server, null, 0, items);
                return new S2COpenStageBox();
            });

            // The chapter's limited-time reward: Map.limit_reward lists "minutes|diamonds" tiers;
            // the clock runs from the first clear of the chapter's first stage to the first clear
            // of its last, and the first tier not exceeded pays.
            server.On<C2SStageLimitReward>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                List<ChapterRecord> chapters;
                if (!account.Chapters.TryGetValue(req.stage_type, out chapters) || req.chapter_index < 0 || req.chapter_index >= chapters.Count)
                    return new Failure(RetCode.STAGE_LIMIT_AWARD_NON);
                ChapterRecord chapter = chapters[req.chapter_index];
                if (chapter.LimitRewardGet)
                    return new Failure(RetCode.STAGE_LIMIT_AWARD_GET);
                if (chapter.LimitStartTime == 0 || chapter.LimitEndTime == 0)
                    return new Failure(RetCode.STAGE_LIMIT_AWARD_NOT_FINISH);
                int elapsed = chapter.LimitEndTime - chapter.LimitStartTime;
                int diamonds = 0;
                foreach (string tier in ((string)MapRow(tables, req.stage_type, req.chapter_index)?["limit_reward"] ?? string.Empty).Split('-'))
                {
                    List<int> parts = Ints(tier, '|');
                    if (parts.Count == 2 && elapsed <= parts[0] * 60)
                    {
                        diamonds = parts[1];
                        break;
                    }
                }
                if (diamonds == 0)
                    return new Failure(RetCode.STAGE_LIMIT_AWARD_NON);
                chapter.LimitRewardGet = true;
                account.Character.Diamond += diamonds;
                server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = account.Character.Diamond });
                return new S2CStageLimitReward();
            });

            // An elite stage's attacks of the day come back for diamonds: VIP.reset resets a day
            // at the character's VIP level, the n-th costing VIP.reset_money's n-th value.
            server.On<C2SResetStage>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                StageType type = StageType.STAGE_TYPE_ELITE;
                if (check(type, req.chapter_index, req.stage_index, true) != RetCode.RET_OK)
                    return new Failure(RetCode.STAGE_RESET_PARAM_ERROR);
                StageRecord played = record(type, req.chapter_index, req.stage_index);
                if (played.AttackCount == 0)
                    return new Failure(RetCode.STAGE_RESET_NOT_NEED);
                JObject row = tables.Row("VIP", vip());
                if (played.ResetCount >= ((int?)row?["reset"] ?? 0))
                    return new Failure(RetCode.STAGE_RESET_COUNT_UPLIMIT);
                int price = NthValue((string)row["reset_money"], played.ResetCount + 1);
                if (account.Character.Diamond < price)
                    return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
                account.Character.Diamond -= price;
                played.ResetCount++;
                played.AttackCount = 0;
                server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = account.Character.Diamond });
                return new S2CResetStage { reset_count = played.ResetCount };
            });
        }

        /// <summary>
        /// Pays runs of a stage (its winenergy taken, its money and heroexp given, per run) and the
        /// items, and pushes what changed: the stamina and coins, each item's new count and each
        /// hero's experience.
        /// </summary>
        static void Pay(Server server, JObject stage, int runs, List<ProtoItemInfoRaw> items)
        {
            Account account = server.Account;
            Character ch = account.Character;
            if (stage != null)
            {
                ch.Strength = Math.Max(0, ch.Strength - ((int?)stage["winenergy"] ?? 0) * runs);
                ch.Coins += ((int?)stage["money"] ?? 0) * runs;
                server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
                int heroExp = ((int?)stage["heroexp"] ?? 0) * runs;
                foreach (Hero hero in account.Heroes.Where(h => account.SelectedHeroes.Contains(h.TemplateId)))
                {
                    if (heroExp <= 0)
                        break;
                    hero.LevelExp += heroExp;
                    // The Exp table's hero_exp of a level is what that level needs to go up.
                    int need;
                    while (hero.Level < ch.Level && (need = server.Tables.Int("Exp", hero.Level, "hero_exp")) > 0 && hero.LevelExp >= need)
                    {
                        hero.LevelExp -= need;
                        hero.Level++;
                    }
                    server.PushAfterReply(new PushHeroPropChange { prop_type = HeroPropertyType.EXP, template_id = hero.TemplateId, level = hero.Level, level_exp = hero.LevelExp });
                }
            }
            foreach (ProtoItemInfoRaw raw in items)
            {
                if (raw.template_id == GoldTemplateId)
                {
                    ch.Coins += raw.count;
                    continue;
                }
                Heroes.Give(server, raw.template_id, raw.count);
            }
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.COINS, value = ch.Coins });
        }
    }
}

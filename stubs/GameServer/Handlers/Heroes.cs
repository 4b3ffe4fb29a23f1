// Stand-in for the game's server: the heroes (HeroNet's requests): experience potions, advancing,
// evolving, skills and skill points, equipment, enchanting, runes and synthesis, each by the rules
// of the client's data tables (Hero, Items, Exp, Others, VIP, HeCheng, Enchantquality, RuneCombine).
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.equip;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer.Handlers
{
    public static class Heroes
    {
        // Item types of the Items table (the client's ItemType).
        const int HeroFragmentType = 3, LevelExpType = 5, RuneType = 15, RunePotionType = 16;
        /// <summary>The hammer that opens rune slots (UnlockItem.RUNE_HAMMER_ID).</summary>
        const int RuneHammerId = 11170001;
        /// <summary>A skill point comes back each this many seconds, up to the cap.</summary>
        public const int SkillPointSeconds = 300;

        /// <summary>Rolls for the rune fusion: a number from 0 to 999 (rates are in thousandths).</summary>
        public static Func<int> Roll = () => Random.Shared.Next(1000);

        public static void Register(Server server)
        {
            server.On<C2SUseItem>((c, req) => c.InGame ? UseItem(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SHeroAdvance>((c, req) => c.InGame ? Advance(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SHeroEvolution>((c, req) => c.InGame ? Evolve(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SPutUpEquip>((c, req) => c.InGame ? PutUpEquip(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SFuMo>((c, req) => c.InGame ? FuMo(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SFumoAuto>((c, req) => c.InGame ? FumoAuto(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SHechengEquip>((c, req) => c.InGame ? HechengEquip(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SHechengHero>((c, req) => c.InGame ? HechengHero(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SUpgradeHeroSkill>((c, req) => c.InGame ? UpgradeSkill(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SHeroSkillPointCd>((c, req) => c.InGame ? SkillPointCd(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SBuySkillPoint>((c, req) => c.InGame ? BuySkillPoint(server) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SUnlockRune>((c, req) => c.InGame ? UnlockRune(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SPutupRune>((c, req) => c.InGame ? PutupRune(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SRuneCombineRate>((c, req) => c.InGame ? new S2CRuneCombineRate { success_rate = 0 } : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SRuneCombie>((c, req) => c.InGame ? RuneCombine(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>
        /// The hero as HeroInfo carries it (S2CListHero, S2CAddHero and the replies here).
        /// </summary>
        public static HeroInfo Info(GameServer.Hero hero)
        {
            HeroInfo info = new HeroInfo
            {
                id = hero.Id,
                template_id = hero.TemplateId,
                level = hero.Level,
                level_exp = hero.LevelExp,
                advance_grade = hero.AdvanceGrade,
                evolution_grade = hero.EvolutionGrade,
                favor_level = hero.FavorLevel,
                favor_level_exp = hero.FavorLevelExp,
            };
            foreach (HeroEquip e in hero.Equips.OrderBy(e => e.Position))
                info.equip_info.Add(new HeroEquipInfo { position = e.Position, fumo_grade = e.FumoGrade, fumo_progress = e.FumoProgress });
            info.skill_level.AddRange(hero.SkillLevels);
            info.rune_open_id.AddRange(hero.RuneOpen);
            foreach (var rune in hero.Runes)
                info.rune_info_bean.Add(new RuneInfoBean { position = rune.Key, rune_template_id = rune.Value });
            return info;
        }

        /// <summary>
        /// A new hero of a Hero row: evolution grade (stars) 1 and a first-level skill after the
        /// first one of its skilllist (the first skill needs no level).
        /// </summary>
        public static GameServer.Hero NewHero(Server server, int templateId)
        {
            GameServer.Hero hero = new GameServer.Hero { Id = server.Account.NewId(), TemplateId = templateId, EvolutionGrade = 1 };
            int skills = Ints(Str(server.Tables.Row("Hero", templateId), "skilllist")).Count;
            for (int i = 1; i < skills; i++)
                hero.SkillLevels.Add(1);
            return hero;
        }

        // ---- experience potions ----

        /// <summary>
        /// An experience potion (Items type 5) used on a hero: value experience each, levels from
        /// the Exp table's hero_exp, up to the character's level (and PlayerMaxLv); at the cap the
        /// experience stops at that level's full bar.
        /// </summary>
        public static object UseItem(Server server, C2SUseItem req)
        {
            Account account = server.Account;
            JObject item = server.Tables.Row("Items", req.item_id);
            if (item == null || req.item_count <= 0)
                return new Failure(RetCode.ITEM_NOT_EXIST);
            if (Int(item, "type") == 11)
                return TimeTurntable.UseHeroStone(server, req);
            if (Int(item, "type") != LevelExpType)
                return new Failure(RetCode.ITEM_NOT_EXIST);
            GameServer.Hero hero = Find(account, req.target_id);
            if (hero == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            if (Count(account, req.item_id) < req.item_count)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            int cap = Math.Min(account.Character.Level, MaxLevel(server));
            int full = server.Tables.Int("Exp", hero.Level, "hero_exp");
            if (hero.Level >= cap && hero.LevelExp >= full)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            hero.LevelExp += Int(item, "value") * req.item_count;
            while (hero.Level < cap && hero.LevelExp >= server.Tables.Int("Exp", hero.Level, "hero_exp"))
            {
                hero.LevelExp -= server.Tables.Int("Exp", hero.Level, "hero_exp");
                hero.Level++;
            }
            full = server.Tables.Int("Exp", hero.Level, "hero_exp");
            if (hero.Level >= cap && hero.LevelExp > full)
                hero.LevelExp = full;
            // The hero's change goes before the bag's, whose listeners redraw the hero's bar.
            server.PushAfterReply(new PushHeroPropChange { template_id = hero.TemplateId, prop_type = HeroPropertyType.EXP, level = hero.Level, level_exp = hero.LevelExp });
            Take(server, req.item_id, req.item_count);
            return new S2CUseItem { hero_template_id = hero.TemplateId };
        }

        // ---- advancing and evolving ----

        /// <summary>
        /// Advancing needs all six slots worn and the grade under Others quality_ceiling; it costs
        /// the AdvancedGold entry of the grade (the last entry past the list) and the six pieces
        /// go into the new grade (the slots empty again).
        /// </summary>
        public static object Advance(Server server, C2SHeroAdvance req)
        {
            Account account = server.Account;
            GameServer.Hero hero = Find(account, req.hero_template_id);
            if (hero == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            if (hero.Equips.Count < 6)
                return new Failure(RetCode.EQUIP_NOT_ENOUGH_EQUIPMENT);
            if (hero.AdvanceGrade >= Other(server, 1390))
                return new Failure(RetCode.RPC_FAILED);
            List<int> costs = Ints(OtherValue(server, 1620));
            int gold = costs.Count == 0 ? 0 : costs[Math.Min(costs.Count - 1, hero.AdvanceGrade)];
            if (account.Character.Coins < gold)
                return new Failure(RetCode.INSUFFICIENT_COINS);
            Coins(server, -gold);
            hero.AdvanceGrade++;
            hero.Equips.Clear();
            return new S2CHeroAdvance { hero_info = Info(hero) };
        }

        /// <summary>
        /// Evolving one star takes the Others (grade-1)*10+1300 shards (the Hero row's soul item)
        /// and (grade-1)*10+1500 gold, up to Others star_ceiling.
        /// </summary>
        public static object Evolve(Server server, C2SHeroEvolution req)
        {
            Account account = server.Account;
            GameServer.Hero hero = Find(account, req.hero_template_id);
            if (hero == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            if (hero.EvolutionGrade >= Other(server, 1380))
                return new Failure(RetCode.HERO_EVOLUTION_MAX_GRADE);
            int soul = server.Tables.Int("Hero", hero.TemplateId, "soul");
            int shards = Other(server, (hero.EvolutionGrade - 1) * 10 + 1300);
            int gold = Other(server, (hero.EvolutionGrade - 1) * 10 + 1500);
            if (Count(account, soul) < shards)
                return new Failure(RetCode.HERO_EVOLUTION_NOT_ENOUGH_FRAGMENT);
            if (account.Character.Coins < gold)
                return new Failure(RetCode.HERO_EVOLUTION_NOT_ENOUGH_COINS);
            Take(server, soul, shards);
            Coins(server, -gold);
            hero.EvolutionGrade++;
            return new S2CHeroEvolution { hero_info = Info(hero) };
        }

        /// <summary>
        /// A hero made from its shards: the last number of the shard item's function.
        /// </summary>
        public static object HechengHero(Server server, C2SHechengHero req)
        {
            Account account = server.Account;
            if (Find(account, req.hero_template_id) != null)
                return new Failure(RetCode.HERO_HECHENG_ALREADY_EXIST);
            JObject row = server.Tables.Row("Hero", req.hero_template_id);
            if (row == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            int soul = Int(row, "soul");
            List<int> function = Ints(Str(server.Tables.Row("Items", soul), "function"));
            int need = function.Count == 0 ? 0 : function[function.Count - 1];
            if (need <= 0 || Count(account, soul) < need)
                return new Failure(RetCode.HERO_HECHENG_NOT_ENOUGH_FRAGMENT);
            Take(server, soul, need);
            GameServer.Hero hero = NewHero(server, req.hero_template_id);
            account.Heroes.Add(hero);
            server.PushAfterReply(new S2CAddHero { hero_info = Info(hero) });
            return new S2CHechengHero();
        }

        // ---- equipment ----

        /// <summary>
        /// Each slot takes the Hero row's equip_N entry for the advance grade, from the bag, when
        /// the item's lv is not above the hero's.
        /// </summary>
        public static object PutUpEquip(Server server, C2SPutUpEquip req)
        {
            Account account = server.Account;
            GameServer.Hero hero = Find(account, req.hero_template_id);
            if (hero == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            JObject row = server.Tables.Row("Hero", hero.TemplateId);
            Dictionary<int, int> needed = new Dictionary<int, int>();
            foreach (int position in req.position.Distinct())
            {
                if (position < 1 || position > 6)
                    return new Failure(RetCode.EQUIP_INVALID_POSITION);
                if (hero.Equips.Any(e => e.Position == position))
                    return new Failure(RetCode.EQUIP_ALREADY_EXIST);
                int equip = EquipId(row, position, hero.AdvanceGrade);
                if (equip == 0)
                    return new Failure(RetCode.EQUIP_INVALID_POSITION);
                if (server.Tables.Int("Items", equip, "lv") > hero.Level)
                    return new Failure(RetCode.EQUIP_LEVEL_LOW);
                needed[equip] = (needed.TryGetValue(equip, out int n) ? n : 0) + 1;
                if (Count(account, equip) < needed[equip])
                    return new Failure(RetCode.EQUIP_NOT_ENOUGH_EQUIPMENT);
            }
            foreach (int position in req.position.Distinct())
            {
                Take(server, EquipId(row, position, hero.AdvanceGrade), 1);
                hero.Equips.Add(new HeroEquip { Position = position });
            }
            return new S2CPutUpEquip { hero_info = Info(hero) };
        }

        /// <summary>
        /// Synthesis by a HeCheng row (its id is the item made): items_id "id|count" materials ('-' between)
        /// and gold, each time; count times.
        /// </summary>
        public static object HechengEquip(Server server, C2SHechengEquip req)
        {
            Account account = server.Account;
            JObject row = server.Tables.Row("HeCheng", req.target_template_id);
            int times = Math.Max(1, req.count);
            Dictionary<int, int> materials = new Dictionary<int, int>();
            foreach (string entry in Str(row, "items_id").Split('-', StringSplitOptions.RemoveEmptyEntries))
            {
                List<int> pair = Ints(entry, '|');
                for (int i = 0; i + 1 < pair.Count; i += 2)
                    materials[pair[i]] = (materials.TryGetValue(pair[i], out int n) ? n : 0) + pair[i + 1];
            }
            if (row == null || materials.Count == 0)
                return new Failure(RetCode.HECHENG_ITEM_INVALID);
            foreach (var m in materials)
                if (Count(account, m.Key) < m.Value * times)
                    return new Failure(RetCode.HECHENG_ITEM_NOT_ENOUGH);
            int gold = Int(row, "gold") * times;
            if (account.Character.Coins < gold)
                return new Failure(RetCode.HECHENG_GOLD_NOT_ENOUGH);
            foreach (var m in materials)
                Take(server, m.Key, m.Value * times);
            Coins(server, -gold);
            Item made = Give(server, req.target_template_id, times);
            return new S2CHechengEquip { get_item = new ProtoItemInfo { id = made.Id, template_id = made.TemplateId, count = times } };
        }

        // ---- enchanting ----

        /// <summary>
        /// The hero, its worn piece at position and the Enchantquality row of the piece's quality: its
        /// exp thresholds ("a|b|c", one a grade), gold and diamonds a point of progress. Refuses a hero
        /// the account lacks, a piece it does not wear and one at its last grade; null when it may go on.
        /// </summary>
        static object EnchantRefused(Server server, int heroTplId, int position, out GameServer.Hero hero, out HeroEquip equip, out List<int> thresholds, out JObject row)
        {
            hero = Find(server.Account, heroTplId);
            equip = hero?.Equips.FirstOrDefault(e => e.Position == position);
            thresholds = new List<int>();
            row = null;
            if (hero == null)
                return new Failure(RetCode.FUMO_HERO_NOT_EXIST);
            if (equip != null)
            {
                int item = EquipId(server.Tables.Row("Hero", hero.TemplateId), position, hero.AdvanceGrade);
                row = server.Tables.Row("Enchantquality", server.Tables.Int("Items", item, "quality"));
                thresholds = Ints(Str(row, "exp"), '|');
            }
            if (equip == null || row == null)
                return new Failure(RetCode.FUMO_EQUIP_NOT_EXIST);
            return equip.FumoGrade >= thresholds.Count ? new Failure(RetCode.FUMO_LEVEL_MAX) : null;
        }

        /// <summary>
        /// By hand: the materials' value (Items) is added to the progress, paying gold for the
        /// progress up to the grade's threshold; reaching it raises the grade and starts the next
        /// from 0 (what goes past the threshold is not paid for and not kept).
        /// </summary>
        public static object FuMo(Server server, C2SFuMo req)
        {
            Account account = server.Account;
            object refused = EnchantRefused(server, req.hero_tpl_id, req.equip_position, out GameServer.Hero hero, out HeroEquip equip, out List<int> thresholds, out JObject row);
            if (refused != null)
                return refused;
            if (req.cost_items.Count == 0)
                return new Failure(RetCode.FUMO_PLEASE_SELECT_ITEM);
            int points = 0;
            foreach (ProtoItemInfo cost in req.cost_items)
            {
                if (cost.count <= 0 || Count(account, cost.template_id) < cost.count)
                    return new Failure(RetCode.FUMO_ITEM_NOT_ENOUGH);
                points += server.Tables.Int("Items", cost.template_id, "value") * cost.count;
            }
            int threshold = thresholds[equip.FumoGrade];
            int paid = Math.Min(points, threshold - equip.FumoProgress);
            int gold = (int)(paid * Float(row, "money"));
            if (account.Character.Coins < gold)
                return new Failure(RetCode.FUMO_COINS_NOT_ENOUGH);
            foreach (ProtoItemInfo cost in req.cost_items)
                Take(server, cost.template_id, cost.count);
            Coins(server, -gold);
            equip.FumoProgress += paid;
            if (equip.FumoProgress >= threshold)
            {
                equip.FumoGrade++;
                equip.FumoProgress = 0;
            }
            return new S2CFuMo { hero_tpl_id = hero.TemplateId, equip_info = new HeroEquipInfo { position = equip.Position, fumo_grade = equip.FumoGrade, fumo_progress = equip.FumoProgress } };
        }

        /// <summary>
        /// Automatically: the progress missing to the threshold is bought with diamonds (diamond a
        /// point, rounded half up, at least 1) and the grade goes up.
        /// </summary>
        public static object FumoAuto(Server server, C2SFumoAuto req)
        {
            Account account = server.Account;
            object refused = EnchantRefused(server, req.hero_tpl_id, req.equip_position, out GameServer.Hero hero, out HeroEquip equip, out List<int> thresholds, out JObject row);
            if (refused != null)
                return refused;
            int diamonds = Math.Max(1, (int)Math.Floor((thresholds[equip.FumoGrade] - equip.FumoProgress) * Float(row, "diamond") + 0.5));
            if (account.Character.Diamond < diamonds)
                return new Failure(RetCode.FUMO_DIAMOND_NOT_ENOUGH);
            account.Character.Diamond -= diamonds;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = account.Character.Diamond });
            equip.FumoGrade++;
            equip.FumoProgress = 0;
            return new S2CFumoAuto { hero_tpl_id = hero.TemplateId, equip_info = new HeroEquipInfo { position = equip.Position, fumo_grade = equip.FumoGrade, fumo_progress = equip.FumoProgress } };
        }

        // ---- skills ----

        /// <summary>
        /// The skill point cap: 10 below the first VIP level with sk_limit, 20 from it.
        /// </summary>
        public static int FullSkillPoint(Server server)
        {
            foreach (JToken row in server.Tables.Rows("VIP"))
            {
                if (((int?)row["sk_limit"] ?? 0) != 0)
                    return server.Account.Character.Vip < ((int?)row["id"] ?? 0) ? 10 : 20;
            }
            return 10;
        }

        /// <summary>
        /// Adds the points come back since SkillPointTime; a new character starts full.
        /// </summary>
        static void RecoverSkillPoints(Server server, long now)
        {
            Character ch = server.Account.Character;
            int full = FullSkillPoint(server);
            if (ch.SkillPoint < 0 || ch.SkillPoint >= full)
            {
                ch.SkillPoint = Math.Max(ch.SkillPoint, full);
                ch.SkillPointTime = now;
                return;
            }
            long points = (now - ch.SkillPointTime) / SkillPointSeconds;
            ch.SkillPoint = (int)Math.Min(full, ch.SkillPoint + points);
            ch.SkillPointTime = ch.SkillPoint >= full ? now : ch.SkillPointTime + points * SkillPointSeconds;
        }

        public static object SkillPointCd(Server server)
        {
            long now = Stamina.Now();
            RecoverSkillPoints(server, now);
            Character ch = server.Account.Character;
            return new S2CHeroSkillPointCd { skill_point = ch.SkillPoint, sum_point_time = (int)(now - ch.SkillPointTime), today_buy_count = ch.BuySkillPointCount };
        }

        /// <summary>
        /// Points are bought only when none are left: the VIP row's sk_points for the diamonds of
        /// today's next purchase in its skill_d ("cost|times" entries, '-' between).
        /// </summary>
        public static object BuySkillPoint(Server server)
        {
            long now = Stamina.Now();
            RecoverSkillPoints(server, now);
            Character ch = server.Account.Character;
            if (ch.SkillPoint > 0)
                return new Failure(RetCode.HERO_SKILL_NOT_ZERO);
            JObject vip = server.Tables.Row("VIP", ch.Vip);
            List<int> costs = new List<int>();
            foreach (string entry in Str(vip, "skill_d").Split('-', StringSplitOptions.RemoveEmptyEntries))
            {
                List<int> pair = Ints(entry, '|');
                for (int i = 0; pair.Count > 1 && i < pair[1]; i++)
                    costs.Add(pair[0]);
            }
            if (ch.BuySkillPointCount >= costs.Count)
                return new Failure(RetCode.HERO_SKILL_COUNT_NOT_BUY);
            int diamonds = costs[ch.BuySkillPointCount];
            if (ch.Diamond < diamonds)
                return new Failure(RetCode.HERO_SKILL_NOT_ENOUGH_DIAMOND);
            ch.Diamond -= diamonds;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
            ch.BuySkillPointCount++;
            ch.SkillPoint += Int(vip, "sk_points");
            ch.SkillPointTime = now;
            return new S2CBuySkillPoint { skill_point = ch.SkillPoint, sum_point_time = 0, today_buy_count = ch.BuySkillPointCount };
        }

        /// <summary>
        /// A skill after the first goes up one level for a point and the Exp row's skill_money of
        /// its level, up to the hero's level.
        /// </summary>
        public static object UpgradeSkill(Server server, C2SUpgradeHeroSkill req)
        {
            Character ch = server.Account.Character;
            GameServer.Hero hero = Find(server.Account, req.hero_template_id);
            if (hero == null)
                return new Failure(RetCode.HERO_SKILL_UPGRADE_HERO_NOT_EXIST);
            if (req.skill_index < 0 || req.skill_index >= hero.SkillLevels.Count)
                return new Failure(RetCode.HERO_SKILL_UPGRADE_SKILL_INDEX_ERROR);
            int level = hero.SkillLevels[req.skill_index];
            if (level >= hero.Level)
                return new Failure(RetCode.HERO_SKILL_UPGRADE_LEVEL_MAX);
            RecoverSkillPoints(server, Stamina.Now());
            if (ch.SkillPoint <= 0)
                return new Failure(RetCode.HERO_SKILL_UPGRADE_POINT_NOT_ENOUGH);
            int gold = server.Tables.Int("Exp", level, "skill_money");
            if (ch.Coins < gold)
                return new Failure(RetCode.HERO_SKILL_UPGRADE_MONEY_NOT_ENOUGH);
            Coins(server, -gold);
            if (ch.SkillPoint >= FullSkillPoint(server))
                ch.SkillPointTime = Stamina.Now();
            ch.SkillPoint--;
            hero.SkillLevels[req.skill_index] = level + 1;
            return new S2CUpgradeHeroSkill { hero_template_id = hero.TemplateId, skill_index = req.skill_index, skill_level = level + 1, skill_point = ch.SkillPoint };
        }

        // ---- runes ----

        /// <summary>
        /// Slots 3 to 5 open with hammers: Others 1710 ("a-b-c") gives the count for the slots
        /// already opened; the character needs Others 1711's level.
        /// </summary>
        public static object UnlockRune(Server server, C2SUnlockRune req)
        {
            Account account = server.Account;
            GameServer.Hero hero = Find(account, req.hero_id);
            if (hero == null || req.position < 0 || req.position > 5)
                return new Failure(RetCode.RUNE_PARAM_ERROR);
            if (req.position < 3 || hero.RuneOpen.Contains(req.position))
                return new Failure(RetCode.RUNE_POSITION_ALREADY_OPEN);
            List<int> counts = Ints(OtherValue(server, 1710), '-');
            int need = counts.Count == 0 ? 0 : counts[Math.Min(hero.RuneOpen.Count, counts.Count - 1)];
            if (Count(account, RuneHammerId) < need)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            Take(server, RuneHammerId, need);
            hero.RuneOpen.Add(req.position);
            return new S2CUnlockRune { position = req.position };
        }

        /// <summary>
        /// A rune (Items type 15) set in an open slot (0 to 2 are open from the start) for the
        /// Others 1712 gold of its quality ("a|b|c"); the rune it replaces goes back to the bag.
        /// </summary>
        public static object PutupRune(Server server, C2SPutupRune req)
        {
            Account account = server.Account;
            GameServer.Hero hero = Find(account, req.hero_id);
            if (hero == null || req.position < 0 || req.position > 5)
                return new Failure(RetCode.RUNE_PARAM_ERROR);
            if (req.position >= 3 && !hero.RuneOpen.Contains(req.position))
                return new Failure(RetCode.RUNE_POSITION_NOT_OPEN);
            JObject rune = server.Tables.Row("Items", req.rune_template_id);
            if (rune == null || Int(rune, "type") != RuneType)
                return new Failure(RetCode.RUNE_TYPE_INVALID);
            if (hero.Runes.TryGetValue(req.position, out int old) && old == req.rune_template_id)
                return new Failure(RetCode.RUNE_POSITION_ALREADY_EXIST);
            if (Count(account, req.rune_template_id) < 1)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            List<int> golds = Ints(OtherValue(server, 1712), '|');
            int quality = Int(rune, "quality");
            int gold = quality < golds.Count ? golds[quality] : 0;
            if (account.Character.Coins < gold)
                return new Failure(RetCode.INSUFFICIENT_COINS);
            Coins(server, -gold);
            Take(server, req.rune_template_id, 1);
            S2CPutupRune reply = new S2CPutupRune { position = req.position, rune_template_id = req.rune_template_id };
            if (old != 0)
            {
                Item back = Give(server, old, 1);
                reply.back_items.Add(new ProtoItemInfo { id = back.Id, template_id = old, count = 1 });
            }
            hero.Runes[req.position] = req.rune_template_id;
            return reply;
        }

        /// <summary>
        /// RuneCombine row of the target quality: number runes of the quality below (one kind,
        /// the Items value) and coins; base_success_rate plus the rune potions' value, in
        /// thousandths. Success gives a rune of that kind a quality up; a failure gives the runes
        /// back (the potions and coins are spent).
        /// </summary>
        public static object RuneCombine(Server server, C2SRuneCombie req)
        {
            Account account = server.Account;
            JObject row = server.Tables.Row("RuneCombine", req.target_quality);
            if (row == null)
                return new Failure(RetCode.RUNE_COMBINE_QUALITY_ERROR);
            int kind = -1, runes = 0;
            foreach (ProtoItemInfo r in req.rune_item)
            {
                JObject item = server.Tables.Row("Items", r.template_id);
                if (item == null || Int(item, "type") != RuneType || Int(item, "quality") != req.target_quality - 1 || (kind >= 0 && Int(item, "value") != kind))
                    return new Failure(RetCode.RUNE_COMBINE_RUNE_ERROR);
                kind = Int(item, "value");
                if (r.count <= 0 || Count(account, r.template_id) < r.count)
                    return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
                runes += r.count;
            }
            if (runes != Int(row, "number"))
                return new Failure(RetCode.RUNE_COMBINE_COUNT_ERROR);
            int rate = Int(row, "base_success_rate");
            foreach (ProtoItemInfo b in req.bless_item)
            {
                JObject item = server.Tables.Row("Items", b.template_id);
                if (item == null || Int(item, "type") != RunePotionType || b.count <= 0 || Count(account, b.template_id) < b.count)
                    return new Failure(RetCode.RUNE_COMBINE_BLESS_ERROR);
                rate += Int(item, "value") * b.count;
            }
            int coins = Int(row, "coins");
            if (account.Character.Coins < coins)
                return new Failure(RetCode.INSUFFICIENT_COINS);
            int made = server.Tables.Rows("Items").OfType<JObject>()
                .Where(i => Int(i, "type") == RuneType && Int(i, "quality") == req.target_quality && Int(i, "value") == kind)
                .Select(i => Int(i, "id")).FirstOrDefault();
            if (made == 0)
                return new Failure(RetCode.RUNE_COMBINE_QUALITY_ERROR);
            Coins(server, -coins);
            foreach (ProtoItemInfo b in req.bless_item)
                Take(server, b.template_id, b.count);
            S2CRuneCombie reply = new S2CRuneCombie { is_success = Roll() < rate };
            if (reply.is_success)
            {
                foreach (ProtoItemInfo r in req.rune_item)
                    Take(server, r.template_id, r.count);
                Give(server, made, 1);
                reply.new_rune_id = made;
            }
            else
            {
                foreach (ProtoItemInfo r in req.rune_item)
                    reply.back_item.Add(new ProtoItemInfo { id = r.id, template_id = r.template_id, count = r.count });
            }
            return reply;
        }

        // ---- the account's bag and money ----

        public static GameServer.Hero Find(Account account, int templateId)
        {
            return account.Heroes.FirstOrDefault(h => h.TemplateId == templateId);
        }

        public static int Count(Account account, int templateId)
        {
            return account.Items.Where(i => i.TemplateId == templateId).Sum(i => i.Count);
        }

        /// <summary>Takes items from the bag and pushes the stack's new count (PushItemChange).</summary>
        public static void Take(Server server, int templateId, int count)
        {
            Item item = server.Account.Items.First(i => i.TemplateId == templateId);
            item.Count -= count;
            if (item.Count <= 0)
                server.Account.Items.Remove(item);
            server.PushAfterReply(new PushItemChange { id = item.Id, template_id = templateId, count = Math.Max(0, item.Count) });
        }

        /// <summary>Adds items to the bag's stack of the template and pushes its new count.</summary>
        public static Item Give(Server server, int templateId, int count)
        {
            Item item = server.Account.Items.FirstOrDefault(i => i.TemplateId == templateId);
            if (item == null)
            {
                item = new Item { Id = server.Account.NewId(), TemplateId = templateId };
                server.Account.Items.Add(item);
            }
            item.Count += count;
            server.PushAfterReply(new PushItemChange { id = item.Id, template_id = templateId, count = item.Count });
            return item;
        }

        /// <summary>Changes the gold and pushes it (PushPropertyChange COINS).</summary>
        public static void Coins(Server server, int change)
        {
            if (change == 0)
                return;
            server.Account.Character.Coins += change;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.COINS, value = server.Account.Character.Coins });
        }

        // ---- table fields ----

        static int MaxLevel(Server server)
        {
            int max = Other(server, 1644);
            return max > 0 ? max : int.MaxValue;
        }

        /// <summary>The equip_N entry of a Hero row for an advance grade (the last past the list).</summary>
        static int EquipId(JObject heroRow, int position, int grade)
        {
            List<int> ids = Ints(Str(heroRow, "equip_" + position));
            return ids.Count == 0 ? 0 : ids[Math.Min(grade, ids.Count - 1)];
        }

        static string OtherValue(Server server, int id)
        {
            return Str(server.Tables.Row("Others", id), "value");
        }

        static int Other(Server server, int id)
        {
            int.TryParse(OtherValue(server, id), out int value);
            return value;
        }

        static string Str(JObject row, string field)
        {
            JToken value = row == null ? null : row[field];
            return value == null || value.Type == JTokenType.Null ? string.Empty : (string)value;
        }

        static int Int(JObject row, string field)
        {
            JToken value = row == null ? null : row[field];
            return value == null || value.Type == JTokenType.Null ? 0 : (int)value;
        }

        static float Float(JObject row, string field)
        {
            JToken value = row == null ? null : row[field];
            return value == null || value.Type == JTokenType.Null ? 0 : (float)value;
        }

        static List<int> Ints(string text, char separator = '-')
        {
            List<int> list = new List<int>();
            foreach (string part in (text ?? string.Empty).Split(separator))
                if (int.TryParse(part.Trim(), out int n))
                    list.Add(n);
            return list;
        }
    }
}

// Stand-in for the game's server: the secret realm (a run through the points of one SecretMap row:
// formation, wars, random award chests, soldiers revived) and the enemy invasion (EnemyInvade rows),
// each answered from the account's state by the rules of the Secret, SecretMap, SecretSoldier,
// EnemyInvade, Award and Others tables.
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.battle;
using game.module.question;
using game.module.secret;
using Newtonsoft.Json.Linq;

namespace GameServer.Handlers
{
    public static class Secret
    {
        public static void Register(Server server)
        {
            SecretRealm realm = server.Account.Secret;
            Func<Connection, Failure> notIn = c => c.InGame ? null : new Failure(RetCode.NO_PLAYER_INFO);

            server.On<C2SListSecret>((c, req) => (object)notIn(c) ?? realm.List());
            server.On<C2SSecretHero>((c, req) => (object)notIn(c) ?? realm.Formation());
            server.On<C2SSecretUsedHero>((c, req) => (object)notIn(c) ?? realm.Used());
            server.On<C2SSecretWar>((c, req) => (object)notIn(c) ?? realm.War(server, req));
            server.On<C2SSecretFormation>((c, req) => (object)notIn(c) ?? realm.SetFormation(server, req));
            server.On<C2SSecretWarEnd>((c, req) => (object)notIn(c) ?? realm.WarEnd(server, req));
            server.On<C2SSecretRandomAward>((c, req) => (object)notIn(c) ?? realm.TakeRandomAward(server, req));
            server.On<C2SSecretNpcResurrect>((c, req) => (object)notIn(c) ?? realm.Resurrect(server, req));
            server.On<C2SViewEnemyInvade>((c, req) => (object)notIn(c) ?? realm.ViewInvade());
            server.On<C2SStartEnemyInvade>((c, req) => (object)notIn(c) ?? realm.StartInvade(server, req));
            server.On<C2SEndEnemyInvade>((c, req) => (object)notIn(c) ?? realm.EndInvade(server, req));
            // The battle scene tells that it has loaded; ServerNetEvent names no reply.
            server.On<C2SReadyStart>((c, req) => (object)notIn(c) ?? Server.Ack);
        }
    }

    /// <summary>
    /// The account's secret realm and enemy invasion.
    /// </summary>
    public sealed class SecretRealm
    {
        public const int HeroType = 1;
        public const int SoldierType = 2;
        /// <summary>Members of a formation, and heroes among them (the client's limits).</summary>
        public const int MaxFormation = 5;
        public const int MaxHeroes = 2;
        /// <summary>S2CSecretWar.is_reset: 0 the war starts, 1 the run was reset; 2 a point chosen.</summary>
        public const int WarStarts = 0, RunReset = 1, PointChosen = 2;
        /// <summary>The Others row whose value is the diamonds that revive a soldier.</summary>
        public const int ResurrectCostRow = 1574;
        /// <summary>Invasions a day; no table names the number.</summary>
        public const int InvadeAttacksPerDay = 3;

        /// <summary>The SecretMap row of the run; 0 before one is chosen.</summary>
        public int PointId;
        /// <summary>The last Secret row (copy) the run cleared; 0 none.</summary>
        public int CopyId;
        /// <summary>The SecretSoldier row (a level) of the run's soldiers, fixed when the run starts.</summary>
        public int Level;
        /// <summary>The copy being fought; 0 when no war is on.</summary>
        public int WarCopyId;
        public readonly List<SecretHero> OnFormation = new List<SecretHero>();
        /// <summary>Heroes and soldiers that have fought or left the formation, with their HP (percent) and anger.</summary>
        public readonly List<SecretHero> UsedHeroes = new List<SecretHero>();
        public readonly List<SecretRandomAward> RandomAwards = new List<SecretRandomAward>();

        public int InvadeAttacks;
        public long InvadeDay;
        /// <summary>The EnemyInvade row being fought; 0 when none.</summary>
        public int InvadeLevel;
        public readonly List<int> InvadeHeroes = new List<int>();

        public Random Random = new Random();

        public S2CListSecret List()
        {
            S2CListSecret reply = new S2CListSecret { point_id = PointId, copy_id = CopyId, level = Level };
            reply.randomAward.AddRange(RandomAwards);
            return reply;
        }

        public S2CSecretHero Formation()
        {
            S2CSecretHero reply = new S2CSecretHero();
            reply.onFormaHeroNpc.AddRange(OnFormation);
            return reply;
        }

        public S2CSecretUsedHero Used()
        {
            S2CSecretUsedHero reply = new S2CSecretUsedHero();
            reply.usedHeroNpc.AddRange(UsedHeroes);
            return reply;
        }

        /// <summary>The Secret ids of a SecretMap row, in order ("101|102|103").</summary>
        static List<int> Copies(JObject point)
        {
            return ((string)point["secret"] ?? string.Empty).Split('|')
                .Select(s => int.TryParse(s.Trim(), out int id) ? id : 0).Where(id => id != 0).ToList();
        }

        /// <summary>
        /// choose_type 1 chooses the point (a run keeps its point once a copy is cleared; a point
        /// cleared to its end starts a new run, answered as a reset); 2 starts the war on the copy
        /// after the last cleared one, with a formation, the stamina the copy costs and no award
        /// chest left unopened.
        /// </summary>
        public object War(Server server, C2SSecretWar req)
        {
            Character ch = server.Account.Character;
            JObject point = server.Tables.Row("SecretMap", req.point_id);
            if (point == null || !Copies(point).Contains(req.copy_id) || server.Tables.Row("Secret", req.copy_id) == null)
                return new Failure(RetCode.SECRET_PARAM_ERROR);
            if (((int?)point["lv"] ?? 0) > ch.Level)
                return new Failure(RetCode.SECRET_POINT_NOT_LOCK);
            if (WarCopyId != 0)
                return new Failure(RetCode.SECRET_IN_BATTLE);
            if (req.choose_type == 1 && RunCleared(server))
            {
                Reset();
                return new S2CSecretWar { is_reset = RunReset };
            }
            if (CopyId != 0 && PointId != req.point_id)
                return new Failure(RetCode.SECRET_CAN_NOT_CHANGE_POINT);
            List<int> copies = Copies(point);
            if (req.choose_type == 1)
            {
                PointId = req.point_id;
                if (Level == 0)
                    Level = ch.Level;
                return new S2CSecretWar { is_reset = PointChosen };
            }
            if (req.choose_type != 2 || PointId != req.point_id)
                return new Failure(RetCode.SECRET_PARAM_ERROR);
            int next = CopyId == 0 ? copies[0] : copies.IndexOf(CopyId) + 1 < copies.Count ? copies[copies.IndexOf(CopyId) + 1] : 0;
            if (copies.IndexOf(req.copy_id) < copies.IndexOf(CopyId) + 1)
                return new Failure(RetCode.SECRET_CANT_NOT_REPEAT);
            if (req.copy_id != next)
                return new Failure(RetCode.SECRET_MUST_FIRST);
            if (RandomAwards.Any(a => a.is_get == 0))
                return new Failure(RetCode.SECRET_HAS_AWARD_NOT_GET);
            if (OnFormation.Count == 0)
                return new Failure(RetCode.SECRET_HERO_NOT_IN_FORMATION);
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            if (ch.Strength < server.Tables.Int("Secret", req.copy_id, "strength"))
                return new Failure(RetCode.SECRET_STRENGTH_LACK);
            WarCopyId = req.copy_id;
            return new S2CSecretWar { is_reset = WarStarts };
        }

        /// <summary>The run's last copy is cleared and its award chests opened.</summary>
        bool RunCleared(Server server)
        {
            JObject point = server.Tables.Row("SecretMap", PointId);
            return point != null && CopyId != 0 && CopyId == Copies(point).Last() && RandomAwards.Count == 0;
        }

        void Reset()
        {
            PointId = CopyId = Level = 0;
            OnFormation.Clear();
            UsedHeroes.Clear();
        }

        /// <summary>The soldier monsters of the run's level ("m1-m2-m3"); npc numbers 2i+1 and 2i+2 are soldier i.</summary>
        List<int> Soldiers(Server server, Character ch)
        {
            JObject row = server.Tables.Row("SecretSoldier", Level == 0 ? ch.Level : Level);
            return ((string)row?["soldier"] ?? string.Empty).Split('-')
                .Select(s => int.TryParse(s.Trim(), out int id) ? id : 0).Where(id => id != 0).ToList();
        }

        static SecretHero Find(List<SecretHero> list, int type, int id)
        {
            return list.FirstOrDefault(h => h.hero_type == type && h.hero_id == id);
        }

        /// <summary>
        /// choose_type 0 puts a hero (hero_type 1, its template id) or a soldier (2, its npc number)
        /// into the formation, 1 takes it out into the used list. HP and anger are the server's: a
        /// used member keeps what it had left; a dead one stays out.
        /// </summary>
        public object SetFormation(Server server, C2SSecretFormation req)
        {
            Account account = server.Account;
            if (WarCopyId != 0)
                return new Failure(RetCode.SECRET_IN_BATTLE);
            if (req.hero_type == HeroType)
            {
                if (!account.Heroes.Any(h => h.TemplateId == req.hero_id))
                    return new Failure(RetCode.SECRET_HERO_NOT_EXIST);
            }
            else if (req.hero_type == SoldierType)
            {
                if (req.hero_id < 1 || req.hero_id > 2 * Soldiers(server, account.Character).Count)
                    return new Failure(RetCode.SECRET_NPC_NOT_EXIST);
            }
            else
            {
                return new Failure(RetCode.SECRET_PARAM_ERROR);
            }
            SecretHero member = Find(OnFormation, req.hero_type, req.hero_id);
            SecretHero used = Find(UsedHeroes, req.hero_type, req.hero_id);
            if (req.choose_type == 0)
            {
                if (member != null)
                    return new Failure(RetCode.SECRET_HERO_IN_FORMATION);
                if (OnFormation.Count >= MaxFormation)
                    return new Failure(RetCode.SECRET_CAN_NOT_OVER_FORMAT_CNT);
                if (req.hero_type == HeroType && OnFormation.Count(h => h.hero_type == HeroType) >= MaxHeroes)
                    return new Failure(RetCode.SECRET_OVER_HERO_MAX_CNT);
                if (used != null && used.HP <= 0)
                    return new Failure(RetCode.SECRET_HERO_DIED);
                member = new SecretHero { hero_type = req.hero_type, hero_id = req.hero_id, HP = used?.HP ?? 100, anger = used?.anger ?? 0 };
                OnFormation.Add(member);
                if (Level == 0)
                    Level = account.Character.Level;
            }
            else
            {
                if (member == null)
                    return new Failure(RetCode.SECRET_HERO_NOT_IN_FORMATION);
                OnFormation.Remove(member);
                AddUsed(member);
            }
            return new S2CSecretFormation { choose_type = req.choose_type, hero_type = member.hero_type, hero_id = member.hero_id, HP = member.HP, anger = member.anger };
        }

        void AddUsed(SecretHero member)
        {
            SecretHero used = Find(UsedHeroes, member.hero_type, member.hero_id);
            if (used == null)
                UsedHeroes.Add(new SecretHero { hero_type = member.hero_type, hero_id = member.hero_id, HP = member.HP, anger = member.anger });
            else
            {
                used.HP = member.HP;
                used.anger = member.anger;
            }
        }

        /// <summary>
        /// Ends the war on its copy. The whole formation has then been used: the survivors the
        /// client names keep their HP and anger, the others are dead; the formation is emptied. A
        /// win clears the copy, gives its serveraward items, and leaves an award chest when the copy
        /// has one (awardchest: an Award row); it costs the copy's strength, a loss its loseenergy.
        /// A result with no survivor (the client's timeout) clears nothing and costs as a loss.
        /// </summary>
        public object WarEnd(Server server, C2SSecretWarEnd req)
        {
            if (WarCopyId == 0 || req.copy_id != WarCopyId || req.point_id != PointId)
                return new Failure(RetCode.SECRET_NOT_IN_BATTLE);
            Character ch = server.Account.Character;
            bool won = req.result && req.secretHero.Count > 0;
            foreach (SecretHero member in OnFormation)
            {
                SecretHero left = won ? Find(req.secretHero, member.hero_type, member.hero_id) : null;
                member.HP = left == null ? 0 : Math.Clamp(left.HP, 0, 100);
                member.anger = left == null ? 0 : Math.Max(left.anger, 0);
                AddUsed(member);
            }
            OnFormation.Clear();
            WarCopyId = 0;

            S2CSecretWarEnd reply = new S2CSecretWarEnd { result = req.result, is_interrupt = req.is_interrupt };
            string cost = won ? "strength" : "loseenergy";
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            ch.Strength = Math.Max(0, ch.Strength - server.Tables.Int("Secret", req.copy_id, cost));
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            if (won)
            {
                CopyId = req.copy_id;
                foreach (ItemCount award in ItemCount.Parse((string)server.Tables.Row("Secret", req.copy_id)["serveraward"]))
                {
                    Heroes.Give(server, award.TemplateId, award.Count);
                    reply.secretAward.Add(new SecretAward { award_id = award.TemplateId, award_cnt = award.Count });
                }
                JObject chest = server.Tables.Row("Award", server.Tables.Int("Secret", req.copy_id, "awardchest"));
                List<ItemCount> choices = chest == null ? new List<ItemCount>() : ItemCount.Parse((string)chest["award"]);
                if (choices.Count > 0)
                {
                    ItemCount pick = choices[Random.Next(choices.Count)];
                    SecretRandomAward random = new SecretRandomAward { copy_id = req.copy_id, is_get = 0 };
                    random.secretAward.Add(new SecretAward { award_id = pick.TemplateId, award_cnt = pick.Count });
                    RandomAwards.Add(random);
                }
            }
            reply.randomAward.AddRange(RandomAwards);
            return reply;
        }

        /// <summary>Opens the award chest of a cleared copy: its items go to the bag, the chest goes.</summary>
        public object TakeRandomAward(Server server, C2SSecretRandomAward req)
        {
            SecretRandomAward chest = RandomAwards.FirstOrDefault(a => a.copy_id == req.copy_id);
            if (chest == null)
                return new Failure(RetCode.SECRET_PARAM_ERROR);
            RandomAwards.Remove(chest);
            foreach (SecretAward award in chest.secretAward)
                Heroes.Give(server, award.award_id, award.award_cnt);
            return new S2CSecretRandomAward { copy_id = req.copy_id };
        }

        /// <summary>A dead soldier of the run comes back at full HP for the diamonds the Others row asks.</summary>
        public object Resurrect(Server server, C2SSecretNpcResurrect req)
        {
            Character ch = server.Account.Character;
            if (req.npc_site < 1 || req.npc_site > 2 * Soldiers(server, ch).Count)
                return new Failure(RetCode.SECRET_NPC_NOT_EXIST);
            SecretHero used = Find(UsedHeroes, SoldierType, req.npc_site);
            if (used == null || used.HP > 0)
                return new Failure(RetCode.SECRET_PARAM_ERROR);
            JObject row = server.Tables.Row("Others", ResurrectCostRow);
            int cost = row == null ? 0 : int.Parse((string)row["value"]);
            if (ch.Diamond < cost)
                return new Failure(RetCode.SECRET_DIAMOND_COIN_LACK);
            ch.Diamond -= cost;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
            used.HP = 100;
            used.anger = 0;
            return new S2CSecretNpcResurrect { npc_site = req.npc_site };
        }

        void CountInvadeDay()
        {
            long day = Stamina.Now() / 86400;
            if (day != InvadeDay)
            {
                InvadeDay = day;
                InvadeAttacks = 0;
            }
        }

        public S2CViewEnemyInvade ViewInvade()
        {
            CountInvadeDay();
            S2CViewEnemyInvade reply = new S2CViewEnemyInvade { left_attack_count = InvadeAttacksPerDay - InvadeAttacks };
            reply.selected_hero.AddRange(InvadeHeroes);
            return reply;
        }

        /// <summary>
        /// Starts an invasion of an EnemyInvade row (its level) with heroes the account owns: the
        /// character's level must reach the row's, an attack of the day must be left and the
        /// stamina must cover the row's strength. The reply lists what a win gives (serveraward).
        /// </summary>
        public object StartInvade(Server server, C2SStartEnemyInvade req)
        {
            Account account = server.Account;
            JObject row = server.Tables.Row("EnemyInvade", req.level);
            if (row == null || req.selected_hero.Count == 0 || req.selected_hero.Distinct().Count() != req.selected_hero.Count
                || req.selected_hero.Any(id => !account.Heroes.Any(h => h.TemplateId == id)))
                return new Failure(RetCode.INVADE_PARAM_ERROR);
            if (((int?)row["level"] ?? 0) > account.Character.Level)
                return new Failure(RetCode.INVADE_LEVEL_TOO_LOW);
            CountInvadeDay();
            if (InvadeAttacks >= InvadeAttacksPerDay)
                return new Failure(RetCode.INVADE_COUNT_MAX);
            Stamina.Recover(account.Character, server.Tables, Stamina.Now());
            if (account.Character.Strength < ((int?)row["strength"] ?? 0))
                return new Failure(RetCode.SECRET_STRENGTH_LACK);
            InvadeAttacks++;
            InvadeLevel = req.level;
            InvadeHeroes.Clear();
            InvadeHeroes.AddRange(req.selected_hero);
            S2CStartEnemyInvade reply = new S2CStartEnemyInvade();
            foreach (ItemCount award in InvadeAwards(row, false))
                reply.reward_items.Add(new ProtoItemInfoRaw { template_id = award.TemplateId, count = award.Count });
            return reply;
        }

        /// <summary>
        /// serveraward: "token|count-heroShard|count|min|max-equipShard|count|min|max-cardPack|count|min|max";
        /// a win gives the token and, of each other part, count draws of min to max each. The
        /// start's list names each part once with its count.
        /// </summary>
        List<ItemCount> InvadeAwards(JObject row, bool draw)
        {
            List<ItemCount> awards = new List<ItemCount>();
            foreach (string part in ((string)row["serveraward"] ?? string.Empty).Split('-'))
            {
                int[] f = part.Split('|').Select(s => int.TryParse(s.Trim(), out int v) ? v : 0).ToArray();
                if (f.Length < 2 || f[0] == 0)
                    continue;
                int count = f[1];
                if (draw && f.Length >= 4)
                {
                    count = 0;
                    for (int i = 0; i < f[1]; i++)
                        count += Random.Next(f[2], f[3] + 1);
                }
                if (count > 0)
                    awards.Add(new ItemCount(f[0], count));
            }
            return awards;
        }

        /// <summary>Ends the invasion: a win gives the row's awards and costs its strength, a loss its loseenergy.</summary>
        public object EndInvade(Server server, C2SEndEnemyInvade req)
        {
            if (InvadeLevel == 0)
                return new Failure(RetCode.INVADE_PARAM_ERROR);
            Character ch = server.Account.Character;
            JObject row = server.Tables.Row("EnemyInvade", InvadeLevel);
            InvadeLevel = 0;
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            ch.Strength = Math.Max(0, ch.Strength - ((int?)row[req.is_win ? "strength" : "loseenergy"] ?? 0));
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            S2CEndEnemyInvade reply = new S2CEndEnemyInvade { is_win = req.is_win };
            if (req.is_win)
            {
                foreach (ItemCount award in InvadeAwards(row, true))
                {
                    Heroes.Give(server, award.TemplateId, award.Count);
                    reply.reward_items.Add(new ProtoItemInfoRaw { template_id = award.TemplateId, count = award.Count });
                }
            }
            return reply;
        }
    }

    /// <summary>An "id|count" entry of a table's list ("id|count-id|count", CFTools' separators).</summary>
    public readonly struct ItemCount
    {
        public readonly int TemplateId;
        public readonly int Count;
        public ItemCount(int templateId, int count) { TemplateId = templateId; Count = count; }

        public static List<ItemCount> Parse(string list)
        {
            List<ItemCount> items = new List<ItemCount>();
            foreach (string entry in (list ?? string.Empty).Split('-'))
            {
                string[] f = entry.Split('|');
                if (f.Length >= 2 && int.TryParse(f[0].Trim(), out int id) && int.TryParse(f[1].Trim(), out int count) && id != 0 && count > 0)
                    items.Add(new ItemCount(id, count));
            }
            return items;
        }
    }
}

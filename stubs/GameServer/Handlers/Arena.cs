// Stand-in for the game's server: the arena (ArenaNet's requests). The ladder is the character and
// the Robot table's robots, one place each (rank 1 first); the character enters below the robots.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using lion.netty4.proto;
using game.module.activity;
using game.module.battle;
using game.module.question;

namespace GameServer
{
    /// <summary>
    /// One place on the arena ladder: the character (Robot null) or a robot of the Robot table.
    /// </summary>
    public sealed class ArenaContestant
    {
        public bool IsSelf;
        /// <summary>The Robot table row (id, teamlevel, fighting, formation), or null for the character.</summary>
        public Newtonsoft.Json.Linq.JObject Robot;
        public int RobotId { get { return Robot == null ? 0 : (int)Robot["id"]; } }
    }

    /// <summary>
    /// A fight the character fought, as the record list and the replay show it.
    /// </summary>
    public sealed class ArenaRecord
    {
        public int Id;
        public int AttackTime;
        public bool IsWin;
        public int RankChange;
        public int RobotId;
        public string TargetName;
        /// <summary>ReplayModel's text: "win#left heroes#right heroes#isPlayer".</summary>
        public string Report;
    }

    /// <summary>
    /// The character's arena state.
    /// </summary>
    public sealed class ArenaState
    {
        /// <summary>Attacks a day and what a purchase gives back: the client sets 5 after a purchase.</summary>
        public const int AttackCount = 5;
        /// <summary>Seconds to wait after a fight before the next one (or pay Others 1280 to skip).</summary>
        public const int CdSeconds = 600;

        public readonly List<ArenaContestant> Ladder = new List<ArenaContestant>();
        public int BestRank;
        public int LeftAttackCount = AttackCount;
        /// <summary>Unix seconds when the cooldown ends.</summary>
        public long CdEnd;
        public readonly List<int> DefenceTeam = new List<int>();
        /// <summary>The attack team last sent into a fight.</summary>
        public readonly List<int> SelectedHeroes = new List<int>();
        /// <summary>The three contestants offered to attack.</summary>
        public readonly List<ArenaContestant> Enemies = new List<ArenaContestant>();
        public readonly List<ArenaRecord> Records = new List<ArenaRecord>();
        /// <summary>The fight begun by C2SArenaStartBattle and not yet ended; null if none.</summary>
        public ArenaContestant Fighting;
        readonly Random random = new Random();

        public int RankOf(ArenaContestant c) { return Ladder.IndexOf(c) + 1; }

        public ArenaContestant Self { get { return Ladder.FirstOrDefault(c => c.IsSelf); } }

        public int Cd(long now) { return (int)Math.Max(0, CdEnd - now); }

        /// <summary>
        /// Fills the ladder with the Robot table's rows in id order and puts the character below them.
        /// </summary>
        public void Join(Tables tables)
        {
            if (Ladder.Count > 0)
                return;
            foreach (var row in tables.Rows("Robot").OfType<Newtonsoft.Json.Linq.JObject>().OrderBy(r => (int)r["id"]))
                Ladder.Add(new ArenaContestant { Robot = row });
            Ladder.Add(new ArenaContestant { IsSelf = true });
            BestRank = Ladder.Count;
            PickEnemies();
        }

        /// <summary>
        /// Three contestants to attack, at random among the ten placed nearest above the character
        /// (those below it when fewer than three are above).
        /// </summary>
        public void PickEnemies()
        {
            int own = RankOf(Self);
            List<ArenaContestant> above = Ladder.Take(own - 1).Reverse().Take(10).ToList();
            List<ArenaContestant> pool = above.Count >= 3 ? above : above.Concat(Ladder.Skip(own)).Take(3).ToList();
            Enemies.Clear();
            while (Enemies.Count < 3 && pool.Count > 0)
            {
                int i = random.Next(pool.Count);
                Enemies.Add(pool[i]);
                pool.RemoveAt(i);
            }
            Enemies.Sort((a, b) => RankOf(a).CompareTo(RankOf(b)));
        }

        /// <summary>Skips the cooldown for the given diamonds; RET_OK or the refusal.</summary>
        public RetCode ResetCd(Character ch, int diamonds, long now)
        {
            if (Cd(now) == 0)
                return RetCode.ARENA_NOT_NEED_RESET_CD;
            if (ch.Diamond < diamonds)
                return RetCode.DIAMOND_NOT_ENOUGH;
            ch.Diamond -= diamonds;
            CdEnd = 0;
            return RetCode.RET_OK;
        }

        /// <summary>
        /// Buys AttackCount attacks for the given diamonds once none are left; RET_OK or the refusal.
        /// </summary>
        public RetCode BuyAttackCount(Character ch, int diamonds)
        {
            if (LeftAttackCount > 0)
                return RetCode.ARENA_NOT_NEED_RESET_ATTACK_COUNT;
            if (ch.Diamond < diamonds)
                return RetCode.DIAMOND_NOT_ENOUGH;
            ch.Diamond -= diamonds;
            LeftAttackCount = AttackCount;
            return RetCode.RET_OK;
        }

        /// <summary>
        /// Begins a fight with one of the offered contestants, named by its place among them, its
        /// rank and its robot id; RET_OK or the refusal.
        /// </summary>
        public RetCode Start(Account account, C2SArenaStartBattle req, long now)
        {
            if (LeftAttackCount <= 0)
                return RetCode.ARENA_ATTACK_COUNT_USEUP;
            if (Cd(now) > 0)
                return RetCode.ARENA_ATTACK_IN_CD;
            if (!Owned(account, req.selected_hero))
                return RetCode.ARENA_HERO_ID_INVALID;
            // Robots take no revenge and are the only others on the ladder, so a revenge names no
            // one.
            if (req.is_revenge || req.enemy_index < 0 || req.enemy_index >= Enemies.Count)
                return RetCode.ARENA_PARAM_ERROR;
            ArenaContestant target = Enemies[req.enemy_index];
            if (RankOf(target) != req.target_rank || target.RobotId != req.robot_id)
                return RetCode.ARENA_PARAM_ERROR;
            Fighting = target;
            SelectedHeroes.Clear();
            SelectedHeroes.AddRange(req.selected_hero);
            return RetCode.RET_OK;
        }

        /// <summary>One to five of the character's heroes (template ids), each once.</summary>
        public static bool Owned(Account account, List<int> heroes)
        {
            return heroes.Count > 0 && heroes.Count <= 5 && heroes.Distinct().Count() == heroes.Count
                && heroes.All(id => account.Heroes.Any(h => h.TemplateId == id));
        }

        /// <summary>
        /// Ends the fight begun: a win over a contestant placed above swaps the two places.
        /// Returns the character's change of rank (positive: up).
        /// </summary>
        public int End(bool win, long now)
        {
            ArenaContestant target = Fighting, self = Self;
            Fighting = null;
            LeftAttackCount--;
            CdEnd = now + CdSeconds;
            int own = RankOf(self), theirs = RankOf(target);
            if (!win || theirs > own)
                return 0;
            Ladder[own - 1] = target;
            Ladder[theirs - 1] = self;
            BestRank = Math.Min(BestRank, theirs);
            return own - theirs;
        }
    }
}

namespace GameServer.Handlers
{
    public static class Arena
    {
        /// <summary>Module id of the arena (SystemModule row 7, as ArenaStatus reads it).</summary>
        public const int ModuleId = 7;

        public static void Register(Server server)
        {
            Account account = server.Account;
            Tables tables = server.Tables;
            ArenaState arena = account.Arena;

            // Every arena request needs the character in game and at the module's level.
            Func<Connection, Failure> refuse = c =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                if (account.Character.Level < tables.Int("SystemModule", ModuleId, "lv"))
                    return new Failure(RetCode.ARENA_NOT_OPEN);
                arena.Join(tables);
                return null;
            };

            server.On<C2SViewArenaPanel>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                S2CViewArenaPanel reply = new S2CViewArenaPanel
                {
                    attatck_cd_time = arena.Cd(Stamina.Now()),
                    best_rank = arena.BestRank,
                    current_rank = arena.RankOf(arena.Self),
                    left_attack_count = arena.LeftAttackCount,
                };
                reply.defence_team.AddRange(arena.DefenceTeam);
                reply.selected_hero.AddRange(arena.SelectedHeroes);
                reply.to_attack_player.AddRange(arena.Enemies.Select(e => ToAttack(arena, e)));
                return reply;
            });

            // The defence team: one to five of the character's heroes (template ids), each once.
            server.On<C2SArenaChangeTeam>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                if (!ArenaState.Owned(account, req.hero_template_id))
                    return new Failure(RetCode.ARENA_HERO_ID_INVALID);
                arena.DefenceTeam.Clear();
                arena.DefenceTeam.AddRange(req.hero_template_id);
                return new S2CArenaChangeTeam();
            });

            server.On<C2SArenaChangeEnemy>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                arena.PickEnemies();
                S2CArenaChangeEnemy reply = new S2CArenaChangeEnemy();
                reply.to_attack_player.AddRange(arena.Enemies.Select(e => ToAttack(arena, e)));
                return reply;
            });

            // Skipping the cooldown costs Others 1280 diamonds.
            server.On<C2SArenaResetCd>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                RetCode ret = arena.ResetCd(account.Character, OthersInt(tables, 1280), Stamina.Now());
                if (ret != RetCode.RET_OK)
                    return new Failure(ret);
                PushDiamonds(server);
                return new S2CArenaResetCd();
            });

            // Attacks are bought back for Others 1281 diamonds once none are left.
            server.On<C2SArenaBuyAttackCount>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                RetCode ret = arena.BuyAttackCount(account.Character, OthersInt(tables, 1281));
                if (ret != RetCode.RET_OK)
                    return new Failure(ret);
                PushDiamonds(server);
                return new S2CArenaBuyAttackCount();
            });

            server.On<C2SArenaStartBattle>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                RetCode ret = arena.Start(account, req, Stamina.Now());
                if (ret != RetCode.RET_OK)
                    return new Failure(ret);
                return new S2CArenaStartBattle { t = Stamina.Now() };
            });

            server.On<C2SArenaEndBattle>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                if (arena.Fighting == null)
                    return new Failure(RetCode.ARENA_PARAM_ERROR);
                ArenaContestant target = arena.Fighting;
                long now = Stamina.Now();
                int change = arena.End(req.is_win, now);
                arena.Records.Add(new ArenaRecord
                {
                    Id = arena.Records.Count + 1,
                    AttackTime = (int)now,
                    IsWin = req.is_win,
                    RankChange = change,
                    RobotId = target.RobotId,
                    TargetName = Name(target),
                    Report = Report(account, tables, req.is_win, arena.SelectedHeroes, target),
                });
                arena.PickEnemies();
                return new S2CArenaEndBattle
                {
                    attatck_cd_time = arena.Cd(now),
                    is_win = req.is_win,
                    left_attack_count = arena.LeftAttackCount,
                };
            });

            server.On<C2SArenaRecord>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                S2CArenaRecord reply = new S2CArenaRecord();
                foreach (ArenaRecord r in arena.Records)
                    reply.record_item.Add(new IOArenaRecordItem
                    {
                        attack_time = r.AttackTime,
                        battle_report_id = r.Id,
                        guild_name = string.Empty,
                        is_attacker = true,
                        is_win = r.IsWin,
                        rank_change = r.RankChange,
                        robot_id = r.RobotId,
                        target_name = r.TargetName,
                    });
                return reply;
            });

            // The place of a contestant; only the character has a player id.
            server.On<C2SArenaViewRank>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                if (req.player_id != account.Character.Id)
                    return new Failure(RetCode.RANK_PLAYER_NOT_EXIST);
                return new S2CArenaViewRank { rank = arena.RankOf(arena.Self) };
            });

            server.On<C2SArenaBattleReport>((c, req) =>
            {
                Failure no = refuse(c);
                if (no != null)
                    return no;
                ArenaRecord record = arena.Records.FirstOrDefault(r => r.Id == req.battle_report_id);
                if (record == null)
                    return new Failure(RetCode.ARENA_PARAM_ERROR);
                return new S2CArenaBattleReport { content_data = Encoding.ASCII.GetBytes(record.Report) };
            });
        }

        static int OthersInt(Tables tables, int id)
        {
            var row = tables.Row("Others", id);
            return row == null ? 0 : int.Parse((string)row["value"]);
        }

        /// <summary>Tells the client the character's diamonds after a payment.</summary>
        static void PushDiamonds(Server server)
        {
            server.PushAfterReply(new PushPropertyChange { module_id = ModuleId, type = PropertyType.DIAMONDS, value = server.Account.Character.Diamond });
        }

        static string Name(ArenaContestant c)
        {
            return "Robot " + c.RobotId;
        }

        static IOArenaToAttackPlayer ToAttack(ArenaState arena, ArenaContestant c)
        {
            return new IOArenaToAttackPlayer
            {
                battle_force = (int?)c.Robot["fighting"] ?? 0,
                guild_name = string.Empty,
                level = Friends.Level(c.Robot),
                name = Name(c),
                rank = arena.RankOf(c),
                robot_id = c.RobotId,
            };
        }

        /// <summary>
        /// The replay text that CRepalyManager's ReplayModel reads: "win#left#right#isPlayer", each
        /// side's units joined by '+' as "id,level,star,quality,skills,equips"; a robot's units are
        /// the monsters of its formation (BattleMonster row), so isPlayer is 0.
        /// </summary>
        static string Report(Account account, Tables tables, bool win, List<int> heroes, ArenaContestant target)
        {
            IEnumerable<string> left = heroes.Select(id => account.Heroes.First(h => h.TemplateId == id))
                .Select(h => h.TemplateId + "," + h.Level + "," + h.EvolutionGrade + "," + h.AdvanceGrade + ",,");
            string monsters = (string)tables.Row("BattleMonster", (int?)target.Robot["formation"] ?? 0)?["monster"] ?? string.Empty;
            IEnumerable<string> right = monsters.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(m => m.Trim() + "," + tables.Int("Monster", int.Parse(m), "lv", 1) + "," + tables.Int("Monster", int.Parse(m), "star") + "," + tables.Int("Monster", int.Parse(m), "quality") + ",,");
            return (win ? 1 : 0) + "#" + string.Join("+", left) + "#" + string.Join("+", right) + "#0";
        }
    }
}

// Stand-in for the game's server: the gods' war (CraftNet's C2SCraft* and C2SBeginMatch). The
// opponents are the stand-in's own: the Robot table's robots (as the arena and the friends name
// them, "Robot <id>"). A match begun (from Others row 1717's level, with three heroes owned or free
// this week) is sought for MatchSeconds; then the robot nearest the character's level is found
// (PushCraftMatchPlayer) unless the match was cancelled before. Then the two sides draft five heroes
// each in six turns, as GodsWarChoseHeroPanel shows them: the character (the left side, first)
// places 0, the robot 0-1, the character 1-2, the robot 2-3, the character 3-4, the robot 4. The
// character picks owned or free heroes (PushCraftSelectHero) and confirms the turn's places
// (PushCraftSelectHeroConfirm); a hero confirmed by either side is taken. The robot takes the Hero
// table's heroes not taken, in order, those the character cannot pick first; after the last turn the battle starts (PushCraftMatchStatus
// op_type 3). An invite goes to a friend only. The battle, from the client's ready to its end, is
// CraftBattle's (below).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using lion.netty4.proto;
using Newtonsoft.Json.Linq;
using game.module.battle;

namespace GameServer
{
    /// <summary>The character's place in the gods' war.</summary>
    public sealed class CraftState
    {
        public enum Stage { Idle, Matching, Selecting, Confirmed }
        public Stage Status;
        /// <summary>The robot matched, 0 while none.</summary>
        public int Opponent;
        /// <summary>The draft's turn (0-5), the heroes picked in this turn by place, and those taken.</summary>
        public int Turn;
        public readonly Dictionary<int, int> Picks = new Dictionary<int, int>();
        public readonly List<int> Mine = new List<int>(), Robots = new List<int>();
        /// <summary>Counts the matches begun, so that a cancelled one's timer finds nothing.</summary>
        public int MatchNumber;
        internal Timer Timer;
        /// <summary>The character's finished gods' war battles, oldest first.</summary>
        public readonly List<BeanCraftRecordItem> Records = new List<BeanCraftRecordItem>();
        /// <summary>The battle after the draft, from the client's ready until its end; null out of one.</summary>
        public Handlers.CraftBattle Battle;
    }
}

namespace GameServer.Handlers
{
    public static class Craft
    {
        public const int LevelRow = 1717, Heroes = 5;
        /// <summary>Each turn's places; even turns are the character's, odd ones the robot's.</summary>
        public static readonly int[][] TurnPlaces = { new[] { 0 }, new[] { 0, 1 }, new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4 } };
        /// <summary>How long a match is sought before a robot is found (the stand-in's own).</summary>
        public static float MatchSeconds = 3f;

        public static void Register(Server server)
        {
            On<C2SCraftViewPanel>(server, (c, req) => View(server));
            On<C2SBeginMatch>(server, (c, req) => BeginMatch(server, c));
            On<C2SCraftCancelMatch>(server, (c, req) => CancelMatch(server));
            On<C2SCraftSelectHero>(server, (c, req) => SelectHero(server, req));
            On<C2SCraftSelectHeroConfirm>(server, (c, req) => Confirm(server, req));
            On<C2SCraftRecord>(server, (c, req) => Record(server));
            On<C2SCraftRank>(server, (c, req) => new S2CCraftRank());
            On<C2SCraftInvite>(server, (c, req) => Invite(server, req));
            On<C2SCraftReady>(server, (c, req) => CraftBattle.Ready(server, req));
            On<C2SCraftSwitchStatus>(server, (c, req) => CraftBattle.Switch(server, req));
            On<C2SCraftPropChange>(server, (c, req) => CraftBattle.PropChange(server, req));
            On<C2SCraftSkillEffect>(server, (c, req) => CraftBattle.SkillEffect(server, req));
        }

        static void On<T>(Server server, Func<Connection, T, object> handler)
        {
            server.On<T>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                lock (server.Account.Craft)
                    return handler(c, req);
            });
        }

        public static object View(Server server)
        {
            S2CCraftViewPanel reply = new S2CCraftViewPanel();
            reply.week_free_hero.AddRange(server.CraftWeekFreeHeroes);
            return reply;
        }

        /// <summary>
        /// The character's finished battles, oldest first (the panel shows the last on top); each can
        /// be fought again while its opponent may be invited (Invite's rules).
        /// </summary>
        public static object Record(Server server)
        {
            S2CCraftRecord reply = new S2CCraftRecord();
            foreach (BeanCraftRecordItem record in server.Account.Craft.Records)
            {
                BeanCraftRecordSide enemy = record.record_side.First(s => s.player_id != server.Account.Character.Id);
                record.can_battle = Invite(server, new C2SCraftInvite { target_player_id = enemy.player_id }) is S2CCraftInvite;
                reply.record_item.Add(record);
            }
            return reply;
        }

        /// <summary>The heroes (template ids) the character may pick: owned, and this week's free.</summary>
        public static HashSet<int> Choosable(Server server)
        {
            HashSet<int> heroes = new HashSet<int>(server.Account.Heroes.Select(h => h.TemplateId));
            heroes.UnionWith(server.CraftWeekFreeHeroes);
            return heroes;
        }

        /// <summary>Begins to seek a match; conn (null in a rule's test) hears of the robot found.</summary>
        public static object BeginMatch(Server server, Connection conn)
        {
            CraftState craft = server.Account.Craft;
            if (server.Account.Character.Level < server.Tables.Int("Others", LevelRow, "value"))
                return new Failure(RetCode.CRAFT_LEVEL_LOW);
            if (craft.Status != CraftState.Stage.Idle)
                return new Failure(RetCode.CRAFT_PLAYER_STATUS_ERROR);
            if (Choosable(server).Count < Heroes)
                return new Failure(RetCode.CRAFT_HERO_COUNT_LOW);
            craft.Status = CraftState.Stage.Matching;
            int number = ++craft.MatchNumber;
            if (conn != null)
            {
                craft.Timer?.Dispose();
                craft.Timer = new Timer(_ =>
                {
                    PushCraftMatchPlayer found;
                    lock (craft)
                        found = Matched(server, number);
                    if (found != null)
                        conn.Push(found);
                }, null, (int)(MatchSeconds * 1000), Timeout.Infinite);
            }
            return new S2CBeginMatch();
        }

        /// <summary>
        /// The match sought as number is found: the robot nearest the character's level, the
        /// character to pick first. Null when that match was cancelled.
        /// </summary>
        public static PushCraftMatchPlayer Matched(Server server, int number)
        {
            CraftState craft = server.Account.Craft;
            if (craft.Status != CraftState.Stage.Matching || craft.MatchNumber != number)
                return null;
            int level = server.Account.Character.Level;
            JObject robot = server.Tables.Rows("Robot").OfType<JObject>()
                .OrderBy(r => Math.Abs(Friends.Level(r) - level)).ThenBy(r => (int)r["id"]).First();
            craft.Status = CraftState.Stage.Selecting;
            craft.Opponent = (int)robot["id"];
            craft.Picks.Clear();
            craft.Mine.Clear();
            craft.Robots.Clear();
            craft.Turn = 0;
            PushCraftMatchPlayer push = new PushCraftMatchPlayer { current_select_hero_player = server.Account.Character.Id };
            push.player_id.Add(server.Account.Character.Id);
            push.player_id.Add(craft.Opponent);
            return push;
        }

        public static object CancelMatch(Server server)
        {
            CraftState craft = server.Account.Craft;
            if (craft.Status != CraftState.Stage.Matching)
                return new Failure(RetCode.CRAFT_PLAYER_STATUS_ERROR);
            craft.Status = CraftState.Stage.Idle;
            return new S2CCraftCancelMatch();
        }

        public static object SelectHero(Server server, C2SCraftSelectHero req)
        {
            CraftState craft = server.Account.Craft;
            if (craft.Status != CraftState.Stage.Selecting || craft.Turn % 2 != 0)
                return new Failure(RetCode.CRAFT_SELECT_HERO_NOT_ALLOW);
            if (!Choosable(server).Contains(req.hero_id))
                return new Failure(RetCode.CRAFT_HERO_NOT_EXIST);
            if (!TurnPlaces[craft.Turn].Contains(req.position_index) || Taken(craft).Contains(req.hero_id)
                || craft.Picks.Any(p => p.Value == req.hero_id && p.Key != req.position_index))
                return new Failure(RetCode.CRAFT_SELECT_HERO_INVALID);
            craft.Picks[req.position_index] = req.hero_id;
            server.PushAfterReply(new PushCraftSelectHero { hero_id = req.hero_id, position_index = req.position_index, select_index = craft.Turn });
            return new S2CCraftSelectHero();
        }

        static HashSet<int> Taken(CraftState craft)
        {
            return new HashSet<int>(craft.Mine.Concat(craft.Robots));
        }

        public static object Confirm(Server server, C2SCraftSelectHeroConfirm req)
        {
            CraftState craft = server.Account.Craft;
            if (craft.Status == CraftState.Stage.Confirmed)
                return new Failure(RetCode.CRAFT_SELECT_HERO_FINISH);
            if (craft.Status != CraftState.Stage.Selecting || craft.Turn % 2 != 0)
                return new Failure(RetCode.CRAFT_SELECT_HERO_NOT_ALLOW);
            if (req.hero_id.Count == 0)
                return new Failure(RetCode.CRAFT_SELECT_HERO_NONE);
            int[] places = TurnPlaces[craft.Turn];
            if (req.hero_id.Count != places.Length || places.Any(p => !craft.Picks.ContainsKey(p))
                || req.hero_id.Any(h => !craft.Picks.ContainsValue(h)))
                return new Failure(RetCode.CRAFT_SELECT_HERO_INVALID);
            craft.Mine.AddRange(places.Select(p => craft.Picks[p]));
            EndTurn(server, craft, places.Select(p => craft.Picks[p]));

            // The robot's turn: the Hero table's heroes not taken, in order, those the character cannot pick first.
            places = TurnPlaces[craft.Turn];
            List<int> robotPicks = server.Tables.Rows("Hero").OfType<JObject>().Select(r => (int)r["id"])
                .Where(id => id < 10000 && !Taken(craft).Contains(id))
                .OrderBy(id => Choosable(server).Contains(id)).ThenBy(id => id).Take(places.Length).ToList();
            for (int i = 0; i < robotPicks.Count; i++)
                server.PushAfterReply(new PushCraftSelectHero { hero_id = robotPicks[i], position_index = places[i], select_index = craft.Turn });
            craft.Robots.AddRange(robotPicks);
            EndTurn(server, craft, robotPicks);
            if (craft.Turn == TurnPlaces.Length)
            {
                craft.Status = CraftState.Stage.Confirmed;
                PushCraftMatchStatus start = new PushCraftMatchStatus { op_type = 3 };
                start.match_player.AddRange(Sides(server));
                server.PushAfterReply(start);
            }
            return new S2CCraftSelectHeroConfirm();
        }

        static void EndTurn(Server server, CraftState craft, IEnumerable<int> heroes)
        {
            PushCraftSelectHeroConfirm push = new PushCraftSelectHeroConfirm { select_index = craft.Turn };
            push.hero_id.AddRange(heroes);
            server.PushAfterReply(push);
            craft.Picks.Clear();
            craft.Turn++;
        }

        /// <summary>The robot's level (its Robot row's teamlevel).</summary>
        internal static int OpponentLevel(Server server)
        {
            return Friends.Level(Friends.Robot(server, server.Account.Craft.Opponent));
        }

        /// <summary>The two sides as the battle's start names them: the character's (left), the robot's.</summary>
        internal static BeanCraftMatchPlayer[] Sides(Server server)
        {
            Character ch = server.Account.Character;
            CraftState craft = server.Account.Craft;
            return new[] { Side(server, ch.Id, ch.Name, ch.Level, craft.Mine), Side(server, craft.Opponent, "Robot " + craft.Opponent, OpponentLevel(server), craft.Robots) };
        }

        static BeanCraftMatchPlayer Side(Server server, int id, string name, int level, List<int> heroes)
        {
            BeanCraftMatchPlayer side = new BeanCraftMatchPlayer { player_id = id, name = name, level = level };
            foreach (int hero in heroes)
            {
                GameServer.Hero owned = server.Account.Heroes.FirstOrDefault(h => h.TemplateId == hero && id == server.Account.Character.Id);
                // A free or robot's hero has the one star a new hero has (as the legion war's robots).
                game.module.question.IOHeroSimpleInfo info = new game.module.question.IOHeroSimpleInfo { template_id = hero, level = owned?.Level ?? level, star_count = owned?.EvolutionGrade ?? 1 };
                if (owned != null)
                {
                    info.advance_grade = owned.AdvanceGrade;
                    info.skill_level.AddRange(owned.SkillLevels);
                }
                side.heros.Add(info);
            }
            return side;
        }

        public static object Invite(Server server, C2SCraftInvite req)
        {
            if (!server.Account.Friends.Friends.Contains(req.target_player_id))
                return new Failure(RetCode.CRAFT_PLAYER_NOT_EXIST);
            if (server.Account.Character.Level < server.Tables.Int("Others", LevelRow, "value"))
                return new Failure(RetCode.CRAFT_LEVEL_LOW);
            JObject robot = Friends.Robot(server, req.target_player_id);
            if (Friends.Level(robot) < server.Tables.Int("Others", LevelRow, "value"))
                return new Failure(RetCode.CRAFT_INVITE_PLAYER_LEVEL_LOW);
            return new S2CCraftInvite();
        }
    }

    // ---- the battle ----

    /// <summary>One hero of the gods' war's battle, under the id (uuid) the client gives it.</summary>
    public sealed class CraftFighter
    {
        public int Uuid, PlayerId, Hero, Hp, MaxHp;
        public bool Dead { get { return Hp <= 0; } }
    }

    /// <summary>
    /// The battle after the draft. The client numbers the heroes 1-10: the left side's (the
    /// character's) first, then the right side's, each side sorted by its OrcHero attack_distance,
    /// longest first, keeping the draft's order among equals (GodsWarChoseHeroPanel sorts them so).
    /// The character's heroes start with the HP its ready tells; the robot's with the HP the client
    /// gives a hero of one star and no equipment (OrcHero hp + 20 x the first power growth x (level - 1)).
    /// The character's client plays its own heroes and tells their states, its hits and heals and
    /// energy, which go back to it as pushes, HP kept between 0 and the most; the robot's heroes
    /// stand at their places and each one hit answers its striker with a hit of its own: its OrcHero
    /// attack less the striker's armor, at least 1. When one side has no hero left the battle ends:
    /// won when the robot's side fell; the stars are the character's heroes left standing, up_down
    /// 1 for a win and 2 for a loss; the battle goes to the records.
    /// </summary>
    public sealed class CraftBattle
    {
        public readonly List<CraftFighter> Fighters = new List<CraftFighter>();
        /// <summary>Set at the end; what the client sent before it saw the end changes nothing.</summary>
        public bool Finished;

        /// <summary>The answer to a battle's message when there is no battle, or it is over; else null.</summary>
        static object NotFighting(CraftState craft)
        {
            if (craft.Battle == null)
                return new Failure(RetCode.CRAFT_PLAYER_STATUS_ERROR);
            return craft.Battle.Finished ? Server.Ack : null;
        }

        /// <summary>A side's heroes in the client's order.</summary>
        static List<int> Sorted(Server server, List<int> heroes)
        {
            return heroes.OrderByDescending(h => (float?)server.Tables.Row("OrcHero", h)["attack_distance"] ?? 0).ToList();
        }

        public static int RobotHp(Server server, int hero, int level)
        {
            JObject row = server.Tables.Row("OrcHero", hero);
            float growth = float.Parse(((string)row["power_growth"]).Split('-')[0], System.Globalization.CultureInfo.InvariantCulture);
            return (int)((int)row["hp"] + growth * (level - 1) * 20);
        }

        /// <summary>The battle's scene has loaded: the fighters, and the start (once).</summary>
        public static object Ready(Server server, C2SCraftReady req)
        {
            CraftState craft = server.Account.Craft;
            if (craft.Status != CraftState.Stage.Confirmed || craft.Battle?.Finished == false)
                return new Failure(RetCode.CRAFT_PLAYER_STATUS_ERROR);
            CraftBattle battle = new CraftBattle();
            int uuid = 1;
            foreach (int hero in Sorted(server, craft.Mine))
            {
                BeanCraftHeroInit init = req.hero_info.FirstOrDefault(h => h.hero_id == uuid);
                int hp = init?.init_hp ?? 0;
                battle.Fighters.Add(new CraftFighter { Uuid = uuid++, PlayerId = server.Account.Character.Id, Hero = hero, Hp = hp, MaxHp = hp });
            }
            int level = Craft.OpponentLevel(server);
            foreach (int hero in Sorted(server, craft.Robots))
            {
                int hp = RobotHp(server, hero, level);
                battle.Fighters.Add(new CraftFighter { Uuid = uuid++, PlayerId = craft.Opponent, Hero = hero, Hp = hp, MaxHp = hp });
            }
            craft.Battle = battle;
            server.PushAfterReply(new PushCraftStart());
            return Server.Ack;
        }

        CraftFighter Fighter(int uuid)
        {
            return Fighters.FirstOrDefault(f => f.Uuid == uuid);
        }

        /// <summary>A state the client gives one of the character's heroes (chase, prepare, cast, idle) goes back to it.</summary>
        public static object Switch(Server server, C2SCraftSwitchStatus req)
        {
            CraftState craft = server.Account.Craft;
            object notFighting = NotFighting(craft);
            if (notFighting != null)
                return notFighting;
            CraftFighter hero = craft.Battle.Fighter(req.hero_id);
            if (hero == null || hero.PlayerId != server.Account.Character.Id)
                return new Failure(RetCode.CRAFT_HERO_NOT_EXIST);
            // A hero's death the server has seen already, from its HP.
            if (hero.Dead)
                return Server.Ack;
            PushCraftSwitchStatus push = new PushCraftSwitchStatus { player_id = hero.PlayerId, hero_id = hero.Uuid, target_state = req.target_state, skill_id = req.skill_id, auto_switch_target = req.auto_switch_target };
            push.target_hero.AddRange(req.target_hero);
            server.PushAfterReply(push);
            return Server.Ack;
        }

        /// <summary>A hit, a heal or an energy change by the character's heroes, as the client counts it.</summary>
        public static object PropChange(Server server, C2SCraftPropChange req)
        {
            CraftState craft = server.Account.Craft;
            object notFighting = NotFighting(craft);
            if (notFighting != null)
                return notFighting;
            CraftBattle battle = craft.Battle;
            CraftFighter target = battle.Fighter(req.target_hero_id);
            CraftFighter caster = battle.Fighter(req.cast_hero_id);
            if (target == null)
                return new Failure(RetCode.CRAFT_HERO_NOT_EXIST);
            // What lands on a fallen hero (a late hit, the last energy) changes nothing.
            if (target.Dead)
                return Server.Ack;
            if (req.prop_type == PVP_PROPERTIES.PVP_PROP_SP)
            {
                server.PushAfterReply(new PushCraftPropChange { target_hero_id = target.Uuid, prop_type = req.prop_type, val = req.val });
                return Server.Ack;
            }
            battle.Hurt(server, target, caster, req.val, req.is_crit);
            // The robot's hero answers its striker.
            if (req.val < 0 && caster != null && target.PlayerId != server.Account.Character.Id && !target.Dead && !caster.Dead)
            {
                int attack = (int)server.Tables.Row("OrcHero", target.Hero)["attack"];
                int armor = (int?)server.Tables.Row("OrcHero", caster.Hero)["armor"] ?? 0;
                battle.Hurt(server, caster, target, -Math.Max(1, attack - armor), false);
            }
            return Server.Ack;
        }

        /// <summary>Changes a hero's HP (between 0 and its most) and tells it; the battle ends when a side has no hero left.</summary>
        void Hurt(Server server, CraftFighter target, CraftFighter caster, int val, bool crit)
        {
            if (Finished)
                return;
            val = val < 0 ? Math.Max(val, -target.Hp) : Math.Min(val, target.MaxHp - target.Hp);
            target.Hp += val;
            server.PushAfterReply(new PushCraftPropChange { target_hero_id = target.Uuid, cast_hero_id = caster?.Uuid ?? 0, prop_type = PVP_PROPERTIES.PVP_PROP_HP, val = val, is_crit = crit });
            if (Fighters.Where(f => f.PlayerId == target.PlayerId).All(f => f.Dead))
                Finish(server, target.PlayerId != server.Account.Character.Id);
        }

        void Finish(Server server, bool win)
        {
            CraftState craft = server.Account.Craft;
            Character ch = server.Account.Character;
            List<CraftFighter> mine = Fighters.Where(f => f.PlayerId == ch.Id).ToList();
            server.PushAfterReply(new PushCraftBattleFinish { is_win = win, level = ch.Level, star = mine.Count(f => !f.Dead), up_down = win ? 1 : 2 });
            // The record's sides as the battle's start named them.
            BeanCraftRecordItem record = new BeanCraftRecordItem { battle_time = (int)Stamina.Now(), is_iwn = win };
            foreach (BeanCraftMatchPlayer p in Craft.Sides(server))
            {
                BeanCraftRecordSide side = new BeanCraftRecordSide { player_id = p.player_id, name = p.name, level = p.level };
                side.heros.AddRange(p.heros);
                record.record_side.Add(side);
            }
            craft.Records.Add(record);
            Finished = true;
            craft.Status = CraftState.Stage.Idle;
        }

        /// <summary>A skill's after-effect on a hero goes back to the client, which puts its buff on.</summary>
        public static object SkillEffect(Server server, C2SCraftSkillEffect req)
        {
            CraftState craft = server.Account.Craft;
            object notFighting = NotFighting(craft);
            if (notFighting != null)
                return notFighting;
            CraftFighter target = craft.Battle.Fighter(req.attackee_hero_id);
            if (target == null || craft.Battle.Fighter(req.attacker_hero_id) == null)
                return new Failure(RetCode.CRAFT_HERO_NOT_EXIST);
            if (!target.Dead)
                server.PushAfterReply(new PushCraftAddBuff { attackee_hero_id = req.attackee_hero_id, attacker_hero_id = req.attacker_hero_id, buff_type = PVP_BUFF_TYPE.ACTION, hurt_val = req.hurt_val, skill_id = req.skill_id, skill_level = req.skill_level });
            return Server.Ack;
        }
    }
}

// Stand-in for the game's server: the legion war (SecretNet's C2S*Pvp* requests and PvpNet's scene
// requests). The character's team (created, joined, left, dismissed; friends invited, members
// kicked; its chat), the match, the room's hero choice and the scene's fight. The other players are
// the stand-in's own: the Robot table's robots (a robot's hero is the Hero row of its headicon, its level
// its teamlevel). Each robot keeps an open team whose id is its own; a match fills both sides up to
// TeamSize with robots after the server's MatchSeconds; in the room the robots choose and confirm at
// once, and the battle starts when the character has confirmed too. In the scene the robots stand
// at their places; the character's hits (C2SPvpPropChange) take their HP, a robot killed comes back
// after RebornSeconds; the battle ends when a side reaches KillsToWin or after BattleSeconds (the
// scene's clock, 600), won by the side with more kills. The legion war opens at the level of Others
// 1715; the score moves by ScoreWin / ScoreLoss and ranks the view panel (players who fought).
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.battle;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer.Handlers
{
    /// <summary>One player of the legion war: the character (RobotId 0) or a robot.</summary>
    public sealed class PvpPlayer
    {
        public int Id;
        public int RobotId;
        public string Name;
        public int Level;
        public int HeadIcon;
        /// <summary>The hero chosen in the room (a Hero row's id), 0 before a choice.</summary>
        public int Hero;
        public bool Confirmed;
        public int Hp, MaxHp, Sp;
        public float SpeedUp = 1;
        public int Kills, Deaths, Damage;
        public bool Dead { get { return Hp <= 0; } }

        public BeanPvpTeamPlayer Bean()
        {
            return new BeanPvpTeamPlayer { id = Id, name = Name, level = Level, head_icon = HeadIcon };
        }
    }

    public sealed class PvpTeam
    {
        public int Id;
        public readonly List<PvpPlayer> Members = new List<PvpPlayer>();
        public PvpPlayer Leader { get { return Members[0]; } }
    }

    /// <summary>The character's legion war.</summary>
    public sealed class PvpState
    {
        public const int TeamSize = 3;
        public const int ScoreWin = 20;
        public const int ScoreLoss = -10;
        public const double RebornSeconds = 5;
        /// <summary>The robots' places, left side then right: x and z of each.</summary>
        static readonly float[][] Places =
        {
            new[] { 2.68f, -10.39f }, new[] { 0.68f, -10.39f }, new[] { 4.68f, -10.39f },
            new[] { -2.72f, 11.27f }, new[] { -0.72f, 11.27f }, new[] { -4.72f, 11.27f },
        };

        public int Score;
        public int TodayCount;
        public PvpTeam Team;
        /// <summary>Set from the match request until the room opens or the match is cancelled.</summary>
        public bool Matching;
        int matchSerial;
        int nextTeamId = 10001;
        /// <summary>The room's two sides, the character's first; null out of a room.</summary>
        public List<PvpPlayer>[] Sides;
        public bool InBattle;
        int battleSerial;
        /// <summary>Scores of the robots that fought, by robot id.</summary>
        public readonly Dictionary<int, int> RobotScores = new Dictionary<int, int>();
        public double MatchSeconds = 3;
        public int KillsToWin = TeamSize;
        public double BattleSeconds = 600;

        public static PvpPlayer Self(Account account)
        {
            Character ch = account.Character;
            return new PvpPlayer { Id = ch.Id, Name = ch.Name, Level = ch.Level, HeadIcon = ch.Icon };
        }

        public static PvpPlayer Robot(JObject row)
        {
            string icon = (string)row["headicon"] ?? string.Empty;
            int hero;
            int.TryParse(icon.Substring(icon.IndexOf('_') + 1), out hero);
            int id = (int)row["id"];
            return new PvpPlayer { Id = id, RobotId = id, Name = "Robot " + id, Level = Friends.Level(row), HeadIcon = hero, Hero = hero };
        }

        static RetCode LevelCheck(Server server)
        {
            return server.Account.Character.Level < server.Tables.Int("Others", 1715, "value") ? RetCode.PVP_LEVEL_LOW : RetCode.RET_OK;
        }

        public object View(Server server)
        {
            RetCode level = LevelCheck(server);
            if (level != RetCode.RET_OK)
                return new Failure(level);
            S2CPvpViewPanel reply = new S2CPvpViewPanel { score = Score };
            List<BeanPvpRankItem> ranked = new List<BeanPvpRankItem>();
            if (TodayCount > 0)
            {
                Character ch = server.Account.Character;
                ranked.Add(new BeanPvpRankItem { name = ch.Name, level = ch.Level, head_icon = ch.Icon, head_frame = ch.HeadFrameId, score = Score, today_count = TodayCount });
            }
            foreach (KeyValuePair<int, int> robot in RobotScores)
            {
                PvpPlayer p = Robot(server.Tables.Row("Robot", robot.Key));
                BeanPvpRankItem item = new BeanPvpRankItem { name = p.Name, level = p.Level, head_icon = p.HeadIcon, head_frame = 1, score = robot.Value };
                item.hero_info.Add(new IOHeroSimpleInfo { template_id = p.Hero, level = p.Level });
                ranked.Add(item);
            }
            ranked = ranked.OrderByDescending(r => r.score).ToList();
            for (int i = 0; i < ranked.Count; i++)
                ranked[i].rank = i + 1;
            reply.rank_item.AddRange(ranked);
            return reply;
        }

        RetCode Free()
        {
            return Matching || Sides != null || Team != null ? RetCode.PVP_PLAYER_STATE_ERROR : RetCode.RET_OK;
        }

        public object Create(Server server)
        {
            RetCode free = Free();
            if (free != RetCode.RET_OK)
                return new Failure(free);
            Team = new PvpTeam { Id = nextTeamId++ };
            Team.Members.Add(Self(server.Account));
            return new S2CCreatePvpTeam { team_id = Team.Id, team_member = Team.Leader.Bean() };
        }

        /// <summary>
        /// Joins a robot's open team (its id is the robot's). The robot hands the lead to the one
        /// who joins: the joiner's screen is the leader's (NetLogicCenter gives PvpTeamMatchPanel the
        /// joiner alone, which makes it the master).
        /// </summary>
        public object Join(Server server, C2SJoinPvpTeam req)
        {
            RetCode free = Free();
            if (free != RetCode.RET_OK)
                return new Failure(free);
            JObject row = server.Tables.Row("Robot", req.team_id);
            if (row == null)
                return new Failure(RetCode.PVP_TEAM_NOT_EXIST);
            Team = new PvpTeam { Id = req.team_id };
            PvpPlayer self = Self(server.Account);
            Team.Members.Add(self);
            Team.Members.Add(Robot(row));
            server.PushAfterReply(new PushPvpTeam { type = 1, add_player = Team.Members[1].Bean() });
            return new S2CJoinPvpTeam { team_id = Team.Id, team_member = self.Bean() };
        }

        /// <summary>The character's team (which it leads: its own, or a robot's that it joined).</summary>
        RetCode InTeam()
        {
            if (Team == null)
                return RetCode.PVP_TEAM_NOT_IN;
            return Sides != null ? RetCode.PVP_PLAYER_STATE_ERROR : RetCode.RET_OK;
        }

        public object Invite(Server server, C2SPVPTeamInviteFriend req)
        {
            RetCode inTeam = InTeam();
            if (inTeam != RetCode.RET_OK)
                return new Failure(inTeam);
            // Friends are robots (FriendsState); one of them is invited once.
            JObject row = server.Tables.Row("Robot", req.target_player_id);
            if (row == null || !server.Account.Friends.Friends.Contains(req.target_player_id) || Team.Members.Any(m => m.Id == req.target_player_id))
                return new Failure(RetCode.PVP_TEAM_INVITE_NOT_EXIST);
            if (Team.Members.Count >= TeamSize)
                return new Failure(RetCode.PVP_TEAM_MEMBER_MAX);
            if (Matching)
                return new Failure(RetCode.PVP_TEAM_IS_MATCHING);
            // The robot takes the invitation at once.
            PvpPlayer robot = Robot(row);
            Team.Members.Add(robot);
            server.PushAfterReply(new PushPvpTeam { type = 1, add_player = robot.Bean() });
            return new S2CPVPTeamInviteFriend();
        }

        public object Kick(Server server, C2SPvpTeamKick req)
        {
            RetCode inTeam = InTeam();
            if (inTeam != RetCode.RET_OK)
                return new Failure(inTeam);
            if (Matching)
                return new Failure(RetCode.PVP_TEAM_IS_MATCHING);
            PvpPlayer target = Team.Members.FirstOrDefault(m => m.Id == req.player_id && m != Team.Leader);
            if (target == null)
                return new Failure(RetCode.PVP_KICK_TARGET_NOT_EXIST);
            Team.Members.Remove(target);
            server.PushAfterReply(new PushPvpTeam { type = 4, leave_player_id = target.Id });
            return new S2CPvpTeamKick();
        }

        public object Leave(Server server)
        {
            RetCode inTeam = InTeam();
            if (inTeam != RetCode.RET_OK)
                return new Failure(inTeam);
            Team = null;
            Matching = false;
            return new S2CLeavePvpTeam();
        }

        public object Dismiss(Server server)
        {
            RetCode inTeam = InTeam();
            if (inTeam != RetCode.RET_OK)
                return new Failure(inTeam);
            Team = null;
            Matching = false;
            server.PushAfterReply(new PushPvpTeam { type = 3 });
            return new S2CDismissPvpTeam();
        }

        /// <summary>What a member says goes to the team's (or the room's side's) members, the sender too.</summary>
        public object Chat(Server server, C2SChatPvp req)
        {
            if (Team == null && Sides == null)
                return new Failure(RetCode.PVP_TEAM_NOT_IN);
            server.PushAfterReply(new PushChatPvp { sender_id = server.Account.Character.Id, content = req.content });
            return new S2CChatPvp();
        }

        /// <summary>Type 1 alone, type 2 the team; the room opens after MatchSeconds.</summary>
        public object Match(Server server, Connection conn, C2SPvpMatch req)
        {
            RetCode level = LevelCheck(server);
            if (level != RetCode.RET_OK)
                return new Failure(level);
            if (Matching || Sides != null)
                return new Failure(RetCode.PVP_PLAYER_STATE_ERROR);
            if (req.type == 2)
            {
                RetCode inTeam = InTeam();
                if (inTeam != RetCode.RET_OK)
                    return new Failure(inTeam);
            }
            else if (req.type != 1 || Team != null)
                return new Failure(RetCode.PVP_PLAYER_STATE_ERROR);
            if (server.Account.Heroes.Count == 0)
                return new Failure(RetCode.PVP_HERO_NOT_EXIST);
            Matching = true;
            int serial = ++matchSerial;
            server.Later(conn, MatchSeconds, () =>
            {
                if (Matching && serial == matchSerial)
                    EnterRoom(server);
            });
            return new S2CPvpMatch { is_success = true, average_wait_time = (int)Math.Ceiling(MatchSeconds) };
        }

        public object Cancel(Server server)
        {
            if (!Matching)
                return new Failure(RetCode.PVP_PLAYER_STATE_ERROR);
            Matching = false;
            return new S2CPvpMatchCancel();
        }

        /// <summary>The match found: both sides filled with robots, the robots' choices.</summary>
        public void EnterRoom(Server server)
        {
            Matching = false;
            List<PvpPlayer> mine = Team != null ? Team.Members.Select(m => m.RobotId == 0 ? Self(server.Account) : Robot(server.Tables.Row("Robot", m.RobotId))).ToList()
                : new List<PvpPlayer> { Self(server.Account) };
            List<PvpPlayer> robots = server.Tables.Rows("Robot").OfType<JObject>().OrderBy(r => (int)r["id"]).Select(Robot)
                .Where(r => !mine.Any(m => m.Id == r.Id)).ToList();
            while (mine.Count < TeamSize && robots.Count > 0)
            {
                mine.Add(robots[0]);
                robots.RemoveAt(0);
            }
            List<PvpPlayer> others = robots.Take(TeamSize).ToList();
            Sides = new[] { mine, others };
            PushPvpEnterRoom enter = new PushPvpEnterRoom { other_count = others.Count };
            enter.my_player.AddRange(mine.Select(m => m.Bean()));
            server.PushAfterReply(enter);
            // The robots choose and confirm: a teammate a hero the character does not own and no
            // teammate has.
            HashSet<int> owned = new HashSet<int>(server.Account.Heroes.Select(h => h.TemplateId));
            // Heroes that the scene can show: an OrcHero row, and a Model row of the Hero row's prefab.
            List<int> heroes = server.Tables.Rows("Hero").OfType<JObject>().Where(r => server.Tables.Row("OrcHero", (int)r["id"]) != null && server.Tables.Row("Model", (int?)r["prefab"] ?? 0) != null)
                .Select(r => (int)r["id"]).ToList();
            for (int side = 0; side < 2; side++)
            {
                List<PvpPlayer> players = Sides[side];
                for (int i = 0; i < players.Count; i++)
                {
                    PvpPlayer p = players[i];
                    if (p.RobotId == 0)
                        continue;
                    Func<int, bool> free = h => heroes.Contains(h) && !players.Any(o => o != p && o.Hero == h && o.Confirmed) && (side == 1 || !owned.Contains(h));
                    p.Hero = free(p.Hero) ? p.Hero : heroes.FirstOrDefault(free);
                    p.Confirmed = true;
                    IOHeroSimpleInfo hero = new IOHeroSimpleInfo { template_id = p.Hero, level = p.Level, star_count = 1 };
                    server.PushAfterReply(new PushPvpRoom { operation_type = side == 0 ? 1 : 11, player_index = i, hero_info = hero, cd_time = 60 });
                    server.PushAfterReply(new PushPvpRoom { operation_type = side == 0 ? 2 : 12, player_index = i, hero_info = hero, cd_time = 60 });
                }
            }
        }

        PvpPlayer Me(Account account)
        {
            return Sides == null ? null : Sides[0].FirstOrDefault(p => p.RobotId == 0);
        }

        public object Select(Server server, C2SPvpSelectHero req)
        {
            PvpPlayer me = Me(server.Account);
            if (me == null || InBattle)
                return new Failure(RetCode.PVP_ROOM_NOT_EXIST);
            if (me.Confirmed)
                return new Failure(RetCode.PVP_ROOM_COUND_NOT_CHANGE_HERO);
            if (!server.Account.Heroes.Any(h => h.TemplateId == req.hero_id))
                return new Failure(RetCode.PVP_ROOM_HERO_NOT_EXIST);
            if (Sides[0].Any(p => p != me && p.Hero == req.hero_id))
                return new Failure(RetCode.PVP_ROOM_HERO_ALREADY_SELECTED);
            me.Hero = req.hero_id;
            return new S2CPvpSelectHero();
        }

        /// <summary>The choice confirmed; when all have confirmed the battle starts.</summary>
        public object Confirm(Server server)
        {
            PvpPlayer me = Me(server.Account);
            if (me == null || InBattle)
                return new Failure(RetCode.PVP_ROOM_NOT_EXIST);
            if (me.Hero == 0)
                return new Failure(RetCode.PVP_ROOM_HERO_NOT_EXIST);
            me.Confirmed = true;
            if (Sides.All(s => s.All(p => p.Confirmed)))
            {
                InBattle = true;
                PushPvpStart start = new PushPvpStart();
                start.left_pvp_player.AddRange(Sides[0].Select(p => BattleBean(server, p)));
                start.right_pvp_player.AddRange(Sides[1].Select(p => BattleBean(server, p)));
                server.PushAfterReply(start);
            }
            return new S2CPvpConfirmHero();
        }

        static BeanPvpPlayer BattleBean(Server server, PvpPlayer p)
        {
            Hero owned = p.RobotId == 0 ? server.Account.Heroes.First(h => h.TemplateId == p.Hero) : null;
            // A robot's hero has the one star a new hero has.
            IOHeroSimpleInfo hero = new IOHeroSimpleInfo { template_id = p.Hero, level = owned != null ? owned.Level : p.Level, star_count = 1 };
            if (owned != null)
            {
                hero.star_count = owned.EvolutionGrade;
                hero.advance_grade = owned.AdvanceGrade;
                hero.skill_level.AddRange(owned.SkillLevels);
            }
            return new BeanPvpPlayer { id = p.Id, name = p.Name, hero = hero };
        }

        IEnumerable<PvpPlayer> All { get { return Sides[0].Concat(Sides[1]); } }

        PvpPlayer Player(int id)
        {
            return Sides == null ? null : All.FirstOrDefault(p => p.Id == id);
        }

        BeanPvpPlayerMoveInfo Place(PvpPlayer p)
        {
            int side = Sides[0].Contains(p) ? 0 : 1;
            float[] at = Places[side * 3 + Sides[side].IndexOf(p) % 3];
            BeanPvpPlayerMoveInfo info = new BeanPvpPlayerMoveInfo { player_id = p.Id, hp = p.Hp, sp = p.Sp, speed_up = p.SpeedUp };
            info.start_position.AddRange(at);
            return info;
        }

        /// <summary>The scene has loaded: the character's HP and energy as its hero has them, the robots' by their OrcHero rows.</summary>
        public object Ready(Server server, Connection conn, C2SReadyStart req)
        {
            PvpPlayer me = Me(server.Account);
            me.Hp = me.MaxHp = req.init_hp;
            me.Sp = req.init_sp;
            me.SpeedUp = req.init_speed_up;
            foreach (PvpPlayer p in All.Where(p => p.RobotId != 0))
                p.Hp = p.MaxHp = server.Tables.Int("OrcHero", p.Hero, "hp");
            PushPvpSceneStart start = new PushPvpSceneStart();
            start.position_info.AddRange(All.Select(Place));
            server.PushAfterReply(start);
            int serial = ++battleSerial;
            server.Later(conn, BattleSeconds, () =>
            {
                if (InBattle && serial == battleSerial)
                    End(server);
            });
            return Server.Ack;
        }

        public object Move(Server server, C2SSyncPosition req)
        {
            PvpPlayer me = Me(server.Account);
            if (!InBattle || me.Dead)
                return new Failure(RetCode.PVP_PLAYER_STATUS_ERROR);
            server.PushAfterReply(new PushUpdatePlayerPosition { player_id = me.Id, is_move = req.is_move, target_x = req.target_x, target_z = req.target_z });
            return Server.Ack;
        }

        public object Chase(Server server, C2SPvpChase req)
        {
            PvpPlayer me = Me(server.Account);
            PvpPlayer target = Player(req.target_player_id);
            if (!InBattle || me.Dead)
                return new Failure(RetCode.PVP_PLAYER_STATUS_ERROR);
            if (target == null || Sides[0].Contains(target) || target.Dead)
                return new Failure(RetCode.PVP_PLAYER_NOT_EXIST);
            server.PushAfterReply(new PushPvpChase { own_player_id = me.Id, target_player_id = target.Id });
            return Server.Ack;
        }

        public object Switch(Server server, C2SPvpSwitchState req)
        {
            PvpPlayer me = Me(server.Account);
            if (!InBattle || me.Dead)
                return new Failure(RetCode.PVP_PLAYER_STATUS_ERROR);
            if (req.newState != PVP_STATE.PVP_STATE_IDLE && Player(req.target_player_id) == null)
                return new Failure(RetCode.PVP_PLAYER_NOT_EXIST);
            server.PushAfterReply(new PushPvpSwitchState { own_player_id = me.Id, newState = req.newState, skill_index = req.skill_index, target_player_id = req.target_player_id });
            return Server.Ack;
        }

        /// <summary>The character's hero changes a player's HP (a hit, a heal) or its own energy.</summary>
        public object PropChange(Server server, Connection conn, C2SPvpPropChange req)
        {
            PvpPlayer me = Me(server.Account);
            PvpPlayer target = Player(req.target_player_id);
            if (!InBattle || me.Dead)
                return new Failure(RetCode.PVP_PLAYER_STATUS_ERROR);
            if (target == null || target.Dead)
                return new Failure(RetCode.PVP_PLAYER_NOT_EXIST);
            if (req.prop_type == PVP_PROPERTIES.PVP_PROP_SP)
            {
                me.Sp = Math.Max(0, me.Sp + req.val);
                server.PushAfterReply(new PushPvpPropChange { player_id = me.Id, prop_type = req.prop_type, val = req.val });
                return Server.Ack;
            }
            int val = Math.Max(req.val, -target.Hp);
            if (val > 0)
                val = Math.Min(val, target.MaxHp - target.Hp);
            target.Hp += val;
            if (val < 0)
                me.Damage -= val;
            server.PushAfterReply(new PushPvpPropChange { player_id = target.Id, prop_type = req.prop_type, val = val, is_crit = req.is_crit, show_tip = true });
            if (target.Dead)
                Kill(server, conn, me, target);
            return Server.Ack;
        }

        void Kill(Server server, Connection conn, PvpPlayer killer, PvpPlayer dead)
        {
            killer.Kills++;
            dead.Deaths++;
            server.PushAfterReply(new PushPvpSwitchState { own_player_id = dead.Id, newState = PVP_STATE.PVP_STATE_DIE });
            server.PushAfterReply(new PushPvpKill { killer_id = killer.Id, die_id = dead.Id });
            PushScoreChange score = new PushScoreChange { killer_id = killer.Id, die_player_id = dead.Id, kill_count = killer.Kills, die_count = dead.Deaths };
            score.total_score.AddRange(Sides.Select(s => s.Sum(p => p.Kills)));
            server.PushAfterReply(score);
            if (score.total_score.Any(k => k >= KillsToWin))
            {
                End(server);
                return;
            }
            if (dead.RobotId != 0)
            {
                int serial = battleSerial;
                server.Later(conn, RebornSeconds, () =>
                {
                    if (InBattle && serial == battleSerial)
                        Reborn(server, dead);
                });
            }
        }

        object Reborn(Server server, PvpPlayer p)
        {
            p.Hp = p.MaxHp;
            server.PushAfterReply(new PushHeroReborn { position_info = Place(p) });
            return Server.Ack;
        }

        public object Reborn(Server server)
        {
            PvpPlayer me = Me(server.Account);
            if (!InBattle || !me.Dead)
                return new Failure(RetCode.PVP_PLAYER_STATUS_ERROR);
            return Reborn(server, me);
        }

        /// <summary>The battle's end: the side with more kills wins; the scores move.</summary>
        public void End(Server server)
        {
            int[] kills = Sides.Select(s => s.Sum(p => p.Kills)).ToArray();
            bool win = kills[0] > kills[1];
            PushPvpEnd end = new PushPvpEnd { is_win = win };
            end.kill_num.AddRange(kills);
            for (int side = 0; side < 2; side++)
            {
                int change = (side == 0) == win ? ScoreWin : ScoreLoss;
                foreach (PvpPlayer p in Sides[side])
                {
                    int before = p.RobotId == 0 ? Score : RobotScores.TryGetValue(p.RobotId, out int s) ? s : 0;
                    int after = Math.Max(0, before + change);
                    if (p.RobotId == 0)
                    {
                        Score = after;
                        TodayCount++;
                    }
                    else
                        RobotScores[p.RobotId] = after;
                    BeanPvpEndItem item = new BeanPvpEndItem { player_id = p.Id, kill_num = p.Kills, die_num = p.Deaths, damage_sum = p.Damage, score_change = after - before };
                    (side == 0 ? end.left_list : end.right_list).Add(item);
                }
            }
            server.PushAfterReply(end);
            InBattle = false;
            Sides = null;
            Team = null;
        }
    }

    public static class Pvp
    {
        public static void Register(Server server)
        {
            PvpState pvp = server.Account.Pvp;
            Func<Connection, Failure> notIn = c => c.InGame ? null : new Failure(RetCode.NO_PLAYER_INFO);
            server.On<C2SPvpViewPanel>((c, req) => (object)notIn(c) ?? pvp.View(server));
            server.On<C2SCreatePvpTeam>((c, req) => (object)notIn(c) ?? pvp.Create(server));
            server.On<C2SJoinPvpTeam>((c, req) => (object)notIn(c) ?? pvp.Join(server, req));
            server.On<C2SLeavePvpTeam>((c, req) => (object)notIn(c) ?? pvp.Leave(server));
            server.On<C2SDismissPvpTeam>((c, req) => (object)notIn(c) ?? pvp.Dismiss(server));
            server.On<C2SPVPTeamInviteFriend>((c, req) => (object)notIn(c) ?? pvp.Invite(server, req));
            server.On<C2SPvpTeamKick>((c, req) => (object)notIn(c) ?? pvp.Kick(server, req));
            server.On<C2SChatPvp>((c, req) => (object)notIn(c) ?? pvp.Chat(server, req));
            server.On<C2SPvpMatch>((c, req) => (object)notIn(c) ?? pvp.Match(server, c, req));
            server.On<C2SPvpMatchCancel>((c, req) => (object)notIn(c) ?? pvp.Cancel(server));
            server.On<C2SPvpSelectHero>((c, req) => (object)notIn(c) ?? pvp.Select(server, req));
            server.On<C2SPvpConfirmHero>((c, req) => (object)notIn(c) ?? pvp.Confirm(server));
            // The battle scene tells that it has loaded (the secret realm's scenes too, which the
            // server only acknowledges).
            server.On<C2SReadyStart>((c, req) => (object)notIn(c) ?? (pvp.InBattle ? pvp.Ready(server, c, req) : Server.Ack));
            server.On<C2SSyncPosition>((c, req) => (object)notIn(c) ?? pvp.Move(server, req));
            server.On<C2SPvpChase>((c, req) => (object)notIn(c) ?? pvp.Chase(server, req));
            server.On<C2SPvpSwitchState>((c, req) => (object)notIn(c) ?? pvp.Switch(server, req));
            server.On<C2SPvpPropChange>((c, req) => (object)notIn(c) ?? pvp.PropChange(server, c, req));
            server.On<C2SHeroReborn>((c, req) => (object)notIn(c) ?? pvp.Reborn(server));
            // The hurt of a skill's after-effect comes again as the HP change the hero reports.
            server.On<C2SSkillEffect>((c, req) => (object)notIn(c) ?? (pvp.InBattle ? Server.Ack : new Failure(RetCode.PVP_BATTLE_NOT_EXIST)));
        }
    }
}

// Stand-in for the game's server: guilds (SocietyNet's C2SGuild* requests that the guild screens
// send). The other players are the stand-in's own: the Robot table's robots ("Robot <id>"). The
// guilds of robots are made with --guild NAME:LEADER,MEMBER,...; a robot leader approves an
// application at once (S2CGuildApplyApproval follows the reply). Once the character founds a
// guild, each robot of no guild applies to it, and the character's leader or elders approve or
// refuse them from the guild's record (log action 1).
// Ranks: 1 leader, 2 elder (at most 3), 3 member. Join condition: 0 anyone, 1 on approval,
// 2 nobody. Limits as the screens count them: 50 members, 20 applications and 3 guild mails a
// day, names of 1 to 14 characters, 400 diamonds a new name. Icons by the GuildIcon table (obtain 0 free, 1000 bought for
// its money in coins, else in diamonds); worship by the VIP row of the character's level
// (worship a day, worship_money the coins each costs, '-' between them).
// Log actions: 1 applies, 2 joins, 3 player1 kicks player2, 4 quits, 5 player1 changes player2's rank.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.guild;

namespace GameServer
{
    /// <summary>A guild: its members (the character's id or robot ids) and the robots waiting.</summary>
    public sealed class Guild
    {
        public int Id;
        public string Name;
        public int Icon;
        public int JoinCondi;
        public int LimitLevel;
        public string Remark = string.Empty;
        /// <summary>Member id to rank.</summary>
        public readonly List<KeyValuePair<int, int>> Members = new List<KeyValuePair<int, int>>();
        public readonly List<int> Applies = new List<int>();
        public readonly List<GuildLog> Log = new List<GuildLog>();

        public int RankOf(int id) { return Members.FirstOrDefault(m => m.Key == id).Value; }

        public void SetRank(int id, int rank)
        {
            int i = Members.FindIndex(m => m.Key == id);
            Members[i] = new KeyValuePair<int, int>(id, rank);
        }
    }

    /// <summary>The guilds the stand-in keeps and the character's guild counts of the day.</summary>
    public sealed class GuildsState
    {
        public const int MaxMembers = 50, MaxApplies = 20, MaxMails = 3, MaxElders = 3, MaxNameLength = 14;
        /// <summary>What a new name costs, as ChangeNameTip asks for it.</summary>
        public const int RenameDiamonds = 400;
        public readonly List<Guild> Guilds = new List<Guild>();
        public int NextId = 1;
        /// <summary>The icon chosen before the guild is founded.</summary>
        public int ChosenIcon;
        public readonly List<int> BoughtIcons = new List<int>();
        public readonly List<int> Applied = new List<int>();
        public int MailsSent;
        public int WorshipCount;
        public DateTime Day = DateTime.Today;

        public void Roll()
        {
            if (Day == DateTime.Today)
                return;
            Day = DateTime.Today;
            Applied.Clear();
            MailsSent = 0;
            WorshipCount = 0;
        }
    }
}

namespace GameServer.Handlers
{
    public static class Guilds
    {
        public static void Register(Server server)
        {
            On<C2SGuildList>(server, (s, req) => List(s));
            On<C2SGuildsView>(server, (s, req) => View(s));
            On<C2SGuildFind>(server, (s, req) =>
            {
                Guild g = Find(s, req.guild_id);
                return new S2CGuildFind { guildList = g == null ? null : Entry(s, g) };
            });
            On<C2SGuildIconList>(server, (s, req) =>
            {
                S2CGuildIconList reply = new S2CGuildIconList();
                reply.guild_icon.AddRange(s.Account.Guilds.BoughtIcons);
                return reply;
            });
            On<C2SGuildChooseIcon>(server, ChooseIcon);
            On<C2SGuildCreate>(server, Create);
            On<C2SGuildApply>(server, Apply);
            On<C2SGuildApplyApproval>(server, Approve);
            On<C2SGuildLog>(server, (s, req) =>
            {
                Guild g = Own(s);
                if (g == null)
                    return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
                S2CGuildLog reply = new S2CGuildLog();
                reply.guildLog.AddRange(g.Log);
                reply.guildLog.AddRange(g.Applies.Select(id => new GuildLog { action = 1, occur_time = Stamina.Now(), player1_id = id, player1_name = Name(s, id) }));
                return reply;
            });
            On<C2SGuildChangeLimitLev>(server, (s, req) =>
            {
                Guild g = Own(s);
                object refused = Right(s, g, 2);
                if (refused != null)
                    return refused;
                if (req.joinCondition < 0 || req.joinCondition > 2 || req.newLimitLev < 0)
                    return new Failure(RetCode.GUILD_PARAM_ERROR);
                g.JoinCondi = req.joinCondition;
                g.LimitLevel = req.newLimitLev;
                return new S2CGuildChangeLimitLev();
            });
            On<C2SGuildChangeName>(server, (s, req) =>
            {
                Guild g = Own(s);
                if (g != null && g.Name == req.guild_name)
                    return new Failure(RetCode.GUILD_NAME_NOT_CHANGE);
                object refused = Right(s, g, 1) ?? NameRefused(s, req.guild_name);
                if (refused != null)
                    return refused;
                Character ch = s.Account.Character;
                if (ch.Diamond < GuildsState.RenameDiamonds)
                    return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
                ch.Diamond -= GuildsState.RenameDiamonds;
                s.PushAfterReply(new game.module.question.PushPropertyChange { type = game.module.question.PropertyType.DIAMONDS, value = ch.Diamond });
                g.Name = req.guild_name;
                s.Account.Character.GuildName = g.Name;
                return new S2CGuildChangeName { guild_name = g.Name };
            });
            On<C2SGuildChangeRank>(server, ChangeRank);
            On<C2SGuildKick>(server, Kick);
            On<C2SGuildWorship>(server, Worship);
            On<C2SGuildSendMail>(server, SendMail);
            On<C2SGuildQuit>(server, Quit);
        }

        static void On<T>(Server server, Func<Server, T, object> handler)
        {
            server.On<T>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                server.Account.Guilds.Roll();
                return handler(server, req);
            });
        }

        /// <summary>
        /// A guild of robots (the --guild option): the first robot leads, the others are members.
        /// </summary>
        public static Guild Found(Server server, string name, IEnumerable<int> robots)
        {
            GuildsState state = server.Account.Guilds;
            Guild g = new Guild { Id = state.NextId++, Name = name, Icon = server.Tables.FirstId("GuildIcon") };
            foreach (int id in robots.Where(id => Friends.Robot(server, id) != null && GuildOf(server, id) == null))
                g.Members.Add(new KeyValuePair<int, int>(id, g.Members.Count == 0 ? 1 : 3));
            state.Guilds.Add(g);
            return g;
        }

        static Guild Find(Server server, int id) { return server.Account.Guilds.Guilds.FirstOrDefault(g => g.Id == id); }

        static Guild GuildOf(Server server, int member) { return server.Account.Guilds.Guilds.FirstOrDefault(g => g.Members.Any(m => m.Key == member)); }

        static Guild Own(Server server) { return GuildOf(server, server.Account.Character.Id); }

        static string Name(Server server, int id)
        {
            return id == server.Account.Character.Id ? server.Account.Character.Name : "Robot " + id;
        }

        static int Level(Server server, int id)
        {
            JObject robot = Friends.Robot(server, id);
            return id == server.Account.Character.Id ? server.Account.Character.Level : Friends.Level(robot);
        }

        /// <summary>The character's rank must be the given one or higher (1 highest).</summary>
        static object Right(Server server, Guild g, int rank)
        {
            if (g == null)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            return g.RankOf(server.Account.Character.Id) <= rank ? null : new Failure(RetCode.GUILD_PLAYER_HAVE_NO_RIGHT);
        }

        /// <summary>Refuses an act on a fellow member unless the character's rank reaches right and the target (of
        /// rank rank) is a member other than the leader; null when it may go on.</summary>
        static object TargetRefused(Server server, Guild g, int right, int id, out int rank)
        {
            rank = 0;
            object refused = Right(server, g, right);
            if (refused != null)
                return refused;
            rank = g.RankOf(id);
            if (rank == 0)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            return rank == 1 ? new Failure(RetCode.GUILD_CAN_NOT_OPERATE_LEADER) : null;
        }

        static object NameRefused(Server server, string name)
        {
            if (string.IsNullOrEmpty(name))
                return new Failure(RetCode.GUILD_NAME_ILLEGAL);
            if (name.Length > GuildsState.MaxNameLength)
                return new Failure(RetCode.GUILD_NAME_TOO_LANG);
            if (server.Account.Guilds.Guilds.Any(g => g.Name == name))
                return new Failure(RetCode.GUILD_NAME_USED);
            return null;
        }

        public static GuildInfo Info(Server server, Guild g)
        {
            VipRow(server, out int worship, out string[] _);
            GuildInfo info = new GuildInfo
            {
                guild_id = g.Id,
                guild_name = g.Name,
                guild_icon = g.Icon,
                guild_join_condi = g.JoinCondi,
                guild_limit_level = g.LimitLevel,
                worship_cnt = Math.Max(0, worship - server.Account.Guilds.WorshipCount),
            };
            info.guildMember.AddRange(g.Members.Select(m => new GuildMember { player_id = m.Key, player_name = Name(server, m.Key), player_lev = Level(server, m.Key), rank = m.Value, is_online = true }));
            return info;
        }

        static GuildList Entry(Server server, Guild g)
        {
            return new GuildList
            {
                guild_id = g.Id,
                guild_name = g.Name,
                guild_icon = g.Icon,
                guild_limit_level = g.LimitLevel,
                guild_member_cnt = g.Members.Count,
                guild_remark = g.Remark,
                guild_is_apply = server.Account.Guilds.Applied.Contains(g.Id) ? 1 : 0,
            };
        }

        public static object List(Server server)
        {
            Guild g = Own(server);
            return new S2CGuildList { guildInfo = g == null ? null : Info(server, g), send_mail_cnt = server.Account.Guilds.MailsSent };
        }

        public static object View(Server server)
        {
            S2CGuildsView reply = new S2CGuildsView { apply_cnt = server.Account.Guilds.Applied.Count };
            reply.guildList.AddRange(server.Account.Guilds.Guilds.Select(g => Entry(server, g)));
            return reply;
        }

        /// <summary>
        /// A free icon is chosen at once; one to buy is paid the first time (and is then the
        /// guild's). The choice goes to the character's guild, or to the one it founds next.
        /// </summary>
        public static object ChooseIcon(Server server, C2SGuildChooseIcon req)
        {
            JObject row = server.Tables.Row("GuildIcon", req.icon_id);
            if (row == null)
                return new Failure(RetCode.GUILD_NO_ICON);
            GuildsState state = server.Account.Guilds;
            Guild g = Own(server);
            if (g != null && Right(server, g, 2) != null)
                return Right(server, g, 2);
            int obtain = (int?)row["obtain"] ?? 0, money = (int?)row["money"] ?? 0;
            Character ch = server.Account.Character;
            if (obtain != 0 && !state.BoughtIcons.Contains(req.icon_id))
            {
                if (obtain == 1000 ? ch.Coins < money : ch.Diamond < money)
                    return new Failure(obtain == 1000 ? RetCode.GUILD_MONEY_LACK : RetCode.DIAMOND_NOT_ENOUGH);
                if (obtain == 1000)
                    Heroes.Coins(server, -money);
                else
                {
                    ch.Diamond -= money;
                    server.PushAfterReply(new game.module.question.PushPropertyChange { type = game.module.question.PropertyType.DIAMONDS, value = ch.Diamond });
                }
                state.BoughtIcons.Add(req.icon_id);
            }
            if (g != null)
                g.Icon = req.icon_id;
            else
                state.ChosenIcon = req.icon_id;
            return new S2CGuildChooseIcon { icon_id = req.icon_id };
        }

        /// <summary>Founds the character's guild; the robots of no guild apply to it.</summary>
        public static object Create(Server server, C2SGuildCreate req)
        {
            Character ch = server.Account.Character;
            GuildsState state = server.Account.Guilds;
            if (Own(server) != null)
                return new Failure(RetCode.GUILD_ALREADY_HAS);
            object refused = NameRefused(server, req.guild_name);
            if (refused != null)
                return refused;
            Guild g = new Guild { Id = state.NextId++, Name = req.guild_name, Icon = state.ChosenIcon != 0 ? state.ChosenIcon : server.Tables.FirstId("GuildIcon") };
            g.Members.Add(new KeyValuePair<int, int>(ch.Id, 1));
            foreach (JObject robot in server.Tables.Rows("Robot").OfType<JObject>().OrderBy(r => (int)r["id"]))
            {
                if (GuildOf(server, (int)robot["id"]) == null)
                    g.Applies.Add((int)robot["id"]);
            }
            state.Guilds.Add(g);
            ch.GuildId = g.Id;
            ch.GuildName = g.Name;
            return new S2CGuildCreate { guildInfo = Info(server, g) };
        }

        /// <summary>An application to a robot guild, which its leader approves at once.</summary>
        public static object Apply(Server server, C2SGuildApply req)
        {
            Character ch = server.Account.Character;
            GuildsState state = server.Account.Guilds;
            Guild g = Find(server, req.guild_id);
            if (g == null)
                return new Failure(RetCode.GUILD_NOT_EXIST);
            if (Own(server) != null)
                return new Failure(RetCode.GUILD_PLAYER_ALREADY_JOIN_OTHRE);
            if (state.Applied.Contains(g.Id))
                return new Failure(RetCode.GUILD_ALREADY_APPLY);
            if (state.Applied.Count >= GuildsState.MaxApplies)
                return new Failure(RetCode.GUILD_APPLY_CNT_LACK);
            if (g.JoinCondi == 2)
                return new Failure(RetCode.GUILD_CAN_NOT_JOIN);
            if (ch.Level < g.LimitLevel)
                return new Failure(RetCode.GUILD_LEVEL_LACK);
            if (g.Members.Count >= GuildsState.MaxMembers)
                return new Failure(RetCode.GUILD_CAN_NOT_JOIN);
            state.Applied.Add(g.Id);
            Join(server, g, ch.Id);
            server.PushAfterReply(new S2CGuildApplyApproval { approval = 1, player_id = ch.Id, guildInfo = Info(server, g) });
            return new S2CGuildApply { apply_cnt = state.Applied.Count };
        }

        static void Join(Server server, Guild g, int id)
        {
            g.Applies.Remove(id);
            g.Members.Add(new KeyValuePair<int, int>(id, 3));
            g.Log.Add(new GuildLog { action = 2, occur_time = Stamina.Now(), player1_id = id, player1_name = Name(server, id) });
            if (id == server.Account.Character.Id)
            {
                server.Account.Character.GuildId = g.Id;
                server.Account.Character.GuildName = g.Name;
            }
        }

        /// <summary>The leader or an elder lets a robot in (approval 1) or not.</summary>
        public static object Approve(Server server, C2SGuildApplyApproval req)
        {
            Guild g = Own(server);
            if (g == null)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            // ret_code 2108 is what SocietyCore reads as "no right to approve".
            if (Right(server, g, 2) != null)
                return new Failure(RetCode.GUILD_CAN_NOT_JOIN);
            if (!g.Applies.Contains(req.apply_id))
                return new Failure(RetCode.GUILD_NO_APPLY_LOG);
            if (req.approval == 1)
            {
                if (g.Members.Count >= GuildsState.MaxMembers)
                    return new Failure(RetCode.GUILD_CAN_NOT_JOIN);
                if (GuildOf(server, req.apply_id) != null)
                {
                    g.Applies.Remove(req.apply_id);
                    return new Failure(RetCode.GUILD_PLAYER_ALREADY_JOIN_OTHRE);
                }
                Join(server, g, req.apply_id);
            }
            else
                g.Applies.Remove(req.apply_id);
            return new S2CGuildApplyApproval { approval = req.approval, player_id = req.apply_id, guildInfo = Info(server, g) };
        }

        /// <summary>The leader makes a member an elder (2) or an elder a member (3); elders are at most 3.</summary>
        public static object ChangeRank(Server server, C2SGuildChangeRank req)
        {
            Guild g = Own(server);
            object refused = TargetRefused(server, g, 1, req.player_id, out int rank);
            if (refused != null)
                return refused;
            if (req.newRank != 2 && req.newRank != 3)
                return new Failure(RetCode.GUILD_PARAM_ERROR);
            if (req.newRank == 2 && rank != 2 && g.Members.Count(m => m.Value == 2) >= GuildsState.MaxElders)
                return new Failure(RetCode.GUILD_ELDER_CNT_LIMIT);
            g.SetRank(req.player_id, req.newRank);
            g.Log.Add(new GuildLog { action = 5, occur_time = Stamina.Now(), player1_id = server.Account.Character.Id, player1_name = server.Account.Character.Name, player2_name = Name(server, req.player_id) });
            return new S2CGuildChangeRank { player_id = req.player_id, newRank = req.newRank };
        }

        /// <summary>The leader kicks anyone else; an elder kicks members.</summary>
        public static object Kick(Server server, C2SGuildKick req)
        {
            Guild g = Own(server);
            object refused = TargetRefused(server, g, 2, req.player_id, out int rank);
            if (refused != null)
                return refused;
            if (rank <= g.RankOf(server.Account.Character.Id))
                return new Failure(RetCode.GUILD_PLAYER_HAVE_NO_RIGHT);
            g.Members.RemoveAll(m => m.Key == req.player_id);
            g.Log.Add(new GuildLog { action = 3, occur_time = Stamina.Now(), player1_id = server.Account.Character.Id, player1_name = server.Account.Character.Name, player2_name = Name(server, req.player_id) });
            return new S2CGuildKick { player_id = req.player_id, guild_name = g.Name };
        }

        /// <summary>The VIP row of the character's VIP level: worship a day and the coins of each.</summary>
        static void VipRow(Server server, out int worship, out string[] money)
        {
            JObject row = server.Tables.Row("VIP", server.Account.Character.Vip);
            worship = row == null ? 0 : (int?)row["worship"] ?? 0;
            money = ((string)row?["worship_money"] ?? "0").Split('-');
        }

        /// <summary>Worships a fellow member for the day's next price in coins.</summary>
        public static object Worship(Server server, C2SGuildWorship req)
        {
            Guild g = Own(server);
            if (g == null)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            if (req.player_id == server.Account.Character.Id)
                return new Failure(RetCode.GUILD_CAN_NOT_WORSHIP_SELF);
            if (g.RankOf(req.player_id) == 0)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            GuildsState state = server.Account.Guilds;
            VipRow(server, out int worship, out string[] money);
            if (state.WorshipCount >= worship)
                return new Failure(RetCode.GUILD_WORSHIP_CNT_LACK);
            int cost = int.Parse(money[Math.Min(state.WorshipCount, money.Length - 1)]);
            if (server.Account.Character.Coins < cost)
                return new Failure(RetCode.GUILD_MONEY_LACK);
            Heroes.Coins(server, -cost);
            state.WorshipCount++;
            return new S2CGuildWorship();
        }

        /// <summary>The leader or an elder mails every member (the character's box gets one).</summary>
        public static object SendMail(Server server, C2SGuildSendMail req)
        {
            Guild g = Own(server);
            object refused = Right(server, g, 2);
            if (refused != null)
                return refused;
            GuildsState state = server.Account.Guilds;
            if (state.MailsSent >= GuildsState.MaxMails)
                return new Failure(RetCode.GUILD_SEND_MAIL_CNT_LACK);
            state.MailsSent++;
            Account account = server.Account;
            account.Mails.Add(new GameServer.Mail { Id = account.NewId(), Title = req.title ?? string.Empty, Content = req.content ?? string.Empty, SendName = account.Character.Name, CreateTime = Stamina.Now() });
            return new S2CGuildSendMail();
        }

        /// <summary>
        /// choose_type 0 quits (the leader only when alone), 2 dismisses (the leader only).
        /// </summary>
        public static object Quit(Server server, C2SGuildQuit req)
        {
            Character ch = server.Account.Character;
            Guild g = Own(server);
            if (g == null)
                return new Failure(RetCode.GUILD_IS_NOT_MEMBER);
            bool leader = g.RankOf(ch.Id) == 1;
            if (req.choose_type == 0)
            {
                if (leader && g.Members.Count > 1)
                    return new Failure(RetCode.GUILD_CAN_NOT_OPERATE_LEADER);
                g.Members.RemoveAll(m => m.Key == ch.Id);
                g.Log.Add(new GuildLog { action = 4, occur_time = Stamina.Now(), player1_id = ch.Id, player1_name = ch.Name });
                if (g.Members.Count == 0)
                    server.Account.Guilds.Guilds.Remove(g);
            }
            else if (req.choose_type == 2)
            {
                if (!leader)
                    return new Failure(RetCode.GUILD_PLAYER_HAVE_NO_RIGHT);
                server.Account.Guilds.Guilds.Remove(g);
            }
            else
                return new Failure(RetCode.GUILD_PARAM_ERROR);
            ch.GuildId = 0;
            ch.GuildName = string.Empty;
            return new S2CGuildQuit { choose_type = req.choose_type };
        }
    }
}

// Stand-in for the game's server: the rankings (RankNet's C2SRank and C2SPlayerDetail). The ranked
// are the character and the Robot table's robots (the arena's others): the level by teamlevel,
// the arena place by the ladder, the arena wins by the fights won, the battle force by fighting
// (the character's is not known here, so it stands out of that one), the heroes' count and stars
// by the heroes owned (robots own none). Ties keep robots in id order and the character after.
// Pages hold 100 rows (ItemRankCommon shows page * 100 + number + 1).
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using Newtonsoft.Json.Linq;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Rank
    {
        public const int PageSize = 100;

        public static void Register(Server server)
        {
            server.On<C2SRank>((c, req) => c.InGame ? Ranking(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SPlayerDetail>((c, req) => c.InGame ? Detail(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>The ranked rows of a ranking in order, first place first; null for an unknown type.</summary>
        public static List<IORankPlayer> Ranked(Server server, IORankType type)
        {
            Account account = server.Account;
            account.Arena.Join(server.Tables);
            IORankPlayer self = Self(account);
            List<IORankPlayer> robots = server.Tables.Rows("Robot").OfType<JObject>().OrderBy(r => (int)r["id"]).Select(Robot).ToList();
            List<IORankPlayer> all = robots.Concat(new[] { self }).ToList();
            switch (type)
            {
                case IORankType.RANK_PLAYER_LEVEL:
                    return all.OrderByDescending(p => p.level).ToList();
                case IORankType.RANK_ARENA_POSITION:
                    return account.Arena.Ladder.Select(c => c.IsSelf ? self : robots.First(r => r.robot_id == c.RobotId)).ToList();
                case IORankType.RANK_ARENA_WIN:
                    return all.OrderByDescending(p => p.win_count).ToList();
                case IORankType.RANK_BATTLE_FORCE:
                    return robots.OrderByDescending(p => p.battle_force).ToList();
                case IORankType.RANK_HERO_COUNT:
                    return account.Heroes.Count > 0 ? new List<IORankPlayer> { self } : new List<IORankPlayer>();
                case IORankType.RANK_HERO_STARS:
                    return self.hero_stars > 0 ? new List<IORankPlayer> { self } : new List<IORankPlayer>();
            }
            return null;
        }

        public static object Ranking(Server server, C2SRank req)
        {
            List<IORankPlayer> ranked = Ranked(server, req.rank_type);
            if (ranked == null)
                return new Failure(RetCode.RANK_WRONG_RANK_TYPE);
            if (req.page < 0 || (req.page > 0 && req.page * PageSize >= ranked.Count))
                return new Failure(RetCode.RANK_REACH_MAX_PAGE);
            S2CRank reply = new S2CRank { rank_type = req.rank_type, page = req.page };
            reply.my_rank = ranked.FindIndex(p => p.robot_id == 0) + 1;
            reply.rank_player.AddRange(ranked.Skip(req.page * PageSize).Take(PageSize));
            return reply;
        }

        /// <summary>The character's detail (robots are no players: the client shows their row itself).</summary>
        public static object Detail(Server server, C2SPlayerDetail req)
        {
            Account account = server.Account;
            if (req.player_id != account.Character.Id)
                return new Failure(RetCode.RANK_PLAYER_NOT_EXIST);
            S2CPlayerDetail reply = new S2CPlayerDetail { rank_player = Self(account), rank_type = req.rank_type };
            reply.hero_simple_info.AddRange(account.Arena.DefenceTeam.Select(id => account.Heroes.FirstOrDefault(h => h.Id == id)).Where(h => h != null).Select(Simple));
            reply.hero_all.AddRange(account.Heroes.Select(Simple));
            return reply;
        }

        static IORankPlayer Self(Account account)
        {
            Character ch = account.Character;
            return new IORankPlayer
            {
                id = ch.Id,
                name = ch.Name,
                icon = ch.Icon,
                head_frame_id = ch.HeadFrameId,
                level = ch.Level,
                vip_level = ch.Vip,
                guild_name = ch.GuildName,
                hero_count = account.Heroes.Count,
                hero_stars = account.Heroes.Sum(h => h.EvolutionGrade),
                win_count = account.Arena.Records.Count(r => r.IsWin),
            };
        }

        static IORankPlayer Robot(JObject row)
        {
            int id = (int)row["id"];
            return new IORankPlayer
            {
                id = id,
                robot_id = id,
                name = "Robot " + id, // as the arena names them
                level = Friends.Level(row),
                vip_level = (int?)row["viplv"] ?? 0,
                battle_force = (int?)row["fighting"] ?? 0,
                guild_name = string.Empty,
            };
        }

        static IOHeroSimpleInfo Simple(Hero h)
        {
            IOHeroSimpleInfo info = new IOHeroSimpleInfo { template_id = h.TemplateId, level = h.Level, star_count = h.EvolutionGrade, advance_grade = h.AdvanceGrade };
            info.skill_level.AddRange(h.SkillLevels);
            info.equip_info.AddRange(h.Equips.Select(e => new HeroEquipSimpleInfo { position = e.Position, fumo_grade = e.FumoGrade }));
            return info;
        }
    }
}

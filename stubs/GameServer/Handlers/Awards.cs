// Stand-in for the game's server: the awards (AwardNet's nine requests): the month's sign-in (Sign
// rows of the month in table order, one a day in turn; a row with a viplv gives double from that VIP
// level), the online-time chests (OnlineAward rows: time in seconds online since the character
// entered the game, once a day each), the redeem keys (the server's own keys, each once an account)
// and the invitations (the character's own code; Invite rows' param1 friends who entered it give the
// row's reward, once).
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.award;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer.Handlers
{
    public static class Awards
    {
        public static void Register(Server server)
        {
            AwardState state = server.Account.Awards;
            Func<Connection, Failure> notIn = c => c.InGame ? null : new Failure(RetCode.NO_PLAYER_INFO);
            server.On<C2SListSign>((c, req) => (object)notIn(c) ?? state.ListSign());
            server.On<C2SGetSignAward>((c, req) => (object)notIn(c) ?? state.Sign(server, req.site));
            server.On<C2SListOnlineAward>((c, req) => (object)notIn(c) ?? state.ListOnline());
            server.On<C2SOnlineTime>((c, req) => (object)notIn(c) ?? new S2COnlineTime { online_time = state.OnlineSeconds() });
            server.On<C2SGetOnlineAward>((c, req) => (object)notIn(c) ?? state.TakeOnline(server, req.online_temp));
            server.On<C2SKeyConvert>((c, req) => (object)notIn(c) ?? state.ConvertKey(server, req.key));
            server.On<C2SInviteList>((c, req) => (object)notIn(c) ?? state.InviteList(server));
            server.On<C2SInviteConvert>((c, req) => (object)notIn(c) ?? state.InviteConvert(server, req.invite_str));
            server.On<C2SInviteGetAward>((c, req) => (object)notIn(c) ?? state.InviteGetAward(server, req.invite_temp_id));
        }

        /// <summary>
        /// Gives an item of a reward: gold (1000) and diamonds (1001) to the money, others to the bag,
        /// each pushed.
        /// </summary>
        public static void Give(Server server, int templateId, int count)
        {
            Character ch = server.Account.Character;
            if (templateId == 1000)
                Heroes.Coins(server, count);
            else if (templateId == 1001)
                server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond += count });
            else
                Heroes.Give(server, templateId, count);
        }

        /// <summary>"id|count-id|count" as the client's CFTools reads it.</summary>
        public static List<int[]> Parse(string reward)
        {
            return (reward ?? string.Empty).Split('-').Select(p => p.Split('|')).Where(p => p.Length >= 2)
                .Select(p => new[] { int.Parse(p[0]), int.Parse(p[1]) }).ToList();
        }
    }

    /// <summary>
    /// The account's sign-ins, online chests, keys used and invitations.
    /// </summary>
    public sealed class AwardState
    {
        /// <summary>The clock: the local date decides the month and the day.</summary>
        public Func<DateTime> Now = () => DateTime.Now;
        /// <summary>The month (year * 12 + month) that SignCount counts, and the date last signed.</summary>
        public int SignMonth;
        public int SignCount;
        public DateTime LastSign;
        /// <summary>When the character entered the game (Unix seconds); online time counts from it.</summary>
        public long EnteredAt;
        /// <summary>The online chests taken on OnlineDay.</summary>
        public DateTime OnlineDay;
        public readonly List<int> OnlineTaken = new List<int>();
        /// <summary>The server's redeem keys: key to its reward ("id|count-id|count").</summary>
        public readonly Dictionary<string, string> Keys = new Dictionary<string, string> { { "WELCOME", "1001|50-1000|5000" } };
        public readonly List<string> KeysUsed = new List<string>();
        /// <summary>The friends who entered the character's code, and the Invite rows taken.</summary>
        public int InviteCount;
        public readonly List<int> InviteTaken = new List<int>();

        int Month()
        {
            DateTime now = Now();
            int month = now.Year * 12 + now.Month;
            if (SignMonth != month)
            {
                SignMonth = month;
                SignCount = 0;
            }
            return now.Month;
        }

        bool SignedToday()
        {
            return SignCount > 0 && LastSign.Date == Now().Date;
        }

        /// <summary>site: the days signed this month; getSignSite: the day open to sign (the same when signed today).</summary>
        public S2CListSign ListSign()
        {
            Month();
            return new S2CListSign { site = SignCount, getSignSite = SignedToday() ? SignCount : SignCount + 1 };
        }

        public object Sign(Server server, int site)
        {
            int month = Month();
            if (SignedToday())
                return new Failure(RetCode.SIGN_AWARD_ALREADY_GET);
            if (site != SignCount + 1)
                return new Failure(RetCode.SIGN_ONLY_GET_DAY_AWARD);
            JObject row = server.Tables.Rows("Sign").Cast<JObject>().Where(r => (int)r["month"] == month).Skip(site - 1).FirstOrDefault();
            if (row == null || site > DateTime.DaysInMonth(Now().Year, month))
                return new Failure(RetCode.SIGN_NO_DAY);
            int times = (int)row["viplv"] > 0 && server.Account.Character.Vip >= (int)row["viplv"] ? 2 : 1;
            foreach (int[] item in Awards.Parse((string)row["item"]))
                Awards.Give(server, item[0], item[1] * times);
            SignCount = site;
            LastSign = Now();
            return new S2CGetSignAward { site = site };
        }

        public int OnlineSeconds()
        {
            return (int)Math.Max(0, Stamina.Now() - EnteredAt);
        }

        void OnlineToday()
        {
            if (OnlineDay != Now().Date)
            {
                OnlineDay = Now().Date;
                OnlineTaken.Clear();
            }
        }

        public S2CListOnlineAward ListOnline()
        {
            OnlineToday();
            return new S2CListOnlineAward { curr_time = (int)Stamina.Now(), online_time = OnlineSeconds(), award_temp = string.Join("|", OnlineTaken) };
        }

        public object TakeOnline(Server server, int id)
        {
            OnlineToday();
            JObject row = server.Tables.Row("OnlineAward", id);
            if (row == null)
                return new Failure(RetCode.ONLINE_AWARD_PARAM_ERROR);
            if (OnlineTaken.Contains(id))
                return new Failure(RetCode.ONLINE_AWARD_AWARD_GET);
            if (OnlineSeconds() < (int)row["time"])
                return new Failure(RetCode.ONLINE_AWARD_TIME_LACK);
            OnlineTaken.Add(id);
            foreach (int[] item in Awards.Parse((string)row["reward"]))
                Awards.Give(server, item[0], item[1]);
            return new S2CGetOnlineAward { online_temp = id };
        }

        public object ConvertKey(Server server, string key)
        {
            key = (key ?? string.Empty).Trim();
            if (key.Length == 0)
                return new Failure(RetCode.KEY_PARAM_ERROR);
            if (!Keys.TryGetValue(key, out string reward))
                return new Failure(RetCode.KEY_NOT_EXIST);
            if (KeysUsed.Contains(key))
                return new Failure(RetCode.KEY_ALREADY_USE);
            KeysUsed.Add(key);
            S2CKeyConvert reply = new S2CKeyConvert { result = 1 };
            foreach (int[] item in Awards.Parse(reward))
            {
                Awards.Give(server, item[0], item[1]);
                reply.reward_item.Add(new ProtoItemInfoRaw { template_id = item[0], count = item[1] });
            }
            return reply;
        }

        /// <summary>The character's own code, which friends enter.</summary>
        public static string Code(Character ch)
        {
            return "I" + ch.Id.ToString("D6");
        }

        public S2CInviteList InviteList(Server server)
        {
            S2CInviteList reply = new S2CInviteList { invite_str = Code(server.Account.Character), invite_cnt = InviteCount };
            reply.invited_temp_id.AddRange(InviteTaken);
            return reply;
        }

        /// <summary>
        /// A code entered is another player's; this server keeps one account, so no code but the
        /// character's own exists, and that one may not be entered.
        /// </summary>
        public object InviteConvert(Server server, string code)
        {
            if (string.IsNullOrWhiteSpace(code))
                return new Failure(RetCode.KEY_PARAM_ERROR);
            return new Failure(code.Trim() == Code(server.Account.Character) ? RetCode.KEY_USED_ONE : RetCode.KEY_NOT_EXIST);
        }

        public object InviteGetAward(Server server, int id)
        {
            JObject row = server.Tables.Row("Invite", id);
            S2CInviteGetAward reply = new S2CInviteGetAward { invite_temp_id = id };
            if (row == null || InviteTaken.Contains(id) || InviteCount < (int)row["param1"])
                return reply;
            InviteTaken.Add(id);
            foreach (int[] item in Awards.Parse((string)row["reward"]))
                Awards.Give(server, item[0], item[1]);
            reply.result = true;
            return reply;
        }
    }
}

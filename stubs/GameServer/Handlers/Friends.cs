// Stand-in for the game's server: friends (FriendNet's requests). The other players are the
// stand-in's own: the Robot table's robots (named as the arena names them, "Robot <id>"), found by
// their id. A robot answers a friend request at once with a yes (PushFriendApplyDeal) and gives
// each of its friends stamina once a day; the robots named with --friend-apply have asked to be
// the character's friend (PushFriendAdd when the character enters the game). A friend removed with
// is_remove_peer_self (the friend menu's removal answered yes and its blacklisting send it) leaves the
// other's list as well and goes on the blacklist, off which C2SFriendBlackRemove takes him.
// Limits from the Others table: 1701 the friends a player may have, 1703 the gifts a day one may
// collect, 1702 the stamina a gift gives.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.friend;
using game.module.question;

namespace GameServer
{
    /// <summary>
    /// The character's friends, requests, blacklist and today's stamina gifts (robot ids).
    /// </summary>
    public sealed class FriendsState
    {
        public readonly List<int> Friends = new List<int>();
        /// <summary>The robots that asked to be the character's friend, not yet answered.</summary>
        public readonly List<int> Applies = new List<int>();
        public readonly List<int> Blacklist = new List<int>();
        /// <summary>The friends the character gave stamina today.</summary>
        public readonly HashSet<int> Gifted = new HashSet<int>();
        /// <summary>The friends whose gift of today waits to be collected, and those collected.</summary>
        public readonly HashSet<int> ToCollect = new HashSet<int>();
        public readonly HashSet<int> Collected = new HashSet<int>();
        /// <summary>The day (local date) the gifts above count.</summary>
        public DateTime Day = DateTime.Today;

        /// <summary>A new day clears the gifts and each friend gives again.</summary>
        public void Roll()
        {
            if (Day == DateTime.Today)
                return;
            Day = DateTime.Today;
            Gifted.Clear();
            Collected.Clear();
            ToCollect.Clear();
            ToCollect.UnionWith(Friends);
        }

        /// <summary>A new friend's gift of the day (a robot gives at once).</summary>
        public void Befriend(int id)
        {
            Applies.Remove(id);
            Friends.Add(id);
            if (!Collected.Contains(id))
                ToCollect.Add(id);
        }
    }
}

namespace GameServer.Handlers
{
    public static class Friends
    {
        public const int LimitRow = 1701, GiftStaminaRow = 1702, CollectLimitRow = 1703;

        public static void Register(Server server)
        {
            On<C2SFriendList>(server, (s, req) => List(s));
            On<C2SSearchPlayer>(server, Search);
            On<C2SFriendAdd>(server, Add);
            On<C2SFriendApplyList>(server, (s, req) => Fill(s, new S2CFriendApplyList(), s.Account.Friends.Applies, (r, l) => r.Friend_msg.AddRange(l)));
            On<C2SFriendApplyDeal>(server, Deal);
            On<C2SFriendGiftStrength>(server, Gift);
            On<C2SFriendGetStrength>(server, Collect);
            On<C2SFriendBlacklist>(server, (s, req) => Fill(s, new S2CFriendBlacklist(), s.Account.Friends.Blacklist, (r, l) => r.Friend_msg.AddRange(l)));
            On<C2SFriendBlackRemove>(server, BlackRemove);
            On<C2SFriendRemove>(server, Remove);
        }

        static void On<T>(Server server, Func<Server, T, object> handler)
        {
            server.On<T>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                server.Account.Friends.Roll();
                return handler(server, req);
            });
        }

        /// <summary>A robot's row, or null when no robot has the id.</summary>
        public static JObject Robot(Server server, int id)
        {
            return server.Tables.Rows("Robot").OfType<JObject>().FirstOrDefault(r => (int)r["id"] == id);
        }

        /// <summary>A robot's level: its Robot row's teamlevel, 1 where the row has none.</summary>
        public static int Level(JObject robot)
        {
            return (int?)robot["teamlevel"] ?? 1;
        }

        /// <summary>Makes a robot ask to be the character's friend (the --friend-apply option).</summary>
        public static void Apply(Server server, int id)
        {
            FriendsState f = server.Account.Friends;
            if (Robot(server, id) != null && !f.Friends.Contains(id) && !f.Applies.Contains(id))
                f.Applies.Add(id);
        }

        /// <summary>The requests waiting, as the pushes that told of them (sent on entering the game).</summary>
        public static void PushApplies(Server server)
        {
            foreach (int id in server.Account.Friends.Applies)
                server.PushAfterReply(new PushFriendAdd { player_id = id, name = Name(id), result = 0 });
        }

        /// <summary>A reply listing the given robots.</summary>
        static T Fill<T>(Server server, T reply, List<int> ids, Action<T, IEnumerable<FriendMsg>> add)
        {
            add(reply, ids.Select(id => Msg(server, id)));
            return reply;
        }

        static string Name(int id) { return "Robot " + id; }

        /// <summary>A robot as the lists show it.</summary>
        public static FriendMsg Msg(Server server, int id)
        {
            JObject row = Robot(server, id);
            FriendsState f = server.Account.Friends;
            string icon = (string)row["headicon"] ?? string.Empty;
            int iconId;
            int.TryParse(icon.Substring(icon.LastIndexOf('_') + 1), out iconId);
            return new FriendMsg
            {
                player_id = id,
                name = Name(id),
                icon = iconId,
                level = Level(row),
                vip_level = (int?)row["viplv"] ?? 0,
                is_online = true,
                gift_strength = f.Gifted.Contains(id),
                has_strength = f.ToCollect.Contains(id) ? 1 : 0,
                // A friend of the gods' war's level may be invited to it (Handlers/Craft.cs).
                can_craft = Level(row) >= server.Tables.Int("Others", Craft.LevelRow, "value"),
            };
        }

        public static object List(Server server)
        {
            FriendsState f = server.Account.Friends;
            S2CFriendList reply = new S2CFriendList { getted_strength = f.Collected.Count };
            reply.Friend_msg.AddRange(f.Friends.Select(id => Msg(server, id)));
            return reply;
        }

        /// <summary>Finds a robot by id (the character finds itself too, as it is a player).</summary>
        public static object Search(Server server, C2SSearchPlayer req)
        {
            Character ch = server.Account.Character;
            if (req.player_id == ch.Id)
                return new S2CSearchPlayer { is_find = true, player_info = new FriendMsg { player_id = ch.Id, name = ch.Name, icon = ch.Icon, head_frame = ch.HeadFrameId, level = ch.Level, vip_level = ch.Vip, is_online = true } };
            if (Robot(server, req.player_id) == null)
                return new S2CSearchPlayer { is_find = false };
            return new S2CSearchPlayer { is_find = true, player_info = Msg(server, req.player_id) };
        }

        /// <summary>
        /// type 1 names the player by id (the search row and the chat card send it so), else by
        /// name. A robot that asked first becomes a friend at once (result 1); another one gets the
        /// request (result 0) and says yes at once (PushFriendApplyDeal).
        /// </summary>
        public static object Add(Server server, C2SFriendAdd req)
        {
            Account account = server.Account;
            FriendsState f = account.Friends;
            if (string.IsNullOrEmpty(req.name))
                return new Failure(RetCode.FRIEND_NAME_EMPTY);
            int id;
            if (req.type == 1)
                int.TryParse(req.name, out id);
            else if (req.name == account.Character.Name)
                id = account.Character.Id;
            else if (!req.name.StartsWith("Robot ") || !int.TryParse(req.name.Substring(6), out id))
                id = 0;
            if (id == account.Character.Id)
                return new Failure(RetCode.FRIEND_ADD_CAN_NOT_SELF);
            if (Robot(server, id) == null)
                return new Failure(RetCode.FRIEND_PLAYER_NO);
            if (f.Friends.Contains(id))
                return new Failure(RetCode.FREIND_IS_ALREADY);
            if (f.Blacklist.Contains(id))
                return new Failure(RetCode.FRIEND_IN_BLACKLIST);
            if (f.Friends.Count >= Limit(server, LimitRow))
                return new Failure(RetCode.FRIEND_SELF_CNT_MAX);
            bool asked = f.Applies.Contains(id);
            f.Befriend(id);
            if (!asked)
                server.PushAfterReply(new PushFriendApplyDeal { player_id = id, name = Name(id), yes_or_no = true });
            return new S2CFriendAdd { result = asked ? 1 : 0 };
        }

        public static object Deal(Server server, C2SFriendApplyDeal req)
        {
            FriendsState f = server.Account.Friends;
            if (!f.Applies.Contains(req.player_id))
                return new Failure(RetCode.FRIEND_APPLY_PAST_DUE);
            if (req.yes_or_no)
            {
                if (f.Friends.Count >= Limit(server, LimitRow))
                    return new Failure(RetCode.FRIEND_SELF_CNT_MAX);
                f.Befriend(req.player_id);
            }
            else
                f.Applies.Remove(req.player_id);
            return new S2CFriendApplyDeal { player_id = req.player_id, yes_or_no = req.yes_or_no };
        }

        /// <summary>type 1 gives one friend stamina, type 2 every friend not given yet today.</summary>
        public static object Gift(Server server, C2SFriendGiftStrength req)
        {
            FriendsState f = server.Account.Friends;
            if (req.type == 1)
            {
                if (!f.Friends.Contains(req.player_id))
                    return new Failure(RetCode.FRIEND_NOT_EXIST);
                if (!f.Gifted.Add(req.player_id))
                    return new Failure(RetCode.FRIEND_GIFTED_STRENGTH);
            }
            else if (req.type == 2)
                f.Gifted.UnionWith(f.Friends);
            else
                return new Failure(RetCode.FRIEND_PARAM_ERROR);
            return new S2CFriendGiftStrength { player_id = req.player_id, type = req.type };
        }

        /// <summary>
        /// type 1 collects one friend's gift, type 2 all waiting, up to the day's limit; each gives
        /// the Others row's stamina (which may pass the stamina limit).
        /// </summary>
        public static object Collect(Server server, C2SFriendGetStrength req)
        {
            FriendsState f = server.Account.Friends;
            List<int> ids;
            if (req.type == 1)
            {
                if (!f.ToCollect.Contains(req.player_id))
                    return new Failure(RetCode.FRIEND_NO_STRENGTH_GET);
                ids = new List<int> { req.player_id };
            }
            else if (req.type == 2)
                ids = f.Friends.Where(f.ToCollect.Contains).ToList();
            else
                return new Failure(RetCode.FRIEND_PARAM_ERROR);
            int left = Limit(server, CollectLimitRow) - f.Collected.Count;
            if (ids.Count > 0 && left <= 0)
                return new Failure(RetCode.FRIEND_GET_STRENGTH_LIMIT);
            ids = ids.Take(left).ToList();
            f.ToCollect.ExceptWith(ids);
            f.Collected.UnionWith(ids);
            if (ids.Count > 0)
            {
                Character ch = server.Account.Character;
                Stamina.Recover(ch, server.Tables, Stamina.Now());
                ch.Strength += Limit(server, GiftStaminaRow) * ids.Count;
                server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            }
            S2CFriendGetStrength got = new S2CFriendGetStrength();
            got.player_id.AddRange(ids);
            return got;
        }

        public static object Remove(Server server, C2SFriendRemove req)
        {
            FriendsState f = server.Account.Friends;
            if (!f.Friends.Remove(req.player_id))
                return new Failure(RetCode.FRIEND_NOT_EXIST);
            f.ToCollect.Remove(req.player_id);
            if (req.is_remove_peer_self && !f.Blacklist.Contains(req.player_id))
                f.Blacklist.Add(req.player_id);
            return new S2CFriendRemove { player_id = req.player_id };
        }

        public static object BlackRemove(Server server, C2SFriendBlackRemove req)
        {
            if (!server.Account.Friends.Blacklist.Remove(req.player_id))
                return new Failure(RetCode.FRIEND_BLACK_PAST_DUE);
            return new S2CFriendBlackRemove { player_id = req.player_id };
        }

        /// <summary>An Others row's value as a number.</summary>
        static int Limit(Server server, int row)
        {
            JObject r = server.Tables.Row("Others", row);
            int value;
            return r != null && int.TryParse((string)r["value"], out value) ? value : 0;
        }
    }
}

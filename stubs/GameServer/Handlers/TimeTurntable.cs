// Stand-in for the game's server: the time turntable (TimeTurntableNet's requests): the three
// wheels' free draws and timers, paid single and ten draws, the purple wheel's future heroes, and
// the hero stones they give (C2SUseItem on an Items type 11 row), by the rules of the client's data
// tables (Others, Items, Hero, VIP).
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.equip;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// The wheels of the account: free draws taken today and when the last one was, by wheel
    /// (TurntableType: 1 green, 2 blue, 3 purple), and the purple wheel's future heroes.
    /// </summary>
    public sealed class TurntableState
    {
        public readonly Dictionary<int, int> FreeCount = new Dictionary<int, int>();
        public readonly Dictionary<int, long> LastFreeTime = new Dictionary<int, long>();
        public readonly List<int> FutureHeroes = new List<int>();
    }
}

namespace GameServer.Handlers
{
    public static class TimeTurntable
    {
        const int Green = 1, Blue = 2, Purple = 3;
        // Item types of the Items table (the client's ItemType): what a wheel draws from.
        const int HeroFragmentType = 3, LevelExpType = 5, HeroStoneType = 11;
        /// <summary>The soul items a star of an owned hero's stone gives (AwardUIHeroPanel: count / 5 stars).</summary>
        const int SoulsAStar = 5;
        /// <summary>How many future heroes the purple wheel shows.</summary>
        const int FutureCount = 3;

        /// <summary>Picks a draw: a number from 0 to n - 1.</summary>
        public static Func<int, int> Roll = n => Random.Shared.Next(n);
        /// <summary>The clock of the free draws, in Unix seconds.</summary>
        public static Func<long> Now = Stamina.Now;

        public static void Register(Server server)
        {
            server.On<C2SOpenBoxPanel>((c, req) => c.InGame ? OpenBoxPanel(server) : new Failure(RetCode.BOX_NO_PLAYER_INFO));
            server.On<C2SBoxKnock>((c, req) => c.InGame ? Knock(server, req) : new Failure(RetCode.BOX_NO_PLAYER_INFO));
            server.On<C2SBoxFutureKnock>((c, req) => c.InGame ? FutureKnock(server, req) : new Failure(RetCode.BOX_NO_PLAYER_INFO));
        }

        /// <summary>
        /// Each wheel's seconds since its last free draw and today's free draws, and the purple
        /// wheel's future heroes.
        /// </summary>
        public static object OpenBoxPanel(Server server)
        {
            S2COpenBoxPanel reply = new S2COpenBoxPanel
            {
                normal_elapse_time = Elapsed(server, Green),
                gold_elapse_time = Elapsed(server, Blue),
                special_elapse_time = Elapsed(server, Purple),
                today_free_normal_count = FreeToday(server, Green),
                today_free_gold_count = FreeToday(server, Blue),
                today_free_special_count = FreeToday(server, Purple),
            };
            reply.future_hero_id.AddRange(FutureHeroes(server));
            return reply;
        }

        /// <summary>
        /// A draw of the green (gold) or blue (diamond) wheel: one, or ten a tenCount (green: ten or
        /// thirty). A single draw is free while the wheel has free draws left today (Others 1130 /
        /// 1180) and, after today's first, its interval has passed (1140 minutes / 1190 hours);
        /// otherwise it costs Others 1110 / 1160, ten 1120 / 1170, thirty 1121.
        /// </summary>
        public static object Knock(Server server, C2SBoxKnock req)
        {
            Character ch = server.Account.Character;
            int count = req.isTen ? req.tenCount * 10 : 1;
            int cost;
            if (req.type == Green)
                cost = !req.isTen ? 1110 : req.tenCount == 1 ? 1120 : req.tenCount == 3 ? 1121 : 0;
            else if (req.type == Blue)
                cost = !req.isTen ? 1160 : req.tenCount == 1 ? 1170 : 0;
            else
                return new Failure(RetCode.BOX_WRONG_KEY_TYPE);
            if (cost == 0)
                return new Failure(RetCode.BOX_WRONG_KEY_TYPE);
            bool free = !req.isTen && IsFree(server, req.type);
            int price = free ? 0 : Other(server, cost);
            if (req.type == Green && ch.Coins < price)
                return new Failure(RetCode.BOX_NOT_ENOUGH_COINS);
            if (req.type == Blue && ch.Diamond < price)
                return new Failure(RetCode.BOX_NOT_ENOUGH_DIAMOND);
            if (free)
            {
                server.Account.Turntable.FreeCount[req.type] = FreeToday(server, req.type) + 1;
                server.Account.Turntable.LastFreeTime[req.type] = Now();
            }
            if (req.type == Green)
                Heroes.Coins(server, -price);
            else
                Diamonds(server, -price);
            S2CBoxKnock reply = new S2CBoxKnock();
            reply.item_info.AddRange(Draw(server, req.type, count));
            return reply;
        }

        /// <summary>
        /// The purple wheel buys its first future hero's stone for Others 1200 diamonds, from the
        /// VIP level of the first VIP row with a chest. A hero other than the first one shown is
        /// told as changed; the bought hero goes to the back of the list.
        /// </summary>
        public static object FutureKnock(Server server, C2SBoxFutureKnock req)
        {
            Account account = server.Account;
            List<int> future = FutureHeroes(server);
            if (future.Count == 0 || future[0] != req.pos1_hero_id)
                return new S2CBoxFutureKnock { hero_changed = true };
            JToken chestRow = server.Tables.Rows("VIP").FirstOrDefault(r => (int?)r["chest"] > 0);
            if (chestRow != null && account.Character.Vip < (int)chestRow["id"])
                return new Failure(RetCode.BOX_NOT_ENOUGH_VIP_LEVEL);
            int price = Other(server, 1200);
            if (account.Character.Diamond < price)
                return new Failure(RetCode.BOX_NOT_ENOUGH_DIAMOND);
            Diamonds(server, -price);
            int stone = Stones(server).First(s => HeroOf(s) == req.pos1_hero_id).Value<int>("id");
            Heroes.Give(server, stone, 1);
            future.RemoveAt(0);
            future.Add(req.pos1_hero_id);
            server.PushAfterReply(new PushKnockBoxHero { hero_template_id = req.pos1_hero_id, player_name = account.Character.Name });
            S2CBoxFutureKnock reply = new S2CBoxFutureKnock();
            reply.hero_stone_id.Add(stone);
            return reply;
        }

        /// <summary>
        /// A hero stone used (C2SUseItem): its hero (the function field) joins the heroes, or, when
        /// the hero is owned already, its soul item comes instead, five for each star the stone's
        /// hero has (a new hero's), as the client's hero award counts them (a star each five).
        /// </summary>
        public static object UseHeroStone(Server server, C2SUseItem req)
        {
            Account account = server.Account;
            if (req.item_count != 1 || Heroes.Count(account, req.item_id) < 1)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            int heroId = HeroOf(server.Tables.Row("Items", req.item_id));
            JObject heroRow = server.Tables.Row("Hero", heroId);
            if (heroRow == null)
                return new Failure(RetCode.HERO_NOT_EXIST);
            Heroes.Take(server, req.item_id, 1);
            S2CUseItem reply = new S2CUseItem { hero_template_id = heroId };
            if (Heroes.Find(account, heroId) == null)
            {
                Hero hero = Heroes.NewHero(server, heroId);
                account.Heroes.Add(hero);
                server.PushAfterReply(new S2CAddHero { hero_info = Heroes.Info(hero) });
                return reply;
            }
            int soul = (int)heroRow["soul"];
            int shards = SoulsAStar; // a new hero has one star (Heroes.NewHero)
            Heroes.Give(server, soul, shards);
            reply.reward_item.Add(new ProtoItemInfo { template_id = soul, count = shards });
            return reply;
        }

        /// <summary>
        /// Draws from the Items rows of hero fragments, experience potions and hero stones whose
        /// quality is at most the wheel's (green 1, blue 2), one each, into the bag.
        /// </summary>
        static List<BoxItemInfo> Draw(Server server, int wheel, int count)
        {
            List<JToken> pool = server.Tables.Rows("Items")
                .Where(r => new[] { HeroFragmentType, LevelExpType, HeroStoneType }.Contains((int)r["type"]) && (int)r["quality"] <= wheel)
                .ToList();
            List<BoxItemInfo> items = new List<BoxItemInfo>();
            for (int i = 0; i < count && pool.Count > 0; i++)
            {
                int id = (int)pool[Roll(pool.Count)]["id"];
                Heroes.Give(server, id, 1);
                items.Add(new BoxItemInfo { template_id = id, count = 1 });
            }
            return items;
        }

        static bool IsFree(Server server, int wheel)
        {
            int total = Other(server, wheel == Green ? 1130 : 1180);
            int interval = wheel == Green ? Other(server, 1140) * 60 : Other(server, 1190) * 3600;
            int today = FreeToday(server, wheel);
            return today < total && (today == 0 || Elapsed(server, wheel) >= interval);
        }

        /// <summary>Today's free draws of a wheel (none once the day of the last one has passed).</summary>
        static int FreeToday(Server server, int wheel)
        {
            TurntableState state = server.Account.Turntable;
            if (!state.LastFreeTime.TryGetValue(wheel, out long last) || last / 86400 != Now() / 86400)
                return 0;
            return state.FreeCount.TryGetValue(wheel, out int count) ? count : 0;
        }

        static int Elapsed(Server server, int wheel)
        {
            if (!server.Account.Turntable.LastFreeTime.TryGetValue(wheel, out long last))
                return int.MaxValue;
            return (int)Math.Min(int.MaxValue, Now() - last);
        }

        /// <summary>The future heroes: at first the heroes of the first hero stones of the Items table.</summary>
        static List<int> FutureHeroes(Server server)
        {
            List<int> future = server.Account.Turntable.FutureHeroes;
            if (future.Count == 0)
                future.AddRange(Stones(server).Select(HeroOf).Take(FutureCount));
            return future;
        }

        static IEnumerable<JToken> Stones(Server server)
        {
            return server.Tables.Rows("Items").Where(r => (int)r["type"] == HeroStoneType);
        }

        static int HeroOf(JToken stone)
        {
            int.TryParse(((string)stone?["function"] ?? "").Split('-')[0], out int hero);
            return hero;
        }

        static void Diamonds(Server server, int change)
        {
            if (change == 0)
                return;
            server.Account.Character.Diamond += change;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = server.Account.Character.Diamond });
        }

        static int Other(Server server, int id)
        {
            int.TryParse((string)server.Tables.Row("Others", id)?["value"], out int value);
            return value;
        }
    }
}

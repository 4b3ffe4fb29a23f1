// Stand-in for the game's server: the shops (ShopNet's requests): the normal stores (Variety,
// Black, Hollow) and the quartermaster's (Arena, Skytower, Sociaty), their goods drawn from the
// Items table, buying a site, the refreshes by the VIP table and the potion buy by the Others table.
using System;
using System.Collections.Generic;
using System.Linq;
using lion.netty4.proto;
using game.module.question;
using game.module.store;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    /// <summary>
    /// One store of the account: its goods since the last refresh and the refreshes used on RefreshDay.
    /// </summary>
    public sealed class StoreState
    {
        public readonly List<StoreItemMsg> Goods = new List<StoreItemMsg>();
        /// <summary>How many times the goods were drawn (the seed of the next draw).</summary>
        public int Draws;
        public int RefreshesUsed;
        public DateTime RefreshDay;
        /// <summary>Till when a Black or Hollow store below its VIP level is open (after a won stage).</summary>
        public DateTime OpenUntil;
    }
}

namespace GameServer.Handlers
{
    public static class Shop
    {
        /// <summary>Sites a store shows (ShopNormalPanel lays them out two to a column).</summary>
        public const int Sites = 6;
        static readonly int[] NormalTypes = { (int)ShopTabType.Variety, (int)ShopTabType.Black, (int)ShopTabType.Hollow };
        /// <summary>The server's clock (a test may set it).</summary>
        public static Func<DateTime> Now = () => DateTime.UtcNow;
        static readonly int[] QuartermasterTypes = { (int)ShopTabType.Arena, (int)ShopTabType.Skytower, (int)ShopTabType.Sociaty };

        public static void Register(Server server)
        {
            server.On<C2SListStore>((c, req) => !c.InGame ? new Failure(RetCode.NO_PLAYER_INFO) : new S2CListStore().Fill(List(server, NormalTypes, req.store_type)));
            server.On<C2SListQuartermaster>((c, req) => !c.InGame ? new Failure(RetCode.NO_PLAYER_INFO) : new S2CListQuartermaster().Fill(List(server, QuartermasterTypes, req.store_type)));
            server.On<C2SStoreBuyItem>((c, req) => c.InGame ? Buy(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SRefreshStore>((c, req) => c.InGame ? Refresh(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SStoreCd>((c, req) => c.InGame ? Cd(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SBuyItem>((c, req) => c.InGame ? BuyItem(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        static S2CListStore Fill(this S2CListStore reply, List<ListStore> stores) { reply.listStore.AddRange(stores); return reply; }
        static S2CListQuartermaster Fill(this S2CListQuartermaster reply, List<ListStore> stores) { reply.listStore.AddRange(stores); return reply; }

        /// <summary>The stores of a kind: all of them for ShopTabType.All (-1), else the one asked for.</summary>
        public static List<ListStore> List(Server server, int[] types, int storeType)
        {
            return types.Where(t => storeType == (int)ShopTabType.All || storeType == t).Select(t => Listed(server, t)).ToList();
        }

        static ListStore Listed(Server server, int type)
        {
            StoreState store = State(server, type);
            ListStore listed = new ListStore { store_type = type, is_open = IsOpen(server, type) ? 1 : 0, store_cd = OpenFor(server, type), refresh_cnt = RefreshesLeft(server, type) };
            listed.storeItemMsg.AddRange(store.Goods);
            return listed;
        }

        /// <summary>Buys a site's goods: refused when the store is closed, the site unknown or sold, or the money short.</summary>
        public static object Buy(Server server, C2SStoreBuyItem req)
        {
            if (!Known(req.store_type))
                return new Failure(RetCode.STORE_PARAM_ERROR);
            if (!IsOpen(server, req.store_type))
                return new Failure(RetCode.STORE_STORE_IS_CLOSE);
            StoreItemMsg goods = State(server, req.store_type).Goods.FirstOrDefault(g => g.site == req.site);
            if (goods == null)
                return new Failure(RetCode.STORE_PARAM_ERROR);
            if (goods.is_sold == 1)
                return new Failure(RetCode.STORE_ALREADY_BUY);
            if (Money(server.Account.Character, goods.coin_type) < goods.item_cost)
                return new Failure(RetCode.STORE_MONEY_LACK);
            Pay(server, goods.coin_type, goods.item_cost);
            Heroes.Give(server, goods.item_id, goods.item_cnt);
            goods.is_sold = 1;
            return new S2CStoreBuyItem { store_type = req.store_type, site = req.site };
        }

        /// <summary>Draws new goods for diamonds: the next refresh's price of the VIP row, while refreshes are left today.</summary>
        public static object Refresh(Server server, C2SRefreshStore req)
        {
            if (!Known(req.store_type))
                return new Failure(RetCode.STORE_PARAM_ERROR);
            if (!IsOpen(server, req.store_type))
                return new Failure(RetCode.STORE_STORE_IS_CLOSE);
            if (RefreshesLeft(server, req.store_type) <= 0)
                return new Failure(RetCode.STORE_REFRESH_CNT_LACK);
            StoreState store = State(server, req.store_type);
            List<int> prices = RefreshPrices(server, req.store_type);
            int price = prices[Math.Min(store.RefreshesUsed, prices.Count - 1)];
            if (server.Account.Character.Diamond < price)
                return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
            Pay(server, 1001, price);
            store.RefreshesUsed++;
            Draw(server, req.store_type, store);
            S2CRefreshStore reply = new S2CRefreshStore { store_type = req.store_type, refresh_cnt = RefreshesLeft(server, req.store_type) };
            reply.storeItemMsg.AddRange(store.Goods);
            return reply;
        }

        /// <summary>Whether a store is open now (the Black and Hollow stores from their VIP level in Others, or for a while after a won stage) and for how long.</summary>
        public static object Cd(Server server, C2SStoreCd req)
        {
            if (!Known(req.store_type))
                return new Failure(RetCode.STORE_PARAM_ERROR);
            return new S2CStoreCd { store_type = req.store_type, is_open = IsOpen(server, req.store_type) ? 1 : 0, store_cd = OpenFor(server, req.store_type) };
        }

        /// <summary>A potion bought for diamonds: the price by the item's quality from Others row 1713.</summary>
        public static object BuyItem(Server server, C2SBuyItem req)
        {
            JObject row = server.Tables.Row("Items", req.item_id);
            if (row == null || req.count <= 0)
                return new Failure(RetCode.STORE_PARAM_ERROR);
            string[] prices = ((string)server.Tables.Row("Others", 1713)?["value"] ?? string.Empty).Split('|');
            int quality = (int?)row["quality"] ?? 0;
            if (quality >= prices.Length || !int.TryParse(prices[quality], out int price))
                return new Failure(RetCode.STORE_PARAM_ERROR);
            if (server.Account.Character.Diamond < price * req.count)
                return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
            Pay(server, 1001, price * req.count);
            Heroes.Give(server, req.item_id, req.count);
            return new S2CBuyItem();
        }

        // ---- rules ----

        static bool Known(int type)
        {
            return NormalTypes.Contains(type) || QuartermasterTypes.Contains(type);
        }

        static StoreState State(Server server, int type)
        {
            if (!server.Account.Stores.TryGetValue(type, out StoreState store))
            {
                store = server.Account.Stores[type] = new StoreState();
                Draw(server, type, store);
            }
            if (store.RefreshDay != Now().Date)
            {
                store.RefreshDay = Now().Date;
                store.RefreshesUsed = 0;
            }
            return store;
        }

        static bool IsOpen(Server server, int type)
        {
            return server.Account.Character.Vip >= VipLock(server, type) || OpenFor(server, type) > 0;
        }

        static int VipLock(Server server, int type)
        {
            int lockId = type == (int)ShopTabType.Black ? 1612 : type == (int)ShopTabType.Hollow ? 1613 : 0;
            int.TryParse((string)server.Tables.Row("Others", lockId)?["value"], out int vip);
            return vip;
        }

        /// <summary>The seconds till a store below its VIP level closes (store_cd); 0 when it stays open or is shut.</summary>
        static int OpenFor(Server server, int type)
        {
            if (server.Account.Character.Vip >= VipLock(server, type) || !server.Account.Stores.TryGetValue(type, out StoreState store))
                return 0;
            return (int)Math.Max(0, Math.Ceiling((store.OpenUntil - Now()).TotalSeconds));
        }

        /// <summary>A won stage opens the first shut Black or Hollow store below its VIP level for Others 1614's seconds.</summary>
        public static void OpenAfterWin(Server server)
        {
            int type = new[] { (int)ShopTabType.Black, (int)ShopTabType.Hollow }.FirstOrDefault(t => !IsOpen(server, t));
            int.TryParse((string)server.Tables.Row("Others", 1614)?["value"], out int seconds);
            if (type != 0)
                State(server, type).OpenUntil = Now().AddSeconds(seconds);
        }

        /// <summary>The currency a store sells for (ids as GameAssistManager.GetMoney reads them).</summary>
        public static int Coin(int type)
        {
            switch ((ShopTabType)type)
            {
                case ShopTabType.Variety: return 1000;
                case ShopTabType.Skytower: return 1002;
                case ShopTabType.Arena: return 1003;
                case ShopTabType.Sociaty: return 1004;
                default: return 1001;
            }
        }

        /// <summary>
        /// Sites goods of the Items table (not currencies, type 1), drawn by the store and its draw
        /// count; each costs the row's price per item in the store's currency.
        /// </summary>
        static void Draw(Server server, int type, StoreState store)
        {
            List<JObject> rows = server.Tables.Rows("Items").OfType<JObject>().Where(r => (int?)r["type"] != 1 && ((int?)r["price"] ?? 0) > 0).ToList();
            Random random = new Random(type * 1000 + store.Draws++);
            store.Goods.Clear();
            for (int site = 1; site <= Sites && rows.Count > 0; site++)
            {
                JObject row = rows[random.Next(rows.Count)];
                int count = 1 + random.Next(5);
                store.Goods.Add(new StoreItemMsg { site = site, item_id = (int)row["id"], item_cnt = count, coin_type = Coin(type), item_cost = (int)row["price"] * count });
            }
        }

        /// <summary>Each refresh's price today, from the VIP row's shop, shop_senior or shop_quartermaster ("price|count-..."; "0": none).</summary>
        static List<int> RefreshPrices(Server server, int type)
        {
            string field = type == (int)ShopTabType.Variety ? "shop" : NormalTypes.Contains(type) ? "shop_senior" : "shop_quartermaster";
            string text = (string)server.Tables.Row("VIP", server.Account.Character.Vip)?[field] ?? "0";
            List<int> prices = new List<int>();
            if (text == "0" || text == string.Empty)
                return prices;
            foreach (string part in text.Split('-'))
            {
                string[] pair = part.Split('|');
                for (int i = 0; i < int.Parse(pair[1]); i++)
                    prices.Add(int.Parse(pair[0]));
            }
            return prices;
        }

        static int RefreshesLeft(Server server, int type)
        {
            return Math.Max(0, RefreshPrices(server, type).Count - State(server, type).RefreshesUsed);
        }

        static int Money(Character ch, int coin)
        {
            switch (coin)
            {
                case 1000: return ch.Coins;
                case 1001: return ch.Diamond;
                case 1002: return ch.SkyCoin;
                case 1003: return ch.CourageCoin;
                case 1004: return ch.JusticeCoin;
                default: return 0;
            }
        }

        /// <summary>Takes the money and pushes the new amount (PushPropertyChange).</summary>
        static void Pay(Server server, int coin, int amount)
        {
            Character ch = server.Account.Character;
            PropertyType property;
            int value;
            switch (coin)
            {
                case 1000: property = PropertyType.COINS; value = ch.Coins -= amount; break;
                case 1001: property = PropertyType.DIAMONDS; value = ch.Diamond -= amount; break;
                case 1002: property = PropertyType.SKY_COIN; value = ch.SkyCoin -= amount; break;
                case 1003: property = PropertyType.COURAGE_COIN; value = ch.CourageCoin -= amount; break;
                default: property = PropertyType.JUSTICE_COIN; value = ch.JusticeCoin -= amount; break;
            }
            server.PushAfterReply(new PushPropertyChange { type = property, value = value });
        }
    }
}

// Stand-in for the game's server: the money tree's coin and the stamina bought for diamonds
// (NetLogicCenter's C2SBuyCoin and C2SBuyStrength). The day's purchases are limited by the VIP row
// of the character's VIP level (coin, sp) and priced by the n-th entry of its coin_money and
// sp_money, as VipCore reads them; the money tree's coin is Others BaseBuyCoin times
// (1 + purchases made * CoinBuyCountCoefficient), as MoneyTreePanel shows it.
using lion.netty4.proto;
using Newtonsoft.Json.Linq;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Buy
    {
        /// <summary>Others' rows of the coin's base and its rise a purchase (OtherRatioType).</summary>
        public const int BaseBuyCoin = 1632, CoinBuyCountCoefficient = 1633;
        /// <summary>The stamina one purchase gives (NetLogicCenter reports it as 体力值120).</summary>
        public const int StrengthBought = 120;

        public static void Register(Server server)
        {
            server.On<C2SBuyCoin>((c, req) => c.InGame ? BuyCoin(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SBuyStrength>((c, req) => c.InGame ? BuyStrength(server) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        static float Other(Server server, int id)
        {
            float.TryParse((string)server.Tables.Row("Others", id)?["value"], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float value);
            return value;
        }

        /// <summary>One purchase, or ten (as many as the day has left), each at its own price.</summary>
        public static object BuyCoin(Server server, C2SBuyCoin req)
        {
            Character ch = server.Account.Character;
            JObject vip = server.Tables.Row("VIP", ch.Vip);
            int limit = (int?)vip?["coin"] ?? 0;
            if (ch.BuyCoinCount >= limit)
                return new Failure(RetCode.BUY_COIN_COUNT_MUCH);
            int times = System.Math.Min(req.is_ten ? 10 : 1, limit - ch.BuyCoinCount);
            int price = 0;
            for (int n = 1; n <= times; n++)
                price += Stage.NthValue((string)vip["coin_money"], ch.BuyCoinCount + n);
            if (ch.Diamond < price)
                return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
            S2CBuyCoin reply = new S2CBuyCoin();
            for (int n = 0; n < times; n++)
            {
                int coin = (int)(Other(server, BaseBuyCoin) * (1f + ch.BuyCoinCount * Other(server, CoinBuyCountCoefficient)));
                reply.buy_coin_ret.Add(new BuyCoinRet { crit_times = 1, reward_coin = coin });
                ch.Coins += coin;
                ch.BuyCoinCount++;
            }
            ch.Diamond -= price;
            reply.count = ch.BuyCoinCount;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.COINS, value = ch.Coins });
            return reply;
        }

        public static object BuyStrength(Server server)
        {
            Character ch = server.Account.Character;
            JObject vip = server.Tables.Row("VIP", ch.Vip);
            if (ch.BuyStrengthCount >= ((int?)vip?["sp"] ?? 0))
                return new Failure(RetCode.BUY_STRENGTH_COUNT_MUCH);
            int price = Stage.NthValue((string)vip["sp_money"], ch.BuyStrengthCount + 1);
            if (ch.Diamond < price)
                return new Failure(RetCode.DIAMOND_NOT_ENOUGH);
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            ch.Diamond -= price;
            ch.Strength += StrengthBought;
            ch.BuyStrengthCount++;
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.DIAMONDS, value = ch.Diamond });
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            return new S2CBuyStrength { count = ch.BuyStrengthCount };
        }
    }
}

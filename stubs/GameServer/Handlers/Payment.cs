// Stand-in for the game's server: recharge (PaymentNet's C2SZyGetOrderId, C2SCalsariaSaveTopupTransaction,
// C2SCalsariaGetBalance). An order is made for a product of the Recharge table (productID is its row
// number from 1, productName its id, money its price in hundredths); the billing service answers
// unpaid, so an order is credited only once Paid, the billing's notice of a payment, names it, and
// only a test calls Paid. Crediting adds the product's diamonds to the diamonds and the VIP experience
// (the VIP level is the highest VIP row whose diamond the experience reaches); the first credited order
// also gives the first recharge's items, Others FirstRechargeAward ("item_count|...").
using System.Linq;
using lion.netty4.proto;
using game.module.question;
using Newtonsoft.Json.Linq;

namespace GameServer.Handlers
{
    public static class Payment
    {
        /// <summary>The Others row of the first recharge's items.</summary>
        public const int FirstRechargeAward = 1709;

        public static void Register(Server server)
        {
            server.On<C2SZyGetOrderId>((c, req) => c.InGame ? Order(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SCalsariaSaveTopupTransaction>((c, req) => c.InGame ? SaveTopup(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SCalsariaGetBalance>((c, req) => c.InGame ? new S2CCalsariaGetBalance { balance = server.Account.Character.Diamond } : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>A new unpaid order of the product the request names, priced as the table prices it.</summary>
        public static object Order(Server server, C2SZyGetOrderId req)
        {
            JArray rows = server.Tables.Rows("Recharge");
            JObject row = req.productID >= 1 && req.productID <= rows.Count ? rows[req.productID - 1] as JObject : null;
            if (row == null || (string)row["id"] != req.productName || (int)((float)row["money"] * 100) != req.money)
                return new Failure(RetCode.RPC_FAILED);
            RechargeOrder order = new RechargeOrder { Id = "order" + server.Account.NewId(), Product = row };
            server.Account.Orders.Add(order);
            return new S2CZyGetOrderId { order_id = order.Id, extension = (string)row["id"] };
        }

        /// <summary>
        /// The billing service's notice that an order was paid. False for an order it does not know
        /// or one already paid. No request of the game reaches this: only a test calls it.
        /// </summary>
        public static bool Paid(Server server, string orderId)
        {
            RechargeOrder order = server.Account.Orders.FirstOrDefault(o => o.Id == orderId);
            if (order == null || order.Paid)
                return false;
            order.Paid = true;
            return true;
        }

        /// <summary>
        /// Credits a paid order named by transaction_code, once; an unknown, unpaid or credited one
        /// is refused. The product's diamonds are credited, whatever add_point the client says.
        /// </summary>
        public static object SaveTopup(Server server, C2SCalsariaSaveTopupTransaction req)
        {
            RechargeOrder order = server.Account.Orders.FirstOrDefault(o => o.Id == req.transaction_code);
            if (order == null || !order.Paid || order.Credited)
                return new Failure(RetCode.RPC_FAILED);
            order.Credited = true;
            Character ch = server.Account.Character;
            int diamond = (int)order.Product["diamond"];
            ch.Diamond += diamond;
            ch.VipExp += diamond;
            foreach (JObject vip in server.Tables.Rows("VIP").Cast<JObject>())
                if ((int)vip["diamond"] <= ch.VipExp && (int)vip["id"] > ch.Vip)
                    ch.Vip = (int)vip["id"];
            if (!ch.IsRecharge)
            {
                ch.IsRecharge = true;
                PUSHFirstRechargeAward award = new PUSHFirstRechargeAward();
                string value = (string)server.Tables.Row("Others", FirstRechargeAward)?["value"] ?? string.Empty;
                foreach (string pair in value.Split('|').Where(p => p.Contains('_')))
                {
                    int templateId = int.Parse(pair.Split('_')[0]), count = int.Parse(pair.Split('_')[1]);
                    Awards.Give(server, templateId, count);
                    award.item_list.Add(new ProtoItemInfo { template_id = templateId, count = count });
                }
                server.PushAfterReply(award);
            }
            return new S2CCalsariaSaveTopupTransaction { balance = ch.Diamond, vip_level = ch.Vip, vip_exp = ch.VipExp };
        }
    }

    /// <summary>An order made for a product of the Recharge table.</summary>
    public sealed class RechargeOrder
    {
        public string Id;
        public JObject Product;
        /// <summary>The billing service said it was paid.</summary>
        public bool Paid;
        /// <summary>Its diamonds were added.</summary>
        public bool Credited;
    }
}

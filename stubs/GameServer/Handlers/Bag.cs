// Stand-in for the game's server: the bag's selling and using of items, by the Items table (the
// row's price per item sold, its value per stamina potion used). The bag's list is in Town.cs.
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Bag
    {
        /// <summary>The Items table's type of a stamina potion (ItemDetail's 体力卷).</summary>
        public const int StaminaPotionType = 12;

        /// <summary>Registered after Heroes: a use of any other item goes on to Heroes.UseItem.</summary>
        public static void Register(Server server)
        {
            // The client reads the new count and coins from the pushes (ServerNetEvent's
            // S2CSellItem has no class, so the reply is bare).
            server.On<C2SSellItem>((c, req) => c.InGame ? Sell(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SUseItem>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                JObject row = server.Tables.Row("Items", req.item_id);
                return row != null && (int?)row["type"] == StaminaPotionType ? UseStaminaPotion(server, req, row) : Heroes.UseItem(server, req);
            });
        }

        /// <summary>
        /// A sale pays the row's price for each item, up to the count held.
        /// </summary>
        public static object Sell(Server server, C2SSellItem req)
        {
            JObject row = server.Tables.Row("Items", req.item_template_id);
            int held = Heroes.Count(server.Account, req.item_template_id);
            if (row == null || held == 0)
                return new Failure(RetCode.ITEM_NOT_EXIST);
            if (req.item_count <= 0 || req.item_count > held)
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            Heroes.Take(server, req.item_template_id, req.item_count);
            Heroes.Coins(server, ((int?)row["price"] ?? 0) * req.item_count);
            return Server.Ack;
        }

        /// <summary>
        /// The bag uses a stamina potion's whole stack (ItemDetail); each gives the row's value in
        /// stamina, which may pass the limit (the client asks before it does).
        /// </summary>
        public static object UseStaminaPotion(Server server, C2SUseItem req, JObject row)
        {
            if (req.item_count <= 0 || req.item_count > Heroes.Count(server.Account, req.item_id))
                return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
            Character ch = server.Account.Character;
            Stamina.Recover(ch, server.Tables, Stamina.Now());
            ch.Strength += ((int?)row["value"] ?? 0) * req.item_count;
            Heroes.Take(server, req.item_id, req.item_count);
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.STRENGTH, value = ch.Strength });
            return new S2CUseItem();
        }
    }
}

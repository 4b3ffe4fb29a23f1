// Stand-in for the game's server: the bag's selling and using of items, by the Items table (the
// row's price per item sold, its value per stamina potion used). The bag's list is in Town.cs.
using System.Linq;
using Newtonsoft.Json.Linq;
using lion.netty4.proto;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Bag
    {
        /// <summary>The Items table's type of a stamina potion (ItemDetail's 体力卷).</summary>
        public const int StaminaPotionType = 12;

        public static void Register(Server server)
        {
            Account account = server.Account;

            // The sale pays the row's price for each item; the client reads the new count and
            // coins from the pushes (ServerNetEvent's S2CSellItem has no class, so the reply is bare).
            server.On<C2SSellItem>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                Item item = Held(account, req.item_template_id);
                JObject row = server.Tables.Row("Items", req.item_template_id);
                if (item == null || row == null)
                    return new Failure(RetCode.ITEM_NOT_EXIST);
                if (req.item_count <= 0 || req.item_count > item.Count)
                    return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
                Character ch = account.Character;
                ch.Coins += ((int?)row["price"] ?? 0) * req.item_count;
                Take(server, item, req.item_count);
                server.PushAfterReply(new PushPropertyChange { module_id = (int)ClientNetEvent.C2SSellItem, type = PropertyType.COINS, value = ch.Coins });
                return Server.Ack;
            });

            // The bag uses a stamina potion's whole stack (ItemDetail); each gives the row's value
            // in stamina, which may pass the limit (the client asks before it does). The stand-in
            // knows no other use of an item from the bag.
            server.On<C2SUseItem>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                Item item = Held(account, req.item_id);
                JObject row = server.Tables.Row("Items", req.item_id);
                if (item == null || row == null || (int?)row["type"] != StaminaPotionType)
                    return new Failure(RetCode.ITEM_NOT_EXIST);
                if (req.item_count <= 0 || req.item_count > item.Count)
                    return new Failure(RetCode.ITEM_COUNT_NOT_ENOUGH);
                Character ch = account.Character;
                long now = Stamina.Now();
                Stamina.Recover(ch, server.Tables, now);
                ch.Strength += ((int?)row["value"] ?? 0) * req.item_count;
                Take(server, item, req.item_count);
                server.PushAfterReply(new PushPropertyChange { module_id = (int)ClientNetEvent.C2SUseItem, type = PropertyType.STRENGTH, value = ch.Strength });
                return new S2CUseItem();
            });
        }

        /// <summary>
        /// Puts items of a template into the bag, on its stack if it has one.
        /// </summary>
        public static Item Give(Account account, int templateId, int count)
        {
            Item item = Held(account, templateId);
            if (item == null)
            {
                item = new Item { Id = account.NewId(), TemplateId = templateId };
                account.Items.Add(item);
            }
            item.Count += count;
            return item;
        }

        /// <summary>
        /// The bag's stack of a template, or null when none is held.
        /// </summary>
        static Item Held(Account account, int templateId)
        {
            return account.Items.FirstOrDefault(i => i.TemplateId == templateId && i.Count > 0);
        }

        /// <summary>
        /// Takes items off their stack (an empty stack leaves the bag) and pushes the new count.
        /// </summary>
        static void Take(Server server, Item item, int count)
        {
            item.Count -= count;
            if (item.Count == 0)
                server.Account.Items.Remove(item);
            server.PushAfterReply(new PushItemChange { id = item.Id, template_id = item.TemplateId, count = item.Count });
        }
    }
}

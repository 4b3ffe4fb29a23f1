// Stand-in for the game's server: the GM panel's commands (C2SGmCmd), one line each, "name args",
// carried out on the account: coin/diamond N add (or with a minus take) to the purse, item ID N
// adds N of an Items row, hero ID adds a Hero row's hero, removehero ID takes it away. The reply's
// ret_code tells NetLogicCenter's ReceiveS2CGmCmd how it went: METHOD_NOT_FOUND for a command of
// another name, BAD_REQUEST_PROTO for arguments that don't fit it or a row that doesn't exist.
using System;
using System.Linq;
using lion.netty4.proto;
using game.module.gm;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Gm
    {
        public static void Register(Server server)
        {
            server.On<C2SGmCmd>((c, req) => c.InGame ? Run(server, c.Push, req.cmd) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        public static S2CGmCmd Run(Server server, Action<object> push, string cmd)
        {
            Account account = server.Account;
            Character ch = account.Character;
            string[] words = (cmd ?? string.Empty).Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            int[] args = new int[words.Length];
            for (int i = 1; i < words.Length; i++)
                if (!int.TryParse(words[i], out args[i]))
                    return Answer(RetCode.BAD_REQUEST_PROTO);
            string name = words.Length > 0 ? words[0].ToLowerInvariant() : string.Empty;
            switch (name)
            {
                case "coin":
                case "diamond":
                    if (words.Length != 2)
                        return Answer(RetCode.BAD_REQUEST_PROTO);
                    bool coin = name == "coin";
                    int value = Math.Max(0, (coin ? ch.Coins : ch.Diamond) + args[1]);
                    if (coin) ch.Coins = value; else ch.Diamond = value;
                    push(new PushPropertyChange { type = coin ? PropertyType.COINS : PropertyType.DIAMONDS, value = value });
                    return Answer(RetCode.RET_OK);
                case "item":
                    if (words.Length != 3 || args[2] <= 0 || server.Tables.Row("Items", args[1]) == null)
                        return Answer(RetCode.BAD_REQUEST_PROTO);
                    Item item = account.Items.FirstOrDefault(i => i.TemplateId == args[1]);
                    if (item == null)
                        account.Items.Add(item = new Item { Id = account.NewId(), TemplateId = args[1] });
                    item.Count += args[2];
                    push(new PushItemChange { id = item.Id, template_id = item.TemplateId, count = item.Count });
                    return Answer(RetCode.RET_OK);
                case "hero":
                    if (words.Length != 2 || server.Tables.Row("Hero", args[1]) == null)
                        return Answer(RetCode.BAD_REQUEST_PROTO);
                    if (!account.Heroes.Any(h => h.TemplateId == args[1]))
                        account.Heroes.Add(Heroes.NewHero(server, args[1]));
                    return Answer(RetCode.RET_OK);
                case "removehero":
                    if (words.Length != 2 || account.Heroes.RemoveAll(h => h.TemplateId == args[1]) == 0)
                        return Answer(RetCode.BAD_REQUEST_PROTO);
                    return Answer(RetCode.RET_OK);
            }
            return Answer(RetCode.METHOD_NOT_FOUND);
        }

        static S2CGmCmd Answer(RetCode ret) { return new S2CGmCmd { ret_code = (int)ret }; }
    }
}

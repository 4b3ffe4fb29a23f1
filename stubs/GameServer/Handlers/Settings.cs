// Stand-in for the game's server: the option panel's settings and the rename. The settings are
// kept on the character and listed to it at each entry to the game (S2CSettingList, which the
// client takes unprompted); a rename costs the 100 diamonds that ChangeNameScript asks for.
using lion.netty4.proto;
using game.module.question;
using game.module.setting;

namespace GameServer.Handlers
{
    public static class Settings
    {
        /// <summary>The setting types that OptionCore knows (music, sound, six notices).</summary>
        public const int Types = 8;
        public const int RenameDiamond = 100;

        public static void Register(Server server)
        {
            Account account = server.Account;
            server.On<C2SSettingUpdate>((c, req) => c.InGame ? Update(account.Character, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SChangeName>((c, req) => c.InGame ? ChangeName(account.Character, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>Each type with its value; one never set is on.</summary>
        public static S2CSettingList List(Character ch)
        {
            S2CSettingList list = new S2CSettingList();
            for (int type = 1; type <= Types; type++)
            {
                int value;
                list.setValue.Add(new SetValue { type = type, value = ch.Settings.TryGetValue(type, out value) ? value : (int)SettingType.Enable });
            }
            return list;
        }

        public static object Update(Character ch, C2SSettingUpdate req)
        {
            if (req.type < 1 || req.type > Types)
                return new Failure(RetCode.BAD_REQUEST_PROTO);
            ch.Settings[req.type] = req.value;
            return new S2CSettingUpdate { type = req.type, value = req.value };
        }

        public static object ChangeName(Character ch, C2SChangeName req)
        {
            string name = req.name == null ? string.Empty : req.name.Trim();
            if (name.Length == 0)
                return new Failure(RetCode.NAME_INVALID);
            if (ch.Diamond < RenameDiamond)
                return new Failure(RetCode.CHANGE_NAME_DIAMOND_NOT_ENOUGH);
            ch.Diamond -= RenameDiamond;
            ch.Name = name;
            return new S2CChangeName();
        }
    }
}

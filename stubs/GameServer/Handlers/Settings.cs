// Stand-in for the game's server: the option panel's settings and the rename. The settings are
// kept on the character and listed to it at each entry to the game (S2CSettingList, which the
// client takes unprompted); a rename costs the 100 diamonds that ChangeNameScript asks for.
// The character panel's icon (a BaseHeadCircle row, or a hero the account has) and head frame
// (a PlayerHeadFrame row: one of pieces once combined from them, any other from its VIP level).
// A guest account bound to a platform account (C2SGuestBind, which the sign-in SDK's answer sends):
// once, and only a guest's.
using System.Linq;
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
            server.On<C2SChangeIcon>((c, req) => c.InGame ? ChangeIcon(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SChangeHeadFrame>((c, req) => c.InGame ? ChangeHeadFrame(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<C2SCombineFrame>((c, req) => c.InGame ? CombineFrame(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
            server.On<game.module.user.C2SGuestBind>((c, req) => c.InGame ? GuestBind(account, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        /// <summary>ret 0 binds; 1 refuses an account already bound (or not a guest's).</summary>
        public static object GuestBind(Account account, game.module.user.C2SGuestBind req)
        {
            if (string.IsNullOrEmpty(req.open_id))
                return new Failure(RetCode.BAD_REQUEST_PROTO);
            if (account.OpenId != null || account.UserName != null)
                return new game.module.user.S2CGuestBind { ret = 1 };
            account.OpenId = req.open_id;
            return new game.module.user.S2CGuestBind { ret = 0 };
        }

        public static object ChangeIcon(Server server, C2SChangeIcon req)
        {
            // Icons under 1000 are base head icons; the others are heroes' template ids.
            bool known = req.icon_id < 1000 ? server.Tables.Row("BaseHeadCircle", req.icon_id) != null
                : server.Account.Heroes.Any(h => h.TemplateId == req.icon_id);
            if (!known)
                return new Failure(RetCode.ICON_INVALID);
            server.Account.Character.Icon = req.icon_id;
            return new S2CChangeIcon();
        }

        public static object ChangeHeadFrame(Server server, C2SChangeHeadFrame req)
        {
            Newtonsoft.Json.Linq.JObject row = server.Tables.Row("PlayerHeadFrame", req.target_frame_id);
            if (row == null)
                return new Failure(RetCode.HEAD_FRAME_NOT_EXIST);
            if ((int?)row["debris"] > 0 && !server.Account.HeadFrames.Contains(req.target_frame_id))
                return new Failure(RetCode.CHANGE_HEAD_FRAME_ID_INVALID);
            if (((int?)row["vip"] ?? 0) > server.Account.Character.Vip)
                return new Failure(RetCode.CHANGE_HEAD_FRAME_VIP_LOW);
            server.Account.Character.HeadFrameId = req.target_frame_id;
            return new S2CChangeHeadFrame { new_head_frame_id = req.target_frame_id };
        }

        /// <summary>A frame of pieces (debris) made from number of them, once.</summary>
        public static object CombineFrame(Server server, C2SCombineFrame req)
        {
            Newtonsoft.Json.Linq.JObject row = server.Tables.Row("PlayerHeadFrame", req.target_frame_id);
            int debris = row == null ? 0 : (int?)row["debris"] ?? 0;
            if (debris <= 0)
                return new Failure(RetCode.HEAD_FRAME_NOT_EXIST);
            if (server.Account.HeadFrames.Contains(req.target_frame_id))
                return new Failure(RetCode.HEAD_FRAME_COMBINE_EXIST);
            int number = (int?)row["number"] ?? 0;
            if (Heroes.Count(server.Account, debris) < number)
                return new Failure(RetCode.HEAD_FRAME_FRAGMENT_COMBINE_NOT_ENOUGH);
            Heroes.Take(server, debris, number);
            server.Account.HeadFrames.Add(req.target_frame_id);
            return new S2CCombineFrame();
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

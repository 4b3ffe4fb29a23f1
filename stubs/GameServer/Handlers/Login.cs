// Stand-in for the game's server: the start's requests, from the login port's version check and
// sign-ins (guest, account, SDK) to the game port's character list, character creation, enter game
// and reconnect.
using System;
using System.Linq;
using lion.netty4.proto;
using game.module.question;
using game.module.user;

namespace GameServer.Handlers
{
    public static class Login
    {
        public const int MaxNameLength = 14;

        public static void Register(Server server)
        {
            Account account = server.Account;

            server.On<C2SProtoVersion>((c, req) => new S2CProtoVersion { is_match = req.version >= server.MinVersion });

            server.On<C2SAnnouncement>((c, req) => new S2CAnnouncement { content = server.Announcement });

            // A guest keeps the account id the client stored from its last guest login; 0 asks for a
            // new one. The stand-in holds one account: a guest id it does not hold yet (it keeps
            // nothing across runs) becomes that account, empty; any other id is refused.
            server.On<C2SGuestLogin>((c, req) =>
            {
                if (account.UserName != null)
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                if (account.AccountId == 0)
                    account.AccountId = req.account_id != 0 ? req.account_id : account.NewId();
                else if (req.account_id != 0 && req.account_id != account.AccountId)
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                account.SessionId = account.NewSession();
                return new S2CGuestLogin { account_id = account.AccountId, session_id = account.SessionId };
            });

            // The SDK's sign-in: its user id names the account, as the first sign-in sets it; a guest
            // may still take the same account (the stand-in holds one). The token is the SDK's own.
            server.On<C2SZyLogin>((c, req) =>
            {
                if (string.IsNullOrEmpty(req.user_id) || account.UserName != null)
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                if (account.SdkUserId == null)
                    account.SdkUserId = req.user_id;
                else if (account.SdkUserId != req.user_id)
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                account.SessionId = account.NewSession();
                return new S2CZyLogin { session_id = account.SessionId };
            });

            // The first account login names the account and sets its password; later ones must match.
            server.On<C2SLogin>((c, req) =>
            {
                if (string.IsNullOrEmpty(req.user_name))
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                if (account.UserName == null && account.AccountId == 0)
                {
                    account.UserName = req.user_name;
                    account.Password = req.pwd ?? string.Empty;
                    account.AccountId = account.NewId();
                }
                else if (account.UserName != req.user_name)
                    return new Failure(RetCode.LOGIN_NAME_NOT_EXIST);
                else if (account.Password != (req.pwd ?? string.Empty))
                    return new Failure(RetCode.LOGIN_VALIDATE_FAIL);
                account.SessionId = account.NewSession();
                return new S2CLogin { session_id = account.SessionId, uid = account.AccountId };
            });

            // One game server: this process's game port on 127.0.0.1.
            server.On<C2SServerList>((c, req) =>
            {
                if (account.SessionId == 0)
                    return new Failure(RetCode.INVALID_SESSION_ID);
                S2CServerList reply = new S2CServerList();
                reply.server_info.Add(new S2CServerList.ServerInfoBean
                {
                    id = Server.GameServerId,
                    ip_addr = Server.Address,
                    name = server.ServerName,
                    port = server.GamePort,
                    status = 1,
                });
                return reply;
            });

            server.On<C2SSelectServer>((c, req) =>
            {
                if (account.SessionId == 0)
                    return new Failure(RetCode.INVALID_SESSION_ID);
                if (req.server_id != Server.GameServerId)
                    return new Failure(RetCode.LOGIN_INVALID_SERVER_ID);
                account.ServerId = req.server_id;
                return new S2CSelectServer();
            });

            server.On<C2SCharacterList>((c, req) =>
            {
                if (req.session_id == 0 || req.session_id != account.SessionId)
                    return new Failure(RetCode.INVALID_SESSION_ID);
                S2CCharacterList reply = new S2CCharacterList();
                if (account.Character != null)
                    reply.character_list.Add(new CharacterInfo { id = account.Character.Id, name = account.Character.Name, race = account.Character.Race });
                return reply;
            });

            // The refusals go in the reply's own ret, which the client reads; 106 sends it back to login.
            server.On<C2SCreateCharacter>((c, req) =>
            {
                if (req.session_id == 0 || req.session_id != account.SessionId)
                    return new S2CCreateCharacter { ret = (int)RetCode.INVALID_SESSION_ID };
                if (account.Character != null)
                    return new S2CCreateCharacter { ret = (int)RetCode.CREATE_CHARACTER_ONLY_ONE };
                string name = (req.name ?? string.Empty).Trim();
                // The client's name field keeps at most 14 UTF-16 characters.
                if (name.Length == 0 || name.Length > MaxNameLength)
                    return new S2CCreateCharacter { ret = (int)RetCode.NAME_INVALID };
                Character ch = new Character { Id = account.NewId(), Name = name, Race = req.race, NewGuideStep = server.NewGuideStep, Level = server.NewLevel, Coins = server.NewCoins, Diamond = server.NewDiamonds };
                // A character that starts with the guide finished (-1) has done the forced steps.
                ch.GuideDone = ch.NewGuideStep == -1 ? Guide.ForcedGuideMax : ch.NewGuideStep - 1;
                // A new character starts at level 1 with the stamina the Exp table allows that level.
                ch.Strength = server.Tables.Int("Exp", ch.Level, "limit");
                ch.StrengthTime = Stamina.Now();
                // Icons under 1000 are the base head icons (BaseHeadCircle); a new one wears the first.
                ch.Icon = server.Tables.FirstId("BaseHeadCircle");
                account.Character = ch;
                // The Mail table's mails wait in a new character's box.
                foreach (Newtonsoft.Json.Linq.JObject row in server.Tables.Rows("Mail"))
                    account.Mails.Add(Mail.FromTable(account, row, ch.StrengthTime));
                return new S2CCreateCharacter { character_id = ch.Id };
            });

            // The reply is followed by the character's base info, which the main town waits for.
            server.On<C2SEnterGame>((c, req) =>
            {
                if (req.session_id == 0 || req.session_id != account.SessionId)
                    return new Failure(RetCode.INVALID_SESSION_ID);
                if (account.Character == null)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                account.InGameSessionId = account.NewSession();
                c.InGame = true;
                account.Awards.EnteredAt = Stamina.Now();
                Stamina.Recover(account.Character, server.Tables, Stamina.Now());
                server.PushAfterReply(BaseInfo(account.Character));
                server.PushAfterReply(Settings.List(account.Character));
                Friends.PushApplies(server);
                // The mail notice (module 1, the unread count), on which the town asks for the mail list.
                int unread = account.Mails.Count(m => !m.IsRead);
                if (unread > 0)
                    server.PushAfterReply(new S2CMainNewMsg { mainNewMsg = { new MainNewMsg { module_type = 1, result = unread } } });
                S2CEnterGame reply = new S2CEnterGame
                {
                    current_time_seconds = (int)Stamina.Now(),
                    in_game_session_id = account.InGameSessionId,
                };
                reply.craft_week_free_heros.AddRange(server.CraftWeekFreeHeroes);
                return reply;
            });

            // The client drops its sockets after S2CEnterGame and comes back on a new game socket
            // with this request before resending what it queued: 0 resumes the session, 1 refuses.
            server.On<C2SDownlineReconnect>((c, req) =>
            {
                c.InGame = req.in_game_session_id != 0 && req.in_game_session_id == account.InGameSessionId;
                return new S2CDownlineReconnect { ret = c.InGame ? 0 : 1 };
            });
        }

        public static ProtoCharacterBaseInfo BaseInfo(Character ch)
        {
            ProtoCharacterBaseInfo info = new ProtoCharacterBaseInfo
            {
                character_id = ch.Id,
                name = ch.Name,
                level = ch.Level,
                level_exp = ch.LevelExp,
                coins = ch.Coins,
                diamond = ch.Diamond,
                strength = ch.Strength,
                icon = ch.Icon,
                head_frame_id = ch.HeadFrameId,
                vip = ch.Vip,
                vip_exp = ch.VipExp,
                guild_id = ch.GuildId,
                guild_name = ch.GuildName,
                new_guide_step = ch.NewGuideStep,
                new_guide_sub_step = ch.NewGuideSubStep,
                buy_strength_count = ch.BuyStrengthCount,
                buy_coin_count = ch.BuyCoinCount,
                sky_coin = ch.SkyCoin,
                courage_coin = ch.CourageCoin,
                justice_coin = ch.JusticeCoin,
                is_recharge = ch.IsRecharge ? 1 : 0,
            };
            info.guide_novice.AddRange(ch.GuideNovice);
            return info;
        }
    }
}

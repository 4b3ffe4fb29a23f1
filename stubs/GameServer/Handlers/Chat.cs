// Stand-in for the game's server: chat. The character is the one player here, so each message it
// sends is pushed back to it as every player of the channel would get it, and kept for the
// channel's history (C2SChatView).
using System.Linq;
using lion.netty4.proto;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Chat
    {
        public static void Register(Server server)
        {
            Account account = server.Account;

            server.On<C2SChat>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                Character ch = account.Character;
                // Private messages go to another player (the character's friends among the
                // robots, Handlers/Friends.cs); guild messages to the character's guild.
                bool toFriend = req.chat_type == ChatType.PRIVATE && account.Friends.Friends.Contains(req.target_id);
                if ((req.chat_type == ChatType.PRIVATE && !toFriend) || (req.chat_type == ChatType.GUILD && ch.GuildId <= 0))
                    return new Failure(RetCode.CHAT_TARGET_PLAYER_NOT_EXIST);
                S2CChatPush push = new S2CChatPush
                {
                    sender_uid = ch.Id,
                    sender_name = ch.Name,
                    icon = ch.Icon,
                    head_frame_id = ch.HeadFrameId,
                    level = ch.Level,
                    guild_name = ch.GuildName,
                    // ChatInterfaceScript puts a message with a guild rank on the guild channel.
                    guild_rank = req.chat_type == ChatType.GUILD ? 1 : 0,
                    timestamp = (int)Stamina.Now(),
                    content = req.content,
                    receiver_name = toFriend ? "Robot " + req.target_id : string.Empty,
                };
                account.Chats.Add(push);
                server.PushAfterReply(push);
                return new S2CChat();
            });

            server.On<C2SChatView>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                S2CChatView reply = new S2CChatView();
                reply.chat_content.AddRange(account.Chats.Where(m => (!string.IsNullOrEmpty(m.receiver_name) ? ChatType.PRIVATE : m.guild_rank > 0 ? ChatType.GUILD : ChatType.PUBLIC) == req.chat_type));
                return reply;
            });
        }
    }
}

// Stand-in for the game's server: the guide's progress as the start reports it (the guide step,
// its sub-step and the one-off feature guides seen).
using System.Linq;
using lion.netty4.proto;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Guide
    {
        public static void Register(Server server)
        {
            Account account = server.Account;

            // The next step is the Guide table's next row; after the last one the guide is
            // finished (-1).
            server.On<C2SNewGuideAdvance>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                Character ch = account.Character;
                if (ch.NewGuideStep == -1)
                    return new S2CNewGuideAdvance { new_guide_step = -1 };
                int? next = server.Tables.Rows("Guide")
                    .Select(row => (int?)row["id"])
                    .Where(id => id != null && id > ch.NewGuideStep)
                    .Min();
                ch.NewGuideStep = next ?? -1;
                ch.NewGuideSubStep = 0;
                return new S2CNewGuideAdvance { new_guide_step = ch.NewGuideStep };
            });

            server.On<C2SSaveGuideNovice>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                if (!account.Character.GuideNovice.Contains(req.step))
                    account.Character.GuideNovice.Add(req.step);
                S2CSaveGuideNovice reply = new S2CSaveGuideNovice();
                reply.guide_novice.AddRange(account.Character.GuideNovice);
                return reply;
            });

            // ServerNetEvent names no reply, so it gets a bare one; the sub-step is kept for the next
            // base info.
            server.On<C2SSaveGuideSubStep>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                account.Character.NewGuideSubStep = req.step;
                return Server.Ack;
            });
        }
    }
}

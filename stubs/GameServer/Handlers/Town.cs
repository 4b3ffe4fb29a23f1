// Stand-in for the game's server: what the main town asks for once the character's base info has
// come (bag, heroes, head frames, the notification timers), each from the account's state.
using game.module.equip;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Town
    {
        public static void Register(Server server)
        {
            Account account = server.Account;

            server.On<C2SListBagItems>((c, req) =>
            {
                if (account.Character == null)
                    return new Failure(Ret.NO_PLAYER_INFO);
                S2CListBagItems reply = new S2CListBagItems();
                foreach (Item item in account.Items)
                    reply.item_list.Add(new ProtoItemInfo { id = item.Id, template_id = item.TemplateId, count = item.Count });
                return reply;
            });

            server.On<C2SListHero>((c, req) =>
            {
                if (account.Character == null)
                    return new Failure(Ret.NO_PLAYER_INFO);
                S2CListHero reply = new S2CListHero();
                foreach (Hero hero in account.Heroes)
                    reply.hero_info.Add(new HeroInfo
                    {
                        id = hero.Id,
                        template_id = hero.TemplateId,
                        level = hero.Level,
                        level_exp = hero.LevelExp,
                        advance_grade = hero.AdvanceGrade,
                        evolution_grade = hero.EvolutionGrade,
                    });
                return reply;
            });

            server.On<C2SListHeadFrame>((c, req) =>
            {
                if (account.Character == null)
                    return new Failure(Ret.NO_PLAYER_INFO);
                S2CListHeadFrame reply = new S2CListHeadFrame();
                reply.head_frame_id.AddRange(account.HeadFrames);
                return reply;
            });

            // The times after which the client's local notifications fire. The account runs no box
            // or skill point timers yet, so only the stamina has one.
            server.On<C2SNotificationCd>((c, req) =>
            {
                if (account.Character == null)
                    return new Failure(Ret.NO_PLAYER_INFO);
                return new S2CNotificationCd { strength_cd = Stamina.SecondsToFull(account.Character, server.Tables, Stamina.Now()) };
            });
        }
    }
}

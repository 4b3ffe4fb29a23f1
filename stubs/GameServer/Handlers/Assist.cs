// Stand-in for the game's server: hero assist (AssistNet's request). A favour gift (Items type 6)
// raises a hero's favour by the row's value each; the favour levels come from the Liking table,
// whose exp is what a level needs to rise (0 at the top level), from the level that Others
// heroAssist_lock opens the assist at, for a hero whose assisting hero (the Hero row's helpid) is
// held as well.
using lion.netty4.proto;
using game.module.assist;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Assist
    {
        /// <summary>The Items table's type of a favour gift (ItemDetail's 好友度礼包).</summary>
        public const int FavorGiftType = 6;
        /// <summary>Others' row of the character level that opens the assist (OtherRatioType.heroAssist_lock).</summary>
        public const int LockOther = 1623;

        public static void Register(Server server)
        {
            server.On<C2SAssistUpFavor>((c, req) => c.InGame ? UpFavor(server, req) : new Failure(RetCode.NO_PLAYER_INFO));
        }

        public static object UpFavor(Server server, C2SAssistUpFavor req)
        {
            Account account = server.Account;
            if (req.item_cnt <= 0)
                return new Failure(RetCode.ASSIST_PARAM_ERROR);
            int.TryParse((string)server.Tables.Row("Others", LockOther)?["value"], out int lockLevel);
            if (account.Character.Level < lockLevel)
                return new Failure(RetCode.ASSIST_UN_LOCK);
            Hero hero = Heroes.Find(account, req.hero_id);
            if (hero == null)
                return new Failure(RetCode.ASSIST_NO_HERO);
            int helper = server.Tables.Int("Hero", req.hero_id, "helpid");
            if (helper == 0 || Heroes.Find(account, helper) == null)
                return new Failure(RetCode.ASSIST_NOT_EXIST);
            if (server.Tables.Int("Items", req.item_id, "type") != FavorGiftType)
                return new Failure(RetCode.ASSIST_NO_ITEM);
            if (Heroes.Count(account, req.item_id) < req.item_cnt)
                return new Failure(RetCode.ASSIST_ITEM_LACK);
            if (server.Tables.Int("Liking", hero.FavorLevel, "exp") <= 0)
                return new Failure(RetCode.ASSIST_OVER_MAX_FAVOR_LEV);

            hero.FavorLevelExp += server.Tables.Int("Items", req.item_id, "value") * req.item_cnt;
            for (int need; (need = server.Tables.Int("Liking", hero.FavorLevel, "exp")) > 0 && hero.FavorLevelExp >= need;)
            {
                hero.FavorLevelExp -= need;
                hero.FavorLevel++;
            }
            // The reply redraws the assist screen; the push (HeroNet's FAVOR) renews the hero's
            // core, whose favour level the battles read, and the hero screens.
            server.PushAfterReply(new PushHeroPropChange
            {
                template_id = hero.TemplateId, prop_type = HeroPropertyType.FAVOR, favor_level = hero.FavorLevel, favor_level_exp = hero.FavorLevelExp,
                level = hero.Level, level_exp = hero.LevelExp, quality = hero.AdvanceGrade, star = hero.EvolutionGrade,
            });
            Heroes.Take(server, req.item_id, req.item_cnt);
            return new S2CAssistUpFavor
            {
                hero_id = hero.TemplateId,
                item_id = req.item_id,
                item_cnt = req.item_cnt,
                favor_level = hero.FavorLevel,
                favor_level_exp = hero.FavorLevelExp,
            };
        }
    }
}

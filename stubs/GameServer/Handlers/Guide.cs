// Stand-in for the game's server: the guide's progress (the guide step, its sub-step and the
// one-off feature guides seen) and what opens it. The Guide table's rows up to LevelGuideMax are
// the main line, one after another: 0 is the opening battle (no row), 1 the forced guide in the
// town, then the level guides, each opening once the character reaches its unlcok_level (pushed
// as S2COpenGuide when a level gained reaches it). Rows above are the feature guides that a module
// opening pushes (PushNoviceOpen) once its unlcok_level is reached, once each.
using System.Linq;
using lion.netty4.proto;
using Newtonsoft.Json.Linq;
using game.module.equip;
using game.module.question;

namespace GameServer.Handlers
{
    public static class Guide
    {
        /// <summary>The last main-line step, as ModuleGuideCore.lvlMaxStep counts them.</summary>
        public const int LevelGuideMax = 12;
        /// <summary>The forced steps (the opening battle and the town's guide), as qiangzhiMaxStep.</summary>
        public const int ForcedGuideMax = 1;

        public static void Register(Server server)
        {
            Account account = server.Account;

            server.On<C2SNewGuideAdvance>((c, req) =>
            {
                if (!c.InGame)
                    return new Failure(RetCode.NO_PLAYER_INFO);
                return Advance(server);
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

        /// <summary>
        /// The step under way is done; the next main-line row follows if the character's level
        /// has reached it, or else none (-1) until it does. With none under way the feature
        /// guides whose module is open come.
        /// </summary>
        public static S2CNewGuideAdvance Advance(Server server)
        {
            Character ch = server.Account.Character;
            if (ch.NewGuideStep != -1)
            {
                ch.GuideDone = ch.NewGuideStep;
                ch.NewGuideStep = NextStep(server, ch);
                ch.NewGuideSubStep = 0;
                if (ch.NewGuideStep == -1)
                    OpenFeatureGuides(server);
                else
                    HeroReward(server, ch.NewGuideStep);
            }
            return new S2CNewGuideAdvance { new_guide_step = ch.NewGuideStep };
        }

        /// <summary>The main-line row after the last one done if its level is reached, else -1.</summary>
        static int NextStep(Server server, Character ch)
        {
            JObject next = server.Tables.Rows("Guide").OfType<JObject>()
                .Where(row => (int)row["id"] > ch.GuideDone && (int)row["id"] <= LevelGuideMax)
                .OrderBy(row => (int)row["id"]).FirstOrDefault();
            return next != null && ch.Level >= ((int?)next["unlcok_level"] ?? 0) ? (int)next["id"] : -1;
        }

        /// <summary>
        /// The hero that a main-line step's row brings (hero_reward), given as the character
        /// reaches the step unless it has it already (S2CAddHero): the opening battle ends with
        /// the town's guide's hero, whose award leads the client to the town.
        /// </summary>
        static void HeroReward(Server server, int step)
        {
            int heroId = server.Tables.Int("Guide", step, "hero_reward");
            if (heroId <= 0 || Heroes.Find(server.Account, heroId) != null)
                return;
            GameServer.Hero hero = Heroes.NewHero(server, heroId);
            server.Account.Heroes.Add(hero);
            server.PushAfterReply(new S2CAddHero { hero_info = Heroes.Info(hero) });
        }

        /// <summary>
        /// The feature guides whose level is reached and not yet seen, pushed while no main-line
        /// step is under way; the client saves each one it is sent (C2SSaveGuideNovice).
        /// </summary>
        static void OpenFeatureGuides(Server server)
        {
            Character ch = server.Account.Character;
            foreach (JObject row in server.Tables.Rows("Guide").OfType<JObject>())
            {
                int id = (int)row["id"];
                if (id > LevelGuideMax && !ch.GuideNovice.Contains(id) && ch.Level >= ((int?)row["unlcok_level"] ?? 0))
                {
                    server.PushAfterReply(new PushNoviceOpen { novice_id = id });
                    return;
                }
            }
        }

        /// <summary>
        /// Gives the character experience: each level's Exp row exp takes it up a level (up to the
        /// table's last). A level gained opens what waits for it: the next main-line guide
        /// (S2COpenGuide) or a feature guide, pushed before the new level so that the client's
        /// level change finds it.
        /// </summary>
        public static void GainExp(Server server, int exp)
        {
            Character ch = server.Account.Character;
            int before = ch.Level;
            ch.LevelExp += exp;
            for (int need; (need = server.Tables.Int("Exp", ch.Level, "exp")) > 0 && ch.LevelExp >= need
                && server.Tables.Row("Exp", ch.Level + 1) != null;)
            {
                ch.LevelExp -= need;
                ch.Level++;
            }
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.LEVEL_EXP, value = ch.LevelExp });
            if (ch.Level == before)
                return;
            if (ch.NewGuideStep == -1)
            {
                ch.NewGuideStep = NextStep(server, ch);
                if (ch.NewGuideStep != -1)
                    server.PushAfterReply(new S2COpenGuide { guide_step = ch.NewGuideStep });
                else
                    OpenFeatureGuides(server);
            }
            server.PushAfterReply(new PushPropertyChange { type = PropertyType.LEVEL, value = ch.Level });
        }
    }
}

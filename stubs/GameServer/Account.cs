// Stand-in for the game's server: the one account it keeps, in memory only (no persistence).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>
    /// A character of the account: what ProtoCharacterBaseInfo carries.
    /// </summary>
    public sealed class Character
    {
        public int Id;
        public string Name;
        public int Race;
        public int Level = 1;
        public int LevelExp;
        public int Coins;
        public int Diamond;
        public int Strength;
        /// <summary>When the stamina last gained a point (or was last full), in Unix seconds.</summary>
        public long StrengthTime;
        public int Icon;
        public int HeadFrameId;
        public int Vip;
        public int VipExp;
        public int GuildId;
        public string GuildName = string.Empty;
        public int NewGuideStep;
        public int NewGuideSubStep;
        /// <summary>The last main-line guide step done (Handlers.Guide).</summary>
        public int GuideDone = -1;
        public List<int> GuideNovice = new List<int>();
        public int BuyStrengthCount;
        public int BuyCoinCount;
        public int SkyCoin;
        public int CourageCoin;
        public int JusticeCoin;
        public bool IsRecharge;
        /// <summary>Skill points, and when the last one came back (Unix seconds).</summary>
        public int SkillPoint = -1;
        public long SkillPointTime;
        public int BuySkillPointCount;
        /// <summary>The option panel's settings by type (1 to 8), as C2SSettingUpdate last set them.</summary>
        public Dictionary<int, int> Settings = new Dictionary<int, int>();
    }

    /// <summary>
    /// Stamina comes back one point each StrengthSecondsPerPoint up to the limit that the Exp table
    /// gives the character's level (the client's TiLiTips and NetData.mEnergy_Max count the same).
    /// </summary>
    public static class Stamina
    {
        public const int StrengthSecondsPerPoint = 360;

        public static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Adds the points earned since StrengthTime; stamina above the limit (bought or given) stays.
        /// </summary>
        public static void Recover(Character ch, Tables tables, long now)
        {
            int limit = tables.Int("Exp", ch.Level, "limit");
            if (ch.Strength >= limit)
            {
                ch.StrengthTime = now;
                return;
            }
            long points = (now - ch.StrengthTime) / StrengthSecondsPerPoint;
            if (points <= 0)
                return;
            if (ch.Strength + points >= limit)
            {
                ch.Strength = limit;
                ch.StrengthTime = now;
            }
            else
            {
                ch.Strength += (int)points;
                ch.StrengthTime += points * StrengthSecondsPerPoint;
            }
        }

        /// <summary>
        /// Seconds until the stamina reaches the limit; 0 when it has.
        /// </summary>
        public static int SecondsToFull(Character ch, Tables tables, long now)
        {
            Recover(ch, tables, now);
            int limit = tables.Int("Exp", ch.Level, "limit");
            if (ch.Strength >= limit)
                return 0;
            return (int)((limit - ch.Strength) * (long)StrengthSecondsPerPoint - (now - ch.StrengthTime));
        }
    }

    /// <summary>
    /// A hero the character owns (template id from the Hero table).
    /// </summary>
    public sealed class Hero
    {
        public int Id;
        public int TemplateId;
        public int Level = 1;
        public int LevelExp;
        public int AdvanceGrade;
        public int EvolutionGrade;
        /// <summary>The favour level (a Liking row, from 1) and the favour gathered in it.</summary>
        public int FavorLevel = 1;
        public int FavorLevelExp;
        /// <summary>The equipment worn, by slot (1 to 6), with its enchanting.</summary>
        public readonly List<HeroEquip> Equips = new List<HeroEquip>();
        /// <summary>The levels of the skills after the first, in the Hero row's skilllist order.</summary>
        public readonly List<int> SkillLevels = new List<int>();
        /// <summary>The rune slots opened with hammers.</summary>
        public readonly List<int> RuneOpen = new List<int>();
        /// <summary>The rune set in each slot: slot to rune template.</summary>
        public readonly SortedDictionary<int, int> Runes = new SortedDictionary<int, int>();
    }

    /// <summary>
    /// A piece of equipment a hero wears in one slot, with its enchanting grade and progress.
    /// </summary>
    public sealed class HeroEquip
    {
        public int Position;
        public int FumoGrade;
        public int FumoProgress;
    }

    /// <summary>
    /// A stack of one item template in the bag.
    /// </summary>
    public sealed class Item
    {
        public int Id;
        public int TemplateId;
        public int Count;
    }

    /// <summary>
    /// A stage played: its id, best stars and today's attacks.
    /// </summary>
    public sealed class StageRecord
    {
        public int StageId;
        public int Star;
        public int AttackCount;
        public int LastAttackTime;
        public int ResetCount;
    }

    /// <summary>
    /// A chapter reached, with its stages in order.
    /// </summary>
    public sealed class ChapterRecord
    {
        public int ChapterId;
        public readonly List<StageRecord> Stages = new List<StageRecord>();
        public readonly List<bool> BoxAward = new List<bool>();
        /// <summary>First clears of the chapter's first and last stage (Unix seconds; 0 not yet): the limited-time reward's clock.</summary>
        public int LimitStartTime;
        public int LimitEndTime;
        public bool LimitRewardGet;
    }

    /// <summary>
    /// A mail in the character's box, with the items attached to it.
    /// </summary>
    public sealed class Mail
    {
        public int Id;
        public int TemplateId;
        public int Type;
        public string Title = string.Empty;
        public string Content = string.Empty;
        public string SendName = string.Empty;
        public long CreateTime;
        public bool IsRead;
        public readonly List<Item> Attach = new List<Item>();
    }

    /// <summary>
    /// A world boss room (laboratoryTotal row): today's challenges, the best grade reached on each
    /// of its stages, the heroes last sent in and the battle under way.
    /// </summary>
    public sealed class BossRoom
    {
        public int BossId;
        /// <summary>The day (local date) that ChallengeCount counts.</summary>
        public DateTime CountDay;
        public int ChallengeCount;
        public readonly Dictionary<int, int> Advance = new Dictionary<int, int>();
        public readonly List<int> SelHeroes = new List<int>();
        /// <summary>The stage of the battle started and not yet ended; 0 when none.</summary>
        public int BattlePoint;
        /// <summary>What the battle under way gives when it is won.</summary>
        public readonly List<Item> BattleAward = new List<Item>();
    }

    public sealed class Account
    {
        /// <summary>0 until a guest or account login names the account.</summary>
        public int AccountId;
        public string UserName;
        public string Password;
        /// <summary>The SDK's user id that the first SDK sign-in (C2SZyLogin) named; null until then.</summary>
        public string SdkUserId;
        /// <summary>The login session (S2CLogin / S2CGuestLogin / S2CZyLogin), sent back by the later requests.</summary>
        public long SessionId;
        /// <summary>The game session of S2CEnterGame, which a reconnect names.</summary>
        public long InGameSessionId;
        /// <summary>The server chosen with C2SSelectServer.</summary>
        public int ServerId;
        /// <summary>The platform account (open id) that the guest account is bound to; null while a guest.</summary>
        public string OpenId;
        /// <summary>How many of the server's notices the character has been sent.</summary>
        public int NoticesSent;

        public Character Character;
        public readonly List<Hero> Heroes = new List<Hero>();
        public readonly List<Item> Items = new List<Item>();
        public readonly List<int> HeadFrames = new List<int>();
        public readonly List<Mail> Mails = new List<Mail>();
        /// <summary>The chapters reached, in order from the first, by stage type (normal, elite).</summary>
        public readonly Dictionary<game.module.battle.StageType, List<ChapterRecord>> Chapters = new Dictionary<game.module.battle.StageType, List<ChapterRecord>>
        {
            { game.module.battle.StageType.STAGE_TYPE_NORMAL, new List<ChapterRecord>() },
            { game.module.battle.StageType.STAGE_TYPE_ELITE, new List<ChapterRecord>() },
        };
        /// <summary>The heroes last sent into a stage.</summary>
        public readonly List<int> SelectedHeroes = new List<int>();
        /// <summary>The tower's floors, box, resets and the health carried from floor to floor.</summary>
        public readonly TowerState Tower = new TowerState();
        public readonly ArenaState Arena = new ArenaState();
        /// <summary>The stores by store_type (ShopTabType).</summary>
        public readonly Dictionary<int, StoreState> Stores = new Dictionary<int, StoreState>();
        /// <summary>The world boss rooms by boss id.</summary>
        public readonly Dictionary<int, BossRoom> BossRooms = new Dictionary<int, BossRoom>();
        /// <summary>The tasks open to the character (Handlers.Tasks).</summary>
        public readonly List<TaskRecord> Tasks = new List<TaskRecord>();
        public readonly TurntableState Turntable = new TurntableState();
        /// <summary>The chat messages sent, oldest first (S2CChatView lists a channel's).</summary>
        public readonly List<game.module.question.S2CChatPush> Chats = new List<game.module.question.S2CChatPush>();
        /// <summary>The secret realm's run and the enemy invasion (Handlers/Secret.cs).</summary>
        public readonly Handlers.SecretRealm Secret = new Handlers.SecretRealm();
        /// <summary>The friends, requests and blacklist (Handlers/Friends.cs).</summary>
        public readonly FriendsState Friends = new FriendsState();
        public readonly CraftState Craft = new CraftState();
        /// <summary>The guilds, the character's among them (Handlers/Guild.cs).</summary>
        public readonly GuildsState Guilds = new GuildsState();
        /// <summary>Sign-ins, online chests, keys and invitations (Handlers/Awards.cs).</summary>
        public readonly Handlers.AwardState Awards = new Handlers.AwardState();
        /// <summary>The legion war: the team, the match, the room and the battle.</summary>
        public readonly Handlers.PvpState Pvp = new Handlers.PvpState();
        /// <summary>The recharge orders made (Handlers/Payment.cs).</summary>
        public readonly List<Handlers.RechargeOrder> Orders = new List<Handlers.RechargeOrder>();

        int nextId = 1;
        readonly Random random = new Random();

        /// <summary>A new id for a character, hero or item stack of this account.</summary>
        public int NewId()
        {
            return nextId++;
        }

        /// <summary>A new nonzero session id.</summary>
        public long NewSession()
        {
            long id;
            do { id = random.NextInt64(1, long.MaxValue); } while (id == SessionId || id == InGameSessionId);
            return id;
        }
    }
}

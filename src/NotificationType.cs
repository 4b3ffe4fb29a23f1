/// <summary>
/// Local notifications that a setting turns on or off; each is numbered as its setting in the
/// server's setting list (OptionCore's cases 3 to 8).
/// </summary>
public enum NotificationType
{
    Energy = 3,
    Skill = 4,
    ShopRefresh = 5,
    ArenaPosition = 6,
    SocietyApply = 7,
    PrivateChat = 8,
}

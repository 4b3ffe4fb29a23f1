/// <summary>
/// Names Hero messages by prefixing "Hero_". For example, HeroMsg.HeroAdvance becomes
/// "Hero_HeroAdvance". HeroMsg values are compile-time constants that match their names.
/// </summary>
public class HeroChannel
{
    private const string channelName = "Hero";

    public static string Get(string type)
    {
        return "Hero_" + type;
    }
}

public class HeroMsg
{
    public const string SkillPointCd = "SkillPointCd";
    public const string UpgradeHeroSkill = "UpgradeHeroSkill";
    public const string HeChengSucceed = "HeChengSucceed";
	//英雄附体界面显示服务器传来的英雄信息
	public const string HeroEvolution = "HeroEvolution";
    public const string HeroAdvance = "HeroAdvance";
    public const string UpdateRunePos = "UpdateRunePos";
    public const string UpdateSkillPoint = "UpdateSkillPoint";
}

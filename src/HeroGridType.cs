/// <summary>
/// Values are 1 to 3, so an unset 0 is no grid kind.
/// </summary>
public enum HeroGridType
{
    Hero = 1,           //英雄部署格子
    Monster = 2,        //怪物部署格子
    Auto = 3,           //自动放置格子
}

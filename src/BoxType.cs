/// <summary>
/// Names box kinds; None is the zero default, then three kinds.
/// </summary>
public enum BoxType
{
	None,
	ItemBox,
	HeroBox,
	StoneToHero
}

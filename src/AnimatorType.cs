/// <summary>
/// Eleven animation identifiers; None is zero, so an unset value equals None.
/// </summary>
public enum AnimatorType
{
	None,
	Move_01,
	Attack0_01,
	Attack1_01,
	Attack2_01,
	Attack3_01,
	Attack4_01,
	Hit_01,
	Dead_01,
	Win_01,
	sing
}

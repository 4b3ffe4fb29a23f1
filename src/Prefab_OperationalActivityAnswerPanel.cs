/// <summary>
/// The quiz panel's prefab script (HudType.Prefab_OperationalActivityAnswerPanel, HudRes module of
/// that name): the daily quiz, as OperationalActivityAnswerStatus opens it.
/// </summary>
public class Prefab_OperationalActivityAnswerPanel : OperationalActivityAnswerPanel
{
}

/// <summary>
/// A panel script with no members beyond BasePanelScript.
/// </summary>
public class TipManager : BasePanelScript
{
}

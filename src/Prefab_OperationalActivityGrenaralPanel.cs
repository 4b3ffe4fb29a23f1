/// <summary>
/// The activity panel's prefab script (HudType.Prefab_OperationalActivityGrenaralPanel, HudRes module
/// of that name): the operational activities' panel, as OperationalActivityGrenaralStatus opens it and
/// OperationalActivityCore reads it (GetTarget&lt;OperationalActivityGeneralPanel&gt;).
/// </summary>
public class Prefab_OperationalActivityGrenaralPanel : OperationalActivityGeneralPanel
{
}

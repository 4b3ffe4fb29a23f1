/// <summary>
/// The character panel's prefab script (HudType.CharacterPanel, HudRes module "CharacterPanel"):
/// the player's profile with its rename, icon and head frame windows, as CharaInterfaceScript
/// drives it.
/// </summary>
public class CharacterPanel : CharaInterfaceScript
{
    /// <summary>
    /// The prefab holds the three windows hidden: each opens from its button (Show).
    /// </summary>
    void Awake()
    {
        nameScript.gameObject.SetActive(false);
        iconScript.gameObject.SetActive(false);
        headIconScript.gameObject.SetActive(false);
    }
}

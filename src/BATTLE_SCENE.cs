/// <summary>
/// Scene ids that LongExistManager.setSceneId stores for the battle scenes: 107 pvp, 108 craft.
/// </summary>
public enum BATTLE_SCENE
{
	PVP = 107,
	CRAFT = 108
}

using UnityEngine;


/// <summary>
/// Serializable so Unity can deserialize the loaded asset into this list type.
/// </summary>
[System.Serializable]
public class SecretSoldierList : AssetList<SecretSoldierModel>
{
}

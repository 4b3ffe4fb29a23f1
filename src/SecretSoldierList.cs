using UnityEngine;
/// <summary>
/// Serializable so the loader can return the secret soldier rows as this list type.
/// Serializable so Unity can deserialize the loaded asset into this list type.
/// </summary>
[System.Serializable]
public class SecretSoldierList : AssetList<SecretSoldierModel>
{
}

using UnityEngine;

/// <summary>
/// LobbyCore.cs
/// Des:大厅核心模块
/// </summary>

public class LobbyCore : Singleton<LobbyCore>
{
}

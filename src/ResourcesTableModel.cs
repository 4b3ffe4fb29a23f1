/*
 * Serializable pairing of an int id with one resource string.
 */
using UnityEngine;


/// <summary>
/// 资源中solve用的表结构
/// </summary>
[System.Serializable]
public struct ResourcesTableModel {
	public int id;
	public string resource;
}

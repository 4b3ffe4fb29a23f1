/*
 * Serializable id-keyed row whose value is a string, with an english string beside it.
 */
using UnityEngine;

[System.Serializable]
public struct OthersModel {
	public int id;
	public string value;
	public string english;
	
}

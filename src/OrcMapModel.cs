/*
 * Serializable record of an int id and type with a stages string kept unparsed.
 */
using UnityEngine;

[System.Serializable]
public struct OrcMapModel {
	public int id;
	public int type;
	public string stages;
	
}

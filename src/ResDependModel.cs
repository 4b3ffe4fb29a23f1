/*
 * Serializable row with an id and two string lists, modellist and fxlist, left unparsed.
 */
using UnityEngine;

[System.Serializable]
public struct ResDependModel {
	public int id;
	public string modellist;
	public string fxlist;
}

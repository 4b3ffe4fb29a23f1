/*
 * Serializable value pairing an integer id with a name string.
 */
using System;

[Serializable]
public struct BoneModel {
	public int id;
	public string name;
}

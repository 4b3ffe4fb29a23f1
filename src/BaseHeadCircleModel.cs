/*
 * Serializable value pairing an integer id with an iconName string.
 */
using System;

[Serializable]
public struct BaseHeadCircleModel
{
	public int id;
	public string iconName;
}

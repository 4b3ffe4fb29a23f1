/*
 * A serializable row with a 32-bit id, a name, and maps and award stored as strings.
 */
using System;

[Serializable]
public struct WorldModel
{
	public Int32 id;
	public string name;
	public string maps;
	public string award;
}

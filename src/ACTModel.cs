/*
 * Parses a comma-separated movement record into an offset, a duration, a path name and loop and
 * ease settings, and writes one back out. The path points are fetched from iTweenPath by name.
 * ActionMediator builds one of these for each action message and hands its fields to iTween.
 */
using System;
using UnityEngine;

[Serializable]
public struct ACTModel
{
	public Vector3 Offset;

	public float time;

	public string path;

	public string looptype;

	public string easetype;

	public Vector3[] pathPoint;

	public ACTModel(string info)
	{
		// Field 0 is skipped and fields 1 to 7 are read, so a message needs at least eight
		// comma-separated fields.
		string[] array = info.Split(new char[]
		{
			','
		});
		// float.Parse reads the invariant culture and throws on bad or missing fields.
		this.Offset.x = float.Parse(array[1], System.Globalization.CultureInfo.InvariantCulture);
		this.Offset.y = float.Parse(array[2], System.Globalization.CultureInfo.InvariantCulture);
		this.Offset.z = float.Parse(array[3], System.Globalization.CultureInfo.InvariantCulture);
		this.time = float.Parse(array[4], System.Globalization.CultureInfo.InvariantCulture);
		this.path = array[5];
		this.looptype = array[6];
		this.easetype = array[7];
		// pathPoint is resolved from the path name once, when the record is built, not when the
		// move starts.
		this.pathPoint = iTweenPath.GetPath(this.path);
	}

	public string GetString()
	{
		return this.Offset.x + "," + this.Offset.y.ToString() + "," + this.Offset.z.ToString() + "," + this.time.ToString() + "," + this.path + "," + this.looptype + "," + this.easetype;
	}
}

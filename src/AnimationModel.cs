/*
 * Reads an animator state from the first comma-separated field of a message, as an integer cast to
 * AnimatorType.
 */
using System;
using UnityEngine;

[Serializable]
public struct AnimationModel
{
	public AnimatorType anim;

	public AnimationModel(string info)
	{
		string[] array = info.Split(new char[]
		{
			','
		});
		int index = 0;
		if (index < array.Length)
		{
			int animValue = 0;
			// A field that fails to parse leaves animValue at 0, so "abc" gives (AnimatorType)0.
			int.TryParse(array[index], out animValue);
			this.anim = (AnimatorType)animValue;
		}
		else
		{
			this.anim = AnimatorType.None;
		}
	}

	public string GetString()
	{
		return ((int)this.anim).ToString();
	}
}

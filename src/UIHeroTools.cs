/*
 * A singleton that sets a label to an empty string or "BOSS" by type index; out-of-range indexes
 * clear it.
 */
using UnityEngine;

public class UIHeroTools : Singleton<UIHeroTools> {
	private string[]  typeStr = new string[]{
		string.Empty,
		"BOSS"
	};

	public void SetType(UILabel lb, int typeid)
	{
		if(typeid >= 0 && typeid < typeStr.Length)
		{
			lb.text =typeStr[typeid];
		}
		else
		{
			lb.text= string.Empty;
		}
	}
}

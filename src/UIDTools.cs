/*
 * Hands out increasing unsigned ids from static counters: one counter shared by all callers and a
 * separate counter for each sign string.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIDTools {

	private static uint _uid=0;
	private static Dictionary<string,uint> _SignUIDDic = new Dictionary<string, uint>();
	/// <summary>
	/// Each read increments before returning, so the first read yields 1.
	/// </summary>
	public static uint UID{
		get{
			_uid++;
			return _uid;
		}
	}

	/// <summary>
	/// A new sign starts at 0, so calls with "hero" return "hero_1", then "hero_2".
	/// </summary>
	public static string SignUID(string sign)
	{
		if(!_SignUIDDic.ContainsKey(sign))
		{
			_SignUIDDic.Add(sign,0);
		}
		
		uint uid = _SignUIDDic[sign];
		uid++;
		_SignUIDDic[sign] = uid;
		
		return sign+"_"+_SignUIDDic[sign];
	}

	//返回sign的最大UID。
	public static uint MaxSignUID(string sign)
	{
		if(!_SignUIDDic.ContainsKey(sign))
		{
			return 0;
		}
		
		return _SignUIDDic[sign];
	}


	//返回总表中的最大值。
	public static uint MaxUID(string sign)
	{
		return _uid;
	}
}

/*
 * Singleton registry of WeaponBase objects keyed by shoot id; Add throws if the id is already
 * present, as Dictionary.Add does.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShootWeaponManager :Singleton<ShootWeaponManager>
{
    public Dictionary<int,WeaponBase> shootDic = new Dictionary<int, WeaponBase>();
	
	public void Add(int shootid,WeaponBase _weapon)
	{
		shootDic.Add(shootid,_weapon);
	}
	
	public void Remove(int shootid,WeaponBase _weapon)
	{
		
	}
	
	public WeaponBase Get(int shootid)
	{
        return null;
	}
	
}

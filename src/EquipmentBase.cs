/*
 * Base equipment component whose Equip places it under the given transform's parent at a local
 * position; UnLoadEquip is an empty virtual hook.
 */
using UnityEngine;

public class EquipmentBase : GameBase
{
		

	//构造，外部调用，根据role加载装备
	public virtual void Equip (Transform _tran,Vector3 _pos)
	{
		//设置父节尽可能减少父节点（又是你？是的又是我）
		transform.parent = _tran.parent;
		//初始化时可能会有先后顺序问题
		transform.localPosition = _pos;
	}
		
	//构造，外部调用，根据role更换装备
	public virtual void UnLoadEquip ()
	{
	}
}

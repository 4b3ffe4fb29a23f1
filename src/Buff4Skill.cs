/*
 * Plain record of one skill buff's effect on a stat, with clone returning an independent copy.
 */
using UnityEngine;

public class Buff4Skill {
	public int causer_uuid;			// 释放者uuid
	public int type;				// 技能buff的影响属性
	public bool is_percent;			// 是否为百分比
	public float value;				// 值
	public int level;				// 技能等级
	public Buff4Skill() {
	}

	/// <summary>
	/// Every field is a value type, so the copy shares nothing with the source.
	/// </summary>
	public Buff4Skill clone() {
		Buff4Skill tmp = new Buff4Skill();
		tmp.causer_uuid = causer_uuid;
		tmp.type = type;
		tmp.is_percent = is_percent;
		tmp.value = value;
		tmp.level = level;
		return tmp;
	}
}

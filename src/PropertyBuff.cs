/*
 * Applies one value to several attributes, which buff_prop_type lists by id.
 */
using UnityEngine;
using System.Collections.Generic;
public class PropertyBuff : OrcBuffBase {

    public float _buffValue { get; set; }


    public PropertyBuff(GameObject myObj, GameObject skillCaster, OrcSkillModel skillModel, int pSkillLevel)
        : base(myObj, skillCaster, skillModel, pSkillLevel)
    {

        // Example: buff_value 120 at level 1 gives 1 - (-20) / 100, which is 1.2 at buff_rate 1.
        _buffValue = 1-(100-(skillModel.buff_value+_skillModel.level_buff*(_skillLevel-1)))*buff_rate/100f;
   }



    public void addEffect()
    {
        // Restarts the duration only; the effects are not spawned again.
        _elapseTime = 0;
	}

	public override void update () {
		base.update ();
	}

    /// <summary>
    /// Builds a new list on each call, with one entry per id and the same value in every entry.
    /// </summary>
    public List<AttributeBuffBean> getBuff() {
        List<AttributeBuffBean> retList = new List<AttributeBuffBean>();
        string[] idArrStr = _skillModel.buff_prop_type.Split('-');
        foreach (string idStr in idArrStr)
        {
            int id = int.Parse(idStr);
            retList.Add(new AttributeBuffBean(id, _buffValue));
        }
        return retList;
    }
}

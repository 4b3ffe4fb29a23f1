/*
 * Parses a distance and calls BeHit on each avatar in the caster's SearchList strictly closer than
 * it by ECMathf.Distance; a target exactly at that distance is not hit.
 */
using System.Collections.Generic;
using UnityEngine;

public class DamageMediator : SkillTemplateMediator
{
    public DamageMediator()
    {
    }

    public override bool DoAction(string msg, AvatarBase _avatar)
    {
        DamageModel damageModel = new DamageModel(msg);
        List<int> searchList = _avatar.SearchList;
        for (int i = 0; i < searchList.Count; i++)
        {
            AvatarBase avatar = Singleton<PlayerCore>.Instance.heroDic[searchList[i]].avatar;
            if (ECMathf.Distance(avatar.tran, _avatar.tran) < damageModel.distance)
            {
                avatar.BeHit();
            }
        }
        return true;
    }
}

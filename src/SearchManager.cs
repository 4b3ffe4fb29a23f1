/*
 * Queries the player's hero dictionary for avatars, filtered by side and alive state, and picks
 * the nearest opponent of a given avatar. Each query copies the dictionary values into a fresh
 * list and returns a new collection, so callers may change the result without touching
 * PlayerCore's dictionary.
 */
using UnityEngine;
using System.Collections.Generic;

public class SearchManager : Singleton<SearchManager>
{
    public Dictionary<int, HeroCore> GetHero(AvatarType avatarType)
    {
        Dictionary<int, HeroCore> dic = Singleton<PlayerCore>.instance.heroDic;
        List<HeroCore> ls = new List<HeroCore>(dic.Values);

        Dictionary<int, HeroCore> newDic = new Dictionary<int, HeroCore>();
        for (int i = 0; i < ls.Count; i++)
        {
            if (ls[i].avatarType == avatarType)
            {
                if (ls[i].avatar != null)
                {
                    // Heroes sharing a model id keep only the first one met in dictionary order.
                    if (!newDic.ContainsKey(ls[i].heroModel.id))
                    {
                        newDic.Add(ls[i].heroModel.id, ls[i]);
                    }
                }
            }
        }

        return newDic;
    }

    /// <summary>
    /// Includes dead avatars; only Get(AvatarType) drops them.
    /// </summary>
    public List<AvatarBase> Get()
    { 
        Dictionary<int, HeroCore> dic = Singleton<PlayerCore>.instance.heroDic;
        List<HeroCore> ls = new List<HeroCore>(dic.Values);

        List<AvatarBase> li = new List<AvatarBase>();
        for(int i = 0; i < ls.Count; i++)
        {
            if (ls[i].avatar != null)
            {
                li.Add(ls[i].avatar);
            }
        }

        return li;
    }

    public List<AvatarBase> Get(AvatarType avatarType)
    {
        Dictionary<int, HeroCore> dic = Singleton<PlayerCore>.instance.heroDic;
        List<HeroCore> ls = new List<HeroCore>(dic.Values);

        List<AvatarBase> li = new List<AvatarBase>();
        for (int i = 0; i < ls.Count; i++)
        {
            if (ls[i].avatarType == avatarType)
            {
                if ((ls[i].avatar != null) && !ls[i].avatar.isDead)
                {
                    li.Add(ls[i].avatar);
                }
            }
        }

        return li;
    }

    public AvatarBase GetOpponent(int id)
    {
        //敌人死亡返回null

        if (Singleton<PlayerCore>.Instance.heroDic.Count <= 0)
        {
            return null;
        }

        AvatarBase per = Singleton<PlayerCore>.Instance.Find(id);
        AvatarType avatarType = AvatarType.NULL;


        if (per == null)
        {
            return null;
        }

        // An avatar that is neither ENEMY nor PLAYER leaves avatarType as NULL, so the search runs
        // over avatars of type NULL.
        if (per.avatarType == AvatarType.ENEMY)
        {
            avatarType = AvatarType.PLAYER;
        }

        if (per.avatarType == AvatarType.PLAYER)
        {
            avatarType = AvatarType.ENEMY;
        }

        List<AvatarBase> ls = Get(avatarType);

        AvatarBase obj = null;
        // A candidate whose gap is 10000 or more is never chosen.
        float min = 10000.0f;
        float disttance = 0.0f;
        for (int i = 0; i < ls.Count; i++)
        {


            if (ls[i] == null)
                continue;

            if (ls[i].isNoSearchAll)
                continue;

            if (ls[i].avatarType != per.avatarType && ls[i].isNoSearchOpponent)
                continue;


            disttance = ECMathf.Distance(per.tran, ls[i].tran); //两点间的距离
            // Subtracting both agent radii gives the gap between their edges: centres 5 apart with
            // radii 0.5 and 1 give 3.5.
            disttance -= per.navmeshAgent.radius + ls[i].navmeshAgent.radius;

        
            if (disttance < min)
            {
                min = disttance;
                obj = ls[i];
            }
        }


        if (obj != null && !obj.isDead)
        {
            return obj;
        }

        return null;
    }
}

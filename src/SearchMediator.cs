using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 寻找目标: fills the caster's SearchList with the hero ids that a search model selects, for the
/// events after it (detect, buff, shoot ...). Also answers searches from a point (a buff ending).
/// </summary>
public class SearchMediator : SkillTemplateMediator
{
    public SearchMediator()
    {
    }

    /// <summary>
    /// Searches around the caster and merges the result into its SearchList by the model's
    /// mergeType (None replaces, Add appends new ids, Remove takes the found ids out). Returns
    /// whether the list holds any target afterwards.
    /// </summary>
    public override bool DoAction(string msg, AvatarBase avatar)
    {
        if (avatar == null)
        {
            return false;
        }
        SearchModel model = new SearchModel(msg);
        Vector3 origin = avatar.tran.position;
        if (model.rangeType == RangeType.CenterPoint)
        {
            origin += avatar.tran.rotation * model.center;
        }
        Vector3 forward = avatar.tran.forward;
        if (model.direction != Vector3.zero)
        {
            forward = avatar.tran.rotation * model.direction.normalized;
        }
        List<int> found = Search(avatar.id, avatar.avatarType, origin, forward, model);

        List<int> result = new List<int>();
        if (model.mergeType == MergeType.Add)
        {
            result.AddRange(avatar.SearchList);
            for (int i = 0; i < found.Count; i++)
            {
                if (!result.Contains(found[i]))
                {
                    result.Add(found[i]);
                }
            }
        }
        else if (model.mergeType == MergeType.Remove)
        {
            for (int i = 0; i < avatar.SearchList.Count; i++)
            {
                if (!found.Contains(avatar.SearchList[i]))
                {
                    result.Add(avatar.SearchList[i]);
                }
            }
        }
        else
        {
            result = found;
        }
        avatar.GetTarget(result);
        return avatar.SearchList.Count > 0;
    }

    /// <summary>
    /// Searches around pos for the hero playerId, whose side is avatarType; the model's centre and
    /// direction are taken in world axes.
    /// </summary>
    public List<int> GetDetectList(int playerId, Vector3 pos, AvatarType avatarType, SearchModel model)
    {
        Vector3 origin = pos;
        if (model.rangeType == RangeType.CenterPoint)
        {
            origin += model.center;
        }
        Vector3 forward = model.direction != Vector3.zero ? model.direction.normalized : Vector3.forward;
        return Search(playerId, avatarType, origin, forward, model);
    }

    /// <summary>
    /// Candidates by searchType, then the range shape, then the attribute limit and order, then the
    /// random pick; the level count caps the result of an ordered or random pick.
    /// </summary>
    private List<int> Search(int selfId, AvatarType selfType, Vector3 origin, Vector3 forward, SearchModel model)
    {
        List<AvatarBase> candidates = GetCandidates(selfId, selfType, model.searchType);
        if (model.removemyself == 1)
        {
            candidates.RemoveAll(a => a.id == selfId);
        }

        // 范围
        List<AvatarBase> inRange = new List<AvatarBase>();
        for (int i = 0; i < candidates.Count; i++)
        {
            if (InRange(candidates[i].tran.position, origin, forward, model))
            {
                inRange.Add(candidates[i]);
            }
        }
        if (model.searchRangeType == SearchRangeType.First || model.searchRangeType == SearchRangeType.Farthest)
        {
            bool nearest = model.searchRangeType == SearchRangeType.First;
            inRange.Sort(delegate (AvatarBase a, AvatarBase b)
            {
                float da = (a.tran.position - origin).sqrMagnitude;
                float db = (b.tran.position - origin).sqrMagnitude;
                return nearest ? da.CompareTo(db) : db.CompareTo(da);
            });
            inRange = Take(inRange, model.searchLevelCount);
        }

        // 属性
        if (model.attributeType != AttributeType.None)
        {
            if (model.IsLimitAttribute == IsLimitAttributeType.Limit)
            {
                // Only those below their full value, e.g. the wounded for a heal.
                inRange.RemoveAll(a => AttributeValue(a.id, model.attributeType, SearchAttributeType.Percent) >= 1f);
            }
            if (model.searchLevelType != SearchLevelType.None)
            {
                bool max = model.searchLevelType == SearchLevelType.Max;
                inRange.Sort(delegate (AvatarBase a, AvatarBase b)
                {
                    float va = AttributeValue(a.id, model.attributeType, model.AttributeValeType);
                    float vb = AttributeValue(b.id, model.attributeType, model.AttributeValeType);
                    return max ? vb.CompareTo(va) : va.CompareTo(vb);
                });
                inRange = Take(inRange, model.searchLevelCount);
            }
        }

        // 随机
        if (model.isRandom == 1 || model.searchType == SearchType.RandomOpponent)
        {
            for (int i = inRange.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                AvatarBase tmp = inRange[i];
                inRange[i] = inRange[j];
                inRange[j] = tmp;
            }
            inRange = Take(inRange, model.searchLevelCount);
        }

        List<int> ids = new List<int>();
        for (int i = 0; i < inRange.Count; i++)
        {
            ids.Add(inRange[i].id);
        }
        return ids;
    }

    private List<AvatarBase> GetCandidates(int selfId, AvatarType selfType, SearchType searchType)
    {
        List<AvatarBase> list = new List<AvatarBase>();
        AvatarType opponentType = AvatarType.NULL;
        if (selfType == AvatarType.PLAYER)
        {
            opponentType = AvatarType.ENEMY;
        }
        else if (selfType == AvatarType.ENEMY)
        {
            opponentType = AvatarType.PLAYER;
        }
        switch (searchType)
        {
            case SearchType.All:
                List<AvatarBase> all = Singleton<SearchManager>.Instance.Get();
                for (int i = 0; i < all.Count; i++)
                {
                    if (all[i] != null && !all[i].isDead)
                    {
                        list.Add(all[i]);
                    }
                }
                break;
            case SearchType.Opponent:
            case SearchType.RandomOpponent:
                list = Singleton<SearchManager>.Instance.Get(opponentType);
                break;
            case SearchType.Friend:
                list = Singleton<SearchManager>.Instance.Get(selfType);
                break;
            case SearchType.Myself:
                AvatarBase self = Singleton<PlayerCore>.Instance.Find(selfId);
                if (self != null && !self.isDead)
                {
                    list.Add(self);
                }
                return list;
        }
        // Units that may not be searched at all, or not by their opponents, are left out.
        list.RemoveAll(a => a == null || a.isNoSearchAll || (a.avatarType != selfType && a.isNoSearchOpponent));
        return list;
    }

    /// <summary>
    /// A radius of 0 or less sets no distance limit. Curve: within radius and half the angle each
    /// side of forward. RectRange: ahead of origin, up to radius long and rectWidth wide. Ring:
    /// between rectWidth and radius from origin. Distances are taken on the ground plane.
    /// </summary>
    private bool InRange(Vector3 pos, Vector3 origin, Vector3 forward, SearchModel model)
    {
        Vector3 offset = pos - origin;
        offset.y = 0;
        forward.y = 0;
        if (forward == Vector3.zero)
        {
            forward = Vector3.forward;
        }
        forward.Normalize();
        float distance = offset.magnitude;
        bool limited = model.radius > 0;
        switch (model.searchRangeType)
        {
            case SearchRangeType.Curve:
                if (limited && distance > model.radius)
                {
                    return false;
                }
                return distance <= 0.001f || Vector3.Angle(forward, offset) <= model.angle / 2f;
            case SearchRangeType.RectRange:
                float along = Vector3.Dot(offset, forward);
                float side = Mathf.Abs(Vector3.Dot(offset, Vector3.Cross(Vector3.up, forward)));
                if (along < 0 || (limited && along > model.radius))
                {
                    return false;
                }
                return model.rectWidth <= 0 || side <= model.rectWidth / 2f;
            case SearchRangeType.Ring:
                return distance >= model.rectWidth && (!limited || distance <= model.radius);
            default:
                return !limited || distance <= model.radius;
        }
    }

    private float AttributeValue(int heroId, AttributeType type, SearchAttributeType valueType)
    {
        HeroCore hero = Singleton<PlayerCore>.Instance.FindHero(heroId);
        if (hero == null)
        {
            return 0;
        }
        if (valueType == SearchAttributeType.Percent)
        {
            return hero.GetAttributePercent(type);
        }
        return hero.GetAttibute(type);
    }

    private List<AvatarBase> Take(List<AvatarBase> list, int count)
    {
        if (count > 0 && list.Count > count)
        {
            return list.GetRange(0, count);
        }
        return list;
    }
}

/*
 * Splits loot across a stage's fight points or across monsters, and spawns coin effects for the
 * loot. GetEachStageDrop and GetMonsterDrop draw items by random index and remove each drawn item
 * from the caller's list, so that list ends up changed. Drop spawns a gold or silver effect per
 * item based on item quality and records each effect in awardList. GetAllAward triggers collection
 * on the recorded effects, and Remove counts each collected effect and broadcasts the running
 * count. TreasureCount is reset only when GetEachStageDrop starts.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

public class DropCore : Singleton<DropCore>
{
    int TreasureCount;
    List<FXAward> awardList = new List<FXAward>();
    public DropCore()
    {
    }
    public Dictionary<int, List<ProtoItemInfoRaw>> GetEachStageDrop(List<ProtoItemInfoRaw> items)
    {
        // Starting a new stage split restarts the collected-treasure count at zero.
        TreasureCount = 0;
        Dictionary<int, List<ProtoItemInfoRaw>> dropDic = new Dictionary<int, List<ProtoItemInfoRaw>>();
        List<ProtoItemInfoRaw> currentItems = Singleton<WorldCore>.Instance.CurrentRewardItemList;  //当前大关卡奖励池
        if (currentItems != null)
        {
            StageInfo stageInfo = Singleton<WorldCore>.Instance.GetStageInfo();    //当前关卡结构 
            if (stageInfo != null)
            {
                StageModel stageModel = CTable<int, StageModel, StageList>.Find(stageInfo.id);  //设置战斗放怪
                // Continues only when the returned row's id matches the stage id, that is, when
                // the stage was found in the table.
                if (stageModel.id == stageInfo.id)
                {
                    List<int> fightPoint = CFTools.AddIntList(stageModel.battles);  //返回设置打怪点
                    if (fightPoint != null)
                    {
                        if (fightPoint.Count > 0 && items != null && items.Count > 0)
                        {
                            // Example with 3 fight points and 10 items: getOneEachPoint is 2 and
                            // RoundToInt(4.0) is 4. Those 4 items are drawn at random for keys 0
                            // and 1 in the counts GetPercentCount gives, and the remaining 6 go to
                            // key 2. Keys are point indexes, not point ids.
                            if (fightPoint.Count > 1 && items.Count > 3)  //关卡存在至少两层以上,且掉落物品在3个以上
                            {
                                int getOneEachPoint = fightPoint.Count - 1;
                                int getOneEachPointCount = Mathf.RoundToInt(items.Count * 0.4f);
                                List<int> percentlist = ECMathf.GetPercentCount(getOneEachPoint, getOneEachPointCount);
                                for (int i = 0; i < getOneEachPoint; i++)
                                {
                                    List<ProtoItemInfoRaw> _dropList = new List<ProtoItemInfoRaw>();
                                    int currCount = percentlist[i];
                                    for (int c = 0; c < currCount; c++)
                                    {
                                        int cIndex = UnityEngine.Random.Range(0, items.Count);
                                        _dropList.Add(items[cIndex]);
                                        items.RemoveAt(cIndex);
                                    }
                                    dropDic.Add(i, _dropList);
                                }
                                // The last point receives the remainder of the caller's own list
                                // object, not a copy.
                                dropDic.Add(getOneEachPoint, items);
                            }
                            else
                            {
                                // With a single fight point or 3 items or fewer, every item goes
                                // to the last point.
                                dropDic.Add(fightPoint.Count - 1, items);
                            }
                        }
                    }
                }
            }
        }
        return dropDic;
    }

    /// <summary>
    /// Keys are hero ids. If an id appears twice, the items drawn for its second slot are still
    /// removed from items but then dropped.
    /// </summary>
    public Dictionary<int, List<ProtoItemInfoRaw>> GetMonsterDrop(List<ProtoItemInfoRaw> items, List<int> heroList)
    {
        Dictionary<int, List<ProtoItemInfoRaw>> dropDic = new Dictionary<int, List<ProtoItemInfoRaw>>();
        // An empty item list returns an empty map without calling GetPercentCount.
        if (items.Count <= 0)
        {
            return dropDic;
        }

        List<int> percentlist = ECMathf.GetPercentCount(heroList.Count, items.Count);

        for (int i = 0; i < heroList.Count; i++)
        {
            List<ProtoItemInfoRaw> _dropList = new List<ProtoItemInfoRaw>();
            for (int c = 0; c < percentlist[i]; c++)
            {
                int cIndex = UnityEngine.Random.Range(0, items.Count);
                _dropList.Add(items[cIndex]);
                items.RemoveAt(cIndex);
            }
            if (!dropDic.ContainsKey(heroList[i]))
            {
                dropDic.Add(heroList[i], _dropList);
            }
        }
        return dropDic;
    }

    public void Drop(List<ProtoItemInfoRaw> dropList, Vector3 pos)
    {
        if (dropList != null)
        {
            List<Vector3> dropPos = GetDropPos(dropList.Count, pos);
            for (int i = 0; i < dropList.Count; i++)
            {
                ItemsModel _itemsModel = CTable<int, ItemsModel, ItemsList>.Find(dropList[i].template_id);
                // An item with no table row spawns no effect, but its precomputed position slot is
                // still used up.
                if (_itemsModel.id != 0)
                {
                    //根据品质决定掉落金币 / 铜币
                    int itemQuality = _itemsModel.quality;
                    // Quality above 6 drops gold; 6 and below drops silver.
                    if (itemQuality > 6)
                    {
                        DropGolden(pos, dropPos[i]);
                    }
                    else
                    {
                        DropSilver(pos, dropPos[i]);
                    }
                }
            }

        }
    }

    private List<Vector3> GetDropPos(int count, Vector3 pos)
    {
        List<Vector3> _return = new List<Vector3>();
        // Spread radius r is a random float from 1 up to count, so a larger drop scatters wider.
        // Example: count 4 gives r between 1 and 4, and each item lands within ±r on x and z. The
        // y coordinate is unchanged.
        float maxR = count * 0.3f;
        float r = UnityEngine.Random.Range(1f, count);
        for (int i = 0; i < count; i++)
        {
            Vector3 posi = pos;
            posi.x += UnityEngine.Random.Range(-r, r);
            posi.z += UnityEngine.Random.Range(-r, r);
            _return.Add(posi);
        }
        return _return;
    }

    private void DropGolden(Vector3 _pos, Vector3 _end)
    {
		FXAward award= (FXAward)Singleton<FXmanager>.Instance.Play(9103, _pos, _end, 10000);  //golden
        // The spawned effect is cast to FXAward and enlarged by a tenth before being tracked for
        // collection.
        award.tran.localScale = Vector3.one * 1.1f;
        awardList.Add(award);
    }

    private void DropSilver(Vector3 _pos, Vector3 _end)
    {
		FXAward award= (FXAward)Singleton<FXmanager>.Instance.Play(9100, _pos, _end, 10000);  //silver
        award.tran.localScale = Vector3.one * 1.1f;
        awardList.Add(award);
    }

    /// <summary>
    /// Asks every tracked effect to be collected. Collected effects report back through Remove.
    /// </summary>
    public void GetAllAward()
    {
        if (awardList.Count <= 0)
        {
            return;
        }
        for (int i = 0; i < awardList.Count; i++)
        {
            awardList[i].GetAward();
        }
    }
    public void Remove(FXAward _award)
    {
        // Only effects still tracked are counted, so removing the same effect again neither raises
        // the count nor broadcasts.
        if (awardList.Contains(_award))
        {
            TreasureCount++;
            SetTreasureMsg info;
            info.count = TreasureCount;
            Messenger<SetTreasureMsg>.Invoke(StageChannel.Get(StageMsg.get_award), info);
            awardList.Remove(_award);
        }
    }
}

/*
 * Fills the extra-award block with one item box per SweepAward, in a row starting at x -290 and
 * stepping 130, at y -20.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.boss;
public class SweepOtherAward : RewardContentBase
{
    List<SweepAward> sweepInfo;

    /// <summary>
    /// Only the most recently created box is held here.
    /// </summary>
    ItemBox item;

    public UIScrollView scrollView;//掉落道具容器

	// Use this for initialization
	void Start () {
        
	}

    //初始化
    public void Init(List<SweepAward> otherReword)
    {
        sweepInfo = otherReword;
        for (int i = 0; i < otherReword.Count; i++)
        {
            item = Singleton<HudManager>.Instance.CreateItemBox(scrollView.gameObject.transform, default(Vector3), false);
            item.ChangeData(sweepInfo[i].award_id, sweepInfo[i].award_cnt, GridItemNumType.Custom);
            item.transform.localPosition = new Vector3(-290 + 130 * i, -20, 0);
        }

    }
}

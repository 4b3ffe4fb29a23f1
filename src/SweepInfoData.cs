/*
 * Fills one sweep round block. The title is formatted with the round number, exp and money come
 * from the stage table row for LaboratoryCore's current point_id, and one item box per drop is
 * placed in a row inside the block's scroll view.
 */
using System.Collections.Generic;
using UnityEngine;
using game.module.boss;

public class SweepInfoData : RewardContentBase
{

    public GameObject obj_title;

    public UILabel lb_title;

    public UILabel lb_exp;

    public UILabel lb_money;

    public UIScrollView   scrollView;//掉落道具容器


    List<AwardInfo> sweepInfo;

    /// <summary>
    /// Only the most recently created box is held here.
    /// </summary>
    ItemBox item;

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init(List<AwardInfo> _sweepInfo, int number)
    {
        sweepInfo = _sweepInfo;
       string _str =  Locallanguage.Get("co_015");
        lb_title.text = string.Format(_str, number);
        lb_exp.text = CTable<int,laboratoryStageModel,laboratoryStageList>.Find(Singleton<LaboratoryCore>.Instance.point_id).winenergy.ToString();
        lb_money.text = CTable<int, laboratoryStageModel, laboratoryStageList>.Find(Singleton<LaboratoryCore>.Instance.point_id).award_money.ToString();

        for (int i = 0; i < sweepInfo.Count; i++)
        {
            item = Singleton<HudManager>.Instance.CreateItemBox(scrollView.gameObject.transform, default(Vector3),false);
            item.ChangeData(sweepInfo[i].award_id, sweepInfo[i].award_cnt, GridItemNumType.Custom);
            // Boxes step 130 to the right from -290, so i=0 is at -290 and i=2 at -30, all at y
            // -92.
            item.transform.localPosition = new Vector3(-290 + 130 * i, -92, 0);
        }
    }
}

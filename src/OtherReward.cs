/*
 * Lists reward items under the co_014 title; ChangeData stores the list and lays out one item box
 * per entry, showing its count.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 其他奖励
/// </summary>
public class OtherReward : RewardContentBase
{
	public UILabel Lab_Title;
	public Transform Obj_Reward;


	/// <summary>
	/// 物品
	/// </summary>
	private List<game.module.question.ProtoItemInfoRaw> _protoItemInfoRawList;
	private ItemBox _ItemBox;


	/// <summary>
	/// 显示赋值
	/// </summary>
	/// <param name="protoItemInfoRawList">Item list.</param>
	public void ChangeData(List<game.module.question.ProtoItemInfoRaw> protoItemInfoRawList)
	{
		_protoItemInfoRawList = protoItemInfoRawList;
		Lab_Title.text = Locallanguage.Get("co_014");
		InitRewardList();
	}


	/// <summary>
	/// 初始化奖励列表
	/// </summary>
	private void InitRewardList()
	{
		game.module.question.ProtoItemInfoRaw protoItemInfoRaw;

		for(int i=0; i< _protoItemInfoRawList.Count; i++)
		{
			protoItemInfoRaw = _protoItemInfoRawList[i];
			// Six boxes per row, 120 apart on x and 170 apart on y, e.g. item 7 lands at (195,
			// -225).
			_ItemBox = Singleton<HudManager>.Instance.CreateItemBox(Obj_Reward, new Vector3(i % 6 * 120 + 75, -(i / 6) * 170 - 55, 0), false);
			_ItemBox.ChangeData(protoItemInfoRaw.template_id, protoItemInfoRaw.count, GridItemNumType.Custom);
		}
			
	}
}

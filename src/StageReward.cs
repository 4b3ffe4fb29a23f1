/*
 * Shows one sweep round's reward. ChangeData fills the title, exp and money. InitRewardList then
 * lays out the item boxes and sizes the background, mask and collider to match.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 根据关卡章节奖励
/// </summary>
public class StageReward : RewardContentBase
{
	public UISprite Spr_Bg;
	public UISprite Spr_BgCenter;

	/// <summary>
	/// 显示文本
	/// </summary>
	public UILabel Lab_Title;
	public UILabel Lab_Exp;
	public UILabel Lab_Money;
	public UILabel Lab_None;
	public Transform Obj_Reward;

	/// <summary>
	/// 碰撞盒
	/// </summary>
	private BoxCollider _boxCollider;



	
	/// <summary>
	/// S2CChapterSweep中的sweepInfo
	/// </summary>
	private game.module.battle.IOSweepChapterOneReward _sweepInfo;
	
	/// <summary>
	/// 物品
	/// </summary>
	private ItemBox _ItemBox;

	/// <summary>
	/// 显示赋值
	/// </summary>
	/// <param name="sweepInfo">Sweep info.</param>
	/// <param name="index">Index.</param>
	/// <param name="exp">Exp.</param>
	/// <param name="money">Money.</param>
	public void ChangeData(game.module.battle.IOSweepChapterOneReward sweepInfo, int index, int exp, int money)
	{
		_sweepInfo = sweepInfo;

		// index is zero-based, so the first round is titled with 1.
		Lab_Title.text = Locallanguage.GetFormat("co_015", index + 1);
		Lab_Exp.text = ":" + exp;
		Lab_Money.text = ":" + money;

		// The collider must be fetched here, before InitRewardList resizes it.
		_boxCollider = gameObject.GetComponent<BoxCollider>();

		InitRewardList();
	}


	/// <summary>
	/// 初始化奖励列表
	/// </summary>
	private void InitRewardList()
	{
		List<game.module.question.ProtoItemInfoRaw> itemList = _sweepInfo.reward_item;
		game.module.question.ProtoItemInfoRaw item;
		for(int i=0; i< itemList.Count; i++)
		{
			item = itemList[i];
			_ItemBox = Singleton<HudManager>.Instance.CreateItemBox(Obj_Reward, new Vector3(i % 6 * 120 + 75, -(i / 6) * 170 - 55, 0), false);
			_ItemBox.ChangeData(item.template_id, item.count, GridItemNumType.Custom);


		}
		
		Lab_None.gameObject.SetActive(false);

		// With fewer than six items, the background shrinks to a single-row height, and zero items
		// shows Lab_None. Six or more keep their current height.
		if (itemList.Count < 6) {
			Spr_Bg.height = 168;
			Spr_BgCenter.height = 160;

			if(itemList.Count == 0)
			{
				Lab_None.gameObject.SetActive(true);
			}
		}

		//这里注意高度+8
		Spr_Mask.height = Spr_Bg.height + 8;
		// The collider is 725 wide and as tall as the background. It is centred half its height
		// below the pivot so it spans downward from there, e.g. height 168 gives a centre y of
		// -84.
		_boxCollider.size = new Vector3(725, Spr_Bg.height, 0);
		_boxCollider.center = new Vector3(0, -_boxCollider.size.y / 2, 0);
	}

	/// <summary>
	/// Bg的高度
	/// </summary>
	public int Height
	{
		get { return Spr_Bg.height; }
	}
}

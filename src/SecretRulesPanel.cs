/*
 * Rules popup that fills reward labels from PvpRewardCTable and PvpScoreCTable each time it is
 * enabled. It shrinks away with a scale tween and deactivates once the base alpha tween completes.
 * Its open and close tweens override SystemTipsBase and call the base version first.
 */
using UnityEngine;
using System.Collections.Generic;

public class SecretRulesPanel : SystemTipsBase
{
	public UISprite spr_Close;
	public UILabel lab_Rules;
    public UIScrollView scrollview;
	public List<UILabel> m_pDiamondList = new List<UILabel>();//钻石
	public List<UILabel> m_pMoneyList = new List<UILabel>();//游戏币
	public List<UILabel> m_pHanmerList = new List<UILabel>();//锤子
	void OnEnable()
	{
		InitUI();
		UIEventListener.Get(spr_Close.gameObject).onClick = Close_OnClickHandler;
	}

	void InitUI()
	{
        ResetScrollView();
		// The money labels are indexed by the diamond loop, so m_pMoneyList must be at least as
		// long as m_pDiamondList.
		if (m_pDiamondList.Count <= 0 || m_pMoneyList.Count <= 0)
		{
			return;
		}
		PvpRewardModel pPvpRewardModel = PvpRewardCTable.Find(1);
		for (int i = 0; i < m_pDiamondList.Count; i++)
		{
            // The first four rows use reward ids 1 to 4, and every later row reuses id 7.
            if (i < 4)
            {
			    pPvpRewardModel = PvpRewardCTable.Find(i+1);
            }
            else
            {
                pPvpRewardModel = PvpRewardCTable.Find(7);
            }

			string pAward = pPvpRewardModel.award;
			// Awards are '-' separated "id|amount" pairs; ids "1001" and "1000" fill the diamond
			// and money labels. Example: "1001|50-1000|2000" gives diamond "50" and money "2000".
			// Other ids are skipped.
			string[] pAwardList = pAward.Split('-');
			for (int j = 0; j < pAwardList.Length; j++)
			{
				string[] pAwardContent = pAwardList[j].Split('|');
				if (pAwardContent[0] == "1001")
				{
					m_pDiamondList[i].text = pAwardContent[1];
				}
				else if (pAwardContent[0] == "1000")
				{
					m_pMoneyList[i].text = pAwardContent[1];
				}
			}
		}
		if (m_pHanmerList.Count <= 0)
		{
			return;
		}
		PvpScoreModel pScoreModel = PvpScoreCTable.Find(0);
		for (int i = 0; i < m_pHanmerList.Count;i++ )
		{
			// Hammer rows read score ids starting at 0, one per label.
			pScoreModel = PvpScoreCTable.Find(i);
			m_pHanmerList[i].text = pScoreModel.reward_hammer.ToString();
		}

	}
	public void ChangeText(string id)
	{
		lab_Rules.text = Locallanguage.Get(id);
	}
	private void Close_OnClickHandler(GameObject target)
	{
		if( null == target )
			return;
		// Passes 1 to 1 for the base alpha range, with a 0.25 s duration.
		CloseTween(1,1,0.25f,0);
	}

    private void ResetScrollView()
    {
        scrollview.ResetPosition();
        scrollview.transform.localPosition = new Vector3(0, 0, 0);
        scrollview.GetComponent<UIPanel>().clipOffset = Vector2.zero;
    }
	#region UI动画方法
	/// <summary>
	/// UI动态关闭面板
	/// 固定方法
	/// 
	/// 注：所有直接调用最普通的关闭方法的动态面板必须是添加了SystemTipsBase脚本的
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void CloseTween(float from = 1, float to = 0, float duration = .5f, float delay = 0)
	{
		base.CloseTween(from, to, duration, delay);
		
		// Scale is reset to one first, so the shrink to zero always starts from full size.
		this.gameObject.transform.localScale = Vector3.one;
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", Vector3.zero,
			"islocal", true,
			"time", duration,
			"easetype", iTween.EaseType.easeInBack,
			"oncompletetarget", this.gameObject));
	}
	/// <summary>
	/// UI动态开打面板
	/// 固定方法
	/// 
	/// 注：所有直接调用最普通的开打方法的动态面板必须是添加了SystemTipsBase脚本的
	/// </summary>
	/// <param name="from">From.</param>
	/// <param name="to">To.</param>
	/// <param name="duration">Duration.</param>
	/// <param name="delay">Delay.</param>
	public override void OpenTween(float from = 1, float to = 0, float duration = .5f, float delay = 0)
	{
		base.OpenTween(from, to, duration, delay);
		
		this.gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo(this.gameObject, iTween.Hash(
			"scale", Vector3.one,
			"islocal", true,
			"time", duration,
			"easetype", iTween.EaseType.easeOutBack,
			"oncompletetarget", this.gameObject));
	}
	
	/// <summary>
	/// 动态面板关闭透明度动画完成委托
	/// </summary>
	protected override void OnEndTweenAlphaCompleteHandler()
	{
		base.OnEndTweenAlphaCompleteHandler();
		// Deactivation waits for the base alpha tween to complete, so OnEnable refills the labels
		// on the next show.
		gameObject.SetActive(false);
	}
	#endregion
}

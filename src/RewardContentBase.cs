/*
 * Base for reward entries: OnTween hides the shared mask, then, unless told not to, pops the entry
 * from half scale to full over 0.25 seconds with iTween.
 */
using UnityEngine;

/// <summary>
/// 奖励基础类
/// </summary>
public class RewardContentBase : MonoBehaviour
{
	public UISprite Spr_Mask;

	/// <summary>
	/// 飘出动画
	/// </summary>
	public void OnTween(bool hasTween = true)
	{
		//点击后要隐藏遮罩
		Spr_Mask.gameObject.SetActive(false);

		if(!hasTween)
			return;

		transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.25f, "oncompletetarget", gameObject));
	}
}

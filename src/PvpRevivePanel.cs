/*
 * Shows a short revive notice for one PvP player: portrait, quality frame and name, with the
 * revive label yellow when the player is on the local player's side and red otherwise. ChangeData
 * fills the widgets, then a coroutine keeps the notice opaque for 0.6 seconds, fades it out and
 * deactivates the object when the fade ends.
 */
using UnityEngine;

public class PvpRevivePanel : MonoBehaviour 
{
	public TweenAlpha m_pTweenAlpha;
	public UISprite m_pHeadFrame;
	public UISprite m_pIcon;
	public UILabel m_pName;
	public UILabel m_pRevive;


	private int m_pPlayer_id;
	private bool m_isMyRevive = false;

	private Color colyellow = new Color(255/255f, 216/255f, 0/255f);
	private Color colred = new Color(255/255f, 63/255f, 30/255f);
	public void ChangeData(int player_id)
	{
		// Cleared on every call because InitUI only ever sets it to true; a reused panel would
		// otherwise keep the previous player's colour.
		m_isMyRevive = false;
		m_pPlayer_id = player_id;
		InitUI();
		SetReviveAlpha();
	}

	void InitUI()
	{
		PvpPlayerBean pvpdate = Singleton<PvpDataManager>.Instance.pvpPlayerMap[m_pPlayer_id];
		// Prototype ids below 1000 take their icon from the head-circle table, higher ids from the
		// hero table.
		if(pvpdate.hero_info.mProtoId < 1000)
		{
			m_pIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(pvpdate.hero_info.mProtoId).iconName;
		}
		else
		{
			m_pIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(pvpdate.hero_info.mProtoId).icon;
		}
		m_pHeadFrame.spriteName = "quality" + pvpdate.hero_info.mQuality;
		m_pName.text = pvpdate.name;

		if(SingletonUnity<PvpManager>.Instance.MySide == PVP_SIDE.LEFT)
		{
			for( int i = 0; i < Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player.Count; i++)
			{
				if(m_pPlayer_id == Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player[i].id)
				{
					m_isMyRevive = true;
				}
			}
		}
		else if(SingletonUnity<PvpManager>.Instance.MySide == PVP_SIDE.RIGHT)
		{
			for( int i = 0; i < Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player.Count; i++)
			{
				if(m_pPlayer_id == Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player[i].id)
				{
					m_isMyRevive = true;
				}
			}
		}

		if(m_isMyRevive)
		{
			m_pRevive.color = colyellow;
		}
		else
		{
			m_pRevive.color = colred;	
		}
			
	}

	void SetReviveAlpha()
	{
		StartCoroutine(WaitTime());
	}

	System.Collections.IEnumerator WaitTime()
	{
		// The tween is stopped and the widget forced opaque first, so a fade left over from an
		// earlier revive does not carry into this one.
		m_pTweenAlpha.enabled = false;
		m_pTweenAlpha.GetComponent<UIWidget>().alpha = 1;
		m_pTweenAlpha.ResetToBeginning();
		yield return new WaitForSeconds(0.6f);
		
		m_pTweenAlpha.from = 1;
		m_pTweenAlpha.to = 0;
		m_pTweenAlpha.enabled = true;
		m_pTweenAlpha.PlayForward();
		m_pTweenAlpha.SetOnFinished(TweenAlphaFinish);
	}
	
	void TweenAlphaFinish()
	{
		Debug.Log("我完成了alpha");
		gameObject.SetActive(false);
	}
}

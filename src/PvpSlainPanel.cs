/*
 * Shows a kill banner with the killer's portrait on the left item and the victim's on the right,
 * on a blue background when the killer is on the local player's side and a red one otherwise. The
 * banner stays fully visible for m_fWaitTime seconds, 2 by default, then plays its alpha tween and
 * deactivates itself when that finishes.
 */
using UnityEngine;

public class PvpSlainPanel : MonoBehaviour 
{
	public TweenAlpha m_pSlainPanel;
	public UISprite m_pSpr_bg;
	public PvpSlainitem m_pLeftItem;
	public PvpSlainitem m_pRightItem;


	private int m_nkill_id;
	private int m_ndie_id;
	private bool m_isMykill;
	
	private bool m_isCanShow = false;
	
	private float m_fWaitTime = 2;
	
	public void ChangeData(int kill_id, int die_id)
	{
		m_isMykill = false;
		m_nkill_id = kill_id;
		m_ndie_id = die_id;
		
		Init();
		
		SetAlphaPanel();
	}
	
	void Init()
	{
		// A running fade is stopped and panel alpha restored, so a new kill shows at full opacity.
		if(m_pSlainPanel.enabled)
		{
			m_pSlainPanel.enabled = false;
		}
		m_pSlainPanel.GetComponent<UIPanel>().alpha = 1;
		if(null != m_pLeftItem)
		{
			m_pLeftItem.ChangeData(m_nkill_id);
		}
		if(null != m_pRightItem)
		{
			m_pRightItem.ChangeData(m_ndie_id);
		}
		
		
		
		if(SingletonUnity<PvpManager>.Instance.MySide == PVP_SIDE.LEFT)
		{
			for(int i = 0; i < Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player.Count ; i++)
			{
				if(m_nkill_id == Singleton<SecretCore>.Instance.pvpPlayerInfo.left_pvp_player[i].id)
				{
					m_isMykill = true;
				}
			}
		}
		else if(SingletonUnity<PvpManager>.Instance.MySide == PVP_SIDE.RIGHT)
		{
			for(int i = 0; i < Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player.Count ; i++)
			{
				if(m_nkill_id == Singleton<SecretCore>.Instance.pvpPlayerInfo.right_pvp_player[i].id)
				{
					m_isMykill = true;
				}
			}
		}
		
		
		if(m_isMykill)
		{
			m_pSpr_bg.spriteName = "beijinglan";
		}
		else
		{
			m_pSpr_bg.spriteName = "beijinghong";
		}
	}
	
	void SetAlphaPanel()
	{
		// Stopping earlier coroutines restarts the wait on each new kill, so a pending fade from a
		// previous kill cannot hide this one early.
		StopAllCoroutines();
		StartCoroutine(WaitTimeClose());
	}
	
	System.Collections.IEnumerator WaitTimeClose()
	{
		m_pSlainPanel.ResetToBeginning();
		yield return new WaitForSeconds(m_fWaitTime);
		
		Debug.Log("我等待了:" + m_fWaitTime + "秒！");
		
		m_pSlainPanel.enabled = true;
		m_pSlainPanel.PlayForward();
		
		m_pSlainPanel.SetOnFinished(TweenAlphaFinish);
	}
	
	
	void TweenAlphaFinish()
	{
		gameObject.SetActive(false);
	}
}

/*
 * Lazily built tooltip singleton. The first ShowTips call loads the prefab under UIManager, and
 * later calls re-show that same instance. Callers position it and hide it with SetShow(false).
 */
using UnityEngine;

public class BossMapTips : BasePanelScript {

	public UILabel tipContent;



	static BossMapTips m_instance;
	public static BossMapTips Instance
	{
		get{return m_instance;}
	} 

	public static void ShowTips(string str)
	{
		if(m_instance == null)
		{
			GameObject bossTip = Resources.Load("UI/BossMapPanel/Tips") as GameObject;
			GameObject  bossMapTips = NGUITools.AddChild(UIManager.mInstance.gameObject, bossTip);
			m_instance = bossMapTips.GetComponent<BossMapTips>();
		}
		else
		{
			m_instance.SetShow(true);
		}
		m_instance.tipContent.text = str;
	}
}

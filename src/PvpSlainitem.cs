/*
 * Fills one portrait slot from the PvP player data for the given player id.
 */
using UnityEngine;

/// <summary>
/// 击杀 或者被击杀头像显示
/// </summary>

public class PvpSlainitem : MonoBehaviour {

	public UISprite m_pHeadFrame;
	public UISprite m_pIcon;
	public UILabel m_pName;


	public void ChangeData(int player_id)
	{
		PvpPlayerBean pvpdate = Singleton<PvpDataManager>.Instance.pvpPlayerMap[player_id];
		// Ids under 1000 use the head-circle table, others the hero table; quality 3 gives frame
		// sprite quality3.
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
	}
	
}

/*
 * One player's row in the PvP result list: name, score change with a gain or loss marker, kills
 * over deaths, head icon and quality frame.
 */
using UnityEngine;
public class PvpBattleResultItem : MonoBehaviour
{
    //玩家名字
    public UILabel m_pName;
    //击杀数
    public UILabel m_pKillNumber;
    //积分
    public UILabel m_pIntegral;
    //等级
    public UISprite m_pRank;
    //图标
    public UISprite m_pHeadIcon;
    public UISprite m_pHeadFrame;
    //底板
    public UISprite m_pSpr_di;
    //积分加减
    public UISprite m_pChangeIntegral;

    public void ChangeData(game.module.battle.BeanPvpEndItem pvpenditem,PvpPlayerBean pvpplayer)
    {
         m_pName.text = pvpplayer.name.ToString();
         m_pIntegral.text = pvpenditem.score_change.ToString();
         // A change of zero counts as a gain and gets the "zengjiajifeng" sprite.
         m_pChangeIntegral.spriteName = pvpenditem.score_change >= 0 ? "zengjiajifeng" : "jianshaojifeng";
         // Shown as kills/deaths, for example "3/1".
         m_pKillNumber.text = pvpenditem.kill_num.ToString()+"/"+pvpenditem.die_num.ToString();
         // Ids below 1000 use the BaseHeadCircle table's iconName; others use the hero table's
         // icon.
         if (pvpplayer.hero_info.mProtoId < 1000)
         {
             m_pHeadIcon.spriteName = CTable<int, BaseHeadCircleModel, BaseHeadCircleList>.Find(pvpplayer.hero_info.mProtoId).iconName;
         }
         else
         {
             m_pHeadIcon.spriteName = CTable<int, HeroModel, HeroList>.Find(pvpplayer.hero_info.mProtoId).icon;
         }
         m_pHeadFrame.spriteName = "quality" + pvpplayer.hero_info.mQuality.ToString();
    }
}

/*
 * Head icon for one PvP player in the team rows, with portrait, quality frame, stars, name and HP
 * and SP bars. changeHp and changeSp later set each bar to the new value over the maximum, clamped
 * to 0..1.
 */
using UnityEngine;

public class PvpUiHeroHead : MonoBehaviour
{
    public UISprite headImgSprite;
    public UISprite headQualitySprite;
    public Transform starParentTransform;

    public UISlider hpBarSlider;
    public UISlider spBarSlider;
    public UILabel playerNameLabel;

    PlayerStatusController _statusCtrl;


    public void init(OrcHeroModel heroModel, HeroCore heroCore, string playerName, PlayerStatusController statusCtrl)
    {
        headImgSprite.spriteName = heroModel.battle_head_icon;
        headQualitySprite.spriteName = "quality" + heroCore.mQuality;
        
        // Turns on the first mStar children, so the star parent needs at least that many.
        for(int i=0;i<heroCore.mStar;i++)
        {
            starParentTransform.GetChild(i).gameObject.SetActive(true);
        }
        
        playerNameLabel.text = playerName;
        
        this._statusCtrl = statusCtrl;
        
        gameObject.transform.localScale = new Vector3(.6f,.6f,.6f);

        hpBarSlider.value = Mathf.Clamp(statusCtrl.myHp * 1f / statusCtrl.getMaxHp(), 0f,1f);
        // Initial SP is taken out of a fixed 1000, e.g. 250 SP shows a quarter-full bar.
        spBarSlider.value = Mathf.Clamp(statusCtrl.mySp * 1f / 1000f, 0f, 1f);
    }


    public void updateHpSp()
    {
    }


    public void changeHp(int newHp, int maxHp)
    {
        hpBarSlider.value = Mathf.Clamp(newHp * 1f / maxHp, 0f, 1f);
    }

    public void changeSp(int newSp, int maxSp)
    {
        spBarSlider.value = Mathf.Clamp(newSp * 1f / maxSp, 0f, 1f);
    }

}

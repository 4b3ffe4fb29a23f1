/*
 * Fills a hero slot in a selection view and shows the hero as a 3D avatar. One ChangeData overload
 * takes bare hero info and uses the godswar layout with the player name hidden. The other takes a
 * PVP player and also shows the player's name. Both fill level, localized hero name, quality
 * colour and stars, then rebuild the avatar under ObjHeroParent.
 */
using System.Collections.Generic;
using UnityEngine;

public class PvpSelectHeroItem3d : MonoBehaviour 
{
    public List<UISprite> m_pHeroStars = new List<UISprite>();
   
    public UILabel m_pLevel;
    public UILabel m_pPlayerName;
    public UILabel m_pHeroName;
    public UISprite m_pQuality;
    public UISprite m_pBg;
    public Transform ObjHeroParent;

    public GameObject PlayernameObj;
    public GameObject HeronameObj;
    private AvatarBase m_pAvatar;
    private game.module.battle.BeanPvpPlayer m_pPvpPlayer;
    private HeroModel heromodel;
    private game.module.question.IOHeroSimpleInfo HeroInfo;
    public bool GodsWar { get; set; }
    public void ChangeData(game.module.question.IOHeroSimpleInfo _heroinfo)
    {
        HeroInfo = _heroinfo;
        InitGodsWarUI();
    }
    public void ChangeData(game.module.battle.BeanPvpPlayer pvpPlayer)
    {
        m_pPvpPlayer = pvpPlayer;
        InitUI();
    }
    void InitGodsWarUI()
    {
        if (HeroInfo == null)
            return;
        // The godswar layout hides the player name and moves the hero name label to (0,-133,0).
        if (PlayernameObj.activeSelf)
        {
            PlayernameObj.SetActive(false);
        }
        HeronameObj.transform.localPosition = new Vector3(0,-133,0);
        heromodel = CTable<int, HeroModel, HeroList>.Find(HeroInfo.template_id);
        m_pLevel.text = HeroInfo.level.ToString();
        m_pHeroName.text = Locallanguage.Get(heromodel.name_id);
        m_pQuality.color = CFTools.HeroQualityColor(HeroInfo.advance_grade);
        // Stars below star_count are shown. With star_count 3, the first three show and the rest
        // are hidden with "emptyStar".
        for (int i = 0; i < m_pHeroStars.Count;i++ )
        {
            if (i < HeroInfo.star_count)
            {
                m_pHeroStars[i].gameObject.SetActive(true);
                m_pHeroStars[i].spriteName = "star mini";
            }
            else {
                m_pHeroStars[i].gameObject.SetActive(false);
                m_pHeroStars[i].spriteName = "emptyStar";
            }
        }
        CreateHeroModel();
    }
    void InitUI()
    {
        if (m_pPvpPlayer == null)
            return;
        heromodel = CTable<int, HeroModel, HeroList>.Find(m_pPvpPlayer.hero.template_id);
        m_pLevel.text = m_pPvpPlayer.hero.level.ToString();
        m_pHeroName.text = Locallanguage.Get(heromodel.name_id);
        m_pPlayerName.text = m_pPvpPlayer.name;
        m_pQuality.color = CFTools.HeroQualityColor(m_pPvpPlayer.hero.advance_grade);
        for (int i = 0; i < m_pHeroStars.Count;i++ )
        {
            if (i < m_pPvpPlayer.hero.star_count)
            {
                m_pHeroStars[i].gameObject.SetActive(true);
                m_pHeroStars[i].spriteName = "star mini";
            }
            else
            {
                m_pHeroStars[i].gameObject.SetActive(false);
                m_pHeroStars[i].spriteName = "emptyStar";
            }
        }
        CreateHeroModel();
    }
    private void CreateHeroModel()
    {
        // The previous avatar is destroyed first, so repeated ChangeData calls leave a single
        // model.
        ClearHeroModel();
        // The avatar is created at the origin, set to idle with its follow effect hidden, then
        // reparented and rotated 160 degrees about Y. It is named with the hero id, moved to the
        // UI layer, placed at (-12,-23,-100) and scaled by 140.
        m_pAvatar = Singleton<ModelManager>.Instance.Create<AvatarBase>(heromodel.prefab, Vector3.zero);
        m_pAvatar.DoAction(ACTION_NAME.ON_IDLE);
        m_pAvatar.fxFollow.gameObject.SetActive(false);
        m_pAvatar.tran.parent = ObjHeroParent;
        m_pAvatar.tran.localRotation = Quaternion.Euler(0, 160f, 0);
        m_pAvatar.tran.gameObject.name = heromodel.id.ToString();
        ChangeLayer.Set(m_pAvatar.gameObject, LayerString.UI);
        m_pAvatar.tran.transform.localPosition = new Vector3(-12, -23, -100);
        m_pAvatar.transform.localScale = new Vector3(140, 140, 140); 
       // ChangeChildrenRenderQ is added before FXTools.Scale runs on the avatar.
       ChangeChildrenRenderQ render =  m_pAvatar.gameObject.AddComponent<ChangeChildrenRenderQ>();
       
       FXTools.Scale(m_pAvatar.gameObject);
    }
    void ClearHeroModel()
    {
        if (null == m_pAvatar)
            return;
        DestroyObject(m_pAvatar.gameObject);
        // The reference is cleared so a second ClearHeroModel call does nothing.
        m_pAvatar = null;
    }
}

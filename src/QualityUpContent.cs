/*
 * Notice for a hero's quality rise. It shows two hero boxes for the same hero, with the left one
 * set one quality lower, above three content sections. Both ChangeData forms look the hero up by
 * id, store the item list and call InitUI, which builds the boxes and fills the sections from the
 * hero and the list. OffsetY, which the panel reads when opening the notice, depends on the scales
 * of two of those sections. Hero boxes created here are tracked and destroyed on disable.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;

public class QualityUpContent : FunctionNoticeBase, IFunctionNotice
{
    public UISprite Spr_Bg                                      = null;
    public Transform Obj_Hero                                   = null;
    public Transform Obj_Attribute;
    public AttributeContent attributeContent;
    public SkillUnLockContent skillUnLockContent;
    public BackItemContent backItemContent;

    private List<ProtoItemInfoRaw> _ProtoItemInfoRawList        = null;
    private HeroBox _HeroBox                                    = null;
    private HeroCore _HeroCore                                  = null;
    /// <summary>
    /// Boxes created by CreateHero. They are destroyed and cleared in InitDisable.
    /// </summary>
    private List<HeroBox> _HeroBoxList                          = new List<HeroBox>();
    
    public override void InitEnable()
    {
        base.InitEnable();
        
    }
    
    public override void InitStart()
    {
        base.InitStart();
        
    }
    
    public override void InitDisable()
    {
        base.InitDisable();
        // Each InitUI call adds two boxes, so they are torn down here before the object can be
        // reused.
        for (int i = 0; i < _HeroBoxList.Count; i++)
        {
            Destroy(_HeroBoxList[i].gameObject);	
        }
        _HeroBoxList.Clear();
    }
    
    public override GameObject Content
    {
        get
        {
            return gameObject;
        }
    }
    public override FunctionNoticeType FunctionNoticeType
    {
        get
        {
            return FunctionNoticeType.QualityUpContent;
        }
    }
    public void ChangeData(int heroId, List<ProtoItemInfoRaw> protoItemInfoRawList)
    {
        _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore(heroId);
        _ProtoItemInfoRawList = protoItemInfoRawList;
        InitUI();
    }

    /// <summary>
    /// Expects args[0] to be an int hero id and args[1] a List&lt;ProtoItemInfoRaw&gt;. A missing
    /// element or a wrong type throws at the cast.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore((int)args[0]);
        _ProtoItemInfoRawList = (List<ProtoItemInfoRaw>)args[1];
        InitUI();
    }

    public override int Width
    {
        get
        {
            return 860;
        }
    }

    /// <summary>
    /// Depends on which of the two lower sections are at exactly full scale. Both at full scale
    /// gives 150, only the skill section gives 80, and only backItemContent (with the skill section
    /// at zero) gives 60. Any other combination gives 0.
    /// </summary>
    public override int OffsetY
    {
        get
        {
            int offset = 0;
            if (skillUnLockContent.transform.localScale == Vector3.one && backItemContent.transform.localScale == Vector3.one)
            {
                offset = 150;
            }
            else if (skillUnLockContent.transform.localScale == Vector3.one && backItemContent.transform.localScale == Vector3.zero)
            {
                offset = 80;
            }
            else if (skillUnLockContent.transform.localScale == Vector3.zero && backItemContent.transform.localScale == Vector3.one)
            {
                offset = 60;
            }
            return offset;
        }
    }

    private void InitUI()
    {
        CreateHero();
        attributeContent.ChangeData(_HeroCore);
        skillUnLockContent.ChangeData(_HeroCore.mProtoId);
        backItemContent.ChangeData(_ProtoItemInfoRawList);
        // The skill section sits directly below the attribute section, at the attribute section's
        // y minus its Height.
        skillUnLockContent.transform.localPosition = new Vector3(0, attributeContent.transform.localPosition.y - attributeContent.Height, 0);
    }

    private void CreateHero()
    {
        // The two boxes sit 110 units either side of centre.
        HeroBox heroBox1 = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Hero, new Vector3(-110, 0, 0));
        heroBox1.ChangeData(_HeroCore, HeroGridType.Hero);
        _HeroBoxList.Add(heroBox1);
        // The left box shows mQuality - 1 as the before state; for example, quality 5 displays as
        // 4. The right box keeps the current quality.
        heroBox1.SetQuality(_HeroCore.mQuality - 1);

        HeroBox heroBox2 = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Hero, new Vector3(110, 0, 0));
        heroBox2.ChangeData(_HeroCore, HeroGridType.Hero);
        _HeroBoxList.Add(heroBox2);
    }
}

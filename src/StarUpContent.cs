/*
 * Notice for a hero's star rise. It shows two hero boxes at x -110 and 110, with the left one set
 * one star lower, and three attribute rows for Power, Agile and Intelligence. Both ChangeData
 * forms look the hero up by id and call InitUI, which builds the boxes and then the rows. Every
 * box and row created is tracked in a list and destroyed on disable. OffsetY is always 0, so the
 * panel shows this notice at y 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class StarUpContent : FunctionNoticeBase, IFunctionNotice
{
    public Transform Obj_Hero                                   = null;
    public Transform Obj_Attribute                              = null;

    private HeroBox _HeroBox                                    = null;
    private HeroCore _HeroCore                                  = null;
    private List<HeroBox> _HeroBoxList                          = new List<HeroBox>();
    private List<AttributeItem> _AttributeItemList              = new List<AttributeItem>();
    bool _showSkill = false;
    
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

        // InitUI adds two boxes and three rows per call, so both lists are emptied here.
        for (int i = 0; i < _HeroBoxList.Count; i++)
        {
            Destroy(_HeroBoxList[i].gameObject);	
        }
        _HeroBoxList.Clear();
        
        for (int i = 0; i < _AttributeItemList.Count; i++)
        {
            Destroy(_AttributeItemList[i].gameObject);	
        }
        _AttributeItemList.Clear();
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
            return FunctionNoticeType.StarUpContent;
        }
    }
    public void ChangeData(int heroId)
    {
        _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore (heroId);
        InitUI();
    }

    /// <summary>
    /// Expects args[0] to be an int hero id.
    /// </summary>
    public override void ChangeData(params object[] args)
    {
        base.ChangeData(args);
        _HeroCore = Singleton<PlayerCore>.Instance.FindHeroCore((int)args[0]);
        InitUI();
    }

    public override int Width
    {
        get
        {
            return 860;
        }
    }

    public override int OffsetY
    {
        get
        {
            return 0;
        }
    }

    private void InitUI()
    {
        CreateHero();
        CreateAddAttribute();
    }

    private void CreateHero()
    {
        HeroBox heroBox1 = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Hero, new Vector3(-110, 0, 0));
        heroBox1.ChangeData(_HeroCore, HeroGridType.Hero);
        // The left box shows mStar - 1 as the before state; the right box keeps the current stars.
        heroBox1.SetStar(_HeroCore.mStar - 1);
        _HeroBoxList.Add(heroBox1);

        HeroBox heroBox2 = Singleton<HudManager>.Instance.CreateHeroBox(Obj_Hero, new Vector3(110, 0, 0));
        heroBox2.ChangeData(_HeroCore, HeroGridType.Hero);
        _HeroBoxList.Add(heroBox2);
    }

    private void CreateAddAttribute()
    {
        AddAttributeItem(AttributeType.Power, 0);
        AddAttributeItem(AttributeType.Agile, 1);
        AddAttributeItem(AttributeType.Intelligence, 2);
    }

    private void AddAttributeItem(AttributeType attributeType, int index, OtherAttributeType otherAttributeType = OtherAttributeType.None)
    {
        GameObject go = Singleton<HudManager>.Instance.Create("FunctionNoticePanel/Items/AttributeItem", Obj_Attribute);
        // Rows step down 45 units per index: index 0 at y 0, 1 at -45, 2 at -90.
        go.transform.localPosition = new Vector3(0, -index * 45, 0);
        AttributeItem attributeItem = go.GetComponent<AttributeItem>();
        // All three rows created here use the default OtherAttributeType.None.
        attributeItem.ChangeData(index, _HeroCore.mProtoId, attributeType, otherAttributeType);
        _AttributeItemList.Add(attributeItem);
    }
}

/*
 * Drives the enchanting panel for one equipment item through state shared in Singleton<FuMoCore>.
 * ChangeData seeds that state from the item and its quality table, including the per-level
 * experience caps parsed into expArray, and then schedules both redraws. EnchantProgress redraws
 * the bar, counters and diamond and gold costs, and SetEquipAttribute fills up to five attribute
 * rows with base and enchant values. Messenger handlers adjust level and progress as enchanting
 * proceeds and redraw through the same two methods, so ChangeData must run before any of them
 * because they read expArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FuMoFunctions : MonoBehaviour
{
    /// <summary>
    /// Awake appends each row's GameObject to objAtrributeList, so when that list starts empty,
    /// index i names the same row in both lists; SetEquipAttribute uses indexes 0 to 4 of both.
    /// </summary>
    public List<FuMoAttribute> AttributeList = new List<FuMoAttribute>();
    public List<GameObject> objAtrributeList = new List<GameObject>();

    /// <summary>
    /// Base values with their keys, paired by index with the per-level enchant values in
    /// FuMoAttributeValueList. Each list drops its zeros independently, so the pairing holds only
    /// while both tables have non-zero values on the same attributes.
    /// </summary>
    public List<AttributeItem> AttributeValueList = new List<AttributeItem>();
    public List<float> FuMoAttributeValueList = new List<float>();

    /// <summary>
    /// Name holds a key that FuMoAttribute's lookup accepts, such as "hpRecovery"; Value is the
    /// item's base amount for it.
    /// </summary>
    public struct AttributeItem
    {
        public string Name;
        public float Value;
        public AttributeItem(string name, float value)
        {
            Name = name;
            Value = value;
        }
    }
    public UILabel Lbl_Max;
    public UILabel Lbl_CountTitle;
    public UILabel Lbl_Count;
    public UISprite barSprite;
    public UILabel DiamondCount;
    public UIButton ZiDongBtn;
    public UILabel GoldCount;
    public UIButton ShouDongBtn;
	public EquipBox equipBox;
	public GameObject GoHeroIcon;
	public UILabel IconName;

    /// <summary>
    /// Experience caps per level: the entry at index mEnchantingLevel is that level's cap, and the
    /// array length is the top level.
    /// </summary>
    private string[] expArray;
    /// <summary>
    /// Rates per experience point: diamond prices the experience still missing, and money prices
    /// recordValue.
    /// </summary>
    private float  diamond;
    private float money;
    private EquipData _equipData;

    public int _quality;
    private int _hero_tpl_id;

    /// <summary>
    /// Integer part of the diamond cost plus a 0/1 rounding bit taken from its fraction; the label
    /// shows their sum.
    /// </summary>
    public int diamondCount;
    public int diamondCountF;

    /// <summary>
    /// Each listener added here has a matching RemoveListener in OnDisable; the two lists must stay
    /// identical or a disabled panel keeps receiving FuMo messages.
    /// </summary>
    void OnEnable()
    {
        Messenger<FuMoCriticalMsg>.AddListener(FuMoChannel.Get(FuMoMsg.FuMoCritical), FuMoCriticalHandler);
        Messenger<FuMoMaxMsg>.AddListener(FuMoChannel.Get(FuMoMsg.FuMoMax), FuMoMaxHandler);
        Messenger<FuMoAutoRefreshMsg>.AddListener(FuMoChannel.Get(FuMoMsg.AutoRefresh), AutoRefreshHandler);
        Messenger<FuMoRefreshAttributeMsg>.AddListener(FuMoChannel.Get(FuMoMsg.RefreshAttribute), RefreshAttributeHandler);
        Messenger<FuMoRefreshCurAttributeMsg>.AddListener(FuMoChannel.Get(FuMoMsg.RefreshCurAttribute), RefreshCurAttributeHandler);

        Messenger<FuMoAutoForeShowMsg>.AddListener(FuMoChannel.Get(FuMoMsg.FuMoAutoForeShow), FuMoAutoForeShowHandler);
        Messenger<FuMoAutoFullOrNotMsg>.AddListener(FuMoChannel.Get(FuMoMsg.FuMoAutoFullOrNot), FuMoAutoFullOrNotHandler);
    }

    void Awake()
    {
        for (int i = 0; i < AttributeList.Count; i++)
        {
            objAtrributeList.Add(AttributeList[i].gameObject);
        }
    }

    void OnDisable()
    {
        Messenger<FuMoCriticalMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.FuMoCritical), FuMoCriticalHandler);
        Messenger<FuMoMaxMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.FuMoMax), FuMoMaxHandler);
        Messenger<FuMoAutoRefreshMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.AutoRefresh), AutoRefreshHandler);
        Messenger<FuMoRefreshAttributeMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.RefreshAttribute), RefreshAttributeHandler);
        Messenger<FuMoRefreshCurAttributeMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.RefreshCurAttribute), RefreshCurAttributeHandler);

        Messenger<FuMoAutoForeShowMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.FuMoAutoForeShow), FuMoAutoForeShowHandler);
        Messenger<FuMoAutoFullOrNotMsg>.RemoveListener(FuMoChannel.Get(FuMoMsg.FuMoAutoFullOrNot), FuMoAutoFullOrNotHandler);
    }
	
    void Update()
    {
    }

    public void ChangeData(EquipData equipData)
    {
        _equipData = equipData;

        // Restarting recordValue at 0 makes the gold cost start at zero for the newly shown item.
        Singleton<FuMoCore>.Instance.recordValue=0 ;
        Singleton<FuMoCore>.Instance.equipPosition = _equipData.mPosition;
        Singleton<FuMoCore>.Instance.mEnchantingProgress = _equipData.mEnchantingProgress;//实际进度
        // The Cur fields keep the values the item had on entry: RefreshAttributeHandler walks the
        // level back toward mEnchantingCurLevel, and the diamond cost is computed from
        // mEnchantingCurMax and mEnchantingCurProgress.
        Singleton<FuMoCore>.Instance.mEnchantingCurProgress = _equipData.mEnchantingProgress;//进度初始保存值
        Singleton<FuMoCore>.Instance.mEnchantingLevel = _equipData.mEnchantingLevel;//实际等级
        Singleton<FuMoCore>.Instance.mEnchantingCurLevel = _equipData.mEnchantingLevel;//等级初始保存值

        ItemsModel im = CTable<int, ItemsModel, ItemsList>.Find(_equipData.mID);
        _quality = im.quality;

        EnchantqualityModel eqm= CTable<int, EnchantqualityModel, EnchantqualityList>.Find(_quality);
        money = eqm.money;
        diamond = eqm.diamond;
        string exp = eqm.exp;
        // Example: exp "100|200|400" gives three entries, so maxLevel is 3 and mEnchantingMaxTop
        // is 400. int.Parse throws on any entry that is not a whole number.
        expArray = exp.Split('|');
        Singleton<FuMoCore>.Instance.maxLevel = expArray.Length;
        // Indexes by the current level; an item already at maxLevel uses the last entry of the
        // list here.
        Singleton<FuMoCore>.Instance.mEnchantingCurMax = int.Parse(expArray[Math.Min(Singleton<FuMoCore>.Instance.mEnchantingCurLevel, expArray.Length - 1)]);//保存当前经验最大值
        Singleton<FuMoCore>.Instance.mEnchantingMaxTop = int.Parse(expArray[expArray.Length - 1]);//最大的经验值
		
		if (equipBox == null)
		{
			equipBox = Singleton<HudManager>.Instance.CreateEquipBox(GoHeroIcon.transform, default(Vector3));
			
		}
		
		//装备一些信息
		equipBox.SetShow(false, false, true);
		equipBox.ChangeData(_equipData);
		equipBox.ItemBox.SetBoxCollider(false);
		equipBox.ItemBox.SetEnabled(true);
		IconName.text = Locallanguage.Get(im.name);
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, EnchantProgress);
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetEquipAttribute);
    }

    /// <summary>
    /// Besides redrawing, this stores the current level's cap in mEnchantingMax, which the handlers
    /// compare against, so they call it after each level change.
    /// </summary>
    private void EnchantProgress()
    {
        if (Singleton<FuMoCore>.Instance.mEnchantingLevel < expArray.Length)
        {
            Lbl_Count.gameObject.SetActive(true);
            Lbl_CountTitle.gameObject.SetActive(true);
            Lbl_Max.gameObject.SetActive(false);
            Singleton<FuMoCore>.Instance.mEnchantingMax = int.Parse(expArray[Singleton<FuMoCore>.Instance.mEnchantingLevel]);
            Lbl_CountTitle.text = "/" + Singleton<FuMoCore>.Instance.mEnchantingMax.ToString();
            Lbl_Count.text = Singleton<FuMoCore>.Instance.mEnchantingProgress.ToString();

            // The fill ratio is clamped to 1 once progress passes the cap. Example: progress 150
            // of cap 200 gives 0.75, and the width is (int)359.25 = 359.
            float mEnchantingMax = Singleton<FuMoCore>.Instance.mEnchantingProgress > Singleton<FuMoCore>.Instance.mEnchantingMax ? 1 : (float)Singleton<FuMoCore>.Instance.mEnchantingProgress / Singleton<FuMoCore>.Instance.mEnchantingMax;
            barSprite.width = (int)(479 * mEnchantingMax);
            // Small ratios truncate to zero width and the bar is hidden instead. For example,
            // progress 1 of cap 1000 gives 0.479, which truncates to 0.
            if ((int)(479 * mEnchantingMax) == 0)
            {
                barSprite.gameObject.SetActive(false);
            }
            else
            {
                barSprite.gameObject.SetActive(true);
            }

            // The diamond cost prices the experience missing from the entry progress up to the
            // entry level's cap and is rounded half up by hand. Example: cap 200, progress 50 and
            // rate 0.25 give 37.5, so diamondCount is 37, diamondCountF is 1 and the label shows
            // 38.
            diamondCount = (int)((Singleton<FuMoCore>.Instance.mEnchantingCurMax - Singleton<FuMoCore>.Instance.mEnchantingCurProgress) * diamond);
            diamondCountF = ((Singleton<FuMoCore>.Instance.mEnchantingCurMax - Singleton<FuMoCore>.Instance.mEnchantingCurProgress) * diamond - diamondCount) < 0.5 ? 0 : 1;
            // Any cost below 1 is shown as 1, including a cost of zero or less.
            if (diamondCount < 1)
            {
                DiamondCount.text = "1";
            }                
            else
            {
                DiamondCount.text = (diamondCount + diamondCountF).ToString();
            }

            // When progress overshoots the cap, the overshoot is taken off recordValue first.
            // Example: recordValue 80, cap 200 and progress 230 give (80 + 200 - 230) * money = 50
            // * money, truncated to an int.
            if (Singleton<FuMoCore>.Instance.mEnchantingProgress > Singleton<FuMoCore>.Instance.mEnchantingMax)
            {
                GoldCount.text = ((int)((Singleton<FuMoCore>.Instance.recordValue + Singleton<FuMoCore>.Instance.mEnchantingMax - Singleton<FuMoCore>.Instance.mEnchantingProgress) * money)).ToString();
            }
            else
            {
                GoldCount.text = ((int)(Singleton<FuMoCore>.Instance.recordValue * money)).ToString();
            }
                
        }
        else
        {
            // In this branch the cap is read at index level - 1, which is the last table entry
            // when the level equals the table length.
            Singleton<FuMoCore>.Instance.mEnchantingMax = int.Parse(expArray[Singleton<FuMoCore>.Instance.mEnchantingLevel-1]);
            Lbl_Count.gameObject.SetActive(false);
            Lbl_CountTitle.gameObject.SetActive(false);
            Lbl_Max.gameObject.SetActive(true);
            barSprite.width = 479;
            barSprite.gameObject.SetActive(true);

            if (Singleton<FuMoCore>.Instance.mEnchantingProgress > Singleton<FuMoCore>.Instance.mEnchantingMax)
            {
                GoldCount.text = ((int)((Singleton<FuMoCore>.Instance.recordValue + Singleton<FuMoCore>.Instance.mEnchantingMax - Singleton<FuMoCore>.Instance.mEnchantingProgress) * money)).ToString();
            }
            else
            {
                GoldCount.text = ((int)(Singleton<FuMoCore>.Instance.recordValue * money)).ToString();
            }

            // Diamond text becomes 0 only when the item entered at the top level; otherwise the
            // label keeps its previous text.
            if (Singleton<FuMoCore>.Instance.mEnchantingCurLevel == expArray.Length)
            {
                DiamondCount.text = "0";
            }

        }
    }

    /// <summary>
    /// Rebuilds both lists for the current item by scanning nineteen keys in one fixed order and
    /// skipping zero values, so the row order follows that order.
    /// </summary>
    private void SetEquipAttribute()
    {
        AttributeValueList.Clear();
        FuMoAttributeValueList.Clear();
        ItemsModel im = CTable<int, ItemsModel, ItemsList>.Find(_equipData.mID);
        if (im.power != 0)
        {
            AttributeValueList.Add(new AttributeItem("power", im.power));
        }
        if (im.intelligence != 0)
        {
            AttributeValueList.Add(new AttributeItem("intelligence", im.intelligence));
        }
        if (im.agile != 0)
        {
            AttributeValueList.Add(new AttributeItem("agile", im.agile));
        }
        if (im.hp != 0)
        {
            AttributeValueList.Add(new AttributeItem("hp", im.hp));
        }
        if (im.attack != 0)
        {
            AttributeValueList.Add(new AttributeItem("attack", im.attack));
        }
        if (im.magic != 0)
        {
            AttributeValueList.Add(new AttributeItem("magic", im.magic));
        }
        if (im.armor != 0)
        {
            AttributeValueList.Add(new AttributeItem("armor", im.armor));
        }
        if (im.resistance != 0)
        {
            AttributeValueList.Add(new AttributeItem("resistance", im.resistance));
        }
        if (im.physicalcrit != 0)
        {
            AttributeValueList.Add(new AttributeItem("physicalcrit", im.physicalcrit));
        }
        if (im.magiccrit != 0)
        {
            AttributeValueList.Add(new AttributeItem("magiccrit", im.magiccrit));
        }
        if (im.hpRecovery != 0)
        {
            AttributeValueList.Add(new AttributeItem("hpRecovery", im.hpRecovery));
        }
        if (im.enRecovery != 0)
        {
            AttributeValueList.Add(new AttributeItem("enRecovery", im.enRecovery));
        }
        if (im.arPenetration != 0)
        {
            AttributeValueList.Add(new AttributeItem("arPenetration", im.arPenetration));
        }
        if (im.rePenetration != 0)
        {
            AttributeValueList.Add(new AttributeItem("rePenetration", im.rePenetration));
        }
        if (im.hit != 0)
        {
            AttributeValueList.Add(new AttributeItem("hit", im.hit));
        }
        if (im.dodge != 0)
        {
            AttributeValueList.Add(new AttributeItem("dodge", im.dodge));
        }
        if (im.blood != 0)
        {
            AttributeValueList.Add(new AttributeItem("blood", im.blood));
        }
        if (im.treatment != 0)
        {
            AttributeValueList.Add(new AttributeItem("treatment", im.treatment));
        }
        if (im.enReduce != 0)
        {
            AttributeValueList.Add(new AttributeItem("enReduce", im.enReduce));
        }

        // The enchant table is looked up by the same item id and stores values only, so each
        // value's meaning comes from its position in the list.
        EnchantModel im2 = CTable<int, EnchantModel, EnchantList>.Find(_equipData.mID);
        if (im2.power!=0)
        {
            FuMoAttributeValueList.Add(im2.power);
        }
        if (im2.intelligence != 0)
        {
            FuMoAttributeValueList.Add(im2.intelligence);
        }
        if (im2.agile != 0)
        {
            FuMoAttributeValueList.Add(im2.agile);
        }
        if (im2.hp != 0)
        {
            FuMoAttributeValueList.Add(im2.hp);
        }
        if (im2.attack != 0)
        {
            FuMoAttributeValueList.Add(im2.attack);
        }
        if (im2.magic != 0)
        {
            FuMoAttributeValueList.Add(im2.magic);
        }
        if (im2.armor != 0)
        {
            FuMoAttributeValueList.Add(im2.armor);
        }
        if (im2.resistance != 0)
        {
            FuMoAttributeValueList.Add(im2.resistance);
        }
        if (im2.physicalcrit != 0)
        {
            FuMoAttributeValueList.Add(im2.physicalcrit);
        }
        if (im2.magiccrit != 0)
        {
            FuMoAttributeValueList.Add(im2.magiccrit);
        }
        if (im2.hpRecovery != 0)
        {
            FuMoAttributeValueList.Add(im2.hpRecovery);
        }
        if (im2.enRecovery != 0)
        {
            FuMoAttributeValueList.Add(im2.enRecovery);
        }
        if (im2.arPenetration != 0)
        {
            FuMoAttributeValueList.Add(im2.arPenetration);
        }
        if (im2.rePenetration != 0)
        {
            FuMoAttributeValueList.Add(im2.rePenetration);
        }
        if (im2.hit != 0)
        {
            FuMoAttributeValueList.Add(im2.hit);
        }
        if (im2.dodge != 0)
        {
            FuMoAttributeValueList.Add(im2.dodge);
        }
        if (im2.blood != 0)
        {
            FuMoAttributeValueList.Add(im2.blood);
        }
        if (im2.treatment != 0)
        {
            FuMoAttributeValueList.Add(im2.treatment);
        }
        if (im2.enReduce != 0)
        {
            FuMoAttributeValueList.Add(im2.enReduce);
        }
        
        // At most five rows are shown: attributes after the fifth are dropped and unused rows are
        // hidden. FuMoAttributeValueList[i] throws if the enchant list is shorter than the base
        // list.
        for (int i = 0; i < 5; i++)
        {
            if (i < AttributeValueList.Count)
            {
                objAtrributeList[i].SetActive(true);
                AttributeItem item = AttributeValueList[i];
                string name = item.Name;
                float currentValue = item.Value;
                float attributeValue = FuMoAttributeValueList[i];

                // Previews the next level as the per-level value times (level + 1). Example: 10
                // per level at level 2 shows +30.
                float ate_attributeValue = attributeValue * (Singleton<FuMoCore>.Instance.mEnchantingLevel + 1);//强化后的属性值;
                float ago_attributevalue = currentValue; //当前属性值
                
                if (Singleton<FuMoCore>.Instance.mEnchantingLevel < expArray.Length)
                {
                    AttributeList[i].ChangeData(name, ago_attributevalue, ate_attributeValue);//属性名字，当前值，强化属性值
                }
                else
                {
                    // With no next level, the bonus is the per-level value times the level itself,
                    // so 10 per level at level 5 shows +50.
                    AttributeList[i].ChangeData(name, ago_attributevalue, attributeValue *Singleton<FuMoCore>.Instance.mEnchantingLevel);
                }
            }
            else
            {
                AttributeList[i].gameObject.SetActive(false);
            }
        }
    }

    // 当经验大于当前经验最大值时候，刷新当前经验最大值
    public void RefreshCurAttributeHandler(FuMoRefreshCurAttributeMsg fuMoRefreshCurAttributeMsg)
    {
        // Moves the entry cap to the threshold at the entry level; once the entry level is past
        // the end of the table, the cap is left unchanged.
        if (Singleton<FuMoCore>.Instance.mEnchantingCurLevel < expArray.Length)
        {
            Singleton<FuMoCore>.Instance.mEnchantingCurMax = int.Parse(expArray[Singleton<FuMoCore>.Instance.mEnchantingCurLevel]);
        }
    }

    public void FuMoMaxHandler(FuMoMaxMsg fuMoMaxMsg)
    {
        // Steps the level back by one without any check, then redraws both parts.
        Singleton<FuMoCore>.Instance.mEnchantingLevel--;
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, EnchantProgress);
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetEquipAttribute);
    }

    // 暴击调用
    public void FuMoCriticalHandler(FuMoCriticalMsg fuMoCriticalMsg)
    {
        // The level steps back only when the cap equals the last threshold, which holds at the
        // last level or beyond; otherwise the handler only redraws.
        if (Singleton<FuMoCore>.Instance.mEnchantingMax == Singleton<FuMoCore>.Instance.mEnchantingMaxTop)
        {
            Singleton<FuMoCore>.Instance.mEnchantingLevel--;
        }
        
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, EnchantProgress);
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetEquipAttribute);
    }

    // 重置调用
    public void RefreshAttributeHandler(FuMoRefreshAttributeMsg fuMoRefreshAttributeMsg)
    {
        //可重前进
        while (Singleton<FuMoCore>.Instance.mEnchantingProgress <= 0)
        {
            // While progress is zero or negative, each pass lowers the level by one but never
            // below mEnchantingCurLevel, adds that level's threshold back into progress, refreshes
            // the cap, and stops once the level is back at the entry level.
            if (Singleton<FuMoCore>.Instance.mEnchantingLevel > Singleton<FuMoCore>.Instance.mEnchantingCurLevel)
            {
                Singleton<FuMoCore>.Instance.mEnchantingLevel--;
            }
            // Threshold is added back only while the cap is above the entry cap and the level
            // still indexes the table. Example: caps 100|200|400, level lowered to 1 and progress
            // -20 give 200 - 20 = 180.
            if (Singleton<FuMoCore>.Instance.mEnchantingMax > Singleton<FuMoCore>.Instance.mEnchantingCurMax && Singleton<FuMoCore>.Instance.mEnchantingLevel != expArray.Length)
            {
                Singleton<FuMoCore>.Instance.mEnchantingProgress = int.Parse(expArray[Singleton<FuMoCore>.Instance.mEnchantingLevel]) + Singleton<FuMoCore>.Instance.mEnchantingProgress;
            }
            EnchantProgress();
            if (Singleton<FuMoCore>.Instance.mEnchantingLevel == Singleton<FuMoCore>.Instance.mEnchantingCurLevel)
            {
                break;
            }
        }

        //不可重进
        while (Singleton<FuMoCore>.Instance.mEnchantingProgress >= Singleton<FuMoCore>.Instance.mEnchantingMax)
        {
            // Overflow is carried upward. Example: caps 100|200|400, level 0 and progress 350 give
            // 250 at level 1, then 50 at level 2, and 50 < 400 ends the loop.
            if (Singleton<FuMoCore>.Instance.mEnchantingMax < Singleton<FuMoCore>.Instance.mEnchantingMaxTop)
            {
                Singleton<FuMoCore>.Instance.mEnchantingProgress -= Singleton<FuMoCore>.Instance.mEnchantingMax;
            }
            else
            {
                // At the top cap progress is not reduced, so the loop ends through recordTimes:
                // each pass sets IsFull and increments it, and the loop breaks once it equals 2.
                if (Singleton<FuMoCore>.Instance.recordTimes == 2)
                {
                    break;
                }
                else
                {
                    Singleton<FuMoCore>.Instance.IsFull = true;
                    Singleton<FuMoCore>.Instance.recordTimes++;
                }
            }
            if (Singleton<FuMoCore>.Instance.mEnchantingLevel < expArray.Length)
            {
                Singleton<FuMoCore>.Instance.mEnchantingLevel++;
            }
            EnchantProgress();
        }

        //属性刷新、确认按钮监听
        if (Singleton<FuMoCore>.Instance.mEnchantingProgress < Singleton<FuMoCore>.Instance.mEnchantingMax)
        { 
            // IsFull is cleared when progress ends below the cap, then forced back on below if the
            // item entered at the top level.
            Singleton<FuMoCore>.Instance.IsFull=false;
        }
        if (Singleton<FuMoCore>.Instance.mEnchantingCurLevel == Singleton<FuMoCore>.Instance.maxLevel)
        {
            Singleton<FuMoCore>.Instance.IsFull = true;
        }
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, EnchantProgress);
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetEquipAttribute);
    }

    // 洗练调用
    private void AutoRefreshHandler(FuMoAutoRefreshMsg fuMoAutoRefreshMsg)
    {
        // The progress display redraws at once; the attribute rows redraw after the 0.05 s delay.
        EnchantProgress();
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetEquipAttribute);
    }

    // 洗练时候的结果提前显示
    private void FuMoAutoForeShowHandler(FuMoAutoForeShowMsg fuMoAutoForeShowMsg)
    {
        // Setting progress exactly to the cap shows a full bar, and because progress then does not
        // exceed the cap, gold reads recordValue * money.
        Singleton<FuMoCore>.Instance.mEnchantingProgress = Singleton<FuMoCore>.Instance.mEnchantingMax;
        EnchantProgress();
    }

    // 在自动强化中的满级情况下，几个数值控制基建
    private void FuMoAutoFullOrNotHandler(FuMoAutoFullOrNotMsg fuMoAutoFullOrNotMsg)
    {
        // Only sets IsFull when the entry level is the top level; this handler never clears the
        // flag.
        if (Singleton<FuMoCore>.Instance.mEnchantingCurLevel == Singleton<FuMoCore>.Instance.maxLevel)
        {
            Singleton<FuMoCore>.Instance.IsFull = true;
        }
    }
}

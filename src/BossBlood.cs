/*
 * Boss health bar divided into bloodCount equal segments, each drawn by the top BossBloodEach
 * layer over a bottom layer that holds the next color. init_boss_blood starts the bar for one boss
 * id and subscribes to that id's set_player and to update_boss_attack; OnDestroy and any later
 * InitBlood remove those subscriptions. A health update sets FinalHp, and Update then eases
 * CurrentHp toward it every frame through OnBloodMove and SetEach. As CurrentHp crosses segment
 * boundaries, the bar advances the segment count and color. update_boss_attack adds to the damage
 * total that is shown.
 */
using UnityEngine;

public class BossBlood : MonoBehaviour {

    public BossBloodEach bloodEachBottom;
    public BossBloodEach bloodEachTop;
	private GameObject objTopBlood;
	private  GameObject objBottomBlood;
    public UISlider bloodMid;
    public int bloodCount;
    public float MaxHp;
    public float CurrentHp;
    public float FinalHp;
    public float EachMaxHp;
    public float CurEachHp;
    public float EachIndex;
    public float recordIndex;

    public float FinalCurEachHp;
    public float FinalEachIndex;

    public int TotalAttack;
    public UILabel lb_Attack;
    

    public UILabel lb_count;

    /// <summary>
    /// Left and right colors for each segment tier, paired by index; the right arrays supply the
    /// gradual sprite's color.
    /// </summary>
    private Color[] L_Color_Array = new Color[5] { new Color(0x73 / 255f, 0xCD / 255f, 0x8 / 255f, 1) , 
                                                   new Color(0x2b/255f, 0xaf/255f, 0xec/255f, 1) ,
                                                   new Color(0xce / 255f, 0x2b / 255f, 0xec / 255f, 1 ),
                                                   new Color(0xff / 255f, 0xd0 / 255f, 0x30 / 255f, 1 ),
                                                   new Color(0xa6 / 255f, 0x6b / 255f, 0xe/ 255f, 1 ) };

    private Color[] R_Color_Array = new Color[] { new Color(0x12/255f, 0xba/255f, 0x93/255f,1 ) , 
                                                   new Color(0x28/255f, 0x60/255f, 0xf0/255f,1 ) ,
                                                   new Color(0x86/255f, 0x2d/255f, 0xff/255f,1 ),
                                                   new Color(0xff / 255f, 0x8b / 255f, 0x2d / 255f, 1 ),
                                                   new Color(0xa5 / 255f, 0x52 / 255f, 0x0, 1 ) };
    
    public float currentLevel;
    public int colorIndex;
    /// <summary>
    /// colorIndex runs from 0 to colorDeep and colorIndex + 1 is read only below colorDeep, so
    /// colorDeep must stay at most 4 to fit the five-entry arrays.
    /// </summary>
    public int colorDeep = 4;

	/// <summary>
	/// The per-frame step that Update runs: OnBloodMove while the bar is easing, and null after
	/// Reset.
	/// </summary>
	public ActionDelegate ActionBlood;

    /// <summary>
    /// Lerp factor per second. Each frame closes Time.deltaTime * 2 of the remaining gap, which is
    /// about 3.3% at 60 fps.
    /// </summary>
    private float Smooth = 2;

    private int id;

    /// <summary>
    /// Records whether the per-boss subscriptions are active, so OnDestroy and InitBlood remove
    /// them only once.
    /// </summary>
    private bool listening;

    void Start()
    {
        Messenger<InitBossBloodMsg>.AddListener(StageChannel.Get(StageMsg.init_boss_blood), InitBlood);
        objTopBlood = bloodEachTop.gameObject;
		objBottomBlood = bloodEachBottom.gameObject;
    }

    void OnDestroy() {
        Messenger<InitBossBloodMsg>.RemoveListener(StageChannel.Get(StageMsg.init_boss_blood), InitBlood);
        if (listening)
        {
            Messenger<SetPlayerMsg>.RemoveListener(StageChannel.Get(StageMsg.set_player, id), UpdateBossBlood);
            Messenger<UpdateBossAttackMsg>.RemoveListener(StageChannel.Get(StageMsg.update_boss_attack), UpdateAttack);
            listening = false;
        }
    }

    public void InitBlood(InitBossBloodMsg msg){
        colorIndex = 0;
        currentLevel = 0;
        if (listening)
        {
            Messenger<SetPlayerMsg>.RemoveListener(StageChannel.Get(StageMsg.set_player, id), UpdateBossBlood);
            Messenger<UpdateBossAttackMsg>.RemoveListener(StageChannel.Get(StageMsg.update_boss_attack), UpdateAttack);
            listening = false;
        }
        id = msg.id;
        MaxHp = msg.Hp;
        CurrentHp = msg.Hp;
        bloodCount = msg.count_blood;
        // At full health, SetEach computes floor(MaxHp / (MaxHp / bloodCount)) = bloodCount, so
        // starting recordIndex there means no segment step happens until the health falls below
        // the top boundary.
        recordIndex = bloodCount;
        // Shows the segments left; for example, 5 segments at the start show "x5".
        lb_count.text = "x" + (bloodCount - currentLevel).ToString();
        // Listeners from an earlier InitBlood are removed above, so only one set is active.
        Messenger<SetPlayerMsg>.AddListener(StageChannel.Get(StageMsg.set_player, id), UpdateBossBlood);
        Messenger<UpdateBossAttackMsg>.AddListener(StageChannel.Get(StageMsg.update_boss_attack), UpdateAttack);
        listening = true;

        // The head sprite name is built from the table id; for example, tableId 12 gives
        // "Boss_12".
        spriteHead.spriteName = "Boss_"+ msg.tableId;
        spriteHead.MakePixelPerfect();
        Reset();
        SetBloodColor();
    }

    public UISprite spriteHead;

    // Update is called once per frame
    void Update()
    {
		if (ActionBlood != null) {
			ActionBlood();
		}
    }

    /// <summary>
    /// 下一条血
    /// </summary>
    public void OnNextBlood()
    {
        // Colors are applied at colorIndex before it is incremented, and the index wraps once it
        // passes colorDeep, so successive calls use 0, 1, 2, 3, 4, 0 and so on.
        if (colorIndex > colorDeep)
        {
            colorIndex = 0;
        }
        SetBloodColor();
        currentLevel += 1;        
        colorIndex++;        
    }

    /// <summary>
    /// 颜色
    /// </summary>
    public void SetBloodColor()
    {
        // With less than one segment left there is nothing underneath, so the bottom layer is
        // hidden; otherwise it takes the next tier's colors, wrapping to entry 0 at colorDeep.
        if (CurrentHp < EachMaxHp)
        {
            objBottomBlood.SetActive(false);
        }
        else
        {
            if (colorIndex == colorDeep)
            {
                bloodEachBottom.Init(L_Color_Array[0], R_Color_Array[0]);
            }
            else
            {
                bloodEachBottom.Init(L_Color_Array[colorIndex + 1], R_Color_Array[colorIndex + 1]);
            }
        }        

        bloodEachTop.Init(L_Color_Array[colorIndex], R_Color_Array[colorIndex]);
    }

    public void UpdateBossBlood(SetPlayerMsg msg) {
        FinalHp = msg.Hp;
        MaxHp = msg.MaxHp;
        SetEach();
    }

    public void UpdateAttack(UpdateBossAttackMsg msg) {
        // Each attack is floored before it is added, so 12.9 adds 12.
        TotalAttack += Mathf.FloorToInt(msg.attack);
        lb_Attack.text = TotalAttack.ToString();
    }
    
    private void SetEach() {        
        // For example, MaxHp 1000 with 5 segments gives 200 per segment. FinalHp 450 gives index 2
        // and (449.9 % 200) = 49.9 into that segment. Subtracting 0.1 makes an exact boundary such
        // as 400 count as a full segment (199.9) instead of an empty one.
        EachMaxHp = MaxHp / bloodCount;

        FinalEachIndex = Mathf.FloorToInt(FinalHp / EachMaxHp);
        FinalCurEachHp = (FinalHp - 0.1f) % EachMaxHp;

        EachIndex = Mathf.FloorToInt(CurrentHp / EachMaxHp);
        CurEachHp = (CurrentHp - 0.1f) % EachMaxHp;

        // The top layer jumps to the target percent only when the eased value is already in the
        // target's segment.
        if (FinalEachIndex == EachIndex)
        {
            bloodEachTop.SetPercent(Mathf.Abs(FinalCurEachHp / EachMaxHp));
        }
        
        float value = Mathf.Abs(CurEachHp / EachMaxHp);

        // When CurrentHp drops into a lower segment, the mid bar is set full for that frame, the
        // count label is refreshed and OnNextBlood advances the color. The top layer is raised
        // above the mid bar only if this is the target's segment.
        if (recordIndex > EachIndex) {
            recordIndex = EachIndex;
            value = 1;
            
            lb_count.text = "x" + (bloodCount - currentLevel).ToString();
            OnNextBlood();
            if (EachIndex == FinalEachIndex)
            {
                bloodEachTop.SetDepthUp();
            }
            else {
                bloodEachTop.SetDepthDown();
            }
        }
        bloodMid.value = value;

		if(Mathf.Abs(FinalHp - CurrentHp) < 0.001f)
		{
			ActionBlood = null;
		}

		// Starts the per-frame easing if it is not already running.
		if(ActionBlood == null)
		{
			ActionBlood = OnBloodMove;
		}
    }

	private void OnBloodMove()
	{		
		// For example, CurrentHp 1000, FinalHp 800 and deltaTime 0.02 give 1000 + (800 - 1000) *
		// 0.04 = 992.
		CurrentHp = Mathf.Lerp(CurrentHp, FinalHp, Time.deltaTime * Smooth);

		SetEach();
	}

    /// <summary>
    /// Restores full bars with the top layer raised, stops the easing and zeroes the damage total.
    /// </summary>
    private void Reset()
    {
        ActionBlood = null;
        bloodEachTop.SetPercent(1f);
        objBottomBlood.SetActive(true);
        bloodEachTop.SetDepthUp();
        bloodMid.value = 1f;
        TotalAttack = 0;
        lb_Attack.text = "0";
    }
}

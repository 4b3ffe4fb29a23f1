/*
 * Entry panel with three icons. The first opens the PvP entrances. The second requests the PvP
 * view once the player reaches the level stored under OthersCTable id 1715. The third enters
 * GodsWar once the player reaches the level under id 1717. On enable it wires the clicks,
 * registers object names with NameManager, subscribes to PushCraftMatch (removed on disable), and
 * tints locked icons through Init. OnStartHandler and StartBattle form a separate energy-checked
 * battle start, which passes through SelectHeroPanel.
 */
using UnityEngine;
using game.module.battle;

public class SecretMainPanel : BasePanelScript
{
	public UIButton Btn_Close;
	public UIButton Btn_Start;

    public UISprite spr_icon1;
    public UISprite spr_icon2;
    public UISprite spr_icon3;

    public UISprite spr_namebg2;
    public UISprite spr_namebg3;

    public UILabel lab_name2;
    public UILabel lab_name3;

    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        UIEventListener.Get(Btn_Close.gameObject).onClick = OnCloseHandler;
        Singleton<NameManager>.Instance.SetName(Btn_Close.gameObject, "btn_colse");
        UIEventListener.Get(spr_icon1.gameObject).onClick = OnStartDekaronHandler;
        UIEventListener.Get(spr_icon2.gameObject).onClick = OnStartPvpHandler;
        UIEventListener.Get(spr_icon3.gameObject).onClick = OnStartEveryPvpHandler;
        Messenger<PushCraftMatch>.AddListener(ServerNetEvent.PushCraftMatch.ToString(), ReceivePushCraftMatch);
        ChangeData();
        Singleton<NameManager>.Instance.SetName(spr_icon1.gameObject, "Btn_Arena");
        Singleton<NameManager>.Instance.SetName(spr_icon2.gameObject, "Btn_Pvp");
        Singleton<NameManager>.Instance.SetName(spr_icon3.gameObject, "Btn_GodsWar");

        Init();
    }
	void OnDisable()
	{
		Messenger<PushCraftMatch>.RemoveListener(ServerNetEvent.PushCraftMatch.ToString(), ReceivePushCraftMatch);
	}

	private void ChangeData()
	{
		
	}

	private void Init()
	{
        // The table value is parsed as an int; int.Parse throws if it is not a plain integer.
        OthersModel model2 = OthersCTable.Find(1715);
        int doorValue2 = int.Parse(model2.value);

        // Below the required level the icon, name background and name turn cyan (0, 1, 1) and the
        // gradient is turned off; otherwise they are white with the gradient on. The same rule is
        // repeated for the third icon with id 1717.
        if (NetData.mPlayerData.mLevel < doorValue2)
        {
            Color color = new Color(0.0f, 1.0f, 1.0f);
            lab_name2.applyGradient = false;
            spr_icon2.color = color;
            spr_namebg2.color = color;
            lab_name2.color = color;
        }
        else
        {
            lab_name2.applyGradient = true;
            spr_icon2.color = Color.white;
            spr_namebg2.color = Color.white;
            lab_name2.color = Color.white;
        }


        OthersModel model3 = OthersCTable.Find(1717);
        int doorValue3 = int.Parse(model3.value);

        if (NetData.mPlayerData.mLevel < doorValue3)
        {
            Color color = new Color(0.0f, 1.0f, 1.0f);
            lab_name3.applyGradient = false;
            spr_icon3.color = color;
            spr_namebg3.color = color;
            lab_name3.color = color;
        }
        else
        {
            lab_name3.applyGradient = true;
            spr_icon3.color = Color.white;
            spr_namebg3.color = Color.white;
            lab_name3.color = Color.white;
        }
    }
	
	private void ReceiveS2CCraftViewPanel(S2CCraftViewPanel msg)
    {
        // The scene switches to GodsWar first, then the message is handed to the GodsWarMainPanel
        // that UIManager returns.
        Singleton<GameStatus>.Instance.Go(PartType.GodsWar);

        GodsWarMainPanel mainPanel = UIManager.mInstance.GetTarget<GodsWarMainPanel>(HudType.GodsWarMainPanel);
	
        mainPanel.ChangeData(msg);
    }

	private void OnCloseHandler(GameObject go)
	{
		UIManager.mInstance.Close();
		// Closes the top panel, then steps back one entry in the backtrack history.
		Singleton<BacktrackManager>.Instance.Back(1);  
	} 	
	/// <summary>
	/// start Dekaron  开始切磋
	/// </summary>
	/// <param name="target"></param>
	private void OnStartDekaronHandler( GameObject target )
	{
		if( null == target )
			return;
		Singleton<GameStatus>.Instance.Go(PartType.PvpEntrances);
	}
    private void OnStartEveryPvpHandler(GameObject target)
	{
        // The locked tip is formatted with the raw table string, where OnStartPvpHandler passes
        // the parsed int.
        OthersModel model2 = OthersCTable.Find(1717);
        int doorValue2 = int.Parse(model2.value);

        if (NetData.mPlayerData.mLevel < doorValue2)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("co_021", model2.value));
        }
        else
        {
            Singleton<GameStatus>.Instance.Go(PartType.GodsWar);
        }
    }

    public void StartEveryPvp()
    {
        // Joining needs at least one defence hero; otherwise only a tip is shown.
        if (Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count > 0)
        {
            Debug.Log("start every pvp!");
            Singleton<CraftNet>.Instance.sendJoinCraft(Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo);
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_17"));
        }
    }

    /// <summary>
    /// start pvp
    /// 开始切磋
    /// </summary>
    /// <param name="target"></param>
    public void OnStartPvpHandler( GameObject target )
	{
		if( null == target )
			return;
        OthersModel model2 = OthersCTable.Find(1715);
        int doorValue2 = int.Parse(model2.value);

        if (NetData.mPlayerData.mLevel < doorValue2)
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.GetFormat("co_021", doorValue2));
        }
        else
        {
            C2SPvpViewPanel viewPanel = new C2SPvpViewPanel();
            Messenger<C2SPvpViewPanel>.Invoke(ClientNetEvent.C2SPvpViewPanel.ToString(), viewPanel);
        }
	}
		
	private void OnStartHandler(GameObject go)
	{
        // Below 12 energy, the player either gets a tip because the VIP buy limit is reached, or
        // goes into the energy purchase via DoEnergy. With enough energy, StartBattle is stored as
        // SelectHeroCore.Battle_Handle before SelectHeroPanel opens.
        if (NetData.mPlayerData.mEnergy < 12)
        {
            if (NetData.mPlayerData.mBuyStrengthCount >= VipCore.GetEnergyBuyLimitNumber)
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
                return;
            }
            GameAssistManager.DoEnergy();
        }
        else
        {
            Singleton<SelectHeroCore>.Instance.Battle_Handle = StartBattle;
            UIManager.mInstance.AddOpen(HudType.SelectHeroPanel);
        }
    }

    public void StartBattle()
    {
        Debug.Log("start secret battle!");
        // The start request is sent only with at least one defence hero and with VerifyStrength
        // passing; each failure shows its own tip.
        if (Singleton<SelectHeroCore>.Instance.DefenceHeroListInfo.Count > 0)
        {
            if (Singleton<WorldCore>.Instance.VerifyStrength())
            {
                Singleton<SecretCore>.Instance.SendStartBattle();
            }
            else
            {
                Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("1607"));
            }
        }
        else
        {
            Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_fm_17"));
        }
    }

    private void ReceivePushCraftMatch(PushCraftMatch msg)
    {
      
    }
}

/// <summary>
/// Sells in-game coin for diamonds, one purchase or ten at a time, and shows each server result as
/// a row in a scroll list. A button click checks diamonds and the purchase limit, swings the flower
/// sprite and sends C2SBuyCoin. The S2CBuyCoin reply refreshes the prices and schedules one
/// MoneyItem row per result, half a second apart, blocking clicks until the rows are out. Prices
/// come from VipCore by purchase number, tracked through _curCount and _tempCount. Every scheduled
/// callback uses the "MoneyTreePanel" timer key, which OnBaseDisable clears along with the rows.
/// </summary>
public class MoneyTreePanel : BasePanelScript
{
    public UnityEngine.BoxCollider Obj_StopClick;
    public UILabel Lab_Diamond;
    public UILabel Lab_Money;
    public UILabel Lab_Count;
    public UILabel Lab_OneTimeMoney;
    public UILabel Lab_TenTimeMoney;
    public UIButton Btn_OneTime;
    public UIButton Btn_TenTime;
    public UIButton Btn_Close;
    public UISprite Spr_Flower;
    public UIScrollView scrollView;
    public UIScrollBar scrollBar;
    public UnityEngine.GameObject Obj_Effect;
    private TweenRotation _tweenRotation;
    /// <summary>
    /// Most recently created row; each new row overwrites it.
    /// </summary>
    private MoneyItem _MoneyItem;
    /// <summary>
    /// Last S2CBuyCoin reply, kept so the delayed CreateOneItem calls can index its buy_coin_ret
    /// list.
    /// </summary>
    private game.module.question.S2CBuyCoin _S2CBuyCoin;
    /// <summary>
    /// Maximum number of purchases, read from VipCore in InitUI and compared with the player's
    /// mBuyCoinCount.
    /// </summary>
    private int _limitMaxCount;
    /// <summary>
    /// Player's purchase count as of the last UpdateCallMoney; the next single purchase is number
    /// _curCount + 1.
    /// </summary>
    private int _curCount;
    /// <summary>
    /// Running purchase number while rows are built. Each row increments it before pricing, so with
    /// _tempCount 3 a ten-result reply prices rows 4 to 13.
    /// </summary>
    private int _tempCount;
    private float _resultOneTimeMoney;
    private float _resultTenTimeMoney;
    /// <summary>
    /// Every row created since enable, in display order; its Count also sets the next row's height.
    /// </summary>
    private System.Collections.Generic.List<MoneyItem> _MoneyItemList;
    public MoneyTreePanel() :
            base()
    {
        this._MoneyItemList = new System.Collections.Generic.List<MoneyItem>();
        return;
    }
    public override void OnBaseEnable()
    {
        base.OnBaseEnable();
        // The effect stays hidden until OpenTween toggles it on for a purchase.
        this.Obj_Effect.gameObject.SetActive(false);
        // Listeners added here are removed in OnBaseDisable with delegates to the same methods, so
        // each enable registers once.
        Messenger.AddListener(MainChannel.Get("PlayerDataChanged"), new Callback(this.OnPlayerDataChangedHandler));
        Messenger<game.module.question.S2CBuyCoin>.AddListener(ServerNetEvent.S2CBuyCoin.ToString(), new Callback<game.module.question.S2CBuyCoin>(this.OnS2CBuyCoinHandler));
        UIEventListener.Get(this.Btn_OneTime.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnOneTimeClickHandler);
        UIEventListener.Get(this.Btn_TenTime.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnTenTimeClickHandler);
        UIEventListener.Get(this.Btn_Close.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBtnCloseClickHandler);
        this.InitUI();
        return;
    }
    public override void OnBaseStart()
    {
        base.OnBaseStart();
        return;
    }
    public override void OnBaseDisable()
    {
        base.OnBaseDisable();
        // Pending row, scroll and unblock callbacks are cancelled first, so none fires after
        // ClearMoneyItemList destroys the rows.
        Singleton<TimerInterval>.Instance.Clear("MoneyTreePanel");
        this.ClearMoneyItemList();
        Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), new Callback(this.OnPlayerDataChangedHandler));
        Messenger<game.module.question.S2CBuyCoin>.RemoveListener(ServerNetEvent.S2CBuyCoin.ToString(), new Callback<game.module.question.S2CBuyCoin>(this.OnS2CBuyCoinHandler));
        return;
    }
    private void OnPlayerDataChangedHandler()
    {
        // A diamond or count change recolours and reprices the cost labels.
        this.UpdateCallMoney();
        return;
    }
    private void InitUI()
    {
        // Read before UpdateCallMoney because the count label it fills shows this limit.
        this._limitMaxCount = VipCore.GetMoneyTreeLimitNumber;
        this.UpdateCallMoney();
        this._tweenRotation = this.Spr_Flower.gameObject.GetComponent<TweenRotation>();
        // The tween stays off until OpenTween, so the flower is still at rest.
        this._tweenRotation.enabled = false;
        this.Obj_StopClick.enabled = false;
        // The scroll bar, view position and clip offset go back to the top, so a reopened panel
        // starts from the first row.
        this.scrollBar.value = 0f;
        this.scrollView.transform.localPosition = new UnityEngine.Vector3(-400f, 300f, 0f);
        this.scrollView.GetComponent<UIPanel>().clipOffset = new UnityEngine.Vector2(210f, -270f);
        return;
    }
    private void OnBtnCloseClickHandler(UnityEngine.GameObject go)
    {
        UIManager.mInstance.Close(HudType.MoneyTreePanel, PanelCloseType.None);
        // After closing, steps back one entry through BacktrackManager.
        Singleton<BacktrackManager>.Instance.Back(1, new PartType[0]);
        return;
    }
    private void OnOneTimeClickHandler(UnityEngine.GameObject go)
    {
        this.SendBuyCoinMsg(false);
        return;
    }
    private void OnTenTimeClickHandler(UnityEngine.GameObject go)
    {
        this.SendBuyCoinMsg(true);
        return;
    }
    private void SendBuyCoinMsg(bool isTen)
    {
        // Diamonds are checked before the purchase limit, so a player short on both sees the
        // recharge prompt.
        if ((!isTen && NetData.mPlayerData.mDiamond < this._resultOneTimeMoney) || (isTen && NetData.mPlayerData.mDiamond < this.GetTenTimeCost()))
        {
            float cost = isTen ? this.GetTenTimeCost() : this._resultOneTimeMoney;
            // The shortfall shown is cost minus diamonds: a cost of 100 with 40 diamonds shows 60.
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", new object[] { cost - NetData.mPlayerData.mDiamond }), new Callback<AlertBtnType>(GameAssistManager.DoAlertRechargeHandler), Locallanguage.GetFormat("bu_008", new object[0]), string.Empty, new UnityEngine.Vector2(), new UnityEngine.Vector3());
            return;
        }
        // At or above the limit the purchase is refused, e.g. a count of 20 with a limit of 20.
        if (NetData.mPlayerData.mBuyCoinCount >= this._limitMaxCount)
        {
            Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("120"), string.Empty, new UnityEngine.Vector2(), new UnityEngine.Vector3());
            return;
        }
        // The animation starts when the request is sent, before any reply.
        this.OpenTween();
        game.module.question.C2SBuyCoin cSBuyCoin = new game.module.question.C2SBuyCoin();
        cSBuyCoin.is_ten = isTen;
        Messenger<game.module.question.C2SBuyCoin>.Invoke(ClientNetEvent.C2SBuyCoin.ToString(), cSBuyCoin);
        return;
    }
    private void OpenTween()
    {
        // Restarts the effect by toggling it off and on.
        this.OnTweenRotationCompleteHandler();
        // Swings the flower between +5 and -5 degrees on Z from the start of the cycle.
        this._tweenRotation.enabled = true;
        this._tweenRotation.style = UITweener.Style.PingPong;
        this._tweenRotation.from = new UnityEngine.Vector3(0f, 0f, 5f);
        this._tweenRotation.to = new UnityEngine.Vector3(0f, 0f, -5f);
        this._tweenRotation.ResetToBeginning();
        // After half a second the range collapses to zero and the style to Once, so the swing
        // settles at rest.
        SingletonUnity<TimerAction>.Instance.DoAction(0.5f, new ActionDelegate(() =>
            {
                this._tweenRotation.from = new UnityEngine.Vector3(0f, 0f, 0f);
                this._tweenRotation.to = new UnityEngine.Vector3(0f, 0f, 0f);
                this._tweenRotation.style = UITweener.Style.Once;
                this._tweenRotation.ResetToBeginning();
                return;
            }));
        return;
    }
    private void OnTweenRotationCompleteHandler()
    {
        // Deactivating and then reactivating the effect object replays it even if it was already
        // active.
        this.Obj_Effect.gameObject.SetActive(false);
        this.Obj_Effect.gameObject.SetActive(true);
        return;
    }
    private void OnS2CBuyCoinHandler(game.module.question.S2CBuyCoin msg)
    {
        this._S2CBuyCoin = msg;
        // Copied before UpdateCallMoney reloads _curCount from player data, so row prices count on
        // from the number this panel held when the purchase was made.
        this._tempCount = this._curCount;
        // Clicks are blocked while rows are still being added.
        this.Obj_StopClick.enabled = true;
        this.UpdateCallMoney();
        this.CreateByTween();
        // The unblock uses buy_coin_ret.Count * 0.5, matching the half-second spacing
        // CreateByTween gives rows: ten results give 5 seconds.
        Singleton<TimerInterval>.Instance.Add("MoneyTreePanel", new Callback(() =>
            {
                this.Obj_StopClick.enabled = false;
                return;
            }), 0f, this._S2CBuyCoin.buy_coin_ret.Count * 0.5f, 1);
        return;
    }
    private void CreateNoTween()
    {
        // Builds every row at once without the animated entry, then scrolls to the end if there
        // are more than ten rows.
        for (int i = 0; i < this._S2CBuyCoin.buy_coin_ret.Count; i++)
        {
            UnityEngine.GameObject prefabItem = Singleton<HudManager>.Instance.Create("MoneyTreePanel/MoneyItem", this.scrollView.transform);
            // Rows stack 50 units apart starting at -25: the first at -25, the second at -75, the
            // third at -125.
            prefabItem.transform.localPosition = new UnityEngine.Vector3(215f, (float)(-this._MoneyItemList.Count * 50 - 25), 0f);
            this._MoneyItemList.Add(this._MoneyItem);
            this._MoneyItem = prefabItem.GetComponent<MoneyItem>();
            this._MoneyItem.ChangeData(VipCore.GetMoneyTreeBuyMoney(_tempCount += 1), this._S2CBuyCoin.buy_coin_ret[i].reward_coin, this._S2CBuyCoin.buy_coin_ret[i].crit_times);
            this._MoneyItem.DoTween(false);
        }
        if (this._MoneyItemList.Count > 10)
        {
            Singleton<TimerInterval>.Instance.Add("MoneyTreePanel", new Callback(this.UpdateScrollBar), 0.1f, 0.1f, 1);
        }
        return;
    }
    private void CreateByTween()
    {
        for (int i = 0; i < this._S2CBuyCoin.buy_coin_ret.Count; i++)
        {
            // Row i is scheduled 0.5 * i seconds after the reply, so rows appear one by one: the
            // first at once, the tenth after 4.5 seconds.
            Singleton<TimerInterval>.Instance.Add("MoneyTreePanel", new Callback<ActionParamer>(this.CreateOneItem), new ActionParamer(new object[] { i }), 0f, 0.5f * i, 1);
        }
        return;
    }
    private void CreateOneItem(ActionParamer paramer)
    {
        UnityEngine.GameObject prefabItem = Singleton<HudManager>.Instance.Create("MoneyTreePanel/MoneyItem", this.scrollView.transform);
        // Same stacking as CreateNoTween: the list's Count before adding picks the slot.
        prefabItem.transform.localPosition = new UnityEngine.Vector3(215f, (float)(-this._MoneyItemList.Count * 50 - 25), 0f);
        this._MoneyItem = prefabItem.GetComponent<MoneyItem>();
        this._MoneyItemList.Add(this._MoneyItem);
        // The scheduled index picks this row's result from the saved reply.
        int rewardCoin = this._S2CBuyCoin.buy_coin_ret[(int)paramer.paramers[0]].reward_coin;
        // Pre-incrementing _tempCount gives this row the price of the next purchase number.
        this._MoneyItem.ChangeData(VipCore.GetMoneyTreeBuyMoney(_tempCount += 1), rewardCoin, (float)this._S2CBuyCoin.buy_coin_ret[(int)paramer.paramers[0]].crit_times);
        // Beyond ten rows, the scroll bar jumps to the end after 0.15 s and the row's entry tween
        // is deferred to 0.3 s, after that scroll.
        if (this._MoneyItemList.Count > 10)
        {
            Singleton<TimerInterval>.Instance.Add("MoneyTreePanel", new Callback(this.UpdateScrollBar), 0f, 0.15f, 1);
            Singleton<TimerInterval>.Instance.Add("MoneyTreePanel", new Callback<ActionParamer>(this.DoTween), new ActionParamer(new object[] { this._MoneyItem }), 0f, 0.3f, 1);
        }
        else
        {
            this._MoneyItem.DoTween(true);
        }
        return;
    }
    private void UpdateScrollBar()
    {
        // 1 is the end of the scroll range, where the newest row is.
        this.scrollBar.value = 1f;
        return;
    }
    private void DoTween(ActionParamer Paramer)
    {
        // The row comes from the ActionParamer built in CreateOneItem; anything else returns
        // without a tween.
        MoneyItem item = Paramer.paramers[0] as MoneyItem;
        if (item == null)
        {
            return;
        }
        item.DoTween(true);
        return;
    }
    private void UpdateCallMoney()
    {
        // Everything below derives from this count, so it is refreshed on every call.
        this._curCount = NetData.mPlayerData.mBuyCoinCount;
        this._resultOneTimeMoney = VipCore.GetMoneyTreeBuyMoney(this._curCount + 1);
        // The price text gets one colour tag when diamonds cover it and another when they do not,
        // closed by [-].
        this.Lab_OneTimeMoney.text = ((this._resultOneTimeMoney <= NetData.mPlayerData.mDiamond) ? "[97ee00]" : "[f20000]") + this._resultOneTimeMoney + "[-]";
        this._resultTenTimeMoney = this.GetTenTimeCost();
        this.Lab_TenTimeMoney.text = ((this._resultTenTimeMoney <= NetData.mPlayerData.mDiamond) ? "[97ee00]" : "[f20000]") + this._resultTenTimeMoney + "[-]";
        this.Lab_Diamond.text = this.Lab_OneTimeMoney.text;
        // Coin per purchase grows linearly with the count: base 1000 and coefficient 0.1 with a
        // count of 3 give 1000 * 1.3 = 1300.
        float baseCoin = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.BaseBuyCoin);
        float coefficient = Singleton<OtherCore>.Instance.GetFloat(OtherRatioType.CoinBuyCountCoefficient);
        this.Lab_Money.text = baseCoin * (1f + (((float)this._curCount) * coefficient)) + string.Empty;
        // Shows used over allowed purchases, e.g. (3/20).
        this.Lab_Count.text = "(" + NetData.mPlayerData.mBuyCoinCount + "/" + this._limitMaxCount + ")";
        return;
    }
    private int GetTenTimeCost()
    {
        // Sums the prices of the next ten purchase numbers: with _curCount 3 it adds the prices
        // for numbers 4 through 13.
        int total = 0;
        int count = this._curCount;
        for (int i = 0; i < 10; i++)
        {
            count += 1;
            total += VipCore.GetMoneyTreeBuyMoney(count);
        }
        return total;
    }
    private void ClearMoneyItemList()
    {
        // Destroys each row's GameObject, then empties the list so the next rows start at the top
        // slot.
        for (int i = 0; i < this._MoneyItemList.Count; i++)
        {
            UnityEngine.Object.Destroy(this._MoneyItemList[i].gameObject);
        }
        this._MoneyItemList.Clear();
        return;
    }
}

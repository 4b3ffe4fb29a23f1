/*
 * Runs the recharge screen. It builds one RechargeItem per configured product, shows VIP progress
 * and a pageable privilege description, and switches between the product list and the privilege
 * view. Tapping a product stores it on SecretCore and, unless payment is blocked, sends an
 * order-id request. The network wait for that reply and a successful platform payment result both
 * send a save-topup message built from the shared transactionID and appPoints fields. While
 * enabled, the panel listens for VIP experience changes and payment events, starts payment
 * initialization with the current server id, and refreshes the UI.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System;
using game.module.question;

public class RechargePanel : BasePanelScript 
{
    /// <summary>
    /// 右上角的关闭按钮
    /// </summary>
    public UIButton closeButton = null;

    /// <summary>
    /// 特权信息按钮，会生成特权界面
    /// </summary>
    public UIButton privilegeButton = null;

    /// <summary>
    /// 充值界面切换按钮
    /// </summary>
    public UIButton rechargeButton = null;


    /// <summary>
    /// 当前VIP等级下方大字
    /// </summary>
    public UILabel currentVIPLevelCenterLabel = null;

    /// <summary>
    /// 玩家钻石进度条
    /// </summary>
    public UISlider[] diamondProportionSliders = null;

    /// <summary>
    /// 钻石进度Label
    /// </summary>
    public UILabel diamondProportionLabel = null;

    /// <summary>
    /// 在玩家未达到Vip最高等级时，显示的钻石进度相关信息
    /// </summary>
    public GameObject beforeVIPLevelMaxNode = null;

    /// <summary>
    /// "距离升级vip X 还差："后，消耗的钻石数量。
    /// </summary>
    public UILabel vipLevelUpNeedDiamondLabel = null;

    /// <summary>
    /// 显示距离升级vip 多少级
    /// </summary>
    public UILabel nextVIPLevelLabel = null;

    /// <summary>
    ///  在玩家达到vip最高等级时，显示的钻石相关信息。
    /// </summary>
    public GameObject vipLevelMaxNode = null;

    /// <summary>
    /// 钻石进度条背景
    /// </summary>
    public UISprite sprite_SliderBackground;

    /// <summary>
    /// 钻石差距描述
    /// </summary>
    public UILabel label_VIPLevelUpNeedDiamondDescription;

    /// <summary>
    /// 升级VIP的图标
    /// </summary>
    public UISprite sprite_NextVIPLevelIcon;

    /// <summary>
    /// 升级VIP 等级描述
    /// </summary>
    public UILabel label_NextVIPLevelDescribed;

    /// <summary>
    /// The mask is hidden when a payment result string arrives; a null mask is skipped.
    /// </summary>
    public UIPanel sprmask;

    public RewardItem RewardItems;

    /// <summary>
    /// 产品列表节点
    /// </summary>
    public GameObject ProductListNode = null;

    /// <summary>
    /// 产品列表的Grid，用于产品摆放
    /// </summary>
    public UIGrid productListGrid = null;

    /// <summary>
    /// 充值项预制体资源
    /// </summary>
    public GameObject rechargeItemPrefab = null;

    /// <summary>
    /// 特权说明节点
    /// </summary>
    public GameObject privilegeNode = null;

    /// <summary>
    /// 特权说明srollView
    /// </summary>
    public UIScrollView privilegeScrollView = null;

    /// <summary>
    /// 显示玩家的VIP等级
    /// </summary>
    public UILabel currentVIPLevelBottomLabel = null;

    /// <summary>
    /// 显示当前VIP等级描述
    /// </summary>
    public UILabel currentPrivilegDetailsLabel = null;

    /// <summary>
    /// 分割线存放节点
    /// </summary>
    public UIGrid grid_PartitionedElement = null;

    /// <summary>
    /// 分割线预制体
    /// </summary>
    public GameObject gameObject_PartitionedElementPrefab = null; 

    /// <summary>
    /// 转至上一个特权描述按钮
    /// </summary>
    public UIButton goToPreviousPrivilegDetailButton = null;

    /// <summary>
    /// 转至预一个VIP 等级按钮本地化
    /// </summary>
    public UILabel goToPreviousPrivilegDetailButtonLLabel;

    /// <summary>
    /// 分割线资源
    /// </summary>
    public GameObject gameObject_SplitLinePrefab = null;

    /// <summary>
    /// 转至下一个特权描述按钮
    /// </summary>
    public UIButton goToNextPrivilegDetailButton = null;

    /// <summary>
    /// 转至下一个VIP 等级按钮本地化
    /// </summary>
    public UILabel goToNextPrivilegDetailButtonLabel = null;



    /// <summary>
    /// 当前特权说明显示的VIP等级
    /// </summary>
    private int currentVIPLevelForPrivilegDetail = 0;

    #region iOS Behaviour

    /// <summary>
    /// Functions imported from "__Internal" are looked up in native code linked into the iOS build.
    /// </summary>
    [DllImport ("__Internal", EntryPoint="InitIAPManager")]
    static extern void InitIAPManager();
    [DllImport ("__Internal", EntryPoint="IsProductAvailable")]
    static extern bool IsProductAvailable();
    [DllImport ("__Internal", EntryPoint="RequstProductInfo")]
    static extern void RequstProductInfo(string s);
    [DllImport ("__Internal", EntryPoint="BuyProduct")]
    static extern void BuyProduct(string s);
    [DllImport ("__Internal", EntryPoint="ViewDidLoad")]
    static extern void ViewDidLoad();
    [DllImport ("__Internal", EntryPoint="StartLogin")]
    static extern void StartLogin();

	/// <summary>
	/// appPoints and transactionID hold the last successful platform payment, and every save-topup
	/// message sends them. Until a payment succeeds, they keep their initial values.
	/// </summary>
	private int appPoints = 0;

	private string transactionID = string.Empty;

	/// <summary>
	/// ShowProductList appends to this list, and nothing in this class removes entries.
	/// </summary>
	public List<string> productInfo = new List<string> ();
    private List<ProtoItemInfo> _CallResultDataList = new List<ProtoItemInfo>();
    private List<int> _heroStoneList = new List<int>();
    List<BoxBase> _BoxList = new List<BoxBase>();


	#endregion

	public override void OnBaseStart ()
    {
        base.OnBaseStart();
		EventDelegate.Add (closeButton.onClick, CloseButtonOnClickHandler);
		EventDelegate.Add (privilegeButton.onClick, PrivilegeButtonOnClickHandler);
		EventDelegate.Add (rechargeButton.onClick, RechargeButtonOnClickHandler);

		EventDelegate.Add (goToPreviousPrivilegDetailButton.onClick, GoToPreviousPrivilegDetailButtonOnClickHandler);
		EventDelegate.Add (goToNextPrivilegDetailButton.onClick, GoToNextPrivilegDetailButtonOnClickHandler);

        List<RechargeModel> modelList = CTable<string, RechargeModel, RechargeList>.list;

        // Rows are created in table order. Creation stops at the first model with an empty
        // spriteName, so later models are never shown.
        for (int i = 0; i < modelList.Count; i++)
        {
            if (modelList[i].spriteName == string.Empty)
            {
                break;
            }
            GameObject rechargeItem = GameObject.Instantiate(rechargeItemPrefab) as GameObject;
            rechargeItem.transform.parent = productListGrid.transform;
            rechargeItem.transform.localScale = Vector3.one;
            rechargeItem.transform.localPosition = Vector3.zero;
            rechargeItem.name = "RechargeItem_" + i;

            RechargeItem rechargeComponent = rechargeItem.GetComponent<RechargeItem>();
            if (i == 0)
            {
                // Only the first row is flagged, and the flag is sent as is_yueka in the order
                // request.
                rechargeComponent.IsYueKa = true;
            }
            else
            {
                rechargeComponent.IsYueKa = false;
            }
            rechargeComponent.Init(modelList[i]);
            rechargeItem.SetActive(true);
            // nID keeps the table index; it is later sent as productID nID + 1, so the first row
            // is product 1.
            rechargeComponent.nID = i;
            // This listener is on the row object itself, while RechargeItem wires its own button
            // to start payment.
            UIEventListener.Get(rechargeItem).onClick = Recharge_OnClickHandler;
        }

        // This handler fires when the network layer raises its wait handle for the S2CZyGetOrderId
        // reply. It sends the stored transactionID and appPoints and ignores the message it
        // receives.
        Messenger<NetWorkManager.MsgWaitHandle>.AddListener(ErrorChannel.GetNetworkChannel(((int)ClientNetEvent.S2CZyGetOrderId).ToString()), (msg) =>
            {
                SendC2SCalsariaSaveTopupTransaction();
            });
	}

	public void ShowProductList(string s)
	{
		productInfo.Add (s);
	}

	public void ReturnRechargeData(string strFinish)
	{
        FloatTipsPanel tips = null;
        UIPanel panel = null; 
        // Expects "true" or "false"; any other string shows no tip but still hides the mask.
        switch (strFinish) 
		{
		
		case "true":
                Debug.Log("交易完成===================");
                tips = Singleton<SystemTipsManager>.Instance.FloatTip("订单提交完成~");
			break;
		case "false":
                Debug.Log("交易失败===================");
                tips = Singleton<SystemTipsManager>.Instance.FloatTip("订单提交失败~");
			break;
		default:
			break;
		}
        if (tips != null)
        {
            panel = tips.GetComponent<UIPanel>();
            // The tip's panel starts its render queue at 8000, so it draws above panels with lower
            // queues.
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 8000;
        }

        if (null == sprmask)
            return;
		if (sprmask.gameObject.activeSelf)
        {
			sprmask.gameObject.SetActive (false);
		}
	}

    private void SendC2SZyGetOrderId(RechargeItem _item)
    {
        C2SZyGetOrderId msg = new C2SZyGetOrderId();
        
        msg.ec_pp = ZySDKInterface.Instance.getSpecPayParams();
        // For example, the third row (nID 2) is sent as product 3, with the model id as the
        // product name.
        msg.productID = _item.nID + 1;
        msg.productName = _item.Rechargemodel.id;
        msg.productDesc = string.Empty;
        // The cast applies to money before the multiply, so a price of 30 is sent as 3000.
        msg.money = (int)_item.Rechargemodel.money * 100;
        msg.is_yueka = _item.IsYueKa;
        msg.server_id = NetData.mLoginInfo.curGameServerInfo.id;
        Messenger<C2SZyGetOrderId>.Invoke(ClientNetEvent.C2SZyGetOrderId.ToString(), msg);
    }

	private void Recharge_OnClickHandler(GameObject target)
	{
		if (null == target)
			return;

		RechargeItem rechargeItem = target.GetComponent<RechargeItem> ();
        // The row is stored before the payment check, so it is recorded even when payment is
        // blocked.
        Singleton<SecretCore>.Instance.m_pRechargeitem = rechargeItem;

        Debug.Log("I recharge began");
        if (SingletonUnity<GameManager>.Instance.BlockPayment)
        {
            // When payment is blocked, only an alert with an empty callback is shown and no order
            // is requested.
            Singleton<SystemTipsManager>.Instance.Alert("支付尚未开启，尽请期待!",()=>{});
        }
        else
        {
            SendC2SZyGetOrderId(rechargeItem);
        }
	}

	public override void OnBaseEnable ()
    {
		base.OnBaseEnable ();
		Messenger.AddListener (MainChannel.Get ("VIPExperienceChanged"), OnVIPExperienceChangedHandler);

        // These handlers are added on each enable and removed in OnDisable, so showing and hiding
        // the panel again does not stack them.
        TALNORELPayment.Instance.initPaymentEvent += InitPaymentHandler;
		TALNORELPayment.Instance.processPaymentEvent += ProcessPaymentHandler;
		Debug.Log("OnShow---TALNORELPayment.Instance.U2NInitPayment");
      
		// If InitPaymentHandler later gets an empty error, the UI is rebuilt a second time.
		TALNORELPayment.Instance.U2NInitPayment (NetData.mLoginInfo.curGameServerInfo.id);
		InitUI();
	}

	void OnDisable()
	{
		Messenger.RemoveListener (MainChannel.Get ("VIPExperienceChanged"), OnVIPExperienceChangedHandler);
        TALNORELPayment.Instance.initPaymentEvent -= InitPaymentHandler;
        TALNORELPayment.Instance.processPaymentEvent -= ProcessPaymentHandler;
    }

	/// <summary>
	/// 初始化UI
	/// </summary>
	private void InitUI()
	{
		SetVIPInfo ();

       
		// Reposition lays out the rows built in OnBaseStart. Each call also resets to the product
		// list view with the privilege button showing.
		productListGrid.Reposition ();
		privilegeButton.gameObject.SetActive (true);
		rechargeButton.gameObject.SetActive (false);

		ProductListNode.SetActive (true);
		privilegeNode.SetActive (false);

	}

	private void OnVIPExperienceChangedHandler()
	{
		Debug.Log ("OnVIPExperienceChangedHandler---1");
		SetVIPInfo ();
		Debug.Log ("OnVIPExperienceChangedHandler---2");
	}

	/// <summary>
	/// 设置VIP信息
	/// </summary>
	private void SetVIPInfo()
	{
		currentVIPLevelCenterLabel.text = "[b]" + Locallanguage.GetFormat("sy_buy_05", NetData.mPlayerData.mVipLevel);
		currentVIPLevelBottomLabel.text = currentVIPLevelCenterLabel.text;
        // This is computed before the max-level check: the next level's diamond requirement minus
        // current experience, so 500 - 320 shows "180".
        vipLevelUpNeedDiamondLabel.text = (CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel + 1).diamond - NetData.mPlayerData.mVipExp).ToString();

        // Progress shows only while the level is below the VIP table's row count minus one. With
        // 16 rows, levels below 15 show progress.
        if (NetData.mPlayerData.mVipLevel < (CTable<int, VIPModel, VIPList>.list.Count - 1))
        {
            // Experience is divided by the next level's total requirement, so 320 of 500 sets
            // every slider to 0.64 and the label to "320/500".
            float propValue = (float)(NetData.mPlayerData.mVipExp * 1.0f) / (CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel + 1).diamond * 1.0f);
            foreach (UISlider slider in diamondProportionSliders)
            {
                slider.value = propValue;
            }
            beforeVIPLevelMaxNode.SetActive(true);
            vipLevelMaxNode.SetActive(false);
            diamondProportionLabel.text = NetData.mPlayerData.mVipExp + "/" + CTable<int, VIPModel, VIPList>.Find(NetData.mPlayerData.mVipLevel + 1).diamond;
            label_NextVIPLevelDescribed.text = Locallanguage.Get("sy_buy_01");

            nextVIPLevelLabel.text = "[b]" + Locallanguage.GetFormat("sy_buy_05", NetData.mPlayerData.mVipLevel+1);

            // The row is laid out left to right. Each element's x is the previous element's x plus
            // its localSize width, with a small fixed adjustment, so the widths of freshly set
            // text decide the spacing.
            label_VIPLevelUpNeedDiamondDescription.transform.localPosition = new Vector3(sprite_SliderBackground.transform.localPosition.x + 39, 0, 0);
            vipLevelUpNeedDiamondLabel.transform.localPosition = new Vector3(label_VIPLevelUpNeedDiamondDescription.transform.localPosition.x + label_VIPLevelUpNeedDiamondDescription.localSize.x - 2, 0, 0);
            sprite_NextVIPLevelIcon.transform.localPosition = new Vector3(vipLevelUpNeedDiamondLabel.transform.localPosition.x + vipLevelUpNeedDiamondLabel.localSize.x + 2, 0, 0);
            label_NextVIPLevelDescribed.transform.localPosition = new Vector3(sprite_NextVIPLevelIcon.transform.localPosition.x + sprite_NextVIPLevelIcon.localSize.x - 1 , 0, 0);
            nextVIPLevelLabel.transform.localPosition = new Vector3(label_NextVIPLevelDescribed.transform.localPosition.x + label_NextVIPLevelDescribed.localSize.x + 5, 0, 0);
        }
        else
        {
            foreach (UISlider slider in diamondProportionSliders)
            {
                // At max level every slider is full, and the max-level node replaces the progress
                // row.
                slider.value = 1;
            }
            diamondProportionLabel.text =  Locallanguage.Get("sy_buy_04");
            beforeVIPLevelMaxNode.SetActive(false);
            vipLevelMaxNode.SetActive(true);
        }

        // The privilege page is reset to the player's own level.
        SetPrivilegDetails(NetData.mPlayerData.mVipLevel);
    }

    private void SetPrivilegDetails(int vipLevel)
    {
        // Level 0 is displayed as level 1; this mapping only affects this call.
        if (vipLevel == 0)
        {
            vipLevel = 1;
        }

        if (vipLevel == 1)
        {
            goToPreviousPrivilegDetailButton.gameObject.SetActive(false);
            goToNextPrivilegDetailButton.gameObject.SetActive(true);
        }
        else if (vipLevel == CTable<int, VIPModel, VIPList>.list[CTable<int, VIPModel, VIPList>.list.Count - 1].id)
        {
            goToNextPrivilegDetailButton.gameObject.SetActive(false);
            goToPreviousPrivilegDetailButton.gameObject.SetActive(true);
        }
        else
        {
            goToPreviousPrivilegDetailButton.gameObject.SetActive(true);
            goToNextPrivilegDetailButton.gameObject.SetActive(true);
        }

        currentVIPLevelBottomLabel.text = Locallanguage.GetFormat("sy_buy_05", vipLevel);
        // The labels show the level minus and plus one, even when that button is hidden.
        goToPreviousPrivilegDetailButtonLLabel.text = Locallanguage.GetFormat("sy_buy_05", vipLevel  - 1);
        goToNextPrivilegDetailButtonLabel.text = Locallanguage.GetFormat("sy_buy_05", vipLevel  + 1);
        
        currentPrivilegDetailsLabel.text = string.Empty;
        VIPModel model = CTable<int, VIPModel, VIPList>.Find(vipLevel);
        Debug.Log(VipCore.GetList(model.shop).Count);
        Debug.Log(VipCore.GetList(model.shop_senior).Count);
        Debug.Log(VipCore.GetList(model.shop_quartermaster).Count);
        string main_str = Locallanguage.Get(model.privilegDetailLanguageID);
        Debug.Log(main_str);
        // The localized template is filled in order from {0} to {11}: the nine model values from
        // sp to tower, then the counts of the regular, senior and quartermaster shop lists from
        // VipCore.
        currentPrivilegDetailsLabel.text = string.Format(main_str, model.sp, model.coin, model.chest, model.sk_points, model.sk_limit, model.continuous, model.scroll, model.reset, model.tower, (VipCore.GetList(model.shop).Count), (VipCore.GetList(model.shop_senior).Count), (VipCore.GetList(model.shop_quartermaster).Count));

        // Children under the partition grid are destroyed on every page change, and this method
        // adds none back.
        foreach (Transform child in grid_PartitionedElement.transform)
        {
            Destroy(child.gameObject);
        }

        // ResetPosition scrolls the privilege view back to its start after the text changes.
        privilegeScrollView.ResetPosition();
    }




	/// <summary>
	/// 关闭按钮回调
	/// </summary>
	void CloseButtonOnClickHandler()
	{
		UIManager.mInstance.Close(HudType.RechargePanel);
	}

	/// <summary>
	/// 特权按钮回调
	/// </summary>
	public void PrivilegeButtonOnClickHandler()
	{
        // The counter used by the previous and next buttons restarts from the player's level each
        // time the privilege view opens.
        currentVIPLevelForPrivilegDetail = NetData.mPlayerData.mVipLevel;
		SetPrivilegDetails(NetData.mPlayerData.mVipLevel);

		privilegeButton.gameObject.SetActive (false);
		rechargeButton.gameObject.SetActive (true);
		ProductListNode.SetActive (false);
		privilegeNode.SetActive (true);
	}

	/// <summary>
	/// 充值按钮回调
	/// </summary>
	private void RechargeButtonOnClickHandler()
	{
		privilegeButton.gameObject.SetActive (true);
		rechargeButton.gameObject.SetActive (false);
		ProductListNode.SetActive (true);
		privilegeNode.SetActive (false);
	}

	/// <summary>
	///  选择上一个特权写出
	/// </summary>
	private void GoToPreviousPrivilegDetailButtonOnClickHandler()
	{
        // Pre-decrement and pre-increment change the stored level before it is passed, so each
        // press moves one page. The buttons' visibility limits how far paging goes.
        SetPrivilegDetails(--currentVIPLevelForPrivilegDetail);
	}
	/// <summary>
	///  选择下一个特权写出
	/// </summary>
	private void GoToNextPrivilegDetailButtonOnClickHandler()
	{
        SetPrivilegDetails(++currentVIPLevelForPrivilegDetail);
	}

	#region 购买事件处理相关

    /// <summary>
	/// onInitPaymentEvent 
	/// </summary>
	private void InitPaymentHandler(string error)
	{
		Debug.Log("InitPaymentHandler---error:" + error);
		
		// Only a null or empty error refreshes the UI; a failure is only logged.
		if (string.IsNullOrEmpty(error))
		{
            InitUI();
		}
		else
		{
			
		}
	}

	/// <summary>
	/// 购买的平台处理结果回调
	/// </summary>
	/// <param name="processPaymentResult"></param>
	private void ProcessPaymentHandler(TALNORELPayment.ProcessPaymentResult processPaymentResult)
	{
		// A result counts as success only with no exception text and a non-empty transaction ID.
		// The values are stored first, and the S2CZyGetOrderId listener later sends these same
		// fields.
		if (string.IsNullOrEmpty(processPaymentResult.exception) && !string.IsNullOrEmpty(processPaymentResult.transactionID))
        {
			Debug.Log("ProcessPaymentHandler---if---1");

			Debug.Log("ProcessPaymentHandler---if---processPaymentResult.transactionID:" + processPaymentResult.transactionID + "---processPaymentResult.appPoints:" + processPaymentResult.appPoints);
			transactionID = processPaymentResult.transactionID;
			appPoints = processPaymentResult.appPoints;

            SendC2SCalsariaSaveTopupTransaction();
            Debug.Log("ProcessPaymentHandler---if---2");
        }
        else
        {
            Debug.Log("ProcessPaymentHandler---else---processPaymentResult.exception:" + processPaymentResult.exception);
        }
    }

    /// <summary>
    /// Sends the C2SCalsaria save topup transaction.
    /// </summary>
    private void SendC2SCalsariaSaveTopupTransaction()
    {
        C2SCalsariaSaveTopupTransaction msg = new C2SCalsariaSaveTopupTransaction();
        // Both fields come from the last successful ProcessPaymentHandler result.
        msg.transaction_code = transactionID;
        msg.add_point = appPoints;
        Messenger<C2SCalsariaSaveTopupTransaction>.Invoke(ClientNetEvent.C2SCalsariaSaveTopupTransaction.ToString(), msg);
    }

		#endregion

    /// <summary>
    /// 根据VIP等级获取头像框碎片名称
    /// </summary>
    /// <param name="vipLevel"></param>
    /// <returns></returns>
    private string GetDebrisNameByVipLevel(int vipLevel)
    {
        string debrisName = string.Empty;
        // Scans every head-frame row. When several rows share the level, the last match wins; with
        // no match, the result stays empty.
        foreach (PlayerHeadFrameModel pfModel in CTable<int, PlayerHeadFrameModel, PlayerHeadFrameList>.list)
        {
            if (pfModel.vip == vipLevel)
            {
                debrisName = pfModel.debris_name;
            }
        }
        return debrisName;
    }
}

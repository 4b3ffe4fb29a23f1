/*
 * Runs a rune fusion panel where the player picks a target quality, fills fusion frames with bag
 * runes of that quality, can spend blessing potions to raise the success rate, and sends a combine
 * request. Clicks on the quality labels, tabs, rune list entries and frames update the shared
 * selection state: SelectItemboxlist, UsePotionlist, PotionSuccess_Rata, nFusionRuneQuality and
 * onclickPos. FusionSuccess_Rate turns that state into the progress bar, the required rune count
 * and the coin cost. A server fusion reply clears the frames and pending potions, then rebuilds
 * the rune list for the active tab. OnEnable builds the UI and subscribes to server events, and
 * OnDisable must undo both.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.question;
using game.module.equip;
using System;

/// <summary>
/// 熔合面板
/// </summary>
public class FusionContent : MonoBehaviour {

	/// <summary>
	/// Anchor for the fusion success effect. AddEffect parents the effect to this transform's
	/// parent at this transform's local position.
	/// </summary>
	public Transform goeffect;
	
	public TabMenu tabmenu;
	public UISprite spr_bg;
	public UIScrollView scrollview;
	public UIGrid grid;
	public UILabel green;		//绿色符文
	public UILabel blue;		//蓝色符文
	public UILabel Purple;		//紫色符文
	public UISprite spr_Specular;		//品质选择的高光
	public UILabel lab_tips;
	public RuneDataItem runedata;		//符文数据单个item类为RuneDataItem
	public RuneAwardPanle runeaward;		//奖励面板
	public UISlider Sli_FinishProgress;		//概率条
	public UILabel FinishText;		//进度条上的文字
	public UILabel lab_NeedMoney;		//需要金币
	
	public UIButton btn_Fusion;	//按钮熔合
	public UILabel btn_time;	//倒计时
	public UISprite spr_Center;		//显示中间的容器
	public GameObject Effect_UI_Piececombine;		//熔合成功特效
	
	public UIGrid RunePotionGrid;	//符文祝福药水
	public UIButton btn_buy;		//购买符文祝福
	public UILabel lab_btntext;		//按钮上的文字 
	public BuyPotionPanel buyPotion;	//购买祝福药水面板
	
	/// <summary>
	/// Per-mille bonus: FusionSuccess_Rate divides it by 1000. Setting it does not refresh the bar
	/// until FusionSuccess_Rate runs again.
	/// </summary>
	public int AddSuccess_Rate {
		get {
			return nAddSuccess_rate;
		}
		set {
			nAddSuccess_rate = value;
		}
	}
	
	/// <summary>
	/// Tab index last passed to CreateMaterial or RefreshRune.
	/// </summary>
	private int _index;
	
	/// <summary>
	/// 0 is green, 1 is blue and 2 is purple, as set by LabOnClick_Handler. The RuneCombine table
	/// row and the request's target_quality are both this value plus one.
	/// </summary>
	private int nFusionRuneQuality = 0;		//背包里的数据的品质（Runedata）
	
	/// <summary>
	/// Holds 2 only until FusionSuccess_Rate replaces it with the table row's number. Fusion is
	/// refused while fewer frames than this are filled.
	/// </summary>
	private int nFusionNeedRune = 2;		//需要的符文材料的数量
	
	/// <summary>
	/// One ItemBox per FusionFrameList slot, at the same index; each box's mId stores that index.
	/// </summary>
	private List<ItemBox> FusionFrame = new List<ItemBox>();		//熔合框
	public List<Transform> FusionFrameList = new List<Transform>();
	
	/// <summary>
	/// Shared scratch list holding whichever bag filter ran last, potions or runes.
	/// SetSelectedTabMenu reads its Count right after CreateMaterial to decide whether to show the
	/// empty-list tip.
	/// </summary>
	private List<ProtoItemInfo> infoList = new List<ProtoItemInfo>();
	
	/// <summary>
	/// Rune list entries instantiated under grid. HideAllItemBox destroys or hides them.
	/// </summary>
	private List<RuneDataItem> _itemBoxList = new List<RuneDataItem>();
	private int nTabmenuIndex = 0;		//tab标签号
	public GameObject Greenbar;		//绿色分支
	public GameObject Bluebar;		//蓝色分支
	/// <summary>
	/// Index of the selected fusion frame, or -1 when none is selected. It decides which frame the
	/// next rune click fills.
	/// </summary>
	private int onclickPos = -1;
	
	private ItemBox lastItembox;			//上一个转换符文框中的数据
	private bool isSelected = false;
	/// <summary>
	/// Set when SetSelectItemBox hands back an occupied frame. RuneOnClickHandler then returns that
	/// frame's old rune to the list. It stays set until DestroyRuneitembox clears it.
	/// </summary>
	private ItemBox ReplaceItembox;		//需要替换的符文框中的数据
	/// <summary>
	/// Filled frames, never more than nFusionNeedRune of them. Their ProtoItemInfo objects become
	/// the rune_item list of the fusion request.
	/// </summary>
	private List<ItemBox> SelectItemboxlist = new List<ItemBox>();				//符文选择框返回
	
	private ItemBox lastpotionitembox;		//上一个被选择的符文祝福
	/// <summary>
	/// One entry per potion use, so the same slot box can appear several times. Each entry adds
	/// that potion's value to PotionSuccess_Rata.
	/// </summary>
	private List<ItemBox> UsePotionlist = new List<ItemBox>();			//选择的符文祝福容器
	
	private ItemBox SelectPotion;		//当前选择的祝福
	
	/*符文祝福计算变量*/
	private float fsuccess_rate = 0;		//成功概率
	/// <summary>
	/// Fraction from 0 to 1 summed from the used potions' value/1000. It is reset to 0 whenever
	/// UsePotionlist is cleared outside the send path.
	/// </summary>
	private float PotionSuccess_Rata = 0;	//符文祝福提升的概率
	private int nAddSuccess_rate = 0;		//通过消耗使用符文药水添加的概率
	
	/// <summary>
	/// Server time truncated to an integer and compared against 1800-unit boundaries.
	/// </summary>
	private int currentTime = 0;			//当前服务器时间
	private int lastTime = 0;				//30分钟倒计时
	private System.DateTime cutime;			//计时
	/// <summary>
	/// True when a rate refresh request is due on the current boundary.
	/// </summary>
	private bool isRefreshSuccess = false;	
	
	private List<GameObject> m_pEffectList = new List<GameObject>();
	/// <summary>
	/// -1 means no refresh was sent for the current boundary and 0 means one was sent. This stops
	/// repeated sends while several FixedUpdate calls land in the same boundary value.
	/// </summary>
	private int num = -1;
	
	/// <summary>
	/// Handlers are assigned with "=", so re-enabling replaces them instead of stacking them. Each
	/// AddEvent here is paired with a RemoveEvent in OnDisable.
	/// </summary>
	private void OnEnable()
	{
		//初始化ui
		InitUI();
		
		/*熔合物质添加事件*/
		UIEventListener.Get(green.gameObject).onClick = LabOnClick_Handler;
		UIEventListener.Get(blue.gameObject).onClick = LabOnClick_Handler;
		UIEventListener.Get(Purple.gameObject).onClick = LabOnClick_Handler;
		
		/*按钮添加事件*/
		UIEventListener.Get(btn_Fusion.gameObject).onClick = Btnrh_OnClickHandler;
		UIEventListener.Get(btn_buy.gameObject).onClick = DefaultBtn_buyHandler;
		
		/*消息接收*/
		MessageDispatcher.AddEvent(ServerNetEvent.S2CRuneCombie,ReceiveS2CRuneCombie);		//符文熔合返回
		MessageDispatcher.AddEvent(ServerNetEvent.PushItemChange,ReceivePushItemChange);
		MessageDispatcher.AddEvent(ServerNetEvent.S2CBuyItem,ReceiveS2CBuyItem);
	}
	
	/// <summary>
	/// Destroys the rune list entries, empties the frames, unsubscribes, returns pending potions to
	/// their counts and clears the center result.
	/// </summary>
	private void OnDisable(){
		HideAllItemBox(true);
		DestroyRuneitembox();
		MessageDispatcher.RemoveEvent(ServerNetEvent.S2CRuneCombie,ReceiveS2CRuneCombie);
		MessageDispatcher.RemoveEvent(ServerNetEvent.PushItemChange,ReceivePushItemChange);
		MessageDispatcher.RemoveEvent(ServerNetEvent.S2CBuyItem,ReceiveS2CBuyItem);
		ClearUsePotion();
		DestroyCenterItembox();
	}
	
	/// <summary>
	/// 初始化符文熔炼的各个标签、按钮、滚动模板等
	/// </summary>
	void InitUI()
	{
		// Four tab labels, with SetSelectedTabMenu as the callback and tab 0 selected first.
		tabmenu.InitUI(PartType.Enhance,0,new string[]{Locallanguage.Get("sy_tower_11"),Locallanguage.Get("sy_fw_03"),Locallanguage.Get("sy_fm_09"),Locallanguage.Get("hero_type_1")},SetSelectedTabMenu,null, 0);//tab类型的初始化
		SetRunebackitemOnclick();		//设置转换熔合框的点击事件
		FusionSuccess_Rate();		//符文融合以及符文祝福概率计算
		CreateRunePotion();			//创建符文药水
		lab_btntext.text = "使用";
	}
	
	//倒计时更新
	void FixedUpdate(){
		
		// Goes through a string round-trip, so a serverTime that does not print as an integer
		// makes int.Parse throw.
		currentTime = int.Parse(SingletonUnity<GameManager>.Instance.serverTime.ToString());
		
		// At an exact boundary the countdown shows zero and a refresh is flagged, but only if num
		// shows none was sent yet.
		if(currentTime % 1800 == 0){
			lastTime = 0;
			if(!isRefreshSuccess && num == -1)
			{
				isRefreshSuccess = true;
			}
		}else{
			num = -1;
			// Example: currentTime 3700 gives 3700 % 1800 = 100, so lastTime is 1700. Leaving the
			// boundary also re-arms num for the next one.
			lastTime  = 1800 - currentTime % 1800;
			if(isRefreshSuccess){
				isRefreshSuccess = false;
			}
		}
			
		// Sends an empty C2SRuneCombineRate, then sets num to 0 so later ticks in the same
		// boundary send nothing.
		if(isRefreshSuccess){
			C2SRuneCombineRate sendmessage = new C2SRuneCombineRate();
			Messenger<C2SRuneCombineRate>.Invoke(ClientNetEvent.C2SRuneCombineRate.ToString(),sendmessage);
			isRefreshSuccess = false;
			num = 0;
		}
		btn_time.text = CFTools.GetFormatTime(lastTime,":");
	}
	
	/// <summary>
	/// 接收背包物品变化的回调
	/// </summary>
	private void ReceivePushItemChange(object obj){
		// After any bag change, the buy panel closes and pending potion uses are dropped without
		// being counted back. The rate is recomputed and the potion row is rebuilt from the bag.
		buyPotion.CloseTween(1.000000f, 1.000000f,0.25f,0.000000f);
		UsePotionlist.Clear();
		PotionSuccess_Rata = 0f;
		FusionSuccess_Rate();
		CreateRunePotion();
	}
	
	// 符文药水购买成功返回的Callback
	
	private void ReceiveS2CBuyItem(object obj)
	{
		Singleton<SystemTipsManager>.Instance.FloatTip("购买成功");
		
		// Puts the button back to the "select a potion first" handler after a purchase.
		UIEventListener.Get(this.btn_buy.gameObject).onClick=this.DefaultBtn_buyHandler;
		string itemName=Locallanguage.Get(CTable<int,ItemsModel, ItemsList>.Find(this.SelectPotion.ProtoItemInfo.template_id).name); 
		OthersModel rateData=CTable<int, OthersModel, OthersList>.Find(1713);
		
		ItemsModel id=CTable<int, ItemsModel, ItemsList>.Find(SelectPotion.ProtoItemInfo.template_id);
		string priceQuality=rateData.value;
		// The price is the '|'-separated field indexed by the potion's quality, so a quality-1
		// potion reads the second field. The quantity comes from parsing the buy panel's input
		// text, and a non-numeric input throws.
		string[] _priceQuality=priceQuality.Split(new char[]{'|'});
		int itemPrice=int.Parse(_priceQuality[id.quality]);
		
		Singleton<TalkingDatamanager>.Instance.BuyItem(itemName, int.Parse(this.buyPotion.input_num.value), itemPrice, 0); 
	
	}
	//清扫使用槽内的符文药水
	void ClearUsePotion()
	{
		// For each pending use, adds one to the count of the matching bag entry, so three uses of
		// one potion add 3. Afterwards the uses are dropped, the bonus is zeroed and the potion
		// row is rebuilt.
		if(UsePotionlist.Count <= 0){
			return;
		}
		infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
			ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
			ItemType type = (ItemType)(itemdata.items.type);
			if(type == ItemType.RunePotion){
				return true;
			}
			return false;
		});
		for(int i = 0; i < UsePotionlist.Count; i++){
			for(int j = 0; j < infoList.Count; j++){
				if(UsePotionlist[i].ProtoItemInfo.template_id == infoList[j].template_id){
					infoList[j].count++;
					break;
				}
			}
		}
		UsePotionlist.Clear();
		PotionSuccess_Rata = 0;
		CreateRunePotion();
		UIEventListener.Get(this.btn_buy.gameObject).onClick=this.DefaultBtn_buyHandler;
	}
	
	/// <summary>
	/// 获取符文提升概率
	/// </summary>
	public void FusionSuccess_Rate(){
		
		// Green (0) reads row 1. The row supplies the rune count, base rate and coin cost for
		// fusing into the next quality.
		RuneCombineModel data = CTable<int,RuneCombineModel,RuneCombineList>.Find(nFusionRuneQuality + 1);		//先取得指定的品质数据
		nFusionNeedRune = data.number;		//需求的符文数
		// The base rate is stored per mille, so 600 becomes 0.6.
		fsuccess_rate = data.base_success_rate / 1000f;		//符文基础提升概率
		
		fsuccess_rate += PotionSuccess_Rata;				//加上药水的概率
		fsuccess_rate += nAddSuccess_rate / 1000f;		//加上直接使用药品的概率
		// Example: a base of 0.6 plus 0.5 from potions gives 1.1, which is clamped to 1 and shown
		// as 100%.
		if(fsuccess_rate >= 1){				//当大于等于1即概率100% 不能超出100%
			fsuccess_rate = 1;
		}
		Sli_FinishProgress.value = fsuccess_rate;		//滑动条基础
		// The cast truncates, so 0.755 shows as 75%.
		FinishText.text = "成功概率" + (int)(fsuccess_rate * 100) + "%";
		lab_NeedMoney.text = data.coins.ToString();				//需求金币
	}
	
	/// <summary>
	/// Installed whenever no potion is selected or pending uses were reset; it only shows a tip.
	/// </summary>
	private void DefaultBtn_buyHandler(GameObject target)
	{
		if(null == target){
			return;
		}
		
		Singleton<SystemTipsManager>.Instance.FloatTip("请选择需要使用的祝福药水~");
	}
	
	/// <summary>
	/// Zero or fewer in stock makes the shared button a Buy button; otherwise it becomes a Use
	/// button.
	/// </summary>
	private void SetPotionBuyOrUse(ProtoItemInfo iteminfo)
	{
		if(iteminfo.count <= 0){
			UIEventListener.Get(btn_buy.gameObject).onClick = Btn_buyOnclick_Handler;
			lab_btntext.text = "购买";
		}else{
			UIEventListener.Get(btn_buy.gameObject).onClick = Btn_UseOnclick_Handler;
			lab_btntext.text = "使用";
		}
	}
	//购买按钮回调
	private void Btn_buyOnclick_Handler(GameObject target)
	{
		// Opens the buy panel for SelectPotion. PotionOnClick_Handler sets SelectPotion before
		// this handler can be installed.
		if(target == null){
			return;
		}
		if(null == buyPotion){
			return;
		}
		
		buyPotion.gameObject.SetActive(true);
		
		buyPotion.OpenTween(0f, 1f, 0.25f, 0f);
		
		buyPotion.ChangeData(SelectPotion.ProtoItemInfo);
	
	}
	//使用按钮回调
	private void Btn_UseOnclick_Handler(GameObject target)
	{
		if(target == null){
			return;
		}
		// Further potions are refused once the rate is clamped at 100%.
		if(fsuccess_rate >= 1){
			Singleton<SystemTipsManager>.Instance.FloatTip("成功率已爆表");
			return;
		}
		if(null != SelectPotion){
			UsePotionlist.Add(SelectPotion);
		}
		
                ItemsModel data = CTable<int, ItemsModel,ItemsList>.Find(SelectPotion.ProtoItemInfo.template_id);
		
		// The item value is per mille, so 50 adds 0.05 to the potion bonus.
		PotionSuccess_Rata += data.value / 1000f;
		FusionSuccess_Rate();
		// Only the displayed count drops here. The circle is shown as the remove control, and at
		// zero the slot is masked and the button switches to Buy.
		SelectPotion.ProtoItemInfo.count -= 1;
		SelectPotion.ChangeData(SelectPotion.ProtoItemInfo, GridItemNumType.Custom);
		SelectPotion.SetSelected(true, true);
		SelectPotion.Spr_Circle.gameObject.SetActive(true);
		if(SelectPotion.ProtoItemInfo.count <= 0){
			SelectPotion.Spr_Mask.gameObject.SetActive(true);
			SetPotionBuyOrUse(SelectPotion.ProtoItemInfo);
		}	
	}
	/// <summary>
	/// 符文熔合(熔炼)界面，下方左侧的符文增幅的创建
	/// </summary>
	private void CreateRunePotion()
	{
		// Rebuilds exactly three potion slots for consecutive template ids starting at 11160001. A
		// slot shows the bag entry with the same id, or a masked zero-count box if there is none.
		DestroyPotion();
		
		infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
			ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
			ItemType type = (ItemType)(itemdata.items.type);//拿到FanwenData再拿到item
			if(type == ItemType.RunePotion){
				return true;
			}
			return false;
		});
                
                infoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2) {
			ItemsModel L=CTable<int, ItemsModel, ItemsList>.Find(box1.template_id);
			ItemsModel R=CTable<int, ItemsModel, ItemsList>.Find(box2.template_id);
			return L.quality.CompareTo(R.quality);
		});
		
		if(RunePotionGrid == null){
			return;
		}
		ItemBox itembox =null;
		for(int i = 0; i < 3; i++){
			bool hasPotion = false;
			int id = 11160001 + i;
			itembox = Singleton<HudManager>.Instance.CreateItemBox(RunePotionGrid.transform, Vector3.zero, false);
			itembox.transform.localScale = Vector3.one;
			itembox.transform.localPosition = Vector3.zero;
			// A collider on the circle sprite makes it clickable as the "remove one use" control.
			// Its depth is raised above the mask so it stays visible and clickable on masked
			// slots.
			BoxCollider box = itembox.Spr_Circle.gameObject.AddComponent<BoxCollider>();
			box.center = new Vector3(2f, 2f, 0f);
			box.size = new Vector3(30f, 30f, 0f);
			UIEventListener.Get(itembox.Spr_Circle.gameObject).onClick = PotionCircle_Handler;
			itembox.Spr_Circle.spriteName = "jianhao";
			itembox.Spr_Circle.depth = itembox.Spr_Mask.depth + 1;
			if(infoList.Count <= 0){
				itembox.ChangeData(id, 0, GridItemNumType.Custom);
				itembox.Spr_Mask.gameObject.SetActive(true);
			}else{
				for(int j = 0; j < infoList.Count; j++){
					if(infoList[j].template_id == id){
						hasPotion = true;
						itembox.ChangeData(infoList[j], GridItemNumType.Custom);
						break;
					}
				}
				if(!hasPotion){
					itembox.ChangeData(id, 0, GridItemNumType.Custom);
					itembox.Spr_Mask.gameObject.SetActive(true);
				}
			}
			itembox.OnClickHandler = PotionOnClick_Handler;
		}
		//延迟0.06秒后，按照UIGrid的间隔重新排列所有新创建出来的符文药水
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, RunePotionGrid.Reposition);
	}
	
	/// <summary>
	/// Removes one use of the clicked slot's potion: it subtracts its rate, removes the first
	/// matching box reference, adds one back to the count and unmasks the slot. The circle is
	/// hidden once no pending use of that template remains.
	/// </summary>
	private void PotionCircle_Handler(GameObject target)
	{
		if(null == target){
			return;
		}
		if(UsePotionlist.Count <= 0){
			return;
		}
		ItemBox itembox = target.transform.parent.GetComponent<ItemBox>();
		if(CheckUsePotion(itembox)){
			ItemsModel data = CTable<int, ItemsModel, ItemsList>.Find(itembox.ProtoItemInfo.template_id);
			PotionSuccess_Rata -= data.value / 1000f;
			FusionSuccess_Rate();
			UsePotionlist.Remove(itembox);
			
			itembox.ProtoItemInfo.count +=1;
			itembox.Lab_Num.text = itembox.ProtoItemInfo.count.ToString();
			if(itembox.Spr_Mask.gameObject.activeSelf){
				itembox.Spr_Mask.gameObject.SetActive(false);
			}
		}
		if(!CheckUsePotion(itembox)){
			itembox.Spr_Circle.gameObject.SetActive(false);
		}
	}
	/// <summary>
	/// Matches by template id, not by box reference.
	/// </summary>
	private bool CheckUsePotion(ItemBox item)
	{
		bool result = false;
		for(int i = 0; i < UsePotionlist.Count; i++){
			if(item.ProtoItemInfo.template_id == UsePotionlist[i].ProtoItemInfo.template_id){
				result = true;
			}
		}
		return result;
	}
	/// <summary>
	/// Single selection: the previous potion is unhighlighted, and the new one decides whether the
	/// button buys or uses.
	/// </summary>
	private void PotionOnClick_Handler(ItemBox item)
	{
		if(null != lastpotionitembox){
			lastpotionitembox.SetSelected(false, false);
		}
		item.SetSelected(true, true);
		SelectPotion=item;
		lastpotionitembox = item;
		SetPotionBuyOrUse(item.ProtoItemInfo);
	}
	
	/// <summary>
	/// An existing effect is restarted with its timer reset to 3. If any list entry has been
	/// destroyed, the list is cleared and a new instance is made.
	/// </summary>
	private void AddEffect(Transform pos){
		if(m_pEffectList.Count > 0){
			for(int i = 0 ; i < m_pEffectList.Count ; i ++){
				if(null != m_pEffectList[i]){
					FXBase fx = m_pEffectList[i].GetComponent<FXBase>();
					fx.time = 3;
					fx.Reset();
				}else{
					m_pEffectList.Clear();
				}
			}
		}
		
		if(m_pEffectList.Count <= 0){
			GameObject obj = Instantiate(Effect_UI_Piececombine) as GameObject;
			obj.transform.parent = pos.parent;
			obj.transform.localScale = new Vector3(300f, 300f, 300f);
			obj.transform.localPosition = pos.localPosition;
			obj.AddComponent<ChangeChildrenRenderQ>();
			FXBase fx = obj.AddComponent<FXBase>();
			fx.time = 3;
			obj.SetActive(true);
			m_pEffectList.Add(obj);
		}
	}
	
	//符文熔合的回调
	private void ReceiveS2CRuneCombie(object obj){
		
		// On success, shows a tip, plays the effect and displays the new rune in the center.
		// Non-empty back_item opens the award panel with every returned item. Either way, the
		// frames, pending potions and bonus are reset and the list for the current tab is rebuilt.
		S2CRuneCombie data = obj as S2CRuneCombie;
		UIPanel panel = null;
		if(data.is_success == true)
		{
			panel =  Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_04")).GetComponent<UIPanel>();
			panel.renderQueue = UIPanel.RenderQueue.StartAt;
			// Puts the tip panel's render queue at a fixed start value.
			panel.startingRenderQueue = 8000;
			
			AddEffect(goeffect);
			ItemBox itembox = Singleton<HudManager>.Instance.CreateItemBox(spr_Center.transform, Vector3.zero, false);
			
			itembox.transform.localScale = Vector3.one;
			itembox.transform.localPosition = Vector3.zero;
			
			itembox.ChangeData(data.new_rune_id, 0, GridItemNumType.Custom);
		}
		
		if(data.back_item.Count > 0){
			panel =  Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_03")).GetComponent<UIPanel>();
			panel.renderQueue = UIPanel.RenderQueue.StartAt;
			panel.startingRenderQueue = 8000;
			runeaward.gameObject.SetActive(true);
			runeaward.OpenTween(0f, 1f, 0.25f, 0f);
			if(data.back_item.Count > 0){
				for(int i = 0; i < data.back_item.Count; i++){
					runeaward.ShowRuneAward(data.back_item[i]);
				}
			}
		}
		ClearitemboxSelect();
		DestroyRuneitembox();		//清空符文框中的符文
		
		UsePotionlist.Clear();
		PotionSuccess_Rata = 0;
		FusionSuccess_Rate();
		
		SetSelectedTabMenu(nTabmenuIndex);
		onclickPos = -1;

		UIEventListener.Get(btn_buy.gameObject).onClick = DefaultBtn_buyHandler;
	}
	
	/// <summary>
	/// 刷新滑动框内的可视位置，此位置需要在添加item时必须刷新。（使其归零！）
	/// </summary>
	void RefreshScrollview(){
		// Resets the list and pins the view to a fixed position with zero clip offset, so a
		// rebuilt list starts at its top.
		scrollview.ResetPosition();		//重置滑动框中的grid
		scrollview.transform.localPosition = new Vector3(-38f, 10f, 0f);
		scrollview.GetComponent<UIPanel>().clipOffset = new Vector2(0f, 0f);
	}
	
	/// <summary>
	///符文转换框中的图片的设置 
	/// </summary>
	void SetRunebackitemOnclick(){
		if(FusionFrameList.Count > 0){
			for(int i = 0; i < FusionFrameList.Count; i++){
				// Stops at the first frame that already has a child. Later enables therefore skip
				// creation and do not add duplicates to FusionFrame.
				if(FusionFrameList[i].childCount > 0){		//是否已有子物体(这里防止重复创建符文框)
					break;
				}else{
					ItemBox itembox = Singleton<HudManager>.Instance.CreateItemBox(FusionFrameList[i], Vector3.zero, false);		//创建符文框
					itembox.OnClickHandler = SelectRune_OnClickHandler;
					// mId is the frame index that onclickPos later holds.
					itembox.mId = i;
					SetNullItembox(itembox);		//清空符文框
					FusionFrame.Add(itembox);
					
					if(i == 0){
						/*给第一个符文框命名，供引导使用*/
						Singleton<NameManager>.Instance.SetName(itembox.gameObject, "fusionframe");
					}
				}
			}
		}
	}
	/// <summary>
	/// 删除SpriteCenter容器下的Item
	/// </summary>
	private void DestroyCenterItembox(){
		if(null == spr_Center){
			return;
		}
		if(spr_Center.transform.childCount <= 0){
			return;
		}
		// Destroy is deferred, so childCount does not shrink during the loop and every child is
		// visited.
		for(int i = 0; i < spr_Center.transform.childCount; i++){
			Destroy(spr_Center.transform.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// 选择符文框中的符文
	/// </summary>
	private void SelectRune_OnClickHandler(ItemBox itembox)
	{
		
		if(null != itembox){
			DestroyCenterItembox();	//删除中间容器内的物品
			if(null != lastItembox){		//判断是否上一个选择不为空
				lastItembox.SetSelected(false, false);		//选择符文框的视觉效果
			}
			if(lastItembox != itembox){
				itembox.SetSelected(true, true);
				lastItembox = itembox;
				onclickPos = itembox.mId;
			}else{
				lastItembox = null;
				onclickPos = -1;
			}
			Singleton<ModuleGuideManager>.Instance.JudgeClick(itembox.gameObject);		//引导点击判断
		}
	}
	
	/// <summary>
	/// 熔合符文按钮回调
	/// </summary>
	private void Btnrh_OnClickHandler(GameObject target)
	{
		RuneCombineModel data = CTable<int, RuneCombineModel, RuneCombineList>.Find(nFusionRuneQuality + 1);
		if(target == null){
			return;
		}
		// Not enough filled frames, then not enough gold, each stop with a tip before anything is
		// sent.
		if(SelectItemboxlist.Count < nFusionNeedRune){
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_02"));		//语言配置表
			return;
		}
		if(NetData.mPlayerData.mGold < data.coins){
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("405"));		//语言配置表
			return;
		}
		bool hasadd = false;
		C2SRuneCombie sendmessage = new C2SRuneCombie();
		sendmessage.target_quality = nFusionRuneQuality + 1;
		// Groups the frames by template id. The first box of each id is added itself with its
		// count overwritten to 1, and each later one increments it. Example: frames holding A, A,
		// B give rune_item [A:2, B:1].
		for(int i = 0; i < SelectItemboxlist.Count; i++){
			hasadd = false;
			if(sendmessage.rune_item.Count > 0)
			{
				for(int j = 0; j < sendmessage.rune_item.Count; j++){
					if(SelectItemboxlist[i].ProtoItemInfo.template_id == sendmessage.rune_item[j].template_id){
						hasadd = true;
						sendmessage.rune_item[j].count++;
						break;
					}
				}
				if(!hasadd){
					SelectItemboxlist[i].ProtoItemInfo.count = 1;
					sendmessage.rune_item.Add(SelectItemboxlist[i].ProtoItemInfo);
				}
			}else{
				SelectItemboxlist[i].ProtoItemInfo.count = 1;
				sendmessage.rune_item.Add(SelectItemboxlist[i].ProtoItemInfo);
			}
		}
		// Pending potions are grouped the same way, which also overwrites the count on each slot's
		// ProtoItemInfo.
		for(int i = 0; i < UsePotionlist.Count; i++){
			hasadd = false;
			if(sendmessage.bless_item.Count > 0){
				for(int j = 0; j < sendmessage.bless_item.Count; j++){
					if(UsePotionlist[i].ProtoItemInfo.template_id == sendmessage.bless_item[j].template_id){
						hasadd = true;
						sendmessage.bless_item[j].count++;
						break;
					}
				}
				if(!hasadd){
					UsePotionlist[i].ProtoItemInfo.count = 1;
					sendmessage.bless_item.Add(UsePotionlist[i].ProtoItemInfo);
				}
			}else{
				UsePotionlist[i].ProtoItemInfo.count = 1;
				sendmessage.bless_item.Add(UsePotionlist[i].ProtoItemInfo);
			}
		}
		// Pending uses are cleared before sending. PotionSuccess_Rata stays until the fusion reply
		// resets it.
		UsePotionlist.Clear();
		Messenger<C2SRuneCombie>.Invoke(ClientNetEvent.C2SRuneCombie.ToString(),sendmessage);
	}
	
	/// <summary>
	/// 绿色蓝色紫色符文的选择回调
	/// </summary>
	private void LabOnClick_Handler(GameObject target)
	{
		if(null != target){
			iTween.MoveTo(spr_Specular.gameObject, iTween.Hash(
				"position", target.transform.position,			//将符文高光移到指定位置
				"islocal", false,
				"time", 0.5f,
				"easetype", iTween.EaseType.easeOutCirc,
				"oncompletetarget", spr_Specular.gameObject
			));
			/*设置绿色为0*/
			if(target.Equals(green.gameObject)){
				nFusionRuneQuality = 0;
				Greenbar.gameObject.SetActive(true);
				Bluebar.gameObject.SetActive(false);
			}else if(target.Equals(blue.gameObject)){		/*设置蓝色*/
				nFusionRuneQuality = 1;
				Greenbar.gameObject.SetActive(false);
				Bluebar.gameObject.SetActive(true);
			}else if(target.Equals(Purple.gameObject)){		/*设置紫色*/
				nFusionRuneQuality = 2;
				Greenbar.gameObject.SetActive(true);
				Bluebar.gameObject.SetActive(true);
			}
			ClearitemboxSelect();
			DestroyRuneitembox();
			ClearUsePotion();
			DestroyCenterItembox();
			FusionSuccess_Rate();
			onclickPos = -1;
			SetSelectedTabMenu(nTabmenuIndex);
		}
	}
	
	/// <summary>
	/// 生成符文框中的材料
	/// </summary>
	private void CreateMaterial(int index)
	{
		_index = index;
		HideAllItemBox(true);	//删除body（ScrollView）下的grid下的所有符文的item
		// Tab 0 keeps every rune of the chosen quality. Tabs 1 to 3 also require the item's value
		// to equal the tab index. Any other index leaves infoList as it was.
		switch(index){
		case 0:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.quality == nFusionRuneQuality){
                                        //符文类型并且品质等于当前选择的品质
					return true;
				}
				return false;
			});
			break;
		case 1:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 1 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		case 2:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 2 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		case 3:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 3 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		default:
			break;
		}
		infoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2) {
			ItemsModel L=CTable<int, ItemsModel, ItemsList>.Find(box1.template_id);
			ItemsModel R=CTable<int, ItemsModel, ItemsList>.Find(box2.template_id);
			return -(L.quality.CompareTo(R.quality));
		});
		_itemBoxList.Clear();
		int num = 0;
		for(int i = 0; i < infoList.Count; i++){
			// The displayed count is the bag count minus the frames holding the same template.
			// Example: bag count 3 with two frames holding it shows 1.
			num = infoList[i].count;
			if(SelectItemboxlist.Count >=0)
			{
				for(int j = 0;j<SelectItemboxlist.Count;j++){
					if(infoList[i].template_id == SelectItemboxlist[j].ProtoItemInfo.template_id){
						num--;
					}
				}
			}
			// Bag entries with zero count get no list entry. An entry whose box count reads zero
			// or less is masked and loses its click handler so it cannot be placed.
			if(infoList[i].count > 0){
				RuneDataItem item = Instantiate(runedata) as RuneDataItem;//复制符文模板
				item.transform.parent = grid.transform;
				item.transform.localScale = Vector3.one;
				item.transform.localPosition = Vector3.zero;
				item.gameObject.SetActive(true);
				item.OnClickHandler = RuneOnClickHandler;
				item.ChangeData(infoList[i], num);
				_itemBoxList.Add(item);
				if(item.Itembox.ProtoItemInfo.count <= 0){
					item.Itembox.Spr_Mask.gameObject.SetActive(true);	//开启蒙板  防止物体点击
					item.OnClickHandler = null;
				}
			}
		}
                
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
		RefreshScrollview();
	}
	
	/// <summary>
	/// 刷新符文框中的符文
	/// </summary>
	private void RefreshRune(int index)
	{
		_index= index;
		switch(index){
		case 0:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		case 1:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 1 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		case 2:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 2 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		case 3:
			infoList = NetData.mPlayerData.list_Bags.FindAll(delegate(ProtoItemInfo A){
				ItemsTableData itemdata = Singleton<ItemsCore>.Instance.GetData(A.template_id);
				ItemType type = (ItemType)itemdata.items.type;
				if(type == ItemType.Rune && itemdata.items.value == 3 && itemdata.items.quality == nFusionRuneQuality){
					return true;
				}
				return false;
			});
			break;
		default:
			break;
		}
		infoList.Sort(delegate(ProtoItemInfo box1, ProtoItemInfo box2) {
			ItemsModel L=CTable<int, ItemsModel, ItemsList>.Find(box1.template_id);
			ItemsModel R=CTable<int, ItemsModel, ItemsList>.Find(box2.template_id);
			return -(L.quality.CompareTo(R.quality));
		});	
		int num = 0;
		for(int i = 0 ; i < infoList.Count; i++){
			RuneDataItem item = grid.GetChild(num).GetComponent<RuneDataItem>();
			if(item == null){
				break;
			}
			item.ChangeData(infoList[i], infoList[i].count);
			if(item.Itembox.ProtoItemInfo.count <= 0){		//当一个种类的数量为0时，在origin items中的数量就可能会大与materials中的数量  这里要删除一个
				_itemBoxList.Remove(item);
				Destroy(item.gameObject);
			}else{
				num++;
			}
		}
		SingletonUnity<TimerAction>.Instance.DoAction(0.06f, grid.Reposition);
		RefreshScrollview();
	}
	/// <summary>
	/// 每选择一个符文要判断一下
	/// </summary>
	private ItemBox SetSelectItemBox()
	{
		ItemBox result = null;
		if(FusionFrame.Count <= 0){
			return null;
		}
		if(SelectItemboxlist.Count >= nFusionNeedRune){ 	//符文栏数量是否满
			if(onclickPos != -1){				//这里是选择已有符文框的条件 onclickpos
				for(int i = 0;i < FusionFrameList[onclickPos].childCount;i++){
					ReplaceItembox = FusionFrame[onclickPos];
					SelectItemboxlist.Remove(ReplaceItembox);
					result = FusionFrame[onclickPos];
					return result;
				}
			}else{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_01"));
				return null;
			}
		}else{								//此处是选择未满时的操作
			if(onclickPos != -1){
				if(FusionFrameList[onclickPos].childCount > 0){
					for(int i = 0; i < FusionFrameList[onclickPos].childCount; i++){
						ReplaceItembox = FusionFrame[onclickPos];
						SelectItemboxlist.Remove(ReplaceItembox);
						result = FusionFrame[onclickPos];
						return result;
					}
				}else{
					result = FusionFrame[onclickPos];
				}
			}else{
				Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("sy_rh_05"));
			}
		}
		return result;
	}
	
	/// <summary>
	/// 将被替换的符文在符文列表中的数量加回1
	/// </summary>
	private void RefreshRuneData(int temple_id)
	{
		if(grid.transform.childCount <= 0){		//判断符文的孩子容器是否是0  是返回
			return;
		}
		RuneDataItem item;
		for(int i = 0; i < grid.transform.childCount; i++){
			item = grid.GetChild(i).GetComponent<RuneDataItem>();
			if(item == null){
				return;
			}
			if(item.Itembox.ProtoItemInfo.template_id == temple_id && item.Itembox.ProtoItemInfo.count < 999){
				item.Itembox.ProtoItemInfo.count +=1;
				item.Itembox.Lab_Num.text = item.Itembox.ProtoItemInfo.count.ToString();
				if(item.Itembox.Spr_Mask.gameObject.activeSelf){
					item.OnClickHandler = RuneOnClickHandler;
					item.Itembox.Spr_Mask.gameObject.SetActive(false);
				}
				return;
			}
		}
	}
	/// <summary>
	/// An empty frame costs the clicked rune one from its list count. A frame holding a different
	/// rune, with a replacement pending, returns the old rune and charges the new one. Refilling a
	/// frame with the same rune changes no count. Example: frame 0 holds A and B is clicked, so A
	/// goes up by one, B goes down by one and frame 0 shows B.
	/// </summary>
	private void RuneOnClickHandler(RuneDataItem target)
	{
		if(null != target){
			DestroyCenterItembox();
			ItemBox itembox = null;
			itembox = SetSelectItemBox();
			if(null == itembox){
				return;
			}
			itembox.SetCanShowItemTip=true;
			itembox.transform.localScale = Vector3.one;
			itembox.transform.localPosition = Vector3.zero;
			if(null != itembox.ProtoItemInfo){
				if(target.Itembox.ProtoItemInfo.template_id != itembox.ProtoItemInfo.template_id)
				{
					if(null != ReplaceItembox){
						RefreshRuneData(ReplaceItembox.ProtoItemInfo.template_id);
						target.Itembox.ChangeData(target.Itembox.ProtoItemInfo.template_id, target.Itembox.ProtoItemInfo.count - 1, GridItemNumType.Custom);
					}
				}
			}else{
				target.Itembox.ChangeData(target.Itembox.ProtoItemInfo.template_id, target.Itembox.ProtoItemInfo.count - 1, GridItemNumType.Custom);
			}
			if(target.Itembox.ProtoItemInfo.count <= 0){
				target.OnClickHandler = null;
				target.Itembox.Spr_Mask.gameObject.SetActive(true);
			}
			// Frames always show their rune with a zero count in Custom mode.
			itembox.ChangeData(target.Itembox.ProtoItemInfo.template_id,0, GridItemNumType.Custom);
			itembox.SetSelected(true, true);
			// The list only grows while it has room, so a refilled frame removed by
			// SetSelectItemBox re-enters at the end.
			if(SelectItemboxlist.Count < nFusionNeedRune){
				SelectItemboxlist.Add(itembox);
			}
			Singleton<ModuleGuideManager>.Instance.JudgeClick(target.gameObject);
		}
	}
	
	/// <summary>
	/// 销毁符文药水item
	/// </summary>
	private void DestroyPotion()
	{
		if(null == RunePotionGrid){
			return;
		}
		if(RunePotionGrid.transform.childCount <= 0){
			return;
		}
		// Destroy is deferred, so every child is reached before childCount changes.
		for(int i = 0; i < RunePotionGrid.transform.childCount; i++){
			Destroy(RunePotionGrid.GetChild(i).gameObject);
		}
	}
	/// <summary>
	/// 销毁符文框中的符文
	/// </summary>
	private void DestroyRuneitembox(){
        for(int i = 0; i < SelectItemboxlist.Count; i++){
            SetNullItembox(SelectItemboxlist[i]);
        }
		ReplaceItembox = null;
        SelectItemboxlist.Clear();
    }
	/// <summary>
	/// With isDel the entries are destroyed and the list is emptied. Without it they are only
	/// deactivated and stay tracked.
	/// </summary>
	private void HideAllItemBox(bool isDel = false)
	{
		for(int i = 0; i < _itemBoxList.Count; i++ ){
			if(isDel)
			{
				Destroy(_itemBoxList[i].gameObject);
			}else{
				_itemBoxList[i].gameObject.SetActive(false);
			}
		}
		if(isDel)
		{
			_itemBoxList.Clear();
		}
	}
	
	/// <summary>
	/// Removes the highlight from every frame without touching their contents.
	/// </summary>
	private void ClearitemboxSelect()
	{
            if(FusionFrame.Count < 0)
            {
                return;
            }
            for(int i = 0; i < FusionFrame.Count; i++)
            {
                FusionFrame[i].SetSelected(false, false);
            }
	}
	
	
	/// <summary>
	/// Leaving ProtoItemInfo null is how RuneOnClickHandler recognises an empty frame. Tip,
	/// selection, mask, light and circle are all turned off so the frame looks blank.
	/// </summary>
	private void SetNullItembox(ItemBox item){
		ProtoItemInfo info = null;
		item.ChangeData(info, GridItemNumType.Custom);
		item.SetCanShowItemTip = false;
		item.SetSelected(false, false);
		item.Spr_Mask.gameObject.SetActive(false);
        item.Spr_Light.gameObject.SetActive(false);
        item.Spr_Circle.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tabs 0 to 3 rebuild the list and show the tip when the filter found nothing. Any other index
	/// only hides the tip, but it is still stored as the current tab.
	/// </summary>
	private void SetSelectedTabMenu(int index)
	{
		lab_tips.gameObject.SetActive(false);
		switch (index)
		{
		case 0:
			CreateMaterial(0);
			if(infoList.Count <= 0){
				lab_tips.gameObject.SetActive(true);
			}
			break;
		case 1:
			CreateMaterial(1);
			if(infoList.Count <= 0){
				lab_tips.gameObject.SetActive(true);
			}
			break;
		case 2:
			CreateMaterial(2);
			if(infoList.Count <= 0){
				lab_tips.gameObject.SetActive(true);
			}
			break;
		case 3:
			CreateMaterial(3);
			if(infoList.Count <= 0){
				lab_tips.gameObject.SetActive(true);
			}
			break;
		default:
			break;
		}
		nTabmenuIndex = index;
	}
}

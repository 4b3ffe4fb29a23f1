/*
 * Shows one shop item as a clickable grid cell. ChangeData must run first: it stores the store
 * message and shop type, applies the current discount, and builds or reuses the item box, name,
 * currency icon and price. A click on the cell or its item box goes to OnBuyItemHandler. That
 * handler checks whether the item is still for sale, whether the discount has changed and whether
 * the player has enough money, and only then passes the cell to OnBuyHandler. The price label's
 * color is updated again whenever player data changes while the cell is enabled.
 */
using UnityEngine;

public class ShopNormalGrid : MonoBehaviour {
	
	public UILabel Lab_Name;
	public UILabel Lab_Money;
	public UISprite Spr_Money;
	public Transform Obj_Purchased;
	
	public UILabel Lab_SoldOut;
	public UILabel Lab_SoldOutBg;
	
	public GameObject Obj_Discount;
	public UILabel Lab_Discount;
	
	public Callback<ShopNormalGrid> OnBuyHandler;
	public Callback OnResfreshShopDiscountHandler;
	
	/// <summary>
	/// Percentage of the base cost the player pays, so 100 means no discount. It stays 0 until
	/// UpdateDiscountStatus runs.
	/// </summary>
	int _Discount = 0;
	ItemBox _ItemBox;
	
	ItemsModel _moneyItem;
	
	game.module.question.ProtoItemInfo _protoItemInfo;
	game.module.store.StoreItemMsg _storeItemMsg;
	
	int _storeType;
	
	bool _canBuy;
	int _playerMoney;
	
	#region "Private"
	
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the price color updated only while the
	/// cell is enabled.
	/// </summary>
	void OnEnable() 
	{
		Messenger.AddListener(MainChannel.Get("PlayerDataChanged"),OnPlayerDataChangedHandler);
	}
	
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(gameObject).onClick = OnBuyItemHandler;
	}
	
	void OnDisable() 
	{
		Messenger.RemoveListener(MainChannel.Get("PlayerDataChanged"), OnPlayerDataChangedHandler);
	}
	
		
	public void ChangeData(game.module.store.StoreItemMsg storeItemMsg, int shopType)
	{
		_storeItemMsg = storeItemMsg;
		_storeType = shopType;
		
		// UpdateDiscountStatus reads the price from _storeItemMsg, so the store message must be
		// assigned before that call.
		_playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);
		
		UpdateDiscountStatus();
		
		_protoItemInfo = new game.module.question.ProtoItemInfo();
		_protoItemInfo.template_id = _storeItemMsg.item_id;
		_protoItemInfo.count = _storeItemMsg.item_cnt;
		
		// The item box is created only once, at a fixed offset, and later ChangeData calls reuse
		// it.
		if(_ItemBox == null)
		{
			_ItemBox = Singleton<HudManager>.Instance.CreateItemBox(this.transform,new Vector3(-96,0,0), false);
		}
		
		_ItemBox.OnClickHandler = OnItemBoxClickHandler;
		_ItemBox.ChangeData(_protoItemInfo, GridItemNumType.Custom);
		
		_ItemBox.SetCanUseTip(_storeItemMsg.is_sold == 0);

		Lab_Name.text = Locallanguage.Get(_ItemBox.ItemsTableData.items.name);
		
		_moneyItem = CTable<int, ItemsModel, ItemsList>.Find(_storeItemMsg.coin_type);
		
		Spr_Money.spriteName = _moneyItem.icon;
		
		Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
		
		if(_storeItemMsg.is_sold == 0){
			Obj_Purchased.gameObject.SetActive(false);
			_canBuy = true;
		}else{
			Obj_Purchased.gameObject.SetActive(true);
			_canBuy = false;
		}		
	}	
	
	void OnPlayerDataChangedHandler(){
		Refresh();
	}
	
	void Refresh(){
		Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
	}
	
	/// <summary>
	/// Reads the balance again on every call, so the color always follows the current balance: one
	/// color tag when the price is higher than the balance, another otherwise.
	/// </summary>
	string GetMoneyColor(int money)
	{
		_playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);
		
		if(money > _playerMoney){
			return "[f20000]" + money + "[-]";
		}else{
			return "[16E524]" + money + "[-]";
		}	
	}
	
	private void OnItemBoxClickHandler(ItemBox box)
	{
		OnBuyItemHandler(null);
	}
	
	void OnBuyItemHandler(GameObject button){
		
		if(!_canBuy) return;
		
		//检查折扣
		int newDiscount = Singleton<OperationalActivityCore>.Instance.GetDiscountByShopType(ShopType);
		
		if(newDiscount != _Discount){
			Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.Get("ac_702"), ResfreshShopDiscountHandler);
			return;
		}
		
		_playerMoney = GameAssistManager.GetMoney(_storeItemMsg.coin_type);
		
		
		if(GetResultDiscountMoney > _playerMoney)
		{
			//钻石不足
			if(_storeItemMsg.coin_type == 1001)
			{
				// The missing amount is measured against the player's diamond count, not against
				// _playerMoney.
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_base24", GetResultDiscountMoney - NetData.mPlayerData.mDiamond), GameAssistManager.DoAlertRechargeHandler,
				                                            Locallanguage.GetFormat("bu_008"), string.Empty);
			}else
			{
				//货币不足
				Singleton<SystemTipsManager>.Instance.Alert(Locallanguage.GetFormat("sy_store22", Locallanguage.Get(_moneyItem.name)));
			}
			
			return;
		}
		
		if(OnBuyHandler != null)
		{
			OnBuyHandler(this);
		}
	}
	#endregion
	
	#region "Public"
	/// <summary>
	/// Marks the item as bought after a purchase, which blocks further clicks and turns off the
	/// item's use tip.
	/// </summary>
	public void SetGridBuy(){
		_canBuy = false;		
		Obj_Purchased.gameObject.SetActive(true);
		_ItemBox.SetCanUseTip(false);
	}
	
	public void UpdateDiscountStatus ()
	{
		_Discount = Singleton<OperationalActivityCore>.Instance.GetDiscountByShopType(ShopType);
		
		Obj_Discount.SetActive( _Discount < 100);
		// Shows the amount taken off; for example, _Discount 80 displays 20.
		Lab_Discount.text = Locallanguage.GetFormat("co_095", 100 - _Discount);
		Lab_Money.text = GetMoneyColor(GetResultDiscountMoney);
	}
	#endregion
	
	#region "Get Property"
	public int GetResultDiscountMoney{
		get{
			if(_storeItemMsg == null)
			{
				return 0;
			}
			
			float disccountMoney = (float)_storeItemMsg.item_cost * (float)_Discount / 100f;
			// Rounds up and never returns less than 1. For example, cost 150 at 80 gives 120, and
			// cost 3 at 10 gives 0.3, which becomes 1.
			return Mathf.Max(Mathf.CeilToInt(disccountMoney), 1);
		}
	}
	
	void ResfreshShopDiscountHandler(){
		if(OnResfreshShopDiscountHandler != null)
		{
			OnResfreshShopDiscountHandler();
		}
	}
	
	public game.module.store.StoreItemMsg StoreItemMsg{
		get{	return _storeItemMsg; }
	}
	
	public game.module.question.ProtoItemInfo ProtoItemInfo{
		get{return _ItemBox.ProtoItemInfo;}
	}
	
	public ItemsTableData ItemsTableData{
		get{return _ItemBox.ItemsTableData;}
	}
	
	public ShopType ShopType
	{
		get{
			return (ShopType)_storeType;
		}
	}
	#endregion
}

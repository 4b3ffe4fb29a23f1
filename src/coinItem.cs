/*
 * Shows one currency's icon and the player's balance for it. A plus button appears only for ids
 * 1000 and 1001.
 */
using UnityEngine;

public class CoinItem : MonoBehaviour 
{
	public delegate void coinItemDelegate(params object[] args);
	
	public UISprite plusBtn;
	public UISprite icon;
	public UILabel numLab;
	
	public coinItemDelegate OnRechargeHandler;
	
	private ItemsModel _moneyItem;
	private int _coinId;
	
	void Start () 
	{
	}
	
	void Update () {
		
	}
	
	void OnEnable()
	{
		// Because the handler is assigned rather than added, enabling the object again does not
		// add a second handler.
		UIEventListener.Get(plusBtn.gameObject).onClick = OnPlusClickHandler;
	}
	
	void OnDisable()
	{
		
	}
	
	public void ChangeData(int coinId)
	{
		_coinId = coinId;
		_moneyItem = CTable<int, ItemsModel, ItemsList>.Find(_coinId);
		icon.spriteName = _moneyItem.icon;
		
		if(_coinId == 1000 || _coinId == 1001)
		{
			plusBtn.gameObject.SetActive(true);
		}
		else 
		{
			plusBtn.gameObject.SetActive(false);
		}
		
		Refresh();
	}
	
	public void Refresh()
	{
		// With no player data yet, the label is cleared instead of showing a number.
		if(NetData.mPlayerData == null)
		{
			numLab.text = string.Empty;
			return;
		}
		
		int num = GameAssistManager.GetMoney(_coinId);
		numLab.text = num+string.Empty;
	}
	
	private void OnPlusClickHandler(GameObject button)
	{
		// For id 1001 a floating tip is shown and the recharge screen is not opened.
		if(_coinId == 1001)
		{
			Singleton<SystemTipsManager>.Instance.FloatTip(Locallanguage.Get("705"));
			return;
		}
		Singleton<GameStatus>.Instance.Go(PartType.Recharge) ;
	}
}

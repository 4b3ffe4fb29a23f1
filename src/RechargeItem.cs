/*
 * One product row in the recharge list. Init or InitIOS fills the name, icon, price and diamond
 * labels from a model and stores an optional click callback. The discount badge is hidden once the
 * player has recharged. Pressing the row's button runs the callback and then starts the platform
 * payment.
 */
using System;
using UnityEngine;

public class RechargeItem : MonoBehaviour {

	public string id = null;
	public UISprite iconSprite = null;
	public UILabel moneyLabel = null;
	public UILabel diamondLabel = null;
	public UIButton rechargeButton = null;
    public UILabel m_pname;
    public GameObject m_pDiscount;
    /// <summary>
    /// The panel sets nID to the row's index and sends nID + 1 as the product ID.
    /// </summary>
    public int nID = 0;
	
	public System.Action rechargeButtonOnClickHandler = null;
    public RechargeModel Rechargemodel { get; set; }
    public IosRechargeModel m_pIOSRechargeModel { get; set; }
    /// <summary>
    /// The panel sets this before Init, and only the first row is flagged.
    /// </summary>
    public bool IsYueKa { get; set; }

	void Start () 
	{
        EventDelegate.Add(rechargeButton.onClick, RechargeButtonOnClickHandler);
	}

    void OnEnable()
    {
        // Registered on enable and removed in OnDisable, so the row hears first-recharge updates while shown.
        Messenger.AddListener(MainChannel.Get("FirstRechargeMessage"), FirstRechargeHandler);
    }

    void OnDisable()
    {
        Messenger.RemoveListener(MainChannel.Get("FirstRechargeMessage"), FirstRechargeHandler);
    }

    void FirstRechargeHandler()
    {
        // Any nonzero is_recharge hides the badge here, while Init only checks for exactly 1.
        if (NetData.mPlayerData.is_recharge != 0)
        {
            m_pDiscount.gameObject.SetActive(false);
        }
    }

	private void RechargeButtonOnClickHandler()
    {
		if(this.rechargeButtonOnClickHandler != null)
        {
			// A null callback is skipped, and payment still starts.
			this.rechargeButtonOnClickHandler();
		}

        Debug.Log("Android---RechargeButtonOnClickHandler---id:" + id);
        // No product or id is passed to this payment call.
        TALNORELPayment.Instance.U2NProcessPayment();
	}

	public void Init(RechargeModel rechargeInfo, System.Action rechargeButtonOnClickHandler = null)
	{
        // The badge is hidden for a player who has recharged or for the "diamond.0" row. Nothing
        // here shows it again, so a reused row keeps it hidden.
        if (NetData.mPlayerData.is_recharge == 1 || rechargeInfo.id == "diamond.0")
        {
            m_pDiscount.gameObject.SetActive(false);
        }
		id = rechargeInfo.id;
        Rechargemodel = rechargeInfo; 
		
		m_pname.text = Locallanguage.Get(rechargeInfo.name);
		iconSprite.spriteName = rechargeInfo.spriteName;
		// MakePixelPerfect resizes the sprite to the new image's native size.
		iconSprite.MakePixelPerfect ();
		moneyLabel.text = "￥ " + rechargeInfo.money.ToString();
		diamondLabel.text = rechargeInfo.diamond.ToString();
        
		// 充值点击回调
		this.rechargeButtonOnClickHandler = rechargeButtonOnClickHandler;
	}
    public void InitIOS(IosRechargeModel rechargeInfo, System.Action rechargeButtonOnClickHandler = null)
    {
        if (NetData.mPlayerData.is_recharge == 1 || rechargeInfo.id ==1)
        {
            m_pDiscount.gameObject.SetActive(false);
        }
        m_pIOSRechargeModel = rechargeInfo;
        // The row with id 1 uses its name key as is. Other rows format the name with the price;
        // for example, money 30 fills {0} with 30.
        if (rechargeInfo.id == 1)
        {
            m_pname.text = Locallanguage.Get(rechargeInfo.name);
        }
        else
        {
            m_pname.text = Locallanguage.GetFormat(rechargeInfo.name,rechargeInfo.money);
        }
        
        iconSprite.spriteName = rechargeInfo.spriteName;
        iconSprite.MakePixelPerfect();
        moneyLabel.text = "￥ " + rechargeInfo.money.ToString();
        diamondLabel.text = rechargeInfo.diamond.ToString();

        // 充值点击回调
        this.rechargeButtonOnClickHandler = rechargeButtonOnClickHandler;
    }

	void OnDestroy () 
	{
	}
}

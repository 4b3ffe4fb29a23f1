/*
 * One emblem cell in the picker grid. ChangeData stores the id and order and loads the table row.
 * On enable, three delayed callbacks show the emblem sprite, its price coloured by affordability,
 * and an owned marker. Clicking selects the cell. Selection is tracked through SocietyCore.icon_id
 * and icon_order, and the previously selected cell is cleared through PayIconList.
 */
using UnityEngine;

public class GoIcon : MonoBehaviour
{
    public UISprite Spr_IconFree;
    public UISprite Spr_IconPay;

    public UISprite Spr_MoneyIcon;
    public UILabel Lbl_MoneyNeed;

    public UILabel lbl_Bought;

    public UISprite SelectedIcon;

    private bool _isSelected = false;

    /// <summary>
    /// _icon_order is one-based, so 0 in SocietyCore.icon_order means no selection.
    /// </summary>
    public int _icon_id = 0;
    public int _icon_order = 0;

    private GuildIconModel data; 

	// Use this for initialization
	void Start () 
    {
        UIEventListener.Get(this.gameObject).onClick = SprIcon_OnClickHandler;
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    void OnEnable()
    {
        // ChosenIcon activates a cell before calling ChangeData. The 0.05 s delay lets data be set
        // before these methods read it.
        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetLbl);

        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetLblInfo);

        SingletonUnity<TimerAction>.Instance.DoAction(0.05f, SetIconIsBought);
    }

    //获取icon——data
    public void ChangeData(int icon_id,int icon_order)//icon_id，选择几张icon中的某一张icon_order
    {
        _icon_id = icon_id;
        _icon_order = icon_order + 1;//这里加1只是为了后面判断不为0
        data = CTable<int, GuildIconModel, GuildIconList>.Find(_icon_id);
    }

    //设置是免费还是收费的icon
    private void SetLbl()
    {
        if (data.photo_collections == 1)
        {
            Spr_IconFree.gameObject.SetActive(true);
        }
        else
        {
            Spr_IconPay.gameObject.SetActive(true);
        }
    }

    //设置icon是否已购买、颜色的改变
    private void SetIconIsBought()
    {
        for (int i = 0; i < Singleton<SocietyCore>.Instance.s2CGuildIconList.guild_icon.Count; i++)
        {
            // Free emblems (obtain 0) are never marked as bought, even when they appear in the
            // owned list.
            if (_icon_id == Singleton<SocietyCore>.Instance.s2CGuildIconList.guild_icon[i] && data.obtain != 0 )
            {
                
                Lbl_MoneyNeed.gameObject.SetActive(false);
                Spr_MoneyIcon.gameObject.SetActive(false);
                lbl_Bought.gameObject.SetActive(true);
                if (data.photo_collections == 1)
                {
                   
                    Spr_IconFree.color = Color.white;
                }
                else
                {
                    Spr_IconPay.color = Color.white;
                }
            }
        }
    }
    
    //设置金钱、钻石、钱够不够以及icon是资源是那一种的icon
    private void SetLblInfo()
    {
        // Free emblems keep the prefab's price display. 1000 prices in gold and any other value
        // prices in diamonds, shown red when the balance is below money.
        if(data.obtain == 0)
        {
            
        }
        else if(data.obtain == 1000)
        {
            Spr_MoneyIcon.spriteName = "gold";
            Lbl_MoneyNeed.text = data.money.ToString();

           if (NetData.mPlayerData.mGold < data.money)
                {

                    Lbl_MoneyNeed.color = new Color(216 / 255f, 0, 0);
                
                }
                else
                {
                    Lbl_MoneyNeed.color = new Color(40 / 255f, 132 / 255f, 0);
                }
        }
        else
        {
            Spr_MoneyIcon.spriteName = "diamond";
            Lbl_MoneyNeed.text = data.money.ToString();
            if (NetData.mPlayerData.mDiamond < data.money)
                {
             
                    Lbl_MoneyNeed.color = new Color(216 / 255f, 0, 0);
                    
                }
                else
                {
                    Lbl_MoneyNeed.color = new Color(40 / 255f, 132 / 255f, 0);
                }
        }

        if (data.photo_collections == 1)
        {
            Spr_IconFree.spriteName = data.icon;
        }
        else
        {
            Spr_IconPay.spriteName = data.icon;
        }

    }

    private void SprIcon_OnClickHandler(GameObject Go)
    {
        // Clicking an already selected cell does nothing, so a cell cannot be deselected by
        // clicking it.
        if (!_isSelected)
        {
            SetSelected(true);
        }
    }

    public void SetSelected(bool isSelected)
    {
        _isSelected = isSelected;

        SelectedIcon.gameObject.SetActive(_isSelected);

        if (_isSelected)
        {
            // Deselects the previous cell by list position. For example, with order 3 selected,
            // clicking order 5 calls PayIconList[2].SetSelected(false), then records 5. Calling
            // with false only hides the highlight and leaves SocietyCore unchanged.
            if (Singleton<SocietyCore>.Instance.icon_order > 0 && Singleton<SocietyCore>.Instance.icon_order != _icon_order)
            {
                Singleton<SocietyCore>.Instance.PayIconList[Singleton<SocietyCore>.Instance.icon_order - 1].SetSelected(false);
            }

            Singleton<SocietyCore>.Instance.icon_id = _icon_id;
            Singleton<SocietyCore>.Instance.icon_order = _icon_order;
            
        }
    }
}

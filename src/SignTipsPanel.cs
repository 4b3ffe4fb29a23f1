/*
 * Shows a tip for one sign-in reward, either a hero or an item, with its name and a day line. The
 * instance property loads the tip prefab under UIManager's object on first access, and Awake also
 * records the copy that wakes, so callers reach the panel through instance. ShowTips activates the
 * panel, scales it up with a bounce, and fills one of two boxes that are created once and reused.
 */
using UnityEngine;
using System.Collections.Generic;
using Object = UnityEngine.Object;

/// <summary>
/// 按下大图标能拿到的物品说明
/// </summary>
public class SignTipsPanel : MonoBehaviour
{
    public UILabel description;
    public UILabel _whichDay;

    public Transform tra;

    private ItemBox _item;
    private HeroBox _hero;
    /// <summary>
    /// Holds the last copy that woke or was loaded by the getter.
    /// </summary>
    private static SignTipsPanel m_instance;

    public static SignTipsPanel instance
    {
        get 
	    {	
            if(m_instance == null)
            {
                GameObject asset = Resources.Load("UI/RewardPanel/Tips") as GameObject;
                GameObject ins = NGUITools.AddChild(UIManager.mInstance.gameObject, asset);
                m_instance = ins.GetComponent<SignTipsPanel>();
            }

            return m_instance;
	    }
    }

    void Awake()
    {
        m_instance = this;
    }

    public void ShowTips(SignModel data, int day)
    {
        m_instance.gameObject.SetActive(true);
        // Scales to 1.1 over 0.35 seconds with easeOutBounce, then sends OnScaleBigEnd to the
        // panel object.
        iTween.ScaleTo(m_instance.gameObject, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1.1f), "islocal", true, "time", 0.35f,
            "easetype", iTween.EaseType.easeOutBounce, "oncomplete", "OnScaleBigEnd", "oncompletetarget", m_instance.gameObject));

        string itemIdAndNum = data.item;
          
        // Both boxes share one position; after each call only one of them is active.
        if(_item == null)        //确保只添加一次
        {
            _item = Singleton<HudManager>.Instance.CreateItemBox(tra, Vector3.zero,false);
            _item.transform.localScale = new Vector3(0.98f,0.98f,0.98f);
            _item.transform.localPosition = new Vector3(-99f,5f,0);
        }
        if(_hero == null)
        {
            _hero = Singleton<HudManager>.Instance.CreateHeroBox(tra, Vector3.zero,false);
            _hero.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
            _hero.transform.localPosition = new Vector3(-99f,5f,0);
        }
        

        // An empty item string marks a hero reward whose id is parsed from data.hero; int.Parse
        // throws if that text is not a number.
        if (itemIdAndNum == string.Empty)      //是英雄
        {
            int id = int.Parse(data.hero);
            _hero.ChangeData(id, HeroGridType.Hero, 1);
            m_instance._hero.gameObject.SetActive(true);  //打开英雄头像
            _item.gameObject.SetActive(false);    //关闭物品头像  

            description.text = Singleton<PlayerCore>.Instance.heroConfigDic[id].heroModel.name_id;
            
        }
        else   //是物品
        {
            _hero.gameObject.SetActive(false);         //关闭英雄头像
            _item.gameObject.SetActive(true);              //打开物品头像
            // The item string is "id|count": entry 0 picks the item and entry 1 sets its shown
            // count.
            List<int> temp = CFTools.AddIntList(itemIdAndNum, '|');    
            _item.ChangeData(temp[0], temp[1], GridItemNumType.Custom);
            description.text = Locallanguage.Get(Singleton<ItemsCore>.Instance.GetData(temp[0]).items.name);
        }

        // The day is formatted into the localized award_04 text, the same key the panel uses for
        // its sign count.
        _whichDay.text = string.Format(Locallanguage.Get("award_04"),day);
    }
       
}

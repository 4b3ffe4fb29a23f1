/*
 * Shows one day's sign-in reward in a popup. SetData rebuilds a pair of boxes, one item box and
 * one hero box, at the same spot. It fills whichever box the SignModel calls for and shows a VIP
 * line when a level is required. Enabling the popup broadcasts CloseTips and wires the button.
 * Pressing the button only hides the popup, so the boxes stay until the next SetData clears them.
 */
using UnityEngine;

public class DayReward : MonoBehaviour {

    public UISprite bg;
    public UILabel itemDescription;
    public UISprite getBtn;
    public UILabel vipLable;
    private ItemBox _item;
    private HeroBox _hero;
    void Awake() {
        
    }

    void OnEnable() {
        Messenger.Invoke(AwardChannel.Get(AwardMsg.CloseTips));
        UIEventListener.Get(getBtn.gameObject).onClick = OnOk;
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    private void OnOk(GameObject target) {
        gameObject.SetActive(false);
    }

    public void SetData(SignModel data, int day) {
        clear();
        // Both boxes are made on every call and sit at the same position. Only one is left active
        // below, so the pair overlap but never show together.
        _item = Singleton<HudManager>.Instance.CreateItemBox(this.transform, new Vector3());
        _hero = Singleton<HudManager>.Instance.CreateHeroBox(this.transform, new Vector3());
        _item.transform.localScale = new Vector3(0.98f, 0.98f, 0.98f);
        _hero.transform.localScale = new Vector3(0.9f,0.9f,0.9f);
        _item.transform.localPosition = new Vector3(-157f, 45f, 0);
        _hero.transform.localPosition = new Vector3(-157f, 45f, 0);
        _item.SetDepth(20);
        _hero.SetDepth(20);
        string item = data.item; 
        // An empty item string means the reward is a hero. data.hero is then parsed as an int id,
        // so it must hold digits or int.Parse throws.
        if (item == string.Empty) {
            int id = int.Parse(data.hero);
            _hero.ChangeData(id, HeroGridType.Hero, 1);
            itemDescription.text = Singleton<PlayerCore>.Instance.FindHeroCore(id).heroModel.name_id;
            _hero.gameObject.SetActive(true);
            _item.gameObject.SetActive(false);
        } else {
            // The item string is split on '|' into ints and read as id, then count. For example,
            // "1001|5" gives id 1001 and a count of 5.
            System.Collections.Generic.List<int> temp = CFTools.AddIntList(data.item, '|');
            ItemsTableData data1 = Singleton<ItemsCore>.Instance.GetData(temp[0]);
            _item.ChangeData(data1.items.id, temp[1], GridItemNumType.Custom);
            itemDescription.text = Locallanguage.Get(data1.items.name);
            _hero.gameObject.SetActive(false);
            _item.gameObject.SetActive(true);
        }
        if (data.viplv > 0) {
            // The level is passed into the localized award_06 format after a colour hex prefix and
            // before a trailing dash. For example, viplv 3 gives "FF00003-".
            vipLable.text = string.Format(Locallanguage.Get("award_06"), "FF0000" + data.viplv + "-");
            vipLable.gameObject.SetActive(true);
        } else {
            vipLable.gameObject.SetActive(false);
        }
        
    }

    private void clear() {
        // Only _item is tested. SetData always creates the two boxes together, so a live _item
        // stands for both.
        if (_item) {
            NGUITools.Destroy(_item.gameObject);
            NGUITools.Destroy(_hero.gameObject);
        }
    }
}

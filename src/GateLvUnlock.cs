using UnityEngine;

public class GateLvUnlock : MonoBehaviour {
    public UILabel unLockLv;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    //设置等级
    public void setdate(int lv)
    {
        // The level number and the localized unlock text are placed on separate lines of the same
        // label.
        unLockLv.text = "Lv." + lv + "\n" + Locallanguage.Get("sy_lab_01");
    }
}

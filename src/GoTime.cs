using UnityEngine;

/// <summary>
/// One date marker in the guild log, with a vertical bar whose height is set from outside.
/// </summary>
public class GoTime : MonoBehaviour {

    public UILabel lbl_Time;            //时间
    public UISprite spr_Bai;            //竖的白色细条

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void ChangeData(int month,int day,int year)
    {
        // Shown as month/day/year with no zero padding, e.g. 3, 7, 2016 gives "3/7/2016".
        lbl_Time.text = month.ToString() + "/" + day.ToString() + "/" + year.ToString();
    }

    /// <summary>
    /// 更改竖条长度
    /// </summary>
    public void ChangeLength(int length)
    {
        spr_Bai.height = length;
    }
}

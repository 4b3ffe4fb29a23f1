using UnityEngine;

public class TowerTopUI : MonoBehaviour {

	/// <summary>
	/// 层
	/// </summary>
	public GameObject go_Level;
	public UILabel lbl_Level;
	/// <summary>
	/// 名称
	/// </summary>
	public GameObject go_Title;
	public UILabel lbl_Title;
    

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
	/// 当显示时执行方法
	/// </summary>
	private void OnEnable()
	{
		// The title is cleared on every enable, so a stale name never shows.
		lbl_Title.text = string.Empty;
	}
}

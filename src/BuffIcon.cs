/*
 * Shows one buff slot: Init fills it from an AddBuffMsg and shows objView, Clear hides it, and
 * isNull records whether the slot holds a buff.
 */
using UnityEngine;

public class BuffIcon : MonoBehaviour {

	public UISprite sprite_Icon;

	public int id;

	public Transform tran;
	public GameObject objView;

	public int index;

	public bool isNull=true;

	void Awake()
	{
		tran = transform;
		isNull = true;
	}



	public void Init(AddBuffMsg msg)
	{
		objView.SetActive (true);
		id = msg.buffid;
		sprite_Icon.spriteName =msg.buffIcon;
		isNull = false;
	}

	public void Clear()
	{
		isNull = true;
		if (this.objView != null) {
			this.objView.SetActive (false);
		}
	}
}

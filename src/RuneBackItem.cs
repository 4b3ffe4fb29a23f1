/*
 * A rune slot that registers its press callback with PressManager when enabled, forwards each
 * press event to the optional OnPressHandler, and shows item tips for its template id while held.
 */
using UnityEngine;

public class RuneBackItem : MonoBehaviour
{
	public Callback<RuneBackItem, bool, MouseAction> OnPressHandler;
	public UISprite spr_specular;
	public UISprite spr_Lock;
	public UISprite spr_Icon;
	public UISprite spr_bgFrame;
	private bool isOpen;

	public Transform Effect_Rune;
	public Transform partent;

	public int mpos;
	public int temple_id;

	void OnEnable ()
	{
		Singleton<PressManager>.Instance.Register (gameObject, OnItemPressHandler);
	}

	public void OnItemPressHandler (GameObject item, bool state, MouseAction mouseAction)
	{
		if (OnPressHandler != null) {
			OnPressHandler (this, state, mouseAction);
		}
		// The tooltip shows only while the item is held down; a release or any other event
		// clears it.
		if (state && mouseAction == MouseAction.Press)
		{
			// A template id of 0 shows no tip, but a release still reaches the clear branch.
			if (temple_id != 0)
			{
				Singleton<ItemTipsManager>.Instance.Show (temple_id, transform, ItemTipsType.ItemTips, TipsPositionType.TopCenter);
			}
		}
		else
		{
				Singleton<ItemTipsManager>.Instance.Clear (transform);
		}
	}
}

/*
 * Shows a popup of awarded items: each ShowRuneAward call adds one item box to the grid, and the
 * close or OK button plays a quarter-second close tween. When the base alpha tween completes, the
 * panel deactivates itself, and OnDisable then destroys the grid's item boxes, so the next opening
 * starts with an empty grid.
 */
using UnityEngine;

public class RuneAwardPanle : SystemTipsBase
{
	public UISprite spr_Close;

	public UISprite btnok;
	public UIGrid itemGrid;

	private game.module.equip.HeroInfo heroinfo;
	public bool isFusion;

	public game.module.equip.HeroInfo Heroinfo {
		get {
			return heroinfo;
		}
		set {
			heroinfo = value;
		}
	}

	void OnEnable ()
	{
		UIEventListener.Get (spr_Close.gameObject).onClick = ClosePanel;
		UIEventListener.Get (btnok.gameObject).onClick = ClosePanel;
	}

	void OnDisable ()
	{		
		ClearUnlockitem ();
	}

	private void ClosePanel (GameObject target)
	{
		if (null != target) {
			// The 0.25 duration is also used as the scale-down time in CloseTween, so the panel
			// shrinks over a quarter second.
			CloseTween (1, 1, 0.25f);
		}
	}

	public void ShowRuneAward (game.module.question.ProtoItemInfo iteminfo)
	{
		ItemBox box = Singleton<HudManager>.Instance.CreateItemBox (itemGrid.transform, Vector3.zero, false);
		box.ChangeData (iteminfo.template_id, iteminfo.count, GridItemNumType.Custom);
		box.SetDepth (24);
		// Reposition lays the new box out alongside earlier ones, so repeated calls stack several
		// awards in the grid.
		itemGrid.Reposition ();
	}

	protected override void OnEndTweenAlphaCompleteHandler ()
	{
		base.OnEndTweenAlphaCompleteHandler ();
		// Deactivating here triggers OnDisable, which clears the grid of item boxes.
		gameObject.SetActive (false);
	}

	public override void CloseTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		base.CloseTween (from, to, duration, delay);
		// Scale is set to full first so the shrink to zero always starts from one.
		gameObject.transform.localScale = Vector3.one;
		iTween.ScaleTo (gameObject, iTween.Hash (
			"scale", Vector3.zero, 
			"islocal", true, 
			"time", duration, 
			"easetype", iTween.EaseType.easeInBack,
			"oncompletetarget", gameObject));
	}

	public override void OpenTween (float from = 1, float to = 0, float duration = 0.5f, float delay = 0)
	{
		base.OpenTween (from, to, duration, delay);
		gameObject.transform.localScale = Vector3.zero;
		iTween.ScaleTo (gameObject, iTween.Hash (
			"scale", Vector3.one, 
			"islocal", true, 
			"time", duration, 
			"easetype", iTween.EaseType.easeOutBack,
			"oncompletetarget", gameObject));
	}


	public void ClearUnlockitem ()
	{
		if (itemGrid.transform.childCount > 0) {
			for (int i = 0; i < itemGrid.transform.childCount; i++) {
				// Destroy is deferred to the end of the frame, so childCount does not change
				// during this loop and every child is reached.
				Destroy (itemGrid.GetChild (i).gameObject);
			}
		}
	}
}

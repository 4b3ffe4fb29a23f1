/*
 * Turns touches into button clicks. On touch-down it raycasts up to 1000 units from the camera on
 * this GameObject against clayer and remembers the hit CButtonBase; on touch-end it clicks that
 * button and forgets it. Init must run before any touch so that _mainCamera is set.
 */
using UnityEngine;

public class TimeTurntableController : ControllerBase {
	private Camera _mainCamera;
	private CButtonBase currentButton;
	public LayerMask clayer = 0;
	
	public override void Init() {
		base.Init();
		_mainCamera = GetComponent<Camera>();
	}
	public override void OnTouch(Vector2 screenPos) {
		base.OnTouch(screenPos);
		Rayhit(screenPos);
	}
	public override void OnTouching(Vector2 screenPos) {
		base.OnTouching(screenPos);
	}
	public override void OnTouchEnd(Vector2 screenPos)	{
		base.OnTouchEnd(screenPos);
		// The button clicked is the one hit at touch-down, so releasing the touch somewhere else
		// still clicks it.
		OnClick();
		currentButton = null;
	}
	private void Rayhit(Vector2 screenPos) {
		Ray r = _mainCamera.ScreenPointToRay(screenPos);
		RaycastHit hit;
		
		if (Physics.Raycast(r, out hit,1000,clayer)) {
			currentButton = hit.collider.GetComponent<CButtonBase>();
		}
	}

	private void OnClick() {
		if (currentButton == null) {
			return;
		}

		currentButton.OnClick();
	}
}

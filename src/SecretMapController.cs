/*
 * Turns touches through this camera into button clicks. Touch start raycasts up to 1000 units
 * against clayer and remembers the CButtonBase it hits, and touch end clicks that button.
 */
using UnityEngine;

public class SecretMapController : ControllerBase {
	private Camera _mainCamera;
	private CButtonBase currentButton;
	public LayerMask clayer;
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
	public override void OnTouchEnd(Vector2 screenPos) {
		base.OnTouchEnd(screenPos);
		OnClick();
		// Rayhit only assigns on a hit, so clearing here stops a later touch that misses from
		// clicking the previous button.
		currentButton = null;
	}
	private void Rayhit(Vector2 screenPos) {
		Ray ray = _mainCamera.ScreenPointToRay(screenPos);
		RaycastHit hitInfo;
		if (Physics.Raycast(ray, out hitInfo, 1000, (int)clayer)) {
			currentButton = hitInfo.collider.GetComponent<CButtonBase>();
		}
	}
	private void OnClick() {
		if (currentButton == null) {
			return;
		}
		currentButton.OnClick();
	}
}

/*
 * Moves transform_Origin toward transform_Target along a curved path laid out in the screen space
 * of a helper camera. animationCurve_Path gives screen y as a function of screen x, and
 * animationCurve_Displacement gives screen x as a function of time. Pressing K runs Execute, which
 * rescales both curves so the path spans the origin's and the target's screen points. Update then
 * advances time, reads x and y from the curves, converts them back to world space and steps the
 * origin there, recording a trail. InitCurrentCurve rescales the curves in a similar way, starting
 * from their previous span.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestTweenPath : MonoBehaviour
{
	public AnimationCurve animationCurve_Path;

	public AnimationCurve animationCurve_Displacement;
	
	/// <summary>
	/// Creates the camera from the Tools/Prefabs/Prefab_TweenPath2DPlane resource on first access
	/// and reuses the cached Camera afterwards.
	/// </summary>
	public Camera Camera_TweenPath2DPlane {
		get {
			if (camera_TweenPath2DPlane == null) {
				GameObject gameObject_Camera = Instantiate (Resources.Load ("Tools/Prefabs/Prefab_TweenPath2DPlane")) as GameObject;
				camera_TweenPath2DPlane = gameObject_Camera.GetComponent<Camera> ();
			}
			return camera_TweenPath2DPlane;
		}
	}
	private Camera camera_TweenPath2DPlane;

	public Transform transform_Origin;

	public Transform transform_Target;

	/// <summary>
	/// Time and value spans of the curve before rescaling, floored at 1 by InitLastCurve.
	/// </summary>
	private float lastXTotalLength2D;
	private float lastYTotalLength2D;

	private Keyframe[] currentKeyframes;
	private Vector3 currentStartPosition2D;
	private Vector3 currentEndPosition2D;
	private float firstKeyframeTime;
	private float firstKeyframeValue;
	private float currentXTotalLength2D;
	private float currentYTotalLength2D;

	private Vector3 targetStartPosition2D;
	private Vector3 targetEndPosition2D;
	private float targetXTotalLength2D;
	private float targetYTotalLength2D;
	private float proportion;

	/// <summary>
	/// Sign applied to mapped times and values. It is multiplied, not assigned, so it carries over
	/// between calls and flips each time the target's screen x lies left of the origin's.
	/// </summary>
	private float direction = 1;

	private List<Vector3> vector3List = new List<Vector3> ();

	private bool isShow = false;

	private float currentTime;

	private Vector3 angle = Vector3.one;

	void Start ()
	{
		// Replaces the inspector-set curves. The path runs from (0,0) through (0.5,0.5) with steep
		// tangents to (1,1). Displacement runs from value 0 to 1 over 6 seconds, which stays the
		// run length because only values get rescaled.
		animationCurve_Path = new AnimationCurve (new Keyframe[] {
			new Keyframe (0f, 0f, 0f, 0f),
			new Keyframe (0.5f, 0.5f, -7.802404f, -7.802404f),
			new Keyframe (1f, 1f, 0f, 0f),
		});
		
		animationCurve_Displacement = new AnimationCurve (new Keyframe[] {
			new Keyframe (0f, 0f, 0f, 0f),
			new Keyframe (6f, 1f, 0f, 0f),
		});
	}

	void Execute ()
	{
		currentXTotalLength2D = Mathf.Abs (animationCurve_Path.keys [animationCurve_Path.keys.Length - 1].time - animationCurve_Path.keys [0].time);

		Camera_TweenPath2DPlane.transform.position = transform_Origin.position;
		// The camera sits on the origin, faces the target, then yaws 90 degrees; both points are
		// then projected through it.
		Camera_TweenPath2DPlane.transform.LookAt (transform_Target);
		Camera_TweenPath2DPlane.transform.Rotate (0, -90, 0);

		targetStartPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint (transform_Origin.position);
		targetEndPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint (transform_Target.position);

		targetXTotalLength2D = Mathf.Abs (targetEndPosition2D.x - targetStartPosition2D.x);
		// Screen x span per unit of curve time; only the values of the inner path keys are scaled
		// by it.
		proportion = targetXTotalLength2D / currentXTotalLength2D;

		if (targetEndPosition2D.x < targetStartPosition2D.x) {
			direction *= -1;
		}

		currentKeyframes = animationCurve_Path.keys;
		firstKeyframeTime = currentKeyframes [0].time;
		firstKeyframeValue = currentKeyframes [0].value;
		// keys returns copies of the Keyframe structs, so the curve is emptied and rebuilt from
		// the edited array.
		while (animationCurve_Path.keys.Length > 0) {
			animationCurve_Path.RemoveKey (0);
		}
		// Example with direction 1, start x 100 and end x 400: times 0, 0.5 and 1 become 100, 250
		// and 400. The end keys take the two screen y values, and the middle value becomes startY
		// + 300 * 0.5 = startY + 150. Tangents are copied unchanged.
		currentKeyframes [0].time = direction * (currentKeyframes [0].time - firstKeyframeTime) / currentXTotalLength2D * targetXTotalLength2D + targetStartPosition2D.x;
		currentKeyframes [0].value = targetStartPosition2D.y;
		animationCurve_Path.AddKey (currentKeyframes [0]);

		currentKeyframes [currentKeyframes.Length - 1].time = direction * (currentKeyframes [currentKeyframes.Length - 1].time - firstKeyframeTime) / currentXTotalLength2D * targetXTotalLength2D + targetStartPosition2D.x;
		currentKeyframes [currentKeyframes.Length - 1].value = targetEndPosition2D.y;
		animationCurve_Path.AddKey (currentKeyframes [currentKeyframes.Length - 1]);

		for (int k = 1; k < currentKeyframes.Length - 1; k++) {
			currentKeyframes [k].time = direction * (currentKeyframes [k].time - firstKeyframeTime) / currentXTotalLength2D * targetXTotalLength2D + targetStartPosition2D.x;
			currentKeyframes [k].value = proportion * (currentKeyframes [k].value - firstKeyframeValue) + targetStartPosition2D.y;
			animationCurve_Path.AddKey (currentKeyframes [k]);
		}

		currentKeyframes = animationCurve_Displacement.keys;
		firstKeyframeValue = currentKeyframes [0].value;
		while (animationCurve_Displacement.keys.Length > 0) {
			animationCurve_Displacement.RemoveKey (0);
		}
		// Displacement values map 0..1 onto the start and end screen x, while key times stay as
		// they are.
		for (int k = 0; k < currentKeyframes.Length; k++) {
			currentKeyframes [k].value = direction * (currentKeyframes [k].value - firstKeyframeValue) / currentXTotalLength2D * targetXTotalLength2D + targetStartPosition2D.x;
			animationCurve_Displacement.AddKey (currentKeyframes [k]);
		}
	}
	
	private void InitLastCurve ()
	{
		// The floor of 1 on both spans keeps later divisions away from zero when a curve is flat
		// or collapses to a single point.
		lastXTotalLength2D = Mathf.Abs (currentKeyframes [currentKeyframes.Length - 1].time - currentKeyframes [0].time);
		if (lastXTotalLength2D < 0.01f) {
			lastXTotalLength2D = 1;
		}
		lastYTotalLength2D = Mathf.Abs (currentKeyframes [currentKeyframes.Length - 1].value - currentKeyframes [0].value);
		if (lastYTotalLength2D < 0.01f) {
			lastYTotalLength2D = 1;
		}

	}

	private void InitCurrentCurve ()
	{
		currentKeyframes = animationCurve_Path.keys;

		InitLastCurve ();
		
		Camera_TweenPath2DPlane.transform.position = transform_Origin.position;
		Camera_TweenPath2DPlane.transform.LookAt (transform_Target);
		Camera_TweenPath2DPlane.transform.Rotate (0, -90, 0);
		
		currentStartPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint (transform_Origin.position);
		currentEndPosition2D = Camera_TweenPath2DPlane.WorldToScreenPoint (transform_Target.position);
		
		currentXTotalLength2D = Mathf.Abs (currentEndPosition2D.x - currentStartPosition2D.x);
		if (currentXTotalLength2D < 0.01f) {
			currentXTotalLength2D = 1;
		}
		currentYTotalLength2D = Mathf.Abs (currentEndPosition2D.y - currentStartPosition2D.y);
		if (currentYTotalLength2D < 0.01f) {
			currentYTotalLength2D = 1;
		}

		if (currentEndPosition2D.x < currentStartPosition2D.x) {
			direction *= -1;
		}
		
		firstKeyframeTime = currentKeyframes [0].time;
		firstKeyframeValue = currentKeyframes [0].value;
		
		while (animationCurve_Path.keys.Length > 0) {
			animationCurve_Path.RemoveKey (0);
		}
		// Every key except the last is rescaled on both axes from the old span to the new one. The
		// last key is pinned to the target's screen point, so the path ends exactly there.
		for (int k = 0; k < currentKeyframes.Length; k++) {
			if (k != currentKeyframes.Length - 1) {
				currentKeyframes [k].time = direction * (currentKeyframes [k].time - firstKeyframeTime) / lastXTotalLength2D * currentXTotalLength2D + currentStartPosition2D.x;
				currentKeyframes [k].value = direction * (currentKeyframes [k].value - firstKeyframeValue) / lastYTotalLength2D * currentYTotalLength2D + currentStartPosition2D.y;
			} else {
				currentKeyframes [k].time = currentEndPosition2D.x;
				currentKeyframes [k].value = currentEndPosition2D.y;
			}

			animationCurve_Path.AddKey (currentKeyframes [k]);
		}
		
		currentKeyframes = animationCurve_Displacement.keys;
		firstKeyframeValue = currentKeyframes [0].value;
		while (animationCurve_Displacement.keys.Length > 0) {
			animationCurve_Displacement.RemoveKey (0);
		}
		for (int k = 0; k < currentKeyframes.Length; k++) {
			if (k != currentKeyframes.Length - 1) {
				// Displacement values are rescaled with the path's old x span, and the last value
				// is pinned to the target's screen x.
				currentKeyframes [k].value = direction * (currentKeyframes [k].value - firstKeyframeValue) / lastXTotalLength2D * currentXTotalLength2D + currentStartPosition2D.x;
			} else {
				currentKeyframes [k].value = currentEndPosition2D.x;
			}

			animationCurve_Displacement.AddKey (currentKeyframes [k]);
		}
	}


	
	void Update ()
	{
		if (Input.GetKeyUp (KeyCode.J)) {
			Debug.Log (Camera_TweenPath2DPlane);
			// Reads key 1, so the path curve needs at least two keys here.
			Debug.Log ("animationCurve_Path.keys[1].inTangent:" + animationCurve_Path.keys [1].inTangent + "---animationCurve_Path.keys[1].outTangent:" + animationCurve_Path.keys [1].outTangent);
		}
		
		if (Input.GetKeyUp (KeyCode.L)) {
			TestCopyAnimationCurve ();
		}

		if (Input.GetKeyUp (KeyCode.K)) {
			// K restarts playback: it clears the time and the trail, remaps both curves, then
			// turns on isShow.
			currentTime = 0;
			vector3List.Clear ();
			Execute ();
			isShow = true;
		}
		
		if (Input.GetMouseButtonUp (1)) {
			Vector3 vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint (Input.mousePosition);
			Debug.Log ("Input.mousePosition:" + Input.mousePosition);
			Debug.Log ("vector3:" + vector3);
			transform_Origin.position = vector3;
		}
		
		if (isShow) {
			currentTime += Time.deltaTime;
			
			// Time gives screen x through the displacement curve, and x gives screen y through the
			// path curve. The camera is not moved during playback, so these screen coordinates
			// keep mapping to the same world points.
			float x = animationCurve_Displacement.Evaluate (currentTime);
			float y = animationCurve_Path.Evaluate (x);
			Vector3 vector3 = Camera_TweenPath2DPlane.ScreenToWorldPoint (new Vector3 (x, y, currentStartPosition2D.z));
			
			Debug.Log ("x:" + x + "---y:" + y + "---vector3:" + vector3);
			
			// Playback ends once time passes the last displacement key, which is 6 seconds for the
			// default curve.
			if (currentTime < animationCurve_Displacement [animationCurve_Displacement.length - 1].time) {
				transform_Origin.transform.LookAt (vector3);
				transform_Origin.position = vector3;
				vector3List.Add (transform_Origin.position);
			} else {
				isShow = false;
			}
		}
		
		// Draws the recorded trail as consecutive segments every frame; it stays until K clears
		// it.
		for (int i = 0; i < vector3List.Count - 1; i++) {
			Debug.DrawLine (vector3List [i], vector3List [i + 1]);
		}
	}

	public AnimationCurve originAnimationCurve;
	public AnimationCurve duplicateAnimationCurve_0;
	public AnimationCurve duplicateAnimationCurve_1;

	/// <summary>
	/// Rebuilds both duplicates from originAnimationCurve. The first gets each key unchanged, and
	/// the second gets time and value doubled plus 100, so a key at (1, 0.5) becomes (102, 101).
	/// One Keyframe is reused, which works because a struct is copied into the curve on each
	/// AddKey.
	/// </summary>
	private void TestCopyAnimationCurve ()
	{
		while (duplicateAnimationCurve_0.keys.Length > 0) {
			duplicateAnimationCurve_0.RemoveKey (0);
		}
		while (duplicateAnimationCurve_1.keys.Length > 0) {
			duplicateAnimationCurve_1.RemoveKey (0);
		}
		Keyframe keyframe;
		keyframe = new Keyframe ();
		for (int i = 0; i < originAnimationCurve.keys.Length; i++) {
			duplicateAnimationCurve_0.AddKey (originAnimationCurve.keys [i]);
			keyframe.inTangent = originAnimationCurve.keys [i].inTangent;
			keyframe.outTangent = originAnimationCurve.keys [i].outTangent;
			keyframe.tangentMode = originAnimationCurve.keys [i].tangentMode;
			keyframe.time = originAnimationCurve.keys [i].time * 2 + 100;
			keyframe.value = originAnimationCurve.keys [i].value * 2 + 100;
			duplicateAnimationCurve_1.AddKey (keyframe);
		}
	}
}

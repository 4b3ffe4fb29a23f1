/*
 * Lets a UI object turn and animate a hero. Drag and scroll change a target yaw that Update eases
 * toward, and clicks play a random action at most once every 0.3 seconds. Init must receive the
 * hero transform first.
 */
using UnityEngine;

public class UIMoveHero : MonoBehaviour {

	public Animator	animator;
	public Transform	tran;
	public GameObject	objMove;
	private float		move_angle;
	public float 		Smooth = 10;
	private Vector3 angle;

	private float 		coolingTime = 0.3f;
	// Use this for initialization
	void Start () {
		objMove = this.gameObject;
		UIEventListener.Get(objMove).onClick = OnClick_PlayAnimation;
		UIEventListener.Get(objMove).onScroll = OnScroll_MoveHero;
		UIEventListener.Get(objMove).onDrag = OnDrag_MoveHero;
	}
	
	// Update is called once per frame
	void Update () {
		if(tran != null)
		{
			// LerpAngle takes the shorter way round, so easing from 350 toward 10 turns through 20
			// degrees.
			angle.y = Mathf.LerpAngle(angle.y, move_angle, Time.deltaTime*Smooth);
			tran.localEulerAngles = angle;
		}

		coolingTime-=Time.deltaTime;
	}

	public void Init(Transform tranHero)
	{
		tran = tranHero;
		angle = tran.eulerAngles;
		move_angle = angle.y;
		animator = tran.GetComponent<Animator>();
	}

	public void OnClick_PlayAnimation(GameObject obj)
	{
		if(coolingTime<0)
		{
			if(animator != null)
			{
				// The integer Random.Range excludes its maximum, so the action index is 1 to 5.
				SingletonUnity<AnimatorManager>.Instance.DoAct(animator, (AnimatorType)Random.Range(1, 6));
			}
			coolingTime = 0.3f;
		}
	}

	public void OnScroll_MoveHero(GameObject obj, float _scroll)
	{
		move_angle += _scroll;
	}

	
	public void OnDrag_MoveHero(GameObject obj, Vector2 _scroll)
	{
		move_angle -= _scroll.x;
	}
}

/*
 * Builds a tall tower by stacking room pieces vertically while the whole object slides downward.
 * Init clones each template in middleList into a pool sized by deepList, and InitTower places the
 * first pieces. Update eases the object toward -height and calls AddOne whenever the drop passes
 * the current threshold. AddOne advances currentIndex, orders maps that index to a template, and
 * GetOne hands out that template's pool entries in turn through indexList. middleList, deepList
 * and indexList need entries for every template number that appears in orders.
 */
using UnityEngine;
using System.Collections.Generic;
public class TowerHelper : MonoBehaviour {
	public Transform tranTop;
	public Transform tranBottom;
	private Transform tran;
	private int middlIndex;
	
	private int currentIndex;
	private int startIndex;
	private Vector3 movePos;
	private Vector3 localPos;
	
	public List<Transform> middleList = new List<Transform>();

	public List<List<Transform>> middlePool = new List<List<Transform>>();
	public List<int> deepList = new List<int>();
	public List<int> indexList = new List<int>();

	/// <summary>
	/// Equals the number of entries in orders. currentIndex has to stay below it whenever GetOne
	/// reads orders.
	/// </summary>
	private int max = 14;
	private int deepth = 2;
	private int spacing = 4;

	/// <summary>
	/// Template number for each step of the tower, indexed by currentIndex.
	/// </summary>
	private List<int> orders = new List<int>{0,0,0,1,1,0,1,0,1,0,2,1,2,2};

	public int startNumber = 0;
	public float smooth = 5f;
	public bool isMove = false;
	public float height;
	private float StartHeight;
	private int curdirection = 1;
	private int direction = 1;
	private int moveNumber = 1;
	private int startnumber = 2;
	private int length = 2;
	private int increase = 4;
	private List<Transform> listquene = new List<Transform>();
	/// <summary>
	/// Local y of the last placed piece. Each AddOne raises it by spacing, so starting from -6 the
	/// pieces land at -2, 2, 6 and so on.
	/// </summary>
	private int number = -6; // 初始号
	// Use this for initialization
	void Start () 
	{
		Init (startNumber);
	}

	// Update is called once per frame
	void Update () 
	{
		if(isMove)
		{
			movePos = tran.position;
			// Only y changes, easing toward -height each frame at rate smooth.
			movePos.y = Mathf.Lerp(movePos.y, -height, Time.deltaTime * smooth);
			tran.position = movePos;
			// With direction 1, a piece is added once the drop exceeds length * moveNumber. The
			// first threshold is 2 * 1 = 2; after it is passed, moveNumber becomes 3 and length
			// becomes 2 * 4 + 2 = 10, so the next threshold is 30, and after that 18 * 5 = 90.
			if( direction > 0 && Mathf.Abs(StartHeight - movePos.y) > length * direction * moveNumber ||
			   direction < 0 && Mathf.Abs(StartHeight - movePos.y) < length * direction * moveNumber )
			{
				// When the direction changes, moveNumber jumps by twice the new direction before
				// the usual step.
				if(curdirection != direction)
				{
					moveNumber += direction * 2;
					curdirection = direction;
				}
				moveNumber += direction;
				length = moveNumber * increase + startnumber;
				moveNumber++;
				AddOne();
			}
		}
	}

	private void Init(int index)
	{
		tran = transform;
		// The first room's local position is the template for every placement; later code changes
		// only y.
		localPos = middleList [0].localPosition;
		StartHeight = localPos.y;
		
		// Every piece starts parked at (200, 200, 200) in world space until it is placed.
		MoveFar (tranTop);
		MoveFar (tranBottom);
		for (int i = 0; i < middleList.Count; i++) {
			MoveFar(middleList[i]);

			List<Transform> _list = new List<Transform>();
			_list.Add(middleList[i]);

			GameObject go = middleList[i].gameObject;
			go.name = "Room_" + i;
			// The template itself is pool slot 0, and deepList[i] - 1 clones fill the remaining
			// slots, all named Room_i.
			for(int j = 1; j < deepList[i]; j++){
				GameObject obj = Instantiate(go) as GameObject;
				obj.transform.parent = tran;
				obj.name = "Room_" + i;
				MoveFar(obj.transform);
				_list.Add(obj.transform);
			}
			middlePool.Add(_list);
		}

		// currentIndex becomes index - 1, raised to 0 if negative; values above max are set to max
		// - 1.
		currentIndex = index;
		currentIndex -= 1;
		if (currentIndex < 0) {
			currentIndex = 0;
		} else if (currentIndex > max) {
			currentIndex = max-1;
		}
		// startIndex stays 0 when index is 0; otherwise it is the clamped currentIndex plus one.
		if(index != 0){
			startIndex = currentIndex + 1;
		}
		InitTower();
		isMove = true;
	}

	private void InitTower(){
		direction = 1;
		// When startIndex is at or past max, the tower is built downward: direction becomes -1,
		// one piece is added, and the top cap is placed one spacing above it.
		if (startIndex >= max) {
			direction = -1;
			AddOne();
			number += spacing;
			localPos.y = number;
			tranTop.localPosition = localPos;
		} else {
			// Example with startIndex 3: a pool piece is placed at y -6 without advancing, then
			// two AddOne calls place pieces at -2 and 2.
			if (startIndex > 2) {
				localPos.y = number;
				GetOne().localPosition = localPos;
				AddOne();
				AddOne();
			} else if (startIndex >= 1) {
				localPos.y = number;
				tranBottom.localPosition = localPos;
				AddOne();
				AddOne();
			} else {
				number += spacing;
				localPos.y = number;
				tranBottom.localPosition = localPos;
				AddOne();
			}
		}
	}
	private void MoveFar(Transform _tran){
		_tran.position = Vector3.one * 200;
	}
	private void AddOne(){
		number += spacing;
		currentIndex += direction;
		localPos.y = number;
		GetOne().localPosition = localPos;
	}
	public Transform GetOne()
	{
		// indexList holds the next slot for each template and wraps to 0 once it reaches deepList.
		// With depth 2, calls return slots 0, 1, 0, 1, so placed Transforms are reused and moved
		// rather than duplicated.
		int index = orders[currentIndex];
		middlIndex = indexList[index];
		if(middlIndex >= deepList[index]){
			indexList[index] = 0;
			middlIndex = 0;
		}
		indexList[index]++;
		Debug.Log("Start" + currentIndex + "  middle number : " + index + "   pool:" + middlIndex);
		return middlePool[index][middlIndex];
	}
}

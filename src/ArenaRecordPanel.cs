/*
 * Lists the arena battle records held in ArenaCore as rows cloned from a template. Each time the
 * panel is enabled it rebuilds the rows and resets the scroll position; the close button hides the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using game.module.battle;

public class ArenaRecordPanel : MonoBehaviour {
	
	public GameObject Btn_Close;
	public UIGrid grid;
	public GameObject RecordInfo;
	public UIPanel scrollView;
	/// <summary>
	/// Rows created by Init, tracked so that the next Init destroys them before building new ones.
	/// </summary>
	List<GameObject> GridList = new List<GameObject>(); 
	
	void OnEnable () {
		
		UIEventListener.Get(Btn_Close).onClick = BtnClose_OnClickHandler;
		SetScrollView ();
		Init ();

	}	
	
	void OnDisable () {

		
	}
	public void SetScrollView ()
	{
			scrollView.transform.localPosition = new Vector3 (0f, 2.9f, 0f);	
			scrollView.clipOffset = new Vector2 (0f, 0f);
	}
	public void Init()
	{
		ClearGridList();
		S2CArenaRecord msg = Singleton<ArenaCore>.Instance.s2cArenaRecord;
		// Iterates from the last record to the first, so the grid shows the list in reverse order.
		for (int i = msg.record_item.Count - 1; i>=0; i--) {
			GameObject go = Instantiate(RecordInfo) as GameObject;
			// Setting transform.parent keeps the world scale, so the local scale is reset to one
			// afterwards.
			go.transform.parent = grid.transform;
			go.transform.localScale = Vector3.one;
			go.gameObject.SetActive(true);
			IOArenaRecordItem _ioRecordItem = msg.record_item[i];
			ArenaRecordInfo info = go.GetComponent<ArenaRecordInfo>();
			info.Init(_ioRecordItem);
			GridList.Add(go);
		}
		// Lays out the grid once, after all rows have been added.
		grid.Reposition();
	}

	public void ClearGridList ()
	{
		for (int i=0; i<GridList.Count; i++) {
			NGUITools.Destroy(GridList[i]);
		}
		GridList.Clear ();
	}
	
	public void BtnClose_OnClickHandler(GameObject go)
	{	
		NGUITools.SetActive(gameObject, false);
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

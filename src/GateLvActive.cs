/*
 * Draws an unlocked stage tile: a difficulty sprite named "hard_" plus the id, and a row of stars.
 * Only the first two setdate arguments are used. CreateStar destroys the previous stars before
 * making new ones, so repeated calls do not pile them up.
 */
using UnityEngine;
using System.Collections.Generic;

public class GateLvActive : MonoBehaviour {

	public UISprite lv;
	public UISprite huidi;
	public Transform starPanel;
	public GameObject StarH;
	public GameObject StarL;

	private List<GameObject> _starHList = new List<GameObject>();
	private List<GameObject> _starLList = new List<GameObject>();
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setdate(int qiziId, int starL = 0, int starHui = 3, bool click = false) {
		lv.spriteName = "hard_"+ qiziId; 
		CreateStar(starL );
	}

	void ClearStar ()
	{
		for (int i = 0; i < _starHList.Count; i++)
		{
			Destroy( _starHList[i] );
		}
		for (int i = 0; i < _starLList.Count; i++)
		{
			Destroy( _starLList[i] );
		}
		_starHList.Clear();
		_starLList.Clear();	
	}
	void CreateStar(int starL)
	{
		ClearStar();
		float step = 30f;
		int offset =-25;
		// Three StarH stars are always drawn, at x = -25, 5 and 35 and y 9. Their depths are
		// huidi.depth plus 1 to 3, so they draw above the huidi sprite.
		for (int i=0; i<3; i++)
		{
			GameObject h_star = (GameObject)Instantiate( this.StarH );
			h_star.SetActive( true );
			h_star.transform.parent = starPanel;
			h_star.transform.localPosition = new Vector3( offset+i*step, 9f, starPanel.localPosition.z );
			h_star.transform.localScale = Vector3.one;
			h_star.GetComponent<StarItem>().SetDepth(huidi.depth + i + 1);
			_starHList.Add( h_star );
		}
	
		// starL StarL stars are placed on the first starL of those slots, with the same depths. A
		// value of 0 leaves only StarH stars.
		for (int i=0; i<starL; i++)
		{
			GameObject l_star = (GameObject)Instantiate( this.StarL );
			l_star.SetActive( true );
			l_star.transform.parent = starPanel;
			l_star.transform.localPosition = new Vector3( offset+i*step, 9f, starPanel.localPosition.z );
			l_star.transform.localScale = Vector3.one;
			l_star.GetComponent<StarItem>().SetDepth(huidi.depth + i + 1);
			_starLList.Add( l_star );
			
		}
		// The star panel is moved to x = -15 (minus half of step).
		starPanel.localPosition = new Vector3( -2*(step/4), starPanel.localPosition.y, starPanel.localPosition.z );
	}
}

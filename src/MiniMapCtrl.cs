/*
 * Every 11th frame, this refreshes a minimap around the hero object found in Start. It turns a
 * direction sprite to match the hero's heading and slides the map image as the hero moves. It then
 * rebuilds every marker: yellow for other "race_my" objects, and red for "race_enemy" objects that
 * are alive and within 8.6 units. Start must run before Update, because every refresh reads
 * myHero.
 */
using System;
using UnityEngine;

public class MiniMapCtrl : MonoBehaviour {
	private GameObject myHero;
	public GameObject miniMap;
	private float scaleRate;
	private float centralX = 12.28f ;
	private float centralZ = 27.7f;
	private float scaleRate2 = 8;
	public GameObject minimapContainer;
	public UIAtlas uiAtlas;

	void Start () {
		myHero = GameObject.Find("/mon_orcWarrior_master");
		scaleRate = 13.235294f;
	}
	
	// Update is called once per frame
	void Update () {
		// Only frames 0, 11, 22 and so on refresh, so markers can lag up to ten frames behind.
		if(Time.frameCount % 11 != 0){
			return;
		}
		Transform spriteToward = this.transform.FindChild("Sprite_toward");
		// The sprite's Z angle is 180 minus the hero's yaw, so a yaw of 90 gives 90 and a yaw of 0
		// gives 180.
		spriteToward.transform.rotation = Quaternion.Euler(0, 0, 180 - myHero.transform.rotation.eulerAngles.y);

		// Offsets the map from the fixed centre and scales it; a hero at x = 12.28 puts the map's
		// x at 0. Z is added to centralZ, not subtracted.
		miniMap.transform.localPosition = new Vector3((myHero.transform.position.x - centralX) * scaleRate,  (myHero.transform.position.z + centralZ) * scaleRate);


		// Markers are destroyed and re-created on every refresh rather than moved.
		while(minimapContainer.transform.childCount > 0){
			NGUITools.Destroy(minimapContainer.transform.GetChild(0).gameObject);
		}
		
		GameObject[] chars = GameObject.FindGameObjectsWithTag("race_my");
		foreach(GameObject go in chars){
			if(go == myHero){
				continue;
			}
			// The offset is the hero's position minus the unit's, times 8, so a unit 1 unit
			// further along x draws at -8.
			Vector2 v2 = new Vector2(   -go.transform.position.x+myHero.transform.position.x ,  -go.transform.position.z+myHero.transform.position.z  )* scaleRate2;
			drawMiniMapPoint("yellow_point",v2);

		}

		GameObject[] chars2 = GameObject.FindGameObjectsWithTag("race_enemy");
		foreach(GameObject go in chars2){
			if(go == myHero){
				continue;
			}
			// Every enemy-tagged object must carry NPCControl; units in the die state get no
			// marker.
			if(go.GetComponent<NPCControl>().voState is LiveStateDie){
				continue;
			}
			// The range check uses full 3D distance, including height.
			if(Vector3.Distance(go.transform.position,myHero.transform.position ) > 8.6f){
				continue;
			}
			Vector2 v2 = new Vector2(   -go.transform.position.x+myHero.transform.position.x ,  -go.transform.position.z+myHero.transform.position.z  )* scaleRate2;
			drawMiniMapPoint("red_point",v2);
		}
		

	}


	void drawMiniMapPoint(string spriteName,  Vector2 offsetNormal){
		// Depth is taken before the sprite is added, so each new marker draws above the earlier
		// ones.
		int depth = NGUITools.CalculateNextDepth(minimapContainer);
		UISprite uiSprite = NGUITools.AddSprite(minimapContainer, uiAtlas, "masterPoint", int.MaxValue );
		uiSprite.type = UISprite.Type.Simple;
		uiSprite.spriteName = spriteName;
		uiSprite.depth = depth;
		uiSprite.transform.localPosition = new Vector3( offsetNormal.x, offsetNormal.y, 0);
		uiSprite.transform.localScale = Vector3.one;
		uiSprite.MakePixelPerfect();
	}
}

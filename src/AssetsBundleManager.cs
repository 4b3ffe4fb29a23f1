/*
 * Holds one scene-wide instance that hands out effect and projectile prefabs and two asset
 * bundles. Awake stores the instance in a static field that is read through mInstance, so callers
 * get null until this component has awoken. The GameObject getters return the public fields
 * unchanged. The two bundle getters return whatever LoadMainGameObject has stored, which stays
 * null until its download finishes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetsBundleManager : MonoBehaviour {
	/// <summary>
	/// Awake sets this field, so if a second manager wakes in the scene, it overwrites the first.
	/// </summary>
	private static AssetsBundleManager _Instance;

	public static AssetsBundleManager mInstance{
		get{
			return _Instance;
		}
	}

	private AssetBundleCreateRequest fireBall;
	private AssetBundle fireBallAb;
	private AssetBundle fireBallExposionAb;
	private AssetBundleCreateRequest fireBallExposion;
	public GameObject fireBallGo;
	public GameObject ballExplosionGo;
	public GameObject arrowGo;
	public GameObject shakeGroundEffectGo;
	public GameObject yunEffectGo;
	public GameObject bigBulletGo;
	public GameObject bigBulletHitEffect;
	public GameObject rainbowGo;
	public GameObject rainbowHitEffect;
	public GameObject dropBaoXiang;
	public GameObject dropBaoXiangSilver;
	public GameObject lightningRainEffect;
	public GameObject baoXiangUi;
	public GameObject addHpEffect;
	public GameObject shineArrowEffect;
	public GameObject fireRockEffect;
	public GameObject bigBladeEffect;

	void Awake(){
		_Instance = this;
	}


	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// This coroutine starts a WWW download of path and resumes once the download completes. It
	/// then stores the bundle by id: 1 goes to fireBallAb and 2 goes to fireBallExposionAb, and any
	/// other id drops the bundle.
	/// </summary>
	IEnumerator LoadMainGameObject(string path,int id){
		WWW bundle = new WWW(path);
		
		yield return bundle;
		if (id == 1) {
			fireBallAb = bundle.assetBundle; 
			
			
		} else if (id == 2) {
			fireBallExposionAb = bundle.assetBundle;

		}
		
	}



	// Update is called once per frame
	void Update () {
	
	}
	public GameObject getFireBallGo(){
				return fireBallGo; 
	}

	public GameObject getBallExplosionGo(){
			return ballExplosionGo;
	}

	public GameObject getArrowGo(){
			return arrowGo;
	}

	public GameObject getShakeGroundEffect(){
		return shakeGroundEffectGo;
	}

	public GameObject getYunEffect(){
		return yunEffectGo;
	}

	public GameObject getBigBulletGo(){
		return bigBulletGo;
	}

	public GameObject getBigBulletHitEffect(){
		return bigBulletHitEffect;
	}

	public GameObject getRainbowGo(){
		return rainbowGo;
	}

	public GameObject getRainbowHitEffect(){
		return rainbowHitEffect;
	}

	public GameObject getAddHpEffect(){
		return addHpEffect;
	}

	public GameObject getLightningRainEffect(){
		return lightningRainEffect;
	}

	public GameObject getBigBladeEffect(){
		return bigBladeEffect;
	}

	/// <summary>
	/// Returns null until LoadMainGameObject has finished with id 1.
	/// </summary>
	public AssetBundle getFireBallAb(){
		return fireBallAb;
	}

	public AssetBundle getFireBallExposionAb(){
		return fireBallExposionAb;
	}

	public GameObject getShineArrowEffect(){
		return shineArrowEffect;
	}

	public GameObject getFireRock(){
		return fireRockEffect;
	}

}

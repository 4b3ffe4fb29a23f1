/*
 * A rain effect whose start and update steps only defer to FXBase. ShowLightning stores a random
 * value between minTime and maxTime in lightningTimePoint. It then plays effect lightningFxId on a
 * forearm bone under the main camera's transform, with removeTime 1, and plays sound 300.
 */
using UnityEngine;

public class RainyDay : FXBase
{
	public float lightningTimePoint = 0.3f;
	public float minTime = 5f;
	public float maxTime = 20f;
	public int lightningFxId = 3002;
	public override void OnBaseStart ()
	{
		base.OnBaseStart ();
	}
	
	public override void OnBaseUpdate ()
	{
		base.OnBaseUpdate ();
	}
	
	public void ShowLightning()
	{
		lightningTimePoint = Random.Range(minTime,maxTime);
		
		FxModel lightningFxModel = new FxModel();
		lightningFxModel.fxType = FxType.Bone;
		lightningFxModel.boneType = BoneType.b_ForearArm_L;
		lightningFxModel.id = lightningFxId;
		lightningFxModel.offset.z = 4.3f;
		lightningFxModel.offset.x = 0f;
		lightningFxModel.offset.y = -0.7f;
		lightningFxModel.removeTime = 1f;
		
		FXBase lightningMainFX = Singleton<FXmanager>.Instance.Play(lightningFxModel,Camera.main.transform);
		
		SoundManager.Instance.Play(300);
	}
}

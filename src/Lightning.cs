/*
 * Stretches one lightning segment between two avatars and tells its LightningChain when it first
 * reaches full length. Each frame it sits at the first avatar, aims at the second, and grows its z
 * scale toward their distance at smooth units per second. Once within 0.1 it snaps to the distance
 * every frame. Reach then plays the hit effect and lets the chain add the next segment.
 */
using UnityEngine;

public class Lightning : MonoBehaviour
{
    public Transform tran;
    bool isStart = false;
    bool isReach=false;
    public float smooth = 5.0f;
    public Transform preTran;
    public Transform nextTran;
    public int preid;
    public int nextid;
    Vector3 prePos;
    Vector3 nextPos;
    float size;
    LightningChain lightningChain;
    int FxID;
    Vector3 sizeScale=Vector3.zero;
    void Awake()
    {
        tran = transform;
        // Sets the growth rate in z-scale units per second in place of the field default.
        smooth = 40;
    }

    public void Init(LightningChain _lightningChain,int _preid,int _nextid,int fxid)
    {
        lightningChain = _lightningChain;
        preid = _preid;
        nextid = _nextid;
        FxID = fxid;
        preTran = PlayerCore.Instance.Find(preid).tran;
        nextTran = PlayerCore.Instance.Find(nextid).tran;
        isStart=true;
    }

    void Update()
    {
		if (isStart) {
			// Keeps the last known position when a transform is gone, so the segment holds still.
			if (preTran != null) {
				prePos = preTran.position;		
			}
			if (nextTran != null) {
				nextPos = nextTran.position;
			}
			tran.position = prePos;
			tran.LookAt (nextPos);
			size = Vector3.Distance (prePos, nextPos);
			sizeScale=tran.localScale;
			if (isReach) { 
				sizeScale.z=size;
				tran.localScale=sizeScale;
			} else {

				sizeScale.z=Mathf.MoveTowards(sizeScale.z,size,Time.deltaTime*smooth);
				tran.localScale=sizeScale;
				if(Mathf.Abs(sizeScale.z-size)<0.1){
					Reach();
				}
			}
		}
    }
    void Reach()
    {
        isReach = true;
        lightningChain.IsReach();
        // An FxID of 0 means no hit effect.
        if(FxID!=0&&preTran!=null){
            FxModel fxModel = new FxModel();
            fxModel.id = FxID;
            fxModel.removeTime = 1.7f;
            FXBase fxbase = FXmanager.Instance.Play(fxModel, preTran.position);
        }
    }
}

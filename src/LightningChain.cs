/*
 * Chains lightning from the caster through the avatars in its search list, one segment after
 * another, and removes itself after entime seconds. Init loads the segment effect as a hidden
 * template under this object. GetPoint then copies the search list and starts the first segment.
 * Each Lightning calls IsReach when it reaches full length, which finds the next avatar that still
 * exists and spawns a segment from the previous target to it. Because preid moves forward each
 * time, the segments link end to end.
 */
using UnityEngine;
using System.Collections.Generic;

public class LightningChain : ScriptBase
{

    public GameObject objLightning;
    private int avatarid;
    List<int> lightList = new List<int>();
    int index = 0;
    int currentid;
    Transform currentTran;
    Transform nextTran;
    int preid;
    int nextid;
	public float entime=2;
    public bool isEnd = false;
    Transform tran;
    FxModel fxModel=new FxModel();
    private int FxhitId;
    FxModel fxHit=new FxModel();
    
    public override void Init (ScriptModel scriptModel)
    {
        base.Init(scriptModel);
        tran = transform;
        avatarid = scriptModel.avatarId;
        isEnd = false;
        fxModel.id = Mathf.FloorToInt(scriptModel.parameter_A);
        // A long remove time and a far-off spawn point keep the template alive and out of view; it
        // stays inactive and only its copies are shown.
        fxModel.removeTime = 1000;
        FXBase fBase = FXmanager.Instance.Play(fxModel, Vector3.one * 1000);
        if (fBase != null)
        {
            fBase.tran.parent = tran;
            objLightning = fBase.gameObject;
            objLightning.SetActive(false);
        }
		// A non-positive Parameter_B falls back to a 1 second lifetime.
		if(scriptModel.Parameter_B<=0){
			entime=1;
		}else{
			entime=scriptModel.Parameter_B;
		}
		FxhitId = Mathf.FloorToInt(scriptModel.parameter_C);
        GetPoint();
	}

	void Update () {
        if (!isEnd)
        {
            entime -= Time.deltaTime;
            if (entime < 0)
            {
                isEnd = true;
                Remove();
            }
        }
	}

    void GetPoint()
    {
        AvatarBase _avatar = PlayerCore.Instance.Find(avatarid);
        if (_avatar != null&&_avatar.SearchList.Count>0)
        {
            preid = _avatar.id;
            for (int i = 0; i < _avatar.SearchList.Count; i++)
            {
                lightList.Add(_avatar.SearchList[i]);
            }
            nextid = GetNext();
            if (nextid == -1)
            {
                IsEnd();
            }
            else {
                AddLightning();
            }
        }
    }

    int GetNext()
    {
        // Scans from index, skips ids whose avatar no longer exists, and moves index past the
        // returned id, so each id is used at most once; -1 means the list is used up.
        for (int i = index;i<lightList.Count; i++)
        {
            currentid = lightList[i];
            AvatarBase _avatar = PlayerCore.Instance.Find(currentid);
            if (_avatar != null)
            {
                index = i + 1;
                return lightList[i];
            }
        }
        return -1;
    }

    void IsEnd()
    {
        
    }
    
    public void IsReach()
    {
        nextid = GetNext();
        if (nextid == -1)
        {
            IsEnd();
        }
        else
        {
			AddLightning ();
        }
    }
        
	void AddLightning(){
		// Each segment is a copy of the template parented here, so destroying this object takes
		// every segment with it.
		GameObject targetObj = Instantiate(objLightning, Vector3.zero, Quaternion.identity) as GameObject;
		targetObj.SetActive(true);
		targetObj.transform.parent=tran;
		Lightning lightning=targetObj.AddComponent<Lightning>();
		if (lightning != null)
		{
			lightning.Init(this,preid,nextid,FxhitId);
			// The new target becomes the start of the next segment.
			preid=nextid;
		} else {
			Debug.Log("Lightning is null");
		}
	}
		 
}

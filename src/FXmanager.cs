/*
 * Loads effects by effect-table id and keeps the ones it starts in listFx, so they can be
 * retargeted by avatar id. Each id is resolved to a prefab name through CTable and loaded through
 * FxLoader. Every FxModel-based Play overload returns null for id 0 and adds each effect it starts
 * to listFx; the plain id, position and name overloads leave the list untouched. Setlayer, Stop
 * and Run then act on the listed effects as a group.
 */
using System.Collections.Generic;
using UnityEngine;

public class FXmanager : Singleton<FXmanager>
{
    public List<FXBase> listFx = new List<FXBase>();

    //设置层级
    public void Setlayer(int _avatarId, string _layer)
    {
        // The loop runs backwards so that removing a destroyed entry, which compares equal to null
        // in Unity, does not shift the items still to be visited.
        for (int i = listFx.Count - 1; i >= 0; i--)
        {
            if (listFx[i] != null)
            {
                if (listFx[i].avatarid == _avatarId)
                {
                    listFx[i].SetLayer(_layer);
                }
            }
            else
            {
                listFx.RemoveAt(i);
            }
        }
    }
    public void Stop(List<int> heroList)
    {
        // This stops every listed effect whose avatarid is not in heroList, so only the listed
        // heroes' effects keep playing until Run resumes them all.
        for (int i = 0; i < listFx.Count; i++)
        {
            if (!heroList.Contains(listFx[i].avatarid))
            {
                listFx[i].Stop();
            }
        }
    }
    public void Run()
    {
        for (int i = 0; i < listFx.Count; i++)
        {
            listFx[i].Run();
        }
    }
    public void Remove(FXBase removeFx)
    {
        listFx.Remove(removeFx);
    }


    public FXBase Play(int id, Vector3 position, Vector3 end, float time)
    {
        FXBase cFxBase = GetFx(id);
        if (cFxBase != null)
        {
            cFxBase.Play(position, end, time);
        }
        return cFxBase;
    }

    public FXBase Play(int id, Vector3 position, float time)
    {
        // Unlike the other overloads, this one instantiates the raw asset itself and does not
        // null-check the result.
        FXBase cFxBase = GetObjAddFx(id);
        cFxBase.Play(position,time);
        return cFxBase;
    }

    public FXBase Play(FxModel fxModel)
    {
        // An id of 0 means "no effect" and returns null without any lookup or log.
        if (fxModel.id == 0) { return null; }
        FXBase cFx = Singleton<FxLoader>.Instance.Load<FXBase>(CTable<int, EffectModel, EffectList>.Find(fxModel.id).name);
        if (cFx == null)
        {
            Debug.LogError("Lose fx res. id is : " + fxModel.id);
            return null;
        }
        cFx.Play(fxModel.direction, fxModel.removeTime);
        listFx.Add(cFx);
        return cFx;
    }

    public FXBase Play(FxModel fxModel, Vector3 pos)
    {
        if (fxModel.id == 0) { return null; }
        FXBase cFx = GetFx(fxModel.id);
        if (cFx == null)
        {
            Debug.LogError("Lose fx res. id is : " + fxModel.id);
            return null;
        }
        cFx.Play(pos, fxModel.removeTime);
        listFx.Add(cFx);
        return cFx;
    }

    public FXBase Play(FxModel fxModel, Transform tranFollow)
    {

        if (fxModel.id == 0) { return null; }

        FXBase cFx = null;
        Transform tranF = null;
        int number = 0;

        // The follow mode depends on the bone type. C_Root follows the transform itself with a
        // purely vertical offset taken from the avatar's header position. NULL plays at the
        // transform's current position without following it. Any other bone follows that bone if
        // it exists, and otherwise follows the transform itself.
        if (fxModel.boneType == BoneType.C_Root)
        {
            // This case requires an AvatarBase on tranFollow, and only the height of HeaderPos is
            // kept.
            fxModel.offset = tranFollow.GetComponent<AvatarBase>().HeaderPos();
            fxModel.offset.x = 0;
            fxModel.offset.z = 0;
            tranF = tranFollow;
            cFx = GetFx(fxModel.id, tranFollow.position, tranFollow.eulerAngles);
            if (cFx != null)
            {
                cFx.tran.localScale = tranFollow.localScale;
                cFx.Play(tranFollow, fxModel.offset, fxModel.removeTime, number, tranFollow.eulerAngles, fxModel.fxLoopType);
            }
        }
        else if (fxModel.boneType == BoneType.NULL)
        {
            cFx = GetFx(fxModel.id, tranFollow.position, tranFollow.eulerAngles);
            if (cFx != null)
            {
                cFx.tran.localScale = tranFollow.localScale;
                cFx.Play(tranFollow.position, fxModel.offset, fxModel.removeTime, number, tranFollow.eulerAngles, fxModel.fxLoopType);
            }

        }
        else
        {
            if (Singleton<BoneCore>.Instance.GetTran(BoneType.b_Peivis, tranFollow) != null)
            {
                if (fxModel.boneType != BoneType.b_Weapon_L || fxModel.boneType != BoneType.b_Weapon_R)
                {
                    number = 2;
                }           
            }
            // The number 1 marks an effect attached to the found bone, and 0 marks a fallback to
            // the root transform. This value overwrites anything set above.
            Transform tran = Singleton<BoneCore>.Instance.GetTran(fxModel.boneType, tranFollow);
            if (tran != null)
            {
                number = 1;
                tranF = tran;
            }
            else
            {
                number = 0;
                tranF = tranFollow;
            }

            cFx = GetFx(fxModel.id, tranF.position, tranF.eulerAngles);
            if (cFx != null)
            {
                // In all three modes the effect copies the follow target's local scale, not the
                // bone's.
                cFx.tran.localScale = tranFollow.localScale;
                cFx.Play(tranF, fxModel.offset, fxModel.removeTime, number, tranF.eulerAngles, fxModel.fxLoopType);
            }
        }



        if (cFx == null)
        {
            Debug.LogError("Lose fx res. id is : " + fxModel.id);
            return null;
        }
        listFx.Add(cFx);
        // Only effects that were actually created reach this point and are passed to PauseShow.
        SingletonUnity<PauseShow>.Instance.IsBigFx(cFx); 
        return cFx;
    }

    public void Play(string name, Vector3 pos, float _totalTime , Vector3 angle)
    {
        // This loads and places the effect and sets its time, but does not start it, add it to
        // listFx or return it.
        FXBase cFxBase = Singleton<FxLoader>.Instance.Load<FXBase>(name);
        if (cFxBase != null)
        {
            cFxBase.time = _totalTime;
            cFxBase.tran.position = pos;
            cFxBase.tran.eulerAngles = angle;
        }
    }

    public FXBase GetFx(int id)
    {
        EffectModel model = CTable<int, EffectModel, EffectList>.Find(id);
        return Singleton<FxLoader>.Instance.Load<FXBase>(model.name);
    }

    public FXBase GetFx(int id, Vector3 pos, Vector3 angle)
    {
        EffectModel model = CTable<int, EffectModel, EffectList>.Find(id);
        return Singleton<FxLoader>.Instance.Load<FXBase>(model.name,pos, angle);
    }

    private FXBase GetObjAddFx(int id)
    {
        EffectModel model = CTable<int, EffectModel, EffectList>.Find(id);
        // The loaded asset is renamed before Instantiate so the copy carries the table name. A
        // plain FXBase is added if the prefab has none, so the caller always gets a component.
        UnityEngine.Object o = Singleton<FxLoader>.Instance.Load(model.name);
        o.name = model.name;
        GameObject cObj = UnityEngine.Object.Instantiate(o) as GameObject;
        FXBase cFx = cObj.GetComponent<FXBase>();
        if (cFx == null)
        {
            cFx = cObj.AddComponent<FXBase>();
        }
        return cFx;
    }

    /// <summary>
    /// Plays the fixed effect 999999 on the d_Spine_F bone for 1.2 seconds. It tags the effect with
    /// the avatar id so Setlayer and Stop can find it by hero.
    /// </summary>
    public void ShowBigSkill(Transform tran, int _avatar_id)
    {
        FxModel fxm;
        fxm = new FxModel();
        fxm.id = 999999;
        fxm.removeTime = 1.2f;
        fxm.boneType = BoneType.d_Spine_F;
        FXBase fx = Singleton<FXmanager>.Instance.Play(fxm, tran);
        if (fx != null)
        {
            fx.avatarid = _avatar_id;
            SingletonUnity<PauseShow>.Instance.IsBigFx(fx); 
        }

    }
}

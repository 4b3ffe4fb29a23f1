using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using game.module.question;
using System;

/// <summary>
/// Static helper with no instances; every spawned effect is tracked in particleDic so it can later
/// be destroyed by ID or all at once.
/// </summary>
public class ParticleManager  
{
    // Effects are stored in Resouce/Fx
    private const string EffectFolder = "Fx/"; 

    public static int ComposeFrame1 = 4003;
    public static int ComposeFrame2 = 4004;
    public static int ComposeLightning = 4005;
 
    /// <summary>
    /// particle dictionary 特效GameObject容器
    /// </summary>
    public static Dictionary<string, List<GameObject>> particleDic = new Dictionary<string, List<GameObject>>();

	/// <summary>
	/// Particlesystem update when the time is playing
	/// </summary>
	/// <returns>The particle.</returns>
	/// <param name="parent">Parent.</param>
	/// <param name="localPosi">Local posi.</param>
	/// <param name="ParticleID">Particle id.</param>
	/// <param name="actionCallBack">Action call back.</param>
	/// <param name="callBackDelay">Call back delay.</param>
	public static IEnumerator AddParticle(GameObject parent, Vector3 localPosi, int ParticleID, Action actionCallBack, int callBackDelay)
	{
		// The effect is spawned at once, and only the callback waits. WaitForSeconds needs the
		// caller to run this through StartCoroutine, or nothing after the first yield ever runs.
		AddParticle (parent, localPosi, ParticleID);
		yield return new WaitForSeconds (callBackDelay);
		actionCallBack ();
	}
 
	/// <summary>
	/// 创建特效方法
	/// </summary>
	/// <param name="parent">父</param>
	/// <param name="localPosi">本地位置</param>
	/// <param name="ParticleID">特效ID</param>
	/// <returns></returns>
	public static GameObject AddParticle(GameObject parent, Vector3 localPosi, int ParticleID)
	{	
		// Effects are keyed by their trimmed table name rather than by ID, so two IDs that share a
		// name share one list in particleDic.
		string ParticleName = CTable<int, EffectModel, EffectList>.Find (ParticleID).name.Trim ();
		//加载特效预置
		GameObject particleRes = Resources.Load (EffectFolder + ParticleName) as GameObject;
		//创建预置
		GameObject g = NGUITools.AddChild(parent,particleRes);
		//坐标设置
		g.transform.localPosition = localPosi;

		// The first effect of a name creates its list; later effects with the same name are
		// appended to it, so RemoveParticle destroys every copy together.
		if(particleDic.ContainsKey(ParticleName))
		{
			particleDic[ParticleName].Add(g);
		}
		else
		{
			particleDic[ParticleName] = new List<GameObject>();
			particleDic[ParticleName].Add(g);
		}

        //返回GO
        return g;
	}

	/// <summary>
	/// 创建3D特效方法
	/// </summary>
	/// <returns>The particle.</returns>
	/// <param name="posi">Posi.</param>
	/// <param name="ParticleID">Particle id.</param>
	/// <param name="actionCallBack">Action call back.</param>
	/// <param name="callBackDelay">Call back delay.</param>
	public static IEnumerator Add3DParticle(Vector3 posi, int ParticleID, Action<object> actionCallBack, object obj, int callBackDelay)
    {
		// Unlike the 2D path, this load does not prepend EffectFolder, so the table name itself
		// must be the full path under Resources.
		string ParticleName = CTable<int, EffectModel, EffectList>.Find (ParticleID).name.Trim ();
        //enabling 3d camera
        NGUITools.SetActive(UIManager.mInstance.ThreeDCamera.gameObject , true);
        //load prepared particle
        GameObject pre = Resources.Load(ParticleName) as GameObject;

        //instantiate particle
        GameObject go = NGUITools.AddChild(UIManager.mInstance.ThreeDCamera.transform.parent.gameObject , pre);

        //set pos
        //按坐标算法， 屏幕坐标的z等于2d相机的z轴距离 ， 转换到3d坐标系后也是相同的值
        Vector3 post = UIManager.mInstance.uiCamera.camera.WorldToScreenPoint(posi);
        // The screen point keeps the 2D camera's z distance, and the 3D camera reuses that same
        // depth to place the effect in its own space.
        Vector3 post2 = UIManager.mInstance.ThreeDCamera.ScreenToWorldPoint(post);

        go.transform.position = post2;

        //set layer
        NGUITools.SetLayer(go, LayerMask.NameToLayer("Particles"));

        // Registered under the same dictionary as 2D effects, so RemoveParticle and RemoveAll also
        // clear 3D ones.
        if (particleDic.ContainsKey(ParticleName))
        {
            particleDic[ParticleName].Add(go);
        }
        else
        {
            particleDic[ParticleName] = new List<GameObject>();
            particleDic[ParticleName].Add(go);
        }

        // callBackDelay is whole seconds; 0 still waits one frame before the callback runs.
        yield return new WaitForSeconds(callBackDelay);
        actionCallBack(obj);
    }

    /// <summary>
    /// 删除指定ID的特效
    /// </summary>
    /// <param name="ParticleID">特效ID</param>
    public static void RemoveParticle(int ParticleID)
    {
		string ParticleName = CTable<int, EffectModel, EffectList>.Find (ParticleID).name.Trim ();

        // Unknown or already removed names are ignored, so calling this twice is harmless.
        if (particleDic.ContainsKey(ParticleName))
        {
            foreach (GameObject go in particleDic[ParticleName])
            {
                GameObject.Destroy(go);
            }
			particleDic[ParticleName].Clear ();
			particleDic.Remove(ParticleName);
        }
    }

    /// <summary>
    /// Removes all.
    /// </summary>
    public static void RemoveAll()
    {
        // The key is removed and the dictionary is cleared only after the loop, because changing
        // particleDic while enumerating it would throw.
        foreach (KeyValuePair<string, List<GameObject>> kv in particleDic)
        {
            foreach (GameObject go in kv.Value)
            {
                GameObject.Destroy(go);
            }
            kv.Value.Clear();
        }
        particleDic.Clear();
    }
}

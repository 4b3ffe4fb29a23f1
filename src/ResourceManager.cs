/*
 * Tracks queued resource loads. A Loader collects LoaderRequests through LoadRes, each request
 * keeps a reference to its Loader, and OnFinish removes the request from that Loader's list.
 * ResourceManager holds the loader list and exposes itself as Instance once OnBaseAwake runs. Its
 * DownLoad coroutine starts an async Resources load and finishes the request one frame later.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ResourceManager : GameBase
{
    public static ResourceManager Instance;
    private int i = 0;

    /// <summary>
    /// 加载器队例
    /// </summary>
    public List<Loader> loadList = new List<Loader>();

    public override void OnBaseAwake()
    {
        base.OnBaseAwake();

        // Set on awake, so it is null before that, and the last instance to awake wins.
        Instance = this;		
    }

    /// <summary>
    /// 每帧刷新
    /// </summary>
    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
    }

    private void Loading()
    {
        if (loadList.Count > 0)
        {
            for (i = 0; i < loadList.Count; i++)
            {
            }
        }
    }

	public void Download() {
	}

	private IEnumerator DownLoad(LoaderRequest load)
	{
		ResourceRequest rq = Resources.LoadAsync(load.path);
		yield return null;
		
		load.OnFinish();
	}
}

/// <summary>
/// 加载器
/// </summary>
public class Loader
{
    /// <summary>
    /// 加载完成回调
    /// </summary>
    public LoaderDelegate loaderHandle;

    /// <summary>
    /// 请求队例
    /// </summary>
    public List<LoaderRequest> requestList = new List<LoaderRequest>();

    public void LoadRes(string path, int typeID)
    {
        // The request gets this loader as its owner so that OnFinish can remove it.
        requestList.Add(new LoaderRequest(path, typeID, this));
    }

    public void RemoveList(LoaderRequest request)
    {
        requestList.Remove(request);	
    }
}

/// <summary>
/// 请求单位
/// </summary>
public class LoaderRequest
{
    public string path = string.Empty;
    public string name = string.Empty;
    public bool isload;
    public int type;
    public Loader loader;

    public UnityEngine.Object obj;
    public UnityEngine.Object[] objs;
    
    public LoaderRequest(string _path, int typeID, Loader loaderCall)
    {
        path = _path;
        type = typeID;
        loader = loaderCall;
    }

    public void OnFinish()
    {
        // LoaderRequest does not override Equals, so only this exact request leaves the list.
        loader.RemoveList(this);
    }
}

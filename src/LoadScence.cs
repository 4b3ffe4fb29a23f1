/*
 * Previews asset bundles from a URL built from two input fields. Depending on the popup value, it
 * either instantiates the bundle's main asset as a model, or downloads the bundle and additively
 * loads the scene named in the name field. After a scene load succeeds, the scene's main camera
 * gets CameraCtrlScript, and buttons switch between it and a first-person prefab with its own
 * camera. Failed scene loads and the return button reload ScencePreview.
 */
using UnityEngine;
using System.Collections;

public class LoadScence : MonoBehaviour {

    public UISprite spr_AddScence;
    public UILabel lbl_Progress;
    public UISprite spr_FirstPerson;
    public UISprite spr_Overview;
    public GameObject pre_FirstPerson;
    /// <summary>
    /// Created on first use by FirstPerson_OnClickHandler, then only toggled active and inactive.
    /// </summary>
    GameObject firstPerson;
    GameObject go_MainCamera;
    public UIInput input_URL;
    public UIInput input_Name;
    public UIPopupList popup_ResourceType;
    public Camera camera_GameObject;
    public GameObject go_Return;

    GameObject previousLoadGo;            //之前加载过的对象
    WWW download;                         //下载变量
    string path = "http://203.0.113.10:8080/download/PC/battle.unity3d";

	void Start () {
        // Handlers receive the clicked object, which lets AddScence_OnClickHandler hide its own
        // button.
        UIEventListener.Get(spr_AddScence.gameObject).onClick = AddScence_OnClickHandler;
        UIEventListener.Get(spr_FirstPerson.gameObject).onClick = FirstPerson_OnClickHandler;
        UIEventListener.Get(spr_Overview.gameObject).onClick = Overview_OnClickHandler;
        UIEventListener.Get(go_Return).onClick = Return_OnClickHandler;
    }
	
	void Update () {
        //进度条信息返回
        if (download != null && download.isDone == false)
        {
            // Only LoadScene sets download, so only scene loads show progress. Example: a progress
            // of 0.4567 shows "45.67%", and 0.05 shows "05.00%".
            lbl_Progress.text = (download.progress * 100.0f).ToString("00.00") + "%";
        }
        if (download != null && download.isDone)
        {
            lbl_Progress.text = string.Empty;
        }
	}

    /// <summary>
    /// 添加场景
    /// </summary>
    void AddScence_OnClickHandler(GameObject target)
    {
        // 合成完整 URL  
        string url = input_URL.value + input_Name.value + ".unity3d";

        //卸载之前加载过的对象
        if (previousLoadGo != null)
        {
            // Only the model path sets previousLoadGo, so this removes the last loaded model
            // before the next load.
            Destroy(previousLoadGo);
            Resources.UnloadUnusedAssets();//卸载未使用的资源文件
        }
        if (popup_ResourceType.value == "模型")
        {
            
            StartCoroutine(LoadMainGameObject(url));
        }
        else if (popup_ResourceType.value == "场景")
        {
            // The button and inputs are hidden and not shown again here; only reloading
            // ScencePreview restores them.
            NGUITools.SetActive(target, false);
            NGUITools.SetActive(input_URL.gameObject, false);
            NGUITools.SetActive(input_Name.gameObject, false);
            NGUITools.SetActive(popup_ResourceType.gameObject, false);
            StartCoroutine(LoadScene(url));
        }
    }

    /// <summary>
    /// 第一人称
    /// </summary>
    void FirstPerson_OnClickHandler(GameObject target)
    {
        if (firstPerson == null)
        {
            // Spawns at (0, 1, 0). Camera depth 5 is above the depth 1 that LoadScene gives the
            // main camera, so this camera draws on top.
            firstPerson = Instantiate(pre_FirstPerson, new Vector3(0, 1, 0), Quaternion.identity) as GameObject;
            Camera cellCamera = firstPerson.GetComponentInChildren<Camera>();
            if (cellCamera != null)
            {
                cellCamera.depth = 5;
            }
        }
        else
        {
            NGUITools.SetActive(firstPerson, true);
        }
        // Hides the scene camera and swaps the two mode buttons, so only the button for the other
        // view is visible.
        NGUITools.SetActive(go_MainCamera, false);
        NGUITools.SetActive(spr_FirstPerson.gameObject, false);
        NGUITools.SetActive(spr_Overview.gameObject, true);
    }

    /// <summary>
    /// 查看全貌
    /// </summary>
    void Overview_OnClickHandler(GameObject target)
    {
        NGUITools.SetActive(firstPerson, false);
        NGUITools.SetActive(go_MainCamera, true);
        NGUITools.SetActive(spr_FirstPerson.gameObject, true);
        NGUITools.SetActive(spr_Overview.gameObject, false);
    }

    /// <summary>
    /// 返回浏览场景
    /// </summary>
    void Return_OnClickHandler(GameObject target)
    {
        // LoadLevel replaces all loaded scenes, which discards the additively loaded one.
        Application.LoadLevel("ScencePreview");
    }

    /// <summary>
    /// 加载 Bundle 包  
    /// </summary>  
    IEnumerator LoadMainGameObject(string path)
    {
        WWW bundle = new WWW(path);
        // Waits until the download finishes. A failed download, or a bundle without a main asset,
        // leaves the message in the name field instead.
        yield return bundle;
        // 加载资源文件，获取正确的游戏场景 URL  
        if (bundle.assetBundle == null || bundle.assetBundle.mainAsset == null)
        {
            input_Name.value = "请输入正确的资源名称！";
        }
        else
        {
            // Yielding the instantiated object only waits one frame. Unload(false) frees the
            // bundle but keeps the assets used by the instance.
            yield return previousLoadGo = Instantiate(bundle.assetBundle.mainAsset, new Vector3(0, -1, 0), Quaternion.identity) as GameObject;
            bundle.assetBundle.Unload(false);
        }
    }

    /// <summary>
    /// 加载游戏场景  
    /// </summary>  
    IEnumerator LoadScene(string path)
    {
        //离线下载资源  
        download = WWW.LoadFromCacheOrDownload(path, 1);
        // LoadFromCacheOrDownload with version 1 reuses the cached copy for that version instead
        // of downloading again.
        yield return download;
        if (download.assetBundle == null)
        {
            Application.LoadLevel("ScencePreview");
            yield break;
        }
        //获取加载的AssetBundle信息  
        AssetBundle bundle = download.assetBundle;

        // 资源文件加载完毕，加载游戏场景  
        AsyncOperation async = Application.LoadLevelAdditiveAsync(input_Name.value);
        // The scene name comes from the name field and has to match a scene inside the bundle.
        yield return async;

        // 卸载场景资源文件  
        download.assetBundle.Unload(false);

        if (Camera.main == null)//如果相机为Null,说明输入了错误的资源名称
        {
            Application.LoadLevel("ScencePreview");
            yield break;
        }
        go_MainCamera = Camera.main.gameObject;
        // Depth 1 keeps the scene camera below the first-person camera at depth 5.
        Camera.main.depth = 1;
        Camera.main.gameObject.AddComponent<CameraCtrlScript>();
        NGUITools.SetActive(spr_FirstPerson.gameObject, true);
        NGUITools.SetActive(go_Return, true);
    }
}

/*
 * Starts a level from its scene table row: weather effect, additive map load, render settings and
 * music. Both Create methods return null.
 */
using UnityEngine;
using System;

public class SceneManager : Singleton<SceneManager> {
    public SceneManager()
    {
    }


    public GameObject Create(int id) 
    {
        SceneResModel model = CTable<int, SceneResModel, SceneResList>.Find(id);

        string path = model.path;

        //关卡天气特效
        if (model.weather != 0) {
            Singleton<FXmanager>.Instance.Play(model.weather, CameraObject.Instance.tran.position, Vector3.zero, 100000.0f);
        }

       // An empty path logs the error and skips loading and music, though the weather effect has
       // already started.
       if (path == string.Empty)
        {
            Debug.LogError("Error Scene id is:" + id);
        }
        else
        {
            Create(path);

            //关卡音乐
            if (model.music != 0)
            {
                SoundManager.Instance.PlayMusic(model.music);
            }
        }
        
        return null; 
    }

    public GameObject Create(string path)
    {


        // Every "Scene" in the path becomes "Map", e.g. "Scene/Forest" loads "Map/Forest", while
        // render settings use the unchanged path.
        string scenePath = path.Replace("Scene", "Map");
        ApplicationHelper.LoadLevelAdditiveAsync(scenePath);



        //RenderSettings
        Singleton<RenderManager>.Instance.Set(path);

        return null;

    }
}

/*
 * Applies a scene's fog, ambient light and lightmaps from a render table row chosen by a string
 * key, the scene path when SceneManager calls it.
 */
using UnityEngine;

public class RenderManager : Singleton<RenderManager> {
    public RenderManager()
    {
    }

    public void Set(string renderString)
    {
        RenderModel model = CTable<string, RenderModel, RenderList>.Find(renderString);
        // An empty or null id means no row matched, and the current settings are left alone.
        if (model.id == null || model.id == string.Empty)
        {
            return;
        }

        //雾效
        RenderSettings.fog = model.fog;
        RenderSettings.fogColor = model.fogColor;
        RenderSettings.fogMode = model.fogMode;
        RenderSettings.fogDensity = model.FogDensity;
        RenderSettings.fogStartDistance = model.LinearFogStart;
        RenderSettings.fogEndDistance = model.LinearFogEnd;

        //环境光照
        RenderSettings.ambientLight = model.AmbientLight;

        // Without far lightmaps the existing lightmaps stay; otherwise entry i of the row becomes
        // lightmap index i.
        if (model.lightmapFar == null || model.lightmapFar.Length <= 0)
        {
            return;
        }

        LightmapData[] temp = new LightmapData[model.lightmapFar.Length];

        for (int i = 0; i < temp.Length; i++)
        {
            temp[i] = new LightmapData();
            temp[i].lightmapFar = model.lightmapFar[i];
        }
        LightmapSettings.lightmaps = temp;
    }
}

using UnityEngine;

/// <summary>
/// Character and scene model prefabs, under Resources/Model.
/// </summary>
public class ModelLoader : LoaderBase<ModelLoader>
{
    public ModelLoader()
    {
        loaderName = "Model/";
    }
}

using UnityEngine;

/// <summary>
/// Effect prefabs, under Resources/Fx, named as in the Effect table.
/// </summary>
public class FxLoader : LoaderBase<FxLoader>
{
    public FxLoader()
    {
        loaderName = "Fx/";
    }
}

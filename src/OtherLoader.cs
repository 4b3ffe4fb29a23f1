using UnityEngine;

/// <summary>
/// Other prefabs (the guide camera), under Resources/Other.
/// </summary>
public class OtherLoader : LoaderBase<OtherLoader>
{
    public OtherLoader()
    {
        loaderName = "Other/";
    }
}

using UnityEngine;

/// <summary>
/// UI prefabs, under Resources/UI (HudRes paths and panel parts such as Common/ItemBox).
/// </summary>
public class HudLoader : LoaderBase<HudLoader>
{
    public HudLoader()
    {
        loaderName = "UI/";
    }
}

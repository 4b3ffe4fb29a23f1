using UnityEngine;

/// <summary>
/// Battle UI prefabs, under Resources/orc (ui/hpBar and the like).
/// </summary>
public class OrcLoader : LoaderBase<OrcLoader>
{
    public OrcLoader()
    {
        loaderName = "orc/";
    }
}

using UnityEngine;

/// <summary>
/// Resources loaded by their bare name (sound clips without a SoundRes row), under Resources/Raw.
/// </summary>
public class RawLoader : LoaderBase<RawLoader>
{
    public RawLoader()
    {
        loaderName = "Raw/";
    }
}

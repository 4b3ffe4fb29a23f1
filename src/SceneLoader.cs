/*
 * Loader singleton whose constructor sets its loaderName prefix to "Scene/".
 */
using UnityEngine;

public class SceneLoader :LoaderBase<SceneLoader>
{
    public SceneLoader()
	{
        loaderName = "Scene/";
	}
}

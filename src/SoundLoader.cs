/*
 * Loader singleton whose constructor sets its loaderName prefix to "Sound/".
 */
using UnityEngine;

public class SoundLoader :LoaderBase<SoundLoader>
{

    public SoundLoader()
	{
		loaderName = "Sound/";
	}
}

/*
 * Loader singleton whose constructor sets its loaderName prefix to "Texture/".
 */
using UnityEngine;

public class TextureLoader :LoaderBase<TextureLoader>
{
    public TextureLoader()
	{
		loaderName = "Texture/";
	}
}

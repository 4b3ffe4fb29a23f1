/*
 * Loads a texture by name through TextureLoader and casts the result to Texture.
 */
using UnityEngine;

public class TextureManager : Singleton<TextureManager>
{
    public TextureManager()
    {
    }

    public Texture Create(string name)
    {
        Texture _texture = (Texture)Singleton<TextureLoader>.Instance.Load(name);

        return _texture;
    }
}

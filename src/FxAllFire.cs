/*
 * When the base starts, this replaces the fire particle material's texture with one created from
 * the localized "pic_fire" entry.
 */
using UnityEngine;
/// <summary>
/// 火效果
/// </summary>
public class FxAllFire : GameBase
{
    public ParticleSystem particelSystem;
    public override void OnBaseStart()
    {
        base.OnBaseStart();
        particelSystem.renderer.material.mainTexture = Singleton<TextureManager>.Instance.Create(Locallanguage.Get("pic_fire"));
    }
}

/*
 * Plays background music on one AudioSource and one-shot effects on another, with isMusic and
 * isSound gating each. Sound ids resolve through the SoundResModel table to a name that
 * SoundLoader loads; PlayRaw uses RawLoader instead. Instance is assigned in OnBaseStart, so
 * static callers need that to have run. Closing sound only blocks later effects and does not cut
 * clips already playing. PlayMusic stores and loops the clip even while music is off, so a later
 * OpenMusic starts it.
 */
using UnityEngine;

public class OrcAudioManager : GameBase
{
    private int counter;
    public bool isMusic = true;
    public bool isSound = true;
    public AudioSource MusicAudio;
    public AudioSource SoundFxAudio;
    public static OrcAudioManager Instance = null;

    public void CloseMusic()
    {
        this.isMusic = false;
        this.MusicAudio.Stop();
    }

    public void CloseSound()
    {
        this.isSound = false;
    }

    public override void OnBaseStart()
    {
        base.OnBaseStart();
        Instance = this;
    }

    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
    }

    public void OpenMusic()
    {
        this.isMusic = true;
        this.MusicAudio.Play();
    }

    public void OpenSound()
    {
        this.isSound = true;
    }

    /// <summary>
    /// Uses the table entry without checking its id, unlike the int overload.
    /// </summary>
    public void Play(SoundModel soundModel)
    {
        if (this.isSound)
        {
            SoundResModel model = CTable<int, SoundResModel, SoundResList>.Find(soundModel.id);
            AudioClip clip = Singleton<SoundLoader>.Instance.Load(model.name) as AudioClip;
            this.SoundFxAudio.PlayOneShot(clip);
        }
    }

    public void Play(int id)
    {
        if (this.isSound)
        {
            SoundResModel model = CTable<int, SoundResModel, SoundResList>.Find(id);
            // An entry whose id is 0 is treated as not found, and nothing plays.
            if (model.id != 0)
            {
                AudioClip clip = Singleton<SoundLoader>.Instance.Load(model.name) as AudioClip;
                this.SoundFxAudio.PlayOneShot(clip);
            }
        }
    }

    public void Play(string name)
    {
        if (this.isSound)
        {
            AudioClip clip = Singleton<SoundLoader>.Instance.Load(name) as AudioClip;
            this.SoundFxAudio.PlayOneShot(clip);
        }
    }

    /// <summary>
    /// Passes only the name on to Play(string).
    /// </summary>
    public void Play(string strSound, float time)
    {
        if (this.isSound)
        {
            this.Play(strSound);
        }
    }

    public void PlayerNullMusic()
    {
        this.MusicAudio.clip = null;
    }

    /// <summary>
    /// Music plays only when isMusic is true, but the clip is set either way.
    /// </summary>
    public void PlayMusic(int id)
    {
        SoundResModel model = CTable<int, SoundResModel, SoundResList>.Find(id);
        if (model.id != 0)
        {
            AudioClip clip = Singleton<SoundLoader>.Instance.Load(model.name) as AudioClip;
            this.MusicAudio.clip = clip;
            this.MusicAudio.loop = true;
            if (this.isMusic)
            {
                this.MusicAudio.Play();
            }
        }
    }

    /// <summary>
    /// Loads through RawLoader rather than SoundLoader but is gated by the same isSound flag.
    /// </summary>
    public void PlayRaw(string name)
    {
        if (this.isSound)
        {
            AudioClip clip = Singleton<RawLoader>.Instance.Load(name) as AudioClip;
            this.SoundFxAudio.PlayOneShot(clip);
        }
    }
}

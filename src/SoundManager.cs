/*
 * Plays sound effects and looping background music through two AudioSources, gated by the isSound
 * and isMusic flags. Clips come from SoundLoader by table name, or from RawLoader for PlayRaw. The
 * static Instance is assigned in OnBaseStart, so calls through it before then find it null.
 */
using UnityEngine;

public class SoundManager : GameBase
{
    private int counter = 0;
    public AudioSource MusicAudio;
    public AudioSource SoundFxAudio;

    public bool isMusic = true;
    public bool isSound = true;

    public static SoundManager Instance = null;
    private static SoundManager _Instance;
    public SoundManager()
    {
    }

    // Use this for initialization
    public override void OnBaseStart()
    {
        base.OnBaseStart();
        Instance = this;  
    }

    // Update is called once per frame
    public override void OnBaseUpdate()
    {
        base.OnBaseUpdate();
    }

    //通过ID播放音效
    public void Play(int id)
    {
        if (isSound == false)
        {
            return;
        }

        SoundResModel resModel = CTable<int, SoundResModel, SoundResList>.Find(id);
        // An id of 0 means the table lookup found no row, and nothing plays.
        if (resModel.id != 0)
        {
            AudioClip clip = Singleton<SoundLoader>.Instance.Load(resModel.name) as AudioClip;
            //防止播放叠加 PlayOneShot
            SoundFxAudio.PlayOneShot(clip);
        }          
    }

    public void Play(string name)
    {
        if (isSound == false)
        {
            return;
        }

        AudioClip clip = Singleton<SoundLoader>.Instance.Load(name) as AudioClip;

        SoundFxAudio.PlayOneShot(clip);
    }

    public void PlayRaw(string name)
    {
        if (isSound == false)
        {
            return;
        }

        AudioClip clip = Singleton<RawLoader>.Instance.Load(name) as AudioClip;

        SoundFxAudio.PlayOneShot(clip);
    }

    public void Play(SoundModel soundModel)
    {
        if (isSound == false)
        {
            return;
        }

        // Unlike Play(int), this overload loads the looked-up name without checking the row id.
        SoundResModel resModel = CTable<int, SoundResModel, SoundResList>.Find(soundModel.id);
        AudioClip clip = Singleton<SoundLoader>.Instance.Load(resModel.name) as AudioClip;
        //防止播放叠加 PlayOneShot
        SoundFxAudio.PlayOneShot(clip);
    }

    public void Play(string strSound, float time)
    {
        if (isSound == false)
        {
            return;
        }

        Play(strSound);
        
    }
    public void PlayMusic(int id)
    {
        SoundResModel resModel = CTable<int, SoundResModel, SoundResList>.Find(id);
        if (resModel.id != 0)
        {
            AudioClip clip = Singleton<SoundLoader>.Instance.Load(resModel.name) as AudioClip;
            // The clip and looping are set even when music is off, so a later OpenMusic starts
            // this track.
            MusicAudio.clip = clip;
            MusicAudio.loop = true;

            // With music off the method stops here, after the clip is in place but before
            // playback.
            if (isMusic == false)
            {
                return;
            }

            MusicAudio.Play();
        }
    }

    public void PlayerNullMusic()
    {
        MusicAudio.clip = null;
    }

    public void CloseSound()
    {
        this.isSound = false;
    }

    public void OpenSound()
    {
        this.isSound = true;
    }

    public void CloseMusic()
    {
        this.isMusic = false;
        // Stop followed by Play in OpenMusic restarts the current clip from its beginning.
        MusicAudio.Stop();
    }

    public void OpenMusic()
    {
        this.isMusic = true;
        MusicAudio.Play();
    }
}

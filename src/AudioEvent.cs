/// <summary>
/// Description:音效播放类。将每个音效脚本挂到一个对象上面，而非直接挂在有声音的对象上面。
/// </summary>
using UnityEngine;

public class AudioEvent : MonoBehaviour 
{
	#region 某个音效的特有属性

    /// <summary>
    /// 是否循环
    /// </summary>
	public bool loop
    {
        get { return audioSource.loop; }
        set { audioSource.loop = value; }
    }
    /// <summary>
    /// 是否淡入
    /// </summary>
    private bool m_fadeIn;
    /// <summary>
    /// 是否淡出
    /// </summary>
    private bool m_fadeOut;


    /// <summary>
    /// 音效绑定的对象，如果不为空，则音效的位置会跟随绑定对象的位置移动。
    /// </summary>
    private Transform m_host;
    
    /// <summary>
    /// 音效是否能够播放
    /// </summary>
    private bool enable;

    /// <summary>
    /// 音量
    /// </summary>
	public float volume
    {
        get { return audioSource.volume; }
        set { audioSource.volume = value; }
    }

    /// <summary>
    /// 声音源
    /// </summary>
    private AudioSource m_audioSource;
	public AudioSource audioSource
    {
        get { return m_audioSource; }
        set { m_audioSource = value; }
    }

    /// <summary>
    /// 设置音效绑定的对象，如果不为空，则音效的位置会跟随绑定对象的位置移动。
    /// </summary>
    public Transform host
	{
		set { this.m_host = value; }
		get { return m_host; }
	}
	#endregion

	#region unity脚本周期方法。Awake、Update、LateUpdate...
	/// <summary>
	/// The AudioSource must sit on this same GameObject; without one, loop, volume and the play
	/// methods fail on null.
	/// </summary>
	void Awake()
    {
        m_audioSource = this.gameObject.GetComponent<AudioSource>();
    }
    void Update()
    {
        // Without a host, or after Pause or Stop, neither following nor repeating runs.
        if (null == m_host || !enable) return;

        // Copied every frame, so the sound keeps up with a moving host.
        this.transform.position = m_host.position;

        /*--------为了实现循环播放（间隔循环）功能--------*/
        if (this.loop && !this.audioSource.isPlaying)
        {
            this.Play();
        }
    }
    #endregion

    #region 声音控制方法
    /// <summary>
    /// 播放
    /// </summary>
    public void Play()
    {
		audioSource.Play();
		// Pause and Stop clear this flag, and that ends the restarts in Update.
		enable = true;
    }
    /// <summary>
    /// 暂停
    /// </summary>
    public void Pause()
    {
		audioSource.Pause();
		enable = false;
    }
    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
		audioSource.Stop();
		enable = false;
    }
    /// <summary>
    /// 是否正在播放
    /// </summary>
    public bool isPlaying()
    {
        return this.audioSource.isPlaying;
    } 
    #endregion
}

/// <summary>
/// 关卡里管理关卡里的音效和bgm
/// </summary>
using UnityEngine;  
using System.Collections.Generic;
  
public class AudioMgr : MonoBehaviour {  
	
	/// <summary>
	/// 关卡内常用音效及bgm节点存放
	/// </summary>
	public static Dictionary<AudioID, Transform> SoundDic = new Dictionary<AudioID, Transform>();
	
	private static Dictionary<string,int> maxNum;
	/// <summary>
	/// Values run from 0 to 16 in declaration order, so inserting a member shifts the int value of
	/// every member after it.
	/// </summary>
	public enum AudioID : int{
		BGM_Battle_Begin,

		BGM_Battle,

		BGM_Battle_Win,

		BGM_Battle_Lose,

		SE_Battle_Cheer,

		SE_Skill_Att,

		SE_Skill_ULT,

		SE_Skill_Heal,

		SE_Skill_Storm,

		SE_Idle_Talk1,

		SE_Idle_Talk2,

		SE_Idle_Talk3,

		SE_Idle_Talk4,

		SE_Idle_Talk5,

		SE_DEATH,

		SE_Skill_DR_ULT,

		TB_ULT
	}
	
   

    void Start()
    {
		// Requires a child named "Source"; each of its direct children is one sound node.
		Transform source = transform.FindChild("Source");
		foreach (Transform sound in source)
		{
			// Matching is exact and case-sensitive on the child's name, and three labels differ
			// from their enum names: "Bgm_Battle", "SE_Skill_ATK" and "SE_SKill_Storm". A child
			// whose name matches no label falls to default and is not registered, so Play for that
			// ID does nothing.
			switch (sound.name)
			{
				case "BGM_Battle_Begin": SoundDic[AudioID.BGM_Battle_Begin] = sound; break;
					
				case "Bgm_Battle": SoundDic[AudioID.BGM_Battle] = sound; break;
					
				case "SE_Battle_Cheer": SoundDic[AudioID.SE_Battle_Cheer] = sound; break;

                case "BGM_Battle_Win": SoundDic[AudioID.BGM_Battle_Win] = sound; break;

				case "BGM_Battle_Lose": SoundDic[AudioID.BGM_Battle_Lose] = sound; break;

				case "SE_Skill_ATK": SoundDic[AudioID.SE_Skill_Att] = sound; break;
					
				case "SE_Skill_Heal": SoundDic[AudioID.SE_Skill_Heal] = sound; break;

				case "SE_Skill_ULT": SoundDic[AudioID.SE_Skill_ULT] = sound; break;

                case "SE_SKill_Storm": SoundDic[AudioID.SE_Skill_Storm] = sound; break;

                case "SE_Idle_Talk1": SoundDic[AudioID.SE_Idle_Talk1] = sound; break;

                case "SE_Idle_Talk2": SoundDic[AudioID.SE_Idle_Talk2] = sound; break;

                case "SE_Idle_Talk3": SoundDic[AudioID.SE_Idle_Talk3] = sound; break;

                case "SE_Idle_Talk4": SoundDic[AudioID.SE_Idle_Talk4] = sound; break;

                case "SE_Idle_Talk5": SoundDic[AudioID.SE_Idle_Talk5] = sound; break;

                case "SE_DEATH": SoundDic[AudioID.SE_DEATH] = sound; break;

                case "SE_Skill_DR_ULT": SoundDic[AudioID.SE_Skill_DR_ULT] = sound; break;

                case "TB_ULT": SoundDic[AudioID.TB_ULT] = sound; break;
				
                default: break;
			}
			// Every child gets an AudioEvent, whether or not it was registered; Play adds one
			// again only if it is missing.
			sound.gameObject.AddComponent<AudioEvent>();
		}
        
    }

    void Update()
    {
    }
	/// <summary>
	/// 循环播放前必须调用一次Stop
	/// </summary>
	/// <param name="Id"></param>
	/// <param name="host"></param>
	public static void Play(AudioID Id, Transform host = null, float vol = 1f, bool loop = false)
	{
		// The static methods only work after some AudioMgr's Start has filled SoundDic; an ID with
		// no registered node is ignored silently, and entries are overwritten by key but never
		// removed.
		if(SoundDic.ContainsKey(Id))
		{
			AudioEvent ae = SoundDic[Id].gameObject.GetComponent<AudioEvent>();
			if(ae == null)
			{
				ae = SoundDic[Id].gameObject.AddComponent<AudioEvent>();
			}
            
			// Without a host, the main camera's transform is used.
			if (host == null)
			{
                Camera cam = Camera.main;
				host = cam.transform;
			}
			
			ae.volume = vol;
			ae.loop = loop;
			ae.host = host;
	        ae.Play();
		}
	}
	
	public static void Stop(AudioID Id)
	{
		if(SoundDic.ContainsKey(Id))
		{
			AudioEvent ae = SoundDic[Id].gameObject.GetComponent<AudioEvent>();
			if (ae != null)
			{
				ae.Stop();
			}
		}
	}
	
	/// <summary>
	/// Returns false for an unregistered ID or a node without an AudioEvent, as well as when the
	/// sound is not playing.
	/// </summary>
	public static bool isPlaying(AudioID Id)
	{
		if(SoundDic.ContainsKey(Id))
		{
			AudioEvent ae = SoundDic[Id].gameObject.GetComponent<AudioEvent>();
			if (ae == null)
			{
				return false;
			}
			return ae.isPlaying();
		}
		return false;
	}
	
	public static void Pause(AudioID Id)
	{
		if(SoundDic.ContainsKey(Id))
		{
			AudioEvent ae = SoundDic[Id].gameObject.GetComponent<AudioEvent>();
			if (ae != null)
			{
				ae.Pause();
			}
		}
	}
	
}  

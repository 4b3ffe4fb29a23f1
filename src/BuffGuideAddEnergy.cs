/*
 * Gives a hero a one-time energy refill after a delay chosen by hero model id. SetTime sets the
 * countdown and starts it, and Update counts it down each frame. When the countdown expires, 1000
 * energy goes to the hero found through the AvatarBase on the same GameObject.
 */
using UnityEngine;

public class BuffGuideAddEnergy : MonoBehaviour
{
	public float time;

	public bool isStart;

	public BuffGuideAddEnergy()
	{
	}

	public void SetTime(int heroModelID)
	{
		// Ids other than the five listed keep the current time. At its initial 0 this fires on the
		// very next frame.
		if (heroModelID == 1001)
		{
			this.time = 30f;
		}
		if (heroModelID == 1004)
		{
			this.time = 25f;
		}
		if (heroModelID == 2006)
		{
			this.time = 17f;
		}
		if (heroModelID == 2009)
		{
			this.time = 13f;
		}
		if (heroModelID == 3001)
		{
			this.time = 9f;
		}
		this.isStart = true;
	}

	private void Update()
	{
		if (this.isStart)
		{
			this.time -= Time.deltaTime;
			if (this.time < 0f)
			{
				this.FillEnergy();
				this.isStart = false;
			}
		}
	}

	private void FillEnergy()
	{
		AvatarBase avatar = base.GetComponent<AvatarBase>();
		if (avatar != null)
		{
			HeroCore heroCore = Singleton<PlayerCore>.Instance.FindHero(avatar.id);
			heroCore.AddEnergy(1000);
		}
	}
}

/*
 * Base for weapon objects. Init looks up the attacker and target through PlayerCore, removes the
 * weapon if either is missing, and otherwise faces the target. Each update removes the weapon once
 * the target is gone.
 */
using UnityEngine;

public class WeaponBase : GameBase
{

	public AvatarBase targetAvatar;
	public WeaponData weaponData;
	public Vector3 [] vect3;
	public GameObject obj;
	
	protected float move_time=1;
	
	public virtual void Init(WeaponData _weaponData)
	{
		weaponData=_weaponData;
		AvatarBase attacker =Singleton<PlayerCore>.Instance.Find(weaponData.damageData.heroID);

		targetAvatar=Singleton<PlayerCore>.Instance.Find(weaponData.shootModel.Shootid);
		if(attacker==null||targetAvatar==null)
		{
			Remove();
			return;
		}
		
		tran.LookAt(targetAvatar.tran.position);
	}
	
	public override void OnBaseUpdate ()
	{
		base.OnBaseUpdate ();
		if(targetAvatar==null)
		{
			Remove();
		}
	}
	
	public override void Remove()
	{
		// Stops any iTween animation on the object before it is destroyed.
		iTween.Stop(gameObject);
		base.Remove ();
	}
}

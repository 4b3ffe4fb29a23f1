/*
 * Base skill script whose Init stores the ids keying it in ScriptManager and whose Remove
 * unregisters it and destroys its object.
 */
using UnityEngine;

public class ScriptBase : MonoBehaviour,IScript
{
	public int id;
	public int avatarid;
	public virtual void Init (ScriptModel scriptModel)
	{
		id=scriptModel.id;
		avatarid=scriptModel.avatarId;
	}
	public virtual void Remove ()
	{
		Singleton<ScriptManager>.Instance.Remove (id, avatarid);
		if (this != null) {
			Destroy (gameObject);
		}
	}
}

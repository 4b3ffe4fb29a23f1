// Stand-in for the NGUI interface kit: UIButtonMessage, set on a button in a prefab, sends its function name to
// its target (itself when none) when the button is clicked, with the button as the argument.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		GameObject go = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

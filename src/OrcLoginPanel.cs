/*
 * Registers itself as the static instance in Awake and wires the login button, found by path, to
 * load the "loading" scene.
 */
using UnityEngine;

public class OrcLoginPanel : MonoBehaviour
{
	private static OrcLoginPanel _Instance;
	public static OrcLoginPanel mInstance
	{
		get{
			return _Instance;
		}
	}
    void Awake()
	{
		_Instance = this;

		GameObject login = GameObject.Find("UI Root/LoginPanel/UI_Login_Button");
		UIEventListener.Get(login).onClick = OnClickButtonLogin;
	}

	void Start ()
	{

	}
	
	void Update ()
	{
	
	}
	
	void OnClickButtonLogin(GameObject button)
	{
		Application.LoadLevel("loading");
	}
}

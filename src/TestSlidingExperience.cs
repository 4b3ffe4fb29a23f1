/*
 * Debug panel that edits four tuning values of the scene's ControllerMainCity while the game runs.
 * Start copies the values into UIInput fields, and Update parses the fields back every frame. When
 * the reference is null, Update looks the controller up again and reseeds the fields.
 */
using UnityEngine;

public class TestSlidingExperience : MonoBehaviour
{
	public GameObject gameObject_TestNode;

	public UIInput input_SmoothTime;
	public UIInput input_MaxSpeed;
	public UIInput input_DeltaTime;
	public UIInput input_MoveLengthFactor;

	private ControllerMainCity controllerMainCity;

	void Start ()
	{
		controllerMainCity = FindObjectOfType<ControllerMainCity> ();
		
		input_SmoothTime.value = controllerMainCity.smoothTime.ToString ();
		input_MaxSpeed.value = controllerMainCity.maxSpeed.ToString ();
		input_DeltaTime.value = controllerMainCity.deltaTime.ToString ();
		input_MoveLengthFactor.value = controllerMainCity.moveLengthFactor.ToString ();
	}

	void Update ()
	{
		if (controllerMainCity != null) {
			// float.Parse throws on text that isn't a number, such as an empty field while typing,
			// and uses the current culture's decimal separator.
			controllerMainCity.smoothTime = float.Parse (input_SmoothTime.value);
			controllerMainCity.maxSpeed = float.Parse (input_MaxSpeed.value);
			controllerMainCity.deltaTime = float.Parse (input_DeltaTime.value);
			controllerMainCity.moveLengthFactor = float.Parse (input_MoveLengthFactor.value);
		} else {
			controllerMainCity = FindObjectOfType<ControllerMainCity> ();
			
			input_SmoothTime.value = controllerMainCity.smoothTime.ToString ();
			input_MaxSpeed.value = controllerMainCity.maxSpeed.ToString ();
			input_DeltaTime.value = controllerMainCity.deltaTime.ToString ();
			input_MoveLengthFactor.value = controllerMainCity.moveLengthFactor.ToString ();
		}
	}
}

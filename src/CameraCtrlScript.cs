/*
 * Orbits, zooms and pans a camera around a point with the mouse. Start places the camera from
 * normalDistance and the target, then seeds the x and y angles from where it faces. Update then
 * reads input each frame: right drag orbits around CameraTarget, the scroll wheel moves the camera
 * along its view within the zoom limits, and middle drag shifts the camera and CameraTarget
 * together.
 */
using UnityEngine;

public class CameraCtrlScript : MonoBehaviour 
{
	public GameObject target;
	int MouseZoomMin; 
	int MouseWheelSensitivity = 10;
	int MouseZoomMax = 40;
	float normalDistance = 10.0f; 
	Vector3 normalized;
	float x = 0.0f;
	float y = 0.0f;
	float xSpeed = 250.0f; // horizontal speed
	float ySpeed = 120.0f;  // vertical speed
	int yMinLimit = -20; // vertical minimum
	int yMaxLimit = 80;  // vertical maximum
	
	Quaternion rotation = Quaternion.Euler(new Vector3(30, 0, 0));
	Vector3 screenPoint;
	Vector3 offset;
	
	private Vector3 CameraTarget;
	
	public bool canMoveCamera = true;
	Camera camera; 
	/// <summary>
	/// Set in Start, so Instance is null until this component has started.
	/// </summary>
	private static CameraCtrlScript m_Instance; 
	public static CameraCtrlScript Instance 
	{ 
		get
		{
			return m_Instance;
		}
	}
	
	void Start() 
	{ 
		camera = gameObject.GetComponent<Camera>(); 
		m_Instance = this; 
		if (target == null) 
		{ 
			target = new GameObject(); 
			target.name = "Go_OrginPosi"; 
			target.transform.position = new Vector3(0.0f,0.0f,0.0f);
		} 
		CameraTarget = target.transform.position; 
		float z = target.transform.position.z - normalDistance; 
		transform.position = rotation * new Vector3(transform.position.x, transform.position.y, z); 
		transform.LookAt(target.transform); 
		Vector3 angles = transform.eulerAngles; 
		x = angles.y; 
		y = angles.x; 
	}
	
	void Update() 
	{
		#region camera control 
		if (Input.GetMouseButton(1)) 
		{ 
			// Adds a scaled mouse delta in degrees: an axis value of 1 adds 1 × 250 × 0.02 = 5
			// degrees of yaw.
			x += Input.GetAxis("Mouse X") * xSpeed * 0.02f; 
			y -= Input.GetAxis("Mouse Y") * ySpeed * 0.02f; 
			y = ClampAngle(y, yMinLimit, yMaxLimit); 
			Quaternion qRotation = Quaternion.Euler(y, x, 0); 
			// The position is rebuilt from the angles, so each orbit step puts the camera
			// normalDistance from CameraTarget.
			Vector3 pos = qRotation * new Vector3(0.0f, 0.0f, -normalDistance) + CameraTarget; 
			transform.rotation = qRotation; 
			transform.position = pos; 
		} 
		if (Input.GetAxis("Mouse ScrollWheel") != 0) 
		{ 
			var fv = camera.transform.TransformDirection(Vector3.forward); 
			var forwdv = fv * Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity; 
			// The distance changes by the same amount the camera moves, so the next orbit keeps
			// the zoomed distance.
			normalDistance -= Input.GetAxis("Mouse ScrollWheel") * MouseWheelSensitivity; 
			if (normalDistance < MouseZoomMin) 
			{ 
				normalDistance = MouseZoomMin; 
				// Returning here skips the move and the pan block for this frame.
				return; 
			} 
			if (normalDistance > MouseZoomMax) 
			{ 
				normalDistance = MouseZoomMax; 
				return; 
			} 
			transform.position += forwdv; 
		} 
		if (Input.GetMouseButton(2) && canMoveCamera) 
		{ 
			var rightv = camera.transform.TransformDirection(Vector3.right); 
			var upv = camera.transform.TransformDirection(Vector3.up); 
			var rightOffSet = rightv * Input.GetAxis("Mouse X") * xSpeed * 0.005f; 
			var upOffSet = upv * Input.GetAxis("Mouse Y") * ySpeed * 0.005f; 
			// The target moves by the same offset as the camera, so later orbits center on the
			// panned point.
			CameraTarget -= rightOffSet + upOffSet; 
			transform.position -= rightOffSet + upOffSet; 
		}
		#endregion 
	}
	
	static float ClampAngle(float angle, float min, float max) 
	{ 
		// Wraps by 360 only once, then clamps to the pitch limits.
		if (angle < -360) 
		{ 
			angle += 360; 
		} 
		if (angle > 360) 
		{ 
			angle -= 360; 
		} 
		return Mathf.Clamp(angle, min, max); 
	}
}

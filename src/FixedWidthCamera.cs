using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FixedWidthCamera : MonoBehaviour
{
	private float DesignTimeOrthographicSize;
	
	public int DesignTimeScreenWidth = 320;
	public int DesignTimeScreenHeight = 480;
	private float DesignTimeAspectRatio;
	
	public float MaxCropWorldUnits = 1f;
	
	void Awake ()
	{
		// The design size is read once here; Update overwrites the camera's size every frame.
		DesignTimeOrthographicSize = this.camera.orthographicSize;
		DesignTimeAspectRatio = (float)DesignTimeScreenWidth / DesignTimeScreenHeight;
	}
	
	void Update ()
	{
		// For example, with design 320x480 and size 5, a 768x1024 screen gives a height of 4.44, a
		// shift of 0.56 and a crop of 1.11.
		float newAspectRatio = (float)Screen.width / Screen.height;
		
		//We want to set the camera Height to the following value to make the width match our expectation:
		float newCameraHeight = DesignTimeOrthographicSize / (newAspectRatio / DesignTimeAspectRatio);
		Debug.Log (DesignTimeOrthographicSize + "/" + newAspectRatio + "/" + DesignTimeAspectRatio + "=" + newCameraHeight);
		
		//Also and our cam's transform should be shifted from center by the following amount:
		float Height_FromNew_To_DesignTime = DesignTimeOrthographicSize - newCameraHeight;
		
		//If the new camera size is going to mean more width than we wanted to show... (count the crop...)
		float width_CroppedLeftPlusRight = Height_FromNew_To_DesignTime * 2;
		
		// In that example, a crop of 1.11 exceeds 1, so the shift becomes 0.5 and the height 4.5.
		if (width_CroppedLeftPlusRight > MaxCropWorldUnits) {
			//...then we want to make the designtime width limit right up on the upper limit we defined in the editor
			Height_FromNew_To_DesignTime = (MaxCropWorldUnits / 2);
			
			//And the camera-height should be adjusted for this
			newCameraHeight = DesignTimeOrthographicSize - Height_FromNew_To_DesignTime;
		}
		
		this.camera.orthographicSize = newCameraHeight;
		Vector3 camPos = transform.localPosition;
		// Since y plus the new size equals the design size, the top edge stays where it was at
		// design time.
		camPos.y = Height_FromNew_To_DesignTime;
		transform.localPosition = camPos;
	}
}

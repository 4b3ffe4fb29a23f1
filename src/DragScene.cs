/*
 * Pans the attached object along x while the left mouse button is held. Each frame it compares the
 * cursor's x with the previous frame's x and moves the object one fixed step in that direction,
 * then clamps it between two edges. The first pressed frame only records the cursor, and releasing
 * the button resets the drag.
 */
using UnityEngine;

public class DragScene : MonoBehaviour {

    public float cameraLeftEdge;
	public float cameraRightEdge;
	
	bool isDraging = false;

    private float mouseX;

	/// <summary>
	/// The step is fixed per frame, so a fast drag and a slow drag both move 0.1 units each frame.
	/// </summary>
	Vector3 moveOffset = new Vector3(0.1f, 0, 0);

	public DragScene(){
	}

	void Start () {
	}	
	
	void Update () {
	    if (Input.GetMouseButton(0))
        {
            if (!isDraging)
            {
                isDraging = true;
                // The first pressed frame only takes a baseline, so the object does not jump when
                // the press starts.
                mouseX = Input.mousePosition.x;
            }
            else
            {
                float newMouseX = Input.mousePosition.x;

                // A still mouse leaves the camera where it is.
                if (newMouseX > mouseX)
                {
                    transform.position = transform.position + moveOffset;
                }
                else if (newMouseX < mouseX)
                {
                    transform.position = transform.position - moveOffset;
                }

				float x = transform.position.x;
				// The left edge acts as the upper bound and the right edge as the lower one; with
				// edges 5 and -5, x stays within [-5, 5].
				if (x > cameraLeftEdge) {
                    transform.position = new Vector3(cameraLeftEdge,transform.position.y,transform.position.z);
				}else if (x < cameraRightEdge){
                    transform.position = new Vector3(cameraRightEdge,transform.position.y,transform.position.z);
				}

                // Compare against the previous frame, not the press point.
                mouseX = newMouseX;
            }
        }
        else
        {
            isDraging = false;
        }
	}
}

/*
 * Places a guide arrow at a button's local position offset by the module's dx and dy, keeping the
 * button's z, and rotates it in 90-degree steps chosen by direction.
 */
using UnityEngine;

public class GuideArrow
{
    private static float ratation;

    public static void SetGuideArrow(GameObject btn, GameObject guideArrow, ModuleNameId module)
    {
        ratation = 0;
        BoxCollider box = btn.GetComponent<BoxCollider>();
        Vector3 pos = btn.transform.localPosition;
        guideArrow.transform.localPosition = new Vector3(btn.transform.localPosition.x + module.data.dx, btn.transform.localPosition.y + module.data.dy, btn.transform.localPosition.z);
        // Direction 0, or any value outside 1 to 3, leaves the rotation at 0 because ratation is
        // reset first. Direction 2 gives -180 degrees.
        switch (module.data.direction)
        {
            case 0: break;
            case 1:
                ratation -= 90;
                break;
            case 2:
                ratation -= 180;
                break;
            case 3:
                ratation -= 270;
                break;
        }
        guideArrow.transform.localRotation = Quaternion.Euler(0, 0, ratation);
    }
}

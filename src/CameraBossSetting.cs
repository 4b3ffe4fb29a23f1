/*
 * Scene singleton that exposes two camera transforms plus a position vector and an angle vector
 * set in the editor.
 */
using UnityEngine;

public class CameraBossSetting : SingletonUnity<CameraBossSetting>
{
    public Transform cameraA;
    public Transform cameraB;

    
    public Vector3 Normal;
    public Vector3 NormalAngle;
    

    public void Set(int value)
    {
        
    }
}

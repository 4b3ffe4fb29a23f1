using UnityEngine;

/// <summary>
/// RPG follow camera on the main camera: it keeps distance from target, looking down at ViewAngle
/// degrees from the side given by RotateAngle (degrees round the vertical axis), and eases toward
/// that pose (position at MovingSpeed, turning at RotateSpeed, distance at ZoomSpeed). With
/// SlowNear the distance closes in gradually; without it the camera takes the distance at once.
/// shakeIntensity and count are the shake settings of the scene's camera set.
/// </summary>
public class MouseFollow_ForRPG_CSharp : MonoBehaviour
{
    public GameObject target;
    public float ZoomSpeed = 5f;
    public float MovingSpeed = 5f;
    public float RotateSpeed = 5f;
    public float RotateAngle = 0f;
    public float distance = 10f;
    public float ViewAngle = 45f;
    public float shakeIntensity = 0f;
    public float count = 0f;
    public bool SlowNear = true;

    private float currentDistance = -1f;
    private float currentAngle;
    private int shakeLeft;

    void LateUpdate()
    {
        if (target == null)
        {
            return;
        }
        float dt = Time.deltaTime;
        if (currentDistance < 0 || !SlowNear)
        {
            currentDistance = distance;
            if (currentDistance < 0)
            {
                currentDistance = 0;
            }
        }
        else
        {
            currentDistance = Mathf.Lerp(currentDistance, distance, Mathf.Clamp01(dt * ZoomSpeed));
        }
        currentAngle = Mathf.LerpAngle(currentAngle, RotateAngle, Mathf.Clamp01(dt * RotateSpeed));

        Quaternion rotation = Quaternion.Euler(ViewAngle, currentAngle, 0);
        Vector3 wanted = target.transform.position + rotation * new Vector3(0, 0, -currentDistance);
        transform.position = Vector3.Lerp(transform.position, wanted, Mathf.Clamp01(dt * MovingSpeed));
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Mathf.Clamp01(dt * RotateSpeed));
        if (shakeLeft > 0)
        {
            shakeLeft--;
            transform.position += Random.insideUnitSphere * shakeIntensity;
        }
    }

    /// <summary>
    /// Shakes the camera for the next times frames, each frame moved off its pose by up to
    /// shakeIntensity.
    /// </summary>
    public void doShakeCamera(int times)
    {
        shakeLeft = times;
    }

    void OnEnable()
    {
        currentAngle = RotateAngle;
    }
}

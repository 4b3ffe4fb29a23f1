/*
 * Shakes a transform, the main camera unless one is assigned, around the pose it had when Init
 * ran. Each frame the countdown drops, and every position and angle axis is set to its original
 * value plus a cosine of speed times remaining time, scaled by a random offset. With probability
 * randomEvent per frame, new offsets are drawn. When the time runs out, Remove puts the original
 * pose back and destroys this object.
 */
using UnityEngine;

public class CameraShake : ScriptBase
{
    /// <summary>
    /// Chance per frame, compared with Random.value, of drawing new offsets: 0 keeps the first ones
    /// and 1 redraws every frame, so the redraw rate depends on frame rate.
    /// </summary>
    public float randomEvent;
    public Vector3 move_speed;
    public Vector3 offset_move;
    public Vector3 angle_speed;
    public Vector3 offset_angle;

    Vector3 targetPos;
    Vector3 targetAngle;

    Vector3 currentPos;
    Vector3 currentAngle;

    Vector3 original_Pos;
    Vector3 original_Angle;

    public Transform targetTran;
    public float totalTime = 5f;
    // Use this for initialization
    void Start()
    {
        if (targetTran == null)
        {
            targetTran = Camera.main.transform;
        }
        if (targetTran != null)
        {
            Init(targetTran);
        }
    }

    public void Init(Transform tran)
    {
        targetTran = tran;
        original_Pos = targetTran.position;
        original_Angle = targetTran.eulerAngles;

        currentPos = original_Pos;
        currentAngle = original_Angle;
        RandomOffset();
    }

    // Update is called once per frame
    void Update()
    {
        totalTime -= Time.deltaTime;
        if (totalTime <= 0)
        {
            Remove();
        }
        else
        {
            Shake();
            if (Random.value < randomEvent)
            {
                RandomOffset();
            }
        }
    }
    void Shake()
    {
        // As totalTime nears 0 the cosine nears 1, so the last frames sit close to the full offset
        // before Remove snaps back.
        currentPos.x = Mathf.Cos(move_speed.x * totalTime) * targetPos.x + original_Pos.x;
        currentPos.y = Mathf.Cos(move_speed.y * totalTime) * targetPos.y + original_Pos.y;
        currentPos.z = Mathf.Cos(move_speed.z * totalTime) * targetPos.z + original_Pos.z;
        currentAngle.x = Mathf.Cos(angle_speed.x * totalTime) * targetAngle.x + original_Angle.x;
        currentAngle.y = Mathf.Cos(angle_speed.y * totalTime) * targetAngle.y + original_Angle.y;
        currentAngle.z = Mathf.Cos(angle_speed.z * totalTime) * targetAngle.z + original_Angle.z;
        targetTran.position = currentPos;
        targetTran.eulerAngles = currentAngle;
    }

    void RandomOffset()
    {
        targetPos.x = Random.Range(-offset_move.x, offset_move.x);
        targetPos.y = Random.Range(-offset_move.y, offset_move.y);
        targetPos.z = Random.Range(-offset_move.z, offset_move.z);

        targetAngle.x = Random.Range(-offset_angle.x, offset_angle.x);
        targetAngle.y = Random.Range(-offset_angle.y, offset_angle.y);
        targetAngle.z = Random.Range(-offset_angle.z, offset_angle.z);
    }

    public override void Remove()
    {
        targetTran.position = original_Pos;
        targetTran.eulerAngles = original_Angle;
        // Destroy takes effect at the end of the frame, so base.Remove below still runs.
        Destroy(this.gameObject);
        base.Remove();
    }
}

using UnityEngine;

public class TimePickup : MonoBehaviour
{
    public AwardButton awardBtn;

    public float pickup_time = 1.7f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Counts down in seconds. On each frame once the count is below zero, the award button is
        // clicked.
        pickup_time -= Time.deltaTime;
        if (pickup_time < 0)
        {
            awardBtn.OnClick();
        }
    }

}

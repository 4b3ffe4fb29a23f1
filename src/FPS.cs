/*
 * Counts frames in Update and, once more than half a second of real time has passed, turns the
 * count into frames per second and restarts the count. OnGUI draws the latest value. Both steps
 * pause when a GameManager exists with ShowFPS off, and they run when there is none.
 */
using UnityEngine;

[AddComponentMenu("ProjectS_Tool/FPS")]
public class FPS : MonoBehaviour
{

    private const float UpdateTime = 0.5f;
    private float LastUpdate, TimeNow;
    private int Frames = 0;

    float fps = 0;

    // Use this for initialization
    void Start()
    {
        LastUpdate = Time.realtimeSinceStartup;
    }

    // Update is called once per frame
    void Update()
    {
        if (SingletonUnity<GameManager>.Instance != null && !SingletonUnity<GameManager>.Instance.ShowFPS)
            return;

        Frames++;
        TimeNow = Time.realtimeSinceStartup;
        if (TimeNow > LastUpdate + UpdateTime)
        {
            // Example: 31 frames over 0.52 s gives about 59.6, which is shown as "59.6".
            fps = Frames / (TimeNow - LastUpdate);
            Frames = 0;
            LastUpdate = TimeNow;
        }
    }

    void OnGUI()
    {
        if (SingletonUnity<GameManager>.Instance != null && !SingletonUnity<GameManager>.Instance.ShowFPS)
            return;

        // Scales GUI drawing from a 1280 by 720 layout to the real screen, so the label keeps its
        // relative size and position.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 1280.0f, Screen.height / 720.0f, 1));
        GUI.color = Color.green;
        GUILayout.Label(fps.ToString("f1"));
    }
}

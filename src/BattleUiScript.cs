using UnityEngine;

/// <summary>
/// Battle UI hooks.
/// </summary>
public class BattleUiScript : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Only writes a log line.
    /// </summary>
    public void OnClickSkill()
    {
        Debug.Log("1111111111111111111111");
    }
}

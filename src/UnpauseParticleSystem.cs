/*
 * Keeps a particle system animating while Time.timeScale is 0 by advancing it each frame by the
 * real time elapsed, measured with realtimeSinceStartup. At any other time scale the system is
 * left to play normally.
 */
using UnityEngine;

public class UnpauseParticleSystem : MonoBehaviour
{
    private float _timeAtLastFrame;
    private ParticleSystem _particleSystem;
    private float _deltaTime;
    public void Awake()
    {
        _timeAtLastFrame = Time.realtimeSinceStartup;
        _particleSystem = gameObject.GetComponent<ParticleSystem>();
    }

    public void Update()
    {
        _deltaTime = Time.realtimeSinceStartup - _timeAtLastFrame;
        _timeAtLastFrame = Time.realtimeSinceStartup;

        if (Time.timeScale == 0)
        {
            _particleSystem.Simulate(_deltaTime, true, false);
            _particleSystem.Play(true);
        }
    }

}

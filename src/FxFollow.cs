/*
 * Controls an avatar's attached effect. SetShadow scales the shadow and stops the particles, and
 * Setdist plays or stops every particle system together. AvatarBase passes Setdist whether its nav
 * agent is enabled, so the particles play only while it moves.
 */
using UnityEngine;

public class FxFollow : GameBase
{
    public ParticleSystem[] particles;
    public Transform tran_shadow;

    public void SetShadow (float size)
    {
        tran_shadow.localScale = size * Vector3.one;
        OnStop();
    }

    public void Setdist (bool isDist)
    {
        if (isDist)
        {
            OnRun ();
        }
        else
        {
            OnStop ();
        }
    }

    void OnStop ()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles[i].Stop ();
        }
    }

    void OnRun()
    {
        for (int i = 0; i < particles.Length; i++)
        {
            particles [i].Play ();
        }
    }
}

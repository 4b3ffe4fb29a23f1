/*
 * Adapts particle and trail effects to the world scale of the object they sit under. Scale
 * multiplies each particle system's start size and start speed, each renderer's length and
 * velocity scale, and each trail's widths by lossyScale.x. Fixed instead switches the particles to
 * local simulation and turns trails off.
 */
using UnityEngine;
public class FXTools {

    public static void Scale(GameObject obj)
    {
        ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>(true);
        ParticleSystemRenderer[] particleTools = obj.GetComponentsInChildren<ParticleSystemRenderer>(true);

        // Only the x component of the world scale is used, so non-uniform scaling is ignored.
        // Example: with a scale of 0.5, a startSize of 2 becomes 1.
        float rScale = obj.transform.lossyScale.x;
        if (particles.Length > 0)
        {
            for (int i = 0; i < particles.Length; i++)
            {
                // The values are multiplied in place, so calling Scale twice on the same object
                // compounds the factor.
                particles[i].startSize *= rScale;
                particles[i].startSpeed *= rScale;
                particleTools[i].lengthScale *= rScale;
                particleTools[i].velocityScale *= rScale;
            }
        }

        TrailRenderer[] trails = obj.GetComponentsInChildren<TrailRenderer>(true);
        if (trails.Length > 0)
        {
            for (int i = 0; i < trails.Length; i++)
            {
                trails[i].startWidth *= rScale;
                trails[i].endWidth *= rScale;
            }
        }
    }

    public static void Fixed(GameObject obj)
    {
        ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>(true);
        if (particles.Length > 0)
        {
            float rScale = obj.transform.lossyScale.x;
            for (int i = 0; i < particles.Length; i++)
            {
                // Local simulation makes the emitted particles move with the object instead of
                // staying where they were emitted.
                particles[i].simulationSpace = ParticleSystemSimulationSpace.Local;
            }
        }

        TrailRenderer[] trails = obj.GetComponentsInChildren<TrailRenderer>(true);
        if (trails.Length > 0)
        {
            for (int i = 0; i < trails.Length; i++)
            {
                trails[i].enabled = false;
            }
        }
    }
}

using UnityEngine;

/// <summary>
/// Rescales a particle effect in place; used by ParticleScaleManager.
/// </summary>
public static class ParticleSystemExtensions
{
    /// <summary>
    /// Multiplies the start size, start speed and emitter shape of the system by scale, so the
    /// effect looks the same at the new size. withChildren also rescales the particle systems
    /// below it, as ParticleSystem.Play(withChildren) does.
    /// </summary>
    public static void Scale(this ParticleSystem system, float scale, bool withChildren = true)
    {
        var systems = withChildren ? system.GetComponentsInChildren<ParticleSystem>() : new[] { system };
        foreach (var ps in systems)
        {
            var main = ps.main;
            main.startSizeMultiplier *= scale;
            main.startSpeedMultiplier *= scale;
            var shape = ps.shape;
            shape.radius *= scale;
            shape.length *= scale;
            shape.scale *= scale;
        }
    }
}

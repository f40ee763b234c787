using UnityEngine;

/// <summary>
/// Scale is relative: each call divides by currentScale so the particle system is rescaled from its
/// present size.
/// </summary>
public class ParticleScaleManager : MonoBehaviour {

    [SerializeField]
	float currentScale = 1.0f;

    public void Scale(float desiredScale)
    {
        ParticleSystem system  = GetComponentInChildren<ParticleSystem>();
        if (system != null) {
			float scale = desiredScale / currentScale;
			system.Scale(scale, true);
			// currentScale is assigned here, so after Scale(2) from 1 it holds 2.
			currentScale = desiredScale;
        }
    }
}

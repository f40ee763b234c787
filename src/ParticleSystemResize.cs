/*
 * Scales the start size of every non-null child particle system by the main camera's distance,
 * always from the size each had at Start. The multiplier is distance / distanceFar * scaleFar,
 * clamped to the range scaleNear to scaleFar.
 */
using UnityEngine;

public class ParticleSystemResize : MonoBehaviour {

	public ParticleSystem[] particleSystems;
	public float[] particleSystemOriginalSize;

    public float currentScale = 0f;
    public float scaleNear = 1.0f;
    public float scaleFar = 10.0f;

	public float distanceNear = 100f;
	public float distanceFar = 2000f;    

	// Use this for initialization
	void Start () {

        // Children are collected once; particle systems added later are not resized.
        particleSystems = GetComponentsInChildren<ParticleSystem>();

        particleSystemOriginalSize = new float[particleSystems.Length];
        for (int i = 0; i < particleSystemOriginalSize.Length; i++)
        {
			// Cached so Update multiplies from the original size instead of compounding last
			// frame's size.
			particleSystemOriginalSize[i] = particleSystems[i].main.startSizeMultiplier;
        }
	}

	// Update is called once per frame
	void Update () {

		if (Camera.main == null) {
			return;
		}

		float distance = Vector3.Distance(Camera.main.transform.position, transform.position);
		// With the defaults, a distance of 1000 gives 1000 / 2000 * 10 = 5, and anything under 200
		// clamps to 1; distanceNear plays no part here.
		currentScale = Mathf.Clamp(distance / distanceFar * scaleFar, scaleNear, scaleFar);

        if (particleSystems != null)
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                if (particleSystems[i] != null)
                {
					var main = particleSystems[i].main;
					main.startSizeMultiplier = particleSystemOriginalSize[i] * currentScale;
                }
            }
        }
	}
}

/*
 * Scrolls a named texture on one material of the particle renderer at uvAnimationRate per second.
 */
using UnityEngine;

public class ScrollingUVs_Particle : MonoBehaviour {
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public string textureName = "_MainTex";
	Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
    	// The offset advances even while the renderer is disabled, so scrolling resumes where
    	// elapsed time puts it.
    	uvOffset += (uvAnimationRate * Time.deltaTime);
		if (GetComponent<ParticleSystemRenderer>().enabled)
		{
			GetComponent<ParticleSystemRenderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
		}
    }
}

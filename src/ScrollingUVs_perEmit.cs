/*
 * Scrolls a named texture on the renderer's material at uvAnimationRate per second, writing only
 * while the renderer is enabled.
 */
using UnityEngine;

public class ScrollingUVs_perEmit : MonoBehaviour {
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public string textureName = "_MainTex";
	Vector2 uvOffset = Vector2.zero;

    void LateUpdate()
    {
    	uvOffset += (uvAnimationRate * Time.deltaTime);
		if (GetComponent<Renderer>().enabled)
		{
			GetComponent<Renderer>().material.SetTextureOffset(textureName, uvOffset);
		}
    }
}

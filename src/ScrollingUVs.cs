/*
 * Scrolls the renderer's main texture by adding uvAnimationRate per second to an offset each
 * LateUpdate.
 */
using UnityEngine;

public class ScrollingUVs : MonoBehaviour {
		private Material _material;
		
		// scroll main texture based on time
		public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
		private Vector2 uvOffset = Vector2.zero;

	void Start() {
		// Reading material gives this renderer its own instance, so other objects sharing the
		// material do not scroll.
		_material = GetComponent<Renderer>().material;
	}

    void LateUpdate()
    {
		uvOffset += (uvAnimationRate * Time.deltaTime);
		_material.mainTextureOffset = uvOffset;
    }
}

/*
 * Sets the render queue on this renderer's own material instance once in Awake; 3000 is Unity's
 * Transparent queue.
 */
using UnityEngine;

public class SetRenderQueue3D: MonoBehaviour {
    public int m_queue = 3000;

    protected void Awake()
    {
        Material mat = GetComponent<Renderer>().material;
        mat.renderQueue = m_queue;
    }
}

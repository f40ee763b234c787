/*
 * Writes color to the shader property named by shaderName every LateUpdate on the shared material,
 * so every renderer using that material changes.
 */
using UnityEngine;

public class SetShaderColor : MonoBehaviour {

    public string shaderName;
    public Color color;

    void LateUpdate()
    {
        GetComponent<Renderer>().sharedMaterial.SetColor(shaderName, color);
    }
}

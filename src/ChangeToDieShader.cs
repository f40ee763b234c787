/*
 * Swaps the listed renderers to a dissolve material on death and back afterwards, with a particle
 * effect for each event. Start caches each renderer's shared material and copies mat_die;
 * TriggerDieShader gives every renderer that one copy, LateUpdate keeps writing color into its
 * _Color, and TriggerResShader restores the cached materials.
 */
using UnityEngine;
using System.Collections.Generic;

// 控制角色死時的溶解效果
public class ChangeToDieShader : MonoBehaviour {

    public Color color;
    public List<Renderer> ren_list;
    public Material mat_die;

    public ParticleSystem DieEffect;
    public ParticleSystem ResEffect;

    public Material[] mat_original;
    Material new_mat;

    bool changeColor;

	// Use this for initialization
	void Start () {
        mat_original = new Material[ren_list.Count];
        for (int i = 0; i < ren_list.Count; i++)
        {
            mat_original[i] = ren_list[i].sharedMaterial;
        }
        new_mat = new Material(mat_die);
	}

    void TriggerDieShader()
    {
        new_mat.shader = Shader.Find("Selreza/Character/Die");
        new_mat.CopyPropertiesFromMaterial(mat_die);
        for (int i = 0; i < ren_list.Count; i++)
        {
            ren_list[i].sharedMaterial = new_mat;
        }
        changeColor = true;
    }

    void TriggerDieEffect()
    {
        DieEffect.Play();
    }

    void TriggerResEffect()
    {
        ResEffect.Play();
    }

    private void LateUpdate()
    {
        // All renderers share new_mat while changeColor is set, so writing through the first
        // renderer updates every one.
        if(changeColor)
            ren_list[0].sharedMaterial.SetColor("_Color",color);
    }

    void TriggerResShader()
    {
        for (int i = 0; i < ren_list.Count; i++)
        {
            ren_list[i].sharedMaterial = mat_original[i];
        }
        changeColor = false;
    }
}

/*
 * Fades a renderer's material alpha from 1 to 0 after an optional delay when the object starts,
 * and tints it with highlightColor while the mouse is over it. Start records the starting colour,
 * which OnMouseExit later blends back to. Unity runs the IEnumerator-returning Start and
 * OnMouseExit as coroutines.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class FadeHighlight : MonoBehaviour
{
    private Color defaultColor;
    public Color highlightColor;
    public bool delayFade;
    public float delayFadeTime;
    public float fadeTime;

    public FadeHighlight()
    {
    }

    public  IEnumerator Start()
    {
        this.defaultColor = this.GetComponent<Renderer>().material.color;
        if (this.delayFade)
        {
            yield return new WaitForSeconds(this.delayFadeTime);
            base.StartCoroutine(this.FadeOut());
        }
        else
        {
            base.StartCoroutine(this.FadeOut());
        }
    }

    public  IEnumerator FadeOut()
    {
        float timeLeft = this.fadeTime;
        while (timeLeft > 0f)
        {
            // Progress runs from 0 toward 1: with fadeTime 2 and 1.5 seconds left, (2 - 1.5) / 2 =
            // 0.25 gives alpha 0.75. A fadeTime of 0 skips the loop, so no division by zero
            // occurs.
            float alpha = Mathf.Lerp(1f, 0f, (this.fadeTime - timeLeft) / this.fadeTime);
            Color color = this.GetComponent<Renderer>().material.color;
            color.a = alpha;
            this.GetComponent<Renderer>().material.color = color;
            yield return null;
            timeLeft -= Time.deltaTime;
        }
    }

    public  void OnMouseEnter()
    {
        this.GetComponent<Renderer>().material.color = this.highlightColor;
        Debug.Log("BAAAAM");
    }

    public  IEnumerator OnMouseExit()
    {
        Color currentColor = this.GetComponent<Renderer>().material.color;
        float timeLeft = this.fadeTime;
        while (timeLeft > 0f)
        {
            this.GetComponent<Renderer>().material.color = Color.Lerp(currentColor, this.defaultColor, (this.fadeTime - timeLeft) / this.fadeTime);
            yield return null;
            timeLeft -= Time.deltaTime;
        }
    }

    public  void Main()
    {
    }
}

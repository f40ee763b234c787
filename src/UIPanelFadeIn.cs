using System.Collections;
using UnityEngine;

/// <summary>
/// Fades the UIPanel it sits on: FadeIn brings it from transparent to opaque, FadeOut from
/// opaque to transparent, FadeOutIn does one and then the other.
/// </summary>
public class UIPanelFadeIn : MonoBehaviour
{
    public enum Mode
    {
        FadeIn,
        FadeOut,
        FadeOutIn
    }

    public void FadeIn(float fadeInTime)
    {
        StopAllCoroutines();
        // Start from transparent, then tween to opaque.
        TweenAlpha.Begin(gameObject, 0f, 0f, 0f);
        TweenAlpha.Begin(gameObject, fadeInTime, 1f, 0f);
    }

    public void FadeOut(float fadeOutTime)
    {
        StopAllCoroutines();
        TweenAlpha.Begin(gameObject, fadeOutTime, 0f, 0f);
    }

    public void FadeOutIn(float fadeOutTime, float fadeInTime)
    {
        StopAllCoroutines();
        StartCoroutine(FadeOutInAsync(fadeOutTime, fadeInTime));
    }

    IEnumerator FadeOutInAsync(float fadeOutTime, float fadeInTime)
    {
        TweenAlpha.Begin(gameObject, fadeOutTime, 0f, 0f);
        yield return new WaitForSeconds(fadeOutTime);
        TweenAlpha.Begin(gameObject, fadeInTime, 1f, 0f);
    }
}

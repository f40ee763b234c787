// Stand-in for NGUI's TypewriterEffect: reveals a label's text a few characters per second, then runs onFinished.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Takes the label text on the first frame after the component is enabled, clears the label,
/// reveals a growing prefix each frame and then runs onFinished; unlike NGUI it uses scaled frame
/// time and has no fadeInTime, so letters appear at once at full alpha.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
    /// <summary>The effect whose onFinished is running.</summary>
    public static TypewriterEffect current;

    public int charsPerSecond = 20;
    public float delayOnPeriod = 0f;
    public float delayOnNewLine = 0f;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [System.NonSerialized] UILabel mLabel;
    [System.NonSerialized] string mFullText = "";
    [System.NonSerialized] int mCurrentOffset = 0;
    [System.NonSerialized] float mWait = 0f;
    [System.NonSerialized] bool mReset = true;
    [System.NonSerialized] bool mActive = false;

    /// <summary>Shows the whole text at once and runs onFinished.</summary>
    public void Finish()
    {
        if (!mActive) return;
        mActive = false;
        if (!mReset && mLabel != null)
        {
            mCurrentOffset = mFullText.Length;
            mLabel.text = mFullText;
        }
        RunFinished();
    }

    void RunFinished()
    {
        TypewriterEffect before = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
        }
        finally
        {
            current = before;
        }
    }

    void OnEnable()
    {
        mReset = true;
        mActive = true;
    }

    void OnDisable() { Finish(); }

    void Update()
    {
        if (!mActive) return;

        if (mReset)
        {
            mCurrentOffset = 0;
            mReset = false;
            mLabel = GetComponent<UILabel>();
            mFullText = mLabel != null ? mLabel.text : "";
            mWait = 0f;
            if (mLabel != null) mLabel.text = "";
        }

        if (mLabel == null || mCurrentOffset >= mFullText.Length)
        {
            if (mLabel != null) mLabel.text = mFullText;
            mActive = false;
            RunFinished();
            return;
        }

        mWait -= Time.deltaTime;
        while (mWait <= 0f && mCurrentOffset < mFullText.Length)
        {
            // An encoding symbol ([ff0000], [-], ...) is revealed in one step.
            int symbol = mLabel.supportEncoding ? NGUIText.ParseSymbolLength(mFullText, mCurrentOffset) : 0;
            mCurrentOffset += symbol > 0 ? symbol : 1;
            if (mCurrentOffset > mFullText.Length) mCurrentOffset = mFullText.Length;

            float delay = charsPerSecond > 0 ? 1f / charsPerSecond : 0f;
            char c = mCurrentOffset < mFullText.Length ? mFullText[mCurrentOffset - 1] : '\0';
            if (c == '\n') delay = Mathf.Max(delay, delayOnNewLine);
            else if (c == '.' || c == '!' || c == '?') delay = Mathf.Max(delay, delayOnPeriod);
            mWait += delay;
            if (delay <= 0f) break;
        }
        mLabel.text = mFullText.Substring(0, mCurrentOffset);
    }
}

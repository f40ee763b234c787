/*
 * Shows a long on a UILabel and eases the displayed number toward the latest value given to
 * SetValue over animatedTime seconds. SetValue only resets the target and the timer; Update does
 * the stepping and the text formatting while the timer is at or above zero.
 */
using Humanizer;
using UnityEngine;

//數字動畫修改
public class AnimatedNumber : MonoBehaviour
{
    public enum Format
    {
        None,
        N0,
        Short
    }
    
    [SerializeField]
    private float animatedTime = 0.5f;

    [SerializeField] 
    private UILabel lblText;

    [SerializeField] 
    private Format format;

    private float animating;
    private long currentValue;
    private long targetValue;

    void Start()
    {
        lblText = GetComponent<UILabel>();
    }

	public void SetValue(long val, bool instant = false)
	{
        targetValue = val;
        animating = animatedTime;
		if (instant)
		{
            currentValue = val;
        }
    }

	void Update()
    {
        if (animating >= 0)
        {
            // t grows from 0 to 1 as the timer runs out, and currentValue itself moves, so each
            // frame closes a growing share of the remaining gap; with 0.25 of 0.5 seconds left, t
            // is 0.5.
            long cur = (long)Mathf.Lerp(currentValue,targetValue, Mathf.Max(0,1 - animating / animatedTime));
            currentValue = cur;
            animating -= Time.deltaTime;
            if (animating < 0)
            {
                cur = targetValue;
            }
            switch (format)
            {
                case Format.None:
                    lblText.text = $"{cur}";
                    break;
                case Format.N0:
                    lblText.text = $"{cur:N0}";
                    break;
                case Format.Short:
                    lblText.text = ((double)cur).ToMetric();
                    break;
            }
            
        }
	}
}

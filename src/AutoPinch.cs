/*
 * Lets a TouchKit pinch gesture scale pinchRoot uniformly within pinMin to pinMax and keeps the
 * result in PlayerPrefs under saveTag. Start builds the recognizer, restores the saved scale
 * unless ignoreScaleOnStart is set, and registers it if enabledOnStart; SetEnable and OnDestroy
 * register or unregister it later.
 */
using UnityEngine;

public class AutoPinch: MonoBehaviour
{
    [SerializeField] private Transform pinchRoot;
    [SerializeField] private float       pinMin            = 0.5f;
    [SerializeField] private float       pinMax            = 2f;
    [SerializeField] private float       pinScale          = 1f;
    [SerializeField] private float       pinScaleMouse     = 0.1f;
    [SerializeField] private string      saveTag           = string.Empty;
    [SerializeField] private bool        ignoreScaleOnStart;
    [SerializeField] private bool        enabledOnStart = true;

    private TKPinchRecognizer recognizer;
    private bool              isEnabled;


    private void Start()
    {
        recognizer = new TKPinchRecognizer();
        recognizer.gestureRecognizedEvent += (r) =>
                                             {
                                                 // Only the x scale is read and the result is applied
                                                 // to all three axes; from 1.9, a delta of 0.3 with
                                                 // pinScale 1 clamps to 2.
                                                 var newScale = Mathf.Clamp(pinchRoot.localScale.x + recognizer.deltaScale * pinScale, pinMin, pinMax);
                                                 pinchRoot.localScale = Vector3.one * newScale;
                                                 PlayerPrefs.SetFloat(saveTag, newScale);
                                             };
        if (!ignoreScaleOnStart)
        {
            // With nothing saved the default is pinMin, so a first run starts at the smallest
            // scale.
            var mscale = Mathf.Clamp(PlayerPrefs.GetFloat(saveTag, pinMin), pinMin, pinMax);
            pinchRoot.localScale = Vector3.one * mscale;
        }

        if (enabledOnStart)
        {
            TouchKit.addGestureRecognizer(recognizer);
            isEnabled = true;
        }
    }

    private void OnDestroy()
    {
        TouchKit.removeGestureRecognizer(recognizer);
    }


    public void SetEnable(bool status)
    {
        // Before Start there is no recognizer, so only the flag is recorded; the isEnabled checks
        // stop a double add or remove.
        if (recognizer != null)
        {
            if (status)
            {
                if (!isEnabled)
                {
                    TouchKit.addGestureRecognizer(recognizer);
                }
            }
            else
            {
                if (isEnabled)
                {
                    TouchKit.removeGestureRecognizer(recognizer);
                }
            }
        }
        isEnabled = status;
    }
}

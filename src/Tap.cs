/*
 * Creates a tap recognizer with an empty handler and registers it with TouchKit only while the
 * component is enabled.
 */
using UnityEngine;

public class Tap : MonoBehaviour
{
    TKTapRecognizer recognizer;
    void Awake()
    {
        recognizer = new TKTapRecognizer();

        recognizer.gestureRecognizedEvent += (r) =>
        {
        };
        
    }
    void OnEnable () 
    {
        TouchKit.addGestureRecognizer( recognizer );
    }
 
    void OnDisable () 
    {
        TouchKit.removeGestureRecognizer( recognizer );
    }
}

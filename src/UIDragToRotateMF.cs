/*
 * Rotates two transforms about their Y axis during a single-touch horizontal drag. OnPress records
 * the touch x, and each OnDrag turns both transforms by the x movement since the previous event.
 */
using UnityEngine;

public class UIDragToRotateMF : MonoBehaviour
{
    public Transform mTrans;
    public Transform mTransEnv;
    public float _sensitivity = 0.1f;
    Vector3 _rotation = Vector3.zero;
    float _mouseReference;
    float _mouseOffset;
    bool _isRotating;

    void OnDrag() {
        // Drags are ignored while more than one touch is active.
        if (UICamera.activeTouches.Count > 1)
        {
            return;
        }

        if (mTrans == null)
        {
            return;
        }

        _mouseOffset = (UICamera.currentTouch.pos.x -  _mouseReference);
        // The offset is doubled before scaling: a 10 px drag at sensitivity 0.1 gives a rotation
        // of -2 degrees.
        _rotation.y = -(_mouseOffset + _mouseOffset) * _sensitivity;
        mTrans.Rotate(_rotation);
        mTransEnv.Rotate(_rotation);
        _mouseReference = UICamera.currentTouch.pos.x;
    }
    void OnPress()
    {
        if (UICamera.activeTouches.Count > 1)
        {
            return;
        }

        if (mTrans == null)
        {
            return;
        }
        _mouseReference = UICamera.currentTouch.pos.x;
    }
}

/*
 * Turns this object to face the main camera, found once by the MainCamera tag, then applies the
 * extra m_rotation. When vanishAngle is positive and a parent exists, it also shrinks the object
 * toward zero as the camera moves away from the parent's back axis; BillboardChangeScale sets the
 * full size as a multiple of originalScale.
 */
using UnityEngine;

public class BillboardAuto : MonoBehaviour
{
    [SerializeField]
    Transform m_parent;
    private Camera mainCamera;
    public Vector3 m_rotation = new Vector3(90f,0f,0f);
    public float vanishAngle = 80f;
    public float originalScale = 1.6f;

    float scaleTactor = -1f;
    // Use this for initialization
    void Start()
    {
        if (m_parent == null)
        {
            m_parent = this.transform.parent;
        }

        scaleTactor = originalScale;

        this.transform.localScale = new Vector3(scaleTactor, scaleTactor, scaleTactor);


        GameObject go = GameObject.FindWithTag("MainCamera");

        if (go != null)
        {
            mainCamera = go.GetComponent<Camera>();
            
        }

    }

    void Update()
    {

        if (mainCamera != null)
        {
            this.transform.rotation = Quaternion.LookRotation((mainCamera.transform.position - this.transform.position).normalized, Vector3.Cross(mainCamera.transform.right, (mainCamera.transform.position - this.transform.position).normalized));
            this.transform.Rotate(m_rotation.x, m_rotation.y, m_rotation.z);

            if (vanishAngle > 0f && m_parent != null)
            {

                Vector3 v = mainCamera.transform.position - this.transform.position;
                float _angle = Vector3.Angle(v, -m_parent.forward);
                // With vanishAngle 80 and scaleTactor 1.6, a 40 degree angle gives 0.5 * 1.6 =
                // 0.8; at 80 degrees or more the size is 0.
                float factor = Mathf.Clamp((vanishAngle - _angle) / vanishAngle, 0f, 1f) * scaleTactor;

                this.transform.localScale = new Vector3(factor, factor, factor);

            }
        }


    }

    void BillboardChangeScale(float _factor)
    {
        scaleTactor = _factor * originalScale;
    }

    
}

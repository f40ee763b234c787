/*
 * Each frame points this object's forward axis at the main camera, then rotates it further by
 * m_rotation in local space.
 */
using UnityEngine;

public class CameraFacingBillboard : MonoBehaviour
{
    public Vector3 m_rotation = new Vector3(90f, 0f, 0f);

    void Update()
    {

        if (Camera.main != null)
        {
            Vector3 v = (Camera.main.transform.position - transform.position).normalized;

            this.transform.forward = v;

            this.transform.Rotate(m_rotation.x, m_rotation.y, m_rotation.z);
        }

    }
}

/*
 * On click, sends the last UI hit point, in this object's local space, upward as OnTap.
 */
using UnityEngine;

public class UITapPosition : MonoBehaviour 
{
	void Start () 
	{

	}
	
	void Update () 
	{

	}

	void OnClick () 
	{
		Vector3 local_pos = transform.InverseTransformPoint(UICamera.lastHit.point);

		SendMessageUpwards("OnTap", local_pos);
    }
}

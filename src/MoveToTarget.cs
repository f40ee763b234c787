/*
 * Snaps this object to face a target and sit one unit in front of it whenever the assigned target
 * reference changes.
 */
using UnityEngine;

//讓某一個物體自由行使至制定位置上
public class MoveToTarget : MonoBehaviour
{
	public Transform target;

	private Transform _target;

	void Start()
	{
	}

	void Update()
	{
		if (_target != target)
		{
			_target = target;
			// The object is repositioned only when the reference changes. Since forward is unit
			// length, it ends up exactly one unit short of the target, facing it.
			transform.forward = _target.position - transform.position;     //有此物體產生的方向就向前走
			transform.position = _target.position - transform.forward;     //到達目標物體
		}
	}
}

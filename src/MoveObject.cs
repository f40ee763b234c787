/*
 * Moves an object over animationTime with a squared ease-in, either to a tagged target's world
 * position or by a fixed local offset. It then holds for despawnWaitTime before returning the
 * object to a named pool. Calling Animate starts the countdown that Update follows, and OnEnable
 * can call it automatically after resolving the target by tag.
 */
using UnityEngine;
using PathologicalGames;   //管理POOL和物體生成於隱藏

public class MoveObject : MonoBehaviour
{

	[SerializeField]
	private Transform target;

	[SerializeField]
	private float animating;

	[SerializeField]
	private string tagOfTarget;

	[SerializeField]
	private float animationTime = 0.5f;

	[SerializeField]
	private float despawnWaitTime = 0.5f;

	[SerializeField]
	private string poolManagerName = "effect pool";

	[SerializeField]
	private bool autoAnimated;

	[SerializeField]
	private bool despawnOnEnd = true;

	[SerializeField]
	private Vector3 targetLocalPosition = new Vector3(0, 100, 0);

	private Vector3 targetPos;
	private Vector3 startingPos;

	private void OnEnable()   //啟動操作物體開始
	{
		// The tag lookup keeps the earlier target when no object with that tag is found.
		if (tagOfTarget != string.Empty)
		{
			var go = GameObject.FindWithTag(tagOfTarget);
			if (go != null)
			{
				target = go.transform;
			}
		}

		if(autoAnimated) {
			Animate();
		}
	}

	public void SetTarget (string tag) {
		tagOfTarget = tag;
		if (tagOfTarget != string.Empty) {
			var go = GameObject.FindWithTag(tagOfTarget);
			if (go != null)
			{
				target = go.transform;
			}
		}
	}

	public void Animate()
	{
		// The countdown covers both the motion and the wait; 0.5 + 0.5 gives 1 second.
		animating = animationTime + despawnWaitTime;

		if (target != null)
		{
			startingPos = transform.position;	//操作目標物體本身
		}
		else
		{
			// Without a target the motion is in local space, by targetLocalPosition from where it
			// started.
			startingPos = transform.localPosition;	//操作目標物體本身連往周圍物件
			targetPos = transform.localPosition + targetLocalPosition;   //物體移動方向量
		}
	}

	private void Update()
	{
		if (animating >= 0)
		{
			if (target != null)
			{
				// The progress is (1 − max(0, animating − wait) / animationTime)². With 0.5 each
				// and 0.75 left, it is (1 − 0.5)² = 0.25, and it stays at 1 once only the wait
				// remains.
				transform.position = Vector3.Lerp(
										 startingPos,
										 target.position,
										 Mathf.Pow(1 - Mathf.Max(0, animating - despawnWaitTime) / animationTime, 2));
			}
			else
			{
				transform.localPosition = Vector3.Lerp(
											  startingPos,
											  targetPos,
											  Mathf.Pow(1 - Mathf.Max(0, animating - despawnWaitTime) / animationTime, 2));
			}

			animating -= Time.deltaTime;
			// Despawn happens only when despawnOnEnd is set, and it goes through the pool named
			// poolManagerName.
			if (animating <= 0 && despawnOnEnd)
			{
				PathologicalGames.PoolManager.Pools[poolManagerName].Despawn(transform);
			}
		}
	}
}

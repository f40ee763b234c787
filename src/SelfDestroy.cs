/*
 * Destroys its GameObject lifeTime seconds after Start; the timer is set only once, not on each
 * enable.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour {

	private float timeToDestroy = 0;

	public float lifeTime = 0.5f;

    void Start()
    {
		timeToDestroy = lifeTime;
    }

	// Update is called once per frame
	void Update () {

		timeToDestroy -= Time.deltaTime;
		if (timeToDestroy < 0)
		{
			Destroy(gameObject);
		}

	}
}

/*
 * Returns its object to the PoolManager pool named by pool, either lifeTime seconds after each
 * enable or at once through DespawnNow, first sending an optional message to the parent.
 */
using UnityEngine;
using PathologicalGames;

public class SelfDespawn : MonoBehaviour {

    [SerializeField]
    private float timeToDestroy;

    public float lifeTime = 0.5f;
    public string pool = "effect pool";

    public string messageToParentOnDespawn = string.Empty;

    void OnEnable()
    {
        timeToDestroy = lifeTime;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // A negative timer means despawn has already happened, so the guard stops Update from
        // despawning again.
        if (timeToDestroy >= 0)
        {
            timeToDestroy -= Time.deltaTime;
            if (timeToDestroy < 0)
            {
                // Sent before the despawn call, so the parent it had while alive is the one
                // notified.
                if (messageToParentOnDespawn != string.Empty && transform.parent != null)
                {
                    transform.parent.SendMessage(messageToParentOnDespawn, SendMessageOptions.DontRequireReceiver);
                }

                SpawnPool spawnPool = PoolManager.Pools[pool];
                if (spawnPool != null)
                {
					PoolManager.Pools[pool].Despawn(transform, PoolManager.Pools[pool].transform);
                }
            }
        }
    }

    public void DespawnNow()
    {
		// Set negative first so a later Update does not despawn a second time.
		timeToDestroy = -1;
		if (messageToParentOnDespawn != string.Empty && transform.parent != null) {
			transform.parent.SendMessage(messageToParentOnDespawn, SendMessageOptions.DontRequireReceiver);
		}

        SpawnPool spawnPool = PoolManager.Pools[pool];
		if (spawnPool != null) {
			PoolManager.Pools[pool].Despawn(transform, PoolManager.Pools[pool].transform);
        }
    }
}

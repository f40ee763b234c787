/*
 * Deactivates its GameObject once lifeTime seconds have passed since it was last enabled, playing
 * the listed particle systems on enable and stopping them on disable.
 */
using UnityEngine;

public class SelfDeactivate : MonoBehaviour {

    private float timeToDestroy = 0;

    public float lifeTime = 1.0f;

    [SerializeField]
    ParticleSystem[] ps; 

    void OnEnable()
    {
        // The countdown restarts on every enable, so a reactivated object gets a fresh lifetime.
        timeToDestroy = lifeTime;
        if (ps != null) {
            foreach (var p in ps) {
                p.Play(); 
            }
        }
    }
	void OnDisable() {
		if (ps != null) {
			foreach (var p in ps) {
				p.Stop(); 
			}
		}
	}
	// Use this for initialization
	void Start () {

        // Replaces the serialized list with all child particle systems; Start runs after the first
        // OnEnable, so that first enable plays the serialized list.
        ps = GetComponentsInChildren<ParticleSystem>();

	}

	// Update is called once per frame
	void Update () {

        timeToDestroy -= Time.deltaTime;
        if (timeToDestroy < 0)
        {
			gameObject.SetActive(false);
        }

	}
}

/*
 * Runs a spell effect's lifetime. Each enable restores the mesh, the extra objects and the
 * particles, and starts the countdown if countOnStart is set. Once counting, FixedUpdate subtracts
 * time until it drops below zero, then notifies spellEffectEndedListener and despawns into the
 * StageEffects pool. StartCounting can begin the countdown later while hiding the mesh and extra
 * objects or stopping emission, EndNow cuts the remaining time to zero, and SetPause freezes the
 * countdown.
 */
using UnityEngine;
using PathologicalGames;

public class SelfDestroySpellEffect : MonoBehaviour {

    [SerializeField]
    private float timeToDestroy = 0;

    /// <summary>
    /// Set from countOnStart on every enable and cleared after despawn, so the despawn runs once
    /// per enable.
    /// </summary>
    private bool counting = false;

    public bool countOnStart = true;

    public float lifeTime = 1.0f;

    [SerializeField]
    GameObject[] particlesToDistroyOnStartCounting;

    [SerializeField]
    ParticleSystem[] particles;

    public MeshRenderer meshRenderer;

    /// <summary>
    /// Freezes only the timer; particles are left as they are.
    /// </summary>
    [SerializeField]
    private bool paused = false;

    [SerializeField]
    public GameObject spellEffectEndedListener;

	void Awake () {
		// Cached once in Awake, so each later enable of a reused instance plays the same set.
		particles = GetComponentsInChildren<ParticleSystem>();
        meshRenderer = GetComponent<MeshRenderer>();
	}

    void OnEnable()
    {
        paused = false;
        timeToDestroy = lifeTime;
        // With countOnStart false the effect stays alive until StartCounting is called.
        counting = countOnStart;

        if (meshRenderer != null){
            meshRenderer.enabled = true;
        }

        if (particlesToDistroyOnStartCounting != null) {
            foreach (GameObject p in particlesToDistroyOnStartCounting) {
				p.gameObject.SetActive(true);
            }
        }

        if(particles != null) {
            foreach (ParticleSystem ps in particles) {
                if (ps != null) {
                    ps.Play();
                }
            }

        }
    }
    void OnDisable() {
        if (particles != null) {
            foreach (ParticleSystem ps in particles) {
                if (ps != null) {
                    ps.Stop();                    
                }
            }
        }
    }
	
    void FixedUpdate()
    {
        if (counting && !paused)
        {
            // Counted in FixedUpdate, where Time.deltaTime is the fixed step, so the lifetime runs
            // in physics time.
            timeToDestroy -= Time.deltaTime;
            if (timeToDestroy < 0)
            {
                if (spellEffectEndedListener != null)
                {
                    spellEffectEndedListener.SendMessage("SpellEffectEnded", SendMessageOptions.DontRequireReceiver);
                }

                PoolManager.Pools["StageEffects"].Despawn(transform);
                counting = false;
            }
        }
	}

    public void EndNow() {
        // Zero, not negative: the despawn comes on the next FixedUpdate, and only while counting
        // and not paused.
        timeToDestroy = 0;
    }

    public void StartCounting(bool disableMesh, bool stopParticle) {
        counting = true;

        if (disableMesh)
        {
            if (meshRenderer != null)
            {
                meshRenderer.enabled = false;
            }

            if (particlesToDistroyOnStartCounting != null)
            {
                foreach (GameObject p in particlesToDistroyOnStartCounting)
                {
                    p.gameObject.SetActive(false);
                }
            }
        }

        if(stopParticle)
        {
            foreach (ParticleSystem ps in particles) {
				// Stop(false) stops only this system, but every child is in the array as well,
				// since it came from GetComponentsInChildren.
				ps.Stop(false);
            }
        }
    }

    public void SetPause(bool _pause) {
        paused = _pause;
    }

}

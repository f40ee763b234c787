using UnityEngine;

/// <summary>
/// Inspector toggles that act once each and then clear themselves; reset runs before pause and play
/// in the same frame.
/// </summary>
public class ParticleSystemPause : MonoBehaviour {
	public ParticleSystem effect;

    public bool reset = false;
    public bool pause = false;
    public bool play = false;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (reset) {
			reset = false;
			effect.Clear ();
			effect.Play ();
		}
		if (pause) {
			pause = false;
			effect.Pause ();
		}
		if (play) {
			play = false;
			effect.Play ();
		}
	}
}

using UnityEngine;

public class TweenPanelAlpha : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}

	// Update is called once per frame
	void Update()
	{
	
	}

    public void FadeIn()
    {
        // Fades to alpha 0 over 1.5 s. FadeOut goes back to 1 in 0.5 s.
        TweenAlpha.Begin(gameObject, 1.5f, 0f, 0f);
    }

    public void FadeOut()
    {
        TweenAlpha.Begin(gameObject, 0.5f, 1f, 0f);
    }
}

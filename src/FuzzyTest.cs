using UnityEngine;

public class FuzzyTest : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
		// Steps from 0.20 to below 1.00 by 0.01.
		for(float i = 0.20f; i < 1.00f; i+= 0.01f)
		{
		}
	}

	// Update is called once per frame
	void Update()
	{
	
	}
}
